/*
 * Wraps a list of MsgExchangeOneObjectCfg under tag 1 as a protobuf-net message. An empty list
 * writes nothing, and decoding appends each element in arrival order to the getter-only cfg list,
 * which is never null.
 */
using System;
namespace NetProto
{
    [Serializable]
    [global::ProtoBuf.ProtoContractAttribute(Name = "MsgExchangeCfg")]
    public class MsgExchangeCfg : global::ProtoBuf.IExtensible
    {
        public MsgExchangeCfg()
        {
        }

        private readonly global::System.Collections.Generic.List<NetProto.MsgExchangeOneObjectCfg> _cfg = new global::System.Collections.Generic.List<NetProto.MsgExchangeOneObjectCfg>();

        /// <summary>
        /// Each element is written as its own length-prefixed tag-1 record, so the order in the
        /// list is both the wire order and the order after decoding.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, Name = "cfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgExchangeOneObjectCfg> cfg
        {
            get
            {
                return this._cfg;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
