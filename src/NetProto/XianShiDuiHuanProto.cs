/*
 * Declares four protobuf-net contracts that each carry subID at tag 1.
 * CCMsgRequestXianShiDuiHuanInfo holds only subID. CCMsgRequestXianShiDuiHuanInfo_Ret adds four
 * repeated fields held as separate lists: needRmb, goodsOriName, count and leftDuiHuantimes.
 * CCMsgBuyXianShiDuiHuanItem and CCMsgBuyXianShiDuiHuanItem_Ret share one layout, subID at tag 1
 * and ItemIndex at tag 2, so the same values produce the same bytes in either type.
 */
namespace NetProto
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="CCMsgRequestXianShiDuiHuanInfo")]
    public class CCMsgRequestXianShiDuiHuanInfo : IExtensible
    {
        private int _subID;
        private IExtension extensionObject;

        /// <summary>
        /// A subID of 0 is the default and is left off the wire, so a
        /// CCMsgRequestXianShiDuiHuanInfo with subID 0 serializes to no bytes apart from extension
        /// data.
        /// </summary>
        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="subID", DataFormat=DataFormat.TwosComplement)]
        public int subID
        {
            get
            {
                return this._subID;
            }
            set
            {
                this._subID = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="CCMsgRequestXianShiDuiHuanInfo_Ret")]
    public class CCMsgRequestXianShiDuiHuanInfo_Ret : IExtensible
    {
        private int _subID;
        /// <summary>
        /// The four lists are independent, and nothing here keeps their lengths equal, so reading
        /// element i of each together relies on the sender filling all four in step. Each list has
        /// no setter and starts empty, and decoding appends to it.
        /// </summary>
        private readonly List<int> _needRmb = new List<int>();
        private readonly List<string> _goodsOriName = new List<string>();
        private readonly List<int> _count = new List<int>();
        private readonly List<int> _leftDuiHuantimes = new List<int>();
        private IExtension extensionObject;

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="subID", DataFormat=DataFormat.TwosComplement)]
        public int subID
        {
            get
            {
                return this._subID;
            }
            set
            {
                this._subID = value;
            }
        }

        /// <summary>
        /// Written unpacked: every needRmb element is its own tag 2 key plus varint, so [10, 20]
        /// costs two keys. A negative element takes ten bytes.
        /// </summary>
        [ProtoMember(2, Name="needRmb", DataFormat=DataFormat.TwosComplement)]
        public List<int> needRmb
        {
            get
            {
                return this._needRmb;
            }
        }

        /// <summary>
        /// Each string goes out as a separate length-delimited UTF-8 entry under tag 3, empty
        /// strings included, so positions in the list are kept.
        /// </summary>
        [ProtoMember(3, Name="goodsOriName", DataFormat=DataFormat.Default)]
        public List<string> goodsOriName
        {
            get
            {
                return this._goodsOriName;
            }
        }

        [ProtoMember(4, Name="count", DataFormat=DataFormat.TwosComplement)]
        public List<int> count
        {
            get
            {
                return this._count;
            }
        }

        [ProtoMember(5, Name="leftDuiHuantimes", DataFormat=DataFormat.TwosComplement)]
        public List<int> leftDuiHuantimes
        {
            get
            {
                return this._leftDuiHuantimes;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="CCMsgBuyXianShiDuiHuanItem")]
    public class CCMsgBuyXianShiDuiHuanItem : IExtensible
    {
        private int _subID;
        private int _ItemIndex;
        private IExtension extensionObject;

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="subID", DataFormat=DataFormat.TwosComplement)]
        public int subID
        {
            get
            {
                return this._subID;
            }
            set
            {
                this._subID = value;
            }
        }

        /// <summary>
        /// ItemIndex is tag 2 in both this request and CCMsgBuyXianShiDuiHuanItem_Ret. An index of
        /// 0 is omitted and reads back as 0, so it cannot be told apart from an absent index.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="ItemIndex", DataFormat=DataFormat.TwosComplement)]
        public int ItemIndex
        {
            get
            {
                return this._ItemIndex;
            }
            set
            {
                this._ItemIndex = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="CCMsgBuyXianShiDuiHuanItem_Ret")]
    public class CCMsgBuyXianShiDuiHuanItem_Ret : IExtensible
    {
        private int _subID;
        private int _ItemIndex;
        private IExtension extensionObject;

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="subID", DataFormat=DataFormat.TwosComplement)]
        public int subID
        {
            get
            {
                return this._subID;
            }
            set
            {
                this._subID = value;
            }
        }

        /// <summary>
        /// Matches the request's ItemIndex in tag and default, so a value copied across keeps tag 2
        /// and the same encoding.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="ItemIndex", DataFormat=DataFormat.TwosComplement)]
        public int ItemIndex
        {
            get
            {
                return this._ItemIndex;
            }
            set
            {
                this._ItemIndex = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            // Unknown tags read into this type are kept and written back out; the store exists
            // only after a call with createIfMissing true.
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
