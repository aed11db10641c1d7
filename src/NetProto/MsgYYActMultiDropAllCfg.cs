/*
 * Holds a list of MsgYYActMultiDropCfg under tag 1 as a protobuf-net message, with no other
 * fields. Decoding appends each entry to the getter-only onecfg list, which starts empty and is
 * never null.
 */
using System;
namespace NetProto
{
    [Serializable]
    [global::ProtoBuf.ProtoContractAttribute(Name = "MsgYYActMultiDropAllCfg")]
    public class MsgYYActMultiDropAllCfg : global::ProtoBuf.IExtensible
    {
        public MsgYYActMultiDropAllCfg()
        {
        }

        /// <summary>
        /// Nothing here keeps systemtype values unique across entries. Two entries with the same
        /// systemtype both survive encoding and decoding, so any lookup by systemtype must decide
        /// which one wins.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgYYActMultiDropCfg> _onecfg = new global::System.Collections.Generic.List<NetProto.MsgYYActMultiDropCfg>();

        [global::ProtoBuf.ProtoMemberAttribute(1, Name = "onecfg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgYYActMultiDropCfg> onecfg
        {
            get
            {
                return this._onecfg;
            }
        }
        private global::ProtoBuf.IExtension extensionObject;

        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
