/*
 * Describes one guard entry, as found in MsgOreUnion.guard. It holds an unsigned guid, a name, an
 * unsigned fightv and an EUnionJob under fields 1 to 4. Each member is optional on the wire and is
 * omitted while it holds its DefaultValue.
 */
namespace NetProto
{
    using System;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgGuardInfo")]
    public class MsgGuardInfo : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// Starts as "" to match DefaultValue(""), so an empty name is not written and a message
        /// without field 2 reads back as "" rather than null.
        /// </summary>
        private string _name = "";
        private uint _guid;
        private uint _fightv;
        private EUnionJob _job;

        [ProtoMember(1, IsRequired=false, Name="guid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint guid
        {
            get
            {
                return this._guid;
            }
            set
            {
                this._guid = value;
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

        /// <summary>
        /// Unsigned varint: fightv = 100 takes one byte and 20000 takes three, since each byte
        /// carries seven bits.
        /// </summary>
        [ProtoMember(3, IsRequired=false, Name="fightv", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint fightv
        {
            get
            {
                return this._fightv;
            }
            set
            {
                this._fightv = value;
            }
        }

        /// <summary>
        /// The enum is written as a varint of its underlying value and is skipped while it equals
        /// EUJ_NONE.
        /// </summary>
        [ProtoMember(4, IsRequired=false, Name="job", DataFormat=DataFormat.TwosComplement), DefaultValue(EUnionJob.EUJ_NONE)]
        public EUnionJob job
        {
            get
            {
                return this._job;
            }
            set
            {
                this._job = value;
            }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
