/*
 * Defines protobuf-net message contracts for combat data: MsgSkill and MsgFightAttr are nested
 * inside MsgFighter, which carries two stat blocks and two skill lists. MsgReqKuaFuAct wraps an
 * eActType with an optional MsgPlayerBase, and MsgGuidAndTeam pairs two unsigned ids. Every class
 * is a plain data holder whose properties only store fields; all encoding and decoding comes from
 * protobuf-net reading the attributes. Each class also keeps its own extension object, so fields
 * with tags the class does not declare survive a read followed by a rewrite. No method here calls
 * another, and the only state is per-instance fields.
 */
using System;
using System.Collections.Generic;

namespace NetProto
{
    /// <summary>
    /// Wire record for one skill, made of four optional integers with default 0. protobuf-net
    /// leaves a zero-valued field off the wire, so a reader cannot tell an explicit 0 from an
    /// absent one. TwosComplement means plain varints: small non-negative values take one byte, but
    /// a negative value such as -1 takes ten.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgSkill")]
    public class MsgSkill : global::ProtoBuf.IExtensible
    {
        private int _id;
        private int _level;
        private int _type;
        private int _parent_skill_type;
        /// <summary>
        /// Store for fields whose tags this class does not declare. protobuf-net fills it on read
        /// and writes it back on write, so a message passing through keeps data from a wider
        /// schema. It stays null until something asks for it with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        public MsgSkill() { }

        /// <summary>
        /// The tag number, not the property name or its position in the source, identifies the
        /// field on the wire. Changing 1 to another number breaks exchange with peers built from
        /// the old contract; renaming the C# property does not.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int id
        {
            get { return _id; }
            set { _id = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// This is a plain stored int; nothing in this class links it to another MsgSkill or checks
        /// that the referenced type exists.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"parent_skill_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int parent_skill_type
        {
            get { return _parent_skill_type; }
            set { _parent_skill_type = value; }
        }

        /// <summary>
        /// Explicit interface implementation, so it is reachable only through an IExtensible
        /// reference. Extensible.GetExtensionObject creates the store through the ref parameter
        /// when createIfMissing is true; otherwise it returns null if nothing has been stored yet.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Combat stat block made only of 32-bit floats. FixedSize encodes each as four raw bytes
    /// whatever its magnitude, so 0.15 and 12000.5 cost the same. With default 0 and IsRequired
    /// false, a zero stat is left out entirely, which keeps mostly empty blocks small.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgFightAttr")]
    public class MsgFightAttr : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Backing fields follow tag order 1 to 44. Each property below reads and writes one of
        /// them with no checks, so negative values, NaN or very large values pass through unchanged
        /// in both directions.
        /// </summary>
        private float _atk_power;
        private float _magic_power;
        private float _defense;
        private float _magic_defense;
        private float _hp;
        private float _hp_restore_ratio;
        private float _crit_ratio;
        private float _crit_damage;
        private float _crit_cure;
        private float _dodge_ratio;
        private float _defense_penetrate;
        private float _defense_penetrate_inc_ratio;
        private float _magic_penetrate;
        private float _magic_penetrate_inc_ratio;
        private float _hp_restore_value;
        private float _move_speed;
        private float _move_speed_inc_ratio;
        private float _attack_inc_ratio;
        private float _magic_inc_ratio;
        private float _defense_inc_ratio;
        private float _magic_def_inc_ratio;
        private float _hp_inc_ratio;
        private float _attack_inc;
        private float _cd_dec;
        private float _de_crit_ratio;
        private float _crit_damage_dec_ratio;
        private float _phy_damage_inc_ratio;
        private float _phy_damage_dec_ratio;
        private float _magic_damage_inc_ratio;
        private float _magic_damage_dec_ratio;
        private float _cure_inc_ratio;
        private float _be_cure_inc_ratio;

        private float _parry_ratio;
        private float _parry_value;
        private float _hit_ratio;
        private float _hp_absorb;
        private float _damage_inc;
        private float _be_damage_dec;
        private float _rebound_damage;
        private float _be_damage_dec_by_front;
        private float _be_damage_dec_by_back;
        private float _skill_a_cd_speed;                //角色技能a的CD缩减
        private float _skill_b_cd_speed;                //角色技能b的CD缩减
        private float _skill_ming_jiang_cd_speed;       //角色明将技能CD缩减

        private global::ProtoBuf.IExtension extensionObject;
        public MsgFightAttr() { }

        /// <summary>
        /// Tags 1 to 15 get a one-byte key: (1 &lt;&lt; 3) | 5 = 13, where 5 is the fixed 32-bit
        /// wire type. A non-zero atk_power therefore costs 1 + 4 = 5 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"atk_power", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float atk_power
        {
            get { return _atk_power; }
            set { _atk_power = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"magic_power", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float magic_power
        {
            get { return _magic_power; }
            set { _magic_power = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"defense", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float defense
        {
            get { return _defense; }
            set { _defense = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"magic_defense", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float magic_defense
        {
            get { return _magic_defense; }
            set { _magic_defense = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"hp", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float hp
        {
            get { return _hp; }
            set { _hp = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"hp_restore_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float hp_restore_ratio
        {
            get { return _hp_restore_ratio; }
            set { _hp_restore_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"crit_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float crit_ratio
        {
            get { return _crit_ratio; }
            set { _crit_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"crit_damage", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float crit_damage
        {
            get { return _crit_damage; }
            set { _crit_damage = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"crit_cure", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float crit_cure
        {
            get { return _crit_cure; }
            set { _crit_cure = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"dodge_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float dodge_ratio
        {
            get { return _dodge_ratio; }
            set { _dodge_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"defense_penetrate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float defense_penetrate
        {
            get { return _defense_penetrate; }
            set { _defense_penetrate = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"defense_penetrate_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float defense_penetrate_inc_ratio
        {
            get { return _defense_penetrate_inc_ratio; }
            set { _defense_penetrate_inc_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"magic_penetrate", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float magic_penetrate
        {
            get { return _magic_penetrate; }
            set { _magic_penetrate = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = @"magic_penetrate_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float magic_penetrate_inc_ratio
        {
            get { return _magic_penetrate_inc_ratio; }
            set { _magic_penetrate_inc_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name = @"hp_restore_value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float hp_restore_value
        {
            get { return _hp_restore_value; }
            set { _hp_restore_value = value; }
        }

        /// <summary>
        /// From tag 16 on, the key needs two bytes: (16 &lt;&lt; 3) | 5 = 133, which is above 127,
        /// so it spills into a second varint byte. A non-zero move_speed therefore costs 6 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name = @"move_speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float move_speed
        {
            get { return _move_speed; }
            set { _move_speed = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name = @"move_speed_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float move_speed_inc_ratio
        {
            get { return _move_speed_inc_ratio; }
            set { _move_speed_inc_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false, Name = @"attack_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float attack_inc_ratio
        {
            get { return _attack_inc_ratio; }
            set { _attack_inc_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, Name = @"magic_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float magic_inc_ratio
        {
            get { return _magic_inc_ratio; }
            set { _magic_inc_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name = @"defense_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float defense_inc_ratio
        {
            get { return _defense_inc_ratio; }
            set { _defense_inc_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name = @"magic_def_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float magic_def_inc_ratio
        {
            get { return _magic_def_inc_ratio; }
            set { _magic_def_inc_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = false, Name = @"hp_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float hp_inc_ratio
        {
            get { return _hp_inc_ratio; }
            set { _hp_inc_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name = @"attack_inc", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float attack_inc
        {
            get { return _attack_inc; }
            set { _attack_inc = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = false, Name = @"cd_dec", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float cd_dec
        {
            get { return _cd_dec; }
            set { _cd_dec = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(25, IsRequired = false, Name = @"de_crit_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float de_crit_ratio
        {
            get { return _de_crit_ratio; }
            set { _de_crit_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(26, IsRequired = false, Name = @"crit_damage_dec_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float crit_damage_dec_ratio
        {
            get { return _crit_damage_dec_ratio; }
            set { _crit_damage_dec_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(27, IsRequired = false, Name = @"phy_damage_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float phy_damage_inc_ratio
        {
            get { return _phy_damage_inc_ratio; }
            set { _phy_damage_inc_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(28, IsRequired = false, Name = @"phy_damage_dec_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float phy_damage_dec_ratio
        {
            get { return _phy_damage_dec_ratio; }
            set { _phy_damage_dec_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(29, IsRequired = false, Name = @"magic_damage_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float magic_damage_inc_ratio
        {
            get { return _magic_damage_inc_ratio; }
            set { _magic_damage_inc_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(30, IsRequired = false, Name = @"magic_damage_dec_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float magic_damage_dec_ratio
        {
            get { return _magic_damage_dec_ratio; }
            set { _magic_damage_dec_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(31, IsRequired = false, Name = @"cure_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float cure_inc_ratio
        {
            get { return _cure_inc_ratio; }
            set { _cure_inc_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(32, IsRequired = false, Name = @"be_cure_inc_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float be_cure_inc_ratio
        {
            get { return _be_cure_inc_ratio; }
            set { _be_cure_inc_ratio = value; }
        }

        /// <summary>
        /// Numbering continues at 33 after be_cure_inc_ratio, and the fields run without reuse up
        /// to 44. A new stat must take a number no peer already assigns, or old readers will decode
        /// it into the wrong property.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(33, IsRequired = false, Name = @"parry_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float parry_ratio
        {
            get { return _parry_ratio; }
            set { _parry_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(34, IsRequired = false, Name = @"parry_value", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float parry_value
        {
            get { return _parry_value; }
            set { _parry_value = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(35, IsRequired = false, Name = @"hit_ratio", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float hit_ratio
        {
            get { return _hit_ratio; }
            set { _hit_ratio = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(36, IsRequired = false, Name = @"hp_absorb", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float hp_absorb
        {
            get { return _hp_absorb; }
            set { _hp_absorb = value; }
        }

        [global::ProtoBuf.ProtoMemberAttribute(37, IsRequired = false, Name = @"damage_inc", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float damage_inc
        {
            get { return _damage_inc; }
            set { _damage_inc = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(38, IsRequired = false, Name = @"be_damage_dec", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float be_damage_dec
        {
            get { return _be_damage_dec; }
            set { _be_damage_dec = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(39, IsRequired = false, Name = @"rebound_damage", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float rebound_damage
        {
            get { return _rebound_damage; }
            set { _rebound_damage = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(40, IsRequired = false, Name = @"be_damage_dec_by_front", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float be_damage_dec_by_front
        {
            get { return _be_damage_dec_by_front; }
            set { _be_damage_dec_by_front = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(41, IsRequired = false, Name = @"be_damage_dec_by_back", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float be_damage_dec_by_back
        {
            get { return _be_damage_dec_by_back; }
            set { _be_damage_dec_by_back = value; }
        }
        //角色技能a的CD缩减
        [global::ProtoBuf.ProtoMemberAttribute(42, IsRequired = false, Name = @"skill_a_cd_speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float skill_a_cd_speed
        {
            get { return _skill_a_cd_speed; }
            set { _skill_a_cd_speed = value; }
        }
        //角色技能b的CD缩减
        [global::ProtoBuf.ProtoMemberAttribute(43, IsRequired = false, Name = @"skill_b_cd_speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float skill_b_cd_speed
        {
            get { return _skill_b_cd_speed; }
            set { _skill_b_cd_speed = value; }
        }
        //角色明将技能CD缩减
        [global::ProtoBuf.ProtoMemberAttribute(44, IsRequired = false, Name = @"skill_ming_jiang_cd_speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
        [global::System.ComponentModel.DefaultValue(default(float))]
        public float skill_ming_jiang_cd_speed
        {
            get { return _skill_ming_jiang_cd_speed; }
            set { _skill_ming_jiang_cd_speed = value; }
        }

        /// <summary>
        /// Same lazy unknown-field store as in MsgSkill but kept per instance. The fight_attr and
        /// add_fight_attr blocks of one MsgFighter each carry their own.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }


    /// <summary>
    /// One combatant on the wire: identity, team, integer traits, two optional stat blocks and two
    /// MsgSkill lists. pl_guid, team_id and job are IsRequired, so they are written even when 0.
    /// Every other scalar is dropped when it equals its default.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgFighter")]
    public class MsgFighter : global::ProtoBuf.IExtensible
    {
        private uint _pl_guid;
        private uint _fighter_guid;
        private int _wj_star;
        private int _team_id;
        private int _union_guid;
        private int _job;
        private int _base_move_speed;
        private int _wjindex;
        /// <summary>
        /// Starts as the empty string to match DefaultValue(""). A fighter read from a message
        /// without a name field still has a non-null name, and an empty name is not written.
        /// </summary>
        private string _name = "";

        /// <summary>
        /// Both stat blocks start null, and a null block is omitted on write. After a read, each
        /// stays null unless its tag (12 or 17) was present, so reading a stat through it without a
        /// null check can throw.
        /// </summary>
        private MsgFightAttr _fight_attr = null;
        private MsgFightAttr _add_fight_attr;

        /// <summary>
        /// Readonly and created up front, so the lists are never null. protobuf-net fills them
        /// through the getter by adding elements rather than by assigning a new list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgSkill> _skills = new global::System.Collections.Generic.List<MsgSkill>();
        private readonly global::System.Collections.Generic.List<MsgSkill> _passive_skill_list = new global::System.Collections.Generic.List<MsgSkill>();

        private int _attack_range;
        private uint _dead_skill_id;
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// The parameterless constructor lets protobuf-net create the instance before reading. The
        /// field initializers above (empty name, empty lists) are therefore already in place when
        /// fields arrive.
        /// </summary>
        public MsgFighter() { }
        /// <summary>
        /// Required, so it is written even at 0. A uint with TwosComplement is an unsigned varint:
        /// values up to 127 take one byte, and values up to 4294967295 take at most five.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"pl_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint pl_guid
        {
            get { return _pl_guid; }
            set { _pl_guid = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"fighter_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint fighter_guid
        {
            get { return _fighter_guid; }
            set { _fighter_guid = value; }
        }
        /// <summary>
        /// ZigZag maps signed values to unsigned before the varint (0-&gt;0, -1-&gt;1, 1-&gt;2,
        /// -2-&gt;3). A negative wj_star such as -1 therefore takes one byte instead of the ten
        /// that TwosComplement would use. Both peers must use the same format for this tag, or they
        /// decode different numbers from the same bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"wj_star", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wj_star
        {
            get { return _wj_star; }
            set { _wj_star = value; }
        }
        /// <summary>
        /// team_id here is a required signed int, while MsgGuidAndTeam carries a team_id as uint.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name = @"team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int team_id
        {
            get { return _team_id; }
            set { _team_id = value; }
        }
        /// <summary>
        /// Declared between tags 4 and 5, but the wire identity is the number 7 and not its place
        /// in the source. ZigZag keeps negative ids short, as with wj_star.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"union_guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int union_guid
        {
            get { return _union_guid; }
            set { _union_guid = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, Name = @"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int job
        {
            get { return _job; }
            set { _job = value; }
        }
        /// <summary>
        /// An integer with ZigZag encoding, unlike the float move_speed inside MsgFightAttr; the
        /// two values are stored independently.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"base_move_speed", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int base_move_speed
        {
            get { return _base_move_speed; }
            set { _base_move_speed = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"wjindex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int wjindex
        {
            get { return _wjindex; }
            set { _wjindex = value; }
        }
        /// <summary>
        /// Strings go as length-prefixed UTF-8. An empty name equals the default and is skipped.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string name
        {
            get { return _name; }
            set { _name = value; }
        }
        /// <summary>
        /// Nested message under tag 12, written length-prefixed, and its inner fields follow
        /// MsgFightAttr's own rules. A non-null block whose stats are all 0 still appears as a
        /// two-byte entry: the key plus a zero length.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"fight_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgFightAttr fight_attr
        {
            get { return _fight_attr; }
            set { _fight_attr = value; }
        }
        /// <summary>
        /// A second, separate MsgFightAttr under tag 17, which needs a two-byte key. Nothing in
        /// this class combines it with fight_attr.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name = @"add_fight_attr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgFightAttr add_fight_attr
        {
            get { return _add_fight_attr; }
            set { _add_fight_attr = value; }
        }

        /// <summary>
        /// Repeated field with no default and no IsRequired: each MsgSkill is written as its own
        /// tag-13 entry, and an empty list writes nothing. Deserializing into an instance that
        /// already holds skills appends to the list rather than clearing it.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(13, Name = @"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgSkill> skills
        {
            get { return _skills; }
        }

        /// <summary>
        /// Kept apart from skills under tag 14. The same MsgSkill type can appear in either list,
        /// and only the tag says which list an entry belongs to.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(14, Name = @"passive_skill_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<MsgSkill> passive_skill_list
        {
            get { return _passive_skill_list; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name = @"attack_range", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int attack_range
        {
            get { return _attack_range; }
            set { _attack_range = value; }
        }
        /// <summary>
        /// A uint whose default is 0, so 0 is not sent. A reader sees 0 both when the id was 0 and
        /// when it was absent.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name = @"dead_skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint dead_skill_id
        {
            get { return _dead_skill_id; }
            set { _dead_skill_id = value; }
        }

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Request wrapper holding a required eActType and an optional MsgPlayerBase. act_type is
    /// always written, even when it holds the enum's zero value, and it travels as its underlying
    /// integer in a varint.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgReqKuaFuAct")]
    public class MsgReqKuaFuAct : global::ProtoBuf.IExtensible
    {
        private eActType _act_type;
        private MsgPlayerBase _player_base;
        private global::ProtoBuf.IExtension extensionObject;
        public MsgReqKuaFuAct() { }

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"act_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public eActType act_type
        {
            get { return _act_type; }
            set { _act_type = value; }
        }
        /// <summary>
        /// A null player_base omits tag 2. After a read it stays null unless the sender included
        /// it.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"player_base", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public MsgPlayerBase player_base
        {
            get { return _player_base; }
            set { _player_base = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Pairs a guid with a team id, both required unsigned varints, so every instance writes both
    /// fields even when they are 0. Each field takes at least 2 bytes, the key (1 &lt;&lt; 3) | 0 =
    /// 8 plus a one-byte value, so two zeros encode as 4 bytes.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContractAttribute(Name = @"MsgGuidAndTeam")]
    public class MsgGuidAndTeam : global::ProtoBuf.IExtensible
    {
        private uint _guid;
        private uint _team_id;

        private global::ProtoBuf.IExtension extensionObject;
        public MsgGuidAndTeam() { }

        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name = @"team_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public uint team_id
        {
            get { return _team_id; }
            set { _team_id = value; }
        }
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

}
