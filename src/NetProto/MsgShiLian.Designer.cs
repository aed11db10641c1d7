#pragma warning disable CS1591, CS0612, CS3021, IDE1006, IDE1007
namespace NetProto
{

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShiLianResult")]
    public class MsgShiLianResult : global::ProtoBuf.IExtensible
    {
        public MsgShiLianResult() {}
        
        private bool _is_win;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_win", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_win
        {
            get { return _is_win; }
            set { _is_win = value; }
        }

        private float _pass_time;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pass_time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float pass_time
        {
            get { return _pass_time; }
            set { _pass_time = value; }
        }

        private MsgShiLianPassStatus _pass_status;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pass_status", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgShiLianPassStatus pass_status
        {
            get { return _pass_status; }
            set { _pass_status = value; }
        }

        private MsgShiLianLevelPlayerData _pass_level_data;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"pass_level_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgShiLianLevelPlayerData pass_level_data
        {
            get { return _pass_level_data; }
            set { _pass_level_data = value; }
        }

        private MsgShiLianLevelPlayerData _new_level_data;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"new_level_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgShiLianLevelPlayerData new_level_data
        {
            get { return _new_level_data; }
            set { _new_level_data = value; }
        }

        private int _use_cnt;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"use_cnt", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int use_cnt
        {
            get { return _use_cnt; }
            set { _use_cnt = value; }
        }

        private bool _is_exit;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"is_exit", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_exit
        {
            get { return _is_exit; }
            set { _is_exit = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShiLianPassStatus")]
    public class MsgShiLianPassStatus : global::ProtoBuf.IExtensible
    {
        public MsgShiLianPassStatus() {}
        
        private bool _is_server_first;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_server_first", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_server_first
        {
            get { return _is_server_first; }
            set { _is_server_first = value; }
        }

        private CCMsgOpenBaoXiang_Ret _server_first_goods_list;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"server_first_goods_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgOpenBaoXiang_Ret server_first_goods_list
        {
            get { return _server_first_goods_list; }
            set { _server_first_goods_list = value; }
        }

        private bool _is_personal_first;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_personal_first", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_personal_first
        {
            get { return _is_personal_first; }
            set { _is_personal_first = value; }
        }

        private CCMsgOpenBaoXiang_Ret _personal_first_free_goods_list;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"personal_first_free_goods_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgOpenBaoXiang_Ret personal_first_free_goods_list
        {
            get { return _personal_first_free_goods_list; }
            set { _personal_first_free_goods_list = value; }
        }

        private CCMsgOpenBaoXiang_Ret _personal_first_non_free_goods_list;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"personal_first_non_free_goods_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgOpenBaoXiang_Ret personal_first_non_free_goods_list
        {
            get { return _personal_first_non_free_goods_list; }
            set { _personal_first_non_free_goods_list = value; }
        }

        private bool _is_fastest;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"is_fastest", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_fastest
        {
            get { return _is_fastest; }
            set { _is_fastest = value; }
        }

        private bool _is_first_in_cycle;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"is_first_in_cycle", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_first_in_cycle
        {
            get { return _is_first_in_cycle; }
            set { _is_first_in_cycle = value; }
        }

        private CCMsgOpenBaoXiang_Ret _first_in_cycle_goods_list;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"first_in_cycle_goods_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgOpenBaoXiang_Ret first_in_cycle_goods_list
        {
            get { return _first_in_cycle_goods_list; }
            set { _first_in_cycle_goods_list = value; }
        }

        private int _first_in_cycle_jin_bi;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"first_in_cycle_jin_bi", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int first_in_cycle_jin_bi
        {
            get { return _first_in_cycle_jin_bi; }
            set { _first_in_cycle_jin_bi = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShiLianSelectBuff")]
    public class MsgShiLianSelectBuff : global::ProtoBuf.IExtensible
    {
        public MsgShiLianSelectBuff() {}
        
        private int _times;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"times", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int times
        {
            get { return _times; }
            set { _times = value; }
        }

        private int _select_id;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"select_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int select_id
        {
            get { return _select_id; }
            set { _select_id = value; }
        }

        private readonly global::System.Collections.Generic.List<int> _buff_id = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(3, Name=@"buff_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public global::System.Collections.Generic.List<int> buff_id
        {
            get { return _buff_id; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShiLianEnterRegion")]
    public class MsgShiLianEnterRegion : global::ProtoBuf.IExtensible
    {
        public MsgShiLianEnterRegion() {}
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShiLianSaoDang")]
    public class MsgShiLianSaoDang : global::ProtoBuf.IExtensible
    {
        public MsgShiLianSaoDang() {}
        
        private bool _is_success;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_success", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_success
        {
            get { return _is_success; }
            set { _is_success = value; }
        }

        private CCMsgOpenBaoXiang_Ret _goods;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goods", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgOpenBaoXiang_Ret goods
        {
            get { return _goods; }
            set { _goods = value; }
        }

        private long _jin_bi;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"jin_bi", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long jin_bi
        {
            get { return _jin_bi; }
            set { _jin_bi = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShiLianLevelPlayerData")]
    public class MsgShiLianLevelPlayerData : global::ProtoBuf.IExtensible
    {
        public MsgShiLianLevelPlayerData() {}

        private readonly global::System.Collections.Generic.List<int> _buff_id_list = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(5, Name=@"buff_id_list", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        public global::System.Collections.Generic.List<int> buff_id_list
        {
            get { return _buff_id_list; }
        }
  
        private int _id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }

        private int _already_change_cnt;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"already_change_cnt", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int already_change_cnt
        {
            get { return _already_change_cnt; }
            set { _already_change_cnt = value; }
        }

        private int _buff_id;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"buff_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buff_id
        {
            get { return _buff_id; }
            set { _buff_id = value; }
        }

        private int _buff_select_times;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"buff_select_times", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int buff_select_times
        {
            get { return _buff_select_times; }
            set { _buff_select_times = value; }
        }

        private MsgShiLianPassStatus _pass_status;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"pass_status", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgShiLianPassStatus pass_status
        {
            get { return _pass_status; }
            set { _pass_status = value; }
        }

        private double _fight_power;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"fight_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double fight_power
        {
            get { return _fight_power; }
            set { _fight_power = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgShiLianPlayerData")]
    public class MsgShiLianPlayerData : global::ProtoBuf.IExtensible
    {
        public MsgShiLianPlayerData() {}
        
        private int _version;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int version
        {
            get { return _version; }
            set { _version = value; }
        }

        private readonly global::System.Collections.Generic.List<MsgShiLianLevelPlayerData> _level_data = new global::System.Collections.Generic.List<MsgShiLianLevelPlayerData>();
        [global::ProtoBuf.ProtoMember(2, Name=@"level_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgShiLianLevelPlayerData> level_data
        {
            get { return _level_data; }
        }
  
        private MsgShiLianData _act_data;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"act_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgShiLianData act_data
        {
            get { return _act_data; }
            set { _act_data = value; }
        }

        private MsgShiLianLevelPlayerData _new_level;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"new_level", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgShiLianLevelPlayerData new_level
        {
            get { return _new_level; }
            set { _new_level = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgCombatStatisticsInfo")]
    public class MsgCombatStatisticsInfo : global::ProtoBuf.IExtensible
    {
        public MsgCombatStatisticsInfo() {}
        
        private uint _player_guid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint player_guid
        {
            get { return _player_guid; }
            set { _player_guid = value; }
        }
        private string _player_name = "";
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string player_name
        {
            get { return _player_name; }
            set { _player_name = value; }
        }

        private int _wj_index;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wj_index", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wj_index
        {
            get { return _wj_index; }
            set { _wj_index = value; }
        }

        private int _team;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"team", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team
        {
            get { return _team; }
            set { _team = value; }
        }

        private bool _is_wj;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"is_wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_wj
        {
            get { return _is_wj; }
            set { _is_wj = value; }
        }
    

        private int _wj_star;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"wj_star", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wj_star
        {
            get { return _wj_star; }
            set { _wj_star = value; }
        }

        private int _all_phy_damage;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"all_phy_damage", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int all_phy_damage
        {
            get { return _all_phy_damage; }
            set { _all_phy_damage = value; }
        }

        private int _all_mag_damage;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"all_mag_damage", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int all_mag_damage
        {
            get { return _all_mag_damage; }
            set { _all_mag_damage = value; }
        }

        private int _all_real_damage;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"all_real_damage", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int all_real_damage
        {
            get { return _all_real_damage; }
            set { _all_real_damage = value; }
        }

        private int _all_cure_value;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"all_cure_value", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int all_cure_value
        {
            get { return _all_cure_value; }
            set { _all_cure_value = value; }
        }

        private int _all_be_attack_damage;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"all_be_attack_damage", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int all_be_attack_damage
        {
            get { return _all_be_attack_damage; }
            set { _all_be_attack_damage = value; }
        }

        private readonly global::System.Collections.Generic.List<MsgCombatStatisticsInfo.SkillEffectInfo> _all_skill_damage = new global::System.Collections.Generic.List<MsgCombatStatisticsInfo.SkillEffectInfo>();
        [global::ProtoBuf.ProtoMember(9, Name=@"all_skill_damage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgCombatStatisticsInfo.SkillEffectInfo> all_skill_damage
        {
            get { return _all_skill_damage; }
        }
  
        private readonly global::System.Collections.Generic.List<MsgCombatStatisticsInfo.SkillEffectInfo> _all_skill_cure = new global::System.Collections.Generic.List<MsgCombatStatisticsInfo.SkillEffectInfo>();
        [global::ProtoBuf.ProtoMember(10, Name=@"all_skill_cure", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgCombatStatisticsInfo.SkillEffectInfo> all_skill_cure
        {
            get { return _all_skill_cure; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SkillEffectInfo")]
        public class SkillEffectInfo : global::ProtoBuf.IExtensible
        {
            public SkillEffectInfo() {}
            
            private int _skill_index;
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skill_index", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int skill_index
            {
                get { return _skill_index; }
                set { _skill_index = value; }
            }

            private int _value;
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int value
            {
                get { return _value; }
                set { _value = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgCombatStatisticsList")]
    public class MsgCombatStatisticsList : global::ProtoBuf.IExtensible
    {
        public MsgCombatStatisticsList() {}
        
        private readonly global::System.Collections.Generic.List<MsgCombatStatisticsInfo> _list = new global::System.Collections.Generic.List<MsgCombatStatisticsInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgCombatStatisticsInfo> list
        {
            get { return _list; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDuoQiPlayerInfo")]
    public class MsgDuoQiPlayerInfo : global::ProtoBuf.IExtensible
    {
        public MsgDuoQiPlayerInfo() {}
        
        private int _playerid;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }

        private int _killcount;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"killcount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int killcount
        {
            get { return _killcount; }
            set { _killcount = value; }
        }

        private float _time;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float time
        {
            get { return _time; }
            set { _time = value; }
        }

        private int _wjIndex;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"wjIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wjIndex
        {
            get { return _wjIndex; }
            set { _wjIndex = value; }
        }

        private bool _isWin;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"isWin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool isWin
        {
            get { return _isWin; }
            set { _isWin = value; }
        }
    

        private int _battleprizenum;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"battleprizenum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int battleprizenum
        {
            get { return _battleprizenum; }
            set { _battleprizenum = value; }
        }

        private int _online;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"online", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int online
        {
            get { return _online; }
            set { _online = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDuoQiResultLogInfo")]
    public class MsgDuoQiResultLogInfo : global::ProtoBuf.IExtensible
    {
        public MsgDuoQiResultLogInfo() {}
        
        private readonly global::System.Collections.Generic.List<MsgDuoQiPlayerInfo> _playerinfo = new global::System.Collections.Generic.List<MsgDuoQiPlayerInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"playerinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgDuoQiPlayerInfo> playerinfo
        {
            get { return _playerinfo; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgTeamResult")]
    public class MsgTeamResult : global::ProtoBuf.IExtensible
    {
        public MsgTeamResult() {}
        
        private uint _win;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint win
        {
            get { return _win; }
            set { _win = value; }
        }

        private readonly global::System.Collections.Generic.List<MsgTeamPrizeInfo> _PrizeInfo = new global::System.Collections.Generic.List<MsgTeamPrizeInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"PrizeInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgTeamPrizeInfo> PrizeInfo
        {
            get { return _PrizeInfo; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006, IDE1007
