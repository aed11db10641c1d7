/*
 * Declares protobuf-net contracts for battle sync messages: a buff status update, a list mapping
 * player and index to a fighter guid, hurt-or-cure and status-change notices, and a summon event.
 * Several messages embed CCMsgFightWJ sub-messages under separate tags, and
 * CCMsgFight_NotifyStatusChange also carries a Buff_Enum value and a repeated int list.
 * MsgSyncFighterGuid owns a nested info contract that fills its repeated list. Scalars holding
 * their default are left off the wire, nested messages are written only when non-null, and each
 * class keeps an extension store for undeclared tags.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
namespace NetProto
{
    // buff状态改变
    [Serializable, ProtoContract(Name=@"MsgSyncBuffStatus")]
    public partial class MsgSyncBuffStatus : IExtensible
    {
        // buff全局guid
        private long _buff_guid = default(long);
        /// <summary>
        /// Tags 10 to 12 are declared first, but protobuf-net writes members in ascending tag
        /// order, so on the wire they follow tags 1 to 9. ZigZag keeps a possibly negative long
        /// short; -2 encodes as 3 in a single byte.
        /// </summary>
        [ProtoMember(10, IsRequired = false, Name=@"buff_guid", DataFormat = DataFormat.ZigZag)]
        [System.ComponentModel.DefaultValue(default(long))]
        public long buff_guid
        {
            get { return _buff_guid; }
            set { _buff_guid = value; }
        }
        // 协议序号
        private long _msg_guid = default(long);
        /// <summary>
        /// Also ZigZag, so the peer's schema must declare this field sint64; a value of 0 is not
        /// written, and the reader sees 0.
        /// </summary>
        [ProtoMember(11, IsRequired = false, Name=@"msg_guid", DataFormat = DataFormat.ZigZag)]
        [System.ComponentModel.DefaultValue(default(long))]
        public long msg_guid
        {
            get { return _msg_guid; }
            set { _msg_guid = value; }
        }
        // 同一种buff可挂载上限
        private int _buff_stack_limit = default(int);
        /// <summary>
        /// Plain varint at tag 12; a limit of 0 is the default and is omitted, so a receiver cannot
        /// tell it from an unset limit.
        /// </summary>
        [ProtoMember(12, IsRequired = false, Name=@"buff_stack_limit", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int buff_stack_limit
        {
            get { return _buff_stack_limit; }
            set { _buff_stack_limit = value; }
        }
        private CCMsgFightWJ _wj = null;
        /// <summary>
        /// Nested message at tag 1: null, the default, writes nothing, and a reader leaves the
        /// property null unless tag 1 is present.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"wj", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
        public CCMsgFightWJ wj
        {
            get { return _wj; }
            set { _wj = value; }
        }
        private int _buff_id = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"buff_id", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int buff_id
        {
            get { return _buff_id; }
            set { _buff_id = value; }
        }
        private int _buff_stack_level = default(int);
        /// <summary>
        /// Optional varint at tag 3; 0 is skipped like the other int fields.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"buff_stack_level", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int buff_stack_level
        {
            get { return _buff_stack_level; }
            set { _buff_stack_level = value; }
        }
        private float _buff_time = default(float);
        /// <summary>
        /// FixedSize writes the float as a 4-byte fixed32 whatever its value, so 0.5f and 1000000f
        /// both cost four bytes plus the tag; 0 is skipped as the default.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"buff_time", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue(default(float))]
        public float buff_time
        {
            get { return _buff_time; }
            set { _buff_time = value; }
        }
        private bool _is_end = default(bool);
        /// <summary>
        /// A bool is a one-byte varint: true is written as 1, and false is the default and is
        /// omitted, so an explicit false and an absent field decode alike.
        /// </summary>
        [ProtoMember(5, IsRequired = false, Name=@"is_end", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(bool))]
        public bool is_end
        {
            get { return _is_end; }
            set { _is_end = value; }
        }
        private int _type = default(int);
        /// <summary>
        /// Optional int at tag 6; it reads back as 0 when not sent.
        /// </summary>
        [ProtoMember(6, IsRequired = false, Name=@"type", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private float _buff_cur_time = default(float);
        /// <summary>
        /// Same fixed32 encoding as buff_time at tag 4, under its own tag 7.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name=@"buff_cur_time", DataFormat = DataFormat.FixedSize)]
        [System.ComponentModel.DefaultValue(default(float))]
        public float buff_cur_time
        {
            get { return _buff_cur_time; }
            set { _buff_cur_time = value; }
        }
        private bool _is_ai_use = default(bool);
        /// <summary>
        /// is_ai_use and is_show follow the same bool rule at tags 8 and 9: only true values reach
        /// the wire.
        /// </summary>
        [ProtoMember(8, IsRequired = false, Name=@"is_ai_use", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(bool))]
        public bool is_ai_use
        {
            get { return _is_ai_use; }
            set { _is_ai_use = value; }
        }
        private bool _is_show = default(bool);
        [ProtoMember(9, IsRequired = false, Name=@"is_show", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(bool))]
        public bool is_show
        {
            get { return _is_show; }
            set { _is_show = value; }
        }
        private IExtension extensionObject;
        /// <summary>
        /// Lazily created extension store, so tags this contract does not declare are kept when the
        /// message is decoded and re-encoded.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    // 同步英雄guid
    [Serializable, ProtoContract(Name=@"MsgSyncFighterGuid")]
    public partial class MsgSyncFighterGuid : IExtensible
    {
        [Serializable, ProtoContract(Name=@"info")]
        public partial class info : IExtensible
        {
            private int _player_guid = default(int);
            /// <summary>
            /// The nested info contract is reached as MsgSyncFighterGuid.info from C#; its three
            /// ints are optional varints at tags 1 to 3, each read back as 0 when absent.
            /// </summary>
            [ProtoMember(1, IsRequired = false, Name=@"player_guid", DataFormat = DataFormat.TwosComplement)]
            [System.ComponentModel.DefaultValue(default(int))]
            public int player_guid
            {
                get { return _player_guid; }
                set { _player_guid = value; }
            }
            private int _wj_index = default(int);
            [ProtoMember(2, IsRequired = false, Name=@"wj_index", DataFormat = DataFormat.TwosComplement)]
            [System.ComponentModel.DefaultValue(default(int))]
            public int wj_index
            {
                get { return _wj_index; }
                set { _wj_index = value; }
            }
            private int _fighter_guid = default(int);
            /// <summary>
            /// fighter_guid is an int here with TwosComplement, so a negative guid costs ten bytes
            /// on the wire.
            /// </summary>
            [ProtoMember(3, IsRequired = false, Name=@"fighter_guid", DataFormat = DataFormat.TwosComplement)]
            [System.ComponentModel.DefaultValue(default(int))]
            public int fighter_guid
            {
                get { return _fighter_guid; }
                set { _fighter_guid = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
                { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
      
        private readonly List<info> _player_fighter_list = new List<info>();
        /// <summary>
        /// Each info entry is one length-delimited record under tag 1, kept in list order; the
        /// getter-only list is filled by Add and appended to when merging into an existing
        /// instance.
        /// </summary>
        [ProtoMember(1, Name=@"player_fighter_list", DataFormat = DataFormat.Default)]
        public List<info> player_fighter_list
        {
            get { return _player_fighter_list; }
        }
        private ulong _guid = default(ulong);
        /// <summary>
        /// A ulong with TwosComplement is an unsigned varint of one to ten bytes; 0 is omitted.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"guid", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(ulong))]
        public ulong guid
        {
            get { return _guid; }
            set { _guid = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"CCMsgFight_NotifyHurtOrCure")]
    public partial class CCMsgFight_NotifyHurtOrCure : IExtensible
    {
        private CCMsgFightWJ _srcWJ = null;
        /// <summary>
        /// srcWJ and targetWJ use separate tags 1 and 2, so either can be present or null on its
        /// own; each is written only when set.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"srcWJ", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
        public CCMsgFightWJ srcWJ
        {
            get { return _srcWJ; }
            set { _srcWJ = value; }
        }
        private CCMsgFightWJ _targetWJ = null;
        [ProtoMember(2, IsRequired = false, Name=@"targetWJ", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
        public CCMsgFightWJ targetWJ
        {
            get { return _targetWJ; }
            set { _targetWJ = value; }
        }
        private int _skillID = default(int);
        [ProtoMember(3, IsRequired = false, Name=@"skillID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int skillID
        {
            get { return _skillID; }
            set { _skillID = value; }
        }
        private int _damageProportionID = default(int);
        /// <summary>
        /// damageProportionID and damageType are optional varints at tags 4 and 5, each read as 0
        /// when not sent.
        /// </summary>
        [ProtoMember(4, IsRequired = false, Name=@"damageProportionID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int damageProportionID
        {
            get { return _damageProportionID; }
            set { _damageProportionID = value; }
        }
        private int _damageType = default(int);
        [ProtoMember(5, IsRequired = false, Name=@"damageType", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int damageType
        {
            get { return _damageType; }
            set { _damageType = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"CCMsgFight_NotifyStatusChange")]
    public partial class CCMsgFight_NotifyStatusChange : IExtensible
    {
        private Buff_Enum _buff = Buff_Enum.Buff_None;
        /// <summary>
        /// An enum is written as the varint of its underlying value; Buff_None is both the
        /// initializer and the DefaultValue, so it is never written, and it is what a reader gets
        /// when tag 1 is missing.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"buff", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(Buff_Enum.Buff_None)]
        public Buff_Enum buff
        {
            get { return _buff; }
            set { _buff = value; }
        }
        private int _buffID = default(int);
        [ProtoMember(2, IsRequired = false, Name=@"buffID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int buffID
        {
            get { return _buffID; }
            set { _buffID = value; }
        }
        private CCMsgFightWJ _creatorWJ = null;
        /// <summary>
        /// The three nested messages at tags 3 to 5 are independent; any of them may be null after
        /// decoding, and readers must check each one.
        /// </summary>
        [ProtoMember(3, IsRequired = false, Name=@"creatorWJ", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
        public CCMsgFightWJ creatorWJ
        {
            get { return _creatorWJ; }
            set { _creatorWJ = value; }
        }
        private CCMsgFightWJ _srcWJ = null;
        [ProtoMember(4, IsRequired = false, Name=@"srcWJ", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
        public CCMsgFightWJ srcWJ
        {
            get { return _srcWJ; }
            set { _srcWJ = value; }
        }
        private CCMsgFightWJ _targetWJ = null;
        [ProtoMember(5, IsRequired = false, Name=@"targetWJ", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
        public CCMsgFightWJ targetWJ
        {
            get { return _targetWJ; }
            set { _targetWJ = value; }
        }
        private int _skillID = default(int);
        [ProtoMember(6, IsRequired = false, Name=@"skillID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int skillID
        {
            get { return _skillID; }
            set { _skillID = value; }
        }
        private readonly List<int> _add_params = new List<int>();
        /// <summary>
        /// Repeated ints at tag 9, declared before tags 7 and 8 but still written in tag order.
        /// Without IsPacked each element carries its own tag, so [5, -1] costs 2 bytes for 5 and 11
        /// bytes for -1.
        /// </summary>
        [ProtoMember(9, Name=@"add_params", DataFormat = DataFormat.TwosComplement)]
        public List<int> add_params
        {
            get { return _add_params; }
        }
        private int _multipleTimes = default(int);
        /// <summary>
        /// multipleTimes and phase are optional varints at tags 7 and 8; 0 is omitted for both.
        /// </summary>
        [ProtoMember(7, IsRequired = false, Name=@"multipleTimes", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int multipleTimes
        {
            get { return _multipleTimes; }
            set { _multipleTimes = value; }
        }
        private int _phase = default(int);
        [ProtoMember(8, IsRequired = false, Name=@"phase", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int phase
        {
            get { return _phase; }
            set { _phase = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [Serializable, ProtoContract(Name=@"CCMsgFightAddSummonWJ")]
    public partial class CCMsgFightAddSummonWJ : IExtensible
    {
        private CCMsgFightWJ _creatorWJ = null;
        /// <summary>
        /// creatorWJ at tag 1 and summonWJ at tag 3 are separate nested messages, each written only
        /// when non-null.
        /// </summary>
        [ProtoMember(1, IsRequired = false, Name=@"creatorWJ", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
        public CCMsgFightWJ creatorWJ
        {
            get { return _creatorWJ; }
            set { _creatorWJ = value; }
        }
        private int _skillID = default(int);
        /// <summary>
        /// Optional varint at tag 2 between the two nested messages; a skillID of 0 is not sent.
        /// </summary>
        [ProtoMember(2, IsRequired = false, Name=@"skillID", DataFormat = DataFormat.TwosComplement)]
        [System.ComponentModel.DefaultValue(default(int))]
        public int skillID
        {
            get { return _skillID; }
            set { _skillID = value; }
        }
        private CCMsgFightWJ _summonWJ = null;
        [ProtoMember(3, IsRequired = false, Name=@"summonWJ", DataFormat = DataFormat.Default)]
        [System.ComponentModel.DefaultValue(default(CCMsgFightWJ))]
        public CCMsgFightWJ summonWJ
        {
            get { return _summonWJ; }
            set { _summonWJ = value; }
        }
        private IExtension extensionObject;
        /// <summary>
        /// Same lazily created extension store, so undeclared tags round-trip through this message.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
}
