/*
 * Defines the protobuf-net message contracts for teams, team members, item and currency deductions
 * and card-box openings; the classes hold data only and have no behaviour. Each class is a plain
 * mutable bag of properties, and each property carries a fixed tag number that the serializer uses
 * in place of the property name on the wire. Three classes nest others: MsgOneTeamInfo holds a
 * list of MsgTeamPlayerInfo, MsgChangeTeamPlayerInfo holds a list of MsgTeamPlayerChangeInfo, and
 * CCMsgOpenCardBaoXiang_Ret holds a list of CCMsgCardInfo plus one CCMsgOpenBaoXiang_Ret. Every
 * class implements IExtensible, so fields this code does not know are kept and written back out
 * rather than dropped.
 */
using System;
using System.Collections.Generic;
using NetProto;
namespace NetProto
{
    /// <summary>
    /// Describes one team as a whole: its leader, its members and fifteen optional scalar fields.
    /// The contract Name matches the class name, so schema tools see the same message name that C#
    /// code uses. On the wire only the tag numbers from 1 to 15 identify fields. Renumbering or
    /// reusing a tag would make older peers read a value into the wrong property.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgOneTeamInfo")]
    [Serializable]
    public class MsgOneTeamInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The serializer needs a parameterless constructor to create an empty instance before it
        /// fills fields from the stream; fields it does not find keep the initial values set below.
        /// </summary>
        public MsgOneTeamInfo() { }

        /// <summary>
        /// Every int in these contracts uses ZigZag encoding, which maps signed values to small
        /// unsigned ones: 0 becomes 0, -1 becomes 1, 1 becomes 2 and -2 becomes 3. A leaderid of -1
        /// therefore takes one byte on the wire, where a plain varint would take ten. Both sides
        /// must agree on this format, because a reader expecting a plain varint would decode the
        /// byte 1 as 1, not as -1.
        /// </summary>
        private int _leaderid = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"leaderid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int leaderid
        {
            get { return _leaderid; }
            set { _leaderid = value; }
        }
        /// <summary>
        /// Because IsRequired is false and the declared default is false, a false value is left out
        /// of the stream. A missing field reads back as false, so a receiver cannot tell "sent as
        /// false" from "not sent".
        /// </summary>
        private bool _bJoin = default(bool);
        /// <summary>
        /// ProtoMemberAttribute and ProtoMember name the same attribute class, so the two spellings
        /// used in these contracts behave the same way.
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"bJoin", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool bJoin
        {
            get { return _bJoin; }
            set { _bJoin = value; }
        }
        /// <summary>
        /// The repeated field has a getter but no setter, so callers add or remove members on the
        /// list in place. On deserialization the serializer appends decoded items to this existing
        /// list. Merging a second message into the same object therefore concatenates the two
        /// member lists and does not replace the first.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgTeamPlayerInfo> _TeamPlayer = new global::System.Collections.Generic.List<MsgTeamPlayerInfo>();
        /// <summary>
        /// An empty list writes nothing for tag 3. A team with no members and a message that omits
        /// the field decode to the same empty list.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, Name = @"TeamPlayer", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<MsgTeamPlayerInfo> TeamPlayer
        {
            get { return _TeamPlayer; }
        }

        /// <summary>
        /// A teamid of 0 matches the default and is omitted, so 0 is the value a receiver sees when
        /// the sender left the id unset.
        /// </summary>
        private int _teamid = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"teamid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int teamid
        {
            get { return _teamid; }
            set { _teamid = value; }
        }
        /// <summary>
        /// Opt is an opaque int, and this contract places no range on it; any meaning depends on
        /// the code that reads it.
        /// </summary>
        private int _Opt = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Opt", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int Opt
        {
            get { return _Opt; }
            set { _Opt = value; }
        }

        /// <summary>
        /// The field starts as an empty string and the declared default is also empty, so an empty
        /// name is not written. An absent field leaves the property as empty, not null.
        /// </summary>
        private string _leadername = "";
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"leadername", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string leadername
        {
            get { return _leadername; }
            set { _leadername = value; }
        }

        /// <summary>
        /// Several of these messages carry a targetid field, but each tag number belongs to its own
        /// message. Here targetid is tag 7, while in MsgTeamOptToKF it is tag 1.
        /// </summary>
        private int _targetid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"targetid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int targetid
        {
            get { return _targetid; }
            set { _targetid = value; }
        }

        private int _optplayerid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"optplayerid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int optplayerid
        {
            get { return _optplayerid; }
            set { _optplayerid = value; }
        }

        private int _targetplayerid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"targetplayerid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int targetplayerid
        {
            get { return _targetplayerid; }
            set { _targetplayerid = value; }
        }

        /// <summary>
        /// Like bJoin, a false bNeedRobot is never written, and only true values take up space on
        /// the wire.
        /// </summary>
        private bool _bNeedRobot = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name = @"bNeedRobot", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool bNeedRobot
        {
            get { return _bNeedRobot; }
            set { _bNeedRobot = value; }
        }

        private int _exParam = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name = @"exParam", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int exParam
        {
            get { return _exParam; }
            set { _exParam = value; }
        }

        private int _teamtype = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name = @"teamtype", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int teamtype
        {
            get { return _teamtype; }
            set { _teamtype = value; }
        }

        /// <summary>
        /// fightserverid and fightserverregionid are independent fields, and nothing here checks
        /// that they are set together. A receiver may get one of them as 0 while the other has a
        /// value.
        /// </summary>
        private int _fightserverid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name = @"fightserverid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int fightserverid
        {
            get { return _fightserverid; }
            set { _fightserverid = value; }
        }

        private int _fightserverregionid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name = @"fightserverregionid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int fightserverregionid
        {
            get { return _fightserverregionid; }
            set { _fightserverregionid = value; }
        }

        /// <summary>
        /// guid is a ZigZag int like the other ids. Despite its name it holds a 32-bit signed
        /// number.
        /// </summary>
        private int _guid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// Holds fields read from the stream whose tags this class does not declare. The field
        /// stays null until the serializer or a caller asks for it with createIfMissing true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Passes the field by ref so the shared helper can create the extension storage lazily and
        /// store it here. When createIfMissing is false and nothing was stored, the result is null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One entry in MsgOneTeamInfo.TeamPlayer, with nine optional fields. A player with all-default
    /// values (id 0, empty names, zero stats) takes no bytes apart from the enclosing list entry.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgTeamPlayerInfo")]
    [Serializable]
    public class MsgTeamPlayerInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// An empty instance is what the serializer fills for each list entry it decodes.
        /// </summary>
        public MsgTeamPlayerInfo() { }
        /// <summary>
        /// playerid 0 is omitted on the wire, so an entry decoded with playerid 0 may come from a
        /// sender that never set it.
        /// </summary>
        private int _playerid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"playerid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int playerid
        {
            get { return _playerid; }
            set { _playerid = value; }
        }
        /// <summary>
        /// playername and unionname both default to empty strings, not null, so code reading them
        /// can use string members without a null check as long as no caller assigns null.
        /// </summary>
        private string _playername = "";
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"playername", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string playername
        {
            get { return _playername; }
            set { _playername = value; }
        }
        private string _unionname = "";
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"unionname", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string unionname
        {
            get { return _unionname; }
            set { _unionname = value; }
        }
        private int _level = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"level", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int level
        {
            get { return _level; }
            set { _level = value; }
        }
        private int _resid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"resid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int resid
        {
            get { return _resid; }
            set { _resid = value; }
        }

        private int _star = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name = @"star", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }

        private int _fightpow = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name = @"fightpow", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int fightpow
        {
            get { return _fightpow; }
            set { _fightpow = value; }
        }

        /// <summary>
        /// state is a raw int, with no enum attached in this contract.
        /// MsgTeamPlayerChangeInfo.value may carry a new state, but nothing here links the two.
        /// </summary>
        private int _state = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name = @"state", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int state
        {
            get { return _state; }
            set { _state = value; }
        }

        /// <summary>
        /// pos defaults to 0, which is omitted on the wire, so a member at position 0 and a member
        /// with no position decode alike.
        /// </summary>
        private int _pos = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name = @"pos", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int pos
        {
            get { return _pos; }
            set { _pos = value; }
        }
        /// <summary>
        /// Each class keeps its own extension storage, so unknown fields on a nested player entry
        /// stay with that entry.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A small two-field message with a targetid and a count, both ZigZag ints that default to 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgTeamOptToKF")]
    [Serializable]
    public class MsgTeamOptToKF : global::ProtoBuf.IExtensible
    {
        public MsgTeamOptToKF() { }

        private int _targetid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"targetid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int targetid
        {
            get { return _targetid; }
            set { _targetid = value; }
        }
        /// <summary>
        /// A negative count is still encoded compactly by ZigZag, and this contract does not reject
        /// it.
        /// </summary>
        private int _count = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries an acting player's id, a free-form list of strings and a type code.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgOptInfo")]
    [Serializable]
    public class MsgOptInfo : global::ProtoBuf.IExtensible
    {
        public MsgOptInfo() { }

        private int _optplayerid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"optplayerid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int optplayerid
        {
            get { return _optplayerid; }
            set { _optplayerid = value; }
        }
        /// <summary>
        /// A repeated string field with no setter. Decoded strings are appended to this list, and
        /// the list keeps the order in which they arrived on the wire.
        /// </summary>
        private readonly global::System.Collections.Generic.List<string> _info = new global::System.Collections.Generic.List<string>();
        [global::ProtoBuf.ProtoMember(2, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<string> info
        {
            get { return _info; }
        }

        /// <summary>
        /// type is tag 3 here, so its tag does not follow the order of type fields in other
        /// messages.
        /// </summary>
        private int _type = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Describes one field change for a team member as a pair: valuetype says which property
    /// changes, and value holds the new int.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgTeamPlayerChangeInfo")]
    [Serializable]
    public class MsgTeamPlayerChangeInfo : global::ProtoBuf.IExtensible
    {
        public MsgTeamPlayerChangeInfo() { }

        /// <summary>
        /// The initial value and the declared default are both CTPIT_State, so a change of that
        /// kind is not written. A message with no valuetype field therefore decodes as a state
        /// change, not as an unset kind.
        /// </summary>
        private ChangeTeamPlayerInfoType _valuetype = ChangeTeamPlayerInfoType.CTPIT_State;
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"valuetype", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(ChangeTeamPlayerInfoType.CTPIT_State)]
        public ChangeTeamPlayerInfoType valuetype
        {
            get { return _valuetype; }
            set { _valuetype = value; }
        }

        /// <summary>
        /// value is interpreted according to valuetype; 0 is omitted and reads back as 0.
        /// </summary>
        private int _value = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int value
        {
            get { return _value; }
            set { _value = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Groups several member changes into one message, together with the acting player, the team
    /// and its type.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgChangeTeamPlayerInfo")]
    [Serializable]
    public class MsgChangeTeamPlayerInfo : global::ProtoBuf.IExtensible
    {
        public MsgChangeTeamPlayerInfo() { }

        private int _optplayerid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"optplayerid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int optplayerid
        {
            get { return _optplayerid; }
            set { _optplayerid = value; }
        }
        /// <summary>
        /// Changes are appended in wire order, so a receiver that applies them one by one sees them
        /// in the order the sender added them.
        /// </summary>
        private readonly global::System.Collections.Generic.List<MsgTeamPlayerChangeInfo> _info = new global::System.Collections.Generic.List<MsgTeamPlayerChangeInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<MsgTeamPlayerChangeInfo> info
        {
            get { return _info; }
        }

        private int _teamid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"teamid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int teamid
        {
            get { return _teamid; }
            set { _teamid = value; }
        }

        private int _targetid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"targetid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int targetid
        {
            get { return _targetid; }
            set { _targetid = value; }
        }

        /// <summary>
        /// TeamType is spelled with capitals here while MsgOneTeamInfo uses teamtype. The two are
        /// separate fields in separate messages, each with its own tag.
        /// </summary>
        private int _TeamType = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"TeamType", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int TeamType
        {
            get { return _TeamType; }
            set { _TeamType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Reports a join flag for a team together with the acting player.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgChangeTeamJoinInfo")]
    [Serializable]
    public class MsgChangeTeamJoinInfo : global::ProtoBuf.IExtensible
    {
        public MsgChangeTeamJoinInfo() { }

        private int _optplayerid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"optplayerid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int optplayerid
        {
            get { return _optplayerid; }
            set { _optplayerid = value; }
        }
        /// <summary>
        /// join false is omitted, so a receiver reading a message with no tag 2 treats it as false.
        /// </summary>
        private bool _join = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"join", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool join
        {
            get { return _join; }
            set { _join = value; }
        }

        private int _teamid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"teamid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int teamid
        {
            get { return _teamid; }
            set { _teamid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries the acting player and a targetid. Both default to 0 and are omitted when 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgRequestTeamList")]
    [Serializable]
    public class MsgRequestTeamList : global::ProtoBuf.IExtensible
    {
        public MsgRequestTeamList() { }

        private int _optplayerid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"optplayerid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int optplayerid
        {
            get { return _optplayerid; }
            set { _optplayerid = value; }
        }

        private int _targetid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"targetid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int targetid
        {
            get { return _targetid; }
            set { _targetid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Four ints: teamid, the acting player, a target resid and diffcult, each omitted on the wire
    /// when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"MsgEnterTeamFB")]
    [Serializable]
    public class MsgEnterTeamFB : global::ProtoBuf.IExtensible
    {
        public MsgEnterTeamFB() { }

        private int _teamid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"teamid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int teamid
        {
            get { return _teamid; }
            set { _teamid = value; }
        }

        private int _optplayerid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"optplayerid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int optplayerid
        {
            get { return _optplayerid; }
            set { _optplayerid = value; }
        }

        private int _targetresid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"targetresid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int targetresid
        {
            get { return _targetresid; }
            set { _targetresid = value; }
        }

        /// <summary>
        /// The property name diffcult is also the wire Name, so renaming the C# property alone
        /// would leave tag 4 and the schema name unchanged only if the attribute Name stays as it
        /// is.
        /// </summary>
        private int _diffcult = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"diffcult", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int diffcult
        {
            get { return _diffcult; }
            set { _diffcult = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries a player id, a goods name, a count and a log origin type.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CCMsgDelGoods")]
    [Serializable]
    public class CCMsgDelGoods : global::ProtoBuf.IExtensible
    {
        public CCMsgDelGoods() { }

        private int _playerGuid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"playerGuid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int playerGuid
        {
            get { return _playerGuid; }
            set { _playerGuid = value; }
        }

        /// <summary>
        /// goodsOriName defaults to an empty string, so an empty name is not sent and a receiver
        /// cannot tell it apart from an absent one.
        /// </summary>
        private string _goodsOriName = "";
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"goodsOriName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute("")]
        public string goodsOriName
        {
            get { return _goodsOriName; }
            set { _goodsOriName = value; }
        }

        /// <summary>
        /// goodsCnt is signed, and ZigZag keeps negative counts short on the wire. This class does
        /// not check the sign.
        /// </summary>
        private int _goodsCnt = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"goodsCnt", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int goodsCnt
        {
            get { return _goodsCnt; }
            set { _goodsCnt = value; }
        }

        /// <summary>
        /// logOriginType is an int code with tag 4 here and tag 3 in CCMsgDelRMB. The tag must be
        /// read per message.
        /// </summary>
        private int _logOriginType = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"logOriginType", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int logOriginType
        {
            get { return _logOriginType; }
            set { _logOriginType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Three ints: playerGuid, delRmb and logOriginType. Each is omitted when it is 0.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CCMsgDelRMB")]
    [Serializable]
    public class CCMsgDelRMB : global::ProtoBuf.IExtensible
    {
        public CCMsgDelRMB() { }

        private int _playerGuid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"playerGuid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int playerGuid
        {
            get { return _playerGuid; }
            set { _playerGuid = value; }
        }

        /// <summary>
        /// delRmb of 0 is not written, so a message with only a player id decodes with delRmb 0.
        /// </summary>
        private int _delRmb = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"delRmb", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int delRmb
        {
            get { return _delRmb; }
            set { _delRmb = value; }
        }

        private int _logOriginType = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"logOriginType", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int logOriginType
        {
            get { return _logOriginType; }
            set { _logOriginType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A request with a type code, two flags, a key and a qiyuanid.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CCMsgOpenCardBaoXiang")]
    [Serializable]
    public class CCMsgOpenCardBaoXiang : global::ProtoBuf.IExtensible
    {
        public CCMsgOpenCardBaoXiang() { }

        private int _type = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// free and lianchou are booleans that default to false and are written only when true.
        /// </summary>
        private bool _free = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"free", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool free
        {
            get { return _free; }
            set { _free = value; }
        }

        /// <summary>
        /// key is a plain int field at tag 3, and this contract does not restrict its range.
        /// </summary>
        private int _key = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"key", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int key
        {
            get { return _key; }
            set { _key = value; }
        }

        private int _qiyuanid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"qiyuanid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int qiyuanid
        {
            get { return _qiyuanid; }
            set { _qiyuanid = value; }
        }

        private bool _lianchou = default(bool);
        [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name = @"lianchou", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute(default(bool))]
        public bool lianchou
        {
            get { return _lianchou; }
            set { _lianchou = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One result entry: a WuJiangID, a Count and a type. It appears only inside
    /// CCMsgOpenCardBaoXiang_Ret.info.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CCMsgCardInfo")]
    [Serializable]
    public class CCMsgCardInfo : global::ProtoBuf.IExtensible
    {
        public CCMsgCardInfo() { }

        private int _WuJiangID = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"WuJiangID", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int WuJiangID
        {
            get { return _WuJiangID; }
            set { _WuJiangID = value; }
        }

        /// <summary>
        /// Count is a property of this message. It is not the size of any collection.
        /// </summary>
        private int _Count = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"Count", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int Count
        {
            get { return _Count; }
            set { _Count = value; }
        }

        private int _type = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"type", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The reply to CCMsgOpenCardBaoXiang: a list of cards, a guid, an optional nested equipprize
    /// message and an opttype.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CCMsgOpenCardBaoXiang_Ret")]
    [Serializable]
    public class CCMsgOpenCardBaoXiang_Ret : global::ProtoBuf.IExtensible
    {
        public CCMsgOpenCardBaoXiang_Ret() { }
        /// <summary>
        /// Card entries are appended as they are decoded. An empty reply gives an empty list, never
        /// null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CCMsgCardInfo> _info = new global::System.Collections.Generic.List<CCMsgCardInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"info", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<CCMsgCardInfo> info
        {
            get { return _info; }
        }

        private int _guid = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        /// <summary>
        /// A nested message field that starts as null. A null value is not written, and an absent
        /// tag 3 leaves it null, so readers must check for null before using it.
        /// </summary>
        private CCMsgOpenBaoXiang_Ret _equipprize = default(CCMsgOpenBaoXiang_Ret);
        /// <summary>
        /// The null default is declared through a string cast because an attribute argument cannot
        /// be typed as the message class. It still expresses "no value".
        /// </summary>
        [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name = @"equipprize", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValueAttribute((string)null)]
        public CCMsgOpenBaoXiang_Ret equipprize
        {
            get { return _equipprize; }
            set { _equipprize = value; }
        }

        /// <summary>
        /// opttype is tag 4 and defaults to 0.
        /// </summary>
        private int _opttype = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name = @"opttype", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int opttype
        {
            get { return _opttype; }
            set { _opttype = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A pair of ints, pinzhi and count. Both are omitted when 0, so an all-zero entry serializes
    /// to no bytes of its own.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name = @"CCQiYuanCount")]
    [Serializable]
    public class CCQiYuanCount : global::ProtoBuf.IExtensible
    {
        public CCQiYuanCount() { }
        private int _pinzhi = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name = @"pinzhi", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int pinzhi
        {
            get { return _pinzhi; }
            set { _pinzhi = value; }
        }
        private int _count = default(int);
        [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValueAttribute(default(int))]
        public int count
        {
            get { return _count; }
            set { _count = value; }
        }
        /// <summary>
        /// As in the other contracts, this field keeps unknown tags so that a decode followed by an
        /// encode writes them back.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
