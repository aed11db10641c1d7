/*
 * Defines protobuf-net message contracts sent over the network: each class is a plain data holder
 * whose properties map, through ProtoMember tags, to the fields of a protobuf message.
 * protobuf-net's Serializer does all of the writing and parsing. It reads the attributes, creates
 * instances through the public parameterless constructors, writes scalar fields only when they
 * differ from their declared defaults, and adds repeated values into the get-only lists. Every
 * class also implements IExtensible with a lazily created extension object, so fields whose tags
 * are not declared here survive a read followed by a write. Some messages nest others, such as the
 * exchange reply that holds a list of prize messages.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    /// <summary>
    /// Carries tags 1 through 18. The tag number, not the property name or its place in the class,
    /// decides where each value is found on the wire. Renumbering a member therefore breaks reading
    /// by any peer built against the old numbers, and a new member needs an unused number.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"CMsgUpdateLTSJInfo")]
    public class CMsgUpdateLTSJInfo : IExtensible
    {
        /// <summary>
        /// The public parameterless constructor lets protobuf-net create an instance before filling
        /// it from the stream; all initial state comes from the field initialisers.
        /// </summary>
        public CMsgUpdateLTSJInfo() {}
        
        /// <summary>
        /// IsRequired = false together with DefaultValue(0) means a value of 0 is left out when
        /// writing. A reader cannot tell an explicit 0 from an absent field, since both arrive as
        /// 0.
        /// </summary>
        private int _ActiveID = default(int);
        /// <summary>
        /// TwosComplement writes the int as a plain varint: 5 takes one byte, while any negative
        /// value is sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"ActiveID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int ActiveID
        {
            get { return _ActiveID; }
            set { _ActiveID = value; }
        }
        private int _FreeTimes = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"FreeTimes", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int FreeTimes
        {
            get { return _FreeTimes; }
            set { _FreeTimes = value; }
        }
        private int _WuJiangID = default(int);
        [ProtoMember(3, IsRequired = false, Name = @"WuJiangID", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int WuJiangID
        {
            get { return _WuJiangID; }
            set { _WuJiangID = value; }
        }
        private int _WuJiangStar = default(int);
        [ProtoMember(4, IsRequired = false, Name = @"WuJiangStar", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int WuJiangStar
        {
            get { return _WuJiangStar; }
            set { _WuJiangStar = value; }
        }
        private int _WuJiangState = default(int);
        [ProtoMember(5, IsRequired = false, Name = @"WuJiangState", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int WuJiangState
        {
            get { return _WuJiangState; }
            set { _WuJiangState = value; }
        }
        private int _WenZiMaxExp = default(int);
        [ProtoMember(6, IsRequired = false, Name = @"WenZiMaxExp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int WenZiMaxExp
        {
            get { return _WenZiMaxExp; }
            set { _WenZiMaxExp = value; }
        }
        private int _CostZuanShi = default(int);
        [ProtoMember(7, IsRequired = false, Name = @"CostZuanShi", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int CostZuanShi
        {
            get { return _CostZuanShi; }
            set { _CostZuanShi = value; }
        }
        /// <summary>
        /// A string equal to the empty default is not written, and a message without tag 8 reads
        /// back as an empty string rather than null.
        /// </summary>
        private string _Desc = "";
        [ProtoMember(8, IsRequired = false, Name = @"Desc", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string Desc
        {
            get { return _Desc; }
            set { _Desc = value; }
        }
        /// <summary>
        /// The end time travels as text; nothing here parses or checks its format, so the sender
        /// and the reader have to agree on it.
        /// </summary>
        private string _EndTime = "";
        [ProtoMember(9, IsRequired = false, Name = @"EndTime", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string EndTime
        {
            get { return _EndTime; }
            set { _EndTime = value; }
        }
        /// <summary>
        /// Repeated field with no setter: protobuf-net reads by adding items to this existing list,
        /// so reading into an instance that already holds items appends rather than replaces.
        /// Without IsPacked, each element is written with its own tag 10.
        /// </summary>
        private readonly List<int> _WenZiExp = new List<int>();
        [ProtoMember(10, Name = @"WenZiExp", DataFormat = DataFormat.TwosComplement)]
        public List<int> WenZiExp
        {
            get { return _WenZiExp; }
        }
        
        /// <summary>
        /// Tags 11, 12 and 13 are independent repeated fields, and nothing in the class keeps their
        /// lengths equal. Any pairing of a name with a number and a state by index has to be kept
        /// by the code that fills and reads these lists.
        /// </summary>
        private readonly List<string> _PrizeGoodsName = new List<string>();
        [ProtoMember(11, Name = @"PrizeGoodsName", DataFormat = DataFormat.Default)]
        public List<string> PrizeGoodsName
        {
            get { return _PrizeGoodsName; }
        }
        
        private readonly List<int> _PrizeGoodsNum = new List<int>();
        [ProtoMember(12, Name = @"PrizeGoodsNum", DataFormat = DataFormat.TwosComplement)]
        public List<int> PrizeGoodsNum
        {
            get { return _PrizeGoodsNum; }
        }
        
        private readonly List<int> _PrizeGoodsState = new List<int>();
        [ProtoMember(13, Name = @"PrizeGoodsState", DataFormat = DataFormat.TwosComplement)]
        public List<int> PrizeGoodsState
        {
            get { return _PrizeGoodsState; }
        }
        
        /// <summary>
        /// Written only when it is not the empty string.
        /// </summary>
        private string _ShowEquipment = "";
        [ProtoMember(14, IsRequired = false, Name = @"ShowEquipment", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string ShowEquipment
        {
            get { return _ShowEquipment; }
            set { _ShowEquipment = value; }
        }
        private int _TenCostZuanShi = default(int);
        [ProtoMember(15, IsRequired = false, Name = @"TenCostZuanShi", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int TenCostZuanShi
        {
            get { return _TenCostZuanShi; }
            set { _TenCostZuanShi = value; }
        }
        private int _WuJiangSuiPianCount = default(int);
        [ProtoMember(16, IsRequired = false, Name = @"WuJiangSuiPianCount", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int WuJiangSuiPianCount
        {
            get { return _WuJiangSuiPianCount; }
            set { _WuJiangSuiPianCount = value; }
        }
        /// <summary>
        /// Strings are written as a length prefix followed by UTF-8 bytes under their tag, so the
        /// schema puts no bound on their length.
        /// </summary>
        private string _WuJiangSuiPianName = "";
        [ProtoMember(17, IsRequired = false, Name = @"WuJiangSuiPianName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string WuJiangSuiPianName
        {
            get { return _WuJiangSuiPianName; }
            set { _WuJiangSuiPianName = value; }
        }
        /// <summary>
        /// An empty list writes nothing at all, so a reader cannot tell it apart from a sender that
        /// never had tag 18; both yield an empty list.
        /// </summary>
        private readonly List<string> _ImageName = new List<string>();
        [ProtoMember(18, Name = @"ImageName", DataFormat = DataFormat.Default)]
        public List<string> ImageName
        {
            get { return _ImageName; }
        }
        
        /// <summary>
        /// Holds the fields read from the stream whose tags match no member here. It stays null
        /// until protobuf-net asks for it with createIfMissing set to true.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Explicit IExtensible implementation. Extensible.GetExtensionObject returns the existing
        /// extension. When the field is null, it creates one and stores it through the ref argument
        /// if createIfMissing is true; otherwise it returns null, so messages that never met an
        /// unknown field carry no extension object.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    
    }

    /// <summary>
    /// Carries five int amounts under tags 1 to 5 and a repeated list under tag 6; any amount left
    /// at 0 is omitted on the wire.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"CMsgUpdateLTSJPrize")]
    public class CMsgUpdateLTSJPrize : IExtensible
    {
        public CMsgUpdateLTSJPrize() {}

        private int _jinBi = default(int);
        [ProtoMember(1, IsRequired = false, Name = @"jinBi", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int jinBi
        {
            get { return _jinBi; }
            set { _jinBi = value; }
        }
        
        private int _zuanShi = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"zuanShi", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int zuanShi
        {
            get { return _zuanShi; }
            set { _zuanShi = value; }
        }
        
        private int _tiLi = default(int);
        [ProtoMember(3, IsRequired = false, Name = @"tiLi", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int tiLi
        {
            get { return _tiLi; }
            set { _tiLi = value; }
        }
        
        private int _wnsp = default(int);
        [ProtoMember(4, IsRequired = false, Name = @"wnsp", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int wnsp
        {
            get { return _wnsp; }
            set { _wnsp = value; }
        }
        
        private int _yingPo = default(int);
        [ProtoMember(5, IsRequired = false, Name = @"yingPo", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int yingPo
        {
            get { return _yingPo; }
            set { _yingPo = value; }
        }
        
        /// <summary>
        /// Each element is written under tag 6 in whatever way protobuf-net handles the element
        /// type. The list is get-only, so callers fill it with Add and cannot swap in another list.
        /// </summary>
        private readonly List<CCMsgDrawBaoXiangAwrad> _awards = new List<CCMsgDrawBaoXiangAwrad>();
        [ProtoMember(6, Name = @"awards", DataFormat = DataFormat.Default)]
        public List<CCMsgDrawBaoXiangAwrad> awards
        {
            get { return _awards; }
        }
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// The only content is a repeated int field, so with no items the message serializes to zero
    /// bytes.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"CMsgUpdateLTSJWenZiExp")]
    public class CMsgUpdateLTSJWenZiExp : IExtensible
    {
        public CMsgUpdateLTSJWenZiExp() {}

        /// <summary>
        /// Each position is written as its own tag-1 varint. Three positions with values up to 127
        /// therefore take six bytes: one key byte and one value byte each.
        /// </summary>
        private readonly List<int> _WenZiPos = new List<int>();
        [ProtoMember(1, Name = @"WenZiPos", DataFormat = DataFormat.TwosComplement)]
        public List<int> WenZiPos
        {
            get { return _WenZiPos; }
        }
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    
    }

    /// <summary>
    /// Pairs a position with a state under tags 1 and 2. With both left at 0 the message carries no
    /// bytes, and the reader sees position 0 with state 0.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"CMsgUpdateLTSJBaoXiangState")]
    public class CMsgUpdateLTSJBaoXiangState : IExtensible
    {
        public CMsgUpdateLTSJBaoXiangState() {}
        
        private int _BaoXaingPos = default(int);
        [ProtoMember(1, IsRequired = false, Name = @"BaoXaingPos", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int BaoXaingPos
        {
            get { return _BaoXaingPos; }
            set { _BaoXaingPos = value; }
        }
        private int _BaoXaingState = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"BaoXaingState", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int BaoXaingState
        {
            get { return _BaoXaingState; }
            set { _BaoXaingState = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Wraps a repeated list of CMsgUpdateLTSJPrize. Each element is written under tag 1 as a
    /// length-delimited nested message, and that message's own zero fields are omitted inside it.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"CMsgUpdateLTExchangePrizeRet")]
    public class CMsgUpdateLTExchangePrizeRet : IExtensible
    {
        public CMsgUpdateLTExchangePrizeRet() {}
        /// <summary>
        /// Readonly and get-only like every list in this file. Code that reuses one instance for a
        /// second reply must call Clear first, or the new prizes are appended after the old ones.
        /// </summary>
        private readonly List<CMsgUpdateLTSJPrize> _Prize = new List<CMsgUpdateLTSJPrize>();
        [ProtoMember(1, Name = @"Prize", DataFormat = DataFormat.Default)]
        public List<CMsgUpdateLTSJPrize> Prize
        {
            get { return _Prize; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// A single int under tag 1, so a regiontype of 0 produces an empty message.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"MsgOutDoorBaoXiangState")]
    public class MsgOutDoorBaoXiangState : IExtensible
    {
        public MsgOutDoorBaoXiangState() {}
        
        private int _regiontype = default(int);
        [ProtoMember(1, IsRequired=false, Name=@"regiontype", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int regiontype
        {
            get { return _regiontype; }
            set { _regiontype = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Declares no members, so it serializes to zero bytes unless its extension object holds
    /// unknown fields kept from an earlier read. What it signals comes only from which message type
    /// is sent.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"MsgUpdateOutDoorBaoXiangState")]
    public class MsgUpdateOutDoorBaoXiangState : IExtensible
    {
        public MsgUpdateOutDoorBaoXiangState() {}
        
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    
    }
    
    /// <summary>
    /// Two independent repeated fields, ints under tag 1 and elements of another type under tag 2;
    /// this class does not tie their lengths together.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"MsgUpdateOutDoorBaoXiangStateAndPosGroup")]
    public class MsgUpdateOutDoorBaoXiangStateAndPosGroup : IExtensible
    {
        public MsgUpdateOutDoorBaoXiangStateAndPosGroup() {}
        
        private readonly List<int> _BaoXiangID = new List<int>();
        [ProtoMember(1, Name = @"BaoXiangID", DataFormat = DataFormat.TwosComplement)]
        public List<int> BaoXiangID
        {
            get { return _BaoXiangID; }
        }
        
        private readonly List<MsgOutDoorBaoXiangGroup> _Group = new List<MsgOutDoorBaoXiangGroup>();
        [ProtoMember(2, Name = @"Group", DataFormat = DataFormat.Default)]
        public List<MsgOutDoorBaoXiangGroup> Group
        {
            get { return _Group; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Three int identifiers, all encoded as plain varints. A negative identifier costs ten bytes,
    /// and 0 cannot be told apart from absent.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"CMsgDuoQiMissRet")]
    public class CMsgDuoQiMissRet : IExtensible
    {
        public CMsgDuoQiMissRet() {}
        
        private int _teamid = default(int);
        [ProtoMember(1, IsRequired=false, Name=@"teamid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int teamid
        {
            get { return _teamid; }
            set { _teamid = value; }
        }
        private int _guid = default(int);
        [ProtoMember(2, IsRequired=false, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private int _playerguid = default(int);
        [ProtoMember(3, IsRequired=false, Name=@"playerguid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int playerguid
        {
            get { return _playerguid; }
            set { _playerguid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The only field is a bool whose default false is not written. A reader therefore gets false
    /// both when the sender set false and when the field is missing.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"CMsgBackToMainRegion")]
    public class CMsgBackToMainRegion : IExtensible
    {
        public CMsgBackToMainRegion() {}
        
        private bool _isComplete = default(bool);
        [ProtoMember(1, IsRequired=false, Name=@"isComplete", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool isComplete
        {
            get { return _isComplete; }
            set { _isComplete = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A name and a count under tags 1 and 2; an empty name and a zero count are each omitted.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"CMsgComposeSuiPian")]
    public class CMsgComposeSuiPian : IExtensible
    {
        public CMsgComposeSuiPian() {}

        private string _OrgiName = "";
        [ProtoMember(1, IsRequired = false, Name = @"OrgiName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string OrgiName
        {
            get { return _OrgiName; }
            set { _OrgiName = value; }
        }
        private int _Count = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"Count", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

    }

    /// <summary>
    /// Unlike every other int field in this file, the count uses ZigZag, which maps signed values
    /// to unsigned ones before the varint. For example 0 becomes 0, -1 becomes 1, 1 becomes 2 and 3
    /// becomes 6, so small negative counts stay at one byte.
    /// </summary>
    [Serializable, ProtoContract(Name = @"MsgComposeGoods")]
    public class MsgComposeGoods : IExtensible
    {
        public MsgComposeGoods() { }

        private string _target_goods_ori_name = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"target_goods_ori_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string target_goods_ori_name
        {
            get { return _target_goods_ori_name; }
            set { _target_goods_ori_name = value; }
        }
        private int _target_goods_cnt = default(int);
        /// <summary>
        /// Both sides must use ZigZag for tag 2. If a peer wrote a plain varint 3, this reader
        /// would decode it as (3 &gt;&gt; 1) XOR -(3 &amp; 1) = 1 XOR -1 = -2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"target_goods_cnt", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int target_goods_cnt
        {
            get { return _target_goods_cnt; }
            set { _target_goods_cnt = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One int version under tag 1, so version 0 produces an empty message.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"MsgRequestActGoods")]
    public class MsgRequestActGoods : IExtensible
    {

        public MsgRequestActGoods() { }

        private int _version = default(int);
        [ProtoMember(1, IsRequired = false, Name = @"version", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int version
        {
            get { return _version; }
            set { _version = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Tag order, not declaration order, decides the wire layout: protobuf-net writes the ActGoods
    /// entries under tag 1 before version under tag 2.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"MsgActGoods")]
    public class MsgActGoods : IExtensible
    {

        public MsgActGoods() { }

        /// <summary>
        /// Each element is written under tag 1 in whatever way protobuf-net handles the element
        /// type. Reading into an instance that already holds goods appends to them.
        /// </summary>
        private readonly List<MsgActGoodsProperty> _ActGoods = new List<MsgActGoodsProperty>();
        [ProtoMember(1, Name = @"ActGoods", DataFormat = DataFormat.Default)]
        public List<MsgActGoodsProperty> ActGoods
        {
            get { return _ActGoods; }
        }

        private int _version = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"version", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int version
        {
            get { return _version; }
            set { _version = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Three ints under tags 1 to 3, each omitted when it is 0.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"MsgChangeActState")]
    public class MsgChangeActState : IExtensible
    {

        public MsgChangeActState() { }

        private int _actid = default(int);
        [ProtoMember(1, IsRequired = false, Name = @"actid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int actid
        {
            get { return _actid; }
            set { _actid = value; }
        }

        private int _actstate = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"actstate", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int actstate
        {
            get { return _actstate; }
            set { _actstate = value; }
        }

        private int _serverid = default(int);
        [ProtoMember(3, IsRequired = false, Name = @"serverid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int serverid
        {
            get { return _serverid; }
            set { _serverid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// The server time is carried as text under tag 1 and is not parsed here; an empty value is not
    /// written.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"MsgServerTime")]
    public class MsgServerTime : IExtensible
    {

        public MsgServerTime() { }

        private string _ServerTime = "";
        [ProtoMember(1, IsRequired = false, Name = @"ServerTime", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string ServerTime
        {
            get { return _ServerTime; }
            set { _ServerTime = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Mixes three scalars with one optional nested message under tag 4.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"MsgActStateAndPlayerDate")]
    public class MsgActStateAndPlayerDate : IExtensible
    {

        public MsgActStateAndPlayerDate() { }

        private int _actid = default(int);
        [ProtoMember(1, IsRequired = false, Name = @"actid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int actid
        {
            get { return _actid; }
            set { _actid = value; }
        }

        private int _state = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"state", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        private string _curTime = "";
        [ProtoMember(3, IsRequired = false, Name = @"curTime", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string curTime
        {
            get { return _curTime; }
            set { _curTime = value; }
        }

        /// <summary>
        /// Unlike the other message-typed members here, this is a single nested message with a null
        /// default. When it is null nothing is written under tag 4, and a reader that sees no tag 4
        /// leaves it null, so consumers must check for null before using it.
        /// </summary>
        private MsgPlayerYYActData _player_data = null;
        [ProtoMember(4, IsRequired = false, Name = @"player_data", DataFormat = DataFormat.Default)]
        [DefaultValue(null)]
        public MsgPlayerYYActData player_data
        {
            get { return _player_data; }
            set { _player_data = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// One int under tag 1, so an optType of 0 is sent as an empty message.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"MsgRequestDailyActType")]
    public class MsgRequestDailyActType : IExtensible
    {

        public MsgRequestDailyActType() { }

        private int _optType = default(int);
        [ProtoMember(1, IsRequired = false, Name = @"optType", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int optType
        {
            get { return _optType; }
            set { _optType = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Three int identifiers under tags 1 to 3, each written as a plain varint and omitted when 0.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"MsgChangeQiZi")]
    public class MsgChangeQiZi : IExtensible
    {

        public MsgChangeQiZi() { }

        private int _oldGuid = default(int);
        [ProtoMember(1, IsRequired = false, Name = @"oldGuid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int oldGuid
        {
            get { return _oldGuid; }
            set { _oldGuid = value; }
        }

        private int _newGuid = default(int);
        [ProtoMember(2, IsRequired = false, Name = @"newGuid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int newGuid
        {
            get { return _newGuid; }
            set { _newGuid = value; }
        }

        /// <summary>
        /// Inside this class the simple name Guid resolves to this int property. Any use of the
        /// System.Guid type within the class has to be written with its namespace.
        /// </summary>
        private int _Guid = default(int);
        [ProtoMember(3, IsRequired = false, Name = @"Guid", DataFormat = DataFormat.TwosComplement)]
        [DefaultValue(default(int))]
        public int Guid
        {
            get { return _Guid; }
            set { _Guid = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }    
    
    /// <summary>
    /// A single bool under tag 1; as with the other bool here, false is omitted and reads back as
    /// false.
    /// </summary>
    [Serializable]
    [ProtoContract(Name = @"MsgBattleBuff")]
    public class MsgBattleBuff : IExtensible
    {

        public MsgBattleBuff() { }

        private bool _addbuff = default(bool);
        [ProtoMember(1, IsRequired = false, Name = @"addbuff", DataFormat = DataFormat.Default)]
        [DefaultValue(default(bool))]
        public bool addbuff
        {
            get { return _addbuff; }
            set { _addbuff = value; }
        }

        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
