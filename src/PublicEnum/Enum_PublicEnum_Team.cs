/*
 * Team enums shared over protobuf-net: team kind, team side id and the operation code of a team
 * message. Each attributed member's ProtoEnum Value equals its C# value. Several members are
 * aliases that reuse another member's number. They encode identically on the wire and compare
 * equal. When a value has several names, Enum.ToString may return any of them, so logs and string
 * lookups can show an alias instead of the attributed name.
 */
namespace PublicEnum
{
  /// <summary>
  /// eTT_NONE is 0, the value of an unset field; eTT_DUOQIPVP below shares 2 with eTT_BATTLE_DUOQI.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"eTeamType")]
   public enum eTeamType
   {
           
     [global::ProtoBuf.ProtoEnum(Name=@"eTT_NONE", Value=0)]
     eTT_NONE = 0,
           
     [global::ProtoBuf.ProtoEnum(Name=@"eTT_PVE", Value=1)]
     eTT_PVE = 1,
           
     [global::ProtoBuf.ProtoEnum(Name=@"eTT_BATTLE_DUOQI", Value=2)]
     eTT_BATTLE_DUOQI = 2,
           
     [global::ProtoBuf.ProtoEnum(Name=@"eTT_BATTLE_XIAGU", Value=3)]
     eTT_BATTLE_XIAGU = 3,

     // Another name of the flag battle team type.
     eTT_DUOQIPVP = eTT_BATTLE_DUOQI
   }

  /// <summary>
  /// The team type of a dungeon team request, the number of eTeamType.eTT_PVE.
  /// </summary>
   public enum TeamType
   {
     /// <summary>
     /// Evaluates to 1 and follows eTT_PVE if that number changes; an explicit cast between the two
     /// enum types maps TTE_Fuben to eTT_PVE.
     /// </summary>
     TTE_Fuben = (int)eTeamType.eTT_PVE
   }
  
    /// <summary>
    /// Starts at 1, so 0 has no name; values 4 to 998 are unnamed too, yet any int cast to eTeamID
    /// is still a valid value of the type.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"eTeamID")]
   public enum eTeamID
   {
           
     [global::ProtoBuf.ProtoEnum(Name=@"MONSTER_TEAM", Value=1)]
     MONSTER_TEAM = 1,
           
     [global::ProtoBuf.ProtoEnum(Name=@"PLAYER_TEAM", Value=2)]
     PLAYER_TEAM = 2,
           
     [global::ProtoBuf.ProtoEnum(Name=@"FRIEND_MONSTER_TEAM", Value=3)]
     FRIEND_MONSTER_TEAM = 3,
           
     [global::ProtoBuf.ProtoEnum(Name=@"THIRD_TEAM_ID", Value=999)]
     THIRD_TEAM_ID = 999,
           
     /// <summary>
     /// The highest named value; every other named id here is below it, with 999 the nearest.
     /// </summary>
     [global::ProtoBuf.ProtoEnum(Name=@"DYNAMIC_TEAM_BEGIN", Value=1000)]
     DYNAMIC_TEAM_BEGIN = 1000
   }
  
    /// <summary>
    /// Values run 0 to 30 with no gaps, so new operations go after 30.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"TeamOpt")]
   public enum TeamOpt
   {
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_CREATE", Value=0)]
     TO_CREATE = 0,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_ADD", Value=1)]
     TO_ADD = 1,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_EXIT", Value=2)]
     TO_EXIT = 2,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_UPDATE", Value=3)]
     TO_UPDATE = 3,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_DESTORY", Value=4)]
     TO_DESTORY = 4,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_Invite", Value=5)]
     TO_Invite = 5,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_Invite_OK", Value=6)]
     TO_Invite_OK = 6,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_Invite_Refuse", Value=7)]
     TO_Invite_Refuse = 7,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_KickOut", Value=8)]
     TO_KickOut = 8,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_ERROR", Value=9)]
     TO_ERROR = 9,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_QUICKADD", Value=10)]
     TO_QUICKADD = 10,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_CLEAR", Value=11)]
     TO_CLEAR = 11,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_EndFight", Value=12)]
     TO_EndFight = 12,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_Invite_ByChat", Value=13)]
     TO_Invite_ByChat = 13,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_Union_MemberList", Value=14)]
     TO_Union_MemberList = 14,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_CHANGELEADER", Value=15)]
     TO_CHANGELEADER = 15,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_ENTERQUEUE", Value=16)]
     TO_ENTERQUEUE = 16,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_EXITQUEUE", Value=17)]
     TO_EXITQUEUE = 17,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_InviteAndCreate", Value=18)]
     TO_InviteAndCreate = 18,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_BATTLETEAMREADY", Value=19)]
     TO_BATTLETEAMREADY = 19,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_ENTERBATTEL_OK", Value=20)]
     TO_ENTERBATTEL_OK = 20,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_ENTERBATTEL_Refuse", Value=21)]
     TO_ENTERBATTEL_Refuse = 21,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_UpdateAgreeCount", Value=22)]
     TO_UpdateAgreeCount = 22,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_ENTERBATTEL_Refuse_FS", Value=23)]
     TO_ENTERBATTEL_Refuse_FS = 23,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_UPDATE_FS", Value=24)]
     TO_UPDATE_FS = 24,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_EXIT_FS", Value=25)]
     TO_EXIT_FS = 25,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_DESTORY_FS", Value=26)]
     TO_DESTORY_FS = 26,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_KickOut_FS", Value=27)]
     TO_KickOut_FS = 27,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_EXITQUEUE_FS", Value=28)]
     TO_EXITQUEUE_FS = 28,
           
     [global::ProtoBuf.ProtoEnum(Name=@"TO_UpdateMatchPlayerNum", Value=29)]
     TO_UpdateMatchPlayerNum = 29,

     /// <summary>
     /// None of the aliases below adds a number, so the distinct values stay the 31 from 0 to 30.
     /// </summary>
     [global::ProtoBuf.ProtoEnum(Name=@"TO_RequestTeamList_Close", Value=30)]
     TO_RequestTeamList_Close = 30,

     // Other names the screens use for the operations above.
     TO_NEW = TO_CREATE,
     /// <summary>
     /// TO_ADD, TO_JOIN, TO_APPLY, TO_ENTER and TO_JumpTeam are all 1, so one switch cannot list
     /// two of them as case labels, because the compiler rejects duplicate constants.
     /// </summary>
     TO_JOIN = TO_ADD,
     TO_APPLY = TO_ADD,
     TO_ENTER = TO_ADD,
     TO_JumpTeam = TO_ADD,
     TO_CANCEL = TO_EXIT,
     /// <summary>
     /// Three names for 7; testing for any one of them also matches a TO_Invite_Refuse message.
     /// </summary>
     TO_InviteRefuse = TO_Invite_Refuse,
     TO_INVITE_REFUSE = TO_Invite_Refuse,
     TO_REFUSED = TO_Invite_Refuse,
     TO_HOT_ADD = TO_QUICKADD,
     TO_1KEY_INVITE = TO_Invite_ByChat,
     /// <summary>
     /// TO_BEGINQUEUE and TO_BATTLE_MATCHING are both 16 and the next two are both 17, matching
     /// TO_ENTERQUEUE and TO_EXITQUEUE rather than TO_EXITQUEUE_FS at 28.
     /// </summary>
     TO_BEGINQUEUE = TO_ENTERQUEUE,
     TO_BATTLE_MATCHING = TO_ENTERQUEUE,
     TO_CANCELQUEUE = TO_EXITQUEUE,
     TO_BATTLE_UNMATCH = TO_EXITQUEUE
   }

}
