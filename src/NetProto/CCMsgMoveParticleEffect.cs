/*
 * Carries the settings for a moving particle effect among a target, a source and a last-source
 * CCMsgFightWJ. The settings are prefab and bone names, a particle id, speed, acc, a trigger
 * interval, a count limit, direction and removal flags, and a guid. ProtoBuf reads and writes all
 * thirteen optional fields by tags 1 to 13. Nothing here interprets the values, so any limits on
 * speed, interval or count depend on whatever consumes the message. The three CCMsgFightWJ members
 * are independent nested messages, and any of them may be null after reading.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace NetProto {

  /// <summary>
  /// ===============================
  /// 播放移动的粒子效果
  /// ===============================
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = "CCMsgMoveParticleEffect")]
  public class CCMsgMoveParticleEffect : global::ProtoBuf.IExtensible
  {
    public CCMsgMoveParticleEffect() {
    }

    /// <summary>
    /// wj_target (tag 1), wj_src (tag 2) and wj_last_src (tag 13) share one type, so only the tag
    /// number keeps them apart on the wire.
    /// </summary>
    private global::NetProto.CCMsgFightWJ wj_target_;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "wj_target", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::NetProto.CCMsgFightWJ wj_target {
      get { return wj_target_; }
      set {
        wj_target_ = value;
      }
    }

    private global::NetProto.CCMsgFightWJ wj_src_;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "wj_src", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::NetProto.CCMsgFightWJ wj_src {
      get { return wj_src_; }
      set {
        wj_src_ = value;
      }
    }

    /// <summary>
    /// Under TwosComplement a negative int is written as a ten-byte varint, while ids from 0 to 127
    /// need one byte.
    /// </summary>
    private int move_particle_id_;
    /// <summary>
    /// 移动粒子标识
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "move_particle_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0)]
    public int move_particle_id {
      get { return move_particle_id_; }
      set {
        move_particle_id_ = value;
      }
    }

    /// <summary>
    /// Starting at the empty string, which matches the declared default, keeps prefab_name non-null
    /// when tag 4 is missing; it also means an empty name is never sent.
    /// </summary>
    private string prefab_name_ = "";
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "prefab_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string prefab_name {
      get { return prefab_name_; }
      set {
        prefab_name_ = value;
      }
    }

    private string bone_name_ = "";
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "bone_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string bone_name {
      get { return bone_name_; }
      set {
        bone_name_ = value;
      }
    }

    private float speed_;
    /// <summary>
    /// 移动粒子速度
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(0f)]
    public float speed {
      get { return speed_; }
      set {
        speed_ = value;
      }
    }

    /// <summary>
    /// FixedSize makes every float take four bytes after its tag, so an acc of 0.5f costs the same
    /// as 1000f. A value of 0f equals the default and is skipped.
    /// </summary>
    private float acc_;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "acc", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(0f)]
    public float acc {
      get { return acc_; }
      set {
        acc_ = value;
      }
    }

    private float deltaTriggerTime_;
    /// <summary>
    /// //每次移动粒子的时间间隔
    /// //控制播放频率
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "deltaTriggerTime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(0f)]
    public float deltaTriggerTime {
      get { return deltaTriggerTime_; }
      set {
        deltaTriggerTime_ = value;
      }
    }

    /// <summary>
    /// This uint is encoded as a varint. A limit of 0 is the default and is not sent, so a reader
    /// cannot tell it apart from an absent field.
    /// </summary>
    private uint moveParticleLimitCount_;
    /// <summary>
    /// //移动粒子数量限制
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "moveParticleLimitCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0L)]
    public uint moveParticleLimitCount {
      get { return moveParticleLimitCount_; }
      set {
        moveParticleLimitCount_ = value;
      }
    }

    private bool rightDir_;
    /// <summary>
    /// //移动粒子方向设置
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "rightDir", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool rightDir {
      get { return rightDir_; }
      set {
        rightDir_ = value;
      }
    }

    /// <summary>
    /// A false is_remove is the default and is omitted, so only a true value adds bytes to the
    /// message.
    /// </summary>
    private bool is_remove_;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "is_remove", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool is_remove {
      get { return is_remove_; }
      set {
        is_remove_ = value;
      }
    }

    private ulong guid_;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = "guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(0f)]
    public ulong guid {
      get { return guid_; }
      set {
        guid_ = value;
      }
    }

    /// <summary>
    /// Tags 1 to 13 are all taken here, so any member added later must use a tag number outside
    /// that set to avoid clashing with these.
    /// </summary>
    private global::NetProto.CCMsgFightWJ wj_last_src_;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = "wj_last_src", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::NetProto.CCMsgFightWJ wj_last_src {
      get { return wj_last_src_; }
      set {
        wj_last_src_ = value;
      }
    }

    private global::ProtoBuf.IExtension _extensions;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref _extensions, createIfMissing); }
  }

}

#endregion Designer generated code
