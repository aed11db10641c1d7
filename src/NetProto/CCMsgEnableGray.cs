/*
 * Pairs a CCMsgFightWJ reference with one on/off flag in a two-field ProtoBuf message. A receiver
 * gets false whenever the sender set false or left the flag out.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace NetProto {

  /// <summary>
  /// ===============================
  /// 是否只显示主将，（使用灰色遮罩）
  /// ===============================
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = "CCMsgEnableGray")]
  public class CCMsgEnableGray : global::ProtoBuf.IExtensible
  {
    public CCMsgEnableGray() {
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
    /// Tag 2 uses the default bool encoding, a one-byte varint of 0 or 1. A false value is not
    /// written because it equals the declared default.
    /// </summary>
    private bool is_enable_;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "is_enable", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(false)]
    public bool is_enable {
      get { return is_enable_; }
      set {
        is_enable_ = value;
      }
    }

    /// <summary>
    /// Unknown fields kept here survive a pass of reading and writing the message again.
    /// </summary>
    private global::ProtoBuf.IExtension _extensions;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref _extensions, createIfMissing); }
  }

}

#endregion Designer generated code
