/*
 * Asks to join an area at a given level. It carries the level under field 1, an optional nested
 * MsgOreUnion under field 2 and an unsigned pl_guid under field 3.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgJoinArea")]
    public class MsgJoinArea : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Starts null. With DefaultValue(null), nothing is written for field 2 while u is null,
        /// and a message lacking field 2 leaves u null, so readers must check it before use.
        /// </summary>
        private MsgOreUnion _u;
        private int _level;
        private uint _pl_guid;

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
        /// A nested message is written as a length-prefixed block holding MsgOreUnion's own fields.
        /// </summary>
        [ProtoMember(2, IsRequired=false, Name="u", DataFormat=DataFormat.Default), DefaultValue((string) null)]
        public MsgOreUnion u
        {
            get
            {
                return this._u;
            }
            set
            {
                this._u = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="pl_guid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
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

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
