/*
 * Protobuf-net message shaped like CMsgRemote2RegionSendMail, but it adds an ExpireTime string and
 * carries a list of int PlayerID instead of the Accounts strings. Its tags are renumbered:
 * ExpireTime 7, RMBItem 8 through RealRMBCheckBill 10, GoodsList 11, ZoneID 12 through Sessionid
 * 16, and PlayerID 17. The two classes cannot decode each other's bytes; values have to be copied
 * property by property. Scalars at their default are omitted, and both lists are get-only and
 * filled in place.
 */
namespace NetProto
{
	using global::System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgRemote2RegionSendMailByPlayerID")]
	public class CMsgRemote2RegionSendMailByPlayerID : global::ProtoBuf.IExtensible
	{
		   
		private string _Name = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		private string _SenderName = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"SenderName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string SenderName
		{
			get { return _SenderName; }
			set { _SenderName = value; }
		}
		private string _IconIDSet = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"IconIDSet", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string IconIDSet
		{
			get { return _IconIDSet; }
			set { _IconIDSet = value; }
		}
		private string _IconIDSetSprite = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"IconIDSetSprite", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string IconIDSetSprite
		{
			get { return _IconIDSetSprite; }
			set { _IconIDSetSprite = value; }
		}
		private string _Text = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"Text", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string Text
		{
			get { return _Text; }
			set { _Text = value; }
		}
		/// <summary>
		/// Free text; nothing here parses it as a time. No member of this class uses tag 6, so a
		/// field 6 arriving on the wire goes to the extension object instead of any property.
		/// </summary>
		private string _ExpireTime = "";
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"ExpireTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ExpireTime
		{
			get { return _ExpireTime; }
			set { _ExpireTime = value; }
		}
		
		/// <summary>
		/// Tag 11 sits between RealRMBCheckBill (10) and ZoneID (12), although the list is declared
		/// earlier. The list is never null, and each item is written as a separate length-prefixed
		/// record.
		/// </summary>
		private readonly global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> _GoodsList = new global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg>();
        [global::ProtoBuf.ProtoMember(11, Name=@"GoodsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> GoodsList
		{
			get { return _GoodsList; }
		}
	  	
		private int _RMBItem;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"RMBItem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int RMBItem
		{
			get { return _RMBItem; }
			set { _RMBItem = value; }
		}
		private int _RealRMB;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"RealRMB", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int RealRMB
		{
			get { return _RealRMB; }
			set { _RealRMB = value; }
		}
		/// <summary>
		/// Only true is transmitted, since false matches the default and is omitted.
		/// </summary>
		private bool _RealRMBCheckBill = default(bool);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"RealRMBCheckBill", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool RealRMBCheckBill
		{
			get { return _RealRMBCheckBill; }
			set { _RealRMBCheckBill = value; }
		}
		/// <summary>
		/// Shifted by two from the sibling class: ZoneID is tag 12 here but 10 there, and the same
		/// offset holds up to Sessionid at 16.
		/// </summary>
		private int _ZoneID;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"ZoneID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ZoneID
		{
			get { return _ZoneID; }
			set { _ZoneID = value; }
		}
		private int _ServerID;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"ServerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ServerID
		{
			get { return _ServerID; }
			set { _ServerID = value; }
		}
		private int _ClientID;
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"ClientID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ClientID
		{
			get { return _ClientID; }
			set { _ClientID = value; }
		}
		private int _ServerType;
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"ServerType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int ServerType
		{
			get { return _ServerType; }
			set { _ServerType = value; }
		}
		private int _Sessionid;
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"Sessionid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int Sessionid
		{
			get { return _Sessionid; }
			set { _Sessionid = value; }
		}
		
		/// <summary>
		/// Repeated int at tag 17 without packing, so each id becomes its own tag plus varint, and
		/// under TwosComplement a negative id costs ten bytes. The list is readonly and never null,
		/// and decoding appends to it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<int> _PlayerID = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(17, Name=@"PlayerID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> PlayerID
		{
			get { return _PlayerID; }
		}
		/// <summary>
		/// Unknown-field storage as in the other contracts, created only when createIfMissing asks
		/// for it.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
