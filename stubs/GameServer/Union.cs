// Stand-in for the game's server: guilds (job J49). The guilds live in the player file
// (PlayerData.Unions); the player's is the one Info.UnionGuid names while Info.UnionName is set.
// Costs and gains are the client's Union.txt and UnionBuildingUpgrade.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NetProto;
using PublicEnum;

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
        /// <summary>The guild's ore mine and its members' ore ranking (Ore.cs).</summary>
        public MsgOreUnion Ore;
        public MsgRankList OreRank;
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
            member.fight_power = FightPower();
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
                FinishUpgrades(union);
                Save();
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

        /// <summary>A building's row of the client's UnionBuildingUpgrade.txt: exp to the next level and upgrade minutes.</summary>
        private static int[] BuildingRow(EUnionBuildingType type, int level)
        {
            string[] row = TableRows("UnionBuildingUpgrade.txt").Find(r => r[0] == ((int)type).ToString() && r[1] == level.ToString());
            return row == null ? new int[] { 0, 0 } : new int[] { int.Parse(row[2]), int.Parse(row[3]) };
        }

        /// <summary>Levels up the buildings whose upgrade time has passed, and tells the client.</summary>
        private void FinishUpgrades(UnionData union)
        {
            foreach (MsgUnionBuildingInfo building in union.Buildings.building_list)
            {
                if (building.upgrade_time != 0 && (ulong)building.upgrade_time <= UnixNow())
                {
                    building.upgrade_time = 0;
                    building.curExp = 0;
                    building.level++;
                    if (building.type == EUnionBuildingType.E_UBT_HALL)
                    {
                        union.Detail.Level = building.level;
                    }
                    MsgUnionBuildingLevelUp levelUp = new MsgUnionBuildingLevelUp();
                    levelUp.building_index = building.type;
                    levelUp.cur_level = building.level;
                    Push(NET_MSG_S2C.NET_SCMsgUnionBuildingLevelUp, levelUp);
                }
            }
        }

        private void AddLog(UnionData union, MsgUnionLog log)
        {
            log.log_time_stamp = UnixNow();
            union.Log.union_log_list.Add(log);
            int max = UnionSetting("UnionLogMaxCount");
            if (union.Log.union_log_list.Count > max)
            {
                union.Log.union_log_list.RemoveRange(0, union.Log.union_log_list.Count - max);
            }
            Push(NET_MSG_S2C.NET_SCMsgUnionLog, log);
        }

        /// <summary>
        /// A donation of gold or diamonds (Union.txt's JBTZ / ZSTZ amounts): the building gains
        /// experience, the player guild coin and contribution. A building whose experience reaches
        /// its level's need starts upgrading for the row's minutes.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CSMsgUnionBuildingInvest)]
        private void OnUnionBuildingInvest(MsgUnionBuildingInvest invest)
        {
            UnionData union = MyUnion();
            MsgUnionBuildingInfo building = union == null ? null : union.Buildings.building_list.Find(b => b.type == invest.building_index);
            if (building == null)
            {
                return;
            }
            string kind = invest.is_jinbi ? "JBTZ" : "ZSTZ";
            if (invest.is_jinbi)
            {
                if (!ChangeMoney(MoneyType.MT_JinBi, -UnionSetting("JBTZXiaoHaoJB")))
                {
                    return;
                }
            }
            else if (!SpendDiamonds(UnionSetting("ZSTZXiaoHaoZS")))
            {
                return;
            }
            Data.Info.union_bi += UnionSetting(kind + "AddGongHuiBi");
            PushAttri(EAttriType.EAT_UNION_BI, Data.Info.union_bi);
            CUnionMemberInfo me = Me(union);
            me.Contri += UnionSetting(kind + "GetGongXian");
            me.ContriToDay += UnionSetting(kind + "GetGongXian");
            me.invest_cnt_today++;
            if (building.upgrade_time == 0)
            {
                building.curExp += UnionSetting(kind + "AddJingyan");
                int[] row = BuildingRow(building.type, building.level);
                if (row[0] != 0 && building.curExp >= row[0])
                {
                    building.upgrade_time = (int)UnixNow() + row[1] * 60;
                }
            }

            MsgUnionLog log = new MsgUnionLog();
            log.build_invest = new MsgUnionBuildingInvest();
            log.build_invest.building_index = building.type;
            log.build_invest.is_jinbi = invest.is_jinbi;
            log.build_invest.building_cur_exp = building.curExp;
            log.build_invest.invest_cnt_today = me.invest_cnt_today;
            log.build_invest.player_guid = Data.Info.guid;
            log.common_msg = Data.Name + (invest.is_jinbi ? "捐献了金币" : "捐献了钻石");
            AddLog(union, log);
            Save();
        }

        /// <summary>Diamonds (Union.txt JSJZxiaohao) take JSJZjieshengTime minutes off an upgrade.</summary>
        [Answers(NET_MSG_C2S.NET_CSMsgUnionBuildingSpeedUp)]
        private void OnUnionBuildingSpeedUp(MsgUnionBuildingSpeedUp speedUp)
        {
            UnionData union = MyUnion();
            MsgUnionBuildingInfo building = union == null ? null : union.Buildings.building_list.Find(b => b.type == speedUp.building_index);
            if (building == null || building.upgrade_time == 0 || !SpendDiamonds(UnionSetting("JSJZxiaohao")))
            {
                return;
            }
            building.upgrade_time -= UnionSetting("JSJZjieshengTime") * 60;
            MsgUnionLog log = new MsgUnionLog();
            log.build_speed_up = new MsgUnionBuildingSpeedUp();
            log.build_speed_up.building_index = building.type;
            log.build_speed_up.last_time = (ulong)Math.Max(building.upgrade_time, 0);
            log.common_msg = Data.Name + "加速了建筑升级";
            AddLog(union, log);
            FinishUpgrades(union);
            Save();
        }

        [Answers(NET_MSG_C2S.NET_CSMsgRequestUnionLog)]
        private void OnRequestUnionLog()
        {
            UnionData union = MyUnion();
            Reply(NET_MSG_S2C.NET_SCMsgRequestUnionLog_Ret, union != null ? union.Log : new MsgUnionLogList());
        }

        /// <summary>The notice is stored as sent.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgModifyUnionNotice)]
        private void OnModifyUnionNotice(CCMsgModifyUnionNotice notice)
        {
            UnionData union = MyUnion();
            if (union == null)
            {
                return;
            }
            union.Detail.Notice = notice.NewNotice;
            Save();
            CCMsgModifyUnionNotice ret = new CCMsgModifyUnionNotice();
            ret.NewNotice = notice.NewNotice;
            Reply(NET_MSG_S2C.NET_SCMsgModifyUnionNotice_Ret, ret);
        }

        [Answers(NET_MSG_C2S.NET_CCMsgQuitUnion)]
        private void OnQuitUnion()
        {
            Leave();
            Save();
            MsgPlayerGuid ret = new MsgPlayerGuid();
            ret.player_guid = (uint)Data.Info.guid;
            Reply(NET_MSG_S2C.NET_CCMsgQuitUnion_Ret, ret);
        }

        /// <summary>The guild is gone from the server with all its members.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgDestroyUnion)]
        private void OnDestroyUnion()
        {
            UnionData union = MyUnion();
            if (union == null)
            {
                return;
            }
            Leave();
            Data.Unions.Remove(union);
            Save();
            Reply(NET_MSG_S2C.NET_SCMsgNodifyDestroyUnion, null);
        }

        [Answers(NET_MSG_C2S.NET_CCMsgKickMemberOutUnion)]
        private void OnKickMemberOutUnion(CCMsgPlayerGuid kick)
        {
            UnionData union = MyUnion();
            if (union == null || union.Detail.MemberInfo.MemberInfo.RemoveAll(m => m.Guid == kick.PlayerGuid) == 0)
            {
                return;
            }
            union.Detail.MemberCount = union.Detail.MemberInfo.MemberInfo.Count;
            Save();
            CMsgUnionGuid ret = new CMsgUnionGuid();
            ret.UnionGuid = (uint)kick.PlayerGuid;
            Reply(NET_MSG_S2C.NET_SCMsgUnionKickOut_Ret, ret);
        }

        /// <summary>A member gets the post sent; handing on the leadership makes the player a member.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgUnionChangeMemberJob)]
        private void OnUnionChangeMemberJob(MsgChangeUnionJob change)
        {
            UnionData union = MyUnion();
            CUnionMemberInfo member = union == null ? null : union.Detail.MemberInfo.MemberInfo.Find(m => m.Guid == (int)change.member_guid);
            if (member == null)
            {
                return;
            }
            MsgUnionJobList ret = new MsgUnionJobList();
            member.Job = change.new_job;
            ret.job_list.Add(new CMsgUnionJob { player_guid = change.member_guid, newJob = change.new_job });
            if (change.new_job == EUnionJob.EUJ_Leader)
            {
                Me(union).Job = EUnionJob.EUJ_Member;
                Data.Info.UnionJob = (int)EUnionJob.EUJ_Member;
                union.Detail.owner_name = member.Name;
                ret.job_list.Add(new CMsgUnionJob { player_guid = (uint)Data.Info.guid, newJob = EUnionJob.EUJ_Member });
            }
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgUnionJobUpdate, ret);
        }

        /// <summary>Stored as sent; the client shows the change itself.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgModifyUnionJoinLimit)]
        private void OnModifyUnionJoinLimit(CCMsgModifyUnionJoinLimit limit)
        {
            UnionData union = MyUnion();
            if (union != null)
            {
                union.Detail.JoinType = limit.JoinType;
                union.Detail.JoinLevelLimit = limit.JoinLevel;
                Save();
            }
        }

        /// <summary>A requester let in becomes a member; one turned away is only dropped.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgHandleUnionRequester)]
        private void OnHandleUnionRequester(CCMsgHandleUnionRequester handle)
        {
            UnionData union = MyUnion();
            CMsgUnionRequester requester = union == null ? null : union.Requests.Requesters.Find(r => r.Guid == handle.RequesterGuid);
            if (requester == null)
            {
                return;
            }
            union.Requests.Requesters.Remove(requester);
            if (handle.Agree)
            {
                ReplyLetIn(union, requester);
            }
            Save();
        }

        [Answers(NET_MSG_C2S.NET_CCMsgHandleUnionRequesterOneKey)]
        private void OnHandleUnionRequesterOneKey()
        {
            UnionData union = MyUnion();
            if (union == null)
            {
                return;
            }
            foreach (CMsgUnionRequester requester in union.Requests.Requesters)
            {
                ReplyLetIn(union, requester);
            }
            union.Requests.Requesters.Clear();
            Save();
        }

        private void ReplyLetIn(UnionData union, CMsgUnionRequester requester)
        {
            CUnionMemberInfo member = new CUnionMemberInfo();
            member.Guid = requester.Guid;
            member.Name = requester.Name;
            member.ResId = (int)requester.icon;
            member.Level = requester.Level;
            member.vip = requester.vip;
            member.fight_power = requester.FightPower;
            member.Job = EUnionJob.EUJ_Member;
            member.OfflineTime = Now();
            union.Detail.MemberInfo.MemberInfo.Add(member);
            union.Detail.MemberCount = union.Detail.MemberInfo.MemberInfo.Count;
            CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret ret = new CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret();
            ret.Success = true;
            ret.newMember = member;
            Reply(NET_MSG_S2C.NET_CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret, ret);
        }

        /// <summary>The recruiting message goes out; there are no other players to read it.</summary>
        [Answers(NET_MSG_C2S.NET_CSMsgUnionRecruitMember)]
        private void OnUnionRecruitMember()
        {
            Reply(NET_MSG_S2C.NET_SCMsgUnionRecruitMember_Ret, new MsgUnionRecruitMemberInfo());
        }

        /// <summary>A new emblem or name (whichever is sent), for Union.txt's diamonds; ret 1 is success.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgModifyUnionIcon)]
        private void OnModifyUnionIcon(CCMsgModifyUnionIconAndName modify)
        {
            UnionData union = MyUnion();
            MsgCommonRet ret = new MsgCommonRet();
            bool rename = !string.IsNullOrEmpty(modify.union_name);
            if (union != null && SpendDiamonds(UnionSetting(rename ? "changenameRMB" : "changeiconRMB")))
            {
                if (rename)
                {
                    union.Detail.Name = modify.union_name;
                    Data.Info.UnionName = modify.union_name;
                }
                if (!string.IsNullOrEmpty(modify.UnionIcon))
                {
                    union.Detail.Icon = modify.UnionIcon;
                }
                ret.ret = 1;
                Save();
            }
            Reply(NET_MSG_S2C.NET_CCMsgModifyUnionIcon_Ret, ret);
        }

        /// <summary>A guild mail counts against the day's mails; there is no one else to receive it.</summary>
        [Answers(NET_MSG_C2S.NET_CSMsgUnionMail)]
        private void OnUnionMail(MsgPersonalMailInfo mail)
        {
            UnionData union = MyUnion();
            MsgPersonalMailRet ret = new MsgPersonalMailRet();
            if (union != null)
            {
                union.Detail.cur_mail_cnt++;
                Save();
                ret.error_type = E_PersonalMail_ErrorType.E_PM_ET_SUCCESS;
            }
            Reply(NET_MSG_S2C.NET_CCMsgPersonalMailRet, ret);
        }

        /// <summary>
        /// Helping a guild member's rune power: one of the day's helps (FuWen.txt HuZhuCiShu) is
        /// used, the member leaves the list and the help is logged; the time taken off is the
        /// client's.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgrequestFuWenPowSpeedUp)]
        private void OnRequestFuWenPowSpeedUp(MsgFuWenPowSpeedUp help)
        {
            MsgFuWenPowSpeedUp ret = new MsgFuWenPowSpeedUp();
            ret.playerid = help.playerid;
            ret.ReduceTime = help.ReduceTime;
            UnionData union = MyUnion();
            string[] limit = TableRows("FuWen.txt").Find(r => r[0] == "HuZhuCiShu");
            if (union != null && Data.UnionHelpers.playersid.Remove(help.playerid) && Data.Info.FWHelpCount < int.Parse(limit[1]))
            {
                Data.Info.FWHelpCount++;
                CUnionMemberInfo member = union.Detail.MemberInfo.MemberInfo.Find(m => m.Guid == help.playerid);
                Data.UnionHelpers.HelpLog.Insert(0, Data.Name + "帮助了" + (member != null ? member.Name : help.playerid.ToString()));
                ret.optRet = 1;
                Save();
            }
            ret.fwhelpcount = Data.Info.FWHelpCount;
            Reply(NET_MSG_S2C.NET_CCMsgrequestFuWenPowSpeedUp_Ret, ret);
        }
    }
}
