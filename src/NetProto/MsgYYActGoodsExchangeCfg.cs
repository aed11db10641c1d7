/*
 * Groups a list of MsgYYActGoodsExchangeItem entries (tag 1) with one description string (tag 2)
 * as a protobuf-net message. The list is getter-only and filled in place on decode. The string
 * starts as "" and is omitted from the encoding when empty.
 */
using System;
namespace NetProto
{
    [Serializable]
    [global::ProtoBuf.ProtoContractAttribute(Name = "MsgYYActGoodsExchangeCfg")]
    public class MsgYYActGoodsExchangeCfg : global::ProtoBuf.IExtensible
    {
        public MsgYYActGoodsExchangeCfg()
        {
        }

        /// <summary>
        /// Entries keep their list order on the wire. Nothing here checks that item ids are unique,
        /// so two items with the same id both survive a round trip, and any lookup by id must
        /// choose between them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgYYActGoodsExchangeItem> _cfg_list = new global::System.Collections.Generic.List<NetProto.MsgYYActGoodsExchangeItem>();

        [global::ProtoBuf.ProtoMemberAttribute(1, Name = "cfg_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgYYActGoodsExchangeItem> cfg_list
        {
            get
            {
                return this._cfg_list;
            }
        }

        private string _str_desc = "";

        /// <summary>
        /// A null assigned here is not written and reads back as "". Readers never see null after
        /// decoding.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "str_desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string str_desc
        {
            get
            {
                return this._str_desc;
            }
            set
            {
                this._str_desc = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
