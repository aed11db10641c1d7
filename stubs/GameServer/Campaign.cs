// Stand-in for the game's server: the story campaign (jobs J08, J09): entering a stage, chapter
// chests, bought attempts and sweeps. Costs, attempt limits and drops are the client's own tables
// (Resources/GameData), read as the client reads them.
using System;
using System.Collections.Generic;
using System.IO;
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>The stage asked for is the region the client changes to.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestEnterFB)]
        private void OnRequestEnterFB(CCMsgRequestEnterFB enter)
        {
            CCMsgChangeRegion ret = new CCMsgChangeRegion();
            ret.region_res_id = enter.region_res_id;
            Reply(NET_MSG_S2C.NET_CSMsgChangeRegionRet, ret);
        }

        /// <summary>A chapter's star chest (a bit of baoxiangid) is marked as taken.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgPrizeFBCapterBaoXiang)]
        private void OnPrizeFBCapterBaoXiang(CMsgPrizeCapterBaoXiang prize)
        {
            int i = Data.Info.FBCapterBaoXiangPrizeCapterID.IndexOf(prize.capterid);
            if (i < 0)
            {
                Data.Info.FBCapterBaoXiangPrizeCapterID.Add(prize.capterid);
                Data.Info.FBCapterBaoXiangPrizeStatus.Add((int)prize.baoxiangid);
            }
            else
            {
                Data.Info.FBCapterBaoXiangPrizeStatus[i] |= (int)prize.baoxiangid;
            }
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgPrizeFBCapterBaoXiang_Ret, prize);
        }

        /// <summary>A chapter's clear chest is marked as taken (state 2).</summary>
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
            state.BaoXiangState = 2;
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgUpdateOneChapterBaoXiangState, state);
        }

        /// <summary>
        /// One more purchase today: the stage's attempts are full again and the diamonds that
        /// purchase costs (BuyFBPlayTime.txt / BuyJYFBPlayTime.txt) are spent. Too few diamonds
        /// leave everything as it was.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgBuyFBPlayTime)]
        private void OnBuyFBPlayTime(CCMsgFBPlayTimeInfo buy)
        {
            CMsgFBStar star = CampaignStar(buy.fbID);
            bool elite = buy.fbID % 10 == 2;
            int cost = CampaignPrice(elite ? "BuyJYFBPlayTime.txt" : "BuyFBPlayTime.txt", star.curDayBuyTime + 1);
            if (Data.Info.curRMB < cost)
            {
                return;
            }
            Data.Info.curRMB -= cost;
            star.curDayBuyTime++;
            star.FBPlayTime = CampaignMaxPlayTime(buy.fbID);
            Save();
            CampaignAttri(EAttriType.EAT_RMB, Data.Info.curRMB);
            CampaignPlayTimes(star);
        }

        /// <summary>
        /// Sweeps a stage: once, or as often as its attempts allow (10 for a stage without a
        /// limit), as far as stamina lasts (GlobalSetup_CH.txt's cost a run); with a wanted item,
        /// until the player holds the wanted count. Each run spends one attempt and gives one of
        /// each of the stage's shown drops (RegionDropList.txt).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestSaoDang)]
        private void OnRequestSaoDang(CCMsgSaoDangRequest request)
        {
            int fbID = request.region_res_id * 10 + (int)request.level;
            CMsgFBStar star = CampaignStar(fbID);
            int limit = CampaignMaxPlayTime(fbID);
            int runs = request.isOnce ? 1 : (limit > 0 ? star.FBPlayTime : 10);
            if (limit > 0)
            {
                runs = Math.Min(runs, star.FBPlayTime);
            }
            int cost = int.Parse(CampaignSetup(request.level == EFBRegionLevel.EFBRL_DIFFICET ? "mHardCostEnery" : "mNormalCostEnery"));
            if (cost > 0)
            {
                runs = Math.Min(runs, Data.Info.curtili / cost);
            }
            List<string> drops = CampaignDrops(fbID);
            bool wanted = !string.IsNullOrEmpty(request.targetGoodsName);

            CCMsgSaoDangResult result = new CCMsgSaoDangResult();
            HashSet<string> changed = new HashSet<string>();
            for (int run = 0; run < runs; run++)
            {
                if (wanted && CampaignGoods(request.targetGoodsName).count >= request.targetGoodsCount)
                {
                    break;
                }
                CCMsgSaoDangBaseAward award = new CCMsgSaoDangBaseAward();
                foreach (string drop in drops)
                {
                    CMsgGoods goods = new CMsgGoods();
                    goods.oriName = drop;
                    goods.count = 1;
                    award.goodsAward.Add(goods);
                    CampaignGoods(drop).count++;
                    changed.Add(drop);
                }
                result.baseAwards.Add(award);
                Data.Info.curtili -= cost;
                if (limit > 0)
                {
                    star.FBPlayTime--;
                }
            }
            Save();

            CampaignAttri(EAttriType.EAT_CURTILI, Data.Info.curtili);
            foreach (string name in changed)
            {
                Reply(NET_MSG_S2C.NET_CSMsgUpdateGoodsCountByOriName, CampaignGoods(name));
            }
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

        private CMsgGoods CampaignGoods(string oriName)
        {
            CMsgGoods goods = Data.Info.mGoods.Find(g => g.oriName == oriName);
            if (goods == null)
            {
                goods = new CMsgGoods();
                goods.oriName = oriName;
                Data.Info.mGoods.Add(goods);
            }
            return goods;
        }

        private void CampaignAttri(EAttriType type, int value)
        {
            CCSMsgAttriUpdate update = new CCSMsgAttriUpdate();
            update.type = type;
            update.iValue = value;
            Reply(NET_MSG_S2C.NET_CSMsgAttriUpdate, update);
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
            foreach (string[] row in CampaignTable("ChapterConfig.txt", '\t'))
            {
                if (row.Length > 2 && row[1] == "FBPlayTimeLimitPerDay")
                {
                    return int.Parse(row[2].Split(',')[1]);
                }
            }
            return 0;
        }

        /// <summary>The price of the n-th purchase today; past the table's end, its last price.</summary>
        private static int CampaignPrice(string table, int times)
        {
            int price = 0;
            foreach (string[] row in CampaignTable(table, ' ', '\t'))
            {
                price = int.Parse(row[2]);
                if (int.Parse(row[1]) == times)
                {
                    break;
                }
            }
            return price;
        }

        private static string CampaignSetup(string key)
        {
            foreach (string line in File.ReadAllLines(CampaignTablePath("GlobalSetup_CH.txt")))
            {
                string[] pair = line.Split('\t');
                if (pair.Length >= 2 && pair[0] == key)
                {
                    return pair[1];
                }
            }
            return "0";
        }

        /// <summary>The shown drops (View1..View5, "0" for none) of a stage at a difficulty.</summary>
        private static List<string> CampaignDrops(int fbID)
        {
            List<string> drops = new List<string>();
            foreach (string[] row in CampaignTable("RegionDropList.txt", ' ', '\t'))
            {
                if (int.Parse(row[1]) * 10 + int.Parse(row[2]) == fbID)
                {
                    for (int i = 9; i <= 13; i++)
                    {
                        if (row[i] != "0")
                        {
                            drops.Add(row[i]);
                        }
                    }
                }
            }
            return drops;
        }

        /// <summary>The "#" rows of a client table, split into fields as its loader splits them.</summary>
        private static IEnumerable<string[]> CampaignTable(string name, params char[] separators)
        {
            foreach (string line in File.ReadAllLines(CampaignTablePath(name)))
            {
                string[] row = line.Split(separators, StringSplitOptions.RemoveEmptyEntries);
                if (row.Length > 1 && row[0] == "#")
                {
                    yield return row;
                }
            }
        }

        /// <summary>Resources/GameData/NAME, looked for upwards from the program's directory.</summary>
        private static string CampaignTablePath(string name)
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "Resources", "GameData", name);
                if (File.Exists(path))
                {
                    return path;
                }
            }
            throw new FileNotFoundException("Resources/GameData/" + name);
        }
    }
}
