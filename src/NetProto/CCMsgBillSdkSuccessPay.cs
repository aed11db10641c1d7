/*
 * Protobuf-net message pairing a string orderId at tag 1 with an int playerGuid at tag 2, both
 * optional and omitted at their defaults. These tags match orderID and playerGuid in
 * CCMsgBillPaySuccess_Ret. Bytes of that message decode here with those two values filled, and its
 * tags 3 to 8 land in the extension object.
 */
namespace NetProto
{
	using global::System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgBillSdkSuccessPay")]
	public class CCMsgBillSdkSuccessPay : global::ProtoBuf.IExtensible
	{
		private string _orderId = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"orderId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string orderId
		{
			get { return _orderId; }
			set { _orderId = value; }
		}
		private int _playerGuid;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"playerGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int playerGuid
		{
			get { return _playerGuid; }
			set { _playerGuid = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
