/*
 * Reports an event between two unions. It holds t_u_guid and s_u_guid under fields 1 and 2, an
 * unsigned num under field 3, a pl_name string under field 4 and pl_guid under field 5. Every
 * member is optional and omitted while it equals its default, so a message with all defaults
 * encodes to zero bytes.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgTuXiEnd")]
    public class MsgTuXiEnd : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Starts as "" to match DefaultValue(""), so an absent field 4 reads back as "".
        /// </summary>
        private string _pl_name = "";
        private uint _t_u_guid;
        private uint _s_u_guid;
        private uint _num;
        private uint _pl_guid;

        [ProtoMember(1, IsRequired=false, Name="t_u_guid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint t_u_guid
        {
            get
            {
                return this._t_u_guid;
            }
            set
            {
                this._t_u_guid = value;
            }
        }

        [ProtoMember(2, IsRequired=false, Name="s_u_guid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint s_u_guid
        {
            get
            {
                return this._s_u_guid;
            }
            set
            {
                this._s_u_guid = value;
            }
        }

        /// <summary>
        /// Unsigned varint: num = 127 takes one byte and num = 128 takes two.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="num", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint num
        {
            get
            {
                return this._num;
            }
            set
            {
                this._num = value;
            }
        }

        /// <summary>
        /// Strings are written as a length prefix followed by UTF-8 bytes, and an empty name is
        /// skipped.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="pl_name", DataFormat=DataFormat.Default), DefaultValue("")]
        public string pl_name
        {
            get
            {
                return this._pl_name;
            }
            set
            {
                this._pl_name = value;
            }
        }

        [ProtoMember(5, IsRequired=false, Name="pl_guid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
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
