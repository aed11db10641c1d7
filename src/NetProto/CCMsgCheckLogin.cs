/*
 * Protobuf-net message with an int sessionId at tag 1, a string speciaStr at tag 2, and a nested
 * CCMsgAccountEnter at tag 3. The nested message is written as a length-prefixed sub-message.
 */
namespace NetProto
{
	using global::System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgCheckLogin")]
	public class CCMsgCheckLogin : global::ProtoBuf.IExtensible
	{
		private int _sessionId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sessionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int sessionId
		{
			get { return _sessionId; }
			set { _sessionId = value; }
		}
		private string _speciaStr = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"speciaStr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string speciaStr
		{
			get { return _speciaStr; }
			set { _speciaStr = value; }
		}
		/// <summary>
		/// Unlike the string fields, this starts as null and stays null after decoding a message
		/// that lacks tag 3. Code reading accountEnter.account must check for null first. While the
		/// field is null, the serializer writes nothing for it.
		/// </summary>
		private CCMsgAccountEnter _accountEnter = null;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"accountEnter", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(null)]
		public CCMsgAccountEnter accountEnter
		{
			get { return _accountEnter; }
			set { _accountEnter = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
