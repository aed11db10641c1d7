/*
 * Protobuf-net message with five optional fields tagged 1 to 5: four strings and one integer. Each
 * field starts at its default, either an empty string or 0. Each also carries a matching
 * DefaultValue, so the serializer leaves out any field still at that value. A reader therefore
 * cannot tell an unset field from one set to "" or 0. CCMsgCheckLogin embeds an instance of this
 * message as its field 3.
 */
namespace NetProto
{
	using global::System;
	using global::System.Collections.Generic;
	using global::ProtoBuf;
	
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"CCMsgAccountEnter")]
	public class CCMsgAccountEnter : global::ProtoBuf.IExtensible
	{
		private string _account = "";
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account
		{
			get { return _account; }
			set { _account = value; }
		}
		private string _password = "";
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"password", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string password
		{
			get { return _password; }
			set { _password = value; }
		}
		private string _token = "";
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"token", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string token
		{
			get { return _token; }
			set { _token = value; }
		}
		private int _sdkNo;
		/// <summary>
		/// Written as a plain varint under TwosComplement, so a small positive value takes one byte
		/// and any negative value takes ten.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sdkNo", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int sdkNo
		{
			get { return _sdkNo; }
			set { _sdkNo = value; }
		}
		private string _deviceId = "";
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"deviceId", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string deviceId
		{
			get { return _deviceId; }
			set { _deviceId = value; }
		}
		/// <summary>
		/// Holds fields whose tags this class does not declare, so such fields can be read in and
		/// written back out. Extensible.GetExtensionObject creates this storage lazily, only when
		/// createIfMissing is true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
			{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
