/*
 * Declares the protobuf-net message contracts for battle traffic. Each class keeps its values in
 * private fields behind plain properties, and the ProtoMember tag numbers, not the property names,
 * decide where each value sits on the wire. A scalar field that holds its DefaultValue is left out
 * of the output, so a reader cannot tell a zero, false or empty string from an absent field.
 * Messages nest by reference: MsgRemotePlayers holds a list of MsgRemotePlayer, and each of those
 * holds a MsgPos. Every class also keeps an extension object, so fields this client does not
 * declare survive a read and rewrite.
 */
namespace NetProto
{
	/// <summary>
	/// One entry of MsgRemotePlayers.pls. Its ints use TwosComplement, which is a plain varint: a
	/// small non-negative value is short (300 takes two bytes), while any negative value takes ten.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgRemotePlayer")]
	public class MsgRemotePlayer : global::ProtoBuf.IExtensible
	{
		private int _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		/// <summary>
		/// Starts as the empty string, matching its DefaultValue, so a message read without tag 2
		/// leaves name as "" rather than null.
		/// </summary>
		private string _name = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private int _res_id;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"res_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int res_id
		{
			get { return _res_id; }
			set { _res_id = value; }
		}
		private int _level;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int level
		{
			get { return _level; }
			set { _level = value; }
		}
		private int _vip;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"vip", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int vip
		{
			get { return _vip; }
			set { _vip = value; }
		}
		private string _union_name = "";
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"union_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string union_name
		{
			get { return _union_name; }
			set { _union_name = value; }
		}
		/// <summary>
		/// Null until it is set or read. An absent tag 7 leaves it null, so code using pos, or the
		/// pos inside it, must check for null first.
		/// </summary>
		private MsgPos _pos = null;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public MsgPos pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		/// <summary>
		/// Holds the data for tag numbers this class does not declare.
		/// Extensible.GetExtensionObject creates it lazily, and only when createIfMissing is true,
		/// so a message with no unknown fields carries no buffer.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgRemotePlayers")]
	public class MsgRemotePlayers : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Written only when true, since false equals the DefaultValue and is skipped.
		/// </summary>
		private bool _is_reconn;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"is_reconn", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool is_reconn
		{
			get { return _is_reconn; }
			set { _is_reconn = value; }
		}
		/// <summary>
		/// Readonly, with a getter only, because protobuf-net fills the existing list.
		/// Deserializing into an instance that already has entries therefore appends to them
		/// instead of replacing them. Each element goes out as its own length-delimited tag 2
		/// entry, in list order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<MsgRemotePlayer> _pls = new global::System.Collections.Generic.List<MsgRemotePlayer>();
		[global::ProtoBuf.ProtoMember(2, Name=@"pls", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<MsgRemotePlayer> pls
		{
			get { return _pls; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Carries a single string. An empty effectName is not written, so an empty message and one
	/// with effectName "" read back the same.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgDaTingEffect")]
	public class CCMsgDaTingEffect : global::ProtoBuf.IExtensible
	{
		private string _effectName = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"effectName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string effectName
		{
			get { return _effectName; }
			set { _effectName = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgXiaGuBoss")]
	public class CCMsgXiaGuBoss : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A ulong, where MsgRemotePlayer.guid is an int. TwosComplement on a ulong is an unsigned
		/// varint, so values above long.MaxValue still round-trip, at ten bytes each.
		/// </summary>
		private ulong _guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(ulong))]
		public ulong guid
		{
			get { return _guid; }
			set { _guid = value; }
		}
		private int _teamid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int teamid
		{
			get { return _teamid; }
			set { _teamid = value; }
		}
		/// <summary>
		/// Follows the same append-on-read rule as MsgRemotePlayers.pls. Each CCMsgFighterStateInfo
		/// element is a nested message under tag 3.
		/// </summary>
		private readonly global::System.Collections.Generic.List<CCMsgFighterStateInfo> _region_monster_state = new global::System.Collections.Generic.List<CCMsgFighterStateInfo>();
		[global::ProtoBuf.ProtoMember(3, Name=@"region_monster_state", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<CCMsgFighterStateInfo> region_monster_state
		{
			get { return _region_monster_state; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgXiaGuInfo")]
	public class CCMsgXiaGuInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// pow1 and pow2 are independent varints, and either one left at zero is omitted. A message
		/// with both at zero serializes to no bytes beyond any extension data.
		/// </summary>
		private int _pow1;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pow1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int pow1
		{
			get { return _pow1; }
			set { _pow1 = value; }
		}
		private int _pow2;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pow2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int pow2
		{
			get { return _pow2; }
			set { _pow2 = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgCollectionAreaState")]
	public class CCMsgCollectionAreaState : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Holds one of the eCollectionAreaState constants. 0 lies outside that 1 to 7 range and is
		/// also the value a missing tag 1 yields, so a reader can spot an unset state.
		/// </summary>
		private int _state;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		/// <summary>
		/// Read independently of state. A teamid of 0 is the default and is not written.
		/// </summary>
		private int _teamid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"teamid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int teamid
		{
			get { return _teamid; }
			set { _teamid = value; }
		}
		/// <summary>
		/// FixedSize writes the float as four little-endian bytes when it is non-zero. 0f matches
		/// the default and is not written.
		/// </summary>
		private float _scrambletime;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"scrambletime", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float scrambletime
		{
			get { return _scrambletime; }
			set { _scrambletime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Capture-point states as CCMsgCollectionAreaState.state carries them. The AI treats 1, 2, 4, 5
	/// and 7 as contested, so the seven states run from 1 to 7.
	/// </summary>
	public static class eCollectionAreaState
	{
		public const int PASSIVE = 1;
		public const int ACTIVE = 2;
		public const int ACTIVEADD = 3;
		public const int PASSIVEADD = 4;
		public const int FINISH = 5;
		public const int RECOVER = 6;
		public const int RECOVERADD = 7;
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgKillInfo")]
	public class MsgKillInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// killerguid and deaderguid sit under separate tags 1 and 2. A message carrying only the
		/// killer still reads back, with deaderguid 0.
		/// </summary>
		private int _killerguid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"killerguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int killerguid
		{
			get { return _killerguid; }
			set { _killerguid = value; }
		}
		private int _deaderguid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"deaderguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int deaderguid
		{
			get { return _deaderguid; }
			set { _deaderguid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgDuoQiRegionState")]
	public class MsgDuoQiRegionState : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// state and the two team counts are separate optional varints. A count of zero for either
		/// team is not written and reads back as 0.
		/// </summary>
		private int _state;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int state
		{
			get { return _state; }
			set { _state = value; }
		}
		/// <summary>
		/// The two teams are carried as two fixed fields rather than a list, so a third count would
		/// need a new tag number.
		/// </summary>
		private int _Team1QiziCount;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"Team1QiziCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Team1QiziCount
		{
			get { return _Team1QiziCount; }
			set { _Team1QiziCount = value; }
		}
		private int _Team2QiziCount;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"Team2QiziCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Team2QiziCount
		{
			get { return _Team2QiziCount; }
			set { _Team2QiziCount = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgGetJinBiInOutDoor")]
	public class MsgGetJinBiInOutDoor : global::ProtoBuf.IExtensible
	{
		private int _type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Signed. A negative amount round-trips, but it costs ten bytes as a varint.
		/// </summary>
		private int _addJinBi;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"addJinBi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int addJinBi
		{
			get { return _addJinBi; }
			set { _addJinBi = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgChangeTeamIDInOutDoor")]
	public class MsgChangeTeamIDInOutDoor : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A single varint with no enum attached, so the contract itself limits neither the range
		/// nor the meaning of the value.
		/// </summary>
		private int _mode;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"mode", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int mode
		{
			get { return _mode; }
			set { _mode = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgInitPlayerFighterInClinet")]
	public class MsgInitPlayerFighterInClinet : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A repeated int without IsPacked, so each value is written as its own tag 1 varint. An
		/// empty list writes nothing, and reading appends to whatever the list already holds.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _playerguid = new global::System.Collections.Generic.List<int>();
		[global::ProtoBuf.ProtoMember(1, Name=@"playerguid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public global::System.Collections.Generic.List<int> playerguid
		{
			get { return _playerguid; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Team requests sent as MsgTeamOpt.opt. Only the names are the code's; the numbers are this client's and the server must use the same.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ServerTeamOpt")]
	public enum ServerTeamOpt
	{
		/// <summary>
		/// The Value in each ProtoEnum is what goes on the wire. Renaming a member changes nothing
		/// there, but changing a Value breaks agreement with the peer.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"RQ_QUICKADD", Value=1)]
		RQ_QUICKADD = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"RQ_CANCEL", Value=2)]
		RQ_CANCEL = 2,
		[global::ProtoBuf.ProtoEnum(Name=@"RQ_Deal", Value=3)]
		RQ_Deal = 3,
		[global::ProtoBuf.ProtoEnum(Name=@"RQ_ENTERBATTEL_Refuse", Value=4)]
		RQ_ENTERBATTEL_Refuse = 4,
		[global::ProtoBuf.ProtoEnum(Name=@"Re_Enter", Value=5)]
		Re_Enter = 5
	}

	/// <summary>
	/// Team kinds sent as MsgTeamOpt.teamtype; the numbers are this client's, as for ServerTeamOpt.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"MsgTeamInfoType")]
	public enum MsgTeamInfoType
	{
		[global::ProtoBuf.ProtoEnum(Name=@"TeamInfoT_Elite", Value=1)]
		TeamInfoT_Elite = 1,
		[global::ProtoBuf.ProtoEnum(Name=@"TeamInfoT_Battlefield", Value=2)]
		TeamInfoT_Battlefield = 2
	}

	/// <summary>
	/// Sent as MsgTeamOpt.opt; the number is this client's, as for ServerTeamOpt.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"MsgTeamOptT")]
	public enum MsgTeamOptT
	{
		/// <summary>
		/// The only member, value 1. An opt of 0 matches no member of this enum.
		/// </summary>
		[global::ProtoBuf.ProtoEnum(Name=@"MsgTeamOptT_QuitTeam", Value=1)]
		MsgTeamOptT_QuitTeam = 1
	}

	/// <summary>
	/// Named only by an unused alias in PVPBaseController; the code reads no field of it.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"EliteMap")]
	public class EliteMap : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Declares no fields, so anything received under this contract lands only in the extension
		/// buffer.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
