/*
 * Protobuf-net message with five optional fields: ints sessionId and checkResult at tags 1 and 2,
 * then strings account, deviceId and extraParm at tags 3 to 5. account and deviceId reuse names
 * from CCMsgAccountEnter but sit at different tags here, 3 and 4 instead of 1 and 5. Values must
 * therefore be copied property by property, not by re-reading one message's bytes as the other.
 */
namespace NetProto
{
	using global::System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgCheckLogin_Ret")]
	public class CCMsgCheckLogin_Ret : global::ProtoBuf.IExtensible
	{
		private int _sessionId;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sessionId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int sessionId
		{
			get { return _sessionId; }
			set { _sessionId = value; }
		}
		/// <summary>
		/// A checkResult of 0 is the default and is never written, so a receiver cannot tell an
		/// explicit 0 from an absent field.
		/// </summary>
		private int _checkResult;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"checkResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int checkResult
		{
			get { return _checkResult; }
			set { _checkResult = value; }
		}
		private string _account = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account
		{
			get { return _account; }
			set { _account = value; }
		}
		private string _deviceId = "";
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"deviceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string deviceId
		{
			get { return _deviceId; }
			set { _deviceId = value; }
		}
		/// <summary>
		/// Opaque text to this class; nothing here parses or validates it.
		/// </summary>
		private string _extraParm = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"extraParm", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string extraParm
		{
			get { return _extraParm; }
			set { _extraParm = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
