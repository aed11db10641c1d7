/*
 * Records one log entry as found in MsgOreUnion.logs. It holds an OreLogType under field 1, a
 * repeated list of strings under field 2 and an unsigned 64-bit time under field 3.
 */
namespace NetProto
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgOreLog")]
    public class MsgOreLog : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Readonly and pre-created; each string read from field 2 is appended in order.
        /// </summary>
        private readonly List<string> _params = new List<string>();
        /// <summary>
        /// Starts at OLT_TUXI, matching the DefaultValue on type, so that value is never written
        /// and an absent field 1 reads back as OLT_TUXI.
        /// </summary>
        private OreLogType _type = OreLogType.OLT_TUXI;
        private ulong _time;

        [ProtoMember(1, IsRequired=false, Name="type", DataFormat=DataFormat.TwosComplement), DefaultValue(OreLogType.OLT_TUXI)]
        public OreLogType type
        {
            get
            {
                return this._type;
            }
            set
            {
                this._type = value;
            }
        }

        /// <summary>
        /// The C# name needs the @ prefix because params is a keyword; the wire name stays "params"
        /// via Name.
        /// </summary>
        [ProtoMember(2, Name="params", DataFormat=DataFormat.Default)]
        public List<string> @params
        {
            get
            {
                return this._params;
            }
        }

        /// <summary>
        /// A ulong varint uses seven bits per byte: a value of 2^40 takes six bytes, and the
        /// largest values take ten.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="time", DataFormat=DataFormat.TwosComplement), DefaultValue((float) 0f)]
        public ulong time
        {
            get
            {
                return this._time;
            }
            set
            {
                this._time = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
