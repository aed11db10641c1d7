// Stand-in for the game's server: the story campaign (jobs J08, J09): entering a stage, chapter
// chests, bought attempts and sweeps. Costs, attempt limits, rewards and drops are the client's
// own tables (ClientTables.cs).
using System;
using System.IO;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// The stage asked for is the region the client changes to, for its stamina
        /// (GlobalSetup_CH.txt's cost a run); too little stamina leaves everything as it was.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestEnterFB)]
        private void OnRequestEnterFB(CCMsgRequestEnterFB enter)
        {
            if (!ChangeMoney(MoneyType.MT_TILI, -CampaignCost(enter.level)))
            {
                return;
            }
            Save();
            EnterStage(enter);
            CCMsgChangeRegion ret = new CCMsgChangeRegion();
            ret.region_res_id = enter.region_res_id;
            Reply(NET_MSG_S2C.NET_CSMsgChangeRegionRet, ret);
        }

        /// <summary>
        /// A chapter's star chest (a bit of baoxiangid) is marked as taken and its reward given:
        /// ChapterConfig.txt names a reward (RewardLibrary.txt) for each chest, three for the normal
        /// stages, then three for the elite ones.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgPrizeFBCapterBaoXiang)]
        private void OnPrizeFBCapterBaoXiang(CMsgPrizeCapterBaoXiang prize)
        {
            int i = Data.Info.FBCapterBaoXiangPrizeCapterID.IndexOf(prize.capterid);
            if (i < 0)
            {
                Data.Info.FBCapterBaoXiangPrizeCapterID.Add(prize.capterid);
                Data.Info.FBCapterBaoXiangPrizeStatus.Add(0);
                i = Data.Info.FBCapterBaoXiangPrizeStatus.Count - 1;
            }
            if ((Data.Info.FBCapterBaoXiangPrizeStatus[i] & (int)prize.baoxiangid) != 0)
            {
                return;
            }
            Data.Info.FBCapterBaoXiangPrizeStatus[i] |= (int)prize.baoxiangid;
            int chest = 0;
            while ((1 << chest) != (int)prize.baoxiangid)
            {
                chest++;
            }
            CampaignReward(CampaignChapter(prize.capterid)[10].Split('|')[chest]);
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgPrizeFBCapterBaoXiang_Ret, prize);
        }

        /// <summary>A chapter's clear chest is marked as taken (state 2) and its reward (ChapterConfig.txt) given.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestOneChapterBaoXiang)]
        private void OnRequestOneChapterBaoXiang(MsgRequestChapterBaoXiang request)
        {
            MsgUpdateChapterBaoXiangState state = Data.Info.ChapterBaoXiangState.Find(s => s.ChapterID == request.ChapterID);
            if (state == null)
            {
                state = new MsgUpdateChapterBaoXiangState();
                state.ChapterID = request.ChapterID;
                Data.Info.ChapterBaoXiangState.Add(state);
            }
            if (state.BaoXiangState == 2)
            {
                return;
            }
            state.BaoXiangState = 2;
            CampaignReward(CampaignChapter(request.ChapterID)[16]);
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgUpdateOneChapterBaoXiangState, state);
        }

        /// <summary>
        /// One more purchase today: the stage's attempts are full again and the diamonds that
        /// purchase costs (BuyFBPlayTime.txt / BuyJYFBPlayTime.txt) are spent, blue before red.
        /// Too few diamonds leave everything as it was.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgBuyFBPlayTime)]
        private void OnBuyFBPlayTime(CCMsgFBPlayTimeInfo buy)
        {
            CMsgFBStar star = CampaignStar(buy.fbID);
            string table = buy.fbID % 10 == 2 ? "BuyJYFBPlayTime.txt" : "BuyFBPlayTime.txt";
            if (!SpendDiamonds(int.Parse(PriceRow(table, star.curDayBuyTime + 1)[1])))
            {
                return;
            }
            star.curDayBuyTime++;
            star.FBPlayTime = CampaignMaxPlayTime(buy.fbID);
            Save();
            CampaignPlayTimes(star);
        }

        /// <summary>
        /// Sweeps a stage: once, or as often as its attempts allow (10 for a stage without a
        /// limit), as far as stamina lasts (GlobalSetup_CH.txt's cost a run); with a wanted item and
        /// the count still needed (the item source's quick sweep), until that many more are gained.
        /// Each run spends one attempt and pays what a win of a cleared stage pays (StageReward).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestSaoDang)]
        private void OnRequestSaoDang(CCMsgSaoDangRequest request)
        {
            int fbID = request.region_res_id * 10 + (int)request.level;
            CMsgFBStar star = CampaignStar(fbID);
            int limit = CampaignMaxPlayTime(fbID);
            int runs = request.isOnce ? 1 : 10;
            if (limit > 0)
            {
                runs = Math.Min(runs, star.FBPlayTime);
            }
            int cost = CampaignCost(request.level);
            if (cost > 0)
            {
                runs = Math.Min(runs, Data.Info.curtili / cost);
            }
            CCSMsgFBInfo reward = StageReward(fbID, false);
            bool wanted = !string.IsNullOrEmpty(request.targetGoodsName) && request.targetGoodsCount > 0;
            int held = wanted ? GoodsCount(request.targetGoodsName) : 0;

            CCMsgSaoDangResult result = new CCMsgSaoDangResult();
            for (int run = 0; run < runs; run++)
            {
                if (wanted && GoodsCount(request.targetGoodsName) - held >= request.targetGoodsCount)
                {
                    break;
                }
                CCMsgSaoDangBaseAward award = new CCMsgSaoDangBaseAward();
                award.jinbi = reward.JinBi;
                award.grpExp = reward.Exp;
                foreach (CMsgDropGoods drop in reward.dropGoods)
                {
                    CMsgGoods goods = new CMsgGoods();
                    goods.oriName = drop.oriName;
                    goods.count = drop.count;
                    award.goodsAward.Add(goods);
                }
                GiveStageReward(reward);
                result.baseAwards.Add(award);
                ChangeMoney(MoneyType.MT_TILI, -cost);
                if (limit > 0)
                {
                    star.FBPlayTime--;
                }
            }
            Save();
            if (limit > 0)
            {
                CampaignPlayTimes(star);
            }
            Reply(NET_MSG_S2C.NET_CCMsgSaoDangResult, result);
        }

        /// <summary>The player's record of a stage at a difficulty (stage * 10 + difficulty), made if missing.</summary>
        private CMsgFBStar CampaignStar(int fbID)
        {
            CMsgFBStar star = Data.Info.FBStar.Find(s => s.res_id_and_level == fbID);
            if (star == null)
            {
                star = new CMsgFBStar();
                star.res_id_and_level = fbID;
                star.FBPlayTime = CampaignMaxPlayTime(fbID);
                Data.Info.FBStar.Add(star);
            }
            return star;
        }

        private void CampaignPlayTimes(CMsgFBStar star)
        {
            CCMsgFBPlayTimeInfo info = new CCMsgFBPlayTimeInfo();
            info.fbID = star.res_id_and_level;
            info.playTimeLeft = star.FBPlayTime;
            info.curDayBuyTime = star.curDayBuyTime;
            CCMsgFBPlayTimeInfoMultiple times = new CCMsgFBPlayTimeInfoMultiple();
            times.infos.Add(info);
            Reply(NET_MSG_S2C.NET_CCMsgUpdateFBPlayTimeInfo, times);
        }

        /// <summary>Gives a RewardLibrary.txt reward (Tasks.cs's GiveRewardLibrary), if the table has the id.</summary>
        private void CampaignReward(string id)
        {
            if (TableRows("RewardLibrary.txt").Exists(r => r[0] == id))
            {
                GiveRewardLibrary(int.Parse(id));
            }
        }

        /// <summary>
        /// What a stage's win pays, as the client reckons it itself for a stage it plays alone
        /// (ArenaController.OpenResultUI): the experience of the stage's RegionDropList.txt row, and
        /// the entries of its drop library in RewardLibrary.txt (on a first clear the first-drop
        /// library instead, when the row names one): heroes (type 1), goods (type 2), gold
        /// (currency 1) and experience (currency 15), the same one added up.
        /// </summary>
        private static CCSMsgFBInfo StageReward(int fbID, bool first)
        {
            CCSMsgFBInfo reward = new CCSMsgFBInfo();
            reward.region_res_id = fbID / 10;
            string[] row = TableRows("RegionDropList.txt").Find(r => int.Parse(r[0]) * 10 + int.Parse(r[1]) == fbID);
            if (row == null)
            {
                return reward;
            }
            reward.Exp = int.Parse(row[2]);
            string[] library = TableRows("RewardLibrary.txt").Find(r => r[0] == (first && row[6] != "0" ? row[6] : row[3]));
            for (int column = 1; library != null && column < library.Length; column++)
            {
                foreach (string entry in library[column].Split(';'))
                {
                    string[] parts = entry.Split('_');
                    if (parts.Length < 3)
                    {
                        continue;
                    }
                    int count = int.Parse(parts[2]);
                    if (parts[0] == "1")
                    {
                        CMsgDropRoles role = reward.dropRoles.Find(r => r.roleid == int.Parse(parts[1]));
                        if (role == null)
                        {
                            role = new CMsgDropRoles();
                            role.roleid = int.Parse(parts[1]);
                            reward.dropRoles.Add(role);
                        }
                        role.count += count;
                    }
                    else if (parts[0] == "2")
                    {
                        CMsgDropGoods goods = reward.dropGoods.Find(g => g.oriName == parts[1]);
                        if (goods == null)
                        {
                            goods = new CMsgDropGoods();
                            goods.oriName = parts[1];
                            reward.dropGoods.Add(goods);
                        }
                        goods.count += count;
                    }
                    else if (parts[0] == "3" && parts[1] == ((int)MoneyType.MT_JinBi).ToString())
                    {
                        reward.JinBi += count;
                    }
                    else if (parts[0] == "3" && parts[1] == ((int)MoneyType.MT_EXP).ToString())
                    {
                        reward.Exp += count;
                    }
                }
            }
            return reward;
        }

        /// <summary>Credits what StageReward reckoned: gold, experience (GainExp), goods and hero cards.</summary>
        private void GiveStageReward(CCSMsgFBInfo reward)
        {
            ChangeMoney(MoneyType.MT_JinBi, reward.JinBi);
            GainExp(reward.Exp);
            foreach (CMsgDropGoods goods in reward.dropGoods)
            {
                ChangeGoods(goods.oriName, goods.count);
            }
            foreach (CMsgDropRoles role in reward.dropRoles)
            {
                for (int i = 0; i < role.count; i++)
                {
                    GainHero(role.roleid);
                }
            }
        }

        /// <summary>A chapter's row of ChapterConfig.txt (its fields after the "#").</summary>
        private static string[] CampaignChapter(int chapter)
        {
            return TableRows("ChapterConfig.txt").Find(r => r[0] == chapter.ToString());
        }

        /// <summary>
        /// Attempts a day: elite stages have ChapterConfig.txt's daily limit (the second number of
        /// FBPlayTimeLimitPerDay), normal stages none (0).
        /// </summary>
        private static int CampaignMaxPlayTime(int fbID)
        {
            if (fbID % 10 != 2)
            {
                return 0;
            }
            string[] row = TableRows("ChapterConfig.txt").Find(r => r[0] == "FBPlayTimeLimitPerDay");
            return int.Parse(row[1].Split(',')[1]);
        }

        /// <summary>A value of GlobalSetup_CH.txt (lines "key, tab, value").</summary>
        private static string CampaignSetup(string key)
        {
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "GameData", "GlobalSetup_CH.txt")))
            {
                string[] pair = line.Split('\t');
                if (pair.Length >= 2 && pair[0] == key)
                {
                    return pair[1];
                }
            }
            return "0";
        }

        /// <summary>A run's stamina at a difficulty (GlobalSetup_CH.txt, as the stage's details show it).</summary>
        private static int CampaignCost(EFBRegionLevel level)
        {
            return int.Parse(CampaignSetup(level == EFBRegionLevel.EFBRL_DIFFICET ? "mHardCostEnery" : "mNormalCostEnery"));
        }
    }
}
