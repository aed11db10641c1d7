/*
 * Wraps a single CCMsgFightWJ reference as its own ProtoBuf message, which CCMsgChangeWJ and
 * MsgChangeWJNew embed for each slot they describe. If tag 1 is missing, wj is left null after
 * reading.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

namespace NetProto {

  /// <summary>
  /// 切换部将信息（上下阵先锋/后卫部将信息）
  /// </summary>
  [global::System.Serializable]
  [global::ProtoBuf.ProtoContract(Name = "CCMsgChangeWJInfo")]
  public class CCMsgChangeWJInfo : global::ProtoBuf.IExtensible
  {
    public CCMsgChangeWJInfo() {
    }

    /// <summary>
    /// Callers must null-check wj, because an empty CCMsgChangeWJInfo on the wire deserializes with
    /// this field unset.
    /// </summary>
    private global::NetProto.CCMsgFightWJ wj_;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(null)]
    public global::NetProto.CCMsgFightWJ wj {
      get { return wj_; }
      set {
        wj_ = value;
      }
    }

    private global::ProtoBuf.IExtension _extensions;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing) { return global::ProtoBuf.Extensible.GetExtensionObject(ref _extensions, createIfMissing); }
  }

}

#endregion Designer generated code
