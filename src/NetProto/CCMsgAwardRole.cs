/*
 * Protocol-buffer message with four optional members, read and written by protobuf-net through the
 * ProtoMember field numbers rather than the property names. Each member whose value equals its
 * declared default (0 or the empty string) is left out of the encoded bytes. A decoder that finds
 * a member absent keeps the initializer value, so both sides end up with the same result.
 */
using System;
using System.ComponentModel;
using ProtoBuf;

namespace NetProto
{
    [Serializable, ProtoContract(Name=@"CCMsgAwardRole")]
    public class  CCMsgAwardRole : IExtensible
    {
        private int _index;
        [ProtoMember(1, IsRequired = false, Name=@"index", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int index
        {
            get { return _index; }
            set { _index = value; }
        }

        private int _star;
        [ProtoMember(2, IsRequired = false, Name=@"star", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        private int _suiPianCount;
        [ProtoMember(3, IsRequired = false, Name=@"suiPianCount", DataFormat = DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int suiPianCount
        {
            get { return _suiPianCount; }
            set { _suiPianCount = value; }
        }

        /// <summary>
        /// Initialized to the empty string so an absent field 4 reads back as "" rather than null;
        /// when present it is written after tag byte 0x22, that is (4 &lt;&lt; 3) | 2 for a
        /// length-delimited field.
        /// </summary>
        private string _suiPianName = "";
        [ProtoMember(4, IsRequired = false, Name=@"suiPianName", DataFormat = DataFormat.Default)]
        [DefaultValue("")]
        public string suiPianName
        {
            get { return _suiPianName; }
            set { _suiPianName = value; }
        }
        IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
