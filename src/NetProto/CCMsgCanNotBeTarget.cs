/*
 * Carries one flag and a guid for a referenced CCMsgFightWJ as a ProtoBuf message of three
 * optional fields, tags 1 to 3. A sender fills the properties and hands the object to ProtoBuf to
 * write. On read, ProtoBuf builds the object through the empty constructor and sets each field it
 * finds on the wire.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace NetProto {

  /// <summary>
  /// ===============================
  /// 武将是否不可被选为目标
  /// ===============================
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = "CCMsgCanNotBeTarget")]
  public class CCMsgCanNotBeTarget : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// ProtoBuf needs this parameterless constructor to create an instance before it fills fields
    /// during deserialization.
    /// </summary>
    public CCMsgCanNotBeTarget() {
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
    /// IsRequired is false and the default is false, so a false flag is left off the wire; a reader
    /// sees false whether it was sent as false or not sent at all.
    /// </summary>
    private bool can_not_be_target_;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "can_not_be_target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool can_not_be_target {
      get { return can_not_be_target_; }
      set {
        can_not_be_target_ = value;
      }
    }

    private ulong guid_;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0f)]
    public ulong guid {
      get { return guid_; }
      set {
        guid_ = value;
      }
    }

    private global::ProtoBuf.IExtension _extensions;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref _extensions, createIfMissing); }
  }

}

#endregion Designer generated code
