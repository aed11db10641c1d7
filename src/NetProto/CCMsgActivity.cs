/*
 * Declares protobuf-net message contracts for activity, award and server-side activity data. Each
 * class is a plain set of properties, and the ProtoMember tag on each property fixes its field
 * number on the wire. Containers nest other contracts through get-only lists: a table holds
 * columns that hold award entries, and an activity list holds one record per activity. The
 * serializer creates each instance through its public parameterless constructor, fills scalars
 * through the setters and appends repeated entries to the lists that the field initializers
 * create. Every class implements IExtensible, so fields it has no member for are kept in a lazily
 * created extension object and written back out when the object is serialized again.
 */
#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace NetProto
{

    /// <summary>
    /// One column of a CCMsgDengjiAwardTableInfo. It pairs needLevel and isGetState with jinbiAward
    /// and zuanShiAward amounts and a goodsAward list of CCMsgTimeActivityAwards. goodsAward is
    /// declared before tags 3 and 4, yet the tag number alone decides the field on the wire.
    /// Reordering declarations is therefore harmless, but changing a number breaks decoding against
    /// the other side.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgDengJiAwardColumnInfo")]
    public class CCMsgDengJiAwardColumnInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The serializer calls this constructor; the field initializers, not this empty body, set
        /// every starting value.
        /// </summary>
        public CCMsgDengJiAwardColumnInfo() {}
        
        /// <summary>
        /// TwosComplement writes the int as a plain varint. needLevel 30 takes one byte after its
        /// tag, while -1 takes ten, because a negative int32 is sign-extended to 64 bits before
        /// varint encoding.
        /// </summary>
        private int _needLevel = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"needLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int needLevel
        {
            get { return _needLevel; }
            set { _needLevel = value; }
        }

        /// <summary>
        /// With IsRequired false and a DefaultValue of false, a false flag is left off the wire. A
        /// reader that finds no field keeps this initializer, so false and absent decode the same.
        /// That agreement holds only while the initializer and the attribute name the same value.
        /// </summary>
        private bool _isGetState = default(bool);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"isGetState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool isGetState
        {
            get { return _isGetState; }
            set { _isGetState = value; }
        }
        /// <summary>
        /// The list is readonly and created eagerly, so the getter never returns null. With no
        /// setter, the deserializer adds each decoded entry to this instance. Merging a second
        /// payload into an existing object therefore appends to the list rather than replacing it,
        /// and an empty list writes nothing for tag 5.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.CCMsgTimeActivityAwards> _goodsAward = new global::System.Collections.Generic.List<NetProto.CCMsgTimeActivityAwards>();
        [global::ProtoBuf.ProtoMember(5, Name=@"goodsAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.CCMsgTimeActivityAwards> goodsAward
        {
            get { return _goodsAward; }
        }

        /// <summary>
        /// (int)0 and default(int) are the same value, so this behaves like the other ints: zero is
        /// omitted when writing and restored from the initializer when absent.
        /// </summary>
        private int _jinbiAward = (int)0;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"jinbiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int jinbiAward
        {
            get { return _jinbiAward; }
            set { _jinbiAward = value; }
        }

        private int _zuanShiAward = (int)0;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"zuanShiAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int zuanShiAward
        {
            get { return _zuanShiAward; }
            set { _zuanShiAward = value; }
        }
        /// <summary>
        /// Holds the encoded bytes of fields whose tags this class does not declare. It stays null
        /// until the serializer asks for it with createIfMissing true, so a message with no unknown
        /// fields allocates nothing extra.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit interface implementation, reachable only through an IExtensible reference.
        /// Extensible.GetExtensionObject fills the field through ref on first demand and hands back
        /// the same object afterwards.
        /// </summary>
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// A whole award table: vip, endTime, title and text describe it, and cloumnList carries its
    /// columns. Repeated fields keep their order on the wire, so columns arrive in the order the
    /// sender added them.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgDengjiAwardTableInfo")]
    public class CCMsgDengjiAwardTableInfo : global::ProtoBuf.IExtensible
    {
        public CCMsgDengjiAwardTableInfo() {}
        
        private int _vip = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vip
        {
            get { return _vip; }
            set { _vip = value; }
        }

        /// <summary>
        /// endTime travels as text, not as a timestamp. This contract does no parsing, so the
        /// format is whatever both ends agree on, and an unset value reads back as the empty
        /// initializer.
        /// </summary>
        private string _endTime = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"endTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string endTime
        {
            get { return _endTime; }
            set { _endTime = value; }
        }

        private string _title = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _text = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"text", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string text
        {
            get { return _text; }
            set { _text = value; }
        }
        /// <summary>
        /// The property and its Name both read cloumnList. Tag 5 is what goes on the wire, so
        /// renaming the C# property leaves the binary encoding unchanged but breaks every caller
        /// that uses the property name.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.CCMsgDengJiAwardColumnInfo> _cloumnList = new global::System.Collections.Generic.List<NetProto.CCMsgDengJiAwardColumnInfo>();
        [global::ProtoBuf.ProtoMember(5, Name=@"cloumnList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.CCMsgDengJiAwardColumnInfo> cloumnList
        {
            get { return _cloumnList; }
        }
        /// <summary>
        /// The same lazy store for unknown fields as in the column class; each contract keeps its
        /// own, so unknown data nested in a column stays with that column.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries a getReturn flag together with a columnId. With both at their defaults, false and 0,
    /// no field is written and the encoded body is empty. With getReturn true and columnId 2, both
    /// fields are written, one tag byte and one value byte each.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgGetDengJiAwardRet")]
    public class CCMsgGetDengJiAwardRet : global::ProtoBuf.IExtensible
    {
        public CCMsgGetDengJiAwardRet() {}
        
        private bool _getReturn = default(bool);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"getReturn", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool getReturn
        {
            get { return _getReturn; }
            set { _getReturn = value; }
        }

        /// <summary>
        /// A plain int, not a reference to a column object. Nothing here checks it against any
        /// cloumnList, so any range rule belongs to the code that reads the message.
        /// </summary>
        private int _columnId = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"columnId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int columnId
        {
            get { return _columnId; }
            set { _columnId = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// An item entry with oriName, count and star. It is the element type of
    /// CCMsgFirstEnterActivityInfo.GoodsInfo.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgGoodsInfoWithStar")]
    public class CMsgGoodsInfoWithStar : global::ProtoBuf.IExtensible
    {
        public CMsgGoodsInfoWithStar() {}
        
        private string _oriName = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"oriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string oriName
        {
            get { return _oriName; }
            set { _oriName = value; }
        }

        /// <summary>
        /// A count of 0 is not written, and a missing field decodes back to 0, so a zero count and
        /// an absent count cannot be told apart once encoded.
        /// </summary>
        private int _count = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }

        private int _star = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Nine fields describing one offer: newPrice, oldPrice, strPicName, mGetZuanShi, mGetJinBi,
    /// strDesc, a GoodsInfo list, curNum and maxNum. The contract only carries these values; it
    /// keeps no rule tying curNum to maxNum or newPrice to oldPrice.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgFirstEnterActivityInfo")]
    public class CCMsgFirstEnterActivityInfo : global::ProtoBuf.IExtensible
    {
        public CCMsgFirstEnterActivityInfo() {}
        
        private int _newPrice = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"newPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int newPrice
        {
            get { return _newPrice; }
            set { _newPrice = value; }
        }

        private int _oldPrice = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"oldPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int oldPrice
        {
            get { return _oldPrice; }
            set { _oldPrice = value; }
        }

        private string _strPicName = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"strPicName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string strPicName
        {
            get { return _strPicName; }
            set { _strPicName = value; }
        }

        private int _mGetZuanShi = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"mGetZuanShi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mGetZuanShi
        {
            get { return _mGetZuanShi; }
            set { _mGetZuanShi = value; }
        }

        private int _mGetJinBi = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mGetJinBi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mGetJinBi
        {
            get { return _mGetJinBi; }
            set { _mGetJinBi = value; }
        }

        private string _strDesc = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"strDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string strDesc
        {
            get { return _strDesc; }
            set { _strDesc = value; }
        }
        /// <summary>
        /// The GoodsInfo getter returns this same list every time. Callers fill an outgoing message
        /// by adding to it, because the property has no setter to assign a new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.CMsgGoodsInfoWithStar> _GoodsInfo = new global::System.Collections.Generic.List<NetProto.CMsgGoodsInfoWithStar>();
        [global::ProtoBuf.ProtoMember(7, Name=@"GoodsInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.CMsgGoodsInfoWithStar> GoodsInfo
        {
            get { return _GoodsInfo; }
        }

        /// <summary>
        /// curNum and maxNum are independent signed ints. A value of 0 in either is omitted on the
        /// wire, so a reader sees 0 both when the sender set it and when the sender never touched
        /// it.
        /// </summary>
        private int _curNum = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"curNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int curNum
        {
            get { return _curNum; }
            set { _curNum = value; }
        }

        private int _maxNum = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"maxNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int maxNum
        {
            get { return _maxNum; }
            set { _maxNum = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    /// <summary>
    /// A record for a single activity, with 13 tagged fields. type, subID and index identify it;
    /// title, atlas and icon describe how it is shown; begin and end are each carried both as a
    /// relative day count and as an absolute time string. The contract carries the two forms
    /// independently and does nothing to keep them consistent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgOneActivityData")]
    public class CCMsgOneActivityData : global::ProtoBuf.IExtensible
    {
        public CCMsgOneActivityData() {}
        
        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        /// <summary>
        /// The initializer (int)0 matches the DefaultValue, which is what lets an absent subID
        /// decode as 0 without extra handling.
        /// </summary>
        private int _subID = (int)0;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"subID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int subID
        {
            get { return _subID; }
            set { _subID = value; }
        }

        private int _index = (int)0;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        private string _title = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"title", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string title
        {
            get { return _title; }
            set { _title = value; }
        }

        private string _atlas = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"atlas", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string atlas
        {
            get { return _atlas; }
            set { _atlas = value; }
        }

        private string _icon = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string icon
        {
            get { return _icon; }
            set { _icon = value; }
        }

        /// <summary>
        /// relativeBeginDay and relativeEndDay are ints. A negative day count is accepted, but it
        /// takes ten bytes when written as a varint.
        /// </summary>
        private int _relativeBeginDay = (int)0;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"relativeBeginDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int relativeBeginDay
        {
            get { return _relativeBeginDay; }
            set { _relativeBeginDay = value; }
        }

        /// <summary>
        /// The Name string on the attribute must match the schema the other side uses only for
        /// name-based tooling; the binary form relies on tag 8 alone.
        /// </summary>
        private string _absouluteBeginTime = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"absouluteBeginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string absouluteBeginTime
        {
            get { return _absouluteBeginTime; }
            set { _absouluteBeginTime = value; }
        }

        private int _relativeEndDay = (int)0;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"relativeEndDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int relativeEndDay
        {
            get { return _relativeEndDay; }
            set { _relativeEndDay = value; }
        }

        private string _absouluteEndTime = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"absouluteEndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string absouluteEndTime
        {
            get { return _absouluteEndTime; }
            set { _absouluteEndTime = value; }
        }

        private string _StrDesc = "";
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"StrDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string StrDesc
        {
            get { return _StrDesc; }
            set { _StrDesc = value; }
        }

        /// <summary>
        /// strParam is free text. Any structure inside it is decided by the code that produces and
        /// consumes it, not by this contract.
        /// </summary>
        private string _strParam = "";
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"strParam", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string strParam
        {
            get { return _strParam; }
            set { _strParam = value; }
        }

        /// <summary>
        /// isnew is an int, not a bool, so values other than 0 and 1 pass through unchanged.
        /// </summary>
        private int _isnew = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"isnew", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int isnew
        {
            get { return _isnew; }
            set { _isnew = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// A top-level container whose only content is the data list. An empty list serializes to zero
    /// bytes and decodes back to an empty list that is never null.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgActiityData")]
    public class CCMsgActiityData : global::ProtoBuf.IExtensible
    {
        public CCMsgActiityData() {}
        /// <summary>
        /// Entries are appended in wire order. Deserializing into an instance that already holds
        /// entries adds to them, so reuse a fresh instance when the list should reflect a single
        /// payload.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.CCMsgOneActivityData> _data = new global::System.Collections.Generic.List<NetProto.CCMsgOneActivityData>();
        [global::ProtoBuf.ProtoMember(1, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.CCMsgOneActivityData> data
        {
            get { return _data; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Wraps a single curLoadCnt int. When the value is 0 nothing is written, and the encoded
    /// message is empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgCurLoadCnt")]
    public class CCMsgCurLoadCnt : global::ProtoBuf.IExtensible
    {
        public CCMsgCurLoadCnt() {}
        
        private int _curLoadCnt = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"curLoadCnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int curLoadCnt
        {
            get { return _curLoadCnt; }
            set { _curLoadCnt = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
  
    /// <summary>
    /// Wraps one nested MsgInt under tag 1. As a reference field it starts null.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgTransmit")]
    public class MsgTransmit : global::ProtoBuf.IExtensible
    {
        public MsgTransmit() {}
        
        /// <summary>
        /// A null load_per is skipped when writing, and a payload without tag 1 leaves it null
        /// after reading. Readers must check for null before using it.
        /// </summary>
        private NetProto.MsgInt _load_per = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"load_per", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgInt load_per
        {
            get { return _load_per; }
            set { _load_per = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Carries a single taskid. The layout is one varint field under tag 1.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgRandomTaskStar")]
    public class MsgRandomTaskStar : global::ProtoBuf.IExtensible
    {
        public MsgRandomTaskStar() {}
        
        private int _taskid = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"taskid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int taskid
        {
            get { return _taskid; }
            set { _taskid = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries a type, a timeid and a repeated serverid list.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgActReLoad")]
    public class MsgActReLoad : global::ProtoBuf.IExtensible
    {
        public MsgActReLoad() {}
        
        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }

        private int _timeid = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"timeid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int timeid
        {
            get { return _timeid; }
            set { _timeid = value; }
        }
        /// <summary>
        /// The ints are written unpacked, because the attribute sets no IsPacked. Each id gets its
        /// own tag, so three ids cost three tag bytes plus three varint values.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _serverid = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name=@"serverid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> serverid
        {
            get { return _serverid; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Describes one activity entry: actid, free-text info, a stop flag, and inserttime and
    /// updatetime kept as strings. No time parsing or ordering check happens here.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgActInfo")]
    public class MsgActInfo : global::ProtoBuf.IExtensible
    {
        public MsgActInfo() {}
        
        private int _actid = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actid
        {
            get { return _actid; }
            set { _actid = value; }
        }

        private string _info = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string info
        {
            get { return _info; }
            set { _info = value; }
        }

        /// <summary>
        /// A stop of false is omitted on the wire, so only a true flag adds bytes to the message.
        /// </summary>
        private bool _stop = default(bool);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool stop
        {
            get { return _stop; }
            set { _stop = value; }
        }

        private string _inserttime = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"inserttime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string inserttime
        {
            get { return _inserttime; }
            set { _inserttime = value; }
        }

        private string _updatetime = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"updatetime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string updatetime
        {
            get { return _updatetime; }
            set { _updatetime = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// A list of MsgActInfo entries plus an OpenTime string. The list and the string are
    /// independent fields; a message may carry either one without the other.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgServerActInfo")]
    public class MsgServerActInfo : global::ProtoBuf.IExtensible
    {
        public MsgServerActInfo() {}
        private readonly global::System.Collections.Generic.List<NetProto.MsgActInfo> _actinfo = new global::System.Collections.Generic.List<NetProto.MsgActInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"actinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgActInfo> actinfo
        {
            get { return _actinfo; }
        }

        private string _OpenTime = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"OpenTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string OpenTime
        {
            get { return _OpenTime; }
            set { _OpenTime = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Pairs an actid with an int state. It is the element type of MsgServerActState.state.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgActState")]
    public class MsgActState : global::ProtoBuf.IExtensible
    {
        public MsgActState() {}
        
        /// <summary>
        /// (int)0 here and default(int) on state are the same value. Both fields drop out of the
        /// encoding when zero.
        /// </summary>
        private int _actid = (int)0;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"actid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int actid
        {
            get { return _actid; }
            set { _actid = value; }
        }

        private int _state = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Carries a serverid and a type, plus a list of MsgActState entries. Because the list property
    /// and the element's int field share the name state, reading an entry's value is written
    /// msg.state[i].state.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgServerActState")]
    public class MsgServerActState : global::ProtoBuf.IExtensible
    {
        public MsgServerActState() {}
        
        private int _serverid = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"serverid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int serverid
        {
            get { return _serverid; }
            set { _serverid = value; }
        }

        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// This readonly list follows the same append-on-read rule as the other repeated fields: it
        /// is never null, it starts empty, and it grows by one per decoded entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgActState> _state = new global::System.Collections.Generic.List<NetProto.MsgActState>();
        [global::ProtoBuf.ProtoMember(3, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgActState> state
        {
            get { return _state; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs an unsigned guid with a sql string. The contract does not inspect or alter the text;
    /// it only carries it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDBLog")]
    public class MsgDBLog : global::ProtoBuf.IExtensible
    {
        public MsgDBLog() {}
        
        /// <summary>
        /// The uint is written as an unsigned varint, so even 4294967295 fits in five bytes. It
        /// never takes the ten-byte form that negative signed ints need.
        /// </summary>
        private uint _guid = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private string _sql = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sql", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string sql
        {
            get { return _sql; }
            set { _sql = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs a guid with a talkid, both signed ints.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgMiniMapTalk")]
    public class MsgMiniMapTalk : global::ProtoBuf.IExtensible
    {
        public MsgMiniMapTalk() {}
        
        /// <summary>
        /// Unlike MsgDBLog, guid here is a signed int. A uint guid above 2147483647 does not fit it
        /// without wrapping negative, and a negative value then costs ten bytes.
        /// </summary>
        private int _guid = (int)0;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int guid
        {
            get { return _guid; }
            set { _guid = value; }
        }

        private int _talkid = (int)0;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"talkid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue((int)0)]
        public int talkid
        {
            get { return _talkid; }
            set { _talkid = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// A single int type under tag 1. MsgChangeDailyActLevel has the identical layout, so nothing
    /// in the payload bytes tells the two messages apart.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgInviteIntoBattle")]
    public class MsgInviteIntoBattle : global::ProtoBuf.IExtensible
    {
        public MsgInviteIntoBattle() {}
        
        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A single int type under tag 1, the same layout as MsgInviteIntoBattle. A type of 0 yields an
    /// empty body, just as it does there.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgChangeDailyActLevel")]
    public class MsgChangeDailyActLevel : global::ProtoBuf.IExtensible
    {
        public MsgChangeDailyActLevel() {}
        
        private int _type = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// As in every contract here, this stays null until unknown fields are seen. A later sender
        /// adding tags beyond 1 can therefore reach this class without breaking it, and those
        /// fields are kept for re-encoding.
        /// </summary>
        private ProtoBuf.IExtension extensionObject;
        ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
