#pragma warning disable CS1591, CS0612, CS3021, IDE1006
namespace NetProto
{

    /// <summary>
    /// Groups one player's arena state into one payload. Single sub-messages use tags 1-3 and 7-9,
    /// and lists use tags 4-6 and 10-14. Tag order on the wire does not depend on declaration
    /// order, but each tag number must keep its type; reusing a number for a different type breaks
    /// peers that still hold the old meaning.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgArenaPlayerData")]
    public class MsgArenaPlayerData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Nested message fields start as null and stay null unless the payload contains their tag
        /// or a caller assigns them. Code that reads score_and_team, fight_socre, season,
        /// recored_num, client_user_data or misc must check for null first.
        /// </summary>
        private NetProto.MsgArenaScoreAndTeam _score_and_team = default;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"score_and_team", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgArenaScoreAndTeam score_and_team
        {
            get => _score_and_team;
            set => _score_and_team = value;
        }

        /// <summary>
        /// The wire Name string is spelled exactly as the property. Renaming the C# property alone
        /// keeps the binary format, since that goes by tag 2, but changing Name alters any
        /// name-based schema output for this message.
        /// </summary>
        private NetProto.MsgArenaFightScore _fight_socre = default;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"fight_socre", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgArenaFightScore fight_socre
        {
            get => _fight_socre;
            set => _fight_socre = value;
        }

        private NetProto.MsgArenaSeason _season = default;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"season", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgArenaSeason season
        {
            get => _season;
            set => _season = value;
        }
        /// <summary>
        /// List properties have no setter and are created with the object, so they are never null.
        /// protobuf-net fills the existing list on decode. With no IsPacked set, each element is
        /// written as its own tagged entry. Elements use TwosComplement varints: 5 takes one byte,
        /// but a negative value such as -1 is sign-extended to 64 bits and takes ten bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _fight_score_prize = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(4, Name = @"fight_score_prize", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> fight_score_prize => _fight_score_prize;

        private readonly global::System.Collections.Generic.List<NetProto.MsgKeyValue> _team_prize = new global::System.Collections.Generic.List<NetProto.MsgKeyValue>();
        [global::ProtoBuf.ProtoMember(5, Name = @"team_prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgKeyValue> team_prize => _team_prize;

        /// <summary>
        /// Holds MsgArenaRecord entries under tag 6. record_for_fun uses the same type under tag
        /// 11. The two lists are decoded independently, and an entry lands in one or the other only
        /// by the tag it arrived with.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgArenaRecord> _record = new global::System.Collections.Generic.List<NetProto.MsgArenaRecord>();
        [global::ProtoBuf.ProtoMember(6, Name = @"record", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgArenaRecord> record => _record;

        /// <summary>
        /// Wrapping the count in MsgInt lets a reader tell "not sent" (null) from "sent as zero" (a
        /// MsgInt holding 0). A plain int with a zero default cannot make that distinction, because
        /// zero is never written.
        /// </summary>
        private NetProto.MsgInt _recored_num = default;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"recored_num", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgInt recored_num
        {
            get => _recored_num;
            set => _recored_num = value;
        }

        /// <summary>
        /// Uses the same MsgInt wrapper as recored_num, so a null here means tag 8 was absent from
        /// the payload.
        /// </summary>
        private NetProto.MsgInt _client_user_data = default;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"client_user_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgInt client_user_data
        {
            get => _client_user_data;
            set => _client_user_data = value;
        }

        /// <summary>
        /// Any extra arena fields carried in MsgArenaMisc arrive under tag 9. The field stays null
        /// when the sender omits it.
        /// </summary>
        private NetProto.MsgArenaMisc _misc = default;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"misc", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgArenaMisc misc
        {
            get => _misc;
            set => _misc = value;
        }

        /// <summary>
        /// One MsgArenaPlayerTeamData per entry received under tag 10. Entries keep the order they
        /// had on the wire, because decoding appends to the list.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgArenaPlayerTeamData> _team_data = new global::System.Collections.Generic.List<NetProto.MsgArenaPlayerTeamData>();
        [global::ProtoBuf.ProtoMember(10, Name = @"team_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgArenaPlayerTeamData> team_data => _team_data;

        private readonly global::System.Collections.Generic.List<NetProto.MsgArenaRecord> _record_for_fun = new global::System.Collections.Generic.List<NetProto.MsgArenaRecord>();
        [global::ProtoBuf.ProtoMember(11, Name = @"record_for_fun", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgArenaRecord> record_for_fun => _record_for_fun;

        /// <summary>
        /// arena_prize and guide_prize share the MsgKeyValue element type but use tags 12 and 13.
        /// Swapping the tags would silently swap their contents on any peer that is not updated as
        /// well.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgKeyValue> _arena_prize = new global::System.Collections.Generic.List<NetProto.MsgKeyValue>();
        [global::ProtoBuf.ProtoMember(12, Name = @"arena_prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgKeyValue> arena_prize => _arena_prize;

        private readonly global::System.Collections.Generic.List<NetProto.MsgKeyValue> _guide_prize = new global::System.Collections.Generic.List<NetProto.MsgKeyValue>();
        [global::ProtoBuf.ProtoMember(13, Name = @"guide_prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgKeyValue> guide_prize => _guide_prize;

        /// <summary>
        /// total_prize is the only list here that holds MsgActGoodsCfg elements. Like every list in
        /// this class, it is empty rather than null when tag 14 is absent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> _total_prize = new global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg>();
        [global::ProtoBuf.ProtoMember(14, Name = @"total_prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgActGoodsCfg> total_prize => _total_prize;

        /// <summary>
        /// Storage for fields that arrive with tags this class does not declare. It stays null
        /// until protobuf-net asks for it with createIfMissing set.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// Explicit IExtensible member that forwards to Extensible.GetExtensionObject by ref. This
        /// lets the helper create the backing object lazily and store it in the field the first
        /// time an unknown field has to be kept.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Three scalar fields per entry, used as the element type of MsgArenaDataOnRS.team_fightv. All
    /// three use varint encoding and are skipped on write when they are zero.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgTeamFightV")]
    public class MsgTeamFightV : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Because of DefaultValue(0), a team of 0 is never written. A reader sees 0 both when the
        /// sender set 0 and when the sender left the field out.
        /// </summary>
        private int _team = default;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"team", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int team
        {
            get => _team;
            set => _team = value;
        }

        /// <summary>
        /// sum is unsigned, so TwosComplement is a plain varint. 300 takes two bytes, and the
        /// largest value, 4294967295, takes five. There is no ten-byte negative case as there is
        /// for the int fields.
        /// </summary>
        private uint _sum = default;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"sum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint sum
        {
            get => _sum;
            set => _sum = value;
        }

        /// <summary>
        /// count is a signed int. Unlike sum, a negative value would take ten bytes on the wire.
        /// </summary>
        private int _count = default;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int count
        {
            get => _count;
            set => _count = value;
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs a MsgRankList with a list of MsgTeamFightV entries and a season number. The rank list
    /// is null when tag 1 is absent, and the team list is empty when tag 2 is absent.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgArenaDataOnRS")]
    public class MsgArenaDataOnRS : global::ProtoBuf.IExtensible
    {
        private NetProto.MsgRankList _rank_list = default;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rank_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgRankList rank_list
        {
            get => _rank_list;
            set => _rank_list = value;
        }

        /// <summary>
        /// Read-only list filled in wire order. Each MsgTeamFightV is a full nested message written
        /// as its own length-prefixed entry.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgTeamFightV> _team_fightv = new global::System.Collections.Generic.List<NetProto.MsgTeamFightV>();
        [global::ProtoBuf.ProtoMember(2, Name = @"team_fightv", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgTeamFightV> team_fightv => _team_fightv;

        /// <summary>
        /// Season 0 matches the default and is not written, so season 0 and "no season sent" look
        /// the same to a reader.
        /// </summary>
        private int _season = default;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"season", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int season
        {
            get => _season;
            set => _season = value;
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Two double timestamps or durations, and a list of unsigned rank numbers. The doubles default
    /// to 0.0, and that value is left off the wire.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgOfflineArenaData")]
    public class MsgOfflineArenaData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// DefaultValue(0.0) means a zero prize_time is skipped on write and reads back as 0.0.
        /// Callers cannot tell "unset" from "zero" for this field.
        /// </summary>
        private double _prize_time = default;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"prize_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double prize_time
        {
            get => _prize_time;
            set => _prize_time = value;
        }

        private double _season_time = default;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"season_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double season_time
        {
            get => _season_time;
            set => _season_time = value;
        }
        /// <summary>
        /// Unsigned varints, one tagged entry per element since IsPacked is not set. An empty list
        /// writes nothing for tag 3.
        /// </summary>
        private readonly global::System.Collections.Generic.List<uint> _rank = new global::System.Collections.Generic.List<uint>();
        [global::ProtoBuf.ProtoMember(3, Name = @"rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<uint> rank => _rank;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Per-player counters for the offline arena, nearly all unsigned, plus a list of fight records
    /// and a signed max_rank. It travels as the data field of MsgOfflineArena.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgOfflineArenaPlayerData")]
    public class MsgOfflineArenaPlayerData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// op is an unsigned varint with a zero default. Zero is never sent, and an absent tag 1
        /// decodes to 0.
        /// </summary>
        private uint _op = default;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"op", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint op
        {
            get => _op;
            set => _op = value;
        }

        private uint _score = default;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"score", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint score
        {
            get => _score;
            set => _score = value;
        }

        /// <summary>
        /// ticket, free and buy_cnt all follow the same rule. Each is a uint that reads back as 0
        /// when absent, and none can hold a negative value.
        /// </summary>
        private uint _ticket = default;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"ticket", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint ticket
        {
            get => _ticket;
            set => _ticket = value;
        }

        private uint _free = default;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"free", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint free
        {
            get => _free;
            set => _free = value;
        }

        private uint _buy_cnt = default;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"buy_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint buy_cnt
        {
            get => _buy_cnt;
            set => _buy_cnt = value;
        }

        /// <summary>
        /// The same record element type as MsgArenaPlayerData.record, here under tag 6 of this
        /// message. The list is empty, never null, when no records are sent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgArenaRecord> _record = new global::System.Collections.Generic.List<NetProto.MsgArenaRecord>();
        [global::ProtoBuf.ProtoMember(6, Name = @"record", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgArenaRecord> record => _record;

        /// <summary>
        /// win_cnt and day_win are separate tags, 7 and 8. A sender that fills only one leaves the
        /// other at 0.
        /// </summary>
        private uint _win_cnt = default;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"win_cnt", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint win_cnt
        {
            get => _win_cnt;
            set => _win_cnt = value;
        }

        private uint _day_win = default;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = @"day_win", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(uint))]
        public uint day_win
        {
            get => _day_win;
            set => _day_win = value;
        }

        /// <summary>
        /// max_rank is the one signed scalar in this message. A negative value would be encoded as
        /// a ten-byte varint, while 0 is omitted.
        /// </summary>
        private int _max_rank = default;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"max_rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int max_rank
        {
            get => _max_rank;
            set => _max_rank = value;
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries a sub_proto selector together with optional payload fields: player data, target
    /// list, a rank-list request and result, two MsgInt values and a prize list. Any of them may be
    /// absent, and nested ones are then null while lists are empty.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgOfflineArena")]
    public class MsgOfflineArena : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Enum values start at 1. There is no zero member, so default(eSubProtoID) would be 0,
        /// which is not a named value. For that reason sub_proto is given an explicit starting
        /// value.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"eSubProtoID")]
        public enum eSubProtoID
        {

            [global::ProtoBuf.ProtoEnum(Name = @"ACT_DATA", Value = 1)]
            ACT_DATA = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"REFRESH_TARGET", Value = 2)]
            REFRESH_TARGET = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"RANK_LIST", Value = 3)]
            RANK_LIST = 3,
            [global::ProtoBuf.ProtoEnum(Name = @"BUY_TICKET", Value = 4)]
            BUY_TICKET = 4,
            [global::ProtoBuf.ProtoEnum(Name = @"WIN_PRIZE", Value = 5)]
            WIN_PRIZE = 5,
        }

        /// <summary>
        /// The ACT_DATA initializer and DefaultValue(ACT_DATA) must agree. protobuf-net skips
        /// writing ACT_DATA and fills it back in when tag 1 is absent, so a message built with
        /// ACT_DATA carries no tag 1 at all. If only one of the two were changed, an absent tag
        /// would decode to a different value than the sender meant.
        /// </summary>
        private MsgOfflineArena.eSubProtoID _sub_proto = MsgOfflineArena.eSubProtoID.ACT_DATA;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"sub_proto", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(MsgOfflineArena.eSubProtoID.ACT_DATA)]
        public MsgOfflineArena.eSubProtoID sub_proto
        {
            get => _sub_proto;
            set => _sub_proto = value;
        }

        /// <summary>
        /// Nested MsgOfflineArenaPlayerData under tag 2. It stays null unless it is sent or
        /// assigned, so readers must check it before reading counters such as score or win_cnt.
        /// </summary>
        private NetProto.MsgOfflineArenaPlayerData _data = default;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgOfflineArenaPlayerData data
        {
            get => _data;
            set => _data = value;
        }
        /// <summary>
        /// List of MsgRankItem entries under tag 3. It is filled in wire order and is empty when
        /// nothing is sent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgRankItem> _targets = new global::System.Collections.Generic.List<NetProto.MsgRankItem>();
        [global::ProtoBuf.ProtoMember(3, Name = @"targets", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgRankItem> targets => _targets;

        /// <summary>
        /// rank_list_req holds a MsgGetRanklist and rank_list_ret a MsgRankList, under tags 4 and
        /// 5. Each is independently null when absent.
        /// </summary>
        private NetProto.MsgGetRanklist _rank_list_req = default;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"rank_list_req", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgGetRanklist rank_list_req
        {
            get => _rank_list_req;
            set => _rank_list_req = value;
        }

        private NetProto.MsgRankList _rank_list_ret = default;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"rank_list_ret", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgRankList rank_list_ret
        {
            get => _rank_list_ret;
            set => _rank_list_ret = value;
        }

        /// <summary>
        /// cnt and win_prize both use the MsgInt wrapper. A null value marks the tag as absent,
        /// which is different from a MsgInt carrying zero.
        /// </summary>
        private NetProto.MsgInt _cnt = default;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"cnt", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgInt cnt
        {
            get => _cnt;
            set => _cnt = value;
        }

        private NetProto.MsgInt _win_prize = default;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"win_prize", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgInt win_prize
        {
            get => _win_prize;
            set => _win_prize = value;
        }

        /// <summary>
        /// Signed int list under tag 8 with TwosComplement, not packed. Each element costs its own
        /// tag byte plus its varint, and negatives take ten bytes.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _prizes = new global::System.Collections.Generic.List<int>();
        [global::ProtoBuf.ProtoMember(8, Name = @"prizes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> prizes => _prizes;

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds a list of per-level records, a refresh timestamp, a version number and an optional
    /// rank list. Its scalar fields use ZigZag encoding, unlike the arena messages above.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgShiLianData")]
    public class MsgShiLianData : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// One level's record: level id, first-clear player and time, fastest-clear player and
        /// time, and a list of player ids. It is nested inside MsgShiLianData and referenced as
        /// MsgShiLianData.MsgShiLianLevelData.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgShiLianLevelData")]
        public class MsgShiLianLevelData : global::ProtoBuf.IExtensible
        {
            private int _id = default;
            /// <summary>
            /// ZigZag maps signed values to small unsigned ones before the varint: -1 becomes 1, 1
            /// becomes 2, and -15 becomes 29. So small negative ids take one byte instead of the
            /// ten that TwosComplement would need.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"id", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
            [global::System.ComponentModel.DefaultValue(default(int))]
            public int id
            {
                get => _id;
                set => _id = value;
            }

            /// <summary>
            /// A 64-bit id in ZigZag form. A value of 0 matches the default and is not written.
            /// </summary>
            private long _first_player_guid = default;
            [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"first_player_guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
            [global::System.ComponentModel.DefaultValue(default(long))]
            public long first_player_guid
            {
                get => _first_player_guid;
                set => _first_player_guid = value;
            }

            /// <summary>
            /// Strings start as the empty string, and DefaultValue("") keeps an empty name off the
            /// wire. An absent tag 3 therefore reads back as "", not null.
            /// </summary>
            private string _first_player_name = "";
            [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"first_player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string first_player_name
            {
                get => _first_player_name;
                set => _first_player_name = value;
            }

            /// <summary>
            /// ZigZag long. A time before zero would still encode compactly, while 0 is omitted
            /// entirely.
            /// </summary>
            private long _first_pass_time = default;
            [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"first_pass_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
            [global::System.ComponentModel.DefaultValue(default(long))]
            public long first_pass_time
            {
                get => _first_pass_time;
                set => _first_pass_time = value;
            }

            private long _fastest_player_guid = default;
            [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"fastest_player_guid", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
            [global::System.ComponentModel.DefaultValue(default(long))]
            public long fastest_player_guid
            {
                get => _fastest_player_guid;
                set => _fastest_player_guid = value;
            }

            private string _fastest_player_name = "";
            [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"fastest_player_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
            [global::System.ComponentModel.DefaultValue("")]
            public string fastest_player_name
            {
                get => _fastest_player_name;
                set => _fastest_player_name = value;
            }

            /// <summary>
            /// FixedSize writes the float as exactly four bytes whatever its value, so 12.5 and
            /// 0.001 cost the same. A value of 0.0 matches the default and is skipped.
            /// </summary>
            private float _fastest_pass_time = default;
            [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"fastest_pass_time", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            [global::System.ComponentModel.DefaultValue(default(float))]
            public float fastest_pass_time
            {
                get => _fastest_pass_time;
                set => _fastest_pass_time = value;
            }
            /// <summary>
            /// Player ids here are unsigned 32-bit TwosComplement varints, one tagged entry each.
            /// The single first_player_guid and fastest_player_guid fields above are signed 64-bit
            /// ZigZag, so values do not move between them without a conversion.
            /// </summary>
            private readonly global::System.Collections.Generic.List<uint> _pass_player_guid = new global::System.Collections.Generic.List<uint>();
            [global::ProtoBuf.ProtoMember(8, Name = @"pass_player_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public global::System.Collections.Generic.List<uint> pass_player_guid => _pass_player_guid;

            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }

        /// <summary>
        /// One MsgShiLianLevelData per entry under tag 1, kept in wire order. The list is never
        /// null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<NetProto.MsgShiLianData.MsgShiLianLevelData> _level_data = new global::System.Collections.Generic.List<NetProto.MsgShiLianData.MsgShiLianLevelData>();
        [global::ProtoBuf.ProtoMember(1, Name = @"level_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<NetProto.MsgShiLianData.MsgShiLianLevelData> level_data => _level_data;

        /// <summary>
        /// ZigZag long with a zero default. An unset refresh time and a time of 0 both decode to 0.
        /// </summary>
        private long _last_refresh_time = default;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"last_refresh_time", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long last_refresh_time
        {
            get => _last_refresh_time;
            set => _last_refresh_time = value;
        }

        /// <summary>
        /// ZigZag int. Version 0 is not written and reads back as 0 when absent.
        /// </summary>
        private int _version = default;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"version", DataFormat = global::ProtoBuf.DataFormat.ZigZag)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int version
        {
            get => _version;
            set => _version = value;
        }

        /// <summary>
        /// Optional MsgRankList under tag 4, null when it is not sent.
        /// </summary>
        private NetProto.MsgRankList _rank_list = default;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"rank_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgRankList rank_list
        {
            get => _rank_list;
            set => _rank_list = value;
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// A rank list together with a season number and a double season start value. Zero season and
    /// zero start are both omitted on write.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgArenaData")]
    public class MsgArenaData : global::ProtoBuf.IExtensible
    {
        private NetProto.MsgRankList _rank_list = default;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"rank_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgRankList rank_list
        {
            get => _rank_list;
            set => _rank_list = value;
        }

        private int _season = default;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"season", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int season
        {
            get => _season;
            set => _season = value;
        }

        /// <summary>
        /// DefaultValue(0.0) means a season_begin of exactly 0 is not sent. Readers see 0.0 for
        /// both "absent" and "zero".
        /// </summary>
        private double _season_begin = default;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"season_begin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(double))]
        public double season_begin
        {
            get => _season_begin;
            set => _season_begin = value;
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// One fight entry: opponent name, numbers and level, score delta, time, result, damage
    /// statistics and kill counts. It is used as the element type of every record list in this
    /// file.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"MsgArenaRecord")]
    public class MsgArenaRecord : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// eFightRet starts at 1, with no zero member. As with eSubProtoID, the field that uses it
        /// needs an explicit initializer instead of default(eFightRet).
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"eFightRet")]
        public enum eFightRet
        {

            [global::ProtoBuf.ProtoEnum(Name = @"LOSE", Value = 1)]
            LOSE = 1,
            [global::ProtoBuf.ProtoEnum(Name = @"WIN", Value = 2)]
            WIN = 2,
            [global::ProtoBuf.ProtoEnum(Name = @"DRAW", Value = 3)]
            DRAW = 3,
        }

        /// <summary>
        /// target_name defaults to "" and is skipped when empty. An absent tag 1 reads back as "".
        /// </summary>
        private string _target_name = "";
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = @"target_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string target_name
        {
            get => _target_name;
            set => _target_name = value;
        }
        /// <summary>
        /// Signed ints with TwosComplement. Zero is omitted, and any negative value takes ten
        /// bytes.
        /// </summary>
        private int _target_res = default;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = @"target_res", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int target_res
        {
            get => _target_res;
            set => _target_res = value;
        }

        private int _target_fight_value = default;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = @"target_fight_value", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int target_fight_value
        {
            get => _target_fight_value;
            set => _target_fight_value = value;
        }

        /// <summary>
        /// score_change is signed, so a loss can carry a negative delta. For example, -15 encodes
        /// as a ten-byte varint here, where ZigZag would have used one byte.
        /// </summary>
        private int _score_change = default;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = @"score_change", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int score_change
        {
            get => _score_change;
            set => _score_change = value;
        }

        /// <summary>
        /// 64-bit TwosComplement varint. A time of 0 is not written.
        /// </summary>
        private long _time = default;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = @"time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(long))]
        public long time
        {
            get => _time;
            set => _time = value;
        }

        /// <summary>
        /// The LOSE initializer and DefaultValue(LOSE) work as a pair. A LOSE result is never
        /// written, and a record without tag 6 decodes as LOSE. Changing one without the other
        /// would let absent results decode as something else.
        /// </summary>
        private NetProto.MsgArenaRecord.eFightRet _result = NetProto.MsgArenaRecord.eFightRet.LOSE;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = @"result", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(NetProto.MsgArenaRecord.eFightRet.LOSE)]
        public NetProto.MsgArenaRecord.eFightRet result
        {
            get => _result;
            set => _result = value;
        }

        /// <summary>
        /// Optional MsgCombatStatisticsList under tag 7. It stays null when the sender omits it.
        /// </summary>
        private NetProto.MsgCombatStatisticsList _fighter_damage = default;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = @"fighter_damage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public NetProto.MsgCombatStatisticsList fighter_damage
        {
            get => _fighter_damage;
            set => _fighter_damage = value;
        }

        /// <summary>
        /// Tags run 1 to 7 and then continue at 9. Any new field must avoid the numbers already in
        /// use here.
        /// </summary>
        private int _target_level = default;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = @"target_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int target_level
        {
            get => _target_level;
            set => _target_level = value;
        }

        /// <summary>
        /// target_guid is a signed 32-bit int in this message. A zero value is not written.
        /// </summary>
        private int _target_guid = default;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = @"target_guid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int target_guid
        {
            get => _target_guid;
            set => _target_guid = value;
        }

        /// <summary>
        /// self_kill and target_kill are separate signed counters under tags 11 and 12. Each reads
        /// back as 0 when absent.
        /// </summary>
        private int _self_kill = default;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = @"self_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int self_kill
        {
            get => _self_kill;
            set => _self_kill = value;
        }

        private int _target_kill = default;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = @"target_kill", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int target_kill
        {
            get => _target_kill;
            set => _target_kill = value;
        }

        /// <summary>
        /// Same lazy extension storage as the other messages. Unknown tags on a fight record are
        /// kept through a decode and re-encode.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021, IDE1006
