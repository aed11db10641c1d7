/*
 * Describes a change with one commander CCMsgChangeWJInfo and one backup CCMsgChangeWJInfo, plus a
 * 64-bit guid and a 32-bit player_guid, under ProtoBuf tags 1 to 4. It reuses the entry type of
 * CCMsgChangeWJ but has two slots instead of four. Tags 3 and 4 hold different types in the two
 * classes, so bytes written for one do not read correctly as the other.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace NetProto {

  /// <summary>
  /// ===============================
  /// 切换部将
  /// ===============================
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = "MsgChangeWJNew")]
  public class MsgChangeWJNew : global::ProtoBuf.IExtensible
  {
    public MsgChangeWJNew() {
    }

    /// <summary>
    /// commander and backup are independent nested messages. Either can be null, and a null one
    /// adds no bytes.
    /// </summary>
    private global::NetProto.CCMsgChangeWJInfo commander_;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "commander", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::NetProto.CCMsgChangeWJInfo commander {
      get { return commander_; }
      set {
        commander_ = value;
      }
    }

    private global::NetProto.CCMsgChangeWJInfo backup_;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "backup", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::NetProto.CCMsgChangeWJInfo backup {
      get { return backup_; }
      set {
        backup_ = value;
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

    /// <summary>
    /// player_guid is a uint and holds at most 4294967295, while guid above spans the full ulong
    /// range.
    /// </summary>
    private uint player_guid_;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "player_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0L)]
    public uint player_guid {
      get { return player_guid_; }
      set {
        player_guid_ = value;
      }
    }

    private global::ProtoBuf.IExtension _extensions;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref _extensions, createIfMissing); }
  }

}

#endregion Designer generated code
