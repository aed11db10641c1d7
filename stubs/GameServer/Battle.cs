// Stand-in for the game's server: story battles (jobs J10-J16): what a stage pays (Campaign.cs's
// StageReward), the result a client reports and the way back to the city.
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        // The stage being fought (0 when none), its difficulty and what its win pays.
        private int mFBRegion;
        private EFBRegionLevel mFBLevel;
        private CCSMsgFBInfo mFBReward;

        /// <summary>
        /// Entering a stage (Campaign's answer to 301, once its stamina is taken): what a win pays
        /// (StageReward; a first clear until the stage has stars) goes out before the region
        /// change (the win screen shows it).
        /// </summary>
        private void EnterStage(CCMsgRequestEnterFB enter)
        {
            mFBRegion = enter.region_res_id;
            mFBLevel = enter.level;
            int fbID = enter.region_res_id * 10 + (int)enter.level;
            mFBReward = StageReward(fbID, !Data.Info.FBStar.Exists(s => s.res_id_and_level == fbID && s.star > 0));
            Reply(NET_MSG_S2C.NET_CSMsgFBInfo, mFBReward);
        }

        /// <summary>
        /// A win (result above 0) keeps the better of the stars sent and those stored, moves the
        /// furthest stage passed at its difficulty forward (lastmainFBnormal, lastmainFBdifficult:
        /// what login hands the client, which moves them only locally) and credits what the stage
        /// pays; a loss changes nothing more. The reply echoes the result and the stars.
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
                if (mFBLevel == EFBRegionLevel.EFBRL_NORMAL && mFBRegion > Data.Info.lastmainFBnormal)
                {
                    Data.Info.lastmainFBnormal = mFBRegion;
                }
                else if (mFBLevel == EFBRegionLevel.EFBRL_DIFFICET && mFBRegion > Data.Info.lastmainFBdifficult)
                {
                    Data.Info.lastmainFBdifficult = mFBRegion;
                }
                GiveStageReward(mFBReward);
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
