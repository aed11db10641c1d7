/*
 * Describes one MsgYYActCfg entry, the element type of MsgAllYYActCfg.cfgs. It holds ids and type
 * codes, display strings, time strings and ints, bool flags, an int Conditions list, and optional
 * nested config messages. Tags 1 to 23 hold the scalar and list fields, 30 to 43 hold nested
 * messages, and 44 holds an int. Numbers 24 to 29 are not declared here, so data arriving under
 * them lands in extensionObject rather than in any property. The constructor creates no
 * sub-message: each stays null unless its tag is decoded or a caller assigns it, and nothing here
 * ties acttype to which sub-message is set.
 */
using System;
namespace NetProto
{
    [Serializable]
    [global::ProtoBuf.ProtoContractAttribute(Name = "MsgYYActCfg")]
    public class MsgYYActCfg : global::ProtoBuf.IExtensible
    {
        public MsgYYActCfg()
        {
        }

        private int _actid;

        /// <summary>
        /// Because 0 is the default and is not written, an entry with actid 0 cannot be told apart
        /// on the wire from one that carries no actid at all.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = "actid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int actid
        {
            get
            {
                return this._actid;
            }
            set
            {
                this._actid = value;
            }
        }

        private int _acttype;

        /// <summary>
        /// This is a plain int with no range check. Any value round-trips, but negative values cost
        /// ten bytes under TwosComplement.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "acttype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int acttype
        {
            get
            {
                return this._acttype;
            }
            set
            {
                this._acttype = value;
            }
        }

        private string _name = "";

        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        /// <summary>
        /// Stored as free text. The class does no parsing and no check against endtime, so an end
        /// before the begin, or a string that is not a time at all, passes through unchanged.
        /// </summary>
        private string _begintime = "";

        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = "begintime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string begintime
        {
            get
            {
                return this._begintime;
            }
            set
            {
                this._begintime = value;
            }
        }

        /// <summary>
        /// Like begintime, an empty endtime is not written and reads back as "". Reading code
        /// cannot tell "empty" from "not sent".
        /// </summary>
        private string _endtime = "";

        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = "endtime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string endtime
        {
            get
            {
                return this._endtime;
            }
            set
            {
                this._endtime = value;
            }
        }

        private int _TimeType;

        /// <summary>
        /// TimeType and TimeParam are two independent ints. Nothing in this class links TimeParam's
        /// meaning to TimeType's value, so any pairing rule lives in the code that reads them.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = "TimeType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int TimeType
        {
            get
            {
                return this._TimeType;
            }
            set
            {
                this._TimeType = value;
            }
        }

        private int _TimeParam;

        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = "TimeParam", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int TimeParam
        {
            get
            {
                return this._TimeParam;
            }
            set
            {
                this._TimeParam = value;
            }
        }

        private int _ExPersistenceTime;

        /// <summary>
        /// This is a plain int with default 0. A 0 value is omitted from the encoding, and negative
        /// values are sign-extended to ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = "ExPersistenceTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int ExPersistenceTime
        {
            get
            {
                return this._ExPersistenceTime;
            }
            set
            {
                this._ExPersistenceTime = value;
            }
        }

        /// <summary>
        /// Like every string here, gonggaoban starts as "" to match its DefaultValue. If the
        /// initializer and the attribute ever differed, an empty value, which is never written,
        /// would decode as the initializer instead.
        /// </summary>
        private string _gonggaoban = "";

        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = "gonggaoban", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string gonggaoban
        {
            get
            {
                return this._gonggaoban;
            }
            set
            {
                this._gonggaoban = value;
            }
        }

        private string _icon = "";

        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = "icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string icon
        {
            get
            {
                return this._icon;
            }
            set
            {
                this._icon = value;
            }
        }

        private string _ui = "";

        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = "ui", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string ui
        {
            get
            {
                return this._ui;
            }
            set
            {
                this._ui = value;
            }
        }

        private bool _AllConditionSatisfaction;

        /// <summary>
        /// false is the default and is not written. true is encoded as tag byte 0x60 (field 12,
        /// varint wire type) followed by 1, two bytes in total.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = "AllConditionSatisfaction", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool AllConditionSatisfaction
        {
            get
            {
                return this._AllConditionSatisfaction;
            }
            set
            {
                this._AllConditionSatisfaction = value;
            }
        }

        /// <summary>
        /// The list is not marked IsPacked, so each int is written as its own tag-13 varint. For
        /// example, [5, 7] costs four bytes: 0x68, 5, 0x68, 7. Duplicates and order are kept
        /// exactly as added.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _Conditions = new global::System.Collections.Generic.List<int>();

        [global::ProtoBuf.ProtoMemberAttribute(13, Name = "Conditions", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> Conditions
        {
            get
            {
                return this._Conditions;
            }
        }

        private int _ServerOpenActType;

        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = "ServerOpenActType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int ServerOpenActType
        {
            get
            {
                return this._ServerOpenActType;
            }
            set
            {
                this._ServerOpenActType = value;
            }
        }

        private int _show_time;

        /// <summary>
        /// This is the only field in this class using ZigZag: -1 encodes as 1 and 1 encodes as 2,
        /// one byte each. A peer reading tag 15 as a plain varint would see 2 where 1 was sent, so
        /// both sides must use the same format.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name = "show_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int show_time
        {
            get
            {
                return this._show_time;
            }
            set
            {
                this._show_time = value;
            }
        }

        private int _SortID;

        /// <summary>
        /// No uniqueness or ordering is enforced across entries. Two entries may carry the same
        /// SortID, and the list order in MsgAllYYActCfg.cfgs stays as sent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name = "SortID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int SortID
        {
            get
            {
                return this._SortID;
            }
            set
            {
                this._SortID = value;
            }
        }

        private string _BiaoQian = "";

        [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name = "BiaoQian", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string BiaoQian
        {
            get
            {
                return this._BiaoQian;
            }
            set
            {
                this._BiaoQian = value;
            }
        }

        private bool _InActList;

        /// <summary>
        /// Like the other bools here, false is not written, so an absent tag 18 and an explicit
        /// false decode identically.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false, Name = "InActList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool InActList
        {
            get
            {
                return this._InActList;
            }
            set
            {
                this._InActList = value;
            }
        }

        private int _playerjoinacttype;

        /// <summary>
        /// This is a plain int with no validation; 0 is omitted on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, Name = "playerjoinacttype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int playerjoinacttype
        {
            get
            {
                return this._playerjoinacttype;
            }
            set
            {
                this._playerjoinacttype = value;
            }
        }

        private bool _is_show_after;

        [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name = "is_show_after", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool is_show_after
        {
            get
            {
                return this._is_show_after;
            }
            set
            {
                this._is_show_after = value;
            }
        }

        private string _act_desc = "";

        [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name = "act_desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string act_desc
        {
            get
            {
                return this._act_desc;
            }
            set
            {
                this._act_desc = value;
            }
        }

        private bool _is_daily;

        /// <summary>
        /// When is_daily is false it is omitted. Nothing in the class resets or rewrites other
        /// fields based on this flag.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = false, Name = "is_daily", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(false)]
        public bool is_daily
        {
            get
            {
                return this._is_daily;
            }
            set
            {
                this._is_daily = value;
            }
        }

        private string _targettime = "";

        /// <summary>
        /// This is another free-text time field with no parsing or cross-check against begintime or
        /// endtime.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name = "targettime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string targettime
        {
            get
            {
                return this._targettime;
            }
            set
            {
                this._targettime = value;
            }
        }

        private NetProto.MsgExchangeCfg _exchangecfg;

        /// <summary>
        /// This is the first nested message field, tag 30. A null value is not written. A non-null
        /// but empty instance is still written as the tag plus a zero length, and it decodes as a
        /// non-null empty object, so null and empty are not the same after a round trip.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(30, IsRequired = false, Name = "exchangecfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgExchangeCfg exchangecfg
        {
            get
            {
                return this._exchangecfg;
            }
            set
            {
                this._exchangecfg = value;
            }
        }

        private NetProto.MsgYYAct7DaysCfg _yy_act_7_days_cfg;

        /// <summary>
        /// Like the other nested configs, this stays null unless tag 31 is present. Callers must
        /// null-check before reading it.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(31, IsRequired = false, Name = "yy_act_7_days_cfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYAct7DaysCfg yy_act_7_days_cfg
        {
            get
            {
                return this._yy_act_7_days_cfg;
            }
            set
            {
                this._yy_act_7_days_cfg = value;
            }
        }

        private NetProto.MsgContinuousRechargeCfg _ContinuousRecharge;

        /// <summary>
        /// The nested MsgContinuousRechargeCfg is written length-prefixed under tag 32. Its
        /// contents are opaque to this class.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(32, IsRequired = false, Name = "ContinuousRecharge", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgContinuousRechargeCfg ContinuousRecharge
        {
            get
            {
                return this._ContinuousRecharge;
            }
            set
            {
                this._ContinuousRecharge = value;
            }
        }

        private NetProto.MsgJuBaoPenCfg _yy_ju_bao_pen_cfg;

        [global::ProtoBuf.ProtoMemberAttribute(33, IsRequired = false, Name = "yy_ju_bao_pen_cfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgJuBaoPenCfg yy_ju_bao_pen_cfg
        {
            get
            {
                return this._yy_ju_bao_pen_cfg;
            }
            set
            {
                this._yy_ju_bao_pen_cfg = value;
            }
        }

        private NetProto.MsgYYActFirstChargeCfg _yy_act_first_charge;

        /// <summary>
        /// This holds a MsgYYActFirstChargeCfg, which itself wraps a MsgYYActCondCfg, the same type
        /// as yy_act_cond_cfg at tag 37. The two are separate references: setting one leaves the
        /// other null. If the same instance is assigned to both, it is written twice and decodes as
        /// two distinct copies.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(34, IsRequired = false, Name = "yy_act_first_charge", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActFirstChargeCfg yy_act_first_charge
        {
            get
            {
                return this._yy_act_first_charge;
            }
            set
            {
                this._yy_act_first_charge = value;
            }
        }

        private NetProto.MsgYYActGrowthFundCfg _yy_act_growth_fund;

        [global::ProtoBuf.ProtoMemberAttribute(35, IsRequired = false, Name = "yy_act_growth_fund", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActGrowthFundCfg yy_act_growth_fund
        {
            get
            {
                return this._yy_act_growth_fund;
            }
            set
            {
                this._yy_act_growth_fund = value;
            }
        }

        private NetProto.MsgYYActSpecialCondCfg _yy_act_special_cond_cfg;

        [global::ProtoBuf.ProtoMemberAttribute(36, IsRequired = false, Name = "yy_act_special_cond_cfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActSpecialCondCfg yy_act_special_cond_cfg
        {
            get
            {
                return this._yy_act_special_cond_cfg;
            }
            set
            {
                this._yy_act_special_cond_cfg = value;
            }
        }

        private NetProto.MsgYYActCondCfg _yy_act_cond_cfg;

        /// <summary>
        /// The MsgYYActCondCfg is held directly here, not through the MsgYYActFirstChargeCfg
        /// wrapper used at tag 34.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(37, IsRequired = false, Name = "yy_act_cond_cfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActCondCfg yy_act_cond_cfg
        {
            get
            {
                return this._yy_act_cond_cfg;
            }
            set
            {
                this._yy_act_cond_cfg = value;
            }
        }

        private NetProto.MsgXSSJCfg _yy_act_xssj;

        [global::ProtoBuf.ProtoMemberAttribute(38, IsRequired = false, Name = "yy_act_xssj", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgXSSJCfg yy_act_xssj
        {
            get
            {
                return this._yy_act_xssj;
            }
            set
            {
                this._yy_act_xssj = value;
            }
        }

        private NetProto.MsgYYActPlayerPowerRLCfg _yy_act_playerpower_RL;

        [global::ProtoBuf.ProtoMemberAttribute(39, IsRequired = false, Name = "yy_act_playerpower_RL", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActPlayerPowerRLCfg yy_act_playerpower_RL
        {
            get
            {
                return this._yy_act_playerpower_RL;
            }
            set
            {
                this._yy_act_playerpower_RL = value;
            }
        }

        private NetProto.MsgYYActTimeOffShopCfg _yy_act_timeoffshop;

        /// <summary>
        /// This is one of the nested configs at tags 30 to 43. The class does not check that only
        /// one of them is set, so several may be non-null on the same entry.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(40, IsRequired = false, Name = "yy_act_timeoffshop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActTimeOffShopCfg yy_act_timeoffshop
        {
            get
            {
                return this._yy_act_timeoffshop;
            }
            set
            {
                this._yy_act_timeoffshop = value;
            }
        }

        private NetProto.MsgYYActGoodsExchangeCfg _yy_act_goods_exchange;

        /// <summary>
        /// This is a MsgYYActGoodsExchangeCfg, whose cfg_list holds MsgYYActGoodsExchangeItem
        /// entries. It is separate from exchangecfg at tag 30, which uses MsgExchangeCfg and
        /// MsgExchangeOneObjectCfg, and both may be set at once.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(41, IsRequired = false, Name = "yy_act_goods_exchange", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActGoodsExchangeCfg yy_act_goods_exchange
        {
            get
            {
                return this._yy_act_goods_exchange;
            }
            set
            {
                this._yy_act_goods_exchange = value;
            }
        }

        private NetProto.MsgYYActMultiDropAllCfg _yy_act_multi_drop;

        /// <summary>
        /// This holds a MsgYYActMultiDropAllCfg, which is a list of MsgYYActMultiDropCfg entries,
        /// each pairing a systemtype with a rate and goods.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(42, IsRequired = false, Name = "yy_act_multi_drop", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActMultiDropAllCfg yy_act_multi_drop
        {
            get
            {
                return this._yy_act_multi_drop;
            }
            set
            {
                this._yy_act_multi_drop = value;
            }
        }

        private NetProto.MsgYYActBuyGoodsCfg _yy_act_buy_goods;

        [global::ProtoBuf.ProtoMemberAttribute(43, IsRequired = false, Name = "yy_act_buy_goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgYYActBuyGoodsCfg yy_act_buy_goods
        {
            get
            {
                return this._yy_act_buy_goods;
            }
            set
            {
                this._yy_act_buy_goods = value;
            }
        }

        private int _dian_zhan_prize;

        /// <summary>
        /// Tag 44 is the only scalar after the nested block. It is a plain int, and 0 is not
        /// written.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(44, IsRequired = false, Name = "dian_zhan_prize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int dian_zhan_prize
        {
            get
            {
                return this._dian_zhan_prize;
            }
            set
            {
                this._dian_zhan_prize = value;
            }
        }
        /// <summary>
        /// Created lazily, only when protobuf-net asks with createIfMissing true, for example when
        /// decoding an unknown tag such as 25. It stays null otherwise, so instances without
        /// unknown data carry no extra buffer.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
