/*
 * Declares the protobuf-net contracts for event configuration messages, and each class maps its
 * properties to numbered protobuf fields. Nesting forms a few trees. One shared condition list,
 * MsgYYActCondCfg, holds the condition items with their award lists and is wrapped by three small
 * carrier messages. The other trees cover rank awards, a daily recharge schedule, exchange counts,
 * a weighted pool with ratio bands and a name-and-amount ranking. The classes share no state and
 * need no call order. A serializer fills each object through its setters and through the
 * getter-only lists, and any field number a class does not declare is kept in its extension object
 * so it survives a round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using NetProto;

namespace NetProto
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActSpecialCondCfg")]
    public partial class MsgYYActSpecialCondCfg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Carries exactly one MsgYYActCondCfg under field 1. A freshly built or decoded instance
        /// whose input lacked field 1 has cfg set to null, so any caller must test it before
        /// walking cfg.cfg_item_list.
        /// </summary>
        public MsgYYActSpecialCondCfg() {}
        
        /// <summary>
        /// A null value matches the DefaultValue(null) attribute, so an unset cfg produces no
        /// bytes. When field 1 arrives, the serializer creates a MsgYYActCondCfg for it, or merges
        /// into the one already assigned.
        /// </summary>
        private NetProto.MsgYYActCondCfg _cfg = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgYYActCondCfg cfg
        {
          get { return _cfg; }
          set { _cfg = value; }
        }
        /// <summary>
        /// Stays null until a field number this contract does not declare is read, or until
        /// something asks for the extension with createIfMissing set. After that it holds those raw
        /// fields so that they are written back on the next serialize.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Is implemented explicitly, so it is reachable only through an IExtensible reference. It
        /// delegates to Extensible.GetExtensionObject, which passes the field by ref so the lazily
        /// created store is kept in this instance.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActGrowthFundCfg")]
    public partial class MsgYYActGrowthFundCfg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Pairs the shared condition list with three integers that the shown code neither checks
        /// nor relates to one another. Any limits on need_vip or on the cost fields have to be
        /// enforced by whatever reads this message.
        /// </summary>
        public MsgYYActGrowthFundCfg() {}
        
        /// <summary>
        /// Has the same null-until-received behaviour as the cfg field of MsgYYActSpecialCondCfg,
        /// so readers must check for null here too.
        /// </summary>
        private NetProto.MsgYYActCondCfg _cfg = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActCondCfg cfg
        {
          get { return _cfg; }
          set { _cfg = value; }
        }
        private int _need_vip = default(int);
        /// <summary>
        /// ZigZag maps signed values onto unsigned ones before varint encoding: 0→0, -1→1, 1→2,
        /// -2→3. So -1 costs one byte, while 300 becomes 600 and takes two bytes. The sender must
        /// use the same encoding, or the value decodes wrong.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"need_vip", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int need_vip
        {
          get { return _need_vip; }
          set { _need_vip = value; }
        }
        private int _cost_money_type = default(int);
        /// <summary>
        /// The value 0 equals the declared default, so it is left off the wire, and a reader cannot
        /// tell an explicit 0 from an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cost_money_type", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int cost_money_type
        {
          get { return _cost_money_type; }
          set { _cost_money_type = value; }
        }
        private int _cost_money = default(int);
        /// <summary>
        /// Uses the same ZigZag encoding as field 3. Nothing in this class ties it to
        /// cost_money_type.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"cost_money", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int cost_money
        {
          get { return _cost_money; }
          set { _cost_money = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgRankAward")]
      public partial class MsgRankAward : global::ProtoBuf.IExtensible
      {
          /// <summary>
          /// Pairs one rank number with a list of goods. MsgYYActPlayerPowerRLCfg.awards holds a
          /// sequence of these, and the shown code neither sorts them nor checks that the ranks are
          /// unique.
          /// </summary>
          public MsgRankAward() {}
          
          private int _rank = default(int);
          /// <summary>
          /// TwosComplement writes a plain varint, so a negative rank such as -1 is sign-extended
          /// to 64 bits and takes ten bytes, while 0 to 127 take one byte. A rank of 0 equals the
          /// default and is omitted.
          /// </summary>
          [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
          [global::System.ComponentModel.DefaultValueAttribute(default(int))]
          public int rank
          {
            get { return _rank; }
            set { _rank = value; }
          }
          /// <summary>
          /// The list is created at construction and has no setter, so the property is never null.
          /// When decoding merges into an existing instance, the serializer appends each incoming
          /// field-2 record to the items already present instead of replacing them. An empty list
          /// writes nothing.
          /// </summary>
          private readonly global::System.Collections.Generic.List<MsgActGoodsCfg> _goods = new global::System.Collections.Generic.List<MsgActGoodsCfg>();
          [global::ProtoBuf.ProtoMember(2, Name=@"goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
          public global::System.Collections.Generic.List<MsgActGoodsCfg> goods
          {
            get { return _goods; }
          }
          private global::ProtoBuf.IExtension extensionObject;
          global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActPlayerPowerRLCfg")]
    public partial class MsgYYActPlayerPowerRLCfg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Groups two description strings, a hero number, a power limit, an award-time string and a
        /// list of rank awards. The awardTime text is carried as given and is not parsed or
        /// validated here.
        /// </summary>
        public MsgYYActPlayerPowerRLCfg() {}
        
        /// <summary>
        /// Starts as an empty string. Because that equals its DefaultValue, it is not written until
        /// something assigns other text.
        /// </summary>
        private string _desc1 = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"desc1", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string desc1
        {
          get { return _desc1; }
          set { _desc1 = value; }
        }
        private string _desc2 = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"desc2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string desc2
        {
          get { return _desc2; }
          set { _desc2 = value; }
        }
        private int _heroid = default(int);
        /// <summary>
        /// Encoded as TwosComplement, unlike the ZigZag integers in the condition classes. Each
        /// field's format must match the peer definition field by field, because the two encodings
        /// decode the same bytes to different values.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"heroid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int heroid
        {
          get { return _heroid; }
          set { _heroid = value; }
        }
        private int _powerLimit = default(int);
        /// <summary>
        /// Holds a 32-bit int, so the serializer rejects any incoming varint larger than
        /// int.MaxValue instead of storing it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"powerLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int powerLimit
        {
          get { return _powerLimit; }
          set { _powerLimit = value; }
        }
        private string _awardTime = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"awardTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string awardTime
        {
          get { return _awardTime; }
          set { _awardTime = value; }
        }
        /// <summary>
        /// Each MsgRankAward is written as its own length-delimited field-6 record. Decoding
        /// appends them in arrival order, so the order the sender chose is preserved, for example
        /// three records become awards[0], awards[1] and awards[2].
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgRankAward> _awards = new global::System.Collections.Generic.List<MsgRankAward>();
        [global::ProtoBuf.ProtoMember(6, Name=@"awards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgRankAward> awards
        {
          get { return _awards; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgContinuousRechargePrizeEveryDay")]
    public partial class MsgContinuousRechargePrizeEveryDay : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Describes one day of a recharge schedule: a day number, an integer amount and that day's
        /// goods. MsgContinuousRechargeCfg.PrizeEveryDay holds a list of these.
        /// </summary>
        public MsgContinuousRechargePrizeEveryDay() {}
        
        private int _day = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"day", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int day
        {
          get { return _day; }
          set { _day = value; }
        }
        /// <summary>
        /// Uses TwosComplement. Nothing here requires the value to be positive.
        /// </summary>
        private int _needchargezuanshi = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"needchargezuanshi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int needchargezuanshi
        {
          get { return _needchargezuanshi; }
          set { _needchargezuanshi = value; }
        }
        /// <summary>
        /// Getter-only and never null, like the other repeated fields, so callers add goods with
        /// PrizeByDay.Add rather than by assigning a new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgActGoodsCfg> _PrizeByDay = new global::System.Collections.Generic.List<MsgActGoodsCfg>();
        [global::ProtoBuf.ProtoMember(3, Name=@"PrizeByDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgActGoodsCfg> PrizeByDay
        {
          get { return _PrizeByDay; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgContinuousRechargeCfg")]
    public partial class MsgContinuousRechargeCfg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Combines a day count, the per-day entries, a final goods list and two display strings.
        /// The shown code does not make EndPrizeDayCount agree with PrizeEveryDay.Count or with any
        /// day value, so a reader must not assume that it does.
        /// </summary>
        public MsgContinuousRechargeCfg() {}
        
        private int _EndPrizeDayCount = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"EndPrizeDayCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int EndPrizeDayCount
        {
          get { return _EndPrizeDayCount; }
          set { _EndPrizeDayCount = value; }
        }
        /// <summary>
        /// The list keeps the order of the day entries as received. Lookup by day number has to
        /// scan the entries, because they are not keyed by day.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgContinuousRechargePrizeEveryDay> _PrizeEveryDay = new global::System.Collections.Generic.List<MsgContinuousRechargePrizeEveryDay>();
        [global::ProtoBuf.ProtoMember(2, Name=@"PrizeEveryDay", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgContinuousRechargePrizeEveryDay> PrizeEveryDay
        {
          get { return _PrizeEveryDay; }
        }
        /// <summary>
        /// Is a separate list from the per-day PrizeByDay lists. An entry here is not copied into
        /// or out of any of them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgActGoodsCfg> _EndPrize = new global::System.Collections.Generic.List<MsgActGoodsCfg>();
        [global::ProtoBuf.ProtoMember(3, Name=@"EndPrize", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgActGoodsCfg> EndPrize
        {
          get { return _EndPrize; }
        }
        /// <summary>
        /// Arbitrary text carried as received. Assigning a non-empty value is what causes field 4
        /// to be written.
        /// </summary>
        private string _strPicOrModel = "";
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"strPicOrModel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string strPicOrModel
        {
          get { return _strPicOrModel; }
          set { _strPicOrModel = value; }
        }
        private string _strDesc = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"strDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string strDesc
        {
          get { return _strDesc; }
          set { _strDesc = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgExchangeData")]
    public partial class MsgExchangeData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Wraps a repeated list of MsgExchange records under field 1. It adds no counting or
        /// lookup, and duplicate ids are kept as separate entries.
        /// </summary>
        public MsgExchangeData() {}
        
        private readonly global::System.Collections.Generic.List<MsgExchange> _oneData = new global::System.Collections.Generic.List<MsgExchange>();
        [global::ProtoBuf.ProtoMember(1, Name=@"oneData", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgExchange> oneData
        {
          get { return _oneData; }
        }
      
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgExchange")]
      public partial class MsgExchange : global::ProtoBuf.IExtensible
      {
          /// <summary>
          /// Holds one id and an integer named Count. Count is a serialized field, not a collection
          /// size, so MsgExchangeData.oneData.Count is the number of entries while oneData[i].Count
          /// is this stored value.
          /// </summary>
          public MsgExchange() {}
          
          private int _id = default(int);
          [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
          [global::System.ComponentModel.DefaultValueAttribute(default(int))]
          public int id
          {
            get { return _id; }
            set { _id = value; }
          }
          private int _Count = default(int);
          [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
          [global::System.ComponentModel.DefaultValueAttribute(default(int))]
          public int Count
          {
            get { return _Count; }
            set { _Count = value; }
          }
          private global::ProtoBuf.IExtension extensionObject;
          global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYCondActOnProto")]
    public partial class MsgYYCondActOnProto : global::ProtoBuf.IExtensible
    {
        public MsgYYCondActOnProto() {}
        
        /// <summary>
        /// The default is E_YY_OP_ET_NONE, so a message whose field 1 is absent reads as that
        /// member, and setting error_type to it writes nothing. The value travels as a
        /// TwosComplement varint.
        /// </summary>
        private NetProto.E_YYAct_OnProto_ErrorType _error_type = E_YYAct_OnProto_ErrorType.E_YY_OP_ET_NONE;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"error_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(NetProto.E_YYAct_OnProto_ErrorType.E_YY_OP_ET_NONE)]
        public NetProto.E_YYAct_OnProto_ErrorType error_type
        {
          get { return _error_type; }
          set { _error_type = value; }
        }
        private int _id = default(int);
        /// <summary>
        /// Here id is ZigZag-encoded, while MsgExchange.id uses TwosComplement. The format follows
        /// each contract separately, so the two values cannot be copied between wire streams as raw
        /// bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
          get { return _id; }
          set { _id = value; }
        }
        /// <summary>
        /// Stays null unless field 3 was received or something assigned it, so handlers must check
        /// it before reading it.
        /// </summary>
        private NetProto.MsgYYActCondPlayerData _player_data = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"player_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActCondPlayerData player_data
        {
          get { return _player_data; }
          set { _player_data = value; }
        }
        /// <summary>
        /// An untyped integer that this class never interprets. Its meaning depends on code that
        /// reads this message together with error_type and id.
        /// </summary>
        private int _param = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int param
        {
          get { return _param; }
          set { _param = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActCondCfgItem")]
    public partial class MsgYYActCondCfgItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Is the largest contract here: identification, open time and text, target fields, two
        /// award lists, requirements and two display fields. It is repeated inside
        /// MsgYYActCondCfg.cfg_item_list and is never validated here, so, for example, need_level
        /// may be any int.
        /// </summary>
        public MsgYYActCondCfgItem() {}
        
        private int _id = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int id
        {
          get { return _id; }
          set { _id = value; }
        }
        private int _open_time = default(int);
        /// <summary>
        /// An int field with ZigZag encoding. The shown code gives it no unit, epoch or range
        /// check.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"open_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int open_time
        {
          get { return _open_time; }
          set { _open_time = value; }
        }
        private string _open_desc = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"open_desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string open_desc
        {
          get { return _open_desc; }
          set { _open_desc = value; }
        }
        private int _target_type = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"target_type", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int target_type
        {
          get { return _target_type; }
          set { _target_type = value; }
        }
        private string _target_name = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"target_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string target_name
        {
          get { return _target_name; }
          set { _target_name = value; }
        }
        private string _target_label_name = "";
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"target_label_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string target_label_name
        {
          get { return _target_label_name; }
          set { _target_label_name = value; }
        }
        private int _target_param = default(int);
        /// <summary>
        /// target_param and target_param_1 are independent ints. Neither one is derived from
        /// target_type in this class.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"target_param", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int target_param
        {
          get { return _target_param; }
          set { _target_param = value; }
        }
        private int _target_param_1 = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"target_param_1", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int target_param_1
        {
          get { return _target_param_1; }
          set { _target_param_1 = value; }
        }
        /// <summary>
        /// A plain goods list under field 9. It is kept separate from award_list_2, and the two
        /// lists are never merged or compared here.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgActGoodsCfg> _award_list = new global::System.Collections.Generic.List<MsgActGoodsCfg>();
        [global::ProtoBuf.ProtoMember(9, Name=@"award_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgActGoodsCfg> award_list
        {
          get { return _award_list; }
        }
        private int _need_vip = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"need_vip", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int need_vip
        {
          get { return _need_vip; }
          set { _need_vip = value; }
        }
        private int _need_level = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"need_level", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int need_level
        {
          get { return _need_level; }
          set { _need_level = value; }
        }
        /// <summary>
        /// Each element is a MsgYYActAwards that carries its own goods list and weight, so this
        /// field groups awards into weighted bundles while award_list stays flat.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgYYActAwards> _award_list_2 = new global::System.Collections.Generic.List<MsgYYActAwards>();
        [global::ProtoBuf.ProtoMember(12, Name=@"award_list_2", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgYYActAwards> award_list_2
        {
          get { return _award_list_2; }
        }
        private string _big_res_name = "";
        /// <summary>
        /// Field numbers of 16 and above need a two-byte key. For this string, the key (20 &lt;&lt;
        /// 3) | 2 = 162 is a varint of two bytes, while tags 1 to 15 fit in one byte. Fields 13 to
        /// 19 are not declared, so incoming data under those numbers goes to the extension object.
        /// </summary>
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"big_res_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string big_res_name
        {
          get { return _big_res_name; }
          set { _big_res_name = value; }
        }
        private bool _is_show = default(bool);
        /// <summary>
        /// A false value matches the default and is omitted, so only true is ever written for field
        /// 21.
        /// </summary>
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"is_show", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool is_show
        {
          get { return _is_show; }
          set { _is_show = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActAwards")]
    public partial class MsgYYActAwards : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Bundles a goods list with an integer weight. The class does no weighted selection, so
        /// summing the weights or treating 0 and negative values is left to its readers.
        /// </summary>
        public MsgYYActAwards() {}
        
        private readonly global::System.Collections.Generic.List<MsgActGoodsCfg> _award_list = new global::System.Collections.Generic.List<MsgActGoodsCfg>();
        [global::ProtoBuf.ProtoMember(1, Name=@"award_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgActGoodsCfg> award_list
        {
          get { return _award_list; }
        }
        private int _weight = default(int);
        /// <summary>
        /// ZigZag is used here, so a negative weight still encodes compactly. For example, -3
        /// becomes 5, which takes one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"weight", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int weight
        {
          get { return _weight; }
          set { _weight = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYActCondCfg")]
    public partial class MsgYYActCondCfg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Is the shared container that MsgYYActSpecialCondCfg, MsgYYActGrowthFundCfg and
        /// MsgYYAct7DaysCfg each hold under field 1. Its only declared content is the list of
        /// condition items.
        /// </summary>
        public MsgYYActCondCfg() {}
        
        /// <summary>
        /// Items keep their arrival order and are not keyed by id. Two items with the same id both
        /// stay in the list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgYYActCondCfgItem> _cfg_item_list = new global::System.Collections.Generic.List<MsgYYActCondCfgItem>();
        [global::ProtoBuf.ProtoMember(1, Name=@"cfg_item_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgYYActCondCfgItem> cfg_item_list
        {
          get { return _cfg_item_list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYAct7DaysCfg")]
    public partial class MsgYYAct7DaysCfg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Has the same shape as MsgYYActSpecialCondCfg, with a single nullable cfg under field 1.
        /// The two classes differ only in their contract name.
        /// </summary>
        public MsgYYAct7DaysCfg() {}
        
        private NetProto.MsgYYActCondCfg _cfg = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"cfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActCondCfg cfg
        {
          get { return _cfg; }
          set { _cfg = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgJuBaoPenCfgItem")]
      public partial class MsgJuBaoPenCfgItem : global::ProtoBuf.IExtensible
      {
          /// <summary>
          /// Describes one pool entry: an id, a VIP requirement, a cost and a list of ratio bands.
          /// Tags 4 to 9 are not declared, so data arriving under those numbers is kept only in
          /// this object's extension store.
          /// </summary>
          public MsgJuBaoPenCfgItem() {}
          
          private int _id = default(int);
          [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
          [global::System.ComponentModel.DefaultValueAttribute(default(int))]
          public int id
          {
            get { return _id; }
            set { _id = value; }
          }
          private int _need_vip = default(int);
          [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"need_vip", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
          [global::System.ComponentModel.DefaultValueAttribute(default(int))]
          public int need_vip
          {
            get { return _need_vip; }
            set { _need_vip = value; }
          }
          private int _cost_money = default(int);
          [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cost_money", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
          [global::System.ComponentModel.DefaultValueAttribute(default(int))]
          public int cost_money
          {
            get { return _cost_money; }
            set { _cost_money = value; }
          }
          /// <summary>
          /// The bands are stored in the order received. Nothing here sorts them, checks that they
          /// do not overlap, or checks that they cover any range.
          /// </summary>
          private readonly global::System.Collections.Generic.List<MsgAddRatioInfo> _add_ratio_list = new global::System.Collections.Generic.List<MsgAddRatioInfo>();
          [global::ProtoBuf.ProtoMember(10, Name=@"add_ratio_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
          public global::System.Collections.Generic.List<MsgAddRatioInfo> add_ratio_list
          {
            get { return _add_ratio_list; }
          }
          
          [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgAddRatioInfo")]
          public partial class MsgAddRatioInfo : global::ProtoBuf.IExtensible
          {
              /// <summary>
              /// Is nested inside MsgJuBaoPenCfgItem, so C# code outside that class must write
              /// MsgJuBaoPenCfgItem.MsgAddRatioInfo, while the contract name on the wire is
              /// MsgAddRatioInfo.
              /// </summary>
              public MsgAddRatioInfo() {}
              
              /// <summary>
              /// begin and end are unrelated fields as far as this class goes. No code makes begin
              /// ≤ end, or says whether end is inclusive.
              /// </summary>
              private int _begin = default(int);
              [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"begin", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
              [global::System.ComponentModel.DefaultValueAttribute(default(int))]
              public int begin
              {
                get { return _begin; }
                set { _begin = value; }
              }
              private int _end = default(int);
              [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"end", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
              [global::System.ComponentModel.DefaultValueAttribute(default(int))]
              public int end
              {
                get { return _end; }
                set { _end = value; }
              }
              /// <summary>
              /// The band weight is stored as received with ZigZag encoding. How it combines with
              /// begin and end is decided elsewhere.
              /// </summary>
              private int _weight = default(int);
              [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"weight", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
              [global::System.ComponentModel.DefaultValueAttribute(default(int))]
              public int weight
              {
                get { return _weight; }
                set { _weight = value; }
              }
              private global::ProtoBuf.IExtension extensionObject;
              global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
          
          /// <summary>
          /// Belongs to the outer item and is separate from the nested band class's extension
          /// object. Unknown fields of a band stay inside that band.
          /// </summary>
          private global::ProtoBuf.IExtension extensionObject;
          global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgJuBaoPenCfg")]
    public partial class MsgJuBaoPenCfg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Holds the list of pool entries and one optional ranking. The ranking is null unless
        /// field 2 was received or assigned.
        /// </summary>
        public MsgJuBaoPenCfg() {}
        
        private readonly global::System.Collections.Generic.List<MsgJuBaoPenCfgItem> _ju_bao_pen_list = new global::System.Collections.Generic.List<MsgJuBaoPenCfgItem>();
        [global::ProtoBuf.ProtoMember(1, Name=@"ju_bao_pen_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgJuBaoPenCfgItem> ju_bao_pen_list
        {
          get { return _ju_bao_pen_list; }
        }
        /// <summary>
        /// The property name repeats inside MsgYYJuBaoPenRank, so reaching the entries takes
        /// cfg.yy_ju_bao_pen_rank?.yy_ju_bao_pen_rank. The outer name is a single nullable object,
        /// and the inner name is a getter-only list that is never null.
        /// </summary>
        private NetProto.MsgYYJuBaoPenRank _yy_ju_bao_pen_rank = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"yy_ju_bao_pen_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYJuBaoPenRank yy_ju_bao_pen_rank
        {
          get { return _yy_ju_bao_pen_rank; }
          set { _yy_ju_bao_pen_rank = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
          { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgYYJuBaoPenRank")]
      public partial class MsgYYJuBaoPenRank : global::ProtoBuf.IExtensible
      {
          /// <summary>
          /// Wraps the ranking entries as a repeated field 1. The list order is the order received,
          /// and this class does not sort by add_money.
          /// </summary>
          public MsgYYJuBaoPenRank() {}
          
          private readonly global::System.Collections.Generic.List<MsgJuBaoPenRankItem> _yy_ju_bao_pen_rank = new global::System.Collections.Generic.List<MsgJuBaoPenRankItem>();
          [global::ProtoBuf.ProtoMember(1, Name=@"yy_ju_bao_pen_rank", DataFormat = global::ProtoBuf.DataFormat.Default)]
          public global::System.Collections.Generic.List<MsgJuBaoPenRankItem> yy_ju_bao_pen_rank
          {
            get { return _yy_ju_bao_pen_rank; }
          }
          private global::ProtoBuf.IExtension extensionObject;
          global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      }
    
      [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgJuBaoPenRankItem")]
      public partial class MsgJuBaoPenRankItem : global::ProtoBuf.IExtensible
      {
          /// <summary>
          /// Pairs a display name with an integer amount for one ranking line.
          /// </summary>
          public MsgJuBaoPenRankItem() {}
          
          private string _player_name = "";
          [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
          [global::System.ComponentModel.DefaultValueAttribute("")]
          public string player_name
          {
            get { return _player_name; }
            set { _player_name = value; }
          }
          /// <summary>
          /// A ZigZag int. It is not summed or compared anywhere in this class, so ties and
          /// ordering are for the reader to handle.
          /// </summary>
          private int _add_money = default(int);
          [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"add_money", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
          [global::System.ComponentModel.DefaultValueAttribute(default(int))]
          public int add_money
          {
            get { return _add_money; }
            set { _add_money = value; }
          }
          private global::ProtoBuf.IExtension extensionObject;
          global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
      }
}
