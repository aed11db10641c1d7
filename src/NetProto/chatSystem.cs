/*
 * Defines protobuf-net message contracts for chat text and voice, voice lookups, reconnection and
 * task lists, and none of them contains any logic. Each property's ProtoMember tag fixes its
 * identity on the wire, not its name or its position. A field left equal to its DefaultValue is
 * not written, and when it is absent on read it keeps the value from its field initializer.
 * CChatRecordToCli is the shared building block: CCMsgChatToCli carries a repeated list of it, and
 * CCMsgChatKuaFu wraps a single one beside team and server numbers. Every type keeps an extension
 * object, so fields with unknown tags are kept when a message is read and written again.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
using System.ComponentModel;


namespace NetProto
{
    /// <summary>
    /// Chat input with a type, text, voice payload and target. Text and SoundData sit at tags 2 and
    /// 3 here, but the same-named fields in CChatRecordToCli use tags 6 and 7. Data moving between
    /// the two types must therefore be copied property by property; the bytes of one cannot be
    /// reused as the other.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgChatToSvr")]
    public class CCMsgChatToSvr : IExtensible
    {
        /// <summary>
        /// The initializer matches DefaultValue on purpose. protobuf-net skips writing a value
        /// equal to the default and leaves absent fields unassigned, so a missing tag 1 reads back
        /// as ECT_WORLD. If the two ever differed, sending the DefaultValue would arrive as the
        /// initializer's value instead.
        /// </summary>
        private EChatType _type = EChatType.ECT_WORLD;
        /// <summary>
        /// TwosComplement writes the enum's underlying number as a plain varint after the one-byte
        /// key 0x08, so a negative enum value would take ten bytes.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(EChatType.ECT_WORLD)]
        public EChatType type
        {
            get { return _type; }
            set { _type = value; }
        }
        /// <summary>
        /// Starts as the empty string, equal to DefaultValue, so an unset Text is not sent at all.
        /// A read without tag 2 leaves it empty rather than null.
        /// </summary>
        private string _Text = "";
        [ProtoMember(2, IsRequired = false, Name = @"Text", DataFormat = DataFormat.Default), DefaultValue("")]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
        /// <summary>
        /// The voice payload is held as a string here, so it travels as a UTF-8 length-prefixed
        /// field. This differs from CCMsgChatSound.chatSound, which is raw bytes.
        /// </summary>
        private string _SoundData = "";
        [ProtoMember(3, IsRequired = false, Name = @"SoundData", DataFormat = DataFormat.Default), DefaultValue("")]
        public string SoundData
        {
            get { return _SoundData; }
            set { _SoundData = value; }
        }
        /// <summary>
        /// SoundLen is kept apart from SoundData and nothing here derives one from the other, so a
        /// sender has to set both.
        /// </summary>
        private int _SoundLen;
        [ProtoMember(4, IsRequired = false, Name = @"SoundLen", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int SoundLen
        {
            get { return _SoundLen; }
            set { _SoundLen = value; }
        }
        /// <summary>
        /// Zero is the default and is never written, so a receiver cannot tell an explicit 0 from a
        /// missing field. Example: 300 goes out as key 0x28 (tag 5 shifted left by 3) followed by
        /// the varint bytes 0xAC 0x02.
        /// </summary>
        private int _TargetGuid;
        [ProtoMember(5, IsRequired = false, Name = @"TargetGuid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int TargetGuid
        {
            get { return _TargetGuid; }
            set { _TargetGuid = value; }
        }
        /// <summary>
        /// Stays null until protobuf-net meets a tag this type does not declare, or a caller asks
        /// with createIfMissing true. The method below then creates it lazily through
        /// Extensible.GetExtensionObject and returns the same instance on later calls.
        /// </summary>
        private IExtension extensionObject;
        /// <summary>
        /// Implemented explicitly, so it is reachable only through an IExtensible reference and
        /// does not appear among the message's public properties.
        /// </summary>
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Full record of one chat line: sender details, text or voice reference, a time string and
    /// ids, spread over tags 1 to 13. It is both the element type of CCMsgChatToCli.record and the
    /// nested ChatMsg of CCMsgChatKuaFu, so renumbering a tag here changes the wire format of both.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CChatRecordToCli")]
    public class CChatRecordToCli : IExtensible
    {
        /// <summary>
        /// The property is cased Type here and type in CCMsgChatToSvr, but both use tag 1 with the
        /// same ECT_WORLD default, so only the C# name differs.
        /// </summary>
        private EChatType _Type = EChatType.ECT_WORLD;
        [ProtoMember(1, IsRequired = false, Name = @"Type", DataFormat = DataFormat.TwosComplement), DefaultValue(EChatType.ECT_WORLD)]
        public EChatType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        private string _Name = "";
        [ProtoMember(2, IsRequired = false, Name = @"Name", DataFormat = DataFormat.Default), DefaultValue("")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
        private int _ResId;
        [ProtoMember(3, IsRequired = false, Name = @"ResId", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int ResId
        {
            get { return _ResId; }
            set { _ResId = value; }
        }
        /// <summary>
        /// ResId, Level and VipLevel all default to zero and are then omitted. TwosComplement does
        /// not zigzag-encode, so any negative value costs ten bytes on the wire.
        /// </summary>
        private int _Level;
        [ProtoMember(4, IsRequired = false, Name = @"Level", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }
        private int _VipLevel;
        [ProtoMember(5, IsRequired = false, Name = @"VipLevel", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int VipLevel
        {
            get { return _VipLevel; }
            set { _VipLevel = value; }
        }
        private string _Text = "";
        [ProtoMember(6, IsRequired = false, Name = @"Text", DataFormat = DataFormat.Default), DefaultValue("")]
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }
        private string _SoundData = "";
        [ProtoMember(7, IsRequired = false, Name = @"SoundData", DataFormat = DataFormat.Default), DefaultValue("")]
        public string SoundData
        {
            get { return _SoundData; }
            set { _SoundData = value; }
        }
        private int _SoundLen;
        [ProtoMember(8, IsRequired = false, Name = @"SoundLen", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int SoundLen
        {
            get { return _SoundLen; }
            set { _SoundLen = value; }
        }
        /// <summary>
        /// An int id travels alongside the inline SoundData. It has the same int type as
        /// chatSoundID in CCMsgChatSoundID, CCMsgChatSound and the fight-server request.
        /// </summary>
        private int _SoundID;
        [ProtoMember(9, IsRequired = false, Name = @"SoundID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int SoundID
        {
            get { return _SoundID; }
            set { _SoundID = value; }
        }
        /// <summary>
        /// Time is free text rather than a number, and no format is checked here. When it is
        /// non-empty it is written after key byte 0x52 (tag 10, wire type 2).
        /// </summary>
        private string _Time = "";
        [ProtoMember(10, IsRequired = false, Name = @"Time", DataFormat = DataFormat.Default), DefaultValue("")]
        public string Time
        {
            get { return _Time; }
            set { _Time = value; }
        }
        /// <summary>
        /// Omitted when empty, like every string field in this file, so an empty UnionName and one
        /// that was never set look the same to the receiver.
        /// </summary>
        private string _UnionName = "";
        [ProtoMember(11, IsRequired = false, Name = @"UnionName", DataFormat = DataFormat.Default), DefaultValue("")]
        public string UnionName
        {
            get { return _UnionName; }
            set { _UnionName = value; }
        }
        /// <summary>
        /// Cased SenderGUID at tag 12 here, but SenderGuid at tag 6 in
        /// CChatRecordToCli_BySystemByKuaFu, so the two types cannot share payloads.
        /// </summary>
        private int _SenderGUID;
        [ProtoMember(12, IsRequired = false, Name = @"SenderGUID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int SenderGUID
        {
            get { return _SenderGUID; }
            set { _SenderGUID = value; }
        }
        /// <summary>
        /// Tag 13 still needs only a one-byte key (0x68), because tags 1 to 15 fit in a single key
        /// byte. Tags 16 and up would take two.
        /// </summary>
        private int _TargetGuid;
        [ProtoMember(13, IsRequired = false, Name = @"TargetGuid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int TargetGuid
        {
            get { return _TargetGuid; }
            set { _TargetGuid = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds a single int. With chatSoundID at 0 it serializes to zero bytes, which is still a
    /// valid message and reads back as 0.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgChatSoundID")]
    public class CCMsgChatSoundID : IExtensible
    {
        private int _chatSoundID;
        [ProtoMember(1, IsRequired = false, Name = @"chatSoundID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int chatSoundID
        {
            get { return _chatSoundID; }
            set { _chatSoundID = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Pairs a voice id with its raw byte payload. It is also carried as the nested tag 1 of
    /// CCMsgRequestChatSoundFromFightServer_Ret.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgChatSound")]
    public class CCMsgChatSound : IExtensible
    {
        private int _chatSoundID;
        [ProtoMember(1, IsRequired = false, Name = @"chatSoundID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int chatSoundID
        {
            get { return _chatSoundID; }
            set { _chatSoundID = value; }
        }
        /// <summary>
        /// Null by default and skipped when null. The getter and setter hand over the array
        /// reference itself, so changing the array after assigning it changes what gets serialized.
        /// </summary>
        private byte[] _chatSound;
        [ProtoMember(2, IsRequired = false, Name = @"chatSound", DataFormat = DataFormat.Default), DefaultValue(null)]
        public byte[] chatSound
        {
            get { return _chatSound; }
            set { _chatSound = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries a sound id plus playerGuid, playerRegionID and fsID. The _Ret type repeats those
    /// three ints at the same tags 2 to 4, but its tag 1 is a nested CCMsgChatSound instead of an
    /// int. Tag 1 therefore switches from a varint to a length-delimited field between the two
    /// types.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgRequestChatSoundFromFightServer")]
    public class CCMsgRequestChatSoundFromFightServer : IExtensible
    {
        private int _chatSoundID;
        [ProtoMember(1, IsRequired = false, Name = @"chatSoundID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int chatSoundID
        {
            get { return _chatSoundID; }
            set { _chatSoundID = value; }
        }
        private int _playerGuid;
        [ProtoMember(2, IsRequired = false, Name = @"playerGuid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int playerGuid
        {
            get { return _playerGuid; }
            set { _playerGuid = value; }
        }
        private int _playerRegionID;
        [ProtoMember(3, IsRequired = false, Name = @"playerRegionID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int playerRegionID
        {
            get { return _playerRegionID; }
            set { _playerRegionID = value; }
        }
        private int _fsID;
        [ProtoMember(4, IsRequired = false, Name = @"fsID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int fsID
        {
            get { return _fsID; }
            set { _fsID = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"CCMsgRequestChatSoundFromFightServer_Ret")]
    public class CCMsgRequestChatSoundFromFightServer_Ret : IExtensible
    {
        /// <summary>
        /// Written as a length-prefixed submessage holding its own tags 1 and 2 when non-null. On
        /// read, protobuf-net creates the instance only if tag 1 appears; otherwise the property
        /// stays null.
        /// </summary>
        private CCMsgChatSound _chatSound;
        [ProtoMember(1, IsRequired = false, Name = @"chatSound", DataFormat = DataFormat.Default), DefaultValue(null)]
        public CCMsgChatSound chatSound
        {
            get { return _chatSound; }
            set { _chatSound = value; }
        }
        private int _playerGuid;
        [ProtoMember(2, IsRequired = false, Name = @"playerGuid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int playerGuid
        {
            get { return _playerGuid; }
            set { _playerGuid = value; }
        }
        private int _playerRegionID;
        [ProtoMember(3, IsRequired = false, Name = @"playerRegionID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int playerRegionID
        {
            get { return _playerRegionID; }
            set { _playerRegionID = value; }
        }
        private int _fsID;
        [ProtoMember(4, IsRequired = false, Name = @"fsID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int fsID
        {
            get { return _fsID; }
            set { _fsID = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A record variant with a repeated Text list in place of sender name, level and voice fields.
    /// It also adds TargetUnionGuid as an unsigned value.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CChatRecordToCli_BySystemByKuaFu")]
    public class CChatRecordToCli_BySystemByKuaFu : IExtensible
    {
        private EChatType _Type = EChatType.ECT_WORLD;
        [ProtoMember(1, IsRequired = false, Name = @"Type", DataFormat = DataFormat.TwosComplement), DefaultValue(EChatType.ECT_WORLD)]
        public EChatType Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
        /// <summary>
        /// Read-only list with no setter, so protobuf-net adds each incoming tag 2 string to this
        /// existing instance, and merging into a used object appends. Each element is written as
        /// its own entry, and an empty list writes nothing. Example: ["a","bc"] becomes 0x12 0x01
        /// 'a' then 0x12 0x02 'b' 'c'.
        /// </summary>
        private readonly List<string> _Text = new List<string>();
        [ProtoMember(2, Name = @"Text", DataFormat = DataFormat.Default)]
        public List<string> Text
        {
            get { return _Text; }
        }

        private string _Time = "";
        [ProtoMember(3, IsRequired = false, Name = @"Time", DataFormat = DataFormat.Default), DefaultValue("")]
        public string Time
        {
            get { return _Time; }
            set { _Time = value; }
        }
        private int _TargetGuid;
        [ProtoMember(4, IsRequired = false, Name = @"TargetGuid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int TargetGuid
        {
            get { return _TargetGuid; }
            set { _TargetGuid = value; }
        }
        /// <summary>
        /// Unsigned and written as a plain varint, so even values above int.MaxValue take at most
        /// five bytes, unlike negative ints elsewhere in this file.
        /// </summary>
        private uint _TargetUnionGuid;
        [ProtoMember(5, IsRequired = false, Name = @"TargetUnionGuid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(uint))]
        public uint TargetUnionGuid
        {
            get { return _TargetUnionGuid; }
            set { _TargetUnionGuid = value; }
        }
        /// <summary>
        /// Same default-zero rule as the other guids. Here the sender id sits at tag 6 rather than
        /// 12.
        /// </summary>
        private int _SenderGuid;
        [ProtoMember(6, IsRequired = false, Name = @"SenderGuid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int SenderGuid
        {
            get { return _SenderGuid; }
            set { _SenderGuid = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A batch of chat records whose only content is the repeated list, so an empty batch is an
    /// empty message.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgChatToCli")]
    public class CCMsgChatToCli : IExtensible
    {
        /// <summary>
        /// Each record is written as its own length-prefixed entry after key 0x0A, in list order,
        /// and read back in the same order.
        /// </summary>
        private readonly List<CChatRecordToCli> _record = new List<CChatRecordToCli>();
        [ProtoMember(1, Name = @"record", DataFormat = DataFormat.Default)]
        public List<CChatRecordToCli> record
        {
            get { return _record; }
        }

        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wraps a single chat record together with team and server numbers, all of them optional.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgChatKuaFu")]
    public class CCMsgChatKuaFu : IExtensible
    {
        private int _teamID;
        [ProtoMember(1, IsRequired = false, Name = @"teamID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int teamID
        {
            get { return _teamID; }
            set { _teamID = value; }
        }
        private int _teamType;
        [ProtoMember(2, IsRequired = false, Name = @"teamType", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int teamType
        {
            get { return _teamType; }
            set { _teamType = value; }
        }
        private int _serverID;
        [ProtoMember(3, IsRequired = false, Name = @"serverID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int serverID
        {
            get { return _serverID; }
            set { _serverID = value; }
        }
        /// <summary>
        /// Null by default and then not written. A reader gets null unless tag 4 is present.
        /// </summary>
        private CChatRecordToCli _ChatMsg;
        [ProtoMember(4, IsRequired = false, Name = @"ChatMsg", DataFormat = DataFormat.Default), DefaultValue(null)]
        public CChatRecordToCli ChatMsg
        {
            get { return _ChatMsg; }
            set { _ChatMsg = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Carries an info string with a plain int type, not the EChatType enum used by the chat
    /// messages, so no enum values apply to it.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgInfoToCli")]
    public class CCMsgInfoToCli : IExtensible
    {
        private string _infoMsg = "";
        [ProtoMember(1, IsRequired = false, Name = @"infoMsg", DataFormat = DataFormat.Default), DefaultValue("")]
        public string infoMsg
        {
            get { return _infoMsg; }
            set { _infoMsg = value; }
        }
        private int _type;
        [ProtoMember(2, IsRequired = false, Name = @"type", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The reconnection request holds an account string and three ints, each omitted when left at
    /// its default.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgReConnect")]
    public class CCMsgReConnect : IExtensible
    {
        private string _account = "";
        [ProtoMember(1, IsRequired = false, Name = @"account", DataFormat = DataFormat.Default), DefaultValue("")]
        public string account
        {
            get { return _account; }
            set { _account = value; }
        }
        private int _sdkNo;
        [ProtoMember(2, IsRequired = false, Name = @"sdkNo", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int sdkNo
        {
            get { return _sdkNo; }
            set { _sdkNo = value; }
        }
        private int _regionResID;
        [ProtoMember(3, IsRequired = false, Name = @"regionResID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int regionResID
        {
            get { return _regionResID; }
            set { _regionResID = value; }
        }
        /// <summary>
        /// An ordinary int with default 0, so a value of 0 never reaches the wire and reads back as
        /// 0 anyway.
        /// </summary>
        private int _magic_num;
        [ProtoMember(4, IsRequired = false, Name = @"magic_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int magic_num
        {
            get { return _magic_num; }
            set { _magic_num = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Holds playerGuid, regionID and magic_num. Here magic_num sits at tag 3, whereas
    /// CCMsgReConnect puts it at tag 4.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgReConnectFightServer")]
    public class CCMsgReConnectFightServer : IExtensible
    {
        private int _playerGuid;
        [ProtoMember(1, IsRequired = false, Name = @"playerGuid", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int playerGuid
        {
            get { return _playerGuid; }
            set { _playerGuid = value; }
        }
        private int _regionID;
        [ProtoMember(2, IsRequired = false, Name = @"regionID", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int regionID
        {
            get { return _regionID; }
            set { _regionID = value; }
        }
        private int _magic_num;
        [ProtoMember(3, IsRequired = false, Name = @"magic_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int magic_num
        {
            get { return _magic_num; }
            set { _magic_num = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Uses the same first two tags as CCMsgReConnect but drops regionResID, so magic_num moves
    /// from tag 4 to tag 3. A CCMsgReConnect payload read as this type would load regionResID into
    /// magic_num and park its magic_num in the extension object.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgConnectRSBackFromFightServer")]
    public class CCMsgConnectRSBackFromFightServer : IExtensible
    {
        private string _account = "";
        [ProtoMember(1, IsRequired = false, Name = @"account", DataFormat = DataFormat.Default), DefaultValue("")]
        public string account
        {
            get { return _account; }
            set { _account = value; }
        }
        private int _sdkNo;
        [ProtoMember(2, IsRequired = false, Name = @"sdkNo", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int sdkNo
        {
            get { return _sdkNo; }
            set { _sdkNo = value; }
        }
        private int _magic_num;
        [ProtoMember(3, IsRequired = false, Name = @"magic_num", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int magic_num
        {
            get { return _magic_num; }
            set { _magic_num = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The state of one task entry: its id, a completion count and a prize flag.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CDailyTaskInfo")]
    public class CDailyTaskInfo : IExtensible
    {
        private int _taskId;
        [ProtoMember(1, IsRequired = false, Name = @"taskId", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
        private int _finishTimes;
        [ProtoMember(2, IsRequired = false, Name = @"finishTimes", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int finishTimes
        {
            get { return _finishTimes; }
            set { _finishTimes = value; }
        }
        /// <summary>
        /// False is the default and is omitted. True goes out as key 0x18 followed by 0x01.
        /// </summary>
        private bool _isPrized;
        [ProtoMember(3, IsRequired = false, Name = @"isPrized", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool isPrized
        {
            get { return _isPrized; }
            set { _isPrized = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// The reply lists task entries in the order they were written. Deserializing into a fresh
    /// instance starts from the empty list created here.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgRequestDailyTask_Ret")]
    public class CCMsgRequestDailyTask_Ret : IExtensible
    {
        private readonly List<CDailyTaskInfo> _dailyTaskInfo = new List<CDailyTaskInfo>();
        [ProtoMember(1, Name = @"dailyTaskInfo", DataFormat = DataFormat.Default)]
        public List<CDailyTaskInfo> dailyTaskInfo
        {
            get { return _dailyTaskInfo; }
        }

        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Names a single task by id. An id of 0 is indistinguishable from an unset field.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgPrizeOneTask")]
    public class CCMsgPrizeOneTask : IExtensible
    {
        private int _taskId;
        [ProtoMember(1, IsRequired = false, Name = @"taskId", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Mirrors CDailyTaskInfo's first two tags, but tag 3 is a delete flag instead of a prize flag.
    /// Reading one type as the other would therefore move isPrized into delete.
    /// </summary>
    [Serializable, ProtoContract(Name = @"COnceTaskInfo")]
    public class COnceTaskInfo : IExtensible
    {
        private int _taskId;
        [ProtoMember(1, IsRequired = false, Name = @"taskId", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int taskId
        {
            get { return _taskId; }
            set { _taskId = value; }
        }
        private int _finishTimes;
        [ProtoMember(2, IsRequired = false, Name = @"finishTimes", DataFormat = DataFormat.TwosComplement), DefaultValue(default(int))]
        public int finishTimes
        {
            get { return _finishTimes; }
            set { _finishTimes = value; }
        }
        /// <summary>
        /// Omitted when false, so a receiver sees the flag only when it is set to true.
        /// </summary>
        private bool _delete;
        [ProtoMember(3, IsRequired = false, Name = @"delete", DataFormat = DataFormat.Default), DefaultValue(default(bool))]
        public bool delete
        {
            get { return _delete; }
            set { _delete = value; }
        }
        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// A read-only repeated list like the daily reply. Each entry is a nested COnceTaskInfo at tag
    /// 1, and an empty list writes nothing.
    /// </summary>
    [Serializable, ProtoContract(Name = @"CCMsgRequestOnceTask_Ret")]
    public class CCMsgRequestOnceTask_Ret : IExtensible
    {
        private readonly List<COnceTaskInfo> _onceTaskInfo = new List<COnceTaskInfo>();
        [ProtoMember(1, Name = @"onceTaskInfo", DataFormat = DataFormat.Default)]
        public List<COnceTaskInfo> onceTaskInfo
        {
            get { return _onceTaskInfo; }
        }

        private IExtension extensionObject;
        IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
