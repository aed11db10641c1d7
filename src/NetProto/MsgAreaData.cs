/*
 * Holds one area's state as a protobuf-net message. The message contains a repeated list of
 * MsgOreUnion entries under field 1, the integers hp, owner, index and level under fields 2 to 5,
 * a float version under field 6 and a WarOfOreState under field 7. Instances are the elements of
 * MsgOreLevelData.area. Each scalar with IsRequired=false and a DefaultValue is left off the wire
 * while it equals that default, and a reader then sees the default again.
 */
namespace NetProto
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgAreaData")]
    public class MsgAreaData : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Readonly and created up front, so union is never null. protobuf-net appends each
        /// incoming field-1 element to this existing list, so reading into a reused instance adds
        /// to its contents.
        /// </summary>
        private readonly List<MsgOreUnion> _union = new List<MsgOreUnion>();
        /// <summary>
        /// Starts at WOOS_PEACE to match the DefaultValue on state, so a new instance and one read
        /// from data without field 7 agree.
        /// </summary>
        private WarOfOreState _state = WarOfOreState.WOOS_PEACE;
        private int _hp;
        private int _owner;
        private int _index;
        private int _level;
        private float _version;

        [ProtoMember(1, Name="union", DataFormat=DataFormat.Default)]
        public List<MsgOreUnion> union
        {
            get
            {
                return this._union;
            }
        }

        /// <summary>
        /// TwosComplement writes a plain varint: hp = 300 takes two bytes, while a negative hp such
        /// as -1 takes ten.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="hp", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int hp
        {
            get
            {
                return this._hp;
            }
            set
            {
                this._hp = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="owner", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int owner
        {
            get
            {
                return this._owner;
            }
            set
            {
                this._owner = value;
            }
        }

        [ProtoMember(4, IsRequired=false, Name="index", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int index
        {
            get
            {
                return this._index;
            }
            set
            {
                this._index = value;
            }
        }

        [ProtoMember(5, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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
        /// FixedSize writes version as a four-byte float whatever its value, and 0f is not written
        /// at all.
        /// </summary>
        [ProtoMember(6, IsRequired=false, Name="version", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float version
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

        [DefaultValue(WarOfOreState.WOOS_PEACE), ProtoMember(7, IsRequired=false, Name="state", DataFormat=DataFormat.TwosComplement)]
        public WarOfOreState state
        {
            get
            {
                return this._state;
            }
            set
            {
                this._state = value;
            }
        }

        /// <summary>
        /// Keeps any fields this class does not map, so they survive a read and write round trip;
        /// the store is created only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
