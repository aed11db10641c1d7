/*
 * Sits at the top of a nesting. The data list holds MsgOreLevelData entries, each of which holds
 * MsgAreaData entries, and each of those holds MsgOreUnion entries. The message also carries a
 * tuxi_start flag under field 2 and a tuxi_open double under field 3.
 */
namespace NetProto
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgOreAllData")]
    public class MsgOreAllData : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Readonly and pre-created; field-1 elements read from the wire are appended in arrival
        /// order.
        /// </summary>
        private readonly List<MsgOreLevelData> _data = new List<MsgOreLevelData>();
        private bool _tuxi_start;
        private double _tuxi_open;

        [ProtoMember(1, Name="data", DataFormat=DataFormat.Default)]
        public List<MsgOreLevelData> data
        {
            get
            {
                return this._data;
            }
        }

        /// <summary>
        /// A bool is written as a varint 0 or 1; because false is the default, only true reaches
        /// the wire.
        /// </summary>
        [DefaultValue(false), ProtoMember(2, IsRequired=false, Name="tuxi_start", DataFormat=DataFormat.Default)]
        public bool tuxi_start
        {
            get
            {
                return this._tuxi_start;
            }
            set
            {
                this._tuxi_start = value;
            }
        }

        /// <summary>
        /// Skipped on write while it equals 0.0.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="tuxi_open", DataFormat=DataFormat.TwosComplement), DefaultValue((double) 0.0)]
        public double tuxi_open
        {
            get
            {
                return this._tuxi_open;
            }
            set
            {
                this._tuxi_open = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
