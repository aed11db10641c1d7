/*
 * Protobuf-net message with one optional integer, playerGuid, at tag 1. A value of 0 matches its
 * DefaultValue and is not written, so an empty message and one carrying 0 decode the same.
 */
namespace NetProto
{
	using global::System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgBillCheckPay")]
	public class CCMsgBillCheckPay : global::ProtoBuf.IExtensible
	{
		private int _playerGuid;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"playerGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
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
