/*
 * Loads per-level VIP settings and works out the main player's VIP level from the diamonds they
 * have bought. VipCfg turns one whitespace-split line of GameData/VipCfg.txt into fields.
 * VipManager, a singleton, first loads the payment and privilege-card tables, then fills
 * mVipCfgList keyed by level. The level is cached in mVipLevel and recalculated on first read and
 * on each EN_MAINPLAYER_BUYZUANSHI_UPDATE once Init has registered for it; a change posts
 * EN_VIPLEVELCHANGE. Most getters read the row for the player's attribute mVIPLevel rather than
 * the cached value, and log an error and return 0 when that row is missing.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using System.IO;

namespace PridaTec
{
    /// <summary>
    /// One row of the VIP table; every field is set once in the constructor, and the table's column
    /// order must match the field order below.
    /// </summary>
    public class VipCfg
    {
        public int mLevel; //时默认值为-1；其余都和VIPLevel相同；
        public int mZuanShiNeedsCount; //升为此级所需钻石数量；
        public int mBuyVpMaxTimesEveryday; //每日最多购买体力的次数；
        public int mBuyJinBiMaxTimesEveryday; //每日最多购买金币的次数；
        public int mBuyJinBiBaseValue; //购买一次金币的钻石基础值；
        public int mJYFBResetMaxCount; //精英副本重置上限；
        public int SuddenStrike; //偷袭
        public int mUnionDonationMaxCount; //公会捐献上限；
        public int mFWPowHarvestTimesEveryDay; //符文水晶采集次数；
        public int mNelyJFAdditionReaction; //奈亚晶矿挑战积分加成百分比；
        public int mNelyShopStockAdditionReaction; //奈亚商店贩卖加成百分比；
        public int mRemedySignForFreeTimes;//补签免费次数
        public int mUnionMissionOriginalStar; //占领城池初始星级
        public int mLimitExpression; //聊天文字表情限制
        public int mSpecialChatColor; //聊天颜色表情限制
        public bool mIsOpenTianFuXiLianTenTimes;//是否开启天赋修炼10次
        public int mVipGiftCostPrice;//礼包原价
        public int mVipGiftNowPrice;//礼包现价
        public int mVipGiftGoodsLibraryID;//礼包物品ID
        public int mQiYuanRDForSCardTimes;//祈愿每天单次抽紫卡的次数
        public int mRongYaoShiLianSaoDang;//荣耀试炼扫荡提升次数
        public int mNELYMenPiaoGouMai;//奈亚副本门票购买次数
        public int mArenaShopPurpleCardBuyLimit;//小幻卡兑换次数限制

        /// <summary>
        /// items is the split line including the leading "#" token, so reading starts at index 1; a
        /// row with fewer than 24 tokens throws while reading.
        /// </summary>
        public VipCfg(string[] items)
        {
            int i = 1;
            mLevel = Convert.ToInt32(items[i++]);
            mZuanShiNeedsCount = Convert.ToInt32(items[i++]);
            mBuyVpMaxTimesEveryday = Convert.ToInt32(items[i++]);
            mBuyJinBiMaxTimesEveryday = Convert.ToInt32(items[i++]);
            mBuyJinBiBaseValue = Convert.ToInt32(items[i++]);
            mJYFBResetMaxCount = Convert.ToInt32(items[i++]);
            SuddenStrike = Convert.ToInt32(items[i++]);
            mUnionDonationMaxCount = Convert.ToInt32(items[i++]);
            mFWPowHarvestTimesEveryDay = Convert.ToInt32(items[i++]);
            mNelyJFAdditionReaction = Convert.ToInt32(items[i++]);
            mNelyShopStockAdditionReaction = Convert.ToInt32(items[i++]);
            mRemedySignForFreeTimes = Convert.ToInt32(items[i++]);
            mUnionMissionOriginalStar = Convert.ToInt32(items[i++]);
            mLimitExpression = Convert.ToInt32(items[i++]);
            mSpecialChatColor = Convert.ToInt32(items[i++]);
            // Any nonzero number enables it, and 0 disables it.
            mIsOpenTianFuXiLianTenTimes = Convert.ToBoolean(Convert.ToInt32(items[i++]));
            mVipGiftCostPrice = Convert.ToInt32(items[i++]);
            mVipGiftNowPrice = Convert.ToInt32(items[i++]);
            mVipGiftGoodsLibraryID = Convert.ToInt32(items[i++]);
            mQiYuanRDForSCardTimes = Convert.ToInt32(items[i++]);
            mRongYaoShiLianSaoDang = Convert.ToInt32(items[i++]);
            mNELYMenPiaoGouMai = Convert.ToInt32(items[i++]);
            mArenaShopPurpleCardBuyLimit = Convert.ToInt32(items[i++]);
        }
    }

    public class VipManager : Singleton<VipManager>
    {
        /// <summary>
        /// Keyed by each row's level, so a later row with the same level replaces an earlier one.
        /// The level calculations below expect keys from 0 to Count-1 with no gaps.
        /// </summary>
        public Dictionary<int, VipCfg> mVipCfgList = new Dictionary<int, VipCfg>();
        /// <summary>
        /// -1 means the level has not been calculated yet; GetVIPLevel runs ReCalVIPLevel while it
        /// stays -1.
        /// </summary>
        private int mVipLevel = -1;
        public VipManager()
        {
            // The payment and privilege-card tables are loaded here, so they are available as soon
            // as the singleton exists.
            UserPayCfg.Init();
            TeQuanCardCfg.Init();

            System.IO.Stream sm = ResourceControl.ResourceManager.Open("GameData/VipCfg.txt");
            System.IO.StreamReader sr = new System.IO.StreamReader(sm, System.Text.Encoding.UTF8);
            string t;
            while ((t = sr.ReadLine()) != null)
            {
                char[] delimiter = { ' ', '\t' };
                string[] substrings = t.Split(delimiter, StringSplitOptions.RemoveEmptyEntries);
                if (substrings.Length <= 0 || "#" != substrings[0])
                    continue;

                VipCfg newItem = new VipCfg(substrings);
                mVipCfgList[newItem.mLevel] = newItem;

            }
            sr.Close();
            sr.Dispose();
            sm.Close();
            sm.Dispose();

            // The receiver is only created here; it receives nothing until Init registers the
            // event.
            eventReceiver = new EventReceiver(OnEvent);
        }

        /// <summary>
        /// Returns null for a level that has no row.
        /// </summary>
        public VipCfg GetVIPCfg(int level)
        {
            VipCfg cfg = null;
            mVipCfgList.TryGetValue(level, out cfg);
            return cfg;
        }

        /// <summary>
        /// Unlike the getters below, this uses the calculated level from GetVIPLevel, and it
        /// returns 0 without logging when no row exists.
        /// </summary>
        public int GetPrupleQiYuanTimes
        {
            get
            {
                VipCfg cfg = null;
                mVipCfgList.TryGetValue(GetVIPLevel(), out cfg);
                if (null != cfg)
                {
                    return cfg.mQiYuanRDForSCardTimes;
                }
                return 0;
            }
        }

        EventReceiver eventReceiver = null;
        /// <summary>
        /// Must be called after construction for purchase updates to trigger recalculation; UnInit
        /// removes the registration.
        /// </summary>
        public void Init()
        {
            eventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
        }

        public void UnInit()
        {
            eventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
        }

        public void ChangeLevel(int newLevel)
        {
        }

        /// <summary>
        /// 每日最多购买体力的次数
        /// </summary>
        public int BuyVpMaxTimesEveryday
        {
            get
            {
                VipCfg cfg = null;
                bool found = mVipCfgList.TryGetValue(PlayState.mainPlayer.Attribute.mVIPLevel, out cfg);
                if (found)
                {
                    return cfg.mBuyVpMaxTimesEveryday;
                }
                Debug.LogError("VIP Can't find !");
                return 0;
            }
        }

        /// <summary>
        /// 最多一天重置副本进入次数
        /// </summary>
        public uint FBResetMaxCount
        {
            get
            {
                VipCfg cfg = null;
                mVipCfgList.TryGetValue(PlayState.mainPlayer.Attribute.mVIPLevel, out cfg);
                if (null != cfg)
                {
                    return (uint)cfg.mJYFBResetMaxCount;
                }
                Debug.LogError("VIP Can't find !");
                return 0;
            }
        }
        
        public uint JYFBResetMaxCount
        {
            get
            {
                VipCfg cfg = null;
                mVipCfgList.TryGetValue(PlayState.mainPlayer.Attribute.mVIPLevel, out cfg);
                if (null != cfg)
                {
                    return (uint)cfg.mJYFBResetMaxCount;
                }
                Debug.LogError("VIP Can't find !");
                return 0;
            }
        }

        //每日最多购买金币的次数；
        public int BuyJinBiMaxTimesEveryday
        {
            get
            {
                VipCfg cfg = null;
                mVipCfgList.TryGetValue(PlayState.mainPlayer.Attribute.mVIPLevel, out cfg);
                if (null != cfg)
                {
                    return cfg.mBuyJinBiMaxTimesEveryday;
                }
                Debug.LogError("VIP Can't find !");
                return 0;
            }
        }

        //购买一次金币的钻石基础值；
        public int BuyJinBiBaseValue
        {
            get
            {
                VipCfg cfg = null;
                mVipCfgList.TryGetValue(PlayState.mainPlayer.Attribute.mVIPLevel, out cfg);
                if (null != cfg)
                {
                    return cfg.mBuyJinBiBaseValue;
                }
                Debug.LogError("VIP Can't find !");
                return 0;
            }
        }

        public float GiftBuyCount
        {
            get
            {
                VipCfg cfg = null;
                mVipCfgList.TryGetValue(PlayState.mainPlayer.Attribute.mVIPLevel, out cfg);
                if (null != cfg)
                {
                    return 0;
                }
                Debug.LogError("VIP Can't find !");
                return 0;
            }
        }

        //符文水晶采集次数；
        public int FuWenShouHuoCount
        {
            get
            {
                VipCfg cfg = null;
                mVipCfgList.TryGetValue(PlayState.mainPlayer.Attribute.mVIPLevel, out cfg);
                if (null != cfg)
                {
                    return cfg.mFWPowHarvestTimesEveryDay;
                }
                Debug.LogError("VIP Can't find !");
                return 0;
            }
        }

        //商店刷新上限
        public int ShopMaxRefreshCount
        {
            get
            {
                VipCfg cfg = null;
                mVipCfgList.TryGetValue(PlayState.mainPlayer.Attribute.mVIPLevel, out cfg);
                if (null != cfg)
                {
                    return 2;
                }
                Debug.LogError("VIP Can't find !");
                return 0;
            }
        }

        //扫当等级增加
        public int ShiLianSaoDangAddLevel
        {
            get
            {
                VipCfg cfg = null;
                mVipCfgList.TryGetValue(PlayState.mainPlayer.Attribute.mVIPLevel, out cfg);
                if (null != cfg)
                {
                    return cfg.mRongYaoShiLianSaoDang;
                }
                Debug.LogError("VIP Can't find !");
                return 0;
            }
        }

        /// <summary>
        /// Returns 9999999 when the level has no row, for example one level above VIPMaxLevel.
        /// </summary>
        public int GetZuanShiNeedsCount(int level)
        {
            VipCfg cfg = null;
            if (mVipCfgList.TryGetValue(level, out cfg))
            {
                return cfg.mZuanShiNeedsCount;
            }
            return 9999999;
        }

        /// <summary>
        /// Counts rows and assumes levels start at 0 with no gaps, so ten rows give a maximum level
        /// of 9.
        /// </summary>
        public int VIPMaxLevel
        {
            get { return mVipCfgList.Count - 1; }
        }

        /// <summary>
        /// Calculates lazily on the first call; later calls return the cached value until a
        /// purchase event recalculates it.
        /// </summary>
        public int GetVIPLevel()
        {
            if (mVipLevel == -1)
                ReCalVIPLevel();
            return mVipLevel;
        }

        /// <summary>
        /// Scans from the highest level down and takes the first level whose threshold is at most
        /// mCurBuyZuanShi; thresholds 0, 100 and 500 with 300 bought give level 1. If no threshold
        /// is met, mVipLevel keeps its old value. mVipCfgList[i] throws if any level from 0 to
        /// Count-1 has no row.
        /// </summary>
        public void ReCalVIPLevel()
        {
            int maxLevelCnt = mVipCfgList.Count;
            int oldLevel = mVipLevel;
            for (int i = maxLevelCnt - 1; i >= 0; i--)
            {
                if (mVipCfgList[i].mZuanShiNeedsCount <= PlayState.mainPlayer.Attribute.mCurBuyZuanShi)
                {
                    mVipLevel = i;
                    break;
                }
            }
            // Any change, including the first calculation from -1, posts EN_VIPLEVELCHANGE and
            // reports the new level to GameStatistics.
            if (mVipLevel != oldLevel)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_VIPLEVELCHANGE);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                GameStatistics.VipLevelUp(mVipLevel); //埋点统计
            }
        }

        /// <summary>
        /// Recalculates only for the diamond-purchase update; every event returns true.
        /// </summary>
        public bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE)
            {
                ReCalVIPLevel();
                return true;
            }
            return true;
        }

        /// <summary>
        /// Plain data holder whose mGoodsName starts as an empty string rather than null.
        /// </summary>
        public class RewardGoods
        {
            public int mGoodsStar;
            public uint mGoodsCount;
            public String mGoodsName = "";
        }
    }
}
