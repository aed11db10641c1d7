/*
 * Carries everything about one union inside an area. It holds scalar fields 1 to 19 and 21, 23 and
 * 24, plus three repeated child lists. These are guard (MsgGuardInfo) under field 20, logs
 * (MsgOreLog) under field 22 and fighter (MsgOreFighter) under field 25. Instances appear in
 * MsgAreaData.union and as MsgJoinArea.u. Each scalar is optional and is skipped while it equals
 * its DefaultValue, and the initializers for the string fields match those defaults.
 */
namespace NetProto
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using ProtoBuf;
    using ProtoBuf.Meta;

    [Serializable, ProtoContract(Name="MsgOreUnion")]
    public class MsgOreUnion : IExtensible
    {
        private IExtension extensionObject;
        /// <summary>
        /// The three strings start as "" to match DefaultValue(""), so an unset or absent string
        /// reads as "" rather than null.
        /// </summary>
        private string _res = "";
        private string _name = "";
        private string _leader = "";
        /// <summary>
        /// The three lists are readonly and pre-created, so they are never null; deserialization
        /// appends to them rather than replacing them.
        /// </summary>
        private readonly List<MsgGuardInfo> _guard = new List<MsgGuardInfo>();
        private readonly List<MsgOreLog> _logs = new List<MsgOreLog>();
        private readonly List<MsgOreFighter> _fighter = new List<MsgOreFighter>();
        private uint _guid;
        private int _level;
        /// <summary>
        /// Signed, unlike fightv in MsgGuardInfo; a negative fight_v is valid here but costs ten
        /// bytes on the wire.
        /// </summary>
        private int _fight_v;
        private int _energy;
        private int _ore_level;
        private int _area;
        private int _pos;
        /// <summary>
        /// Unsigned, so it cannot go below zero; subtracting past zero wraps to a large value.
        /// </summary>
        private uint _restore;
        /// <summary>
        /// The three float fields (restore_time, tu_xi_end_time, union_restore) are written as
        /// fixed four-byte values, and 0f is not written.
        /// </summary>
        private float _restore_time;
        private float _tu_xi_end_time;
        private uint _hurt;
        private float _union_restore;
        private int _mine_ore;
        private int _tuxi_ore;
        private int _lost_ore;
        private int _been_tuxi_count;
        private uint _leader_guid;
        private bool _show;
        private double _join_time;

        /// <summary>
        /// Fields 1 to 15 have a one-byte tag. Field 16 (0x10) onward needs two bytes, because the
        /// tag is the field number shifted left by three: 16 &lt;&lt; 3 = 128, which exceeds the
        /// one-byte varint limit of 127.
        /// </summary>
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

        [ProtoMember(2, IsRequired=false, Name="res", DataFormat=DataFormat.Default), DefaultValue("")]
        public string res
        {
            get
            {
                return this._res;
            }
            set
            {
                this._res = value;
            }
        }

        [ProtoMember(3, IsRequired=false, Name="name", DataFormat=DataFormat.Default), DefaultValue("")]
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

        [ProtoMember(4, IsRequired=false, Name="level", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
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

        [ProtoMember(5, IsRequired=false, Name="fight_v", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int fight_v
        {
            get
            {
                return this._fight_v;
            }
            set
            {
                this._fight_v = value;
            }
        }

        [ProtoMember(6, IsRequired=false, Name="energy", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int energy
        {
            get
            {
                return this._energy;
            }
            set
            {
                this._energy = value;
            }
        }

        [ProtoMember(7, IsRequired=false, Name="leader", DataFormat=DataFormat.Default), DefaultValue("")]
        public string leader
        {
            get
            {
                return this._leader;
            }
            set
            {
                this._leader = value;
            }
        }

        [ProtoMember(8, IsRequired=false, Name="ore_level", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int ore_level
        {
            get
            {
                return this._ore_level;
            }
            set
            {
                this._ore_level = value;
            }
        }

        [ProtoMember(9, IsRequired=false, Name="area", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int area
        {
            get
            {
                return this._area;
            }
            set
            {
                this._area = value;
            }
        }

        /// <summary>
        /// A signed int here, but an unsigned uint in MsgReqCreateGuard; copying between the two
        /// needs an explicit cast.
        /// </summary>
        [ProtoMember(10, IsRequired=false, Name="pos", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int pos
        {
            get
            {
                return this._pos;
            }
            set
            {
                this._pos = value;
            }
        }

        [ProtoMember(11, IsRequired=false, Name="restore", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint restore
        {
            get
            {
                return this._restore;
            }
            set
            {
                this._restore = value;
            }
        }

        [ProtoMember(12, IsRequired=false, Name="restore_time", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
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

        [ProtoMember(13, IsRequired=false, Name="tu_xi_end_time", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float tu_xi_end_time
        {
            get
            {
                return this._tu_xi_end_time;
            }
            set
            {
                this._tu_xi_end_time = value;
            }
        }

        [ProtoMember(14, IsRequired=false, Name="hurt", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint hurt
        {
            get
            {
                return this._hurt;
            }
            set
            {
                this._hurt = value;
            }
        }

        [ProtoMember(15, IsRequired=false, Name="union_restore", DataFormat=DataFormat.FixedSize), DefaultValue(0f)]
        public float union_restore
        {
            get
            {
                return this._union_restore;
            }
            set
            {
                this._union_restore = value;
            }
        }

        /// <summary>
        /// Fields 0x10 to 0x13 are field numbers 16 to 19, all written as varints with two-byte
        /// tags.
        /// </summary>
        [ProtoMember(0x10, IsRequired=false, Name="mine_ore", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int mine_ore
        {
            get
            {
                return this._mine_ore;
            }
            set
            {
                this._mine_ore = value;
            }
        }

        [ProtoMember(0x11, IsRequired=false, Name="tuxi_ore", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int tuxi_ore
        {
            get
            {
                return this._tuxi_ore;
            }
            set
            {
                this._tuxi_ore = value;
            }
        }

        [ProtoMember(0x12, IsRequired=false, Name="lost_ore", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int lost_ore
        {
            get
            {
                return this._lost_ore;
            }
            set
            {
                this._lost_ore = value;
            }
        }

        [ProtoMember(0x13, IsRequired=false, Name="been_tuxi_count", DataFormat=DataFormat.TwosComplement), DefaultValue(0)]
        public int been_tuxi_count
        {
            get
            {
                return this._been_tuxi_count;
            }
            set
            {
                this._been_tuxi_count = value;
            }
        }

        /// <summary>
        /// Field 20 sits between 0x13 (19) and 0x15 (21); each guard element is a length-prefixed
        /// MsgGuardInfo.
        /// </summary>
        [ProtoMember(20, Name="guard", DataFormat=DataFormat.Default)]
        public List<MsgGuardInfo> guard
        {
            get
            {
                return this._guard;
            }
        }

        /// <summary>
        /// Field 21, an unsigned varint, omitted while zero.
        /// </summary>
        [ProtoMember(0x15, IsRequired=false, Name="leader_guid", DataFormat=DataFormat.TwosComplement), DefaultValue((long) 0L)]
        public uint leader_guid
        {
            get
            {
                return this._leader_guid;
            }
            set
            {
                this._leader_guid = value;
            }
        }

        /// <summary>
        /// Field 22; each log is written as its own length-prefixed MsgOreLog entry.
        /// </summary>
        [ProtoMember(0x16, Name="logs", DataFormat=DataFormat.Default)]
        public List<MsgOreLog> logs
        {
            get
            {
                return this._logs;
            }
        }

        /// <summary>
        /// Field 23; only true is written, since false is the default.
        /// </summary>
        [DefaultValue(false), ProtoMember(0x17, IsRequired=false, Name="show", DataFormat=DataFormat.Default)]
        public bool show
        {
            get
            {
                return this._show;
            }
            set
            {
                this._show = value;
            }
        }

        /// <summary>
        /// Field 24; omitted while it equals 0.0.
        /// </summary>
        [ProtoMember(0x18, IsRequired=false, Name="join_time", DataFormat=DataFormat.TwosComplement), DefaultValue((double) 0.0)]
        public double join_time
        {
            get
            {
                return this._join_time;
            }
            set
            {
                this._join_time = value;
            }
        }

        /// <summary>
        /// Field 25, the highest number in this message; each fighter is a length-prefixed
        /// MsgOreFighter.
        /// </summary>
        [ProtoMember(0x19, Name="fighter", DataFormat=DataFormat.Default)]
        public List<MsgOreFighter> fighter
        {
            get
            {
                return this._fighter;
            }
        }

        /// <summary>
        /// Holds fields this class does not map, such as field numbers above 25, so they survive a
        /// round trip.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
        }
    }
}
