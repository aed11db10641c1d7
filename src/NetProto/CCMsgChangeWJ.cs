/*
 * Groups four CCMsgChangeWJInfo entries and two ids into one ProtoBuf message: two entries under
 * pioneer names, two under backup names, a player id and a message guid. Each entry is a nested
 * message that may be null. A null entry is not written, and it stays null on read when its tag is
 * absent. Declaration order does not match tag order: the ids come first in the code but use tags
 * 6 and 5, while the entries use tags 1 to 4.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace NetProto {

  /// <summary>
  /// 切换部将
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = "CCMsgChangeWJ")]
  public class CCMsgChangeWJ : global::ProtoBuf.IExtensible
  {
    public CCMsgChangeWJ() {
    }

    /// <summary>
    /// pl_guid is a 32-bit unsigned value, unlike msg_guid below, which is a 64-bit ulong; both are
    /// encoded as varints.
    /// </summary>
    private uint pl_guid_;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "pl_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0L)]
    public uint pl_guid {
      get { return pl_guid_; }
      set {
        pl_guid_ = value;
      }
    }

    private ulong msg_guid_;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "msg_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0f)]
    public ulong msg_guid {
      get { return msg_guid_; }
      set {
        msg_guid_ = value;
      }
    }

    /// <summary>
    /// DataFormat.Default on a reference type writes the whole CCMsgChangeWJInfo under tag 1 as a
    /// length-prefixed nested message.
    /// </summary>
    private global::NetProto.CCMsgChangeWJInfo pioneer_1_;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "pioneer_1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::NetProto.CCMsgChangeWJInfo pioneer_1 {
      get { return pioneer_1_; }
      set {
        pioneer_1_ = value;
      }
    }

    private global::NetProto.CCMsgChangeWJInfo pioneer_2_;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "pioneer_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::NetProto.CCMsgChangeWJInfo pioneer_2 {
      get { return pioneer_2_; }
      set {
        pioneer_2_ = value;
      }
    }

    private global::NetProto.CCMsgChangeWJInfo backup_1_;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "backup_1", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::NetProto.CCMsgChangeWJInfo backup_1 {
      get { return backup_1_; }
      set {
        backup_1_ = value;
      }
    }

    private global::NetProto.CCMsgChangeWJInfo backup_2_;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "backup_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::NetProto.CCMsgChangeWJInfo backup_2 {
      get { return backup_2_; }
      set {
        backup_2_ = value;
      }
    }

    /// <summary>
    /// ProtoBuf.Extensible creates this object lazily when createIfMissing is true; when it is
    /// false and no unknown fields were read, the call returns null.
    /// </summary>
    private global::ProtoBuf.IExtension _extensions;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref _extensions, createIfMissing); }
  }

}

#endregion Designer generated code
