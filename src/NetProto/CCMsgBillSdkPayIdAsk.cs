/*
 * Protobuf-net message with three optional fields: serverId and orderType as varint ints at tags 1
 * and 2, and account as a string at tag 3. Defaults of 0 and "" are left off the wire. A message
 * with all three at default and no extension data therefore serializes to zero bytes.
 */
namespace NetProto
{
	using global::System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgBillSdkPayIdAsk")]
	public class CCMsgBillSdkPayIdAsk : global::ProtoBuf.IExtensible
	{
		private int _serverId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"serverId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int serverId
		{
			get { return _serverId; }
			set { _serverId = value; }
		}
		private int _orderType;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"orderType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int orderType
		{
			get { return _orderType; }
			set { _orderType = value; }
		}
		/// <summary>
		/// Starts as "" rather than null, so reading a decoded message that lacked tag 3 gives an
		/// empty string.
		/// </summary>
		private string _account = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account
		{
			get { return _account; }
			set { _account = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
