/*
 * Holds an is_enter flag and a float time for a referenced CCMsgFightWJ in a three-field ProtoBuf
 * message with no behaviour of its own.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace NetProto {

  /// <summary>
  /// ===============================
  /// 是否开启子弹时间
  /// ===============================
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = "CCMsgTimeControl")]
  public class CCMsgTimeControl : global::ProtoBuf.IExtensible
  {
    public CCMsgTimeControl() {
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
    /// A false is_enter is the default and is dropped on write, so a message that carries only a
    /// time still reads back with is_enter false.
    /// </summary>
    private bool is_enter_;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "is_enter", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool is_enter {
      get { return is_enter_; }
      set {
        is_enter_ = value;
      }
    }

    /// <summary>
    /// time is a four-byte float under FixedSize. NaN and negative values pass through unchanged,
    /// because nothing here checks the range.
    /// </summary>
    private float time_;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(0f)]
    public float time {
      get { return time_; }
      set {
        time_ = value;
      }
    }

    private global::ProtoBuf.IExtension _extensions;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref _extensions, createIfMissing); }
  }

}

#endregion Designer generated code
