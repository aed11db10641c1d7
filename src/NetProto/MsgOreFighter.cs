/*
 * Describes one fighter as found in MsgOreUnion.fighter, using seven optional fields. These are
 * pl_guid, name, u_guid and win_count as varints, restore_time and dead_time as four-byte floats,
 * and an OreFightState. Each field is omitted while it holds its DefaultValue, and the field
 * initializers match those defaults.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgOreFighter")]
    public class MsgOreFighter : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Initialized to "" to agree with DefaultValue(""), so name is never null unless a caller
        /// sets it so.
        /// </summary>
        private string _name = "";
        /// <summary>
        /// Starts at OFS_NORMAL, the same value as the DefaultValue on state. A fighter read
        /// without field 6 therefore matches a freshly built one.
        /// </summary>
        private OreFightState _state = OreFightState.OFS_NORMAL;
        private float _restore_time;
        private uint _pl_guid;
        /// <summary>
        /// A signed int here, while the ids in MsgOreUnion (guid) are uint. Moving a value between
        /// the two types needs an explicit cast.
        /// </summary>
        private int _u_guid;
        private int _win_count;
        private float _dead_time;

        [ProtoMember(1, IsRequired=false, Name="pl_guid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint pl_guid
        {
            get
            {
                return this._pl_guid;
            }
            set
            {
                this._pl_guid = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="name", DataFormat=DataFormat.Default), DefaultValue("")]
        public string name
        {
            get
            {
                return this._name;
            }
            set
            {
                this._name = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="u_guid", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int u_guid
        {
            get
            {
                return this._u_guid;
            }
            set
            {
                this._u_guid = value;
            }
        }

        /// <summary>
        /// FixedSize: always four bytes when written, and 0f is the default that is not written.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="restore_time", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float restore_time
        {
            get
            {
                return this._restore_time;
            }
            set
            {
                this._restore_time = value;
            }
        }

        /// <summary>
        /// A negative win_count would cost ten bytes as a TwosComplement varint; zero is not
        /// written.
        /// </summary>
        [ProtoMember(5, IsRequired=false, Name="win_count", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int win_count
        {
            get
            {
                return this._win_count;
            }
            set
            {
                this._win_count = value;
            }
        }

        [ProtoMember(6, IsRequired=false, Name="state", DataFormat=DataFormat.TwosComplement), DefaultValue(OreFightState.OFS_NORMAL)]
        public OreFightState state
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
        /// Same four-byte float encoding as restore_time, under field 7.
        /// </summary>
        [ProtoMember(7, IsRequired=false, Name="dead_time", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float dead_time
        {
            get
            {
                return this._dead_time;
            }
            set
            {
                this._dead_time = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
