/*
 * Wraps one repeated field, cfg, of MsgInt messages under field 1, so a whole list travels as one
 * message.
 */
namespace NetProto
{
    using System;
    using System.Collections.Generic;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgGuardCfg")]
    public class MsgGuardCfg : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Readonly and pre-created, so cfg is never null and deserialization appends to it.
        /// </summary>
        private readonly List<MsgInt> _cfg = new List<MsgInt>();

        [ProtoMember(1, Name="cfg", DataFormat=DataFormat.Default)]
        public List<MsgInt> cfg
        {
            get
            {
                return this._cfg;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
