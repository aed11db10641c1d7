/*
 * Declares protobuf-net wire contracts for fighter, skill, buff, speed, trigger, target and
 * monster data, each a class whose tagged, optional properties protobuf-net reads and writes with
 * no logic of its own. The contracts nest. CCMsgFighterStateInfo holds CCMsgRunSpeed,
 * CCMsgRunSpeedInc, a list of its own SkillState entries and a list of CCMsgBuffEffect, and each
 * buff in turn holds a list of CCMsgChangeAction. CCMsgChangeState holds a CCMsgSkillInfo, and the
 * monster messages hold lists of MsgMonsterInfo or AreaMonsters. Unit_StateType and E_WJ_TYPE
 * close the file with state numbers and a one-member enum.
 */
namespace NetProto
{
	/// <summary>
	/// Three optional fields, two ints and a long under tags 1 to 3. None of them is written while
	/// it is zero.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgSkillInfo")]
	public class CCMsgSkillInfo : global::ProtoBuf.IExtensible
	{
		private int _skill_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int skill_id
		{
			get { return _skill_id; }
			set { _skill_id = value; }
		}
		private int _skill_guid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skill_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int skill_guid
		{
			get { return _skill_guid; }
			set { _skill_guid = value; }
		}
		/// <summary>
		/// server_time is a long varint, and the contract fixes no unit for it. A value of 0 is not
		/// sent, so a reader cannot tell 0 from absent.
		/// </summary>
		private long _server_time;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"server_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long server_time
		{
			get { return _server_time; }
			set { _server_time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The largest contract here, with thirteen tags. Ints and a string sit under tags 1 to 6, four
	/// nested messages defaulting to null sit under 7, 8, 10 and 11 with a float at 9, and two
	/// repeated lists that are never null sit under 12 and 13. Tag numbers are what the peer
	/// matches, so reordering these properties is harmless, but renumbering any ProtoMember changes
	/// the wire format.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgFighterStateInfo")]
	public class CCMsgFighterStateInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// One entry of skills; the code reaches it only through the list, so the name is this client's.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SkillState")]
		public class SkillState : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// SkillState numbers its own tags from 1. Nested contracts have separate tag spaces,
			/// so these do not clash with the outer fighter_guid at tag 1.
			/// </summary>
			private int _skillid;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"skillid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int skillid
			{
				get { return _skillid; }
				set { _skillid = value; }
			}
			private int _skilltype;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"skilltype", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int skilltype
			{
				get { return _skilltype; }
				set { _skilltype = value; }
			}
			/// <summary>
			/// A fixed four-byte float under key (3 &lt;&lt; 3) | 5 = 0x1D, skipped when 0.
			/// </summary>
			private float _cd;
			[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cd", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
			[global::System.ComponentModel.DefaultValue(default(float))]
			public float cd
			{
				get { return _cd; }
				set { _cd = value; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		/// <summary>
		/// The outer class's own members start here, again at tag 1; declaring the nested
		/// SkillState type takes no tag.
		/// </summary>
		private int _fighter_guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fighter_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fighter_guid
		{
			get { return _fighter_guid; }
			set { _fighter_guid = value; }
		}
		private int _player_guid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_guid
		{
			get { return _player_guid; }
			set { _player_guid = value; }
		}
		private int _job;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int job
		{
			get { return _job; }
			set { _job = value; }
		}
		private int _wj_index;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"wj_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int wj_index
		{
			get { return _wj_index; }
			set { _wj_index = value; }
		}
		/// <summary>
		/// origname defaults to the empty string and is left off the wire while empty.
		/// </summary>
		private string _origname = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"origname", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string origname
		{
			get { return _origname; }
			set { _origname = value; }
		}
		/// <summary>
		/// curHp is an int varint, so a negative value is accepted but costs ten bytes. 0 is not
		/// sent, and a reader that finds no tag 6 keeps 0.
		/// </summary>
		private int _curHp;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"curHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int curHp
		{
			get { return _curHp; }
			set { _curHp = value; }
		}
		/// <summary>
		/// pos and initpos are both CCMsgVector3, under tags 7 and 8. Each stays null until it is
		/// set or received, and only the tag tells the two apart on the wire.
		/// </summary>
		private CCMsgVector3 _pos = null;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgVector3 pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		private CCMsgVector3 _initpos = null;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"initpos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgVector3 initpos
		{
			get { return _initpos; }
			set { _initpos = value; }
		}
		/// <summary>
		/// yaw is a four-byte float here, while CCMsgRealPVPEntityPhyInfo carries its yaw as an int
		/// varint. A value cannot pass between the two messages without a conversion.
		/// </summary>
		private float _yaw;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float yaw
		{
			get { return _yaw; }
			set { _yaw = value; }
		}
		/// <summary>
		/// speed and speedinc are separate nested messages, each with its own msg_guid and wj
		/// members, and either may be null on a received message.
		/// </summary>
		private CCMsgRunSpeed _speed = null;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"speed", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgRunSpeed speed
		{
			get { return _speed; }
			set { _speed = value; }
		}
		private CCMsgRunSpeedInc _speedinc = null;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"speedinc", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgRunSpeedInc speedinc
		{
			get { return _speedinc; }
			set { _speedinc = value; }
		}
		/// <summary>
		/// Each SkillState is written as its own length-delimited record under key (12 &lt;&lt; 3)
		/// | 2 = 98, or 0x62. The list is read-only and filled by adding decoded entries, so it is
		/// empty, never null, when none arrive.
		/// </summary>
		private readonly global::System.Collections.Generic.List<SkillState> _skills = new global::System.Collections.Generic.List<SkillState>();
		[global::ProtoBuf.ProtoMember(12, Name=@"skills", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<SkillState> skills
		{
			get { return _skills; }
		}
		/// <summary>
		/// bufeffect nests two lists deep, because each CCMsgBuffEffect carries its own action
		/// list. Each element arrives under key (13 &lt;&lt; 3) | 2 = 0x6A, in list order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CCMsgBuffEffect> _bufeffect = new global::System.Collections.Generic.List<CCMsgBuffEffect>();
		[global::ProtoBuf.ProtoMember(13, Name=@"bufeffect", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CCMsgBuffEffect> bufeffect
		{
			get { return _bufeffect; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Nine optional fields under tags 1 to 9, four of them bools that are sent only when true,
	/// followed by a repeated action list under tag 10.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgBuffEffect")]
	public class CCMsgBuffEffect : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// guid is a ulong varint. Values up to 127 take one byte, and values at or above 2^63 take
		/// ten.
		/// </summary>
		private ulong _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private CCMsgFightWJ _wj = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj
		{
			get { return _wj; }
			set { _wj = value; }
		}
		private int _effect_id;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"effect_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int effect_id
		{
			get { return _effect_id; }
			set { _effect_id = value; }
		}
		private int _buff_id;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"buff_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int buff_id
		{
			get { return _buff_id; }
			set { _buff_id = value; }
		}
		/// <summary>
		/// is_remove, like the other bools in this class, is written only when true. A receiver
		/// reading false therefore cannot tell whether the sender cleared it or never set it.
		/// </summary>
		private bool _is_remove;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"is_remove", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_remove
		{
			get { return _is_remove; }
			set { _is_remove = value; }
		}
		/// <summary>
		/// prefb_name is omitted while empty, and a reader receives the empty string rather than
		/// null because the field initializer supplies it.
		/// </summary>
		private string _prefb_name = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"prefb_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string prefb_name
		{
			get { return _prefb_name; }
			set { _prefb_name = value; }
		}
		private bool _ti_huan;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ti_huan", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool ti_huan
		{
			get { return _ti_huan; }
			set { _ti_huan = value; }
		}
		private bool _on_foot;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"on_foot", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool on_foot
		{
			get { return _on_foot; }
			set { _on_foot = value; }
		}
		private bool _ignore_time_control;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"ignore_time_control", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool ignore_time_control
		{
			get { return _ignore_time_control; }
			set { _ignore_time_control = value; }
		}
		/// <summary>
		/// Each CCMsgChangeAction is appended in arrival order. The list object belongs to this
		/// buff and is never replaced, so code holding a reference to it sees later additions.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CCMsgChangeAction> _action = new global::System.Collections.Generic.List<CCMsgChangeAction>();
		[global::ProtoBuf.ProtoMember(10, Name=@"action", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CCMsgChangeAction> action
		{
			get { return _action; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Combines a nested message, a bool and three uints under tags 1 to 5. With every field at its
	/// default, the message serializes to zero bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgChangeAction")]
	public class CCMsgChangeAction : global::ProtoBuf.IExtensible
	{
		private CCMsgFightWJ _wj = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj
		{
			get { return _wj; }
			set { _wj = value; }
		}
		private bool _is_revert;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_revert", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_revert
		{
			get { return _is_revert; }
			set { _is_revert = value; }
		}
		/// <summary>
		/// The three uints are plain varints under TwosComplement. 0 is not written, and
		/// uint.MaxValue, 4294967295, takes five bytes after the key.
		/// </summary>
		private uint _new_action_normal;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"new_action_normal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint new_action_normal
		{
			get { return _new_action_normal; }
			set { _new_action_normal = value; }
		}
		private uint _new_action_idle;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"new_action_idle", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint new_action_idle
		{
			get { return _new_action_idle; }
			set { _new_action_idle = value; }
		}
		private uint _new_action_run;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"new_action_run", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint new_action_run
		{
			get { return _new_action_run; }
			set { _new_action_run = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Six optional fields under tags 1 to 6. Two of them are CCMsgFightWJ messages and one is a
	/// nested CCMsgSkillInfo, all null until set.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgChangeState")]
	public class CCMsgChangeState : global::ProtoBuf.IExtensible
	{
		private int _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private CCMsgFightWJ _wj = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj
		{
			get { return _wj; }
			set { _wj = value; }
		}
		/// <summary>
		/// attacker has the same type as wj at tag 2, so only the tag number, 3 here, keeps them
		/// apart on the wire.
		/// </summary>
		private CCMsgFightWJ _attacker = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"attacker", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ attacker
		{
			get { return _attacker; }
			set { _attacker = value; }
		}
		private int _state_type;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"state_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int state_type
		{
			get { return _state_type; }
			set { _state_type = value; }
		}
		private CCMsgSkillInfo _skill_info = null;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"skill_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgSkillInfo skill_info
		{
			get { return _skill_info; }
			set { _skill_info = value; }
		}
		/// <summary>
		/// The default here is E_SAT_Born, not a NONE member. A change carrying E_SAT_Born is never
		/// written, and a reader sees E_SAT_Born whenever tag 6 is absent. For that to hold, the
		/// field initializer and DefaultValue must keep naming the same member.
		/// </summary>
		private E_SKILL_ACTION_TYPE _skill_action_type = E_SKILL_ACTION_TYPE.E_SAT_Born;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"skill_action_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(E_SKILL_ACTION_TYPE.E_SAT_Born)]
		public E_SKILL_ACTION_TYPE skill_action_type
		{
			get { return _skill_action_type; }
			set { _skill_action_type = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A ulong, a nested message and a float under tags 1 to 3, each skipped while it holds its
	/// default.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgRunSpeed")]
	public class CCMsgRunSpeed : global::ProtoBuf.IExtensible
	{
		private ulong _msg_guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"msg_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong msg_guid
		{
			get { return _msg_guid; }
			set { _msg_guid = value; }
		}
		private CCMsgFightWJ _wj = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj
		{
			get { return _wj; }
			set { _wj = value; }
		}
		/// <summary>
		/// run_speed takes four fixed bytes under key 0x1D when nonzero, and nothing when 0.
		/// </summary>
		private float _run_speed;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"run_speed", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float run_speed
		{
			get { return _run_speed; }
			set { _run_speed = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Uses the same three wire types at the same tags as CCMsgRunSpeed: a ulong varint at 1, a
	/// message at 2 and a fixed float at 3. The bytes of one therefore decode without error as the
	/// other, and only the type the receiver picks decides which property the float lands in.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgRunSpeedInc")]
	public class CCMsgRunSpeedInc : global::ProtoBuf.IExtensible
	{
		private ulong _msg_guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"msg_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong msg_guid
		{
			get { return _msg_guid; }
			set { _msg_guid = value; }
		}
		private CCMsgFightWJ _wj = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj
		{
			get { return _wj; }
			set { _wj = value; }
		}
		private float _run_speed_inc;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"run_speed_inc", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float run_speed_inc
		{
			get { return _run_speed_inc; }
			set { _run_speed_inc = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A ulong and an int under tags 1 and 2. Both default to 0 and are skipped when 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgRegionTrigger")]
	public class CCMsgRegionTrigger : global::ProtoBuf.IExtensible
	{
		private ulong _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private int _trigger_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"trigger_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int trigger_id
		{
			get { return _trigger_id; }
			set { _trigger_id = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Uses integers where CCMsgFighterStateInfo uses floats: pos is a MsgVector3UseInt and yaw an
	/// int. Two bools and an int time follow under tags 5 to 7.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgRealPVPEntityPhyInfo")]
	public class CCMsgRealPVPEntityPhyInfo : global::ProtoBuf.IExtensible
	{
		private CCMsgFightWJ _wj = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj
		{
			get { return _wj; }
			set { _wj = value; }
		}
		private int _summonID;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"summonID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int summonID
		{
			get { return _summonID; }
			set { _summonID = value; }
		}
		/// <summary>
		/// pos is a nested MsgVector3UseInt that defaults to null, and a received message without
		/// tag 3 leaves it null.
		/// </summary>
		private MsgVector3UseInt _pos = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgVector3UseInt pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		/// <summary>
		/// An int varint. Because TwosComplement is not zigzag, each negative yaw is sign-extended
		/// and costs ten bytes.
		/// </summary>
		private int _yaw;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int yaw
		{
			get { return _yaw; }
			set { _yaw = value; }
		}
		private bool _stop;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"stop", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool stop
		{
			get { return _stop; }
			set { _stop = value; }
		}
		/// <summary>
		/// Sent only when true, as key 0x30 followed by 0x01.
		/// </summary>
		private bool _SyncImmdiately;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"SyncImmdiately", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool SyncImmdiately
		{
			get { return _SyncImmdiately; }
			set { _SyncImmdiately = value; }
		}
		/// <summary>
		/// time is an int varint, and the contract sets no unit for it. 0 is not sent.
		/// </summary>
		private int _time;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Holds an int guid and two CCMsgFightWJ messages under tags 2 and 3 that differ only by tag.
	/// Either may be null on receipt.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgSetTarget")]
	public class MsgSetTarget : global::ProtoBuf.IExtensible
	{
		private int _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private CCMsgFightWJ _src = null;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"src", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ src
		{
			get { return _src; }
			set { _src = value; }
		}
		private CCMsgFightWJ _target = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
	/// Pairs an int trigger_id with a repeated MsgMonsterInfo list, so one message can carry any
	/// number of entries, including none.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgSyncMonsterInfo")]
	public class MsgSyncMonsterInfo : global::ProtoBuf.IExtensible
	{
		private int _trigger_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"trigger_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int trigger_id
		{
			get { return _trigger_id; }
			set { _trigger_id = value; }
		}
		/// <summary>
		/// A read-only list that protobuf-net fills by adding each decoded entry, under key 0x12,
		/// in arrival order. Reading into an instance that already holds entries adds to them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgMonsterInfo> _monster_info = new global::System.Collections.Generic.List<MsgMonsterInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"monster_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgMonsterInfo> monster_info
		{
			get { return _monster_info; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A uint and two ints under tags 1 to 3, each dropped from the wire while zero.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgMonsterInfo")]
	public class MsgMonsterInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// monster_index is unsigned, so unlike the ints beside it it never takes the ten-byte
		/// form; its largest value needs five bytes.
		/// </summary>
		private uint _monster_index;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"monster_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(uint))]
		public uint monster_index
		{
			get { return _monster_index; }
			set { _monster_index = value; }
		}
		private int _fighter_guid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fighter_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fighter_guid
		{
			get { return _fighter_guid; }
			set { _fighter_guid = value; }
		}
		private int _cur_hp;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"cur_hp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int cur_hp
		{
			get { return _cur_hp; }
			set { _cur_hp = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgRandomMonsterArea")]
	public class MsgRandomMonsterArea : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// One entry of area_list; the code reaches it only through the list, so the name is this client's.
		/// </summary>
		[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"AreaMonsters")]
		public class AreaMonsters : global::ProtoBuf.IExtensible
		{
			/// <summary>
			/// Tags restart at 1 inside AreaMonsters, separate from the outer guid's tag 1.
			/// </summary>
			private int _area_id;
			[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"area_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int area_id
			{
				get { return _area_id; }
				set { _area_id = value; }
			}
			private int _monster_wave_id;
			[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"monster_wave_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
			[global::System.ComponentModel.DefaultValue(default(int))]
			public int monster_wave_id
			{
				get { return _monster_wave_id; }
				set { _monster_wave_id = value; }
			}
			/// <summary>
			/// Each string goes out as its own tag-3 record, so the list keeps its order and its
			/// duplicates. A list of three names costs three keys plus three length-prefixed UTF-8
			/// strings, and an empty list writes nothing.
			/// </summary>
			private readonly global::System.Collections.Generic.List<string> _common_monster_list = new global::System.Collections.Generic.List<string>();
			[global::ProtoBuf.ProtoMember(3, Name=@"common_monster_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<string> common_monster_list
			{
				get { return _common_monster_list; }
			}
			/// <summary>
			/// Uses the same encoding under tag 4. The two lists are decoded independently, so a
			/// name may appear in both.
			/// </summary>
			private readonly global::System.Collections.Generic.List<string> _special_monster_list = new global::System.Collections.Generic.List<string>();
			[global::ProtoBuf.ProtoMember(4, Name=@"special_monster_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
			public global::System.Collections.Generic.List<string> special_monster_list
			{
				get { return _special_monster_list; }
			}
			private global::ProtoBuf.IExtension extensionObject;
			global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
				{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
		}
		/// <summary>
		/// The outer guid is a ulong varint, skipped when 0.
		/// </summary>
		private ulong _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		/// <summary>
		/// area_list is never null. Each AreaMonsters arrives length-delimited under key 0x12 and
		/// is appended.
		/// </summary>
		private readonly global::System.Collections.Generic.List<AreaMonsters> _area_list = new global::System.Collections.Generic.List<AreaMonsters>();
		[global::ProtoBuf.ProtoMember(2, Name=@"area_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<AreaMonsters> area_list
		{
			get { return _area_list; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// An int guid and one bool at tag 2. When guid is 0 and the bool is false, the message is
	/// empty on the wire.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgClientIsMainAI")]
	public class MsgClientIsMainAI : global::ProtoBuf.IExtensible
	{
		private int _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private bool _is_main_ai;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"is_main_ai", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_main_ai
		{
			get { return _is_main_ai; }
			set { _is_main_ai = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Two long varints, time_stamp and fps, under tags 1 and 2. The contract fixes no unit for
	/// either, and each is dropped from the wire when 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgClientSpecialHeartHeat")]
	public class MsgClientSpecialHeartHeat : global::ProtoBuf.IExtensible
	{
		private long _time_stamp;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"time_stamp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long time_stamp
		{
			get { return _time_stamp; }
			set { _time_stamp = value; }
		}
		private long _fps;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"fps", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long fps
		{
			get { return _fps; }
			set { _fps = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// State numbers that the state machines' StateType() reports: monster states follow
	/// E_MONSTER_STATE and WuJiang states follow E_FIGHTER_STATE, the numbering they share with the server.
	/// </summary>
	public static class Unit_StateType
	{
		/// <summary>
		/// Each value is copied from the enum at compile time as a const, so code using these
		/// constants must be rebuilt to see a changed enum number. Monster_ZhanLi takes its number
		/// from E_MS_Fear, not from a member of its own name.
		/// </summary>
		public const int Monster_BingDong = (int)E_MONSTER_STATE.E_MS_BingDong;
		public const int Monster_ZhanLi = (int)E_MONSTER_STATE.E_MS_Fear;
		/// <summary>
		/// The WuJiang pair draws from E_FIGHTER_STATE instead of E_MONSTER_STATE. A monster state
		/// and a WuJiang state with the same number need not match, so StateType() should be
		/// compared only against the constant for the right kind of unit.
		/// </summary>
		public const int WuJiang_BingDong = (int)E_FIGHTER_STATE.E_FS_BingDong;
		public const int WuJiang_ZhanLi = (int)E_FIGHTER_STATE.E_FS_Fear;
	}

	/// <summary>
	/// Unit.GetWuJiangType() reports 0 for a unit that is no WuJiang and 1 and up for a WuJiang.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"E_WJ_TYPE")]
	public enum E_WJ_TYPE
	{
		/// <summary>
		/// ProtoEnum fixes E_HERO's wire number at 1, independently of the C# name. It is the only
		/// mapped member, so 0, the type's default, has no named member here.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"E_HERO", Value=1)]
		E_HERO = 1
	}
}
