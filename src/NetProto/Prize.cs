/*
 * Defines the protobuf-net messages for granting rewards. CCMsgAward describes one reward: an int
 * type, an equipments string, and optional CCMsgAwardRole and CMsgGoods sub-messages.
 * CCMsgAddItemNotify_S_C bundles a list of such awards with a show_type and thirteen int amounts
 * in fields 3 to 15. Any amount left at 0 is not written, so a notification carries only its
 * nonzero amounts. Both types keep unknown fields through an IExtensible store.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace NetProto
{
	[Serializable, ProtoContract(Name = @"CCMsgAward")]
	public class CCMsgAward : IExtensible
	{
		/// <summary>
		/// A type of 0 equals the DefaultValue, so it is not written and reads back as 0.
		/// </summary>
		private int _type = default(int);
		[ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int type
		{
		  get { return _type; }
		  set { _type = value; }
		}

		/// <summary>
		/// The value is written as length-prefixed UTF-8 when it differs from the DefaultValue. It
		/// is carried as one string, and nothing here splits or parses it.
		/// </summary>
		private string _equipments = "";
		[ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name=@"equipments", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValueAttribute("")]
		public string equipments
		{
		  get { return _equipments; }
		  set { _equipments = value; }
		}

		/// <summary>
		/// roles and items are both null by default and are written only when set. A reader gets
		/// null for either one the sender left out.
		/// </summary>
		private CCMsgAwardRole _roles = null;
		[ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"roles", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValueAttribute(null)]
		public CCMsgAwardRole roles
		{
		  get { return _roles; }
		  set { _roles = value; }
		}

		private CMsgGoods _items = null;
		[ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"items", DataFormat = DataFormat.Default)]
		[System.ComponentModel.DefaultValueAttribute(null)]
		public CMsgGoods items
		{
		  get { return _items; }
		  set { _items = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[Serializable, ProtoContract(Name = @"CCMsgAddItemNotify_S_C")]
	public class CCMsgAddItemNotify_S_C : IExtensible
	{
		private int _show_type = default(int);
		[ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name=@"show_type", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int show_type
		{
		  get { return _show_type; }
		  set { _show_type = value; }
		}

		/// <summary>
		/// Each CCMsgAward is written as a separate tag-2 entry in list order. Reading appends to
		/// this readonly list, so the order on the wire is the order in the list.
		/// </summary>
		private readonly List<CCMsgAward> _awards = new List<CCMsgAward>();
		[ProtoMember(2, Name = @"awards", DataFormat = DataFormat.Default)]
		public List<CCMsgAward> awards
		{
			get { return _awards; }
		}

		/// <summary>
		/// TwosComplement makes a negative amount such as -1 cost ten bytes, against one byte for
		/// 1. The ZigZag fields elsewhere in this namespace avoid that cost.
		/// </summary>
		private int _jinBi = default(int);
		[ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name=@"jinBi", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int jinBi
		{
		  get { return _jinBi; }
		  set { _jinBi = value; }
		}

		private int _zuanShi = default(int);
		[ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name=@"zuanShi", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int zuanShi
		{
		  get { return _zuanShi; }
		  set { _zuanShi = value; }
		}

		private int _tiLi = default(int);
		[ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name=@"tiLi", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int tiLi
		{
		  get { return _tiLi; }
		  set { _tiLi = value; }
		}

		private int _wnsp = default(int);
		[ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name=@"wnsp", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int wnsp
		{
		  get { return _wnsp; }
		  set { _wnsp = value; }
		}

		/// <summary>
		/// As with every amount here, a zero is omitted. A reader that gets 0 cannot distinguish
		/// "granted nothing" from a sender that never set the field.
		/// </summary>
		private int _yingPo = default(int);
		[ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name=@"yingPo", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int yingPo
		{
		  get { return _yingPo; }
		  set { _yingPo = value; }
		}

		private int _jjcjf = default(int);
		[ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name=@"jjcjf", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int jjcjf
		{
		  get { return _jjcjf; }
		  set { _jjcjf = value; }
		}

		private int _cikehuiji = default(int);
		[ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name=@"cikehuiji", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int cikehuiji
		{
		  get { return _cikehuiji; }
		  set { _cikehuiji = value; }
		}

		private int _exp = default(int);
		[ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name=@"exp", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int exp
		{
		  get { return _exp; }
		  set { _exp = value; }
		}

		private int _yuanbao = default(int);
		[ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name=@"yuanbao", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int yuanbao
		{
		  get { return _yuanbao; }
		  set { _yuanbao = value; }
		}

		private int _vipexp = default(int);
		[ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name=@"vipexp", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int vipexp
		{
		  get { return _vipexp; }
		  set { _vipexp = value; }
		}

		private int _skillpoint = default(int);
		[ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name=@"skillpoint", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int skillpoint
		{
		  get { return _skillpoint; }
		  set { _skillpoint = value; }
		}

		private int _pettianfupoint = default(int);
		[ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name=@"pettianfupoint", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int pettianfupoint
		{
		  get { return _pettianfupoint; }
		  set { _pettianfupoint = value; }
		}

		/// <summary>
		/// Field 15 is the highest number whose tag fits in one byte. A field numbered 16 or above
		/// added to this class takes two tag bytes.
		/// </summary>
		private int _unioncoin = default(int);
		[ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name=@"unioncoin", DataFormat = DataFormat.TwosComplement)]
		[System.ComponentModel.DefaultValueAttribute(default(int))]
		public int unioncoin
		{
		  get { return _unioncoin; }
		  set { _unioncoin = value; }
		}
		/// <summary>
		/// Returns the unknown-field store, creating it only when createIfMissing is true. This
		/// keeps award fields this class does not declare intact through a read and re-write.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
