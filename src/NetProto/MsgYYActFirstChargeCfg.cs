/*
 * Wraps a single optional MsgYYActCondCfg under tag 1 as a protobuf-net message. The wrapper has
 * no fields of its own. When cfg is null the wrapper encodes as an empty payload, and it decodes
 * back with cfg null.
 */
using System;
namespace NetProto
{
    [Serializable]
    [global::ProtoBuf.ProtoContractAttribute(Name = "MsgYYActFirstChargeCfg")]
    public class MsgYYActFirstChargeCfg : global::ProtoBuf.IExtensible
    {
        public MsgYYActFirstChargeCfg()
        {
        }

        private NetProto.MsgYYActCondCfg _cfg;

        /// <summary>
        /// After decoding, this is a fresh instance owned by this wrapper. It shares no reference
        /// with any MsgYYActCondCfg decoded elsewhere in the same message.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "cfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActCondCfg cfg
        {
            get
            {
                return this._cfg;
            }
            set
            {
                this._cfg = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
