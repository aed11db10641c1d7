/*
 * Declares three protobuf-net contracts in the same shape as those in DailyChongZhiAwardProto.cs.
 * CCMsgQueryDailyUseZuanShiAwardInfo_Ret carries a string and a list of
 * CCMsgDailyUseZuanShiAwardItem, and CCMsgAwardDailyUseZuanShiAward carries one int and the same
 * string. The item type reuses CCMsgShiningAwardItem for its nested list. Tag numbers and types
 * match those contracts one for one, with rmbCost in place of rmbChongZhiReq, so the bytes of one
 * parse as the other; only the contract names, which protobuf does not put on the wire, tell them
 * apart.
 */
namespace NetProto
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;

    [Serializable, ProtoContract(Name="CCMsgDailyUseZuanShiAwardItem")]
    public class CCMsgDailyUseZuanShiAwardItem : IExtensible
    {
        /// <summary>
        /// rmbCost, zuanShiAward and jinbiAward all use plain varints. A negative value takes ten
        /// bytes, and 0 takes none because it matches the default and is omitted.
        /// </summary>
        private int _rmbCost;
        private int _zuanShiAward;
        private int _jinbiAward;
        /// <summary>
        /// Embedded CCMsgShiningAwardItem entries go under tag 4. The list has no setter, so
        /// decoding adds to it and it is never null.
        /// </summary>
        private readonly List<CCMsgShiningAwardItem> _items = new List<CCMsgShiningAwardItem>();
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired=false, Name="rmbCost", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int rmbCost
        {
            get
            {
                return this._rmbCost;
            }
            set
            {
                this._rmbCost = value;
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

        [ProtoMember(3, IsRequired=false, Name="jinbiAward", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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

    [Serializable, ProtoContract(Name="CCMsgQueryDailyUseZuanShiAwardInfo_Ret")]
    public class CCMsgQueryDailyUseZuanShiAwardInfo_Ret : IExtensible
    {
        /// <summary>
        /// Initialized to the DefaultValue, so leaving it untouched sends no tag 1.
        /// </summary>
        private string _curDayAwardedItems = "";
        /// <summary>
        /// Holds one CCMsgDailyUseZuanShiAwardItem per tag 2 entry, in the order the entries
        /// arrive.
        /// </summary>
        private readonly List<CCMsgDailyUseZuanShiAwardItem> _awardInfo = new List<CCMsgDailyUseZuanShiAwardItem>();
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
        public List<CCMsgDailyUseZuanShiAwardItem> awardInfo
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

    [Serializable, ProtoContract(Name="CCMsgAwardDailyUseZuanShiAward")]
    public class CCMsgAwardDailyUseZuanShiAward : IExtensible
    {
        private int _rmbCost;
        private string _curDayAwardedItems = "";
        private IExtension extensionObject;

        /// <summary>
        /// rmbCost is tag 1 here as in CCMsgDailyUseZuanShiAwardItem, so a value copied from an
        /// item keeps the same field number and encoding.
        /// </summary>
        [ProtoMember(1, IsRequired=false, Name="rmbCost", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int rmbCost
        {
            get
            {
                return this._rmbCost;
            }
            set
            {
                this._rmbCost = value;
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
