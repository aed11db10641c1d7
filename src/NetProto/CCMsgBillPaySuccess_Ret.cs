/*
 * Protobuf-net message with eight optional fields tagged 1 to 8: orderID and genTime are strings
 * and the other six are ints. Each field starts at "" or 0 and is left off the wire while it holds
 * that default. A receiver therefore sees 0 for any int the sender omitted. It cannot tell a
 * payState or payFee of 0 apart from a missing one.
 */
namespace NetProto
{
	using global::System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgBillPaySuccess_Ret")]
	public class CCMsgBillPaySuccess_Ret : global::ProtoBuf.IExtensible
	{
		private string _orderID = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"orderID", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string orderID
		{
			get { return _orderID; }
			set { _orderID = value; }
		}
		private int _playerGuid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int playerGuid
		{
			get { return _playerGuid; }
			set { _playerGuid = value; }
		}
		private int _orderType;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"orderType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int orderType
		{
			get { return _orderType; }
			set { _orderType = value; }
		}
		/// <summary>
		/// Carried as free text: nothing here parses or checks its format, so any string
		/// round-trips unchanged, even one that is not a time.
		/// </summary>
		private string _genTime = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"genTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string genTime
		{
			get { return _genTime; }
			set { _genTime = value; }
		}
		private int _payState;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"payState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int payState
		{
			get { return _payState; }
			set { _payState = value; }
		}
		/// <summary>
		/// A 32-bit signed int, ranging from -2147483648 to 2147483647. A negative value is still
		/// encoded, but as a ten-byte varint.
		/// </summary>
		private int _payFee;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"payFee", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int payFee
		{
			get { return _payFee; }
			set { _payFee = value; }
		}
		private int _payNo;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"payNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int payNo
		{
			get { return _payNo; }
			set { _payNo = value; }
		}
		private int _daijin;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"daijin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int daijin
		{
			get { return _daijin; }
			set { _daijin = value; }
		}
		/// <summary>
		/// Unknown-field storage: tags above 8 from a sender with a larger contract are kept here
		/// rather than dropped.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
