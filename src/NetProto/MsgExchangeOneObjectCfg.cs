/*
 * Carries one MsgExchangeOneObjectCfg entry: an id, a MaxCount, a description string, and two
 * MsgActGoodsCfg lists, SourceGoods (tag 4) and TargetGoods (tag 5). The class enforces no
 * relation between these fields, for example between MaxCount and the list contents. Scalars equal
 * to their defaults and empty lists are omitted from the encoding.
 */
using System;
namespace NetProto
{
    [Serializable]
    [global::ProtoBuf.ProtoContractAttribute(Name = "MsgExchangeOneObjectCfg")]
    public class MsgExchangeOneObjectCfg : global::ProtoBuf.IExtensible
    {
        public MsgExchangeOneObjectCfg()
        {
        }

        private int _id;

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int id
        {
            get
            {
                return this._id;
            }
            set
            {
                this._id = value;
            }
        }

        private int _MaxCount;

        /// <summary>
        /// No range check: a MaxCount of 0 is not written, and it decodes exactly like one that was
        /// never sent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "MaxCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int MaxCount
        {
            get
            {
                return this._MaxCount;
            }
            set
            {
                this._MaxCount = value;
            }
        }

        /// <summary>
        /// The "" initializer must match DefaultValue(""). An empty string is never written, so the
        /// receiver depends on the initial value to restore it. A null assigned through the setter
        /// is also not written and reads back as "".
        /// </summary>
        private string _strDesc = "";

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "strDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string strDesc
        {
            get
            {
                return this._strDesc;
            }
            set
            {
                this._strDesc = value;
            }
        }

        /// <summary>
        /// The two goods lists are separate instances. Decoding fills SourceGoods only from tag 4
        /// and TargetGoods only from tag 5, so swapping the numbers would swap the lists for any
        /// peer still using the old ones.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> _SourceGoods = new global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg>();

        [global::ProtoBuf.ProtoMemberAttribute(4, Name = "SourceGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> SourceGoods
        {
            get
            {
                return this._SourceGoods;
            }
        }

        private readonly global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> _TargetGoods = new global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg>();

        [global::ProtoBuf.ProtoMemberAttribute(5, Name = "TargetGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> TargetGoods
        {
            get
            {
                return this._TargetGoods;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
