#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace NetProto
{

    /// <summary>
    /// Reply to a union creation request; Success and status both describe the outcome, with status
    /// carrying the reason code and 0 meaning success.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CCMsgRequestCreateUnion_Ret")]
    public class CCMsgRequestCreateUnion_Ret : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// protobuf-net needs a parameterless constructor to create the object before reading; the
        /// field initializers, not this body, set the values that an absent field leaves behind.
        /// </summary>
        public CCMsgRequestCreateUnion_Ret() { }

        /// <summary>
        /// The DefaultValue matches the initializer, so a false Success is never written, and a
        /// reader that gets no tag 1 keeps false; both sides agree without the field being sent.
        /// </summary>
        private bool _Success = default(bool);
        /// <summary>
        /// Tag 1 is this field's identity on the wire; renumbering or reusing it makes peers built
        /// against the current layout decode the wrong field.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Success", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }

        /// <summary>
        /// Strings start as "" rather than null, so when tag 2 is absent UnionName reads as empty;
        /// an empty value equals the DefaultValue and is left out on write.
        /// </summary>
        private string _UnionName = "";
        /// <summary>
        /// DataFormat.Default for a string writes a length prefix followed by the UTF-8 bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"UnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string UnionName
        {
            get { return _UnionName; }
            set { _UnionName = value; }
        }

        /// <summary>
        /// E_CUS_SUCCESS (0) is the default and is omitted on write, so a successful reply carries
        /// no status field and a reader that receives none reads success; E_CUS_DIRTY_WORD, for
        /// example, goes out as tag 3 with varint 2.
        /// </summary>
        private CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS _status = CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_SUCCESS;
        /// <summary>
        /// TwosComplement writes the enum's integer as a plain varint, so every code of this enum,
        /// 0 to 7, takes one byte.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_SUCCESS)]
        public CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS status
        {
            get { return _status; }
            set { _status = value; }
        }

        /// <summary>
        /// Holds fields whose tags this class does not declare, so they are kept on read and
        /// written back out; it stays null until protobuf-net first asks for it.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// protobuf-net calls this with createIfMissing true when it meets an unknown tag while
        /// reading; the helper allocates the store through the ref on first need, otherwise returns
        /// the existing one, and yields null when nothing exists and creation was not asked for.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        /// <summary>
        /// Reason codes for union creation; each member has an explicit value, so adding a member
        /// cannot shift the numbers already used on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"E_CREATE_UNION_STATUS")]
        public enum E_CREATE_UNION_STATUS
        {
            /// <summary>
            /// The ProtoEnum Value is the number sent on the wire and matches the C# constant, so
            /// casting the enum to int gives the same number peers see.
            /// </summary>
            [global::ProtoBuf.ProtoEnum(Name = @"E_CUS_SUCCESS", Value = 0)]
            E_CUS_SUCCESS = 0,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CUS_NAME_EMPTY", Value = 1)]
            E_CUS_NAME_EMPTY = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CUS_DIRTY_WORD", Value = 2)]
            E_CUS_DIRTY_WORD = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CUS_IS_CREATING", Value = 3)]
            E_CUS_IS_CREATING = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CUS_ALREADY_HAS_UNION", Value = 4)]
            E_CUS_ALREADY_HAS_UNION = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CUS_UNION_NOT_OPEN", Value = 5)]
            E_CUS_UNION_NOT_OPEN = 5,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CUS_LESS_MONRY", Value = 6)]
            E_CUS_LESS_MONRY = 6,
            [global::ProtoBuf.ProtoEnum(Name = @"E_CUS_UNION_NAME_EXIST", Value = 7)]
            E_CUS_UNION_NAME_EXIST = 7,
        }

    }

    /// <summary>
    /// Summary record of one union, sent as entries of CCMsgRequestUnions_Ret.UnionSimpleInfo; tags
    /// 1 to 4 match CUnionDetailInfo, but from tag 5 on the two number their fields differently, so
    /// one cannot be decoded as the other.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CUnionSimpleInfo")]
    public class CUnionSimpleInfo : global::ProtoBuf.IExtensible
    {
        public CUnionSimpleInfo() { }

        /// <summary>
        /// A uint with TwosComplement is an unsigned varint: 0 is omitted, 300 takes two bytes and
        /// 4294967295 takes five.
        /// </summary>
        private uint _Guid = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint Guid
        {
            get { return _Guid; }
            set { _Guid = value; }
        }

        private string _Icon = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Icon
        {
            get { return _Icon; }
            set { _Icon = value; }
        }

        private string _Name = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// An int with TwosComplement is sign-extended before encoding, so a negative value costs
        /// ten bytes while 0 to 127 cost one.
        /// </summary>
        private int _MemberCount = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"MemberCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int MemberCount
        {
            get { return _MemberCount; }
            set { _MemberCount = value; }
        }

        private int _JoinLevelLimit = default(int);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"JoinLevelLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int JoinLevelLimit
        {
            get { return _JoinLevelLimit; }
            set { _JoinLevelLimit = value; }
        }

        /// <summary>
        /// EUJT_INVALID is the default, so an unset join type is omitted on write and a reader
        /// given no tag 6 sees EUJT_INVALID.
        /// </summary>
        private EUnionJoinType _JoinType = EUnionJoinType.EUJT_INVALID;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"JoinType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EUnionJoinType.EUJT_INVALID)]
        public EUnionJoinType JoinType
        {
            get { return _JoinType; }
            set { _JoinType = value; }
        }

        /// <summary>
        /// A bool is a varint of 0 or 1; false is the default and is not written.
        /// </summary>
        private bool _IsRequest = default(bool);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"IsRequest", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool IsRequest
        {
            get { return _IsRequest; }
            set { _IsRequest = value; }
        }

        private int _Level = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        /// <summary>
        /// The lower-case owner_name and notice are also the schema Names for tags 9 and 10;
        /// CUnionDetailInfo carries the same data under tags 12 and 5, with Notice capitalised
        /// there.
        /// </summary>
        private string _owner_name = "";
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"owner_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string owner_name
        {
            get { return _owner_name; }
            set { _owner_name = value; }
        }

        private string _notice = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"notice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string notice
        {
            get { return _notice; }
            set { _notice = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One member row of a union; several counters use ZigZag instead of TwosComplement, which
    /// changes only how negative values are encoded, so sender and receiver must use the same
    /// format for each tag.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CUnionMemberInfo")]
    public class CUnionMemberInfo : global::ProtoBuf.IExtensible
    {
        public CUnionMemberInfo() { }

        /// <summary>
        /// Guid here is a signed int, unlike the uint Guid of the union records, so ids above
        /// int.MaxValue cannot be held and negative ones encode in ten bytes.
        /// </summary>
        private int _Guid = default(int);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Guid
        {
            get { return _Guid; }
            set { _Guid = value; }
        }

        /// <summary>
        /// ZigZag maps n to (n &lt;&lt; 1) ^ (n &gt;&gt; 31): 0 becomes 0, -1 becomes 1, 1 becomes
        /// 2, -2 becomes 3, so small negative values stay one byte instead of ten.
        /// </summary>
        private int _vip = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"vip", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int vip
        {
            get { return _vip; }
            set { _vip = value; }
        }

        private int _ResId = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ResId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ResId
        {
            get { return _ResId; }
            set { _ResId = value; }
        }

        private int _Level = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        private string _Name = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// EUJ_NONE is the default and is omitted on write; a row that arrives without tag 6 reads
        /// as EUJ_NONE.
        /// </summary>
        private EUnionJob _Job = EUnionJob.EUJ_NONE;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"Job", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EUnionJob.EUJ_NONE)]
        public EUnionJob Job
        {
            get { return _Job; }
            set { _Job = value; }
        }

        private int _Contri = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"Contri", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Contri
        {
            get { return _Contri; }
            set { _Contri = value; }
        }

        private int _ContriToDay = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"ContriToDay", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int ContriToDay
        {
            get { return _ContriToDay; }
            set { _ContriToDay = value; }
        }

        private bool _IsOnline = default(bool);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"IsOnline", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool IsOnline
        {
            get { return _IsOnline; }
            set { _IsOnline = value; }
        }

        /// <summary>
        /// OfflineTime travels as text, not as a number, so its format is whatever the sender puts
        /// in the string; "" is the default and is not sent.
        /// </summary>
        private string _OfflineTime = "";
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"OfflineTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string OfflineTime
        {
            get { return _OfflineTime; }
            set { _OfflineTime = value; }
        }

        /// <summary>
        /// fight_power uses TwosComplement, unlike the ZigZag counters beside it, so it stays
        /// compact only while non-negative.
        /// </summary>
        private int _fight_power = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"fight_power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int fight_power
        {
            get { return _fight_power; }
            set { _fight_power = value; }
        }

        /// <summary>
        /// invest_cnt_today is a ZigZag int here but a TwosComplement uint at tag 5 of
        /// MsgPlayerUnionData, so the same name is encoded differently in the two messages.
        /// </summary>
        private int _invest_cnt_today = default(int);
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"invest_cnt_today", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int invest_cnt_today
        {
            get { return _invest_cnt_today; }
            set { _invest_cnt_today = value; }
        }

        private int _support_cnt_today = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"support_cnt_today", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int support_cnt_today
        {
            get { return _support_cnt_today; }
            set { _support_cnt_today = value; }
        }

        private int _tou_xiang_kuang_id = default(int);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"tou_xiang_kuang_id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int tou_xiang_kuang_id
        {
            get { return _tou_xiang_kuang_id; }
            set { _tou_xiang_kuang_id = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Wrapper around a repeated member list, embedded as CUnionDetailInfo.MemberInfo; an empty
    /// list writes no bytes at all.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CUnionMembersInfo")]
    public class CUnionMembersInfo : global::ProtoBuf.IExtensible
    {
        public CUnionMembersInfo() { }

        /// <summary>
        /// The list is readonly with a getter only, so protobuf-net adds decoded rows to this
        /// instance and callers fill it with Add; reading into an object that already holds rows
        /// appends rather than replaces, and each row is written as its own tag 1 entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CUnionMemberInfo> _MemberInfo = new global::System.Collections.Generic.List<CUnionMemberInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"MemberInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CUnionMemberInfo> MemberInfo
        {
            get { return _MemberInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Full record of one union with its counters, owner and optionally its member list; tags 1 to
    /// 4 line up with CUnionSimpleInfo, later tags do not.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CUnionDetailInfo")]
    public class CUnionDetailInfo : global::ProtoBuf.IExtensible
    {
        public CUnionDetailInfo() { }

        private uint _Guid = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint Guid
        {
            get { return _Guid; }
            set { _Guid = value; }
        }

        private string _Icon = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"Icon", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Icon
        {
            get { return _Icon; }
            set { _Icon = value; }
        }

        private string _Name = "";
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"Name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        private int _MemberCount = default(int);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"MemberCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int MemberCount
        {
            get { return _MemberCount; }
            set { _MemberCount = value; }
        }

        private string _Notice = "";
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"Notice", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string Notice
        {
            get { return _Notice; }
            set { _Notice = value; }
        }

        private int _JoinLevelLimit = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"JoinLevelLimit", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int JoinLevelLimit
        {
            get { return _JoinLevelLimit; }
            set { _JoinLevelLimit = value; }
        }

        private EUnionJoinType _JoinType = EUnionJoinType.EUJT_INVALID;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"JoinType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EUnionJoinType.EUJT_INVALID)]
        public EUnionJoinType JoinType
        {
            get { return _JoinType; }
            set { _JoinType = value; }
        }

        private int _Level = default(int);
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int Level
        {
            get { return _Level; }
            set { _Level = value; }
        }

        private int _JinShi = default(int);
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"JinShi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int JinShi
        {
            get { return _JinShi; }
            set { _JinShi = value; }
        }

        private int _GrowValue = default(int);
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"GrowValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int GrowValue
        {
            get { return _GrowValue; }
            set { _GrowValue = value; }
        }

        /// <summary>
        /// rank uses TwosComplement, so 0 is the default and not sent, and a rank of 1 takes one
        /// byte.
        /// </summary>
        private int _rank = default(int);
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int rank
        {
            get { return _rank; }
            set { _rank = value; }
        }

        private string _owner_name = "";
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"owner_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string owner_name
        {
            get { return _owner_name; }
            set { _owner_name = value; }
        }

        private int _cur_mail_cnt = default(int);
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = @"cur_mail_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cur_mail_cnt
        {
            get { return _cur_mail_cnt; }
            set { _cur_mail_cnt = value; }
        }

        /// <summary>
        /// Here last_req_support_overtime is a ZigZag long, while tag 7 of MsgPlayerUnionData with
        /// the same name is a TwosComplement int, so copying this value there needs an explicit
        /// cast to int.
        /// </summary>
        private long _last_req_support_overtime = default(long);
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = @"last_req_support_overtime", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long last_req_support_overtime
        {
            get { return _last_req_support_overtime; }
            set { _last_req_support_overtime = value; }
        }

        /// <summary>
        /// MemberInfo starts null and a null sub-message is not written, so a reader that gets no
        /// tag 15 keeps null and must check it before reading MemberInfo.MemberInfo; when set, the
        /// nested message is written length-prefixed.
        /// </summary>
        private CUnionMembersInfo _MemberInfo = null;
        [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = @"MemberInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public CUnionMembersInfo MemberInfo
        {
            get { return _MemberInfo; }
            set { _MemberInfo = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Per-player union counters; the first five are uint with TwosComplement, so they cannot hold
    /// negative values and each sends nothing while 0.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgPlayerUnionData")]
    public class MsgPlayerUnionData : global::ProtoBuf.IExtensible
    {
        public MsgPlayerUnionData() { }

        private uint _pre_union_guid = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"pre_union_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint pre_union_guid
        {
            get { return _pre_union_guid; }
            set { _pre_union_guid = value; }
        }

        private uint _union_contri = default(uint);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"union_contri", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint union_contri
        {
            get { return _union_contri; }
            set { _union_contri = value; }
        }

        private uint _union_contri_today = default(uint);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"union_contri_today", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint union_contri_today
        {
            get { return _union_contri_today; }
            set { _union_contri_today = value; }
        }

        private uint _union_donate_times = default(uint);
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"union_donate_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint union_donate_times
        {
            get { return _union_donate_times; }
            set { _union_donate_times = value; }
        }

        private uint _invest_cnt_today = default(uint);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"invest_cnt_today", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint invest_cnt_today
        {
            get { return _invest_cnt_today; }
            set { _invest_cnt_today = value; }
        }

        /// <summary>
        /// support_card_cnt and the next field switch to signed int, so a negative value here is
        /// legal in C# and costs ten bytes on the wire.
        /// </summary>
        private int _support_card_cnt = default(int);
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"support_card_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int support_card_cnt
        {
            get { return _support_card_cnt; }
            set { _support_card_cnt = value; }
        }

        private int _last_req_support_overtime = default(int);
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"last_req_support_overtime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int last_req_support_overtime
        {
            get { return _last_req_support_overtime; }
            set { _last_req_support_overtime = value; }
        }

        /// <summary>
        /// union_mail_cnt is declared as a string, so it travels length-delimited and is omitted
        /// while "".
        /// </summary>
        private string _union_mail_cnt = "";
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"union_mail_cnt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string union_mail_cnt
        {
            get { return _union_mail_cnt; }
            set { _union_mail_cnt = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// One page of union summaries; cur_page and total_page are ZigZag ints that default to 0 and
    /// are then omitted, so cur_page 3 goes out as ZigZag value 6 in one byte.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CCMsgRequestUnions_Ret")]
    public class CCMsgRequestUnions_Ret : global::ProtoBuf.IExtensible
    {
        public CCMsgRequestUnions_Ret() { }

        /// <summary>
        /// Same append rule as CUnionMembersInfo: decoded summaries are added to this readonly
        /// list, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<CUnionSimpleInfo> _UnionSimpleInfo = new global::System.Collections.Generic.List<CUnionSimpleInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"UnionSimpleInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<CUnionSimpleInfo> UnionSimpleInfo
        {
            get { return _UnionSimpleInfo; }
        }

        private int _cur_page = default(int);
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"cur_page", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int cur_page
        {
            get { return _cur_page; }
            set { _cur_page = value; }
        }

        private int _total_page = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"total_page", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int total_page
        {
            get { return _total_page; }
            set { _total_page = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Single-field wrapper carrying a player id as an unsigned varint; an id of 0 equals the
    /// default, so the message body is empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgPlayerGuid")]
    public class MsgPlayerGuid : global::ProtoBuf.IExtensible
    {
        public MsgPlayerGuid() { }

        private uint _player_guid = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"player_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint player_guid
        {
            get { return _player_guid; }
            set { _player_guid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Same shape for a union id: UnionGuid 0 is not sent and reads back as 0 from the initializer.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CMsgUnionGuid")]
    public class CMsgUnionGuid : global::ProtoBuf.IExtensible
    {
        public CMsgUnionGuid() { }

        private uint _UnionGuid = default(uint);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"UnionGuid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint UnionGuid
        {
            get { return _UnionGuid; }
            set { _UnionGuid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    /// <summary>
    /// Outcome of a join attempt; a false Success is not written, and a reply without tag 4 reads
    /// FailReason as EFJIUR_ALREADYHAVEUNION, so Success has to be checked before FailReason means
    /// anything.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"CCMsgNotifyPlayerJoinInUnion_Ret")]
    public class CCMsgNotifyPlayerJoinInUnion_Ret : global::ProtoBuf.IExtensible
    {
        public CCMsgNotifyPlayerJoinInUnion_Ret() { }

        private bool _Success = default(bool);
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"Success", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool Success
        {
            get { return _Success; }
            set { _Success = value; }
        }

        private string _UnionName = "";
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"UnionName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string UnionName
        {
            get { return _UnionName; }
            set { _UnionName = value; }
        }

        /// <summary>
        /// join_level is ZigZag encoded, so it stays one byte for values from -64 to 63.
        /// </summary>
        private int _join_level = default(int);
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"join_level", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int join_level
        {
            get { return _join_level; }
            set { _join_level = value; }
        }

        /// <summary>
        /// Because this default is a failure reason, setting FailReason to EFJIUR_ALREADYHAVEUNION
        /// leaves it off the wire; the receiver still gets that value from its own initializer.
        /// </summary>
        private EFailJoinInUnionReason _FailReason = EFailJoinInUnionReason.EFJIUR_ALREADYHAVEUNION;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"FailReason", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(EFailJoinInUnionReason.EFJIUR_ALREADYHAVEUNION)]
        public EFailJoinInUnionReason FailReason
        {
            get { return _FailReason; }
            set { _FailReason = value; }
        }

        /// <summary>
        /// player_guid is a ZigZag long here but a plain uint in MsgPlayerGuid; every uint fits in
        /// the long, but the encodings differ, so the two fields cannot be read as each other.
        /// </summary>
        private long _player_guid = default(long);
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"player_guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long player_guid
        {
            get { return _player_guid; }
            set { _player_guid = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
