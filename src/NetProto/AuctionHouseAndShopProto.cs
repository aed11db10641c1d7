/*
 * Defines protobuf-net message contracts for an auction house (buy results, repayment, listing and
 * paging, search, item keys), for shops (item rows, per-shop state, refresh and buy requests), and
 * for a player preload list and an id-plus-value pair. The classes hold no logic, only fields. The
 * serializer maps each property to the field number in its ProtoMember attribute. MsgAHProto is
 * the envelope: sub_proto names the operation, and at most the relevant nullable payloads among
 * fields 10 to 25 are filled. MsgAHList nests item rows, MsgShops nests MsgShopInfo, which nests
 * MsgShopItem, and every class keeps unknown incoming fields in its own extension object.
 */
namespace NetProto {
    /// <summary>
    /// All four fields are IsRequired, so protobuf-net writes each of them even at its default
    /// value. A failed purchase with price 0 and type 0 still carries fields 2 to 4 on the wire,
    /// not an empty message.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgAHBuyRet")]
    public class MsgAHBuyRet : global::ProtoBuf.IExtensible
    {
        public MsgAHBuyRet() {}
        
        private string _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private uint _price;
        /// <summary>
        /// Numbers in ProtoMember attributes, not property names, go on the wire, so renumbering
        /// field 2 breaks compatibility with any peer that uses the old layout. TwosComplement on a
        /// uint gives a plain varint, so a price of 300 takes two bytes (AC 02).
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint price
        {
            get { return _price; }
            set { _price = value; }
        }
        private bool _success;
        /// <summary>
        /// Because the field is required, false is written explicitly and is not dropped as a
        /// default. A reader sees the outcome in the payload itself.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"success", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool success
        {
            get { return _success; }
            set { _success = value; }
        }
        private uint _type;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Holds fields that arrive with numbers this class does not declare, so re-serializing the
        /// object writes them back. It stays null until the serializer or a caller asks for it with
        /// createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Delegates to protobuf-net's Extensible helper, which works on this field by reference.
        /// With createIfMissing true it creates and stores a new extension object on first use, and
        /// later calls return the same instance.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Three required fields are always written. The fourth, is_cancle, is optional and defaults to
    /// false, so a plain repayment carries only fields 1 to 3.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgAHRepay")]
    public class MsgAHRepay : global::ProtoBuf.IExtensible
    {
        public MsgAHRepay() {}
        
        private string _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private uint _price;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint price
        {
            get { return _price; }
            set { _price = value; }
        }
        private uint _msg_guid;
        /// <summary>
        /// Unlike MsgAHProto.msg_guid, where 0 is omitted, this copy is required, so 0 still
        /// appears on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"msg_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint msg_guid
        {
            get { return _msg_guid; }
            set { _msg_guid = value; }
        }
        private bool _is_cancle;
        /// <summary>
        /// The DefaultValue(false) attribute matches the field's initial value, so false is skipped
        /// when writing and an absent field 4 reads back as false. If the two disagreed, a false
        /// value would be left out on write and not restored correctly on read.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_cancle", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_cancle
        {
            get { return _is_cancle; }
            set { _is_cancle = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Both fields are required. guid is a string here while pl_guid is a uint, so the two
    /// identifiers use different wire types: field 1 is length-delimited and field 2 is a varint.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgAHSellEndRet")]
    public class MsgAHSellEndRet : global::ProtoBuf.IExtensible
    {
        public MsgAHSellEndRet() {}
        
        private string _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private uint _pl_guid;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"pl_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pl_guid
        {
            get { return _pl_guid; }
            set { _pl_guid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Both fields are optional with default 0, so a request with type 0 and begin 0 serializes to
    /// zero bytes. The receiver then sees both values as 0 after deserializing.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgAHGetList")]
    public class MsgAHGetList : global::ProtoBuf.IExtensible
    {
        public MsgAHGetList() {}
        
        private uint _type;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }
        private uint _begin;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"begin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint begin
        {
            get { return _begin; }
            set { _begin = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Carries a page of MsgAHItem rows with the begin and total_page values. Zero values of either
    /// number are omitted on the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgAHList")]
    public class MsgAHList : global::ProtoBuf.IExtensible
    {
        public MsgAHList() {}
        
        /// <summary>
        /// The list is created once, readonly, and exposed without a setter. protobuf-net fills it
        /// by adding to this instance, and senders must Add to it rather than assign a new list, so
        /// items is never null. An empty list writes nothing and reads back as an empty list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgAHItem> _items = new global::System.Collections.Generic.List<MsgAHItem>();
        [global::ProtoBuf.ProtoMember(1, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgAHItem> items
        {
            get { return _items; }
        }
  
        private uint _begin;
        /// <summary>
        /// Same field number and default handling as MsgAHGetList.begin, so a page starting at 0 is
        /// sent with no field 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"begin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint begin
        {
            get { return _begin; }
            set { _begin = value; }
        }
        private uint _total_page;
        /// <summary>
        /// A total_page of 0 is indistinguishable on the wire from an unset value, because both are
        /// omitted and both read back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"total_page", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint total_page
        {
            get { return _total_page; }
            set { _total_page = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Pairs a string guid with a uint type. Both are required, so a key always carries both parts,
    /// even when type is 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgAHItemKey")]
    public class MsgAHItemKey : global::ProtoBuf.IExtensible
    {
        public MsgAHItemKey() {}
        
        private string _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private uint _type;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint type
        {
            get { return _type; }
            set { _type = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgAHReqSearch")]
    public class MsgAHReqSearch : global::ProtoBuf.IExtensible
    {
        public MsgAHReqSearch() {}
        
        private string _name;
        /// <summary>
        /// Required, so the name field is always written, even when the string is empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        private uint _begin;
        /// <summary>
        /// Optional with default 0. A search from the first position sends only field 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"begin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint begin
        {
            get { return _begin; }
            set { _begin = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Its envelope fields are sub_proto, msg_guid and pl_guid in fields 1 to 3, and its payloads
    /// are in fields 10 to 25. Fields 4 to 9 are unused in this class. Nothing in the class ties a
    /// payload to a particular sub_proto value, so the sender decides which payloads to fill and
    /// the receiver decides which to read.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgAHProto")]
    public class MsgAHProto : global::ProtoBuf.IExtensible
    {
        public MsgAHProto() {}
        
        /// <summary>
        /// The initializer and DefaultValue both use SELL, because the enum has no member with
        /// value 0 and default(eSubProtoID) would not be a named value. For the same reason, a SELL
        /// envelope omits field 1 and an envelope without field 1 reads as SELL. BUY (2) is written
        /// as the bytes 08 02, where 08 is (1 &lt;&lt; 3) | 0 for varint field 1.
        /// </summary>
        private MsgAHProto.eSubProtoID _sub_proto = MsgAHProto.eSubProtoID.SELL;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sub_proto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgAHProto.eSubProtoID.SELL)]
        public MsgAHProto.eSubProtoID sub_proto
        {
            get { return _sub_proto; }
            set { _sub_proto = value; }
        }
        private uint _msg_guid;
        /// <summary>
        /// Optional with default 0, so an envelope with msg_guid 0 sends no field 2 and reads back
        /// 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"msg_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint msg_guid
        {
            get { return _msg_guid; }
            set { _msg_guid = value; }
        }
        private uint _pl_guid;
        /// <summary>
        /// Optional with default 0, so a pl_guid of 0 is omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pl_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint pl_guid
        {
            get { return _pl_guid; }
            set { _pl_guid = value; }
        }
        
        private MsgAHSell _sell;
        /// <summary>
        /// Each payload starts null and carries DefaultValue(null), so unset payloads add no bytes.
        /// Setting several payloads sends all of them. Field 10 as a length-delimited field has the
        /// tag (10 &lt;&lt; 3) | 2 = 82, which fits in one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"sell", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHSell sell
        {
            get { return _sell; }
            set { _sell = value; }
        }
        private MsgAHItem _item;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"item", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHItem item
        {
            get { return _item; }
            set { _item = value; }
        }
        private MsgAHDelItem _del;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"del", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHDelItem del
        {
            get { return _del; }
            set { _del = value; }
        }
        private MsgAHList _list;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHList list
        {
            get { return _list; }
            set { _list = value; }
        }
        private MsgAHGetList _item_list;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHGetList item_list
        {
            get { return _item_list; }
            set { _item_list = value; }
        }
        private MsgAHBuyReq _buy_req;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"buy_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHBuyReq buy_req
        {
            get { return _buy_req; }
            set { _buy_req = value; }
        }
        private MsgAHBuy _buy;
        /// <summary>
        /// From field 16 on, the tag needs two varint bytes, because (16 &lt;&lt; 3) | 2 = 130 is
        /// above 127. Fields 10 to 15 cost one tag byte each, and fields 16 to 25 cost two.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"buy", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHBuy buy
        {
            get { return _buy; }
            set { _buy = value; }
        }
        private MsgAHBuyRet _buy_ret;
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"buy_ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHBuyRet buy_ret
        {
            get { return _buy_ret; }
            set { _buy_ret = value; }
        }
        private MsgAHRepay _repay;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"repay", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHRepay repay
        {
            get { return _repay; }
            set { _repay = value; }
        }
        private MsgAHSellEndRet _sell_end;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"sell_end", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHSellEndRet sell_end
        {
            get { return _sell_end; }
            set { _sell_end = value; }
        }
        private MsgStr _info;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgStr info
        {
            get { return _info; }
            set { _info = value; }
        }
        private MsgAHCancelSell _cancel;
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"cancel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHCancelSell cancel
        {
            get { return _cancel; }
            set { _cancel = value; }
        }
        private MsgAHRefresh _refresh;
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"refresh", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHRefresh refresh
        {
            get { return _refresh; }
            set { _refresh = value; }
        }
        private MsgAHItemKey _key;
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHItemKey key
        {
            get { return _key; }
            set { _key = value; }
        }
        private MsgAHReqSearch _search;
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"search", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgAHReqSearch search
        {
            get { return _search; }
            set { _search = value; }
        }
        private MsgInt _slot;
        /// <summary>
        /// Field 25 gives tag (25 &lt;&lt; 3) | 2 = 202, written as CA 01. This is the highest
        /// field number in the envelope, so a new payload needs a number other than 1 to 3 and 10
        /// to 25.
        /// </summary>
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"slot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgInt slot
        {
            get { return _slot; }
            set { _slot = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        
        /// <summary>
        /// Each ProtoEnum Value equals the C# constant, so the number on the wire matches the
        /// numeric enum value. The values run from 1 to 15 with no gaps and no zero, which is why
        /// sub_proto is initialized to SELL and not left at 0.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name=@"eSubProtoID")]
        public enum eSubProtoID
        {
            
            [global::ProtoBuf.ProtoEnum(Name=@"SELL", Value=1)]
            SELL = 1,
            
            [global::ProtoBuf.ProtoEnum(Name=@"BUY", Value=2)]
            BUY = 2,
            
            [global::ProtoBuf.ProtoEnum(Name=@"CANCEL_SELL", Value=3)]
            CANCEL_SELL = 3,
            
            [global::ProtoBuf.ProtoEnum(Name=@"DEL_ITEM", Value=4)]
            DEL_ITEM = 4,
            
            [global::ProtoBuf.ProtoEnum(Name=@"GET_LIST", Value=5)]
            GET_LIST = 5,
            
            [global::ProtoBuf.ProtoEnum(Name=@"BUY_RET", Value=6)]
            BUY_RET = 6,
            
            [global::ProtoBuf.ProtoEnum(Name=@"REPAY", Value=7)]
            REPAY = 7,
            
            [global::ProtoBuf.ProtoEnum(Name=@"SELL_END", Value=8)]
            SELL_END = 8,
            
            [global::ProtoBuf.ProtoEnum(Name=@"INFO", Value=9)]
            INFO = 9,
            
            [global::ProtoBuf.ProtoEnum(Name=@"REFRESH", Value=10)]
            REFRESH = 10,
            
            [global::ProtoBuf.ProtoEnum(Name=@"BUY_LIST", Value=11)]
            BUY_LIST = 11,
            
            [global::ProtoBuf.ProtoEnum(Name=@"SELL_LIST", Value=12)]
            SELL_LIST = 12,
            
            [global::ProtoBuf.ProtoEnum(Name=@"BUY_SLOT", Value=13)]
            BUY_SLOT = 13,
            
            [global::ProtoBuf.ProtoEnum(Name=@"SEARCH", Value=14)]
            SEARCH = 14,
            
            /// <summary>
            /// This is the highest value in the enum. A new operation would take a number not used
            /// in 1 to 15, and renumbering an existing value changes what a peer decodes.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name=@"BUY_SUCCESS", Value=15)]
            BUY_SUCCESS = 15
        }
        
    }
    
    /// <summary>
    /// Sends a list of uint ids in field 1 and nothing else.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgPreLoadPlayer")]
    public class MsgPreLoadPlayer : global::ProtoBuf.IExtensible
    {
        public MsgPreLoadPlayer() {}
        
        /// <summary>
        /// The list is readonly and filled in place, like the other lists in this file. IsPacked is
        /// not set, so each id is written with its own tag. For example, ids 5 and 300 encode as 08
        /// 05 08 AC 02.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _ids = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(1, Name=@"ids", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> ids
        {
            get { return _ids; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// All seven fields are optional with zero, false or empty-string defaults. A row that holds
    /// only defaults serializes to nothing.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShopItem")]
    public class MsgShopItem : global::ProtoBuf.IExtensible
    {
        public MsgShopItem() {}
        
        /// <summary>
        /// The initializer and DefaultValue are both the empty string. The property is non-null
        /// after construction, and it stays non-null after reading a message that lacks field 1.
        /// </summary>
        private string _Field_GoodsOriName = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Field_GoodsOriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Field_GoodsOriName
        {
            get { return _Field_GoodsOriName; }
            set { _Field_GoodsOriName = value; }
        }
        private int _Field_GoodsCount;
        /// <summary>
        /// A signed int with TwosComplement is a sign-extended varint. Any negative count costs ten
        /// bytes, while 0 is omitted entirely.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Field_GoodsCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Field_GoodsCount
        {
            get { return _Field_GoodsCount; }
            set { _Field_GoodsCount = value; }
        }
        private int _Field_Price;
        /// <summary>
        /// Same encoding as Field_GoodsCount: a non-negative price below 128 takes one byte after
        /// the tag, and a negative one takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Field_Price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Field_Price
        {
            get { return _Field_Price; }
            set { _Field_Price = value; }
        }
        private int _money_type;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"money_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int money_type
        {
            get { return _money_type; }
            set { _money_type = value; }
        }
        private bool _Field_SellOut;
        /// <summary>
        /// False is the default and is not written, so only a row with Field_SellOut set to true
        /// carries field 5.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Field_SellOut", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool Field_SellOut
        {
            get { return _Field_SellOut; }
            set { _Field_SellOut = value; }
        }
        private int _zhekou;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"zhekou", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int zhekou
        {
            get { return _zhekou; }
            set { _zhekou = value; }
        }
        private int _wj_index;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"wj_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wj_index
        {
            get { return _wj_index; }
            set { _wj_index = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Groups one shop's type, timing and counters with its rows in FieldInfo. All scalar fields
    /// are optional and left out at their defaults.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShopInfo")]
    public class MsgShopInfo : global::ProtoBuf.IExtensible
    {
        public MsgShopInfo() {}
        
        /// <summary>
        /// EST_PLAYER is both the initial value and the DefaultValue, so a shop of that type sends
        /// no field 1 and an absent field 1 reads as EST_PLAYER.
        /// </summary>
        private EShopType _shopType = EShopType.EST_PLAYER;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EShopType.EST_PLAYER)]
        public EShopType shopType
        {
            get { return _shopType; }
            set { _shopType = value; }
        }
        private double _next_refresh_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"next_refresh_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double next_refresh_time
        {
            get { return _next_refresh_time; }
            set { _next_refresh_time = value; }
        }
        /// <summary>
        /// Each MsgShopItem is written as a separate length-delimited field 3, and rows keep list
        /// order on the wire. The list is readonly and filled in place, so callers Add rows and
        /// never replace it.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgShopItem> _FieldInfo = new global::System.Collections.Generic.List<MsgShopItem>();
        [global::ProtoBuf.ProtoMember(3, Name=@"FieldInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgShopItem> FieldInfo
        {
            get { return _FieldInfo; }
        }
  
        private int _refreash_count;
        /// <summary>
        /// Optional with default 0, so a count of 0 is omitted and reads back as 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"refreash_count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int refreash_count
        {
            get { return _refreash_count; }
            set { _refreash_count = value; }
        }
        private int _buy_cnt;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"buy_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buy_cnt
        {
            get { return _buy_cnt; }
            set { _buy_cnt = value; }
        }
        private ulong _buy_all_time;
        /// <summary>
        /// An unsigned 64-bit varint. Small values stay short, and values at or above 2^63 take ten
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"buy_all_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(ulong))]
        public ulong buy_all_time
        {
            get { return _buy_all_time; }
            set { _buy_all_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Wraps any number of MsgShopInfo entries in repeated field 1. An empty list produces an empty
    /// message.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShops")]
    public class MsgShops : global::ProtoBuf.IExtensible
    {
        public MsgShops() {}
        
        private readonly global::System.Collections.Generic.List<MsgShopInfo> _shop = new global::System.Collections.Generic.List<MsgShopInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"shop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgShopInfo> shop
        {
            get { return _shop; }
        }
  
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// Its only field is optional with default EST_PLAYER. A refresh of that shop type serializes
    /// to zero bytes, and the receiver gets EST_PLAYER after reading it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShopRefresh")]
    public class MsgShopRefresh : global::ProtoBuf.IExtensible
    {
        public MsgShopRefresh() {}
        
        private EShopType _shoptype = EShopType.EST_PLAYER;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"shoptype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EShopType.EST_PLAYER)]
        public EShopType shoptype
        {
            get { return _shoptype; }
            set { _shoptype = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// All four fields are optional. shopType defaults to EST_PLAYER and the ints to 0, and each
    /// default is left off the wire, so a receiver cannot tell an explicit 0 from an unset field.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShopBuy")]
    public class MsgShopBuy : global::ProtoBuf.IExtensible
    {
        public MsgShopBuy() {}
        
        private EShopType _shopType = EShopType.EST_PLAYER;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"shopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EShopType.EST_PLAYER)]
        public EShopType shopType
        {
            get { return _shopType; }
            set { _shopType = value; }
        }
        private int _FieldNum;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"FieldNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FieldNum
        {
            get { return _FieldNum; }
            set { _FieldNum = value; }
        }
        private int _count;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private int _ext_param;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"ext_param", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ext_param
        {
            get { return _ext_param; }
            set { _ext_param = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
    
    /// <summary>
    /// guid is required and always written, even when it is 0. biao_qing is optional and omitted
    /// when it is 0. Unlike the auction house messages, guid here is a uint varint, not a string.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgBiaoQing")]
    public class MsgBiaoQing : global::ProtoBuf.IExtensible
    {
        public MsgBiaoQing() {}
        
        private uint _guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private uint _biao_qing;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"biao_qing", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint biao_qing
        {
            get { return _biao_qing; }
            set { _biao_qing = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }
}
