// Stand-in for the game's server: the arenas on the activity channel. The live ranked arena
// (AT_ARENA) answers from the player's act_data.arena, the ranked offline arena (AT_OFFLINE_ARENA)
// from act_data.offline_arena; the rankings are those of the player file. The live arena's points
// chest is opened through the card chest request (type 3); its chests come back as the client's
// ArenaCfg.txt says.
using System;
using System.Collections.Generic;
using NetProto;
using ProtoBuf;

namespace GameServer
{
    public partial class StandInServer
    {
        [AnswersAct(NET_MSG_C2S.NET_C2SMsgActProto, eActType.AT_ARENA)]
        private void OnArena(MsgActProtos request)
        {
            MsgActProtos reply = new MsgActProtos();
            reply.act_type = eActType.AT_ARENA;
            reply.arena = new MsgArenaProto();
            reply.arena.sub_proto = request.arena.sub_proto;
            switch (request.arena.sub_proto)
            {
                case MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE:
                    reply.arena.pl_act_data = ArenaData();
                    // What the client asked to do with the data comes back with it.
                    if (request.arena.pl_act_data != null)
                    {
                        reply.arena.pl_act_data.client_user_data = request.arena.pl_act_data.client_user_data;
                    }
                    break;
                case MsgArenaProto.eSubProtoID.RANK_LIST:
                    reply.arena.rank_list_ret = RankList((eRankType)request.arena.rank_list_req.type);
                    break;
                case MsgArenaProto.eSubProtoID.TEAM_PRIZE:
                    // A stage's reward (ArenaTeamCfg.txt) is claimed: marked taken and given.
                    MsgKeyValue stage = Data.Info.act_data.arena.team_prize.Find(p => p.key == request.arena.team_prize_req);
                    if (stage == null || stage.value != 2)
                    {
                        return;
                    }
                    stage.value = 3;
                    GiveRewardLibrary(int.Parse(TableRows("ArenaTeamCfg.txt").Find(r => r[0] == stage.key.ToString())[10]));
                    reply.arena.sub_proto = MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE;
                    reply.arena.pl_act_data = ArenaData();
                    break;
                case MsgArenaProto.eSubProtoID.WIN_PRIZE:
                    // A day's win chest (ArenaCfg.txt's DayPrizes, wins_reward) is claimed.
                    MsgKeyValue chest = Data.Info.act_data.arena.arena_prize.Find(p => p.key == request.arena.prize_req);
                    if (chest == null || chest.value != 2)
                    {
                        return;
                    }
                    chest.value = 3;
                    foreach (string prize in TableValue("ArenaCfg.txt", "DayPrizes").Split('|'))
                    {
                        if (prize.Split('_')[0] == chest.key.ToString())
                        {
                            GiveRewardLibrary(int.Parse(prize.Split('_')[1]));
                        }
                    }
                    reply.arena.pl_act_data = ArenaData();
                    reply.arena.arena_prize = chest;
                    break;
                case MsgArenaProto.eSubProtoID.GUIDE_PRIZE:
                    // A passed tutorial stage's reward (ArenaGuide.txt's award) is claimed.
                    MsgKeyValue guide = Data.Info.act_data.arena.guide_prize.Find(p => p.key == request.arena.prize_req);
                    if (guide == null || guide.value != 2)
                    {
                        return;
                    }
                    guide.value = 3;
                    GiveRewardLibrary(int.Parse(TableRows("ArenaGuide.txt").Find(r => r[0] == guide.key.ToString())[5]));
                    Save();
                    reply.arena.arena_prize = guide;
                    break;
                case MsgArenaProto.eSubProtoID.CANCLE_MATCH:
                    // Nobody is being matched: the client closes its waiting screen itself.
                    return;
                default:
                    Log("no answer for arena " + request.arena.sub_proto);
                    return;
            }
            ReplyAct(reply);
        }

        /// <summary>The tutorial stage being fought (0: a ranked match), till its result.</summary>
        private int mArenaGuide;

        /// <summary>
        /// Queuing for a live match: the matching starts and finds at once the first other player
        /// of the arena's ranking, who comes with the leader hero (res_id) on the other team; then
        /// the arena's region. The stage asked for (param), else the first shown tutorial stage
        /// (ArenaGuide.txt) the player has never played, is played as the match's guide stage.
        /// </summary>
        [AnswersAct(NET_MSG_C2S.NET_C2RMsgReqEnterAct, eActType.AT_ARENA)]
        private void OnArenaEnter(MsgReqEnterAct enter)
        {
            mArenaGuide = enter.param;
            if (mArenaGuide == 0)
            {
                string[] stage = TableRows("ArenaGuide.txt").Find(r => r[18] == "1" && !Data.Info.act_data.arena.guide_prize.Exists(p => p.key.ToString() == r[0]));
                mArenaGuide = stage == null ? 0 : int.Parse(stage[0]);
            }
            StartArenaMatch(eActType.AT_ARENA, mArenaGuide, 401, PublicEnum.ERegionType.ERT_ARENA, eFormationType.FORMATION_TYPE_ARENA_1);
        }

        /// <summary>
        /// The matching starts (with the guide stage) and finds at once the first other player of the
        /// arena's ranking; then the fight's region, entered with the given lineup.
        /// </summary>
        private void StartArenaMatch(eActType act, int guide, int region, PublicEnum.ERegionType type, eFormationType formation)
        {
            MsgActProtos reply = new MsgActProtos();
            reply.act_type = act;
            reply.arena = new MsgArenaProto();
            reply.arena.sub_proto = MsgArenaProto.eSubProtoID.START_MATCH;
            reply.arena.start_match = new MsgArenaProto.MsgArenaStartMatch();
            reply.arena.start_match.cost_time = 10;
            reply.arena.start_match.pl_guid = (uint)Data.Info.guid;
            reply.arena.start_match.guide = (uint)guide;
            ReplyAct(reply);

            MsgRankItem match = RankList(eRankType.RT_ARENA_LOCAL).items.Find(i => i.guid != (uint)Data.Info.guid);
            if (match == null)
            {
                return;
            }
            EnterArenaRegion(region, type, formation, match);
        }

        /// <summary>
        /// A live fight's end as the client saw it: the result as sent, with the player's trophies
        /// and stage and the wins of the day after it. The match counts in the record (a draw in
        /// its total only) and brings ArenaCfg.txt's FightScoreWin or FightScoreLose points for the
        /// points chest, which the lobby shows coming in once. A win adds one to the day's wins and
        /// to the streak, and each DayPrizes chest whose count the day's wins (with the arena for
        /// fun's where IsLeisureInDayPrize is 1) reach becomes claimable; a loss ends the streak.
        /// </summary>
        [AnswersAct(NET_MSG_C2S.NET_MSG_RESULT, eActType.AT_ARENA)]
        private void OnArenaResult(MsgActResult result)
        {
            MsgArenaPlayerData arena = Data.Info.act_data.arena;
            arena.score_and_team.total_count++;
            if (result.arena.winer != 0)
            {
                bool won = result.arena.winer == (uint)Data.Info.guid;
                if (won)
                {
                    arena.score_and_team.win_count++;
                    arena.score_and_team.continue_win++;
                    arena.fight_socre.day_win_count++;
                    CountArenaDayPrizes();
                }
                else
                {
                    arena.score_and_team.lose_count++;
                    arena.score_and_team.continue_win = 0;
                }
                arena.fight_socre.add_fight_score = int.Parse(TableValue("ArenaCfg.txt", won ? "FightScoreWin" : "FightScoreLose"));
                arena.fight_socre.fight_score += arena.fight_socre.add_fight_score;
                CountArenaTrophies(won);
            }
            // A tutorial stage is played (1), and passed (2: its reward to claim) once the player won.
            if (mArenaGuide != 0)
            {
                MsgKeyValue guide = Data.Info.act_data.arena.guide_prize.Find(p => p.key == mArenaGuide);
                if (guide == null)
                {
                    guide = new MsgKeyValue { key = mArenaGuide, value = 1 };
                    Data.Info.act_data.arena.guide_prize.Add(guide);
                }
                if (result.arena.winer == (uint)Data.Info.guid && guide.value < 2)
                {
                    guide.value = 2;
                }
            }
            Save();
            mArenaGuide = 0;
            MsgArenaResultPlayerInfo self = result.arena.pla.act_data.guid == (uint)Data.Info.guid ? result.arena.pla : result.arena.plb;
            self.new_score = (uint)Data.Info.act_data.arena.score_and_team.score;
            self.arena_team = (int)Data.Info.act_data.arena.score_and_team.team;
            self.day_win_count = (int)Data.Info.act_data.arena.fight_socre.day_win_count;
            Reply(NET_MSG_S2C.NET_S2CMsgActResult, result);
        }

        /// <summary>The day's win chests (ArenaCfg.txt's DayPrizes, wins_reward) that the day's wins reach, claimable (2).</summary>
        private void CountArenaDayPrizes()
        {
            MsgArenaPlayerData arena = Data.Info.act_data.arena;
            int wins = arena.fight_socre.day_win_count + (TableValue("ArenaCfg.txt", "IsLeisureInDayPrize") == "1" ? arena.fight_socre.day_win_count_for_fun : 0);
            foreach (string prize in TableValue("ArenaCfg.txt", "DayPrizes").Split('|'))
            {
                int count = int.Parse(prize.Split('_')[0]);
                if (wins >= count && !arena.arena_prize.Exists(p => p.key == count))
                {
                    arena.arena_prize.Add(new MsgKeyValue { key = count, value = 2 });
                }
            }
        }

        /// <summary>
        /// A won match brings ArenaCfg.txt's Rx trophies, a lost one takes them (not below the
        /// stage's LevelDown score, so the stage is kept). Past the stage's LevelUp score
        /// (ArenaTeamCfg.txt) the player rises to the next stage, whose reward becomes claimable;
        /// the lobby shows the promotion when it next gets the arena's data.
        /// </summary>
        private void CountArenaTrophies(bool won)
        {
            MsgArenaScoreAndTeam team = Data.Info.act_data.arena.score_and_team;
            List<string[]> stages = TableRows("ArenaTeamCfg.txt");
            string[] stage = stages.Find(r => r[0] == team.team.ToString());
            int rx = int.Parse(TableValue("ArenaCfg.txt", "Rx"));
            team.score = won ? team.score + rx : Math.Max(team.score - rx, int.Parse(stage[6]));
            string[] next = stages.Find(r => r[0] == (team.team + 1).ToString());
            while (next != null && team.score > int.Parse(stage[5]))
            {
                team.team++;
                team.max_team = Math.Max(team.max_team, team.team);
                if (!Data.Info.act_data.arena.team_prize.Exists(p => p.key == team.team))
                {
                    Data.Info.act_data.arena.team_prize.Add(new MsgKeyValue { key = team.team, value = 2 });
                }
                stage = next;
                next = stages.Find(r => r[0] == (team.team + 1).ToString());
            }
        }

        /// <summary>
        /// The arena's data as it is sent: with the points chests come back so far, and the last
        /// match's points (add_fight_score) in the first data after it only.
        /// </summary>
        private MsgArenaPlayerData ArenaData()
        {
            RestoreArenaChests();
            MsgArenaPlayerData data = Serializer.DeepClone(Data.Info.act_data.arena);
            Data.Info.act_data.arena.fight_socre.add_fight_score = 0;
            Save();
            return data;
        }

        /// <summary>
        /// The points chests come back as ArenaCfg.txt says: one each BaoXiangRecoverTime seconds
        /// after the stored restore time (restore_time, seconds since 1970), while fewer than
        /// MaxBaoXiang are in hand and fewer than DailyMaxBaoXiang came back that day
        /// (day_fight_score). With no restore time stored yet, or the chests full, the time is now.
        /// </summary>
        private void RestoreArenaChests()
        {
            MsgArenaFightScore chest = Data.Info.act_data.arena.fight_socre;
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            int recover = int.Parse(TableValue("ArenaCfg.txt", "BaoXiangRecoverTime"));
            int max = int.Parse(TableValue("ArenaCfg.txt", "MaxBaoXiang"));
            int dailyMax = int.Parse(TableValue("ArenaCfg.txt", "DailyMaxBaoXiang"));
            if (chest.restore_time == 0)
            {
                chest.restore_time = now;
            }
            else if (chest.point >= max)
            {
                MoveArenaChestRestore(chest, now);
            }
            while (chest.point < max && chest.restore_time + recover <= now)
            {
                MoveArenaChestRestore(chest, chest.restore_time + recover);
                if (chest.day_fight_score < dailyMax)
                {
                    chest.point++;
                    chest.day_fight_score++;
                }
            }
        }

        /// <summary>The chests' restore time moved on; on another day none have come back yet that day.</summary>
        private static void MoveArenaChestRestore(MsgArenaFightScore chest, long time)
        {
            if (DateTimeOffset.FromUnixTimeSeconds(time).LocalDateTime.Date != DateTimeOffset.FromUnixTimeSeconds(chest.restore_time).LocalDateTime.Date)
            {
                chest.day_fight_score = 0;
            }
            chest.restore_time = time;
        }

        /// <summary>
        /// The points chest (type 3 of the card chest request): with the chest's points
        /// (ArenaCfg.txt's MaxJFForBaoXiang for the chests opened so far) and a chest in hand, one
        /// chest and those points are used and the goods that GoodsList.txt says come from the
        /// arena (OutPut 2) are given, one each; then the arena's data.
        /// </summary>
        private void OpenArenaChest()
        {
            RestoreArenaChests();
            MsgArenaFightScore chest = Data.Info.act_data.arena.fight_socre;
            string[] points = TableValue("ArenaCfg.txt", "MaxJFForBaoXiang").Split('|');
            int need = int.Parse(points[Math.Min(chest.prize_count, points.Length - 1)]);
            if (chest.point < 1 || chest.fight_score < need)
            {
                return;
            }
            chest.point--;
            chest.fight_score -= need;
            chest.prize_count++;
            CCMsgOpenCardBaoXiang_Ret ret = new CCMsgOpenCardBaoXiang_Ret();
            ret.equipprize = new CCMsgOpenBaoXiang_Ret();
            foreach (string[] goods in TableRows("GoodsList.txt"))
            {
                if (Array.IndexOf(goods[8].Split('|'), "2") >= 0)
                {
                    MsgActGoodsCfg prize = new MsgActGoodsCfg();
                    prize.type = 2;
                    prize.name = goods[0];
                    prize.count = 1;
                    GiveReward(prize);
                    ret.equipprize.award_list.Add(prize);
                }
            }
            ret.guid = ++mLastKeyMsg;
            ret.opttype = 3;
            Reply(NET_MSG_S2C.NET_CCMsgRequestOpenCardBaoXiang_Ret, ret);
            MsgActProtos update = new MsgActProtos();
            update.act_type = eActType.AT_ARENA;
            update.arena = new MsgArenaProto();
            update.arena.sub_proto = MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE;
            update.arena.pl_act_data = ArenaData();
            ReplyAct(update);
        }

        /// <summary>
        /// An arena fight's fighters, the player's lineup against a ranked player's leader hero
        /// (the ranking's res_id) on the other team, and the arena's region.
        /// </summary>
        private void EnterArenaRegion(int region, PublicEnum.ERegionType type, eFormationType formation, MsgRankItem target)
        {
            MsgWuJiangDetailInfo opponent = new MsgWuJiangDetailInfo();
            opponent.guid = target.guid;
            opponent.team_id = 1;
            opponent.level = (uint)target.level;
            opponent.ownername = target.name;
            CCMsgWuJiangAllInfoAndJob leader = new CCMsgWuJiangAllInfoAndJob();
            leader.job = eFormationJob.EFJ_MainCommander;
            leader.index = target.res_id;
            leader.fighter_guid = 201;
            opponent.wj.Add(leader);
            SendFighters(region, (int)type, formation, new List<MsgWuJiangDetailInfo> { opponent });
            CCMsgChangeRegion change = new CCMsgChangeRegion();
            change.region_res_id = region;
            Reply(NET_MSG_S2C.NET_CSMsgChangeRegionRet, change);
        }

        /// <summary>
        /// Challenging a ranked player (param: the guid): a free attempt is used, then the fight
        /// against the player's attack lineup in the offline arena's region.
        /// </summary>
        [AnswersAct(NET_MSG_C2S.NET_C2RMsgReqEnterAct, eActType.AT_OFFLINE_ARENA)]
        private void OnOfflineArenaEnter(MsgReqEnterAct enter)
        {
            MsgRankItem target = RankList(eRankType.RT_OFFLINE_ARENA).items.Find(i => i.guid == (uint)enter.param);
            if (target == null)
            {
                return;
            }
            if (Data.Info.act_data.offline_arena.free > 0)
            {
                Data.Info.act_data.offline_arena.free--;
                Save();
            }
            EnterArenaRegion(403, PublicEnum.ERegionType.ETR_OFFLINE_ARENA, eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK, target);
        }

        /// <summary>A challenge's end as the client saw it: the result as sent, no score change.</summary>
        [AnswersAct(NET_MSG_C2S.NET_MSG_RESULT, eActType.AT_OFFLINE_ARENA)]
        private void OnOfflineArenaResult(MsgActResult result)
        {
            Reply(NET_MSG_S2C.NET_S2CMsgActResult, result);
        }

        [AnswersAct(NET_MSG_C2S.NET_C2SMsgActProto, eActType.AT_OFFLINE_ARENA)]
        private void OnOfflineArena(MsgActProtos request)
        {
            MsgActProtos reply = new MsgActProtos();
            reply.act_type = eActType.AT_OFFLINE_ARENA;
            reply.offline_arena = new MsgOfflineArena();
            reply.offline_arena.sub_proto = request.offline_arena.sub_proto;
            switch (request.offline_arena.sub_proto)
            {
                case MsgOfflineArena.eSubProtoID.ACT_DATA:
                    reply.offline_arena.data = Data.Info.act_data.offline_arena;
                    break;
                case MsgOfflineArena.eSubProtoID.RANK_LIST:
                    reply.offline_arena.rank_list_ret = RankList(eRankType.RT_OFFLINE_ARENA);
                    break;
                case MsgOfflineArena.eSubProtoID.REFRESH_TARGET:
                    // The opponents: everyone else on the ranking.
                    foreach (MsgRankItem item in RankList(eRankType.RT_OFFLINE_ARENA).items)
                    {
                        if (item.guid != (uint)Data.Info.guid)
                        {
                            reply.offline_arena.targets.Add(item);
                        }
                    }
                    break;
                case MsgOfflineArena.eSubProtoID.WIN_PRIZE:
                    // The card pick after a fight: the three cards are ArenaOffline.txt's SuiJiKu
                    // rewards in order; the picked one (cnt) is given.
                    foreach (string prize in TableValue("ArenaOffline.txt", "SuiJiKu").Split('|'))
                    {
                        reply.offline_arena.prizes.Add(int.Parse(prize));
                    }
                    GiveRewardLibrary(reply.offline_arena.prizes[request.offline_arena.cnt.value]);
                    Save();
                    break;
                case MsgOfflineArena.eSubProtoID.BUY_TICKET:
                    // Tickets at ArenaOffline.txt's price, within its daily purchases.
                    MsgOfflineArenaPlayerData data = Data.Info.act_data.offline_arena;
                    int count = request.offline_arena.cnt.value;
                    if (count <= 0 || data.buy_cnt + count > int.Parse(TableValue("ArenaOffline.txt", "MenPiaoGouMai"))
                        || !SpendDiamonds(count * int.Parse(TableValue("ArenaOffline.txt", "MenPiaoJiaGe"))))
                    {
                        return;
                    }
                    data.buy_cnt += (uint)count;
                    ChangeGoods(TableValue("ArenaOffline.txt", "MenPiaoDaoJu"), count);
                    Save();
                    reply.offline_arena.sub_proto = MsgOfflineArena.eSubProtoID.ACT_DATA;
                    reply.offline_arena.data = data;
                    break;
                default:
                    Log("no answer for offline arena " + request.offline_arena.sub_proto);
                    return;
            }
            ReplyAct(reply);
        }
    }
}
