/*
 * Pairs a CCMsgFightWJ reference with a float scale in a two-field ProtoBuf message.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace NetProto {

  /// <summary>
  /// ===============================
  /// 同步角色缩放信息
  /// ===============================
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = "CCMsgSyncScale")]
  public class CCMsgSyncScale : global::ProtoBuf.IExtensible
  {
    public CCMsgSyncScale() {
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
    /// A scale of 0f matches the declared default and is not written, so a receiver sees 0 both for
    /// an explicit zero and for a missing field. Under FixedSize, any nonzero scale costs four
    /// bytes after the tag.
    /// </summary>
    private float scale_;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "scale", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
    [global::System.ComponentModel.DefaultValue(0f)]
    public float scale {
      get { return scale_; }
      set {
        scale_ = value;
      }
    }

    private global::ProtoBuf.IExtension _extensions;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref _extensions, createIfMissing); }
  }

}

#endregion Designer generated code
