/*
 * Declares protobuf-net message contracts: plain data classes whose properties carry ProtoMember
 * tag numbers, so the tag and its DataFormat, not the property name, fix the wire layout. Messages
 * nest: CCMsgOnCollisionEventData holds a list of CCMsgOnCollisionEventDataInfo and an optional
 * CCMsgOnCollisionCreateBuffEventData, most others embed CCMsgFightWJ, CCMsgSyncSomeAction embeds
 * MsgVector3Int, and the color messages embed CCMsgColor. No state is shared between instances;
 * each object keeps only its own field values plus a lazily made extension object. Optional
 * members whose value equals their DefaultValue are skipped when writing, so a reader sees the
 * same default whether the field was sent as default or not sent.
 */
namespace NetProto
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgOnCollisionEventData")]
	public partial class CCMsgOnCollisionEventData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// protobuf-net builds instances through this parameterless constructor and then assigns
		/// decoded fields, so field initializers below are the values a reader sees for anything
		/// absent from the bytes.
		/// </summary>
		public CCMsgOnCollisionEventData() {}
		
		/// <summary>
		/// Starts null and stays null when tag 2 is absent, so code reading buff_info must check
		/// for null before using it.
		/// </summary>
		private CCMsgOnCollisionCreateBuffEventData _buff_info = null;
		/// <summary>
		/// Readonly and exposed by a getter only: protobuf-net appends decoded entries into this
		/// same list instead of replacing it, and callers fill it with Add. An empty list writes no
		/// bytes for tag 1.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CCMsgOnCollisionEventDataInfo> _coll_info = new global::System.Collections.Generic.List<CCMsgOnCollisionEventDataInfo>();
		/// <summary>
		/// Repeated message field: each element is written as its own length-delimited entry under
		/// tag 1, in list order.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, Name=@"coll_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CCMsgOnCollisionEventDataInfo> coll_info
		{
			get { return _coll_info; }
		}
  
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"buff_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgOnCollisionCreateBuffEventData buff_info
		{
			get { return _buff_info; }
			set { _buff_info = value; }
		}
		/// <summary>
		/// Holds fields whose tags this class does not declare, so they survive a read followed by
		/// a write instead of being dropped.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		/// <summary>
		/// Passes the field by ref so the library can create and store the extension object on
		/// first need; with createIfMissing false and nothing stored yet, no object is made.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgPlayFollowUpSkillData")]
	public partial class CCMsgPlayFollowUpSkillData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Five of six members are required: required fields are written even when they hold 0, so
		/// skill_srcId = 0 still appears on the wire.
		/// </summary>
		public CCMsgPlayFollowUpSkillData() {}
		
		/// <summary>
		/// Required reference members have no initializer, unlike the optional ones below, so
		/// source and target are null until assigned.
		/// </summary>
		private CCMsgFightWJ _source;
		private CCMsgFightWJ _target;
		/// <summary>
		/// TwosComplement on a uint is a plain varint: values up to 127 take one byte, and 300
		/// takes two.
		/// </summary>
		private uint _skill_srcId;
		private uint _skill_FollowId;
		/// <summary>
		/// The only optional member; since its default is 0, a guid of 0 is never sent and cannot
		/// be told apart from an absent field.
		/// </summary>
		private int _parent_skill_guid = default(int);
		/// <summary>
		/// Required int with TwosComplement: a negative value such as -1 is written as a ten-byte
		/// varint, whereas the ZigZag fields elsewhere in this namespace would take one byte for
		/// it.
		/// </summary>
		private int _skill_guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CCMsgFightWJ source
		{
			get { return _source; }
			set { _source = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CCMsgFightWJ target
		{
			get { return _target; }
			set { _target = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"skill_srcId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint skill_srcId
		{
			get { return _skill_srcId; }
			set { _skill_srcId = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"skill_FollowId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint skill_FollowId
		{
			get { return _skill_FollowId; }
			set { _skill_FollowId = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"parent_skill_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int parent_skill_guid
		{
			get { return _parent_skill_guid; }
			set { _parent_skill_guid = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"skill_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skill_guid
		{
			get { return _skill_guid; }
			set { _skill_guid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgOnCollisionCreateBuffEventData")]
	public partial class CCMsgOnCollisionCreateBuffEventData : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// source, skill_id and skill_guid are required; targets is repeated and
		/// skill_begin_targets optional.
		/// </summary>
		public CCMsgOnCollisionCreateBuffEventData() {}
		
		private CCMsgFightWJ _source;
		/// <summary>
		/// Same pattern as coll_info above: one list per instance, filled in place by the
		/// deserializer, empty when tag 2 is missing.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CCMsgFightWJ> _targets = new global::System.Collections.Generic.List<CCMsgFightWJ>();
		/// <summary>
		/// A single CCMsgFightWJ rather than a list, null unless tag 3 is present.
		/// </summary>
		private CCMsgFightWJ _skill_begin_targets = null;
		/// <summary>
		/// skill_id is uint, skill_guid is int; both use TwosComplement varints, so only skill_guid
		/// can take the ten-byte negative form.
		/// </summary>
		private uint _skill_id;
		private int _skill_guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CCMsgFightWJ source
		{
			get { return _source; }
			set { _source = value; }
		}
		[global::ProtoBuf.ProtoMember(2, Name=@"targets", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CCMsgFightWJ> targets
		{
			get { return _targets; }
		}
  
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"skill_begin_targets", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ skill_begin_targets
		{
			get { return _skill_begin_targets; }
			set { _skill_begin_targets = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"skill_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public uint skill_id
		{
			get { return _skill_id; }
			set { _skill_id = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"skill_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int skill_guid
		{
			get { return _skill_guid; }
			set { _skill_guid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgDisplayWord")]
	public partial class CCMsgDisplayWord : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Only target is required; the other nine members are optional and omitted when they hold
		/// their defaults.
		/// </summary>
		public CCMsgDisplayWord() {}
		
		private CCMsgFightWJ _target;
		/// <summary>
		/// ZigZag maps -1 to 1, 1 to 2 and -2 to 3, so small negative indexes stay one byte long.
		/// </summary>
		private int _index = default(int);
		/// <summary>
		/// Both strings start as "" rather than null, and "" matches their DefaultValue, so an
		/// unset string is not written and reads back as "".
		/// </summary>
		private string _s_val = "";
		/// <summary>
		/// The enum is written as a TwosComplement varint of its underlying value; E_WHT_NONE is
		/// both the initial and the DefaultValue, so it is never sent.
		/// </summary>
		private E_WAVE_UP_COLOR _color = E_WAVE_UP_COLOR.E_WHT_NONE;
		private string _pre_str = "";
		/// <summary>
		/// Each bool is written only when true, because false equals its DefaultValue.
		/// </summary>
		private bool _random_yb = default(bool);
		private bool _top = default(bool);
		private bool _small_ = default(bool);
		/// <summary>
		/// ZigZag like index, so negative values stay compact.
		/// </summary>
		private int _f_value = default(int);
		private bool _is_buff = default(bool);
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CCMsgFightWJ target
		{
			get { return _target; }
			set { _target = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"index", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int index
		{
			get { return _index; }
			set { _index = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"s_val", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string s_val
		{
			get { return _s_val; }
			set { _s_val = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"color", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(E_WAVE_UP_COLOR.E_WHT_NONE)]
		public E_WAVE_UP_COLOR color
		{
			get { return _color; }
			set { _color = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"pre_str", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pre_str
		{
			get { return _pre_str; }
			set { _pre_str = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"random_yb", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool random_yb
		{
			get { return _random_yb; }
			set { _random_yb = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"top", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool top
		{
			get { return _top; }
			set { _top = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"small_", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool small_
		{
			get { return _small_; }
			set { _small_ = value; }
		}
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"f_value", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int f_value
		{
			get { return _f_value; }
			set { _f_value = value; }
		}
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"is_buff", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_buff
		{
			get { return _is_buff; }
			set { _is_buff = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgVector3Int")]
	public partial class MsgVector3Int : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// All three axes are optional ZigZag ints defaulting to 0, so a zero vector encodes to no
		/// bytes. Example: (0, -3, 0) writes only tag 2, key byte 16 ((2 &lt;&lt; 3) | 0) then
		/// ZigZag(-3) = 5, for two bytes in all.
		/// </summary>
		public MsgVector3Int() {}
		
		private int _x = default(int);
		private int _y = default(int);
		private int _z = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int x
		{
			get { return _x; }
			set { _x = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int y
		{
			get { return _y; }
			set { _y = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int z
		{
			get { return _z; }
			set { _z = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgSyncSomeAction")]
	public partial class CCMsgSyncSomeAction : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// target, action_type, distance, pos and time are required; skill_guid and source are
		/// optional.
		/// </summary>
		public CCMsgSyncSomeAction() {}
		
		private CCMsgFightWJ _target;
		/// <summary>
		/// default(E_Rebound_Type) is 0, which matches neither named member (1 or 2), so a fresh
		/// instance holds an unnamed value until action_type is set.
		/// </summary>
		private CCMsgSyncSomeAction.E_Rebound_Type _action_type;
		/// <summary>
		/// Required ZigZag int: written even when 0, and negative distances encode compactly.
		/// </summary>
		private int _distance;
		/// <summary>
		/// Required nested message with no initializer, so pos is null until a MsgVector3Int is
		/// assigned.
		/// </summary>
		private MsgVector3Int _pos;
		private int _time;
		/// <summary>
		/// Here skill_guid is optional and ZigZag, while CCMsgPlayFollowUpSkillData declares its
		/// skill_guid required and TwosComplement; each message's own attribute decides how the
		/// bytes are read.
		/// </summary>
		private int _skill_guid = default(int);
		private CCMsgFightWJ _source = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"target", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public CCMsgFightWJ target
		{
			get { return _target; }
			set { _target = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"action_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public CCMsgSyncSomeAction.E_Rebound_Type action_type
		{
			get { return _action_type; }
			set { _action_type = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"distance", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int distance
		{
			get { return _distance; }
			set { _distance = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public MsgVector3Int pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		public int time
		{
			get { return _time; }
			set { _time = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"skill_guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int skill_guid
		{
			get { return _skill_guid; }
			set { _skill_guid = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"source", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ source
		{
			get { return _source; }
			set { _source = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
			
		/// <summary>
		/// Nested enum contract; each ProtoEnum Value is the number put on the wire, and here it
		/// equals the C# value.
		/// </summary>
		[global::ProtoBuf.ProtoContract(Name=@"E_Rebound_Type")]
		public enum E_Rebound_Type
		{
            
			[global::ProtoBuf.ProtoEnum(Name=@"E_RT_BEAT_BACK", Value=1)]
			E_RT_BEAT_BACK = 1,
            
			[global::ProtoBuf.ProtoEnum(Name=@"E_RT_FRAG_TO_FRONT", Value=2)]
			E_RT_FRAG_TO_FRONT = 2
		}
			
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgColor")]
	public partial class CCMsgColor : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Four optional ZigZag ints defaulting to 0; no range is enforced, so values outside 0-255
		/// pass through. Example: r = 255 becomes ZigZag 510, a two-byte varint (0xFE 0x03), and an
		/// all-zero color writes nothing.
		/// </summary>
		public CCMsgColor() {}
		
		private int _r = default(int);
		private int _g = default(int);
		private int _b = default(int);
		private int _a = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"r", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int r
		{
			get { return _r; }
			set { _r = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"g", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int g
		{
			get { return _g; }
			set { _g = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"b", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int b
		{
			get { return _b; }
			set { _b = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"a", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int a
		{
			get { return _a; }
			set { _a = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgChangeColor")]
	public partial class CCMsgChangeColor : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Every member is optional, so an empty instance serializes to zero bytes and both
		/// references read back null.
		/// </summary>
		public CCMsgChangeColor() {}
		
		private CCMsgFightWJ _wj = null;
		private CCMsgColor _color = null;
		/// <summary>
		/// ZigZag encoded; 0 is the default and is omitted.
		/// </summary>
		private int _durtion_time = default(int);
		/// <summary>
		/// ulong with TwosComplement is a plain varint of up to ten bytes; a guid of 0 equals the
		/// default and is not sent.
		/// </summary>
		private ulong _guid = default(ulong);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj
		{
			get { return _wj; }
			set { _wj = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"color", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgColor color
		{
			get { return _color; }
			set { _color = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"durtion_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int durtion_time
		{
			get { return _durtion_time; }
			set { _durtion_time = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgMaterialChange")]
	public partial class CCMsgMaterialChange : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Three optional members: wj, enable and guid.
		/// </summary>
		public CCMsgMaterialChange() {}
		
		private CCMsgFightWJ _wj = null;
		/// <summary>
		/// false equals the default, so a message carrying enable = false holds no tag 2 at all;
		/// the reader still gets false from this initializer.
		/// </summary>
		private bool _enable = default(bool);
		private ulong _guid = default(ulong);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj
		{
			get { return _wj; }
			set { _wj = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"enable", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool enable
		{
			get { return _enable; }
			set { _enable = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgXuHuaColor")]
	public partial class CCMsgXuHuaColor : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Combines the optional color of CCMsgChangeColor with the enable flag of
		/// CCMsgMaterialChange; both references are null when absent.
		/// </summary>
		public CCMsgXuHuaColor() {}
		
		private CCMsgFightWJ _wj = null;
		private CCMsgColor _color = null;
		private bool _enable = default(bool);
		private ulong _guid = default(ulong);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj
		{
			get { return _wj; }
			set { _wj = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"color", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgColor color
		{
			get { return _color; }
			set { _color = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"enable", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool enable
		{
			get { return _enable; }
			set { _enable = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgMingJiangEnergyModify")]
	public partial class CCMsgMingJiangEnergyModify : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// All three members are optional; only a non-zero energy_modify puts tag 2 on the wire.
		/// </summary>
		public CCMsgMingJiangEnergyModify() {}
		
		private CCMsgFightWJ _wj = null;
		/// <summary>
		/// FixedSize float is written as four raw bytes whatever its value, unlike the varint
		/// fields; 0 equals the default and is skipped.
		/// </summary>
		private float _energy_modify = default(float);
		private ulong _guid = default(ulong);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wj", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj
		{
			get { return _wj; }
			set { _wj = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"energy_modify", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float energy_modify
		{
			get { return _energy_modify; }
			set { _energy_modify = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgLineRenderEffect")]
	public partial class CCMsgLineRenderEffect : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Eight optional members: three CCMsgFightWJ references, two strings, an int, a bool and a
		/// ulong, all omitted when equal to their defaults.
		/// </summary>
		public CCMsgLineRenderEffect() {}
		
		private CCMsgFightWJ _wj_target = null;
		private CCMsgFightWJ _wj_src = null;
		/// <summary>
		/// Plain TwosComplement int, so a negative id takes ten bytes on the wire.
		/// </summary>
		private int _line_render_id = default(int);
		/// <summary>
		/// Both names default to "", so an unset name is not sent and reads back as "" rather than
		/// null.
		/// </summary>
		private string _prefab_name = "";
		private string _bone_name = "";
		/// <summary>
		/// Written only when true; false and absent read the same.
		/// </summary>
		private bool _is_remove = default(bool);
		private ulong _guid = default(ulong);
		/// <summary>
		/// Declared last with tag 8; the tag number, not field order, places it in the encoded
		/// message.
		/// </summary>
		private CCMsgFightWJ _wj_last_src = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"wj_target", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj_target
		{
			get { return _wj_target; }
			set { _wj_target = value; }
		}
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"wj_src", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj_src
		{
			get { return _wj_src; }
			set { _wj_src = value; }
		}
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"line_render_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int line_render_id
		{
			get { return _line_render_id; }
			set { _line_render_id = value; }
		}
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"prefab_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string prefab_name
		{
			get { return _prefab_name; }
			set { _prefab_name = value; }
		}
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"bone_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string bone_name
		{
			get { return _bone_name; }
			set { _bone_name = value; }
		}
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"is_remove", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_remove
		{
			get { return _is_remove; }
			set { _is_remove = value; }
		}
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"wj_last_src", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgFightWJ wj_last_src
		{
			get { return _wj_last_src; }
			set { _wj_last_src = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
