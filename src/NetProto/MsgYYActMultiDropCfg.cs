/*
 * Pairs an ESystemOperator value (tag 1) with an int rate (tag 2) and a list of MsgActGoodsCfg
 * (tag 3) as a protobuf-net message. rate is declared after goodsinfo, but the tag numbers, not
 * the order here, bind wire fields to properties. Defaults are omitted from the encoding, so an
 * entry with systemtype ESO_Unknown, rate 0 and no goods encodes as an empty payload.
 */
using System;
namespace NetProto
{
    [Serializable]
    [global::ProtoBuf.ProtoContractAttribute(Name = "MsgYYActMultiDropCfg")]
    public class MsgYYActMultiDropCfg : global::ProtoBuf.IExtensible
    {
        public MsgYYActMultiDropCfg()
        {
        }

        /// <summary>
        /// The field starts at ESO_Unknown, matching its DefaultValue, so a systemtype equal to
        /// ESO_Unknown is not written and decodes back to ESO_Unknown. If the initializer and
        /// attribute ever differed, that value would come back wrong. The enum is written as its
        /// underlying integer.
        /// </summary>
        private NetProto.ESystemOperator _systemtype = ESystemOperator.ESO_Unknown;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "systemtype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(ESystemOperator.ESO_Unknown)]
        public NetProto.ESystemOperator systemtype
        {
            get
            {
                return this._systemtype;
            }
            set
            {
                this._systemtype = value;
            }
        }

        /// <summary>
        /// Goods are kept in list order. An empty list writes nothing and decodes as an empty,
        /// non-null list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> _goodsinfo = new global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg>();

        [global::ProtoBuf.ProtoMemberAttribute(3, Name = "goodsinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> goodsinfo
        {
            get
            {
                return this._goodsinfo;
            }
        }

        private int _rate;

        /// <summary>
        /// rate is a plain int with no range check; 0 is not written, and negatives take ten bytes
        /// under TwosComplement.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "rate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int rate
        {
            get
            {
                return this._rate;
            }
            set
            {
                this._rate = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
