/*
 * Defines the protobuf-net wire contracts for the novice privilege activity. There are three
 * types: a per-player status record, a per-day prize entry, and a config that pairs a cutoff hour
 * with a list of those day entries. The config nests CCMsgNovicePrivilegeDaliyPrize, and each day
 * entry nests a goods list, so one config is read or written as a single tree. Each type keeps a
 * store of unknown fields, so a field these classes do not declare is kept on read and written
 * back out.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
	[Serializable, ProtoContract(Name = @"CCMsgActivityNovicePrivilegeInfo")]
	public class CCMsgActivityNovicePrivilegeInfo : IExtensible
	{
		/// <summary>
		/// This field is encoded as a plain varint. A value equal to the DefaultValue (0) is
		/// skipped on write, and reading leaves the initializer's 0, so "zero" and "absent" cannot
		/// be told apart.
		/// </summary>
		private int _prizeday = default(int);
		[ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"prizeday", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int prizeday
		{
		  get { return _prizeday; }
		  set { _prizeday = value; }
		}

		private bool _todayHasPrized = default(bool);
		[ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"todayHasPrized", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValueAttribute(default(bool))]
		public bool todayHasPrized
		{
		  get { return _todayHasPrized; }
		  set { _todayHasPrized = value; }
		}

		private int _totalchargedvalue = default(int);
		[ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"totalchargedvalue", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int totalchargedvalue
		{
		  get { return _totalchargedvalue; }
		  set { _totalchargedvalue = value; }
		}

		/// <summary>
		/// ZigZag maps signed values to small unsigned ones before the varint. For example, -1
		/// becomes 1 and 1 becomes 2, so a negative id costs a byte or two instead of the ten bytes
		/// TwosComplement would need.
		/// </summary>
		private long _player_guid = default(long);
		[ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"player_guid", DataFormat = DataFormat.ZigZag)]
		[System.ComponentModel.DefaultValueAttribute(default(long))]
		public long player_guid
		{
		  get { return _player_guid; }
		  set { _player_guid = value; }
		}
		private IExtension extensionObject;
		/// <summary>
		/// Returns the unknown-field store, creating it only when createIfMissing is true.
		/// protobuf-net calls this while reading, which is how undeclared fields survive a read and
		/// re-write.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name = @"CCMsgNovicePrivilegeDaliyPrize")]
	public class CCMsgNovicePrivilegeDaliyPrize : IExtensible
	{
		private int _day = default(int);
		[ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"day", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int day
		{
		  get { return _day; }
		  set { _day = value; }
		}

		private int _chargevalue = default(int);
		[ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"chargevalue", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int chargevalue
		{
		  get { return _chargevalue; }
		  set { _chargevalue = value; }
		}

		/// <summary>
		/// The list has no setter, so protobuf-net adds each decoded entry to this existing list.
		/// Deserializing into an instance that already holds items therefore appends to them rather
		/// than replacing them.
		/// </summary>
		private readonly List<PBGoodsInfo> _goodslist = new List<PBGoodsInfo>();
		[ProtoMember(3, Name = @"goodslist", DataFormat = DataFormat.Default)]
		public List<PBGoodsInfo> goodslist
		{
			get { return _goodslist; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name = @"CCMsgActivityNovicePrivilegeCfg")]
	public class CCMsgActivityNovicePrivilegeCfg : IExtensible
	{
		private int _cutoffhour = default(int);
		[ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"cutoffhour", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int cutoffhour
		{
		  get { return _cutoffhour; }
		  set { _cutoffhour = value; }
		}

		/// <summary>
		/// An empty list writes nothing. Because the list is created by the initializer, it is
		/// never null, even after reading data that has no field 2.
		/// </summary>
		private readonly List<CCMsgNovicePrivilegeDaliyPrize> _daliyPrize = new List<CCMsgNovicePrivilegeDaliyPrize>();
		[ProtoMember(2, Name = @"daliyPrize", DataFormat = DataFormat.Default)]
		public List<CCMsgNovicePrivilegeDaliyPrize> daliyPrize
		{
			get { return _daliyPrize; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
