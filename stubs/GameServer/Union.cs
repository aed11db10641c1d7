// Stand-in for the game's server: guilds (job J49). The guilds live in the player file
// (PlayerData.Unions); the player's is the one Info.UnionGuid names while Info.UnionName is set.
// Costs and gains are the client's Union.txt and UnionBuildingUpgrade.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NetProto;

namespace GameServer
{
    /// <summary>One guild the server holds: what the client is told of it.</summary>
    public class UnionData
    {
        public CUnionDetailInfo Detail;
        public MsgUnionBuildingList Buildings;
        public MsgUnionLogList Log;
        /// <summary>Players asking to join, for the leader to let in or turn away.</summary>
        public CCMsgGetUnionRequestPlayers_Ret Requests;
    }

    public partial class StandInServer
    {
        /// <summary>The player's guild, null while the player has none.</summary>
        private UnionData MyUnion()
        {
            if (Data.Info.UnionName == "")
            {
                return null;
            }
            UnionData union = Data.Unions.Find(u => u.Detail.Guid == (uint)Data.Info.UnionGuid);
            if (union != null)
            {
                PlayerData.FillEmpty(union);
            }
            return union;
        }

        /// <summary>The player as a member of a guild, with the given job.</summary>
        private CUnionMemberInfo PlayerAsMember(EUnionJob job)
        {
            CUnionMemberInfo member = new CUnionMemberInfo();
            member.Guid = Data.Info.guid;
            member.ResId = Data.ResId;
            member.Level = Data.Info.level;
            member.Name = Data.Name;
            member.Job = job;
            member.IsOnline = true;
            member.OfflineTime = "";
            foreach (CMsgWuJiang hero in Data.Info.vWuJiangs)
            {
                member.fight_power += hero.fightpower;
            }
            return member;
        }

        private CUnionMemberInfo Me(UnionData union)
        {
            return union.Detail.MemberInfo.MemberInfo.Find(m => m.Guid == Data.Info.guid);
        }

        /// <summary>Makes the player a member of the guild and marks it as the player's.</summary>
        private void Enter(UnionData union, EUnionJob job)
        {
            union.Detail.MemberInfo.MemberInfo.RemoveAll(m => m.Guid == Data.Info.guid);
            union.Detail.MemberInfo.MemberInfo.Add(PlayerAsMember(job));
            union.Detail.MemberCount = union.Detail.MemberInfo.MemberInfo.Count;
            Data.Info.UnionName = union.Detail.Name;
            Data.Info.UnionGuid = (int)union.Detail.Guid;
            Data.Info.UnionJob = (int)job;
        }

        private void Leave()
        {
            UnionData union = MyUnion();
            if (union != null)
            {
                union.Detail.MemberInfo.MemberInfo.RemoveAll(m => m.Guid == Data.Info.guid);
                union.Detail.MemberCount = union.Detail.MemberInfo.MemberInfo.Count;
            }
            Data.Info.UnionName = "";
            Data.Info.UnionGuid = 0;
            Data.Info.UnionJob = 0;
        }

        private void PushAttri(EAttriType type, int value)
        {
            CCSMsgAttriUpdate update = new CCSMsgAttriUpdate();
            update.type = type;
            update.iValue = value;
            Push(NET_MSG_S2C.NET_CSMsgAttriUpdate, update);
        }

        /// <summary>Spends diamonds, the given ones first; false when the player has too few.</summary>
        private bool SpendDiamonds(int cost)
        {
            if (Data.Info.curRMB + Data.Info.curRealRMB < cost)
            {
                return false;
            }
            int fromGiven = Math.Min(cost, Data.Info.curRMB);
            Data.Info.curRMB -= fromGiven;
            Data.Info.curRealRMB -= cost - fromGiven;
            PushAttri(EAttriType.EAT_RMB, Data.Info.curRMB);
            PushAttri(EAttriType.EAT_REALRMB, Data.Info.curRealRMB);
            return true;
        }

        /// <summary>
        /// A value of the client's Union.txt ("name value" lines, read by position there), copied
        /// beside the program (GameServer.csproj).
        /// </summary>
        private static int UnionSetting(string name)
        {
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "GameData", "Union.txt")))
            {
                string[] items = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 2 && items[0] == name)
                {
                    return int.Parse(items[1], CultureInfo.InvariantCulture);
                }
            }
            throw new KeyNotFoundException(name + " in Union.txt");
        }

        private static ulong UnixNow()
        {
            return (ulong)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>Nothing while the player has no guild: the client takes any answer as one.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestUnionDetailInfo)]
        private void OnRequestUnionDetailInfo()
        {
            UnionData union = MyUnion();
            if (union != null)
            {
                Reply(NET_MSG_S2C.NET_CCMsgRequestUnionDetailInfo_Ret, union.Detail);
            }
        }

        [Answers(NET_MSG_C2S.NET_CSMsgGetBuildingList)]
        private void OnGetBuildingList()
        {
            UnionData union = MyUnion();
            if (union != null)
            {
                Reply(NET_MSG_S2C.NET_SCMsgGetUnionBuildingList_Ret, union.Buildings);
            }
        }

        [Answers(NET_MSG_C2S.NET_CCMsgGetUnionRequestPlayers)]
        private void OnGetUnionRequestPlayers()
        {
            UnionData union = MyUnion();
            Reply(NET_MSG_S2C.NET_CCMsgGetUnionRequestPlayers_Ret, union != null ? union.Requests : new CCMsgGetUnionRequestPlayers_Ret());
        }

        /// <summary>The guild members whose rune power the player may speed up (UnionHelpers).</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgrequestUnionBeHelperList)]
        private void OnRequestUnionBeHelperList()
        {
            Reply(NET_MSG_S2C.NET_CCMsgrequestUnionBeHelperList_Ret, MyUnion() != null ? Data.UnionHelpers : new MsgBeHelperList());
        }

        /// <summary>The guilds whose name holds the asked text, one page of Union.txt's page size.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestUnionList)]
        private void OnRequestUnionList(CCMsgUnionFuzzyName ask)
        {
            int perPage = UnionSetting("UnionListShowCntPerPage");
            List<UnionData> found = Data.Unions.FindAll(u => string.IsNullOrEmpty(ask.UnionName) || u.Detail.Name.Contains(ask.UnionName));
            CCMsgRequestUnions_Ret ret = new CCMsgRequestUnions_Ret();
            ret.total_page = Math.Max(1, (found.Count + perPage - 1) / perPage);
            ret.cur_page = Math.Min(Math.Max(1, ask.page_count), ret.total_page);
            for (int i = (ret.cur_page - 1) * perPage; i < found.Count && i < ret.cur_page * perPage; i++)
            {
                CUnionDetailInfo detail = found[i].Detail;
                CUnionSimpleInfo info = new CUnionSimpleInfo();
                info.Guid = detail.Guid;
                info.Icon = detail.Icon;
                info.Name = detail.Name;
                info.MemberCount = detail.MemberCount;
                info.JoinLevelLimit = detail.JoinLevelLimit;
                info.JoinType = detail.JoinType;
                info.Level = detail.Level;
                info.owner_name = detail.owner_name;
                info.notice = detail.Notice;
                ret.UnionSimpleInfo.Add(info);
            }
            Reply(NET_MSG_S2C.NET_CCMsgRequestUnions_Ret, ret);
        }

        /// <summary>
        /// A new guild of level 1 (its hall, mine and task building at level 1) led by the player,
        /// for Union.txt's diamonds.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestCreateUnion)]
        private void OnRequestCreateUnion(CCMsgRequestCreateUnion create)
        {
            CCMsgRequestCreateUnion_Ret ret = new CCMsgRequestCreateUnion_Ret();
            ret.UnionName = create.UnionName;
            if (string.IsNullOrEmpty(create.UnionName))
            {
                ret.status = CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_NAME_EMPTY;
            }
            else if (MyUnion() != null)
            {
                ret.status = CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_ALREADY_HAS_UNION;
            }
            else if (Data.Unions.Exists(u => u.Detail.Name == create.UnionName))
            {
                ret.status = CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_UNION_NAME_EXIST;
            }
            else if (!SpendDiamonds(UnionSetting("CreatUnionRMB")))
            {
                ret.status = CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_LESS_MONRY;
            }
            else
            {
                UnionData union = new UnionData();
                PlayerData.FillEmpty(union);
                uint guid = 1;
                foreach (UnionData other in Data.Unions)
                {
                    guid = Math.Max(guid, other.Detail.Guid + 1);
                }
                union.Detail.Guid = guid;
                union.Detail.Name = create.UnionName;
                union.Detail.Icon = create.UnionIcon;
                union.Detail.Level = 1;
                union.Detail.JoinType = EUnionJoinType.EUJT_ALL;
                union.Detail.Notice = "";
                union.Detail.owner_name = Data.Name;
                foreach (EUnionBuildingType type in new[] { EUnionBuildingType.E_UBT_HALL, EUnionBuildingType.E_UBT_MINE, EUnionBuildingType.E_UBT_TASK })
                {
                    MsgUnionBuildingInfo building = new MsgUnionBuildingInfo();
                    building.type = type;
                    building.level = 1;
                    union.Buildings.building_list.Add(building);
                }
                Data.Unions.Add(union);
                Enter(union, EUnionJob.EUJ_Leader);
                ret.Success = true;
            }
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgRequestCreateUnion_Ret, ret);
        }

        /// <summary>Joining a guild with room lets the player in at once, as a member.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestJoinInUnion)]
        private void OnRequestJoinInUnion(CMsgUnionGuid join)
        {
            ReplyJoin(Data.Unions.Find(u => u.Detail.Guid == join.UnionGuid));
        }

        /// <summary>Quick join: the first guild open to all whose level limit the player meets.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgQuickJoinInUnion)]
        private void OnQuickJoinInUnion()
        {
            ReplyJoin(Data.Unions.Find(u => u.Detail.JoinType == EUnionJoinType.EUJT_ALL && u.Detail.JoinLevelLimit <= Data.Info.level));
        }

        private void ReplyJoin(UnionData union)
        {
            CCMsgNotifyPlayerJoinInUnion_Ret ret = new CCMsgNotifyPlayerJoinInUnion_Ret();
            ret.player_guid = Data.Info.guid;
            if (MyUnion() != null)
            {
                ret.FailReason = EFailJoinInUnionReason.EFJIUR_ALREADYHAVEUNION;
            }
            else if (union == null || union.Detail.JoinType == EUnionJoinType.EUJT_NONE)
            {
                ret.FailReason = EFailJoinInUnionReason.EFJIUR_NOTPERMITEJOIN;
            }
            else if (union.Detail.JoinLevelLimit > Data.Info.level)
            {
                ret.FailReason = EFailJoinInUnionReason.EFJIUR_LEVEL;
                ret.join_level = union.Detail.JoinLevelLimit;
            }
            else
            {
                Enter(union, EUnionJob.EUJ_Member);
                ret.Success = true;
                ret.UnionName = union.Detail.Name;
                Save();
            }
            Reply(NET_MSG_S2C.NET_CCMsgNotifyPlayerJoinInUnion_Ret, ret);
        }
    }
}
