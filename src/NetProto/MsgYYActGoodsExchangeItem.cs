/*
 * Describes one MsgYYActGoodsExchangeItem: id, times, need_vip and need_level, a target_name
 * string, and two MsgActGoodsCfg lists, goods_from and goods_to. Members are declared out of tag
 * order, with tags 6 and 7 appearing before 3 to 5. The tag numbers, not the declaration order,
 * decide which wire field fills which property. Every int here uses ZigZag, unlike the
 * TwosComplement ints in the other messages of this namespace.
 */
using System;
namespace NetProto
{
    [Serializable]
    [global::ProtoBuf.ProtoContractAttribute(Name = "MsgYYActGoodsExchangeItem")]
    public class MsgYYActGoodsExchangeItem : global::ProtoBuf.IExtensible
    {
        public MsgYYActGoodsExchangeItem()
        {
        }

        private int _id;

        /// <summary>
        /// ZigZag maps small negatives to small varints: -5 encodes as 9 and 3 encodes as 6, one
        /// byte each. A peer decoding tag 1 as a plain varint would read 6 where 3 was sent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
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

        private string _target_name = "";

        /// <summary>
        /// An empty target_name is not written and decodes as "" from the initializer. A null
        /// assigned here behaves the same way.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "target_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string target_name
        {
            get
            {
                return this._target_name;
            }
            set
            {
                this._target_name = value;
            }
        }

        private readonly global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> _goods_from = new global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg>();

        /// <summary>
        /// goods_from (tag 6) and goods_to (tag 7) are independent lists. The class does not check
        /// that either is non-empty or that their lengths match, and each keeps its element order.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, Name = "goods_from", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> goods_from
        {
            get
            {
                return this._goods_from;
            }
        }

        private readonly global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> _goods_to = new global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg>();

        [global::ProtoBuf.ProtoMemberAttribute(7, Name = "goods_to", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> goods_to
        {
            get
            {
                return this._goods_to;
            }
        }

        private int _times;

        /// <summary>
        /// This is an int under ZigZag like the rest. Declared after the lists, it still occupies
        /// tag 3, and 0 is omitted from the encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "times", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int times
        {
            get
            {
                return this._times;
            }
            set
            {
                this._times = value;
            }
        }

        private int _need_vip;

        /// <summary>
        /// There is no non-negative check on need_vip or need_level. A value of 0 is not written,
        /// so an explicit 0 and an absent field decode the same.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = "need_vip", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int need_vip
        {
            get
            {
                return this._need_vip;
            }
            set
            {
                this._need_vip = value;
            }
        }

        private int _need_level;

        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = "need_level", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int need_level
        {
            get
            {
                return this._need_level;
            }
            set
            {
                this._need_level = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
