/*
 * Declares protobuf-net message contracts that carry play-time counters, award lists and union
 * rank data, with no logic of their own, so all behaviour comes from the ProtoContract and
 * ProtoMember attributes. Container messages, namely the two Multiple types,
 * CCMsgPriceVIPLevelAwardRet and CCMsgUnionRankList, embed the single-entry types as repeated
 * fields, and CCMsgUnionBriefInfo nests one CCMsgUnionRankListItem as a sub-message. Every field
 * is optional with a default, so protobuf-net leaves off any field that still holds its default,
 * and a reader falls back to the field initializer when the tag is absent. Each class keeps an
 * extension store so tags it does not declare survive a decode and re-encode.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
namespace NetProto
{
    [Serializable, ProtoContract(Name=@"CCMsgFBPlayTimeInfo")]
    public partial class CCMsgFBPlayTimeInfo : IExtensible
    {
        private int _fbID = default(int);
        /// <summary>
        /// Tag 1 is this field's wire identity: the property name can change freely, but
        /// renumbering breaks every peer already using tag 1. TwosComplement writes a plain varint,
        /// so a negative value such as -1 costs ten bytes while 5 costs one.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"fbID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int fbID
        {
            get { return _fbID; }
            set { _fbID = value; }
        }
        private int _playTimeLeft = default(int);
        /// <summary>
        /// Because of DefaultValue(0), a playTimeLeft of 0 is not written at all; a reader that
        /// sees no tag 2 keeps the initializer's 0, so an explicit zero and an absent field look
        /// the same.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"playTimeLeft", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int playTimeLeft
        {
            get { return _playTimeLeft; }
            set { _playTimeLeft = value; }
        }
        private int _curDayBuyTime = default(int);
        /// <summary>
        /// Same optional varint rule; for example a value of 300 encodes as one tag byte plus two
        /// varint bytes.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"curDayBuyTime", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int curDayBuyTime
        {
            get { return _curDayBuyTime; }
            set { _curDayBuyTime = value; }
        }
        /// <summary>
        /// Receives fields whose tags this class does not declare, so a message decoded from a peer
        /// with extra fields writes them back out; it stays null until protobuf-net asks for it
        /// with createIfMissing set.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so the accessor is reachable only through an IExtensible
        /// reference; Extensible.GetExtensionObject creates the store lazily through the ref
        /// parameter.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"CCMsgFBPlayTimeInfoMultiple")]
    public partial class CCMsgFBPlayTimeInfoMultiple : IExtensible
    {
        /// <summary>
        /// The list is readonly and has no setter, so it is never null; protobuf-net fills it by
        /// adding to this instance, and callers populate it with Add rather than assignment.
        /// </summary>
        private readonly List<CCMsgFBPlayTimeInfo> _infos = new List<CCMsgFBPlayTimeInfo>();
        /// <summary>
        /// Repeated field 1 without IsPacked: each entry is written as its own length-prefixed
        /// record under tag 1 in list order, and an empty list writes nothing. Deserializing into
        /// an instance that already holds entries appends to them.
        /// </summary>
        [ProtoMember(1, Name=@"infos", DataFormat = DataFormat.Default)]
        public List<CCMsgFBPlayTimeInfo> infos
        {
            get { return _infos; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"CCMsgRelicPlayTimeInfo")]
    public partial class CCMsgRelicPlayTimeInfo : IExtensible
    {
        private int _RelicID = default(int);
        /// <summary>
        /// Optional varint at tag 1; a RelicID of 0 is omitted and reads back as 0.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"RelicID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int RelicID
        {
            get { return _RelicID; }
            set { _RelicID = value; }
        }
        private int _complete = default(int);
        /// <summary>
        /// complete is an int, not a bool, so any value may travel on the wire; only 0 is skipped
        /// as the default.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"complete", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int complete
        {
            get { return _complete; }
            set { _complete = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"CCMsgRelicPlayTimeInfoMultiple")]
    public partial class CCMsgRelicPlayTimeInfoMultiple : IExtensible
    {
        private readonly List<CCMsgRelicPlayTimeInfo> _infos = new List<CCMsgRelicPlayTimeInfo>();
        /// <summary>
        /// Same append-only repeated pattern as CCMsgFBPlayTimeInfoMultiple.infos, here carrying
        /// CCMsgRelicPlayTimeInfo records under tag 1.
        /// </summary>
        [ProtoMember(1, Name=@"infos", DataFormat = DataFormat.Default)]
        public List<CCMsgRelicPlayTimeInfo> infos
        {
            get { return _infos; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"CCMsgPriceVIPLevelAward")]
    public partial class CCMsgPriceVIPLevelAward : IExtensible
    {
        private int _priceLevel = default(int);
        /// <summary>
        /// A freshly built instance with priceLevel 0 serializes to zero bytes, because the single
        /// field holds its default and is skipped.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"priceLevel", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int priceLevel
        {
            get { return _priceLevel; }
            set { _priceLevel = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"CCMsgVIPLevelAwardItem")]
    public partial class CCMsgVIPLevelAwardItem : IExtensible
    {
        private string _oriName = "";
        /// <summary>
        /// Strings travel as length-prefixed UTF-8; with the "" default an empty name is not
        /// written, and a reader that gets no tag 1 leaves oriName as "" rather than null.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"oriName", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string oriName
        {
            get { return _oriName; }
            set { _oriName = value; }
        }
        private int _count = default(int);
        /// <summary>
        /// count and stars below are independent optional varints at tags 2 and 3; any of the three
        /// fields may be missing on receipt.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private int _stars = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"stars", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int stars
        {
            get { return _stars; }
            set { _stars = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"CCMsgPriceVIPLevelAwardRet")]
    public partial class CCMsgPriceVIPLevelAwardRet : IExtensible
    {
        private string _vipAwardGetInfo = "";
        /// <summary>
        /// Same empty-string rule: an empty vipAwardGetInfo is left off, and the reader sees "".
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"vipAwardGetInfo", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string vipAwardGetInfo
        {
            get { return _vipAwardGetInfo; }
            set { _vipAwardGetInfo = value; }
        }
        private readonly List<CCMsgVIPLevelAwardItem> _items = new List<CCMsgVIPLevelAwardItem>();
        /// <summary>
        /// Each CCMsgVIPLevelAwardItem is one length-delimited record under tag 2, kept in list
        /// order; as a getter-only list it is filled by Add and appended to on merge.
        /// </summary>
        [ProtoMember(2, Name=@"items", DataFormat = DataFormat.Default)]
        public List<CCMsgVIPLevelAwardItem> items
        {
            get { return _items; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"MsgRequestUnionBrefInfo")]
    public partial class MsgRequestUnionBrefInfo : IExtensible
    {
        private int _union_guid = default(int);
        /// <summary>
        /// ZigZag maps signed values to unsigned before the varint (0→0, -1→1, 1→2, -3→5), so small
        /// negatives stay one byte; the peer must declare this field sint32, because a plain int32
        /// reader would decode the bytes for -1 as 1.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"union_guid", DataFormat = DataFormat.ZigZag)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int union_guid
        {
            get { return _union_guid; }
            set { _union_guid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"CCMsgUnionRankListItem")]
    public partial class CCMsgUnionRankListItem : IExtensible
    {
        private uint _guid = default(uint);
        /// <summary>
        /// A uint with TwosComplement is an unsigned varint: values up to 127 take one byte and
        /// 4294967295 takes five; 0 is omitted.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(uint))]
        public uint guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private int _rank = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"rank", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }
        private string _name = "";
        /// <summary>
        /// name and icon are optional strings at tags 3 and 4; both read back as "" when absent.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"name", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private string _icon = "";
        [ProtoMember(4, IsRequired = false, Name=@"icon", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        private int _level = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"level", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _value = default(int);
        /// <summary>
        /// The property is named value, so inside its setter the bare word value is the incoming
        /// argument and _value is the backing field; renaming either needs care.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name=@"value", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"CCMsgUnionRankList")]
    public partial class CCMsgUnionRankList : IExtensible
    {
        private int _myUnionRank = default(int);
        /// <summary>
        /// myUnionRank and myUnionValue sit beside the list at tags 1 and 2; both read as 0 when
        /// not sent.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"myUnionRank", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int myUnionRank
        {
            get { return _myUnionRank; }
            set { _myUnionRank = value; }
        }
        private int _myUnionValue = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"myUnionValue", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int myUnionValue
        {
            get { return _myUnionValue; }
            set { _myUnionValue = value; }
        }
        private readonly List<CCMsgUnionRankListItem> _rankList = new List<CCMsgUnionRankListItem>();
        /// <summary>
        /// Repeated rank entries at tag 3, written one length-delimited record per item in list
        /// order; an empty list adds no bytes.
        /// </summary>
        [ProtoMember(3, Name=@"rankList", DataFormat = DataFormat.Default)]
        public List<CCMsgUnionRankListItem> rankList
        {
            get { return _rankList; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"CCMsgUnionBriefInfo")]
    public partial class CCMsgUnionBriefInfo : IExtensible
    {
        /// <summary>
        /// The backing field for memberCnt is declared apart from its property; protobuf-net reads
        /// the attribute on the property, so field declaration order has no effect on the wire, and
        /// tag 3 governs.
        /// </summary>
        private int _memberCnt = default(int);
        private CCMsgUnionRankListItem _rankItem = null;
        /// <summary>
        /// Embedded message at tag 1: a null rankItem, the default, writes nothing, and a reader
        /// creates a CCMsgUnionRankListItem only when tag 1 arrives, so readers must handle null.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"rankItem", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(CCMsgUnionRankListItem))]
        public CCMsgUnionRankListItem rankItem
        {
            get { return _rankItem; }
            set { _rankItem = value; }
        }
        private string _owner = "";
        [ProtoMember(2, IsRequired = false, Name=@"owner", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string owner
        {
            get { return _owner; }
            set { _owner = value; }
        }
        [ProtoMember(3, IsRequired = false, Name=@"memberCnt", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int memberCnt
        {
            get { return _memberCnt; }
            set { _memberCnt = value; }
        }
        private string _notice = "";
        /// <summary>
        /// notice follows the same empty-string rule as owner: "" is omitted and restored on read.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"notice", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue("")]
        public string notice
        {
            get { return _notice; }
            set { _notice = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
}
