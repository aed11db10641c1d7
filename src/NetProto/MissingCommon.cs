/*
 * Declares the shared protobuf-net message contracts: vectors, a position, single-value wrappers,
 * key-value and goods records, and an error code enum. Floats are written FixedSize as four bytes,
 * ints as TwosComplement varints, strings as length-prefixed UTF-8, and nested messages such as
 * MsgPos.pos as length-delimited sub-messages. A field equal to its DefaultValue is skipped, so
 * zero coordinates or counts cost nothing on the wire but look the same as missing ones. Tag
 * numbers are the compatibility contract with the peer; property names only supply the Name shown
 * in schemas.
 */
namespace NetProto
{
	/// <summary>
	/// Wraps one int. A fighter_guid of 0 produces an empty message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgFightWJ")]
	public class CCMsgFightWJ : global::ProtoBuf.IExtensible
	{
		private int _fighter_guid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"fighter_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int fighter_guid
		{
			get { return _fighter_guid; }
			set { _fighter_guid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Each float coordinate takes a fixed four bytes when it is non-zero. A point at the origin
	/// serializes to nothing, and the reader gets 0, 0, 0 back.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgVector3")]
	public class CCMsgVector3 : global::ProtoBuf.IExtensible
	{
		private float _x;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float x
		{
			get { return _x; }
			set { _x = value; }
		}
		private float _y;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float y
		{
			get { return _y; }
			set { _y = value; }
		}
		private float _z;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float z
		{
			get { return _z; }
			set { _z = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Four int components under one varint rule. A component of -1 takes ten bytes, while one of
	/// 100 takes a single byte.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgVector4")]
	public class CCMsgVector4 : global::ProtoBuf.IExtensible
	{
		private int _x;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int x
		{
			get { return _x; }
			set { _x = value; }
		}
		private int _y;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int y
		{
			get { return _y; }
			set { _y = value; }
		}
		private int _z;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int z
		{
			get { return _z; }
			set { _z = value; }
		}
		private int _w;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"w", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int w
		{
			get { return _w; }
			set { _w = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Integer form of a three-component vector. Unlike CCMsgVector3 it cannot carry fractions, so
	/// any scaling to or from floats happens outside this class.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgVector3UseInt")]
	public class MsgVector3UseInt : global::ProtoBuf.IExtensible
	{
		private int _x;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"x", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int x
		{
			get { return _x; }
			set { _x = value; }
		}
		private int _y;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"y", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int y
		{
			get { return _y; }
			set { _y = value; }
		}
		private int _z;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"z", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgPos")]
	public class MsgPos : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Defaults to null, and an absent tag 1 leaves it null. Read pos.x only after checking
		/// pos.
		/// </summary>
		private CCMsgVector3 _pos = null;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pos", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgVector3 pos
		{
			get { return _pos; }
			set { _pos = value; }
		}
		/// <summary>
		/// Written FixedSize like the vector components. A yaw of 0f is not written.
		/// </summary>
		private float _yaw;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"yaw", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float yaw
		{
			get { return _yaw; }
			set { _yaw = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Wraps a single int under tag 1 so it can travel as a whole message. A value of 0 gives an
	/// empty message.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgInt")]
	public class MsgInt : global::ProtoBuf.IExtensible
	{
		private int _value;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

	/// <summary>
	/// Wraps one string. "" is the default and is not written, so an empty MsgStr and one holding
	/// "" are the same bytes.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgStr")]
	public class MsgStr : global::ProtoBuf.IExtensible
	{
		private string _value = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string value
		{
			get { return _value; }
			set { _value = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// A pair of ints under tags 1 and 2. The contract constrains neither field, and a key of 0 is
	/// legal but omitted on the wire like any other default.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgKeyValue")]
	public class MsgKeyValue : global::ProtoBuf.IExtensible
	{
		private int _key;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"key", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int key
		{
			get { return _key; }
			set { _key = value; }
		}
		private int _value;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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

	/// <summary>
	/// type, name and count are independent optional fields under tags 1 to 3. A missing name reads
	/// back as "" and a missing count as 0.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MsgActGoodsCfg")]
	public class MsgActGoodsCfg : global::ProtoBuf.IExtensible
	{
		private int _type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		private string _name = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string name
		{
			get { return _name; }
			set { _name = value; }
		}
		private int _count;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// CMsgGoods and CMsgDropGoods declare the same fields under the same tags, so bytes written by
	/// one read correctly as the other. They differ only in contract name.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgGoods")]
	public class CMsgGoods : global::ProtoBuf.IExtensible
	{
		private string _oriName = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"oriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string oriName
		{
			get { return _oriName; }
			set { _oriName = value; }
		}
		private int _count;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Same layout as CMsgGoods: a string oriName under tag 1 and an int count under tag 2.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgDropGoods")]
	public class CMsgDropGoods : global::ProtoBuf.IExtensible
	{
		private string _oriName = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"oriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string oriName
		{
			get { return _oriName; }
			set { _oriName = value; }
		}
		private int _count;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Keeps count under tag 2 like the goods messages, but tag 1 here is an int roleid rather than
	/// a string. Bytes from a goods message therefore do not read as this one.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CMsgDropRoles")]
	public class CMsgDropRoles : global::ProtoBuf.IExtensible
	{
		private int _roleid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"roleid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int roleid
		{
			get { return _roleid; }
			set { _roleid = value; }
		}
		private int _count;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int count
		{
			get { return _count; }
			set { _count = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// Only E_ET_SUCCESS, with wire value 0, is declared. 0 is also default(ErrorType), so an unset
	/// field of this type and one set to success are the same.
	/// </summary>
	[global::ProtoBuf.ProtoContract(Name=@"ErrorType")]
	public enum ErrorType
	{
		[global::ProtoBuf.ProtoEnum(Name=@"E_ET_SUCCESS", Value=0)]
		E_ET_SUCCESS = 0
	}
}
