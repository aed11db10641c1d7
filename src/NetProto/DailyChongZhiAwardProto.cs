/*
 * Declares four nested protobuf-net contracts. CCMsgQueryDailyChongZhiAwardInfo_Ret holds a string
 * and a list of CCMsgDailyChongZhiAwardItem, and each of those items holds three ints and a list
 * of CCMsgShiningAwardItem. CCMsgAwardDailyChongZhiAward is flat: it carries rmbChongZhiReq under
 * tag 1, as CCMsgDailyChongZhiAwardItem does, plus the same curDayAwardedItems string found in the
 * query reply. CCMsgShiningAwardItem is also used by CCMsgDailyUseZuanShiAwardItem, so changing
 * its tags changes both sets of contracts.
 */
namespace NetProto
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="CCMsgShiningAwardItem")]
    public class CCMsgShiningAwardItem : IExtensible
    {
        /// <summary>
        /// Starts as the same empty string named in DefaultValue, so an instance whose oriName is
        /// never set writes no tag 1.
        /// </summary>
        private string _oriName = "";
        private int _count;
        private bool _isShining;
        private IExtension extensionObject;

        /// <summary>
        /// count is tag 2 and oriName is tag 1 despite the source order; the wire follows tag
        /// numbers, not declaration order.
        /// </summary>
        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="count", DataFormat=DataFormat.TwosComplement)]
        public int count
        {
            get
            {
                return this._count;
            }
            set
            {
                this._count = value;
            }
        }

        /// <summary>
        /// A bool goes out as a varint of 1 for true. False matches the default and is omitted, so
        /// only items with isShining set add bytes for this field.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="isShining", DataFormat=DataFormat.Default), DefaultValue(false)]
        public bool isShining
        {
            get
            {
                return this._isShining;
            }
            set
            {
                this._isShining = value;
            }
        }

        [ProtoMember(1, IsRequired=false, Name="oriName", DataFormat=DataFormat.Default), DefaultValue("")]
        public string oriName
        {
            get
            {
                return this._oriName;
            }
            set
            {
                this._oriName = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="CCMsgDailyChongZhiAwardItem")]
    public class CCMsgDailyChongZhiAwardItem : IExtensible
    {
        private int _rmbChongZhiReq;
        private int _zuanShiAward;
        private int _jinbiAward;
        /// <summary>
        /// Each CCMsgShiningAwardItem is written as a length-delimited embedded message under tag
        /// 4. The list has no setter, so decoding appends to it, and it is never null.
        /// </summary>
        private readonly List<CCMsgShiningAwardItem> _items = new List<CCMsgShiningAwardItem>();
        private IExtension extensionObject;

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="rmbChongZhiReq", DataFormat=DataFormat.TwosComplement)]
        public int rmbChongZhiReq
        {
            get
            {
                return this._rmbChongZhiReq;
            }
            set
            {
                this._rmbChongZhiReq = value;
            }
        }

        [DefaultValue(0), ProtoMember(2, IsRequired=false, Name="zuanShiAward", DataFormat=DataFormat.TwosComplement)]
        public int zuanShiAward
        {
            get
            {
                return this._zuanShiAward;
            }
            set
            {
                this._zuanShiAward = value;
            }
        }

        [DefaultValue(0), ProtoMember(3, IsRequired=false, Name="jinbiAward", DataFormat=DataFormat.TwosComplement)]
        public int jinbiAward
        {
            get
            {
                return this._jinbiAward;
            }
            set
            {
                this._jinbiAward = value;
            }
        }

        [ProtoMember(4, Name="items", DataFormat=DataFormat.Default)]
        public List<CCMsgShiningAwardItem> items
        {
            get
            {
                return this._items;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    [Serializable, ProtoContract(Name="CCMsgQueryDailyChongZhiAwardInfo_Ret")]
    public class CCMsgQueryDailyChongZhiAwardInfo_Ret : IExtensible
    {
        /// <summary>
        /// The contract gives this string no inner structure; protobuf-net only carries it as UTF-8
        /// text under tag 1, and an untouched instance omits it.
        /// </summary>
        private string _curDayAwardedItems = "";
        /// <summary>
        /// Holds one CCMsgDailyChongZhiAwardItem per tag 2 entry, kept in wire order. An empty list
        /// sends nothing, so an absent field and an empty list read the same.
        /// </summary>
        private readonly List<CCMsgDailyChongZhiAwardItem> _awardInfo = new List<CCMsgDailyChongZhiAwardItem>();
        private IExtension extensionObject;

        [DefaultValue(""), ProtoMember(1, IsRequired=false, Name="curDayAwardedItems", DataFormat=DataFormat.Default)]
        public string curDayAwardedItems
        {
            get
            {
                return this._curDayAwardedItems;
            }
            set
            {
                this._curDayAwardedItems = value;
            }
        }

        [ProtoMember(2, Name="awardInfo", DataFormat=DataFormat.Default)]
        public List<CCMsgDailyChongZhiAwardItem> awardInfo
        {
            get
            {
                return this._awardInfo;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Two fields only: rmbChongZhiReq at tag 1 and curDayAwardedItems at tag 2. A 0 and an empty
    /// string both match their defaults and are left out, so an instance holding only defaults
    /// serializes to nothing but its extension data.
    /// </summary>
    [Serializable, ProtoContract(Name="CCMsgAwardDailyChongZhiAward")]
    public class CCMsgAwardDailyChongZhiAward : IExtensible
    {
        private int _rmbChongZhiReq;
        private string _curDayAwardedItems = "";
        private IExtension extensionObject;

        [DefaultValue(0), ProtoMember(1, IsRequired=false, Name="rmbChongZhiReq", DataFormat=DataFormat.TwosComplement)]
        public int rmbChongZhiReq
        {
            get
            {
                return this._rmbChongZhiReq;
            }
            set
            {
                this._rmbChongZhiReq = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="curDayAwardedItems", DataFormat=DataFormat.Default), DefaultValue("")]
        public string curDayAwardedItems
        {
            get
            {
                return this._curDayAwardedItems;
            }
            set
            {
                this._curDayAwardedItems = value;
            }
        }

        /// <summary>
        /// Keeps fields with undeclared tags so they are written back on reserialization; when
        /// createIfMissing is false and nothing has been stored, no store is allocated.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
