/*
 * Holds the client-side player data used in battle. EmBattleInfo keeps a five-hero formation in an
 * array indexed by eFormationJob, and FBStarInfo records one stage at one difficulty.
 * MainPlayerAttribute bundles the local player's balances and counters, and MatchPlayer is an
 * opponent with its own energy bookkeeping. A MatchPlayer is filled either from a server
 * MsgWuJiangDetailInfo or from a built-in robot lineup; each hero goes into WuJiangData and,
 * through EmBattleInfo.Refresh, into the hero and fighter-guid slots of its job. Units are later
 * spawned from that data by CreateWuJiangByIndex, and some setters call VipManager or post
 * EventManager events on assignment.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// A formation: the hero index in each formation job, plus the arena team ID and the server
    /// fighter guid of each slot. Slot 0 of the arrays is skipped by most methods here, which loop
    /// over slots 1 to 5.
    /// </summary>
    public class EmBattleInfo
    {
        // Slots of mEmWuJiang, the eFormationJob numbers.
        public enum EmIndex
        {
            /// <summary>
            /// Each member carries the numeric value of the matching eFormationJob, so it can be
            /// used directly as an index into mEmWuJiang.
            /// </summary>
            MainCommander = (int)eFormationJob.EFJ_MainCommander,
            Pioneer1 = (int)eFormationJob.EFJ_PioneerCommander_1,
            Pioneer2 = (int)eFormationJob.EFJ_PioneerCommander_2,
            BackUp1 = (int)eFormationJob.EFJ_BackUp_1,
            BackUp2 = (int)eFormationJob.EFJ_BackUp_2,
        }

        // The hero list tabs of the formation screen, filtered by job.
        public enum EmContainerType
        {
            All,
            GongJi,
            FangYu,
            FuZhu,
            YongBin,
        }

        public static class EmState
        {
            /// <summary>
            /// Names the normal formation type as the PVE formation.
            /// </summary>
            public const eFormationType PVE = eFormationType.FORMATION_TYPE_NORMAL;
        }

        public eFormationType mType;
        /// <summary>
        /// Hero index per formation job, indexed by the eFormationJob value; 0 means the slot is
        /// empty. Clear replaces the whole array, so a reference taken before Clear keeps the old
        /// values.
        /// </summary>
        public int[] mEmWuJiang = new int[6];

        public int mTeamID = -1;  //<<< 竞技场的队伍ID

        /// <summary>
        /// Server fighter guid per formation job, kept in step with mEmWuJiang by Refresh(job,
        /// index, fighterGuid) and read by AddWJToFighterGuidList; Clear leaves it as it is.
        /// </summary>
        public int[] mFighterGuidList = new int[6];

        public int mTianFuIndex;
        public EmBattleInfo(eFormationType type)
        {
            mType = type;
        }

        /// <summary>
        /// Copies the type and all six hero slots, including slot 0; the team ID, fighter guids and
        /// mTianFuIndex keep their defaults of -1 and zeros.
        /// </summary>
        public EmBattleInfo(EmBattleInfo embattleInfo)
        {
            mType = embattleInfo.mType;
            for (int i = 0; i < embattleInfo.mEmWuJiang.Length; i++)
            {
                mEmWuJiang[i] = embattleInfo.mEmWuJiang[i];
            }
        }

        /// <summary>
        /// Scans slots 1 to 5 in order and returns the hero index in the first occupied one, or 0
        /// when all are empty; e.g. slots {_,0,0,17,9,0} give 17.
        /// </summary>
        public int GetEmBattleFirstWuJingIndex()
        {
            for (int i = 1; i < mEmWuJiang.Length; i++)
            {
                if (mEmWuJiang[i] > 0)
                {
                    return mEmWuJiang[i];
                }
            }
            return 0;
        }

        /// <summary>
        /// Same scan as GetEmBattleFirstWuJingIndex but returns the slot number cast to
        /// eFormationJob; with the example above it returns the job whose value is 3, and EFJ_NONE
        /// when every slot is empty.
        /// </summary>
        public eFormationJob GetEmBattleFirstWuJingeFormationJob()
        {
            for (int i = 1; i < mEmWuJiang.Length; i++)
            {
                if (mEmWuJiang[i] > 0)
                {
                    return (eFormationJob)i;
                }
            }
            return eFormationJob.EFJ_NONE;
        }

        /// <summary>
        /// Copies the type and slots 1 to 5 only; slot 0, the team ID and the fighter guids of the
        /// clone stay at their defaults.
        /// </summary>
        public EmBattleInfo Clone()
        {
            EmBattleInfo clone = new EmBattleInfo(this.mType);
            for (int i = 1; i < mEmWuJiang.Length; i++)
            {
                clone.mEmWuJiang[i] = mEmWuJiang[i];
            }
            return clone;
        }

        /// <summary>
        /// Overwrites all six slots from the other formation but keeps this formation's type, team
        /// ID and fighter guids. The other array must not be longer than this one.
        /// </summary>
        public void Refresh(EmBattleInfo embattleInfo)
        {
            for (int i = 0; i < embattleInfo.mEmWuJiang.Length; i++)
            {
                mEmWuJiang[i] = embattleInfo.mEmWuJiang[i];
            }
        }

        /// <summary>
        /// Only the hero slots are reset; mFighterGuidList, mTeamID and mType are untouched.
        /// </summary>
        public void Clear()
        {
            mEmWuJiang = new int[6];
        }
        /// <summary>
        /// Empty means slots 1 to 5 all hold 0; slot 0 is ignored.
        /// </summary>
        public bool IsEmpty()
        {
            for (int i = 1; i < mEmWuJiang.Length; i++)
            {
                if (mEmWuJiang[i] != 0)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Compares slots 1 to 5 one by one; type and fighter guids are not compared, and other
        /// must not be null.
        /// </summary>
        public bool IsSame(EmBattleInfo other)
        {
            for (int i = 1; i <= 5; i++)
            {
                if (mEmWuJiang[i] != other.mEmWuJiang[i])
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// True when at least one of slots 1 to 5 is 0, i.e. the formation still has an open
        /// position.
        /// </summary>
        public bool NotFullFill()
        {
            for (int i = 1; i < mEmWuJiang.Length; i++)
            {
                if (mEmWuJiang[i] == 0)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Clears every slot that holds wjIndex, so a hero placed twice leaves both positions.
        /// Passing 0 changes nothing, since empty slots already hold 0.
        /// </summary>
        public void Remove(int wjIndex)
        {
            for (int i = 1; i < mEmWuJiang.Length; i++)
            {
                if (mEmWuJiang[i] == wjIndex)
                {
                    mEmWuJiang[i] = 0;
                }
            }
        }

        /// <summary>
        /// Sends slots 1 to 5 in job order, so each hero's list position tells the server its job,
        /// then posts EN_FORMATION_UPDATE with the formation type so local listeners refresh. The
        /// event is posted right after the send call, without waiting for a server reply.
        /// </summary>
        public void UpdateToServer()
        {
            CMsgFormation formationMsg = new CMsgFormation();
            formationMsg.type = mType;
            for (int i = 1; i < mEmWuJiang.Length; i++)
            {
                formationMsg.wj.Add(mEmWuJiang[i]);
            }
            Singleton<NetworkManager>.GetSingleton()
                .Send(NetProto.NET_MSG_C2S.NET_CCMsgChangeFormation, formationMsg, ENetSession.ENS_C2S);


            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FORMATION_UPDATE);
            evt.AddParam("Type", mType);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Returns the first job whose slot holds index, or EFJ_NONE; called with 0 it returns the
        /// first empty slot when one exists.
        /// </summary>
        public eFormationJob GetWuJiangJobByIndex(int index)
        {
            for (int i = 1; i < mEmWuJiang.Length; i++)
            {
                if (mEmWuJiang[i] == index)
                {
                    return (eFormationJob)i;
                }
            }
            return eFormationJob.EFJ_NONE;
        }

        /// <summary>
        /// Reads the slot directly; a job value outside 0 to 5 throws IndexOutOfRangeException.
        /// </summary>
        public int GetWuJiangIndexByJob(eFormationJob job)
        {
            return mEmWuJiang[(int)job];
        }

        /// <summary>
        /// True if the hero index sits in any of slots 1 to 5; passing 0 gives true whenever a slot
        /// is empty.
        /// </summary>
        public bool ContainWuJiang(int index)
        {
            return GetWuJiangJobByIndex(index) != eFormationJob.EFJ_NONE;
        }

        /// <summary>
        /// Adds one count per model name for each filled main and sub slot, so the caller learns
        /// how many instances of each model the formation needs; e.g. two heroes sharing model "m"
        /// raise modelDict["m"] by 2. Nothing is added when there is no main player or slot 1 is
        /// empty. The dictionary is not cleared first, so repeated calls accumulate.
        /// </summary>
        public void GetAllNeedModel(ref Dictionary<string, int> modelDict)
        {
            if (PlayState.mainPlayer == null || mEmWuJiang[1] == 0)
            {
                return;
            }

            string model;

            // model is reset here so an empty main slot leaves it as "" and the check below adds
            // nothing.
            model = "";
            if (mEmWuJiang[(int)eFormationJob.EFJ_MAIN] != 0) 
            {
                model = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mEmWuJiang[(int)eFormationJob.EFJ_MAIN]).strModel;
            }

            // A config whose strModel is empty is skipped, in this block and in each sub block.
            if ("" != model)
            {
                if (modelDict.ContainsKey(model))
                {
                    modelDict[model] += 1;
                }
                else
                {
                    modelDict.Add(model, 1);
                }
            }

            // Each sub block repeats the main block: look up the hero's property config by its
            // index, then count its model name.
            if (mEmWuJiang[(int)eFormationJob.EFJ_SUB0] != 0)
            {
                model = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mEmWuJiang[(int)eFormationJob.EFJ_SUB0]).strModel;

                if ("" != model)
                {
                    if (modelDict.ContainsKey(model))
                    {
                        modelDict[model] += 1;
                    }
                    else
                    {
                        modelDict.Add(model, 1);
                    }
                }
            }

            if (mEmWuJiang[(int)eFormationJob.EFJ_SUB1] != 0)
            {
                model = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mEmWuJiang[(int)eFormationJob.EFJ_SUB1]).strModel;

                if ("" != model)
                {
                    if (modelDict.ContainsKey(model))
                    {
                        modelDict[model] += 1;
                    }
                    else
                    {
                        modelDict.Add(model, 1);
                    }
                }
            }

            if (mEmWuJiang[(int)eFormationJob.EFJ_SUB2] != 0)
            {
                model = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mEmWuJiang[(int)eFormationJob.EFJ_SUB2]).strModel;

                if ("" != model)
                {
                    if (modelDict.ContainsKey(model))
                    {
                        modelDict[model] += 1;
                    }
                    else
                    {
                        modelDict.Add(model, 1);
                    }
                }
            }

            if (mEmWuJiang[(int)eFormationJob.EFJ_SUB3] != 0)
            {
                model = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mEmWuJiang[(int)eFormationJob.EFJ_SUB3]).strModel;

                if ("" != model)
                {
                    if (modelDict.ContainsKey(model))
                    {
                        modelDict[model] += 1;
                    }
                    else
                    {
                        modelDict.Add(model, 1);
                    }
                }
            }
        }


        /// <summary>
        /// Sums Fightpower over the heroes in slots 1 to 5, looking each one up in the main
        /// player's hero list; a hero the main player does not have adds 0. PlayState.mainPlayer
        /// must be set.
        /// </summary>
        public int CalculateBattleValue()
        {
            int battleVaue = 0;
            for (int i = 1; i < mEmWuJiang.Length; i++)
            {
                if (mEmWuJiang[i] != 0)
                {
                    WuJiangInfo wuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByIndex(mEmWuJiang[i]);
                    if (wuJiangInfo != null)
                    {
                        battleVaue += wuJiangInfo.Fightpower();
                    }

                }
            }
            return battleVaue;
        }


        /// <summary>
        /// Places a hero and its fighter guid at the same job position of both arrays; the
        /// MatchPlayer constructors call this for every hero they build.
        /// </summary>
        public void Refresh(eFormationJob job, int index ,int fighterGuid)
        {
            mEmWuJiang[(int)job] = index;
            mFighterGuidList[(int)job] = fighterGuid;
        }

        /// <summary>
        /// Gives the unit the fighter guid stored for its KengWeiIndex and registers it in
        /// UnitManager under that guid; a null unit is ignored. Refresh(job, index, fighterGuid)
        /// must have filled the guid for that position first.
        /// </summary>
        public void AddWJToFighterGuidList(WuJiang wj)
        {
            if (wj == null)
                return;
            wj.mGuidFromServer = this.mFighterGuidList[(int)wj.KengWeiIndex];
            Singleton<UnitManager>.GetSingleton().unitListByFighterGuid.Add(wj.mGuidFromServer, wj);
        }

    }

        //单个副本的单个难度关卡星级信息
        public class FBStarInfo
        {
            public int Stars;
            public int mFBPlayTimeLeft;
            public int mBuyFBPlayTime;
            /// <summary>
            /// Stage id times 10 plus the difficulty digit; e.g. 1052 is stage 105 at difficulty 2.
            /// </summary>
            public int mLevelAndDiff;
            /// <summary>
            /// Decodes mLevelAndDiff: a last digit of 2 marks the stage as elite (IsJY), and the
            /// stage id and digit feed GetMaxPlayTime; with 1052, IsJY is true and
            /// GetMaxPlayTime(105, (EFBRegionLevel)2) is stored.
            /// </summary>
            public FBStarInfo(int levelAndDiff, int stars)
            {
                this.mLevelAndDiff = levelAndDiff;
                this.Stars = stars;

                this.IsJY = (this.mLevelAndDiff%10 == 2);
                this.MaxPlayTime = GetMaxPlayTime(this.mLevelAndDiff / 10, 
                    (EFBRegionLevel)(this.mLevelAndDiff % 10));
            }
             //获取副本关卡游玩时间/按精力计算游玩时间
            public int GetRealPlayMaxTime()
            {
                // Returns 0 when there is no region config for the stage id.
                var cfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)this.mLevelAndDiff / 10);
                if (cfg == null)
                {
                    return 0;
                }


                int times = 0;
                // Number of runs the current stamina pays for, using the elite or normal energy
                // cost; e.g. 25 stamina at cost 6 gives 4 runs, so with 3 runs left the result is
                // min(3, 4) = 3.
                times = PlayState.mainPlayer.Attribute.mCurTiLi / (int)(this.IsJY ? Singleton<GlobalSetup>.GetSingleton().mHardCostEnery : Singleton<GlobalSetup>.GetSingleton().mNormalCostEnery);

                // When stamina covers no run at all, the remaining run count is returned unchanged
                // rather than 0.
                if (times == 0)
                {
                    return mFBPlayTimeLeft;
                }
                return Math.Min(mFBPlayTimeLeft, times);
            }
            //获取剩余游戏次数。精英或普通副本剩余总游戏次数（该副本游戏还剩游戏次数+所有兄弟副本剩余总游戏次数）
            public static int GetMaxPlayTime(int guanKaId, EFBRegionLevel nandu)
            {
                // Only the EFBRL_DIFFICET difficulty gets a limit here: the per-day limit at index
                // 1 of FBPlayTimeLimitPerDay plus the privilege card bonus; every other difficulty
                // gives 0.
                if (EFBRegionLevel.EFBRL_DIFFICET == nandu)
                {
                    //因为特权卡增加了挑战次数，因此每天可以挑战次数累加
                    return Singleton<ChapterConfigManager>.GetSingleton().FBPlayTimeLimitPerDay[1] + Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetJinagYingFBCount();
                    
                }
                return 0;
            }



            /// <summary>
            /// Set once in the constructor from mLevelAndDiff; the private setters keep callers
            /// from changing them.
            /// </summary>
            public bool IsJY { get; private set; }
            public int MaxPlayTime { get; private set; }

        }

        //vip 等级购买商品信息
        public class UserPayInfoItem
        {
            public UserPayInfoItem(uint id, uint count)
            {
                this.GoodsID = id;
                this.buyCount = count;
            }
            public uint GoodsID { get; private set; }
            public uint buyCount { get; private set; }
        }
        //玩家基础属性
        public class RemotePlayerAttribute : PlayerAttribute
        {
            public int mGuid;
            public int mVIPLevel;
            public string mUnionName = "";
        }
        //主玩家基础属性
        public class MainPlayerAttribute : PlayerAttribute
        {
            /// <summary>
            /// Not stored: each read asks VipManager, so the value follows whatever VipManager last
            /// computed.
            /// </summary>
            public int mVIPLevel { get { return Singleton<VipManager>.GetSingleton().GetVIPLevel(); } }

            public int mGuid; //玩家guid
            public string mAccount;  //账户名称
            public int mRes_id; //玩家头像+性别id
            public int mCurTiLi;  //玩家体力
            public int mCurRMB;  //玩家银元宝
            public int mCurRealRMB; //玩家金元宝
            public int mCurJinBi; //玩家金币 主玩家属性
            public int mCurWanNengSuiPian; //玩家万能碎片
            public int mCurYingPo; //玩家荣誉值

            //每日任务
            public int EnterDailyActCount; //玩家每日任务进入次数
            public int DailyActScore; //玩家每日任务积分
            public int DailyActTicket; //玩家每日任务消耗（手票数量）
            public int BuyDailyaActTicketCount;
            public List<MsgDailyActShopGoods> newShopGoods = new List<MsgDailyActShopGoods>();
            public List<MsgDailyActShopGoods> oldShopGoods = new List<MsgDailyActShopGoods>();

            public DailyActivityType CurDailyActType; //玩家每日任务类型
            public List<int> MostScore; //玩家每天活动关卡的困难模式通过副本索引
            public List<MsgDailyActPrzieState> DailyActPrzieState = new List<MsgDailyActPrzieState>();
            public string LastDailyPlayTime = "";

            //进入副本每日最高记录
            public List<int> CurDailyActLevel = new List<int>();


            public int mBDPoolExp; //玩家经验池经验
            public string mLastRDGetCardTime; //玩家上次钻石抽卡日期
            public int mBDPoolLevel; //玩家经验池父礼击破
            public int mBDGetCardTimes; //玩家黑钻卡抽奖次数(保留)
            public int mRDTodayGetCardTimes; //玩家今日红钻抽卡次数
            public int mTotalGetCardTimes; //总碎片抽卡次数
            public int mRDChouKaZheKouTimes; //玩家红钻等享卡打折次数
            public string mCardTempleLockTime; //玩家免费黄、蓝、红钻卡锁定时间

            //符文系统
            public int FuWenPow; //符文点数
            public int FuWenJingHua; //符文精华
            public int FWHelpCount; //符文助战次数
            public int FWHlepedCount; //助战符文被他人使用的次数
            public int GetFWPowCount; //每天能够使用符文助战的次数
            public List<CCQiYuanCount> mBDSupCard = new List<CCQiYuanCount>();  //档次以下卡牌数据
            public List<CCQiYuanCount> mRDSupCard = new List<CCQiYuanCount>();  //红钻卡数据 

            public int[] FuWenLevl = new int[6];
            public string FuWenPowStartTime; //玩家开启符文时间
            public int UseZuanShiChongNengCount; //玩家重新获取的钻石数量
            public List<int> mRDBeforeVipQiYuanID = new List<int>();
            public int HuoYueValue;
            public List<int> GetHuoYuePrize;

            public int mMoLiJinCui; //玩家魔力精璀 每次攻击砖石
            public int mXingChenConut;//玩家每日星辰祝福次数
            public int mXingLingCount;//玩家每日星铃祝福次数

            public List<int> mVIPHadBuyGoods = new List<int>(); //玩家vip等级购买商品
            public string mVIPHavedRewardGoods = ""; //玩家已领取vip奖励
            public MsgFriendData mFriendData;
            public List<MsgBlackFriendInfo> mBlackList = new List<MsgBlackFriendInfo>();
            public Dictionary<string, MainPlayerGoodsInfo> mGoodsList = new Dictionary<string, MainPlayerGoodsInfo>();  //玩家背包物品信息

            public MsgShops mShopsOfType;
            public MsgShopInfo mShopInfos;
            public MsgShopInfo mArenaShopInfos;
            public MsgShopInfo mUnionShopInfos;
            public MsgShopInfo mBattlefieldShopInfos;
            public Dictionary<int, FBStarInfo> mFBStarList = new Dictionary<int, FBStarInfo>();  //记录玩家的各个关卡信息
            public Dictionary<int, int> mFBCapterStarBaoXiangPrizeStatus = new Dictionary<int, int>();

            public Dictionary<int, int> mFBChapterPassBaoXiangState = new Dictionary<int, int>(); //通关状态


            public int mPMHUnitNum;  //玩家每天可领取体力
            public int mUnionTaskFreeRandomTime; //玩家公会免费刷新公会任务
            public int mGetBattlePrizeNum;//玩家每天可领取战场奖励数量
            public int mWeekGetBattlePrizeNum;//玩家每周可领取战场奖励数量
            public int mTodayBattlefieldJoinTime;
            public int mDuoQiFlagTargetGuid;  //玩家夺旗人物
            public List<MsgInbornInfo> mMsgStarList;  //天命系统属性

            public List<MsgInbornGetStarLeft.StarLeftInfo> mStarPinZhiList; //玩家每天可洗练次数
            public int mTodayXiLianTime;

            //工会任务
            public bool mUnionTaskRedPoint = false;
            public CMsgUnionTaskList mUnionTaskList;

            public List<int> mGetTiLiID;

            private string mUnionName;  //玩家工会名字
            public int mUnionID; //工会ID
            

            public bool mIsOpenCuiLian;
            public Dictionary<string, string> mVaris = new Dictionary<string, string>();

            private int _mCurBuyZuanShi;

            /// <summary>
            /// Every assignment, even of the same value, makes VipManager recompute the VIP level
            /// and then posts EN_MAINPLAYER_BUYZUANSHI_UPDATE, so listeners see the new level.
            /// </summary>
            public int mCurBuyZuanShi
            {
                get { return _mCurBuyZuanShi; }
                set
                {
                    _mCurBuyZuanShi = value;
                    Singleton<VipManager>.GetSingleton().ReCalVIPLevel();
                    var evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
            }
            public int mCurBuyRMB;
            public bool mHas1stChongZhi;
            public bool mHasGet1stChongZhiAward;
            public bool mHaveUnion;

            /// <summary>
            /// Setting the name also refreshes the main player's scene head info when it exists, so
            /// PlayState.mainPlayer must be set before assigning.
            /// </summary>
            public string UnionName
            {
                get { return mUnionName; }
                set
                {
                    mUnionName = value;

                    if (PlayState.mainPlayer.mSceneHeadInfo != null)
                        PlayState.mainPlayer.mSceneHeadInfo.Refresh();

                }
            }

            public NetProto.EUnionJob mEUnionJob;

            public int mGongHuiBi; //玩家工会币
            public int mUnionXiongDiBi; //玩家工会熊弟币
            public int mUnionYongQiBi; //玩家工会勇气币
            public int mUnionContri;//玩家工会贡献度
            public int mUnionDonateTimes;//玩家进入工会捐献次数
            public string mLastUnionChuFangGainTime;//玩家最近获得厨房奖励次数

            public System.DateTime mAccountCreateTime;
            //特权卡
            public bool mHasBoughtZhiZunCard;
            public bool mTodayHasAwardZhiZunCard;
            public System.DateTime mTeQuanCardEndTime; //特权卡结束或者过期时间
            public bool mTodayHasAwardTeQuanCard;
            public bool mTeQuanCardEnabled;  //是否生效

            public int mEquipSoulEnableLevel;//装备灵魂开启等级

            public System.DateTime mSeverCreateTime;

            //特权卡
            public List<CMsgTeQuanKa> mTeQuanKa;

            public bool isBuyRealRMBShopGoods = false;

            public int ZengSongTeQuanKaCount;
            // 用于等级成长基金
            public int GetJinBiTodayInOutDoor;

            //关于分享功能
            public bool IsOpenFaceBookShareAct;
            /// <summary>
            /// Stored as region * 1000 + stage. The setter takes the region from the thousands (at
            /// least 1) and caps the stage at that region's normal stage count; e.g. 3015 with 12
            /// normal stages in region 3 becomes 3012, and 7 becomes 1007. EN_GUANKA_CHANGE is
            /// posted before storing, and only when the capped value differs.
            /// </summary>
            public int LastMainFBNormal
            {
                get { return mLastMainFBNormal; }
                set
                {
                    int nowRegion = value / 1000 > 0 ? value / 1000 : 1;
                    int nowGuanka = value % 1000;

                    int countPerChapter = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPuTongGuanKaCount(nowRegion);

                    nowGuanka = System.Math.Min(nowGuanka, countPerChapter);

                    int fixedValue = nowRegion * 1000 + nowGuanka;

                    if (mLastMainFBNormal != fixedValue)
                    {
                        Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUANKA_CHANGE));
                    }
                    mLastMainFBNormal = fixedValue;
                }
            }
            /// <summary>
            /// Uses the same region rule but caps the whole value at the last id of the region's
            /// elite list; e.g. 2008 with elite ids ending at 2005 becomes 2005. The list must not
            /// be empty, or indexing at Count - 1 throws.
            /// </summary>
            public int LastMainFBDifficult
            {
                get { return mLastMainFBDifficult; }
                set
                {
                    int nowRegion = value / 1000 > 0 ? value / 1000 : 1;

                    List<int> jingYingGuanKaIds = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(nowRegion);

                    int fixedValue = System.Math.Min(value, jingYingGuanKaIds[jingYingGuanKaIds.Count - 1]);

                    if (mLastMainFBDifficult != fixedValue)
                    {
                        Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUANKA_CHANGE));
                    }
                    mLastMainFBDifficult = fixedValue;
                }
            }
            /// <summary>
            /// Backing fields; assigning through the properties is what applies the capping and the
            /// event.
            /// </summary>
            private int mLastMainFBNormal;
            private int mLastMainFBDifficult;
            public int mWorldchatfreetimes;
            public int mKuaFuchatfreetimes;
            public string lastJBFreeDrawTime;
            public string lastZSFreeDrawTime;
            public uint mResourceFBSaoDangLevelRequire = 1;
            //免费抽金币
            public int freeJinBiDrawTimeLeft;
            public int mBuyJinBiToday;
            public int mBuyTiLiToday;
            public float mLeftTimeToSecondLoginDay;
            public bool mIsDrawSecondDayLoginPrized;
            public int curDayChongZhiRmb;
            public int curDayCostZuanShi;
            public bool mIsUseEnergyDeadWJ;
            public uint mResourceFBSaoDangRequireType = 0;
            public int mChattips;
            public bool mDailytask;
            public bool mOncetask;
            public bool mNewMail;
            public bool mUnionJoinRequest;

            //时效属性

            //按金额活动
            public Dictionary<int, int> timePayActiveWithMoney = new Dictionary<int, int>();
            public Dictionary<int, List<int>> timePayActiveAward = new Dictionary<int, List<int>>();
            //按天数活动
            public Dictionary<int, int> timeDayPayActiveWithDay = new Dictionary<int, int>();
            public Dictionary<int, List<int>> timeDayPayActiveAward = new Dictionary<int, List<int>>();
            //武将活动
            public Dictionary<int, int> timeWujiangActivityWithNum = new Dictionary<int, int>();
            public Dictionary<int, int> timeWujiangActivityAward = new Dictionary<int, int>();
            //vip 等级阀值
            public Dictionary<int, List<int>> timeVipActivityAward = new Dictionary<int, List<int>>();
            //通用活动--可选条件充值
            public Dictionary<int, Dictionary<int, int>> timeOptionalChargeActivityCouldAwardNum = new Dictionary<int, Dictionary<int, int>>();
            public Dictionary<int, Dictionary<int, int>> timeOptionalChargeActivityHaveAwardNum = new Dictionary<int, Dictionary<int, int>>();
            //通用活动--时效限购
            public Dictionary<int, Dictionary<string, int>> timeLimitBuyActivityWithNum = new Dictionary<int, Dictionary<string, int>>();
            public Dictionary<int, List<string>> timeLimitBuyActivityAward = new Dictionary<int, List<string>>();

            public bool EnableLiBaoMa = false;
            public Dictionary<int, int> timeConsumeActiveWithZuanShi = new Dictionary<int, int>();
            public Dictionary<int, List<int>> timeConsumeActiveAward = new Dictionary<int, List<int>>();


            public List<UserPayInfoItem> UserPayInfo = new List<UserPayInfoItem>();

            public int mParentServerid;
            public float mCurEnergy;
            /// <summary>
            /// Read from the FightCfg singleton when the attribute is constructed, so the fight
            /// config must be loaded by then.
            /// </summary>
            public float mMaxEnergy = Singleton<FightCfg>.GetSingleton().mEnergyMax;

            //获取玩家元宝总数
            public int GetAllRMB()
            {
                // Total of both diamond balances, the same sum GetPlayerTypeByMoney gives for
                // MT_BlueDiamond.
                return mCurRMB + mCurRealRMB;
            }

            //根据货币类型获取玩家货币数量
            public int GetPlayerTypeByMoney(int _type)
            {
                // Maps the numeric money type to a balance: blue diamond counts both diamond
                // fields, red diamond only mCurRealRMB, and any type not listed gives 0.
                int money = 0;
                switch ((PublicEnum.MoneyType)_type)
                {
                    case PublicEnum.MoneyType.MT_JinBi:
                        money = mCurJinBi;
                        break;
                    case PublicEnum.MoneyType.MT_BlueDiamond:
                        money = mCurRMB + mCurRealRMB;
                        break;
                    case PublicEnum.MoneyType.MT_RedDiamond:
                        money = mCurRealRMB;
                        break;
                    case PublicEnum.MoneyType.MT_TILI:
                        money = mCurTiLi;
                        break;
                }
                return money;
            }

            public bool isRewardGoodsGeted( int level )
            {
                // mVIPHavedRewardGoods holds levels wrapped in '|' separators; searching for
                // "|level|" keeps level 1 from matching inside "|12|". E.g. "|3|5|" gives true for
                // 5 and false for 1.
                return mVIPHavedRewardGoods.Contains("|" + level + "|");
            }
            
        }
     
    //对战方属性类
    public class MatchPlayerAttribute
    {
        public float mCurEnergy;
        /// <summary>
        /// Read from FightCfg when the attribute is constructed, so the fight config must be loaded
        /// before a MatchPlayer is created.
        /// </summary>
        public float mMaxEnergy = Singleton<FightCfg>.GetSingleton().mEnergyMax;
        public float mEnergyIncRatio;
        public float mOriEnergyIncRatio;
        public Dictionary<BuffElement, float> mBuffAddEnergyRatio = new Dictionary<BuffElement, float>();

        public string mName;
        public string mUnionName;
        public int mLevel;

        public string mServerId;
        public int mArenaStage;
        public int JJSocr;

        public CCMsgFighterStateInfo mWuJiangStateInfo = null;
    }
    //对战方类
    public class MatchPlayer
    { 
        /// <summary>
        /// The opponent's heroes, searched by Index in the lookup methods below.
        /// </summary>
        public List<WuJiangInfo> WuJiangData = new List<WuJiangInfo>();//游戏玩家的物品列表数据
        /// <summary>
        /// Filled by the constructors through Refresh, so each hero in WuJiangData also sits at its
        /// job here.
        /// </summary>
        public EmBattleInfo mEnBattle = new EmBattleInfo(eFormationType.FORMATION_TYPE_NORMAL);
        /// <summary>
        /// One slot per formation job; as a dictionary key each job can appear only once.
        /// </summary>
        public Dictionary<eFormationJob, KengWei> KengWeiData = new Dictionary<eFormationJob, KengWei>();

        /// <summary>
        /// Count this battle's hero changes and blinks; the cost formulas grow with them, and
        /// ClearBattleData resets both.
        /// </summary>
        public int mUseChangeWJCount = 0;
        public int mUseBlinkCount = 0;

        /// <summary>
        /// Exposed read-only through Attribute, so outside code can change its fields but not
        /// replace the object.
        /// </summary>
        private MatchPlayerAttribute mAttribute = new MatchPlayerAttribute();

        public int TargetGuid;
        public int TargetServerID;
        public bool mIsRobotPlayer = false;
        /// <summary>
        /// Multiplier applied to spawned robot heroes' stats in CreateWuJiangByIndex; 1.0 means no
        /// change.
        /// </summary>
        public float mRobotAttriRatio = 1.0f;
        public int mFightPower = 0;

        /// <summary>
        /// Energy to swap hero down out for hero up. A dead outgoing hero in an arena or real-time
        /// PvP battle costs 0 unless mIsUseEnergyDeadWJ is set, a flag read from
        /// PlayState.mainPlayer whichever side this player is. Otherwise the base cost grows with
        /// mUseChangeWJCount up to ChangeConsumeMax, both heroes' buff modifiers are added after
        /// that cap, and the sum is rounded up, e.g. 3.2 becomes 4.
        /// </summary>
        public int ChangeWJEnergyConsume(WuJiang up, WuJiang down)
        {
            // The cast gives null outside battle, which skips the free-swap check and uses the
            // normal cost.
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            
            if (down != null && down.IsInDead && playState != null)
            {
                if (playState.BattleController.GetType() == BattleType.BTTYPE_ARENA ||
                   playState.BattleController.GetType() == BattleType.BTTYPE_ARENA_L ||
                   playState.BattleController.GetType() == BattleType.BTTYPE_ARENA_O ||
                   playState.BattleController.GetType() == BattleType.BTTYPE_REALTIMEPVPQIECUO)
                {
                    if(PlayState.mainPlayer.Attribute.mIsUseEnergyDeadWJ == false)
                    {
                        return 0;
                    }
                }
            }

            float consume = Mathf.Min(
                Singleton<FightCfg>.GetSingleton().ChangePionerrConsume +
                mUseChangeWJCount / Singleton<FightCfg>.GetSingleton().ChangeConsumeGrow,
                Singleton<FightCfg>.GetSingleton().ChangeConsumeMax);
            if (up != null)
            {
                consume += up.Attribute.BuffsModifyChangeWJUpUseEnergyValue;
            }
            if (down != null)
            {
                consume += down.Attribute.BuffsModifyChangeWJDownUseEnergyValue;
            }

            return (int)Math.Ceiling((double)consume);
        }

        /// <summary>
        /// Int arithmetic throughout, so growth comes in whole steps: with base 2, growth 3 and 7
        /// blinks the cost is 2 + 7 / 3 = 4, then capped at mBlinkConsumeMax.
        /// </summary>
        public int BlinkEnergyConsume
        {
            get
            {
                return Mathf.Min(Singleton<FightCfg>.GetSingleton().mBlinkConsume +
                mUseBlinkCount / Singleton<FightCfg>.GetSingleton().mBlinkConsumeGrow,
                Singleton<FightCfg>.GetSingleton().mBlinkConsumeMax);
            }
        }

        //构造函数（通过服务器发来武将数据对战方玩家对象）
        public MatchPlayer(MsgWuJiangDetailInfo targetWuJiangDetailInfo, CCMsgFighterStateInfo targetWuJiangStateInfo = null)
        {
            WuJiangData.Clear();
            mEnBattle.Clear();
            TargetGuid = (int)targetWuJiangDetailInfo.guid;

            //<<<  添加竞技场所需的队伍ID
            mEnBattle.mTeamID = (int)(targetWuJiangDetailInfo.team_id);

            mAttribute.mName = targetWuJiangDetailInfo.ownername;
            mAttribute.mLevel = (int)targetWuJiangDetailInfo.level;
            mAttribute.mWuJiangStateInfo = targetWuJiangStateInfo;

            mEnBattle.mType = eFormationType.FORMATION_TYPE_NORMAL;

            // Each server hero is stored and placed at its job with its fighter guid, so
            // WuJiangData and mEnBattle hold the same heroes.
            for (int i = 0; i < targetWuJiangDetailInfo.wj.Count;i++)
            {
                CCMsgWuJiangAllInfoAndJob wuJiangInfo = targetWuJiangDetailInfo.wj[i];
                WuJiangInfo wj = new WuJiangInfo(wuJiangInfo);

                WuJiangData.Add(wj);
                mEnBattle.Refresh(wuJiangInfo.job, wj.Index, wuJiangInfo.fighter_guid);
            }

            // One KengWei per slot entry, keyed by its job; two entries with the same job make
            // Dictionary.Add throw ArgumentException.
            for (int i = 0; i < targetWuJiangDetailInfo.kw.Count;i++)
            {
                MsgKengWeiInfo kengInfo = targetWuJiangDetailInfo.kw[i];
                KengWei keng = new KengWei(this);
                keng.mKengWeiInfo = new KengWeiInfo(kengInfo);
                KengWeiData.Add(keng.mKengWeiInfo.mJob, keng);
                keng.IniAttribute();
            }
            // Robot flag and stat ratio come from the server; CreateWuJiangByIndex applies the
            // ratio when spawning.
            mIsRobotPlayer = targetWuJiangDetailInfo.is_vplayer;
            mRobotAttriRatio = targetWuJiangDetailInfo.rate;

            // Attribute returns mAttribute, so these writes land on the same object filled above.
            Attribute.mServerId = targetWuJiangDetailInfo.server_id.ToString();
            Attribute.mUnionName = targetWuJiangDetailInfo.union_name;
            Attribute.mArenaStage = (int)targetWuJiangDetailInfo.arena_team;
            Attribute.JJSocr = (int)targetWuJiangDetailInfo.arena_score;

            mFightPower = targetWuJiangDetailInfo.fight_power;
        }

        //通知（根据客户端生成的武将数据对战方玩家对象）
        public MatchPlayer()
        {
            // Builds a local opponent: five heroes created from the values 1 to 5 at 6 stars, one
            // per job 1 to 5, each with a KengWei built with a second argument of 10; the name
            // comes from the string table.
            WuJiangData.Clear();
            mEnBattle.Clear();
            TargetGuid = 1;
            mEnBattle.mTeamID = 1;
            mAttribute.mName = StrTable.getStr(100029,"Code.txt");  //士兵名称
            mAttribute.mLevel = 10;
            mEnBattle.mType = eFormationType.FORMATION_TYPE_NORMAL;
            for (int i1 = 0; i1 < 5; ++i1)
            {
                WuJiangInfo WuJiang = new WuJiangInfo((uint)(i1 + 1));
                WuJiang.Stars = 6;
                WuJiangData.Add(WuJiang);
                mEnBattle.Refresh((eFormationJob)(i1+1), WuJiang.Index , WuJiang.mFighterGuid);

            }

            for (int i2 = 0; i2 < 5; ++i2)
            {
                KengWei keng = new KengWei(this);

                keng.mKengWeiInfo = new KengWeiInfo((eFormationJob)(i2 + 1), 10);
                keng.IniAttribute();
                KengWeiData.Add(keng.mKengWeiInfo.mJob, keng);

            }
            // Marked as a robot but with ratio 1, so CreateWuJiangByIndex leaves its stats
            // unscaled.
            mIsRobotPlayer = true;
            mRobotAttriRatio = 1.0f;
        }

        /// <summary>
        /// Looks the hero up by Index and spawns it through UnitManager under a new unit id, owned
        /// by TargetGuid and TargetServerID, at the given job. Returns null when the hero is not in
        /// WuJiangData or the created unit is not a WuJiang.
        /// </summary>
        public WuJiang CreateWuJiangByIndex(int index, Vector3 pos, Quaternion rotation, eFormationJob kengwei = eFormationJob.EFJ_NONE)
        {
            WuJiangInfo wj = GetWuJiangDataByIndex(index);
            if (wj == null)
            {
                return null;
            }

            WuJiang wuJiang = Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(), UnitType.UT_WuJiang,
                (uint)wj.Index, pos, rotation, TargetGuid, kengwei,
                false, 1, true, TargetServerID) as WuJiang;

            //机器人按比例调整属性
            if (wuJiang != null && mIsRobotPlayer && mRobotAttriRatio != 1.0f)
            {
                // Robot stats are scaled by the ratio, and current and max HP are reset to the
                // scaled HP truncated to int; e.g. ratio 0.8 on 1000 HP gives 800 for both.
                wuJiang.Attribute.mFightAttr.AttackPower *= mRobotAttriRatio;
                wuJiang.Attribute.mFightAttr.mMagicPower *= mRobotAttriRatio;
                wuJiang.Attribute.mFightAttr.mDefense *= mRobotAttriRatio;
                wuJiang.Attribute.mFightAttr.mMagicDefense *= mRobotAttriRatio;
                wuJiang.Attribute.mFightAttr.mHP *= mRobotAttriRatio;
                wuJiang.Attribute.mCurHp = (int)wuJiang.Attribute.mFightAttr.mHP;
                wuJiang.Attribute.mMaxHp = (int)wuJiang.Attribute.mFightAttr.mHP;
            }

            return wuJiang;
        }

        /// <summary>
        /// Linear search of WuJiangData by Index; the first match wins, null if none.
        /// </summary>
        public WuJiangInfo GetWuJiangDataByIndex(int index)
        {
            for (int i = 0; i < WuJiangData.Count; i++)
            {
                if (index == WuJiangData[i].Index)
                {
                    return WuJiangData[i];
                }
            }


            return null;
        }
        /// <summary>
        /// Also matches on Index, so for the same number it returns the same hero as
        /// GetWuJiangDataByIndex.
        /// </summary>
        public WuJiangInfo GetWuJiangDataByID(int id)
        {
            for (int i = 0; i < WuJiangData.Count; i++)
            {
                if (id == WuJiangData[i].Index)
                {
                    return WuJiangData[i];
                }
            }
            return null;
        }

        /// <summary>
        /// Null when no slot exists for that job.
        /// </summary>
        public KengWeiInfo GetKengWeiInfoByJob(eFormationJob job)
        {
            KengWei keng = null;
            KengWeiData.TryGetValue(job, out keng);
            if (keng == null)
            {
                return null;
            }

            return keng.mKengWeiInfo;
        }

        public MatchPlayerAttribute Attribute
        {
            get
            {
                return mAttribute;
            }
        }

        //修改玩家能量
        public void ModifyEnergy(float energy, bool beyondMaxEnergy = false)
        {
            // Losses, and gains allowed past the limit, are added as they come.
            if (energy < 0 || beyondMaxEnergy)
            {
                Attribute.mCurEnergy += energy;
            }
            else
            {
                // Normal gains are capped at mMaxEnergy and dropped when energy is already at or
                // above it; e.g. 8 of 10 plus 5 gives 10, while 12 of 10 plus 3 stays 12.
                float finalEnergy = Attribute.mCurEnergy + energy;
                if (Attribute.mCurEnergy < Attribute.mMaxEnergy)
                {
                    if (finalEnergy > Attribute.mMaxEnergy)
                    {
                        Attribute.mCurEnergy = Attribute.mMaxEnergy;
                    }
                    else
                    {
                        Attribute.mCurEnergy = finalEnergy;
                    }
                }

            }

            // Energy never ends below 0: 5 minus 20 gives 0.
            if (Attribute.mCurEnergy < 0)
            {
                Attribute.mCurEnergy = 0;
            }
        }

        //修改玩家能量上限
        public void ModifyEnergyMax(float addMaxValue)
        {
            // A negative value lowers the limit, and current energy is cut down to fit the new
            // limit.
            Attribute.mMaxEnergy += addMaxValue;
            if (Attribute.mCurEnergy > Attribute.mMaxEnergy)
            {
                Attribute.mCurEnergy = Attribute.mMaxEnergy; 
            }
        }

        //设置玩家属性值
        public void SetEnergy(float energy, float energyLimit = 0)
        {
            // Assigns directly without clamping; a limit of 0 or below keeps the current maximum.
            Attribute.mCurEnergy = energy;
            if (energyLimit > 0)
            {
                Attribute.mMaxEnergy = energyLimit;
            }
        }

        //清除战场数据
        public void ClearBattleData()
        {
            // Resets the counters behind the hero-change and blink costs, so the next battle
            // starts at base cost.
            mUseChangeWJCount = 0;
            mUseBlinkCount = 0;
        }
    }
}
