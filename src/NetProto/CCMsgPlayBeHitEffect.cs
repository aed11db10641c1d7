/*
 * Bundles a CCMsgFightWJ reference, a skill name, a follow_up_damage flag, a player guid and a
 * wj_id into a five-field ProtoBuf message. Every field is optional. Unset values come back as
 * null, the empty string, false or zero after reading.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace NetProto {

  /// <summary>
  /// ===============================
  /// 播放受击特效
  /// ===============================
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = "CCMsgPlayBeHitEffect")]
  public class CCMsgPlayBeHitEffect : global::ProtoBuf.IExtensible
  {
    public CCMsgPlayBeHitEffect() {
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
    /// Initialised to the empty string, so skill_name is not null after construction or after
    /// reading a message that lacks tag 2.
    /// </summary>
    private string skill_name_ = "";
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "skill_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string skill_name {
      get { return skill_name_; }
      set {
        skill_name_ = value;
      }
    }

    private bool follow_up_damage_;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "follow_up_damage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool follow_up_damage {
      get { return follow_up_damage_; }
      set {
        follow_up_damage_ = value;
      }
    }

    /// <summary>
    /// player_guid and wj_id are both uint varints, under tags 4 and 5. Swapping the two tags would
    /// quietly exchange the two numbers for any reader built on the old layout.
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

    private uint wj_id_;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "wj_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0L)]
    public uint wj_id {
      get { return wj_id_; }
      set {
        wj_id_ = value;
      }
    }

    /// <summary>
    /// ProtoBuf.Extensible keeps unread tags in this field, so reading and writing the message
    /// again preserves them.
    /// </summary>
    private global::ProtoBuf.IExtension _extensions;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref _extensions, createIfMissing); }
  }

}

#endregion Designer generated code
