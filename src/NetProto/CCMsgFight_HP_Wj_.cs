/*
 * Defines protobuf-net message contracts for a fight synchronisation payload: a container class
 * with forty optional members, each holding a nested message, plus several smaller messages. All
 * but one of the smaller messages appear as member types of the container. Each class maps its
 * public properties onto numbered protobuf fields through ProtoMember attributes, so the binary
 * format depends on tag numbers and data formats, not on property names. When serializing, an
 * optional member whose value equals its DefaultValue is skipped, so a receiver sees null, zero or
 * false for anything the sender left unset. Each class also keeps an extension object, created on
 * demand, that holds field data it does not recognise.
 */
using System;
using ProtoBuf;
namespace NetProto
{
    /// <summary>
    /// Serializable only lets .NET's own serializers handle the type; protobuf-net goes by the
    /// ProtoContract and ProtoMember attributes. The forty members are independent optional fields
    /// with tags 1 to 40 in declaration order. Nothing here forces exactly one of them to be set,
    /// so a sender may fill several, and a reader has to null-check each member it handles.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgFightS2CSyncItem")]
    public class CCMsgFightS2CSyncItem : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Null is both the initial value and the DefaultValue, so an unset member is not written
        /// at all. A container with no members set and no extension data serializes to zero bytes.
        /// </summary>
        private CCMsgFight_HP_Wj _wjHpSync = null;
        /// <summary>
        /// The number 1 is what identifies this field on the wire. Renaming the property or its
        /// Name string leaves the binary format unchanged. Changing the number makes peers built
        /// from the old contract read this data into a different member, or skip it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wjHpSync", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgFight_HP_Wj wjHpSync
        {
            get { return _wjHpSync; }
            set { _wjHpSync = value; }
        }
        private CCMsgAbsorbHPData _absorbHpSync = null;
        /// <summary>
        /// DataFormat.Default on a class-typed member writes the nested message with a length
        /// prefix, so a reader that does not know tag 2 can skip the whole sub-message without
        /// decoding it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"absorbHpSync", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgAbsorbHPData absorbHpSync
        {
            get { return _absorbHpSync; }
            set { _absorbHpSync = value; }
        }
        private CCMsgSkillEnergy _skill_energy = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"skill_energy", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgSkillEnergy skill_energy
        {
            get { return _skill_energy; }
            set { _skill_energy = value; }
        }
        private CCMsgDisplayWord _display_word = null;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"display_word", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgDisplayWord display_word
        {
            get { return _display_word; }
            set { _display_word = value; }
        }
        /// <summary>
        /// A receiver built from an older contract that lacks some of these tags does not fail on
        /// them: protobuf-net keeps the unrecognised bytes in the extension object, and the
        /// recognised members still load normally.
        /// </summary>
        private CCMsgSyncSomeAction _sync_some_action = null;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"sync_some_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgSyncSomeAction sync_some_action
        {
            get { return _sync_some_action; }
            set { _sync_some_action = value; }
        }
        private CCMsgChangeState _change_state = null;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"change_state", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgChangeState change_state
        {
            get { return _change_state; }
            set { _change_state = value; }
        }
        private CCMsgChangeColor _change_color = null;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"change_color", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgChangeColor change_color
        {
            get { return _change_color; }
            set { _change_color = value; }
        }
        private CCMsgBuffEffect _buff_effect = null;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"buff_effect", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgBuffEffect buff_effect
        {
            get { return _buff_effect; }
            set { _buff_effect = value; }
        }
        /// <summary>
        /// run_speed at tag 9 and run_speed_inc at tag 33 are separate fields of different types,
        /// so setting one has no effect on what a reader finds in the other.
        /// </summary>
        private CCMsgRunSpeed _run_speed = null;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"run_speed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgRunSpeed run_speed
        {
            get { return _run_speed; }
            set { _run_speed = value; }
        }
        private CCMsgTimeControl _time_control = null;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"time_control", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgTimeControl time_control
        {
            get { return _time_control; }
            set { _time_control = value; }
        }
        private CCMsgEnableGray _enable_gray = null;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"enable_gray", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgEnableGray enable_gray
        {
            get { return _enable_gray; }
            set { _enable_gray = value; }
        }
        private CCMsgSummonWJ _summon_wj_info = null;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"summon_wj_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgSummonWJ summon_wj_info
        {
            get { return _summon_wj_info; }
            set { _summon_wj_info = value; }
        }
        private CCMsgPlayBeHitEffect _play_behit_effect = null;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"play_behit_effect", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgPlayBeHitEffect play_behit_effect
        {
            get { return _play_behit_effect; }
            set { _play_behit_effect = value; }
        }
        private CCMsgRealPVPEntityPhyInfo _sync_pvp_entity_phyinfo = null;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"sync_pvp_entity_phyinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgRealPVPEntityPhyInfo sync_pvp_entity_phyinfo
        {
            get { return _sync_pvp_entity_phyinfo; }
            set { _sync_pvp_entity_phyinfo = value; }
        }
        private CCMsgSyncFighterFlag _sync_fighter_flag = null;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"sync_fighter_flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgSyncFighterFlag sync_fighter_flag
        {
            get { return _sync_fighter_flag; }
            set { _sync_fighter_flag = value; }
        }
        private CCMsgRealPVPPlayerMoveInputInfo _player_move_inputinfo = null;
        /// <summary>
        /// From tag 16 upward each field key takes two bytes instead of one. For this
        /// length-delimited member the key is (16 &lt;&lt; 3) | 2 = 130, which exceeds 127 and so
        /// needs a second varint byte. Tags 1 to 15 cost one byte each.
        /// </summary>
        [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"player_move_inputinfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgRealPVPPlayerMoveInputInfo player_move_inputinfo
        {
            get { return _player_move_inputinfo; }
            set { _player_move_inputinfo = value; }
        }
        private CCMsgSyncFighterFlagPerSecond _sync_Fighter_flag_per_second = null;
        /// <summary>
        /// The Name string keeps the capital F exactly as the property does. It does not change the
        /// binary key, which is built from the tag number alone.
        /// </summary>
        [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"sync_Fighter_flag_per_second", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgSyncFighterFlagPerSecond sync_Fighter_flag_per_second
        {
            get { return _sync_Fighter_flag_per_second; }
            set { _sync_Fighter_flag_per_second = value; }
        }
        private CCMsgChangeSkill _sync_change_skill = null;
        [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"sync_change_skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgChangeSkill sync_change_skill
        {
            get { return _sync_change_skill; }
            set { _sync_change_skill = value; }
        }
        private CCMsgSyncScale _sync_scale = null;
        [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"sync_scale", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgSyncScale sync_scale
        {
            get { return _sync_scale; }
            set { _sync_scale = value; }
        }
        private CCMsgSyncSkillCD _sync_skill_cd = null;
        [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"sync_skill_cd", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgSyncSkillCD sync_skill_cd
        {
            get { return _sync_skill_cd; }
            set { _sync_skill_cd = value; }
        }
        private CCMsgRegionTrigger _region_trigger = null;
        [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"region_trigger", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgRegionTrigger region_trigger
        {
            get { return _region_trigger; }
            set { _region_trigger = value; }
        }
        private CCMsgChangeWJ _change_wujiang = null;
        [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"change_wujiang", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgChangeWJ change_wujiang
        {
            get { return _change_wujiang; }
            set { _change_wujiang = value; }
        }
        private CCMsgJustPlaySkill _just_play_skill = null;
        [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"just_play_skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgJustPlaySkill just_play_skill
        {
            get { return _just_play_skill; }
            set { _just_play_skill = value; }
        }
        private CCMsgChangeAction _sync_change_action = null;
        [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"sync_change_action", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgChangeAction sync_change_action
        {
            get { return _sync_change_action; }
            set { _sync_change_action = value; }
        }
        private CCMsgChangTeam _sync_change_team = null;
        [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"sync_change_team", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgChangTeam sync_change_team
        {
            get { return _sync_change_team; }
            set { _sync_change_team = value; }
        }
        private CCMsgPlayFollowUpSkillData _play_followup_skill = null;
        [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"play_followup_skill", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgPlayFollowUpSkillData play_followup_skill
        {
            get { return _play_followup_skill; }
            set { _play_followup_skill = value; }
        }
        private CCMsgMingJiangEnergyModify _mingjiang_energy_modify = null;
        [global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"mingjiang_energy_modify", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgMingJiangEnergyModify mingjiang_energy_modify
        {
            get { return _mingjiang_energy_modify; }
            set { _mingjiang_energy_modify = value; }
        }
        /// <summary>
        /// change_wujiang_new at tag 28 and change_wujiang at tag 22 have different types and are
        /// separate fields, so a reader that handles only one of them never sees data sent in the
        /// other.
        /// </summary>
        private MsgChangeWJNew _change_wujiang_new = null;
        [global::ProtoBuf.ProtoMember(28, IsRequired = false, Name=@"change_wujiang_new", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgChangeWJNew change_wujiang_new
        {
            get { return _change_wujiang_new; }
            set { _change_wujiang_new = value; }
        }
        private CCMsgLineRenderEffect _line_render_effect = null;
        [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"line_render_effect", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgLineRenderEffect line_render_effect
        {
            get { return _line_render_effect; }
            set { _line_render_effect = value; }
        }
        private CCMsgXuHuaColor _xu_hua_color = null;
        [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"xu_hua_color", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgXuHuaColor xu_hua_color
        {
            get { return _xu_hua_color; }
            set { _xu_hua_color = value; }
        }
        private CCMsgSkillSpeed _skill_speed = null;
        [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"skill_speed", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgSkillSpeed skill_speed
        {
            get { return _skill_speed; }
            set { _skill_speed = value; }
        }
        private CCMsgMoveParticleEffect _move_particle_effect = null;
        [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"move_particle_effect", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgMoveParticleEffect move_particle_effect
        {
            get { return _move_particle_effect; }
            set { _move_particle_effect = value; }
        }
        private CCMsgRunSpeedInc _run_speed_inc = null;
        [global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"run_speed_inc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgRunSpeedInc run_speed_inc
        {
            get { return _run_speed_inc; }
            set { _run_speed_inc = value; }
        }
        /// <summary>
        /// Tags 34 to 39 use message types declared further down in this file, so their field
        /// layouts and encodings can be checked there.
        /// </summary>
        private CCMsgAddChaoFengTarget _add_chao_feng_target = null;
        [global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"add_chao_feng_target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgAddChaoFengTarget add_chao_feng_target
        {
            get { return _add_chao_feng_target; }
            set { _add_chao_feng_target = value; }
        }
        private CCMsgCanNotBeTarget _can_not_be_target = null;
        [global::ProtoBuf.ProtoMember(35, IsRequired = false, Name=@"can_not_be_target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgCanNotBeTarget can_not_be_target
        {
            get { return _can_not_be_target; }
            set { _can_not_be_target = value; }
        }
        private MsgSyncCanBlinkOrCanChangeWJ _can_blink_or_can_change_wj = null;
        [global::ProtoBuf.ProtoMember(36, IsRequired = false, Name=@"can_blink_or_can_change_wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgSyncCanBlinkOrCanChangeWJ can_blink_or_can_change_wj
        {
            get { return _can_blink_or_can_change_wj; }
            set { _can_blink_or_can_change_wj = value; }
        }
        private MsgSyncKillInfo _kill_info = null;
        [global::ProtoBuf.ProtoMember(37, IsRequired = false, Name=@"kill_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgSyncKillInfo kill_info
        {
            get { return _kill_info; }
            set { _kill_info = value; }
        }
        private CCMsgSyncPos _pos = null;
        [global::ProtoBuf.ProtoMember(38, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgSyncPos pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        private MsgSyncChangeWJUseEnergy _change_wj_use_energy = null;
        [global::ProtoBuf.ProtoMember(39, IsRequired = false, Name=@"change_wj_use_energy", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgSyncChangeWJUseEnergy change_wj_use_energy
        {
            get { return _change_wj_use_energy; }
            set { _change_wj_use_energy = value; }
        }
        private CCMsgMaterialChange _material_change = null;
        /// <summary>
        /// Tag 40 is the highest in use. A new member needs a number never used before in this
        /// message; reusing a number that older peers map to another type makes them decode the
        /// bytes as the wrong message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(40, IsRequired = false, Name=@"material_change", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgMaterialChange material_change
        {
            get { return _material_change; }
            set { _material_change = value; }
        }
        /// <summary>
        /// Starts null. Extensible.GetExtensionObject allocates the backing extension only when
        /// createIfMissing is true; otherwise it returns whatever is stored, which may still be
        /// null.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IExtensible reference, which
        /// is how protobuf-net calls it. Passing the field by ref lets the helper store a newly
        /// created extension back into this instance.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carried by the container under tag 39. It pairs a nested message with three integers, all
    /// written with ZigZag encoding.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgSyncChangeWJUseEnergy")]
    public class MsgSyncChangeWJUseEnergy : global::ProtoBuf.IExtensible
    {
        private CCMsgFightWJ _target = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgFightWJ target
        {
            get { return _target; }
            set { _target = value; }
        }
        private int _up_use = default(int);
        /// <summary>
        /// ZigZag maps n to (n &lt;&lt; 1) ^ (n &gt;&gt; 31), so 0, -1, 1 and -2 become 0, 1, 2 and
        /// 3. A value of -1 then takes one byte, instead of the ten a plain varint spends on any
        /// negative int.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"up_use", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int up_use
        {
            get { return _up_use; }
            set { _up_use = value; }
        }
        private int _down_use = default(int);
        /// <summary>
        /// Zero is the DefaultValue, so a down_use of 0 is never written and cannot be told apart
        /// from a sender that did not set the field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"down_use", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int down_use
        {
            get { return _down_use; }
            set { _down_use = value; }
        }
        private int _guid = default(int);
        /// <summary>
        /// guid is ZigZag here but TwosComplement in CCMsgSyncPos, and the two encodings are not
        /// interchangeable: a ZigZag value of 5 is sent as 10, and a plain varint reader would
        /// decode it as 10.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carried by the container under tag 38. It mixes plain-varint integers, a nested message and
    /// a fixed-size float.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgSyncPos")]
    public class CCMsgSyncPos : global::ProtoBuf.IExtensible
    {
        private int _guid = default(int);
        /// <summary>
        /// TwosComplement is the plain varint: values 0 to 127 take one byte, but any negative guid
        /// is sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private CCMsgVector3 _curPos = null;
        /// <summary>
        /// A missing curPos stays null after deserializing, so code reading this message must check
        /// it before using the position.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"curPos", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgVector3 curPos
        {
            get { return _curPos; }
            set { _curPos = value; }
        }
        private float _yaw = default(float);
        /// <summary>
        /// FixedSize writes the float as four little-endian bytes whatever its value. A yaw of
        /// exactly 0 matches the DefaultValue and is omitted, so a received 0 may mean either 0 or
        /// unset.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float yaw
        {
            get { return _yaw; }
            set { _yaw = value; }
        }
        private int _fighterguid = default(int);
        /// <summary>
        /// Tag 4 is independent of tag 1, though both use the plain varint with the same
        /// one-to-ten-byte range of cost. Setting one does not fill the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"fighterguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fighterguid
        {
            get { return _fighterguid; }
            set { _fighterguid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carried by the container under tag 37. Both members are optional with null defaults, so
    /// either may arrive null and must be checked independently.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgSyncKillInfo")]
    public class MsgSyncKillInfo : global::ProtoBuf.IExtensible
    {
        private CCMsgFightWJ _src = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"src", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgFightWJ src
        {
            get { return _src; }
            set { _src = value; }
        }
        private CCMsgFightWJ _target = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgFightWJ target
        {
            get { return _target; }
            set { _target = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carried by the container under tag 36. It holds one nested message and two independent
    /// flags.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgSyncCanBlinkOrCanChangeWJ")]
    public class MsgSyncCanBlinkOrCanChangeWJ : global::ProtoBuf.IExtensible
    {
        private CCMsgFightWJ _target = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgFightWJ target
        {
            get { return _target; }
            set { _target = value; }
        }
        private bool _can_blink = default(bool);
        /// <summary>
        /// A bool is written as a one-byte varint only when it is true. False equals the
        /// DefaultValue and is skipped, so after deserializing, an absent field and an explicit
        /// false both read as false.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"can_blink", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool can_blink
        {
            get { return _can_blink; }
            set { _can_blink = value; }
        }
        private bool _can_change_wj = default(bool);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"can_change_wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool can_change_wj
        {
            get { return _can_change_wj; }
            set { _can_change_wj = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carried by the container under tag 34. Property order here matches tag order, but
    /// protobuf-net matches fields by number, so reordering the properties would not change how
    /// existing data reads.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgAddChaoFengTarget")]
    public class CCMsgAddChaoFengTarget : global::ProtoBuf.IExtensible
    {
        private bool _is_enter = default(bool);
        /// <summary>
        /// As with the other bools, only true reaches the wire, so a message with is_enter false
        /// and both nested members null serializes to nothing.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_enter", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_enter
        {
            get { return _is_enter; }
            set { _is_enter = value; }
        }
        private CCMsgFightWJ _target = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgFightWJ target
        {
            get { return _target; }
            set { _target = value; }
        }
        private CCMsgFightWJ _source = null;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgFightWJ source
        {
            get { return _source; }
            set { _source = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carried by the container under tag 25.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgChangTeam")]
    public class CCMsgChangTeam : global::ProtoBuf.IExtensible
    {
        private CCMsgFightWJ _source = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgFightWJ source
        {
            get { return _source; }
            set { _source = value; }
        }
        private CCMsgFightWJ _target = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgFightWJ target
        {
            get { return _target; }
            set { _target = value; }
        }
        private int _teamChange = default(int);
        /// <summary>
        /// Unlike the ZigZag integers elsewhere in this file, teamChange uses the plain varint, so
        /// a negative value costs ten bytes. Switching its format would make existing peers misread
        /// every non-zero value, since ZigZag turns every n other than 0 into a different number.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"teamChange", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int teamChange
        {
            get { return _teamChange; }
            set { _teamChange = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carried by the container under tag 23. Two nested messages, a 64-bit integer, a flag and a
    /// nested four-component message, each optional.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgJustPlaySkill")]
    public class CCMsgJustPlaySkill : global::ProtoBuf.IExtensible
    {
        private CCMsgFightWJ _src = null;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"src", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgFightWJ src
        {
            get { return _src; }
            set { _src = value; }
        }
        private CCMsgFightWJ _target = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgFightWJ target
        {
            get { return _target; }
            set { _target = value; }
        }
        private long _skill_id = default(long);
        /// <summary>
        /// On a long, ZigZag uses the 64-bit form (n &lt;&lt; 1) ^ (n &gt;&gt; 63). A skill_id of
        /// 300 goes out as 600, which needs ten bits and so a two-byte varint.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long skill_id
        {
            get { return _skill_id; }
            set { _skill_id = value; }
        }
        private bool _follow_up_damage = default(bool);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"follow_up_damage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool follow_up_damage
        {
            get { return _follow_up_damage; }
            set { _follow_up_damage = value; }
        }
        private CCMsgVector4 _skill_hit_Quaternion = null;
        /// <summary>
        /// As a reference member with a null default, it adds nothing to the message when unset, so
        /// the other four fields can be sent without it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"skill_hit_Quaternion", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CCMsgVector4 skill_hit_Quaternion
        {
            get { return _skill_hit_Quaternion; }
            set { _skill_hit_Quaternion = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The only message in this file that is not a member type of the container, and the only one
    /// with a required field.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgClientPause")]
    public class CCMsgClientPause : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// There is no initializer and no DefaultValue attribute, so the field starts false.
        /// Because the member is required, protobuf-net writes it even when it is false, and the
        /// message is never empty on the wire.
        /// </summary>
        private bool _is_pause;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"is_pause", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool is_pause
        {
            get { return _is_pause; }
            set { _is_pause = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
