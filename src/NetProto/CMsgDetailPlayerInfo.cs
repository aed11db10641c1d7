/*
 * Defines a protobuf-net message that carries one large player record as flat scalar fields,
 * strings, flags, nested messages and repeated lists. Each public property wraps a private field
 * and carries a ProtoMember tag, and the serializer matches fields by those numbers alone, so
 * property names and declaration order do not affect the bytes. Optional scalars are skipped on
 * write when they equal their DefaultValue, which matches the field initializer, so an omitted
 * field reads back as the value it had when sent. Lists are created once and exposed without
 * setters, so they are filled in place, and nested messages stay null until assigned or received.
 * Tags the class does not declare are kept in the extension object at the end of the class, so
 * they survive a read-then-write round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using System.ComponentModel;
namespace NetProto
{
    /// <summary>
    /// The contract Name only labels the message in schema output and plays no part on the wire,
    /// where tags alone count. The Serializable flag is separate from protobuf-net and opts the
    /// type into the runtime's own serialization.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name=@"CMsgDetailPlayerInfo")]
    public class CMsgDetailPlayerInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The constructor does no work, so every starting value comes from a field initializer.
        /// protobuf-net builds a fresh instance through it before reading, so a newly read message
        /// begins with zeros, empty strings, false flags, null nested messages and empty lists.
        /// Only the fields present in the input then overwrite those values or append to the lists.
        /// </summary>
        public CMsgDetailPlayerInfo()
        {
        }
        
        private int _guid = default(int);
        /// <summary>
        /// Tag 1 with varint encoding uses a one-byte key, 0x08. A value of 1000 adds two bytes
        /// (0xE8 0x07), so the field costs three bytes in all. Zero equals the declared default and
        /// is not written at all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private string _account = "";
        /// <summary>
        /// Strings are written length-delimited under key 0x12 (tag 2, wire type 2). For example,
        /// "abc" becomes 0x12 0x03 followed by its three UTF-8 bytes. An empty string matches the
        /// DefaultValue and is skipped, so a reader keeps the initializer's empty string rather
        /// than getting null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account
        {
            get { return _account; }
            set { _account = value; }
        }
        private int _level = default(int);
        /// <summary>
        /// TwosComplement is a plain varint, so a small non-negative level such as 50 takes one
        /// byte after the key 0x18. A negative int is sign-extended to 64 bits and costs ten bytes,
        /// so -1 here would use eleven bytes including the key. A reader cannot tell an explicit 0
        /// from a missing field, because 0 is never written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _cur_exp = default(int);
        /// <summary>
        /// Unlike its neighbours, this member uses ZigZag (sint32). With ZigZag, -3 maps to 5 and
        /// travels as one byte, but 100 maps to 200 and needs two bytes where a plain varint would
        /// need one. A peer must use the same format for tag 4: a ZigZag 5 read as a plain varint
        /// comes out as 5, not -3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"cur_exp", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cur_exp
        {
            get { return _cur_exp; }
            set { _cur_exp = value; }
        }
        private int _curtili = default(int);
        /// <summary>
        /// No member in this class declares tag 5. If a peer sends it anyway, protobuf-net stores
        /// the value in the extension object and writes it back on the next serialization instead
        /// of dropping it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"curtili", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int curtili
        {
            get { return _curtili; }
            set { _curtili = value; }
        }
        private int _curRMB = default(int);
        /// <summary>
        /// Tags 7, 8 and 9 are three separate int fields. This class never adds, compares or limits
        /// them, so any relation between their values depends on the code that sets them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"curRMB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int curRMB
        {
            get { return _curRMB; }
            set { _curRMB = value; }
        }
        private int _curRealRMB = default(int);
        /// <summary>
        /// Stored and sent exactly as assigned. Tag 8 has key 0x40, and zero is left out like the
        /// other optional ints.
        /// </summary>
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"curRealRMB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int curRealRMB
        {
            get { return _curRealRMB; }
            set { _curRealRMB = value; }
        }
        private int _jinbi = default(int);
        /// <summary>
        /// A negative value here would take the ten-byte sign-extended form under TwosComplement.
        /// Values from 0 through 127 fit in one byte after the key 0x48.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"jinbi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int jinbi
        {
            get { return _jinbi; }
            set { _jinbi = value; }
        }
        private int _lastmainFBnormal = default(int);
        /// <summary>
        /// Tags 10 and 11 both fit in single-byte keys (0x50 and 0x58). Each holds an independent
        /// int with no bounds check in the setter, so any value a peer sends is accepted as is.
        /// </summary>
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"lastmainFBnormal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lastmainFBnormal
        {
            get { return _lastmainFBnormal; }
            set { _lastmainFBnormal = value; }
        }
        private int _lastmainFBdifficult = default(int);
        /// <summary>
        /// Nothing in this class links this field to tag 10; the two are written and read
        /// separately.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"lastmainFBdifficult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int lastmainFBdifficult
        {
            get { return _lastmainFBdifficult; }
            set { _lastmainFBdifficult = value; }
        }
        private int _wannengsuipian = default(int);
        /// <summary>
        /// Tag 12 is skipped between the previous member and this one, so data sent under 12 also
        /// goes to the extension store. Tag 13 still fits a one-byte key, 0x68.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"wannengsuipian", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wannengsuipian
        {
            get { return _wannengsuipian; }
            set { _wannengsuipian = value; }
        }
        
        /// <summary>
        /// This is a repeated message field. Each CMsgWuJiang is written as its own
        /// length-delimited record under tag 101, whose key takes two bytes (0xAA 0x06). The
        /// backing list is readonly and has no setter, so protobuf-net fills it by calling Add on
        /// this instance. Callers change its contents with Clear and Add, not by assignment.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CMsgWuJiang> _vWuJiangs = new global::System.Collections.Generic.List<CMsgWuJiang>();
        [global::ProtoBuf.ProtoMember(101, Name=@"vWuJiangs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CMsgWuJiang> vWuJiangs
        {
            // Returns the live list rather than a copy, so anything added through this getter is
            // exactly what the next serialization writes.
            get { return _vWuJiangs; }
        }
        
        /// <summary>
        /// Merging a second payload into the same instance appends its tag 102 records after the
        /// existing ones instead of replacing them, following protobuf's rule for repeated fields.
        /// For example, a list of 3 merged with a payload carrying 2 ends up holding 5.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CMsgGoods> _mGoods = new global::System.Collections.Generic.List<CMsgGoods>();
        [global::ProtoBuf.ProtoMember(102, Name=@"mGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CMsgGoods> mGoods
        {
            get { return _mGoods; }
        }
        
        /// <summary>
        /// An empty list produces no bytes at all. A reader therefore cannot tell a sender's empty
        /// list from a missing one: both leave this list empty.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CMsgFBStar> _FBStar = new global::System.Collections.Generic.List<CMsgFBStar>();
        [global::ProtoBuf.ProtoMember(103, Name=@"FBStar", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CMsgFBStar> FBStar
        {
            get { return _FBStar; }
        }
        	
        /// <summary>
        /// This repeated int is not marked IsPacked, so each element gets its own two-byte key (tag
        /// 104, varint: 0xC0 0x06) followed by its value. The list [1, 2, 3] therefore costs nine
        /// bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _FBCapterBaoXiangPrizeCapterID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(104, Name=@"FBCapterBaoXiangPrizeCapterID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> FBCapterBaoXiangPrizeCapterID
        {
            get { return _FBCapterBaoXiangPrizeCapterID; }
        }
        	
        /// <summary>
        /// This list is separate from the one at tag 104. Nothing here checks that the two have the
        /// same length or pairs their elements by index, so code that reads them together must
        /// handle one being shorter.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _FBCapterBaoXiangPrizeStatus = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(105, Name=@"FBCapterBaoXiangPrizeStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> FBCapterBaoXiangPrizeStatus
        {
            get { return _FBCapterBaoXiangPrizeStatus; }
        }
        
        private int _sdk_no = default(int);
        /// <summary>
        /// Tag 106 sits unused between the list above and this scalar. Anything sent under it goes
        /// to the extension store rather than to a property.
        /// </summary>
        [global::ProtoBuf.ProtoMember(107, IsRequired = false, Name=@"sdk_no", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sdk_no
        {
            get { return _sdk_no; }
            set { _sdk_no = value; }
        }
        /// <summary>
        /// Nested message fields start null and stay null when the input has no tag 108, so readers
        /// must check before dereferencing. If tag 108 appears more than once in one payload,
        /// protobuf merges the occurrences into a single MsgFormations rather than keeping only the
        /// last.
        /// </summary>
        private NetProto.MsgFormations _formation = null;
        [global::ProtoBuf.ProtoMember(108, IsRequired = false, Name=@"formation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgFormations formation
        {
            get { return _formation; }
            set { _formation = value; }
        }
        
        /// <summary>
        /// Like every list property here, this one is never null. Callers can iterate it without a
        /// check even when nothing was received under tag 109.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CMsgPlayerVaris> _Varis = new global::System.Collections.Generic.List<CMsgPlayerVaris>();
        [global::ProtoBuf.ProtoMember(109, Name=@"Varis", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CMsgPlayerVaris> Varis
        {
            get { return _Varis; }
        }
        
        private readonly global::System.Collections.Generic.List<CCMsgUserPayItem> _UserPayInfo = new global::System.Collections.Generic.List<CCMsgUserPayItem>();
        /// <summary>
        /// Each element is encoded independently, so the order in which items were added is the
        /// order they are written and the order a reader rebuilds them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(110, Name=@"UserPayInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CCMsgUserPayItem> UserPayInfo
        {
            get { return _UserPayInfo; }
        }
        
        private bool _FBClearanceNormalBaoXiangState = default(bool);
        /// <summary>
        /// Booleans travel as varint 0 or 1. False matches the default and is left out, so only
        /// true costs bytes here: a two-byte key for tag 115 plus one value byte, three bytes in
        /// all.
        /// </summary>
        [global::ProtoBuf.ProtoMember(115, IsRequired = false, Name=@"FBClearanceNormalBaoXiangState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool FBClearanceNormalBaoXiangState
        {
            get { return _FBClearanceNormalBaoXiangState; }
            set { _FBClearanceNormalBaoXiangState = value; }
        }
        private bool _FBClearanceDifficetBaoXiangState = default(bool);
        /// <summary>
        /// This is an independent flag under tag 116; setting it has no effect on the flag at tag
        /// 115.
        /// </summary>
        [global::ProtoBuf.ProtoMember(116, IsRequired = false, Name=@"FBClearanceDifficetBaoXiangState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool FBClearanceDifficetBaoXiangState
        {
            get { return _FBClearanceDifficetBaoXiangState; }
            set { _FBClearanceDifficetBaoXiangState = value; }
        }
        
        private readonly global::System.Collections.Generic.List<CMsgRelicInfo> _RelicInfo = new global::System.Collections.Generic.List<CMsgRelicInfo>();
        /// <summary>
        /// Another get-only repeated message list, under tag 117. Assigning a different list to it
        /// is not possible, so replacing all entries means clearing it first.
        /// </summary>
        [global::ProtoBuf.ProtoMember(117, Name=@"RelicInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CMsgRelicInfo> RelicInfo
        {
            get { return _RelicInfo; }
        }
        	
        private int _RelicPlayTimeLeft = default(int);
        /// <summary>
        /// An int stored as sent. The class never decrements or clamps it, so any countdown must be
        /// done by the code that reads and writes it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(118, IsRequired = false, Name=@"RelicPlayTimeLeft", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int RelicPlayTimeLeft
        {
            get { return _RelicPlayTimeLeft; }
            set { _RelicPlayTimeLeft = value; }
        }
        
        /// <summary>
        /// The setter stores the reference itself, with no copy. Later changes made through the
        /// assigned object also show up in this message, and assigning null removes tag 119 from
        /// the next serialization.
        /// </summary>
        private NetProto.MsgPlayerActDatas _act_data = null;
        [global::ProtoBuf.ProtoMember(119, IsRequired = false, Name=@"act_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgPlayerActDatas act_data
        {
            get { return _act_data; }
            set { _act_data = value; }
        }
        
        /// <summary>
        /// This is a nested message at tag 120. Like the other nested members it is only written
        /// when non-null, so null and an absent field look the same to a reader.
        /// </summary>
        private NetProto.MsgFriendData _friend_data = null;
        [global::ProtoBuf.ProtoMember(120, IsRequired = false, Name=@"friend_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgFriendData friend_data
        {
            get { return _friend_data; }
            set { _friend_data = value; }
        }
        	
        private int _FuWenPow = default(int);
        /// <summary>
        /// Tags 121 and 122 are adjacent ints with two-byte keys. Zero values are omitted and the
        /// class imposes no range on either.
        /// </summary>
        [global::ProtoBuf.ProtoMember(121, IsRequired = false, Name=@"FuWenPow", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FuWenPow
        {
            get { return _FuWenPow; }
            set { _FuWenPow = value; }
        }
        					
        private int _FuWenJingHua = default(int);
        [global::ProtoBuf.ProtoMember(122, IsRequired = false, Name=@"FuWenJingHua", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FuWenJingHua
        {
            get { return _FuWenJingHua; }
            set { _FuWenJingHua = value; }
        }
        
        private readonly global::System.Collections.Generic.List<int> _FuWenLevel = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Each level value here is written with its own key under tag 123, so the count of
        /// elements read back equals the count written, including duplicates and zeros. Zero
        /// elements inside a list are still written, unlike a zero scalar.
        /// </summary>
        [global::ProtoBuf.ProtoMember(123, Name=@"FuWenLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> FuWenLevel
        {
            get { return _FuWenLevel; }
        }
        		
        private int _FWHelpCount = default(int);
        /// <summary>
        /// Tags 124 and 125 are separate counters. The class neither caps them nor keeps them
        /// consistent with each other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(124, IsRequired = false, Name=@"FWHelpCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FWHelpCount
        {
            get { return _FWHelpCount; }
            set { _FWHelpCount = value; }
        }
        		
        private int _FWHelpedCount = default(int);
        [global::ProtoBuf.ProtoMember(125, IsRequired = false, Name=@"FWHelpedCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FWHelpedCount
        {
            get { return _FWHelpedCount; }
            set { _FWHelpedCount = value; }
        }
        		
        private int _GetFuWenPowCount = default(int);
        /// <summary>
        /// A plain int counter. Negative values are accepted and would take the ten-byte varint
        /// form.
        /// </summary>
        [global::ProtoBuf.ProtoMember(126, IsRequired = false, Name=@"GetFuWenPowCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int GetFuWenPowCount
        {
            get { return _GetFuWenPowCount; }
            set { _GetFuWenPowCount = value; }
        }
        private string _FuWenPowStartTime = "";
        /// <summary>
        /// A time-like value held as text. This class neither parses nor validates it, so the
        /// producer and consumer must agree on its layout, and an empty string is simply not sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(127, IsRequired = false, Name=@"FuWenPowStartTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string FuWenPowStartTime
        {
            get { return _FuWenPowStartTime; }
            set { _FuWenPowStartTime = value; }
        }
        		
        private int _UseZuanShiChongNengCount = default(int);
        /// <summary>
        /// An int counter under tag 128, left out of the output while zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(128, IsRequired = false, Name=@"UseZuanShiChongNengCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int UseZuanShiChongNengCount
        {
            get { return _UseZuanShiChongNengCount; }
            set { _UseZuanShiChongNengCount = value; }
        }
        		
        private int _FuWenSystemOn = default(int);
        /// <summary>
        /// Typed as int rather than bool, so any nonzero value survives the round trip unchanged.
        /// Code that treats it as a switch decides for itself how to read values other than 0 and
        /// 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(129, IsRequired = false, Name=@"FuWenSystemOn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int FuWenSystemOn
        {
            get { return _FuWenSystemOn; }
            set { _FuWenSystemOn = value; }
        }
        
        private readonly global::System.Collections.Generic.List<int> _FuWenBeHelpedPlayer = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// A repeated int under tag 130. Duplicates are kept as separate elements, because a List
        /// does not enforce uniqueness.
        /// </summary>
        [global::ProtoBuf.ProtoMember(130, Name=@"FuWenBeHelpedPlayer", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> FuWenBeHelpedPlayer
        {
            get { return _FuWenBeHelpedPlayer; }
        }
        
        private readonly global::System.Collections.Generic.List<MsgDailyActShopGoods> _oldShopGoods = new global::System.Collections.Generic.List<MsgDailyActShopGoods>();
        /// <summary>
        /// Tags 150 and 151 share the element type MsgDailyActShopGoods but are separate lists. An
        /// element added to one does not appear in the other, unless the same object is added to
        /// both, in which case both hold the same reference.
        /// </summary>
        [global::ProtoBuf.ProtoMember(150, Name=@"oldShopGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgDailyActShopGoods> oldShopGoods
        {
            get { return _oldShopGoods; }
        }
        
        private readonly global::System.Collections.Generic.List<MsgDailyActShopGoods> _newShopGoods = new global::System.Collections.Generic.List<MsgDailyActShopGoods>();
        /// <summary>
        /// After a fresh read this list holds only the records found under tag 151, in wire order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(151, Name=@"newShopGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgDailyActShopGoods> newShopGoods
        {
            get { return _newShopGoods; }
        }
        
        private readonly global::System.Collections.Generic.List<MsgDailyActPrzieState> _DailyActPrzieState = new global::System.Collections.Generic.List<MsgDailyActPrzieState>();
        /// <summary>
        /// This list of state records at tag 152 is independent of the shop lists above it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(152, Name=@"DailyActPrzieState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgDailyActPrzieState> DailyActPrzieState
        {
            get { return _DailyActPrzieState; }
        }
        
        private readonly global::System.Collections.Generic.List<int> _GetHuoYuePrize = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Tag 153 is unused, so this list at 154 and the scalar at 155 follow the list at 152 with
        /// a gap. Data sent under 153 lands in the extension store.
        /// </summary>
        [global::ProtoBuf.ProtoMember(154, Name=@"GetHuoYuePrize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> GetHuoYuePrize
        {
            get { return _GetHuoYuePrize; }
        }
        
        private int _HuoYue = default(int);
        /// <summary>
        /// An int under tag 155 with no relation enforced to the list at tag 154.
        /// </summary>
        [global::ProtoBuf.ProtoMember(155, IsRequired = false, Name=@"HuoYue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int HuoYue
        {
            get { return _HuoYue; }
            set { _HuoYue = value; }
        }
        
        private int _GetBattlePrizeNum = default(int);
        /// <summary>
        /// Tags 156 to 158 are three separate int counters. Each is written only when nonzero and
        /// none is reset by this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(156, IsRequired = false, Name=@"GetBattlePrizeNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int GetBattlePrizeNum
        {
            get { return _GetBattlePrizeNum; }
            set { _GetBattlePrizeNum = value; }
        }
        private int _DrawnZuanShiOnceCnt = default(int);
        [global::ProtoBuf.ProtoMember(157, IsRequired = false, Name=@"DrawnZuanShiOnceCnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int DrawnZuanShiOnceCnt
        {
            get { return _DrawnZuanShiOnceCnt; }
            set { _DrawnZuanShiOnceCnt = value; }
        }
        private int _TodayBattleCount = default(int);
        [global::ProtoBuf.ProtoMember(158, IsRequired = false, Name=@"TodayBattleCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int TodayBattleCount
        {
            get { return _TodayBattleCount; }
            set { _TodayBattleCount = value; }
        }
        
        /// <summary>
        /// A repeated message list under tag 159; each element is encoded as its own
        /// length-delimited record.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgUpdateChapterBaoXiangState> _ChapterBaoXiangState = new global::System.Collections.Generic.List<MsgUpdateChapterBaoXiangState>();
        [global::ProtoBuf.ProtoMember(159, Name=@"ChapterBaoXiangState", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgUpdateChapterBaoXiangState> ChapterBaoXiangState
        {
            get { return _ChapterBaoXiangState; }
        }
        
        private int _sell_slot = default(int);
        /// <summary>
        /// An int under tag 160 that the class stores without range checking.
        /// </summary>
        [global::ProtoBuf.ProtoMember(160, IsRequired = false, Name=@"sell_slot", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int sell_slot
        {
            get { return _sell_slot; }
            set { _sell_slot = value; }
        }
        private NetProto.MsgShops _shop = null;
        /// <summary>
        /// Nested shop data at tag 161. Tag 162 after it is unused, so the next member jumps to
        /// 163.
        /// </summary>
        [global::ProtoBuf.ProtoMember(161, IsRequired = false, Name=@"shop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgShops shop
        {
            get { return _shop; }
            set { _shop = value; }
        }
        private string _RDSysOpenTime = "";
        /// <summary>
        /// Another time-like value kept as text. Converting it to a date, and coping with an empty
        /// value, is up to the reader.
        /// </summary>
        [global::ProtoBuf.ProtoMember(163, IsRequired = false, Name=@"RDSysOpenTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string RDSysOpenTime
        {
            get { return _RDSysOpenTime; }
            set { _RDSysOpenTime = value; }
        }
        
        private readonly global::System.Collections.Generic.List<CMsgTeQuanKa> _TeQuanKa = new global::System.Collections.Generic.List<CMsgTeQuanKa>();
        /// <summary>
        /// Element order in this tag 164 list is kept across serialization, since each record is
        /// written in list order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(164, Name=@"TeQuanKa", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CMsgTeQuanKa> TeQuanKa
        {
            get { return _TeQuanKa; }
        }
        
        private bool _LeiJiCharge1GetPrize = default(bool);
        /// <summary>
        /// Tags 165 and 166 are two independent flags; true for one says nothing about the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(165, IsRequired = false, Name=@"LeiJiCharge1GetPrize", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool LeiJiCharge1GetPrize
        {
            get { return _LeiJiCharge1GetPrize; }
            set { _LeiJiCharge1GetPrize = value; }
        }
        private bool _LeiJiCharge2GetPrize = default(bool);
        [global::ProtoBuf.ProtoMember(166, IsRequired = false, Name=@"LeiJiCharge2GetPrize", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool LeiJiCharge2GetPrize
        {
            get { return _LeiJiCharge2GetPrize; }
            set { _LeiJiCharge2GetPrize = value; }
        }
        private bool _IsAwardSecondChongZhi = default(bool);
        /// <summary>
        /// A bool flag under tag 167, written only when true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(167, IsRequired = false, Name=@"IsAwardSecondChongZhi", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool IsAwardSecondChongZhi
        {
            get { return _IsAwardSecondChongZhi; }
            set { _IsAwardSecondChongZhi = value; }
        }
        private int _State1stChongZhiEveryDay = default(int);
        /// <summary>
        /// An int rather than a bool, so it can carry more than two states. Zero is the value that
        /// is omitted.
        /// </summary>
        [global::ProtoBuf.ProtoMember(168, IsRequired = false, Name=@"State1stChongZhiEveryDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int State1stChongZhiEveryDay
        {
            get { return _State1stChongZhiEveryDay; }
            set { _State1stChongZhiEveryDay = value; }
        }
        private int _EnterDailyActCount = default(int);
        [global::ProtoBuf.ProtoMember(169, IsRequired = false, Name=@"EnterDailyActCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int EnterDailyActCount
        {
            get { return _EnterDailyActCount; }
            set { _EnterDailyActCount = value; }
        }
        private int _CurRandomStarFreeTime = default(int);
        /// <summary>
        /// An int under tag 170 with no unit or range imposed here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(170, IsRequired = false, Name=@"CurRandomStarFreeTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int CurRandomStarFreeTime
        {
            get { return _CurRandomStarFreeTime; }
            set { _CurRandomStarFreeTime = value; }
        }
        
        private readonly global::System.Collections.Generic.List<MsgActGoodsProperty> _ActGoods = new global::System.Collections.Generic.List<MsgActGoodsProperty>();
        /// <summary>
        /// The list at tag 171 and the int at tag 172 are separate fields. Changing the list does
        /// not touch the int, so any link between them is kept by the code that fills both.
        /// </summary>
        [global::ProtoBuf.ProtoMember(171, Name=@"ActGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgActGoodsProperty> ActGoods
        {
            get { return _ActGoods; }
        }
        private int _actgoodsversion = default(int);
        [global::ProtoBuf.ProtoMember(172, IsRequired = false, Name=@"actgoodsversion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actgoodsversion
        {
            get { return _actgoodsversion; }
            set { _actgoodsversion = value; }
        }
        
        private readonly global::System.Collections.Generic.List<MsgYYActCfg> _ActCfg = new global::System.Collections.Generic.List<MsgYYActCfg>();
        /// <summary>
        /// The tag 173 list likewise sits beside its own int at tag 174. The class relates them
        /// only by position in the source, which has no effect on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(173, Name=@"ActCfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgYYActCfg> ActCfg
        {
            get { return _ActCfg; }
        }
        private int _actversion = default(int);
        [global::ProtoBuf.ProtoMember(174, IsRequired = false, Name=@"actversion", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int actversion
        {
            get { return _actversion; }
            set { _actversion = value; }
        }
        private NetProto.MsgPlayerYYActData _yyactdata = null;
        /// <summary>
        /// A single nested message at tag 175; it stays null unless set or received.
        /// </summary>
        [global::ProtoBuf.ProtoMember(175, IsRequired = false, Name=@"yyactdata", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgPlayerYYActData yyactdata
        {
            get { return _yyactdata; }
            set { _yyactdata = value; }
        }
        private string _openservertime = "";
        /// <summary>
        /// Text under tag 176. An empty string is indistinguishable on the wire from one that was
        /// never set.
        /// </summary>
        [global::ProtoBuf.ProtoMember(176, IsRequired = false, Name=@"openservertime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string openservertime
        {
            get { return _openservertime; }
            set { _openservertime = value; }
        }
        private bool _yuyinopen = default(bool);
        /// <summary>
        /// Tags 177 and 178 are independent bool flags, each written only when true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(177, IsRequired = false, Name=@"yuyinopen", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool yuyinopen
        {
            get { return _yuyinopen; }
            set { _yuyinopen = value; }
        }
        private bool _yindaoopen = default(bool);
        [global::ProtoBuf.ProtoMember(178, IsRequired = false, Name=@"yindaoopen", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool yindaoopen
        {
            get { return _yindaoopen; }
            set { _yindaoopen = value; }
        }
        
        private string _online_time = "";
        /// <summary>
        /// The numbering jumps from 178 to 200, leaving 179 to 199 undeclared. Keys for tags 200
        /// and 201 still fit in two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(200, IsRequired = false, Name=@"online_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string online_time
        {
            get { return _online_time; }
            set { _online_time = value; }
        }
        private string _offline_time = "";
        [global::ProtoBuf.ProtoMember(201, IsRequired = false, Name=@"offline_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string offline_time
        {
            get { return _offline_time; }
            set { _offline_time = value; }
        }
        private double _check_gm_mail_time = default(double);
        /// <summary>
        /// Held as a double with 0.0 as its omitted default. This class does not convert it to or
        /// from any date or time type.
        /// </summary>
        [global::ProtoBuf.ProtoMember(202, IsRequired = false, Name=@"check_gm_mail_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double check_gm_mail_time
        {
            get { return _check_gm_mail_time; }
            set { _check_gm_mail_time = value; }
        }
        private uint _ex_real_rmb = default(uint);
        /// <summary>
        /// Unsigned, so values up to 4,294,967,295 fit and negatives cannot be stored. Any value at
        /// or above 268,435,456 (2^28) needs a five-byte varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(204, IsRequired = false, Name=@"ex_real_rmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint ex_real_rmb
        {
            get { return _ex_real_rmb; }
            set { _ex_real_rmb = value; }
        }
        private uint _consume_ex_real_rmb = default(uint);
        /// <summary>
        /// Tags 205 and 206 are two more separate uint values. The class does no arithmetic between
        /// them and the one at 204.
        /// </summary>
        [global::ProtoBuf.ProtoMember(205, IsRequired = false, Name=@"consume_ex_real_rmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint consume_ex_real_rmb
        {
            get { return _consume_ex_real_rmb; }
            set { _consume_ex_real_rmb = value; }
        }
        private uint _consume_real_rmb = default(uint);
        [global::ProtoBuf.ProtoMember(206, IsRequired = false, Name=@"consume_real_rmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint consume_real_rmb
        {
            get { return _consume_real_rmb; }
            set { _consume_real_rmb = value; }
        }
        
        private uint _total_draw_bao_xiang = default(uint);
        /// <summary>
        /// Tags 207 to 210 are undeclared, so this uint sits at 211 and anything sent under the gap
        /// goes to the extension store.
        /// </summary>
        [global::ProtoBuf.ProtoMember(211, IsRequired = false, Name=@"total_draw_bao_xiang", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint total_draw_bao_xiang
        {
            get { return _total_draw_bao_xiang; }
            set { _total_draw_bao_xiang = value; }
        }
        private double _data_reset_time = default(double);
        /// <summary>
        /// Tags 212 and 213 are both doubles, each left out when exactly 0.0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(212, IsRequired = false, Name=@"data_reset_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double data_reset_time
        {
            get { return _data_reset_time; }
            set { _data_reset_time = value; }
        }
        private double _day_change_time = default(double);
        [global::ProtoBuf.ProtoMember(213, IsRequired = false, Name=@"day_change_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double day_change_time
        {
            get { return _day_change_time; }
            set { _day_change_time = value; }
        }
        private string _daily_shop_time = "";
        /// <summary>
        /// Text under tag 214; no parsing happens here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(214, IsRequired = false, Name=@"daily_shop_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string daily_shop_time
        {
            get { return _daily_shop_time; }
            set { _daily_shop_time = value; }
        }
        private bool _kw_all_open = default(bool);
        /// <summary>
        /// Tags 215 and 216 are two independent flags, omitted while false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(215, IsRequired = false, Name=@"kw_all_open", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool kw_all_open
        {
            get { return _kw_all_open; }
            set { _kw_all_open = value; }
        }
        private bool _equip_all_open = default(bool);
        [global::ProtoBuf.ProtoMember(216, IsRequired = false, Name=@"equip_all_open", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool equip_all_open
        {
            get { return _equip_all_open; }
            set { _equip_all_open = value; }
        }
        private string _open_condition = "";
        /// <summary>
        /// A free-form string under tag 217. Whatever structure it has is handled by the code that
        /// reads it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(217, IsRequired = false, Name=@"open_condition", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string open_condition
        {
            get { return _open_condition; }
            set { _open_condition = value; }
        }
        private string _cur_vip_gift = "";
        /// <summary>
        /// This string at tag 218 is a separate field from the int list at tag 246; the class keeps
        /// no link between them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(218, IsRequired = false, Name=@"cur_vip_gift", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string cur_vip_gift
        {
            get { return _cur_vip_gift; }
            set { _cur_vip_gift = value; }
        }
        private double _last_pay_time = default(double);
        /// <summary>
        /// Tags 219 and 220 are two independent doubles with 0.0 defaults.
        /// </summary>
        [global::ProtoBuf.ProtoMember(219, IsRequired = false, Name=@"last_pay_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double last_pay_time
        {
            get { return _last_pay_time; }
            set { _last_pay_time = value; }
        }
        private double _last_charge_time = default(double);
        [global::ProtoBuf.ProtoMember(220, IsRequired = false, Name=@"last_charge_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double last_charge_time
        {
            get { return _last_charge_time; }
            set { _last_charge_time = value; }
        }
        private NetProto.MsgAHData _ah_data = null;
        /// <summary>
        /// A nested message at tag 221. Tag 222 is unused, so the next member jumps to 223.
        /// </summary>
        [global::ProtoBuf.ProtoMember(221, IsRequired = false, Name=@"ah_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgAHData ah_data
        {
            get { return _ah_data; }
            set { _ah_data = value; }
        }
        private bool _chang_dead_wj_cost = default(bool);
        /// <summary>
        /// A bool under tag 223, written only when true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(223, IsRequired = false, Name=@"chang_dead_wj_cost", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool chang_dead_wj_cost
        {
            get { return _chang_dead_wj_cost; }
            set { _chang_dead_wj_cost = value; }
        }
        private uint _total_get_rmb = default(uint);
        /// <summary>
        /// An unsigned total under tag 224. The class never adds to it, so any accumulation happens
        /// in calling code.
        /// </summary>
        [global::ProtoBuf.ProtoMember(224, IsRequired = false, Name=@"total_get_rmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint total_get_rmb
        {
            get { return _total_get_rmb; }
            set { _total_get_rmb = value; }
        }
        private string _yyact_cache = "";
        /// <summary>
        /// Text under tag 225, stored exactly as given.
        /// </summary>
        [global::ProtoBuf.ProtoMember(225, IsRequired = false, Name=@"yyact_cache", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string yyact_cache
        {
            get { return _yyact_cache; }
            set { _yyact_cache = value; }
        }
        private NetProto.MsgGuideRecords _guide_record = null;
        /// <summary>
        /// Tags 226 through 230 are each a single nested message. Every one of them starts null and
        /// is written only when assigned, so code reading a received message should check each for
        /// null independently.
        /// </summary>
        [global::ProtoBuf.ProtoMember(226, IsRequired = false, Name=@"guide_record", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgGuideRecords guide_record
        {
            get { return _guide_record; }
            set { _guide_record = value; }
        }
        private NetProto.MsgQianDaoData _qian_dao = null;
        [global::ProtoBuf.ProtoMember(227, IsRequired = false, Name=@"qian_dao", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgQianDaoData qian_dao
        {
            get { return _qian_dao; }
            set { _qian_dao = value; }
        }
        private NetProto.MsgDrwaBaoXiang _draw_bao_xiang = null;
        [global::ProtoBuf.ProtoMember(228, IsRequired = false, Name=@"draw_bao_xiang", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgDrwaBaoXiang draw_bao_xiang
        {
            get { return _draw_bao_xiang; }
            set { _draw_bao_xiang = value; }
        }
        private CMsgUnionTaskList _union_task = null;
        /// <summary>
        /// Its type is CMsgUnionTaskList, not prefixed with the NetProto namespace like its
        /// neighbours, yet it resolves the same way inside this namespace. It differs from the bool
        /// at tag 253.
        /// </summary>
        [global::ProtoBuf.ProtoMember(229, IsRequired = false, Name=@"union_task", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CMsgUnionTaskList union_task
        {
            get { return _union_task; }
            set { _union_task = value; }
        }
        private NetProto.MsgCardBaoXiang _card_bao_xiang = null;
        [global::ProtoBuf.ProtoMember(230, IsRequired = false, Name=@"card_bao_xiang", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgCardBaoXiang card_bao_xiang
        {
            get { return _card_bao_xiang; }
            set { _card_bao_xiang = value; }
        }
        
        private readonly global::System.Collections.Generic.List<MsgDailyActInfo> _dailyact_info = new global::System.Collections.Generic.List<MsgDailyActInfo>();
        /// <summary>
        /// Tags 231 through 236 are six lists of message or int elements. Each is filled in place
        /// during reading and appended to on merge.
        /// </summary>
        [global::ProtoBuf.ProtoMember(231, Name=@"dailyact_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgDailyActInfo> dailyact_info
        {
            get { return _dailyact_info; }
        }
        
        private readonly global::System.Collections.Generic.List<CDailyTaskInfo> _dailytaskinfo = new global::System.Collections.Generic.List<CDailyTaskInfo>();
        [global::ProtoBuf.ProtoMember(232, Name=@"dailytaskinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CDailyTaskInfo> dailytaskinfo
        {
            get { return _dailytaskinfo; }
        }
        
        private readonly global::System.Collections.Generic.List<COnceTaskInfo> _oncetaskinfo = new global::System.Collections.Generic.List<COnceTaskInfo>();
        [global::ProtoBuf.ProtoMember(233, Name=@"oncetaskinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<COnceTaskInfo> oncetaskinfo
        {
            get { return _oncetaskinfo; }
        }
        
        private readonly global::System.Collections.Generic.List<int> _HistoryOnceTaskID = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// A repeated int under tag 234, each element written with its own key. Duplicate ids are
        /// kept.
        /// </summary>
        [global::ProtoBuf.ProtoMember(234, Name=@"HistoryOnceTaskID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> HistoryOnceTaskID
        {
            get { return _HistoryOnceTaskID; }
        }
        
        private readonly global::System.Collections.Generic.List<CGMMail> _gmMail = new global::System.Collections.Generic.List<CGMMail>();
        /// <summary>
        /// The mail lists at tags 235 and 236 are separate from the nested personal_mail message at
        /// tag 237. Each is populated independently.
        /// </summary>
        [global::ProtoBuf.ProtoMember(235, Name=@"gmMail", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CGMMail> gmMail
        {
            get { return _gmMail; }
        }
        
        private readonly global::System.Collections.Generic.List<CSysMail> _sysMail = new global::System.Collections.Generic.List<CSysMail>();
        [global::ProtoBuf.ProtoMember(236, Name=@"sysMail", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CSysMail> sysMail
        {
            get { return _sysMail; }
        }
        private NetProto.MsgPersonalMailList _personal_mail = null;
        /// <summary>
        /// A nested message that, unlike the two mail lists above it, can be null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(237, IsRequired = false, Name=@"personal_mail", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgPersonalMailList personal_mail
        {
            get { return _personal_mail; }
            set { _personal_mail = value; }
        }
        private bool _zsfirstdraw = default(bool);
        /// <summary>
        /// A bool under tag 238, omitted while false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(238, IsRequired = false, Name=@"zsfirstdraw", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool zsfirstdraw
        {
            get { return _zsfirstdraw; }
            set { _zsfirstdraw = value; }
        }
        private NetProto.MsgPlayerUnionData _union_data = null;
        /// <summary>
        /// A nested message at tag 239. Replacing it swaps the whole reference; nothing is merged
        /// on assignment.
        /// </summary>
        [global::ProtoBuf.ProtoMember(239, IsRequired = false, Name=@"union_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgPlayerUnionData union_data
        {
            get { return _union_data; }
            set { _union_data = value; }
        }
        
        private readonly global::System.Collections.Generic.List<int> _TuiSongTodayBuyInfo = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// The two int lists at tags 240 and 241 are independent; nothing ties their lengths
        /// together.
        /// </summary>
        [global::ProtoBuf.ProtoMember(240, Name=@"TuiSongTodayBuyInfo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> TuiSongTodayBuyInfo
        {
            get { return _TuiSongTodayBuyInfo; }
        }
        
        private readonly global::System.Collections.Generic.List<int> _FristFailFBID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(241, Name=@"FristFailFBID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> FristFailFBID
        {
            get { return _FristFailFBID; }
        }
        
        private readonly global::System.Collections.Generic.List<CCMsgTuiSongBuyInfo> _TuiSongBuyInfo = new global::System.Collections.Generic.List<CCMsgTuiSongBuyInfo>();
        /// <summary>
        /// A repeated message list under tag 242, separate from the int list at tag 240 above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(242, Name=@"TuiSongBuyInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CCMsgTuiSongBuyInfo> TuiSongBuyInfo
        {
            get { return _TuiSongBuyInfo; }
        }
        private bool _BattleFirstWin = default(bool);
        /// <summary>
        /// A flag under tag 243, written only when true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(243, IsRequired = false, Name=@"BattleFirstWin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool BattleFirstWin
        {
            get { return _BattleFirstWin; }
            set { _BattleFirstWin = value; }
        }
        
        private readonly global::System.Collections.Generic.List<int> _gettiid = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// A repeated int list under tag 244 that allows duplicates and keeps wire order.
        /// </summary>
        [global::ProtoBuf.ProtoMember(244, Name=@"gettiid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> gettiid
        {
            get { return _gettiid; }
        }
        
        private readonly global::System.Collections.Generic.List<MsgHeroCommentInfo> _Commentinfo = new global::System.Collections.Generic.List<MsgHeroCommentInfo>();
        [global::ProtoBuf.ProtoMember(245, Name=@"Commentinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgHeroCommentInfo> Commentinfo
        {
            get { return _Commentinfo; }
        }
        	
        private readonly global::System.Collections.Generic.List<int> _vipgift = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// Tags 246 and 247 are two more repeated int lists, each read into its own list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(246, Name=@"vipgift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> vipgift
        {
            get { return _vipgift; }
        }
        
        private readonly global::System.Collections.Generic.List<int> _qiyuanrdgetcardid = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(247, Name=@"qiyuanrdgetcardid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> qiyuanrdgetcardid
        {
            get { return _qiyuanrdgetcardid; }
        }
        
        private int _VipGiftEveryDay = default(int);
        /// <summary>
        /// Tags 248 and 249 are plain int values, omitted while zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(248, IsRequired = false, Name=@"VipGiftEveryDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int VipGiftEveryDay
        {
            get { return _VipGiftEveryDay; }
            set { _VipGiftEveryDay = value; }
        }
        private int _gettodaybattleprizenum = default(int);
        [global::ProtoBuf.ProtoMember(249, IsRequired = false, Name=@"gettodaybattleprizenum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int gettodaybattleprizenum
        {
            get { return _gettodaybattleprizenum; }
            set { _gettodaybattleprizenum = value; }
        }
        	
        private readonly global::System.Collections.Generic.List<int> _touxiangkuangid = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// The list at tag 250 and the single id at tag 251 are not checked against each other. The
        /// current id can be set to a value that is not in the list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(250, Name=@"touxiangkuangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> touxiangkuangid
        {
            get { return _touxiangkuangid; }
        }
        
        private int _curtouxiangkuangid = default(int);
        [global::ProtoBuf.ProtoMember(251, IsRequired = false, Name=@"curtouxiangkuangid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int curtouxiangkuangid
        {
            get { return _curtouxiangkuangid; }
            set { _curtouxiangkuangid = value; }
        }
        private int _buyjinbicount = default(int);
        /// <summary>
        /// An int under tag 252, separate from the int at tag 34 declared further down.
        /// </summary>
        [global::ProtoBuf.ProtoMember(252, IsRequired = false, Name=@"buyjinbicount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buyjinbicount
        {
            get { return _buyjinbicount; }
            set { _buyjinbicount = value; }
        }
        private bool _uniontask = default(bool);
        /// <summary>
        /// A bool flag under tag 253, distinct from the nested message at tag 229 despite the
        /// similar name.
        /// </summary>
        [global::ProtoBuf.ProtoMember(253, IsRequired = false, Name=@"uniontask", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool uniontask
        {
            get { return _uniontask; }
            set { _uniontask = value; }
        }
        
        private readonly global::System.Collections.Generic.List<MsgKengWeiInfo> _keng_wei_list = new global::System.Collections.Generic.List<MsgKengWeiInfo>();
        /// <summary>
        /// A repeated message list under tag 254, filled in place.
        /// </summary>
        [global::ProtoBuf.ProtoMember(254, Name=@"keng_wei_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgKengWeiInfo> keng_wei_list
        {
            get { return _keng_wei_list; }
        }
        
        private int _mo_li_jin_cui = default(int);
        /// <summary>
        /// An int under tag 255, whose key needs two bytes like every tag from 16 up.
        /// </summary>
        [global::ProtoBuf.ProtoMember(255, IsRequired = false, Name=@"mo_li_jin_cui", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mo_li_jin_cui
        {
            get { return _mo_li_jin_cui; }
            set { _mo_li_jin_cui = value; }
        }
        
        private readonly global::System.Collections.Generic.List<MsgInbornInfo> _inborns = new global::System.Collections.Generic.List<MsgInbornInfo>();
        /// <summary>
        /// Each element of this tag 256 list is its own length-delimited record; an empty list
        /// costs nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(256, Name=@"inborns", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgInbornInfo> inborns
        {
            get { return _inborns; }
        }
        
        private int _xin_chen = default(int);
        /// <summary>
        /// Tags 257 and 258 are two separate ints, omitted while zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(257, IsRequired = false, Name=@"xin_chen", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int xin_chen
        {
            get { return _xin_chen; }
            set { _xin_chen = value; }
        }
        private int _xing_ling = default(int);
        [global::ProtoBuf.ProtoMember(258, IsRequired = false, Name=@"xing_ling", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int xing_ling
        {
            get { return _xing_ling; }
            set { _xing_ling = value; }
        }
        
        private readonly global::System.Collections.Generic.List<MsgGuideExecuteScript> _guideExecuteScript = new global::System.Collections.Generic.List<MsgGuideExecuteScript>();
        /// <summary>
        /// A repeated message list under tag 259.
        /// </summary>
        [global::ProtoBuf.ProtoMember(259, Name=@"guideExecuteScript", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgGuideExecuteScript> guideExecuteScript
        {
            get { return _guideExecuteScript; }
        }
        private NetProto.MsgUpdateFightPower _fight_power = null;
        /// <summary>
        /// A nested message at tag 260. Tag 261 is unused, so the next member jumps to 262.
        /// </summary>
        [global::ProtoBuf.ProtoMember(260, IsRequired = false, Name=@"fight_power", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgUpdateFightPower fight_power
        {
            get { return _fight_power; }
            set { _fight_power = value; }
        }
        private int _inborn_xilian_times_today = default(int);
        /// <summary>
        /// This uses ZigZag like tag 4, so small negatives stay short: -1 maps to 1 and takes one
        /// byte after the two-byte key for tag 262. A positive count such as 64 maps to 128, so it
        /// needs two value bytes where a plain varint would use one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(262, IsRequired = false, Name=@"inborn_xilian_times_today", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int inborn_xilian_times_today
        {
            get { return _inborn_xilian_times_today; }
            set { _inborn_xilian_times_today = value; }
        }
        private NetProto.MsgPutOnMoWenList _mo_wen_sys = null;
        /// <summary>
        /// A nested message at tag 263, null until set or received.
        /// </summary>
        [global::ProtoBuf.ProtoMember(263, IsRequired = false, Name=@"mo_wen_sys", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgPutOnMoWenList mo_wen_sys
        {
            get { return _mo_wen_sys; }
            set { _mo_wen_sys = value; }
        }
        private bool _isBuyRealRMBShopGoods = default(bool);
        /// <summary>
        /// A flag under tag 264, written only when true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(264, IsRequired = false, Name=@"isBuyRealRMBShopGoods", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isBuyRealRMBShopGoods
        {
            get { return _isBuyRealRMBShopGoods; }
            set { _isBuyRealRMBShopGoods = value; }
        }
        private int _ZengSongTeQuanKaCount = default(int);
        /// <summary>
        /// An int count under tag 265 with no bound enforced here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(265, IsRequired = false, Name=@"ZengSongTeQuanKaCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ZengSongTeQuanKaCount
        {
            get { return _ZengSongTeQuanKaCount; }
            set { _ZengSongTeQuanKaCount = value; }
        }
        private bool _DrawSecondDayLoginEnable = default(bool);
        /// <summary>
        /// This flag at tag 266 and the flag at tag 37 further down are separate fields. Changing
        /// one does not change the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(266, IsRequired = false, Name=@"DrawSecondDayLoginEnable", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool DrawSecondDayLoginEnable
        {
            get { return _DrawSecondDayLoginEnable; }
            set { _DrawSecondDayLoginEnable = value; }
        }
        private NetProto.CCMsgActivityNovicePrivilegeInfo _yy_act_novice_privilege_info = null;
        /// <summary>
        /// A nested message at tag 267 that may be null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(267, IsRequired = false, Name=@"yy_act_novice_privilege_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.CCMsgActivityNovicePrivilegeInfo yy_act_novice_privilege_info
        {
            get { return _yy_act_novice_privilege_info; }
            set { _yy_act_novice_privilege_info = value; }
        }
        private int _magic_num = default(int);
        [global::ProtoBuf.ProtoMember(268, IsRequired = false, Name=@"magic_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int magic_num
        {
            get { return _magic_num; }
            set { _magic_num = value; }
        }
        		
        private int _CurRandomStarCount = default(int);
        /// <summary>
        /// Tags 269 through 274 are a run of stage-related ints and flags. Each is written
        /// independently, and the class enforces no link between the current id, its open and
        /// claimed flags, and its value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(269, IsRequired = false, Name=@"CurRandomStarCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int CurRandomStarCount
        {
            get { return _CurRandomStarCount; }
            set { _CurRandomStarCount = value; }
        }
        		
        private int _mCurStagePrizeID = default(int);
        [global::ProtoBuf.ProtoMember(270, IsRequired = false, Name=@"mCurStagePrizeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mCurStagePrizeID
        {
            get { return _mCurStagePrizeID; }
            set { _mCurStagePrizeID = value; }
        }
        private bool _mGetCurStagePrize = default(bool);
        [global::ProtoBuf.ProtoMember(271, IsRequired = false, Name=@"mGetCurStagePrize", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool mGetCurStagePrize
        {
            get { return _mGetCurStagePrize; }
            set { _mGetCurStagePrize = value; }
        }
        private bool _mCurStageOpen = default(bool);
        [global::ProtoBuf.ProtoMember(272, IsRequired = false, Name=@"mCurStageOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool mCurStageOpen
        {
            get { return _mCurStageOpen; }
            set { _mCurStageOpen = value; }
        }
        		
        private int _mCurStageValue = default(int);
        [global::ProtoBuf.ProtoMember(273, IsRequired = false, Name=@"mCurStageValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int mCurStageValue
        {
            get { return _mCurStageValue; }
            set { _mCurStageValue = value; }
        }
        		
        private int _CostVpForStagePrize = default(int);
        [global::ProtoBuf.ProtoMember(274, IsRequired = false, Name=@"CostVpForStagePrize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int CostVpForStagePrize
        {
            get { return _CostVpForStagePrize; }
            set { _CostVpForStagePrize = value; }
        }
        		
        private int _GetJinBiTodayInOutDoor = default(int);
        /// <summary>
        /// An int under tag 275, written only when nonzero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(275, IsRequired = false, Name=@"GetJinBiTodayInOutDoor", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int GetJinBiTodayInOutDoor
        {
            get { return _GetJinBiTodayInOutDoor; }
            set { _GetJinBiTodayInOutDoor = value; }
        }
        private string _star_cnt_list = "";
        /// <summary>
        /// A string under tag 276. Any list structure inside it is left to the code that reads it;
        /// this class stores the text as is.
        /// </summary>
        [global::ProtoBuf.ProtoMember(276, IsRequired = false, Name=@"star_cnt_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string star_cnt_list
        {
            get { return _star_cnt_list; }
            set { _star_cnt_list = value; }
        }
        
        private int _DailyTaskForStagePrize = default(int);
        /// <summary>
        /// An int under tag 277, independent of the stage fields above.
        /// </summary>
        [global::ProtoBuf.ProtoMember(277, IsRequired = false, Name=@"DailyTaskForStagePrize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int DailyTaskForStagePrize
        {
            get { return _DailyTaskForStagePrize; }
            set { _DailyTaskForStagePrize = value; }
        }
        
        private bool _IsResulted = default(bool);
        /// <summary>
        /// Tags 278 through 281 are scalar fields, each omitted at its default and read back to
        /// that default when absent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(278, IsRequired = false, Name=@"IsResulted", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool IsResulted
        {
            get { return _IsResulted; }
            set { _IsResulted = value; }
        }
        private int _LastActLevel = default(int);
        [global::ProtoBuf.ProtoMember(279, IsRequired = false, Name=@"LastActLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int LastActLevel
        {
            get { return _LastActLevel; }
            set { _LastActLevel = value; }
        }
        private int _CurRegionResID = default(int);
        [global::ProtoBuf.ProtoMember(280, IsRequired = false, Name=@"CurRegionResID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int CurRegionResID
        {
            get { return _CurRegionResID; }
            set { _CurRegionResID = value; }
        }
        private int _BuyDailyaActTicketCount = default(int);
        [global::ProtoBuf.ProtoMember(281, IsRequired = false, Name=@"BuyDailyaActTicketCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int BuyDailyaActTicketCount
        {
            get { return _BuyDailyaActTicketCount; }
            set { _BuyDailyaActTicketCount = value; }
        }
        private int _ZSFreeDrawCount = default(int);
        /// <summary>
        /// Although declared after tag 281, this member is numbered 31. protobuf identifies fields
        /// by tag and readers accept fields in any order, so its place in the class has no effect
        /// on the wire. Tag 31 needs a two-byte key.
        /// </summary>
        [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"ZSFreeDrawCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ZSFreeDrawCount
        {
            get { return _ZSFreeDrawCount; }
            set { _ZSFreeDrawCount = value; }
        }
  
        private int _zuanShi_charged = default(int);
        /// <summary>
        /// Tag 15 is the highest number whose varint key fits in one byte (0x78). Tags 16 and up,
        /// starting with the next member, need two bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"zuanShi_charged", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int zuanShi_charged
        {
            get { return _zuanShi_charged; }
            set { _zuanShi_charged = value; }
        }
        private string _UnionName = "";
        /// <summary>
        /// Tag 16 is the first here whose length-delimited key takes two bytes (0x82 0x01). An
        /// empty name is not written.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"UnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string UnionName
        {
            get { return _UnionName; }
            set { _UnionName = value; }
        }
        private int _UnionJob = default(int);
        /// <summary>
        /// Tags 17 and 18 are plain varint ints, separate from the nested union message at tag 239.
        /// </summary>
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"UnionJob", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int UnionJob
        {
            get { return _UnionJob; }
            set { _UnionJob = value; }
        }
        private int _UnionGuid = default(int);
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"UnionGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int UnionGuid
        {
            get { return _UnionGuid; }
            set { _UnionGuid = value; }
        }
        private int _union_bi = default(int);
        /// <summary>
        /// ZigZag again: the key for tag 19 is two bytes (0x98 0x01). A value of -2 maps to 3 and
        /// takes one byte, where TwosComplement would have needed ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"union_bi", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int union_bi
        {
            get { return _union_bi; }
            set { _union_bi = value; }
        }
        private int _buyTiLiToday = default(int);
        /// <summary>
        /// Tags 33 and 34 are separate daily counters. The class resets neither of them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"buyTiLiToday", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buyTiLiToday
        {
            get { return _buyTiLiToday; }
            set { _buyTiLiToday = value; }
        }
        private int _buyJinBiToday = default(int);
        [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"buyJinBiToday", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buyJinBiToday
        {
            get { return _buyJinBiToday; }
            set { _buyJinBiToday = value; }
        }
        private int _leftTimeToSecondLoginDay = default(int);
        /// <summary>
        /// A count under tag 36, stored as sent with no countdown logic.
        /// </summary>
        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"leftTimeToSecondLoginDay", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int leftTimeToSecondLoginDay
        {
            get { return _leftTimeToSecondLoginDay; }
            set { _leftTimeToSecondLoginDay = value; }
        }
        private bool _isDrawSecondDayLoginPrized = default(bool);
        /// <summary>
        /// A flag under tag 37, written only when true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"isDrawSecondDayLoginPrized", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isDrawSecondDayLoginPrized
        {
            get { return _isDrawSecondDayLoginPrized; }
            set { _isDrawSecondDayLoginPrized = value; }
        }
        private string _vipAwardGetInfo = "";
        /// <summary>
        /// Text under tag 40 with whatever layout the producer uses.
        /// </summary>
        [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name=@"vipAwardGetInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string vipAwardGetInfo
        {
            get { return _vipAwardGetInfo; }
            set { _vipAwardGetInfo = value; }
        }
        private int _YingPo = default(int);
        /// <summary>
        /// An int under tag 45, omitted while zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(45, IsRequired = false, Name=@"YingPo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int YingPo
        {
            get { return _YingPo; }
            set { _YingPo = value; }
        }
        private bool _HasAward1stChongZhi = default(bool);
        /// <summary>
        /// A bool under tag 46, separate from the bool at tag 167 and the int at tag 168.
        /// </summary>
        [global::ProtoBuf.ProtoMember(46, IsRequired = false, Name=@"HasAward1stChongZhi", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool HasAward1stChongZhi
        {
            get { return _HasAward1stChongZhi; }
            set { _HasAward1stChongZhi = value; }
        }
        private int _rmb_chongZhi = default(int);
        /// <summary>
        /// An int under tag 47 with no link to the unsigned totals at tags 204 to 224.
        /// </summary>
        [global::ProtoBuf.ProtoMember(47, IsRequired = false, Name=@"rmb_chongZhi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rmb_chongZhi
        {
            get { return _rmb_chongZhi; }
            set { _rmb_chongZhi = value; }
        }
        private string _account_create_time = "";
        /// <summary>
        /// A creation time kept as a string. This class neither parses it nor fills it in, so an
        /// empty value simply means none was sent.
        /// </summary>
        [global::ProtoBuf.ProtoMember(48, IsRequired = false, Name=@"account_create_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account_create_time
        {
            get { return _account_create_time; }
            set { _account_create_time = value; }
        }
        private int _curDayChongZhiRmb = default(int);
        /// <summary>
        /// Tags 49 and 50 are two separate per-day ints, each left out while zero.
        /// </summary>
        [global::ProtoBuf.ProtoMember(49, IsRequired = false, Name=@"curDayChongZhiRmb", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int curDayChongZhiRmb
        {
            get { return _curDayChongZhiRmb; }
            set { _curDayChongZhiRmb = value; }
        }
        private int _curDayCostZuanShi = default(int);
        [global::ProtoBuf.ProtoMember(50, IsRequired = false, Name=@"curDayCostZuanShi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int curDayCostZuanShi
        {
            get { return _curDayCostZuanShi; }
            set { _curDayCostZuanShi = value; }
        }
        private bool _teQuanCardEnabled = default(bool);
        /// <summary>
        /// A bool under tag 57, omitted while false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(57, IsRequired = false, Name=@"teQuanCardEnabled", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool teQuanCardEnabled
        {
            get { return _teQuanCardEnabled; }
            set { _teQuanCardEnabled = value; }
        }
        private string _timePayActiveWithMoney = "";
        /// <summary>
        /// Tags 64 through 82 form a run of text members that this class treats as opaque. Empty
        /// strings are not sent, and any numbers or lists encoded inside them are left to the code
        /// that reads them.
        /// </summary>
        [global::ProtoBuf.ProtoMember(64, IsRequired = false, Name=@"timePayActiveWithMoney", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timePayActiveWithMoney
        {
            get { return _timePayActiveWithMoney; }
            set { _timePayActiveWithMoney = value; }
        }
        private string _timePayActiveAward = "";
        [global::ProtoBuf.ProtoMember(65, IsRequired = false, Name=@"timePayActiveAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timePayActiveAward
        {
            get { return _timePayActiveAward; }
            set { _timePayActiveAward = value; }
        }
        private string _timeDayPayActiveWithDay = "";
        [global::ProtoBuf.ProtoMember(67, IsRequired = false, Name=@"timeDayPayActiveWithDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeDayPayActiveWithDay
        {
            get { return _timeDayPayActiveWithDay; }
            set { _timeDayPayActiveWithDay = value; }
        }
        private string _timeDayPayActiveAward = "";
        [global::ProtoBuf.ProtoMember(68, IsRequired = false, Name=@"timeDayPayActiveAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeDayPayActiveAward
        {
            get { return _timeDayPayActiveAward; }
            set { _timeDayPayActiveAward = value; }
        }
        private string _timeVipActivityAward = "";
        [global::ProtoBuf.ProtoMember(69, IsRequired = false, Name=@"timeVipActivityAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeVipActivityAward
        {
            get { return _timeVipActivityAward; }
            set { _timeVipActivityAward = value; }
        }
        private string _timeLimitBuyActivityWithNum = "";
        [global::ProtoBuf.ProtoMember(70, IsRequired = false, Name=@"timeLimitBuyActivityWithNum", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeLimitBuyActivityWithNum
        {
            get { return _timeLimitBuyActivityWithNum; }
            set { _timeLimitBuyActivityWithNum = value; }
        }
        private string _timeLimitBuyActivityAward = "";
        [global::ProtoBuf.ProtoMember(71, IsRequired = false, Name=@"timeLimitBuyActivityAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeLimitBuyActivityAward
        {
            get { return _timeLimitBuyActivityAward; }
            set { _timeLimitBuyActivityAward = value; }
        }
        private string _timeWujiangActivityWithNum = "";
        [global::ProtoBuf.ProtoMember(72, IsRequired = false, Name=@"timeWujiangActivityWithNum", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeWujiangActivityWithNum
        {
            get { return _timeWujiangActivityWithNum; }
            set { _timeWujiangActivityWithNum = value; }
        }
        private string _timeWujiangActivityAward = "";
        [global::ProtoBuf.ProtoMember(73, IsRequired = false, Name=@"timeWujiangActivityAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeWujiangActivityAward
        {
            get { return _timeWujiangActivityAward; }
            set { _timeWujiangActivityAward = value; }
        }
        private string _timeOptionalChargeActivityCouldAwardNum = "";
        [global::ProtoBuf.ProtoMember(74, IsRequired = false, Name=@"timeOptionalChargeActivityCouldAwardNum", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeOptionalChargeActivityCouldAwardNum
        {
            get { return _timeOptionalChargeActivityCouldAwardNum; }
            set { _timeOptionalChargeActivityCouldAwardNum = value; }
        }
        private string _timeOptionalPayActivityCouldAwardNum = "";
        [global::ProtoBuf.ProtoMember(75, IsRequired = false, Name=@"timeOptionalPayActivityCouldAwardNum", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeOptionalPayActivityCouldAwardNum
        {
            get { return _timeOptionalPayActivityCouldAwardNum; }
            set { _timeOptionalPayActivityCouldAwardNum = value; }
        }
        private string _timeOptionalChargeActivityHaveAwardNum = "";
        [global::ProtoBuf.ProtoMember(76, IsRequired = false, Name=@"timeOptionalChargeActivityHaveAwardNum", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeOptionalChargeActivityHaveAwardNum
        {
            get { return _timeOptionalChargeActivityHaveAwardNum; }
            set { _timeOptionalChargeActivityHaveAwardNum = value; }
        }
        private string _timeOptionalPayActivityHaveAwardNum = "";
        [global::ProtoBuf.ProtoMember(77, IsRequired = false, Name=@"timeOptionalPayActivityHaveAwardNum", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeOptionalPayActivityHaveAwardNum
        {
            get { return _timeOptionalPayActivityHaveAwardNum; }
            set { _timeOptionalPayActivityHaveAwardNum = value; }
        }
        private string _timeConsumeActiveWithZuanShi = "";
        [global::ProtoBuf.ProtoMember(81, IsRequired = false, Name=@"timeConsumeActiveWithZuanShi", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeConsumeActiveWithZuanShi
        {
            get { return _timeConsumeActiveWithZuanShi; }
            set { _timeConsumeActiveWithZuanShi = value; }
        }
        private string _timeConsumeActiveAward = "";
        [global::ProtoBuf.ProtoMember(82, IsRequired = false, Name=@"timeConsumeActiveAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string timeConsumeActiveAward
        {
            get { return _timeConsumeActiveAward; }
            set { _timeConsumeActiveAward = value; }
        }
        private bool _EnableLiBaoMa = default(bool);
        /// <summary>
        /// A flag under tag 87, written only when true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(87, IsRequired = false, Name=@"EnableLiBaoMa", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool EnableLiBaoMa
        {
            get { return _EnableLiBaoMa; }
            set { _EnableLiBaoMa = value; }
        }
        private int _DailyActScore = default(int);
        /// <summary>
        /// Tags 88 to 90 are three ints, each omitted at zero and stored without range checks.
        /// </summary>
        [global::ProtoBuf.ProtoMember(88, IsRequired = false, Name=@"DailyActScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int DailyActScore
        {
            get { return _DailyActScore; }
            set { _DailyActScore = value; }
        }
        private int _DailyActTicket = default(int);
        [global::ProtoBuf.ProtoMember(89, IsRequired = false, Name=@"DailyActTicket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int DailyActTicket
        {
            get { return _DailyActTicket; }
            set { _DailyActTicket = value; }
        }
        private int _CurDailyActType = default(int);
        [global::ProtoBuf.ProtoMember(90, IsRequired = false, Name=@"CurDailyActType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int CurDailyActType
        {
            get { return _CurDailyActType; }
            set { _CurDailyActType = value; }
        }
        
        private readonly global::System.Collections.Generic.List<int> _MostScore = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// A repeated int under tag 91, each element written with its own one-byte key (0xD8).
        /// Element order is kept, so positions in the list stay meaningful to whoever fills it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(91, Name=@"MostScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> MostScore
        {
            get { return _MostScore; }
        }
        
        private string _LastDailyPlayTime = "";
        /// <summary>
        /// A time-like string under tag 92, stored without parsing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(92, IsRequired = false, Name=@"LastDailyPlayTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string LastDailyPlayTime
        {
            get { return _LastDailyPlayTime; }
            set { _LastDailyPlayTime = value; }
        }
        
        private readonly global::System.Collections.Generic.List<int> _CurDailyActLevel = new global::System.Collections.Generic.List<int>();
        /// <summary>
        /// A repeated int under tag 93 that follows the same per-element encoding as tag 91. Its
        /// length is independent of that list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(93, Name=@"CurDailyActLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> CurDailyActLevel
        {
            get { return _CurDailyActLevel; }
        }


        private bool _dailytask = false;
        /// <summary>
        /// Tag 300 needs a two-byte key (0xE0 0x12), so a true value costs three bytes and false
        /// costs none. The initializer and DefaultValue are both written as false, which is the
        /// same value as default(bool).
        /// </summary>
        [global::ProtoBuf.ProtoMember(300, IsRequired = false, Name=@"dailytask", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool dailytask
        {
            get { return _dailytask; }
            set { _dailytask = value; }
        }

        private bool _oncetask = false;
        /// <summary>
        /// Tags 301 and 302 are two more independent flags with the same three-byte cost when true.
        /// </summary>
        [global::ProtoBuf.ProtoMember(301, IsRequired = false, Name=@"oncetask", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool oncetask
        {
            get { return _oncetask; }
            set { _oncetask = value; }
        }

        private bool _mailsys = false;
        [global::ProtoBuf.ProtoMember(302, IsRequired = false, Name=@"mailsys", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(false)]
        public bool mailsys
        {
            get { return _mailsys; }
            set { _mailsys = value; }
        }


        private bool _facebook_open = false;
        /// <summary>
        /// This flag at tag 303 declares its default as default(bool) while its neighbours write
        /// false; both are the same value, so the omit-when-false rule applies equally.
        /// </summary>
        [global::ProtoBuf.ProtoMember(303, IsRequired = false, Name = @"facebook_open", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool facebook_open
        {
            get { return _facebook_open; }
            set { _facebook_open = value; }
        }
        /// <summary>
        /// Holds data for any tag this class does not declare. It stays null until protobuf-net
        /// first asks for storage with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net calls this explicit interface member. With createIfMissing true,
        /// Extensible.GetExtensionObject allocates the store into extensionObject through the ref
        /// parameter on first use. With false it returns whatever is already there, which may be
        /// null, so a message with no unknown fields never allocates one.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
