/*
 * Describes a skill change for the referenced CCMsgFightWJ as a ProtoBuf message under tags 1 to
 * 7: four unsigned skill values, a revert flag and a guid. Every member is optional. The class
 * only stores what ProtoBuf reads or a sender assigns, so the tag numbers alone tie each value to
 * its slot on the wire.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace NetProto {

  /// <summary>
  /// ===============================
  /// 改变技能
  /// ===============================
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = "CCMsgChangeSkill")]
  public class CCMsgChangeSkill : global::ProtoBuf.IExtensible
  {
    public CCMsgChangeSkill() {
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
    /// TwosComplement stores this uint as a plain varint: a value below 128 costs one byte after
    /// the tag, while 300 needs two.
    /// </summary>
    private uint new_skill_normal_;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "new_skill_normal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0L)]
    public uint new_skill_normal {
      get { return new_skill_normal_; }
      set {
        new_skill_normal_ = value;
      }
    }

    private uint new_skill_a_;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "new_skill_a", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0L)]
    public uint new_skill_a {
      get { return new_skill_a_; }
      set {
        new_skill_a_ = value;
      }
    }

    private uint new_skill_b_;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "new_skill_b", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0L)]
    public uint new_skill_b {
      get { return new_skill_b_; }
      set {
        new_skill_b_ = value;
      }
    }

    private uint new_skill_mj_;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "new_skill_mj", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0L)]
    public uint new_skill_mj {
      get { return new_skill_mj_; }
      set {
        new_skill_mj_ = value;
      }
    }

    /// <summary>
    /// False is the declared default, so a message that never sets is_revert carries no field 6 at
    /// all and reads back as false.
    /// </summary>
    private bool is_revert_;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "is_revert", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool is_revert {
      get { return is_revert_; }
      set {
        is_revert_ = value;
      }
    }

    /// <summary>
    /// The tag number identifies this value on the wire, not the property name; renumbering 7 would
    /// make old and new peers disagree about which field holds the guid.
    /// </summary>
    private ulong guid_;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0f)]
    public ulong guid {
      get { return guid_; }
      set {
        guid_ = value;
      }
    }

    /// <summary>
    /// Holds fields whose tags this class does not declare, so a message that is read and then
    /// written again keeps them instead of dropping them.
    /// </summary>
    private global::ProtoBuf.IExtension _extensions;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref _extensions, createIfMissing); }
  }

}

#endregion Designer generated code
