/*
 * Bundles a list of MsgYYActCfg entries (tag 1), an int version (tag 2) and one optional
 * MsgPlayerYYActData (tag 3) into a single protobuf-net message. Decoding fills the getter-only
 * cfgs list in place, sets version, and leaves palyer_data null when tag 3 is absent. Tags the
 * class does not declare are kept in extensionObject, so they survive a decode followed by a
 * re-encode.
 */
using System;
namespace NetProto
{
    [Serializable]
    [global::ProtoBuf.ProtoContractAttribute(Name = "MsgAllYYActCfg")]
    public class MsgAllYYActCfg : global::ProtoBuf.IExtensible
    {
        public MsgAllYYActCfg()
        {
        }

        /// <summary>
        /// The field is readonly, so the list instance is never replaced. protobuf-net appends each
        /// decoded element to it, so merging a second payload into the same object adds entries
        /// after the existing ones instead of replacing them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgYYActCfg> _cfgs = new global::System.Collections.Generic.List<NetProto.MsgYYActCfg>();

        [global::ProtoBuf.ProtoMemberAttribute(1, Name = "cfgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgYYActCfg> cfgs
        {
            get
            {
                return this._cfgs;
            }
        }

        private int _version;

        /// <summary>
        /// IsRequired is false and the default is 0, so a version of 0 is not written at all. A
        /// receiver cannot tell an explicit 0 from an absent field.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = "version", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValueAttribute(0)]
        public int version
        {
            get
            {
                return this._version;
            }
            set
            {
                this._version = value;
            }
        }

        private NetProto.MsgPlayerYYActData _palyer_data;

        /// <summary>
        /// This stays null unless tag 3 arrives or a caller assigns it, so readers must null-check
        /// it before use.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = "palyer_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(null)]
        public NetProto.MsgPlayerYYActData palyer_data
        {
            get
            {
                return this._palyer_data;
            }
            set
            {
                this._palyer_data = value;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
