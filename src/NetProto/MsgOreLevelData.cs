/*
 * Groups the area entries of one level. It holds an int level under field 1 and a repeated
 * MsgAreaData list under field 2. Instances are the elements of MsgOreAllData.data.
 */
namespace NetProto
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgOreLevelData")]
    public class MsgOreLevelData : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Readonly and never null; deserialization appends to it.
        /// </summary>
        private readonly List<MsgAreaData> _area = new List<MsgAreaData>();
        private int _level;

        [ProtoMember(1, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int level
        {
            get
            {
                return this._level;
            }
            set
            {
                this._level = value;
            }
        }

        /// <summary>
        /// The repeated field has no DefaultValue: an empty list writes nothing, and each element
        /// is written as its own field-2 entry.
        /// </summary>
        [ProtoMember(2, Name="area", DataFormat=DataFormat.Default)]
        public List<MsgAreaData> area
        {
            get
            {
                return this._area;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
