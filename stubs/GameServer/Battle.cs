// Stand-in for the game's server: story battles (jobs J10-J16): what a stage drops, the result a
// client reports and the way back to the city.
using System.Collections.Generic;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>The server's own drop table: stage (region id) -> gold, player exp, goods and count.</summary>
        private static readonly Dictionary<int, CCSMsgFBInfo> sStageDrops = new Dictionary<int, CCSMsgFBInfo>();

        static StandInServer()
        {
            CCSMsgFBInfo stage = new CCSMsgFBInfo();
            stage.region_res_id = 1001;
            stage.JinBi = 120;
            stage.Exp = 30;
            stage.WuJiangExp = 20;
            CMsgDropGoods goods = new CMsgDropGoods();
            goods.oriName = "10001";
            goods.count = 2;
            stage.dropGoods.Add(goods);
            sStageDrops.Add(stage.region_res_id, stage);
        }

        // The stage being fought (0 when none) and its difficulty.
        private int mFBRegion;
        private EFBRegionLevel mFBLevel;

        /// <summary>
        /// Entering a stage (Campaign's answer to 301): what it drops goes out before the region
        /// change (the win screen shows it).
        /// </summary>
        private void EnterStage(CCMsgRequestEnterFB enter)
        {
            mFBRegion = enter.region_res_id;
            mFBLevel = enter.level;
            CCSMsgFBInfo drops;
            if (!sStageDrops.TryGetValue(enter.region_res_id, out drops))
            {
                drops = new CCSMsgFBInfo();
                drops.region_res_id = enter.region_res_id;
            }
            Reply(NET_MSG_S2C.NET_CSMsgFBInfo, drops);
        }

        /// <summary>
        /// A win (result above 0) keeps the better of the stars sent and those stored and credits
        /// the stage's drops; a loss changes nothing. The reply echoes the result and the stars.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgResultFB)]
        private void OnResultFB(CCMsgResultFB result)
        {
            if (result.result > 0 && mFBRegion != 0)
            {
                int key = mFBRegion * 10 + (int)mFBLevel;
                CMsgFBStar star = Data.Info.FBStar.Find(s => s.res_id_and_level == key);
                if (star == null)
                {
                    star = new CMsgFBStar();
                    star.res_id_and_level = key;
                    Data.Info.FBStar.Add(star);
                }
                if (result.starCount > star.star)
                {
                    star.star = result.starCount;
                }
                CCSMsgFBInfo drops;
                if (sStageDrops.TryGetValue(mFBRegion, out drops))
                {
                    ChangeMoney(MoneyType.MT_JinBi, drops.JinBi);
                    Data.Info.cur_exp += drops.Exp;
                    CCSMsgAttriUpdate exp = new CCSMsgAttriUpdate();
                    exp.type = EAttriType.EAT_CUR_EXP;
                    exp.iValue = Data.Info.cur_exp;
                    Push(NET_MSG_S2C.NET_CSMsgAttriUpdate, exp);
                    foreach (CMsgDropGoods dropped in drops.dropGoods)
                    {
                        ChangeGoods(dropped.oriName, dropped.count);
                    }
                }
                Save();
            }
            CCMsgResultFB ret = new CCMsgResultFB();
            ret.result = result.result;
            ret.starCount = result.starCount;
            Reply(NET_MSG_S2C.NET_CCMsgResultFB_Ret, ret);
        }

        /// <summary>Any region goes back to the main city (region 1).</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestBackMainCity)]
        private void OnRequestBackMainCity()
        {
            mFBRegion = 0;
            CCMsgChangeRegion ret = new CCMsgChangeRegion();
            ret.region_res_id = 1;
            Reply(NET_MSG_S2C.NET_CSMsgChangeRegionRet, ret);
        }
    }
}
