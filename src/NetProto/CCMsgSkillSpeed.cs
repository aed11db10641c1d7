/*
 * Sends a skill type, a float speed and a signed msg_guid for a referenced CCMsgFightWJ as a
 * four-field ProtoBuf message. The class only stores values; the encoding chosen for each field
 * decides how it is laid out on the wire.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace NetProto {

  /// <summary>
  /// ==================
  /// 技能速度
  /// ==================
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = "CCMsgSkillSpeed")]
  public class CCMsgSkillSpeed : global::ProtoBuf.IExtensible
  {
    public CCMsgSkillSpeed() {
    }

    private global::NetProto.CCMsgFightWJ wj_;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::NetProto.CCMsgFightWJ wj {
      get { return wj_; }
      set {
        wj_ = value;
      }
    }

    /// <summary>
    /// ZigZag maps signed values to small unsigned ones before varint encoding: 0 becomes 0, -1
    /// becomes 1, 1 becomes 2 and -2 becomes 3. A small negative skill_type therefore takes one
    /// byte instead of ten.
    /// </summary>
    private int skill_type_;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "skill_type", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(0)]
    public int skill_type {
      get { return skill_type_; }
      set {
        skill_type_ = value;
      }
    }

    private float skill_speed_;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "skill_speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(0f)]
    public float skill_speed {
      get { return skill_speed_; }
      set {
        skill_speed_ = value;
      }
    }

    /// <summary>
    /// Unlike the ulong guid fields in the other messages here, msg_guid is a signed long encoded
    /// with ZigZag. A reader that decodes tag 4 as a plain varint would see 2 for a sent value of
    /// 1.
    /// </summary>
    private long msg_guid_;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "msg_guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
    [global::System.ComponentModel.DefaultValue(0L)]
    public long msg_guid {
      get { return msg_guid_; }
      set {
        msg_guid_ = value;
      }
    }

    private global::ProtoBuf.IExtension _extensions;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref _extensions, createIfMissing); }
  }

}

#endregion Designer generated code
