/*
 * Defines a tree of red-dot indicators and the concrete indicators for the hall, hero hall, arena,
 * shop and other screens. Each indicator keeps its own logical flag and a list of event names, and
 * its ChangeState recomputes that flag from player and config data; most implementations ignore
 * the event name they are given. Assigning State refreshes the bound GameObject and walks upward
 * through the parents. Each parent displays its own flag ORed with any child's. RedPointCommon
 * holds a formation-slot rule that is not used by the indicators here.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// A node may have several parents and several children, linked through AddParent. Display
    /// state is read downward from children, and refreshes are pushed upward from the node whose
    /// flag changed.
    /// </summary>
    public abstract class BaseRedPoint
    {
        /// <summary>
        /// Events after which this point's flag is meant to be recomputed; each subclass
        /// constructor fills it, and some leave it empty.
        /// </summary>
        public List<EEventName> mCareEvent = new List<EEventName>();
        protected List<BaseRedPoint> mParents = new List<BaseRedPoint>();
        protected List<BaseRedPoint> mChilds = new List<BaseRedPoint>();
        protected GameObject mPointObj = null;

        protected bool mLogicState = false;
        /// <summary>
        /// The getter ORs the node's own flag with every descendant's, recursively. The setter
        /// stores only the own flag and then refreshes this node and all its ancestors, so each
        /// assignment triggers a full upward refresh.
        /// </summary>
        public bool State { get { return mLogicState || ChildState(); } set { mLogicState = value; MatchTree(); } }

        public abstract void ChangeState(EEventName name);

        //只需要父结点来检查孩子结点
        bool ChildState()
        {
            // Stops at the first child whose State is true; reading that State itself recurses
            // into the child's children.
            for (int i = 0; i < mChilds.Count; ++i)
            {
                if (mChilds[i].State)
                {
                    return true;
                }
            }
            return false;
        }
        //只需要孩子结点来更新父结点
        void MatchTree()
        {
            // The object shows the combined state, so a node whose own flag is false stays lit
            // while any child is lit.
            if (null != mPointObj)
            {
                mPointObj.SetActive(this.State);
            }
            // Each ancestor's MatchTree is called in turn with no visited check, so the parent
            // links must not form a loop.
            for (int i = 0; i < mParents.Count; ++i)
            {
                mParents[i].MatchTree();
            }
        }
        /// <summary>
        /// Both link lists are searched before adding, so calling this twice with the same parent
        /// adds no duplicate edge. Linking refreshes no GameObject; the display updates on the next
        /// State assignment.
        /// </summary>
        public void AddParent(BaseRedPoint parentPoint)
        {//孩子认识父亲
            bool bHaveExsit = false;
            for (int i = 0; i < mParents.Count; ++i)
            {
                if (mParents[i] == parentPoint)
                {
                    bHaveExsit = true;
                    break;
                }
            }
            if (!bHaveExsit)
                mParents.Add(parentPoint);
            //父亲认识孩子
            bHaveExsit = false;
            for (int i = 0; i < parentPoint.mChilds.Count; ++i)
            {
                if (parentPoint.mChilds[i] == this)
                {
                    bHaveExsit = true;
                    break;
                }
            }
            if (!bHaveExsit)
                parentPoint.mChilds.Add(this);
        }

        public void RegisterGameObject(GameObject pointObj)
        {
            // Only the first object is kept; a second registration logs a warning and leaves the
            // earlier one bound. Binding shows the current combined state at once.
            if (null == mPointObj)
            {
                mPointObj = pointObj;
                mPointObj.SetActive(this.State);
            }
            else
            {
                Debug.LogWarning(string.Format("{0}红点类型，已经注册过了!!!", this.GetType()));
            }
        }

        public void UnRegisterGameObject()
        {
            // Clears the reference only. The object keeps whatever active state it last had, and a
            // new object can be registered afterwards.
            mPointObj = null;
        }
    }


#region 公共规则
    public class RedPointCommon
    {
        /// <summary>
        /// Returns true when fewer heroes are placed than owned, the job slot at index is open, and
        /// that slot is empty; slot 0 of mEmWuJiang is not counted. Example: with 6 heroes owned
        /// and slots 1, 2, 4 and 5 filled, 4 &lt; 6, so index 3 returns true if its job slot is
        /// open.
        /// </summary>
        public static bool GetBuZhenTiShi(eFormationType embattleType, int index)
        {
            EmBattleInfo embattleInfo = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)embattleType];
            int curHeroCount = 0;
            for (int i = 1; i < embattleInfo.mEmWuJiang.Length; i++)
            {
                if (embattleInfo.mEmWuJiang[i] != 0)
                    curHeroCount++;
            }
            if (curHeroCount < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count //布阵上的数量 比拥有的数量少
                && PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)index) != null                   //职业对应坑位是开的
                && embattleInfo.mEmWuJiang[index] == 0)  //并且对应的位置上没有武将 会有红点
                return true;
            return false;
        }
        public static bool GetBuZhenTiShi(eFormationType embattleType)
        {
            // Checks slots 1 to 5 and returns at the first slot that qualifies.
            for (int i = 1; i < 6; ++i)
            {
                if (GetBuZhenTiShi(embattleType, i))
                    return true;
            }
            return false;
        }
    }
#endregion
#region 大厅
    //大厅下新增剧情
    public class DaTingJuQingRedPoint : BaseRedPoint
    {
        public DaTingJuQingRedPoint()
        {
            mCareEvent.Add(EEventName.EN_GUANKA_CHANGE);
            mCareEvent.Add(EEventName.EN_OnPrizeFBCapterStarBaoXiang_Ret);
            mCareEvent.Add(EEventName.EN_OnPrizeFBCapterPassBaoXiang_Ret);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_LEVELUP);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_VP_UPDATE);

            mCareEvent.Add(EEventName.EN_NEWCHAPTER_RECORD_UPDATE);
        }

        public override void ChangeState(EEventName name)
        {
            // Whatever the event, the flag is recomputed from the chapter star box, the pass box
            // and the new-chapter check.
            State = (PlayState.mainPlayer.CanGetChapterStarBaoXiang() || PlayState.mainPlayer.CanGetChapterPassBaoXiang() || ChapterGuanKaControl.HasNewChapter());
        }
    }
    //章节星星宝箱
    public class ZhangJieStarBaoXiangRedPoint : BaseRedPoint
    {
        public ZhangJieStarBaoXiangRedPoint()
        {
            mCareEvent.Add(EEventName.EN_GUANKA_CHANGE);
            mCareEvent.Add(EEventName.EN_OnPrizeFBCapterStarBaoXiang_Ret);
        }
        public static bool GetChapterBaoXiangState(EFBRegionLevel nandu, int zhangJieID)
        {
            // Each chapter has box indices 1 to 3; the method returns true as soon as one is in
            // the can_get state.
            for (int i = 1; i <= 3; ++i)
            {
                if (MainPlayer.ChapterBaoXiangState.can_get == PlayState.mainPlayer.GetChapterStarBaoXiangState(zhangJieID, nandu, i))
                    return true;
            }
            return false;
        }
        public override void ChangeState(EEventName name)
        {
            bool bState = false;
            // Normal chapters are scanned from the highest opened number down to 1. Difficult
            // chapters are scanned only if no normal chapter has a box ready. An open count of 0
            // skips a loop entirely.
            for (int i = ChapterGuanKaCommonInfo.PuTongChapterOpenCount(); i >= 1; --i)
            {
                if (ZhangJieStarBaoXiangRedPoint.GetChapterBaoXiangState(EFBRegionLevel.EFBRL_NORMAL, i))
                {
                    bState = true;
                    break;
                }
            }
            if (!bState)
            {
                for (int i = ChapterGuanKaCommonInfo.JinYinChapterOpenCount(); i >= 1; --i)
                {
                    if (ZhangJieStarBaoXiangRedPoint.GetChapterBaoXiangState(EFBRegionLevel.EFBRL_DIFFICET, i))
                    {
                        bState = true;
                        break;
                    }
                }
            }
            State = bState;
        }
    }  
#endregion
#region 英雄殿
    //英雄殿入口原点
    public class DaTingYingXiongDianPoint : BaseRedPoint
    {
        public DaTingYingXiongDianPoint()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
        }

        public override void ChangeState(EEventName name)
        {
            // Lit when any hero can go up a star or the blue free draw is affordable; the red draw
            // does not count toward this point.
            this.State = (HasCanUpgradeStarNew() || DaTingYingXiongDianPoint.HasCallBDHeroCard());
        }

        public static bool HasCanCallRDHeroCard()
        {
            CardPoolProperty callcardPoolCfg = Singleton<CardPoolCfgMgr>.GetSingleton().GetcardProty();
            if (PlayState.mainPlayer == null)
            {
                return false;
            }
            // Opening condition 11 gates every draw check in this file; a missing condition counts
            // as not reached.
            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(11);
            if (condition == null || !CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount))
            {
                return false;
            }
            // Any positive count of the red free-draw goods item lights the point.
            if (CommonUtils.GetGoodsCount(callcardPoolCfg.RedCallCardForFreeGoodsID) > 0)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool HasCallBDHeroCard()
        {
            bool canCall = false;
            if (PlayState.mainPlayer != null)
            {
                OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(11);
                if (condition == null || !CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount))
                {
                    return false;
                }
                CardPoolProperty callcardPoolCfg = Singleton<CardPoolCfgMgr>.GetSingleton().GetcardProty();
                // The blue draw needs at least CheckCardByBuleForArch of the goods item; for
                // example, a cost of 10 with 9 held gives false.
                if (CommonUtils.GetGoodsCount(callcardPoolCfg.BuleCallCardForFreeGoodsID) >= callcardPoolCfg.CheckCardByBuleForArch)
                {
                    canCall = true;
                }
                else
                {
                    canCall = false;
                }
            }
            else
            {
                canCall = false;
            }
            return canCall;
        }

        /// <summary>
        /// Checks each owned hero in list order and stops at the first one that meets all four
        /// rules. A star-up config must exist for its quality and star count. It must hold at least
        /// hCardConsume cards. It must be below the maximum stars for its quality. The player's
        /// gold must be at least hGoldConsume.
        /// </summary>
        public static bool HasCanUpgradeStarNew()
        {
            if ( PlayState.mainPlayer == null)
            {
                return false;
            }
            // 是否有可以升星 判断
            bool hasCanUpgradeStar = false;
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; i++)
            {
                HeroStarUpCfg starCfg = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarUpCfg((int)PlayState.mainPlayer.mCompleteMember.WuJiangData[i].WuJiangCfg.mPinZhi, PlayState.mainPlayer.mCompleteMember.WuJiangData[i].Stars);
                int mMaxStarNum = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)PlayState.mainPlayer.mCompleteMember.WuJiangData[i].WuJiangCfg.mPinZhi);
                if (starCfg != null && starCfg.hCardConsume <= PlayState.mainPlayer.mCompleteMember.WuJiangData[i].WuJiangCardNum && PlayState.mainPlayer.mCompleteMember.WuJiangData[i].Stars < mMaxStarNum
                    && PlayState.mainPlayer.Attribute.mCurJinBi >= starCfg.hGoldConsume)
                {

                    hasCanUpgradeStar = true;
                    break;
                }
            }
            return hasCanUpgradeStar;
        }
    }

    //英雄殿蓝抽红点
    public class TipsForBDcard : BaseRedPoint
    {
        public TipsForBDcard()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
        }
        public override void ChangeState(EEventName name)
        {
            State = DaTingYingXiongDianPoint.HasCallBDHeroCard();
        }
    }
    //英雄殿蓝抽10连红点
    public class TipsForTenBDcard : BaseRedPoint
    {
        public TipsForTenBDcard()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
        }
        public override void ChangeState(EEventName name)
        {
            State = HasCallTenBDHeroCard();
        }
        public static bool HasCallTenBDHeroCard()
        {
            bool canCall = false;
            if (PlayState.mainPlayer != null)
            {
                OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(11);
                if (condition == null || !CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount))
                {
                    return false;
                }
                CardPoolProperty callcardPoolCfg = Singleton<CardPoolCfgMgr>.GetSingleton().GetcardProty();
                // The ten-pull threshold is the single-draw cost times BuleCheckTimes; for
                // example, 10 per draw over 10 draws needs 100 items.
                if (CommonUtils.GetGoodsCount(callcardPoolCfg.BuleCallCardForFreeGoodsID) >= callcardPoolCfg.CheckCardByBuleForArch * callcardPoolCfg.BuleCheckTimes)
                {
                    canCall = true;
                }
                else
                {
                    canCall = false;
                }
            }
            else
            {
                canCall = false;
            }
            return canCall;
        }
    }
    //英雄殿红抽红点
    public class TipsForRDcard : BaseRedPoint
    {
        public TipsForRDcard()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
        }
        public override void ChangeState(EEventName name)
        {
            State = DaTingYingXiongDianPoint.HasCanCallRDHeroCard();
        }
    }
    //英雄殿红抽10连红点
    public class TipsForTenRDcard : BaseRedPoint
    {
        public TipsForTenRDcard()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
        }
        public override void ChangeState(EEventName name)
        {
            // This resolves to the class's own static method, not the one on
            // DaTingYingXiongDianPoint, so the RedCheckTimes threshold applies.
            State = HasCanCallRDHeroCard();
        }
        public static bool HasCanCallRDHeroCard()
        {
            CardPoolProperty callcardPoolCfg = Singleton<CardPoolCfgMgr>.GetSingleton().GetcardProty();
            if (PlayState.mainPlayer == null)
            {
                return false;
            }
            OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(11);
            if (condition == null || !CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount))
            {
                return false;
            }
            // The single red draw needs any positive count, but this check needs at least
            // RedCheckTimes items.
            if (CommonUtils.GetGoodsCount(callcardPoolCfg.RedCallCardForFreeGoodsID) >= callcardPoolCfg.RedCheckTimes)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
    }
    //升星红点
    public class TipsForWJstarUp : BaseRedPoint
    {
        public TipsForWJstarUp()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mCareEvent.Add(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
        }
        public override void ChangeState(EEventName name)
        {
            State = DaTingYingXiongDianPoint.HasCanUpgradeStarNew();
        }
    }
#endregion
#region PVP
    //PVP主界面英雄升星或者战阵布置红点
    public class TipsForPVPUIStarorBR : BaseRedPoint
    {
        public TipsForPVPUIStarorBR()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mCareEvent.Add(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.GETNEWHERO);
            mCareEvent.Add(EEventName.EN_PLAYERCARDBAOXIANGUPDATE);
        }
        public override void ChangeState(EEventName name)
        {
            // Lit by a possible star-up or a new hero from GetNewHeroUI; TipsForDaTingUIStar uses
            // the same rule.
            State = DaTingYingXiongDianPoint.HasCanUpgradeStarNew() || GetNewHeroUI.IsHaveNewHero();
        }
    }
#endregion
#region 大厅
    public class TipsForDaTingUIStar : BaseRedPoint
    {
        public TipsForDaTingUIStar()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mCareEvent.Add(EEventName.EN_WUJIANG_ATTRIBUTEUPDATE_CARDNUM);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_JINBI_UPDATE);
            mCareEvent.Add(EEventName.GETNEWHERO);
            mCareEvent.Add(EEventName.EN_PLAYERCARDBAOXIANGUPDATE);
        }
        public override void ChangeState(EEventName name)
        {
            State = DaTingYingXiongDianPoint.HasCanUpgradeStarNew() || GetNewHeroUI.IsHaveNewHero();
        }
    }
    //大厅主界面布阵，抽卡红点
    public class TipsForDaTingUIBR : BaseRedPoint
    {
        public TipsForDaTingUIBR()
        {
            mCareEvent.Add(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_SET_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_REMOVE_GOODS);
            mCareEvent.Add(EEventName.EN_MAINPLAYER_ADD_GOODS);
            mCareEvent.Add(EEventName.EN_PLAYERCARDBAOXIANGUPDATE);
        }
        public override void ChangeState(EEventName name)
        {
            // Either free draw being available lights this point.
            State = (DaTingYingXiongDianPoint.HasCallBDHeroCard() || DaTingYingXiongDianPoint.HasCanCallRDHeroCard());
        }
    }
    //竞技场-红点
    public class TipsForPVPEnter : BaseRedPoint
    {
        public TipsForPVPEnter()
        {
            mCareEvent.Add(EEventName.EN_Battle_ActProto);
        }
        public override void ChangeState(EEventName name)
        {
            // Always off; its event only leads to a recompute that yields false.
            State = false;
        }
    }
    //竞技场-段位奖励
    public class TipsForPVPStagePrize : BaseRedPoint
    {
        public TipsForPVPStagePrize()
        {
            mCareEvent.Add(EEventName.EN_Battle_ActProto);
        }
        public override void ChangeState(EEventName name)
        {
            // The flag is reset to false first and then set true for each match. Each assignment
            // runs MatchTree, so one call may refresh the tree several times. A value of 2 in the
            // stage prize map, or as the season prize state, lights the point.
            State = false;
            foreach(KeyValuePair<int,int> one in PlayState.mainPlayer.mCompleteMember.mArenaInfo.mStagePrizeGetInfo)
            {
                if (one.Value == 2)
                {
                    State = true;
                }
            }
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mSeasonPrizeState == 2)
            {
                State = true;
            }
        }
    }
    //竞技场-教学
    public class TipsForPVPJiaoXue : BaseRedPoint
    {
        public TipsForPVPJiaoXue()
        {
            mCareEvent.Add(EEventName.EN_Battle_ActProto);
        }
        public override void ChangeState(EEventName name)
        {
            State = false;
            for (int i = 0; i < Singleton<ArenaGuidePropertyMgr>.GetSingleton().mListArenaGuide.Count; i++)
            {
                ArenaGuideProperty mOne = Singleton<ArenaGuidePropertyMgr>.GetSingleton().mListArenaGuide[i];
                // An entry matches when all of these hold: the current arena stage is at least the
                // entry's stage minus 1; its guankaId is the next teaching level after those
                // passed (2 passed means guankaId 3); the player's level reaches openLevel; and
                // openFB has been passed. The loop keeps going after a match, but the flag stays
                // true.
                if (mOne.stage-1 <= PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage
                    && mOne.guankaId == (PlayState.mainPlayer.mCompleteMember.mArenaInfo.JiaoXuePass + 1)
                    && mOne.openLevel <= PlayState.mainPlayer.Attribute.mLevel
                    && ChapterGuanKaCommonInfo.GuanKaHasPassed(mOne.openFB))
                    State = true;

            }
        }
    }
#endregion
#region 菩提院
    public class TipsForPyxEnter : BaseRedPoint
    {
        /// <summary>
        /// No events are registered, so the flag changes only when ChangeState is called.
        /// </summary>
        public TipsForPyxEnter()
        {
        }
        public override void ChangeState(EEventName name)
        {

            // Any one of the three module checks lights the point.
            State = (PyxInfo.IsNeedShowRedPoint() || FuWenUI.IsShowRedPointByFuwen() || UnionHuZhu.IsShowRedPointFWHZ());
        }
    }
#endregion

#region 新大厅主城

    //主城商店
    public class TipsNewShop : BaseRedPoint
    {
        /// <summary>
        /// The field is static, so every instance shares it; each new TipsNewShop resets it to
        /// true, which re-enables the one-time time check.
        /// </summary>
        public static bool isFirstCheck = true;

        public TipsNewShop()
        {
            isFirstCheck = true;
            mCareEvent.Add(EEventName.EN_UI_NEWDATING_OPEN);   //大厅打开
            mCareEvent.Add(EEventName.EN_SHOP_REFRESH_REDPOINT);    //商店刷新
        }
        public override void ChangeState(EEventName name)
        {
            bool bflag = false;
           OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(15);
          
           // If opening condition 15 is not reached, the point is turned off and the shop's own
           // red-point flag is not read.
           if (!CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount))
           {
               State = false;
               return;
           }

           // TryGetValue leaves bflag false when the shop's map has no EST_PLAYER entry.
           NewUIModulesManager.GetSingleton().GetUIModules<CommonShopUI>().mPersistenLogicMember.mRedPointOfShop.TryGetValue(EShopType.EST_PLAYER, out bflag);
            State = (CheckNowTimeToShopOldTime() || bflag);
        }

        /// <summary>
        // 用于判断当前时间是否小于等于商店刷新时间
         /// 如果是的话，则有红点，有红点的情况，点开商店，则需要隐藏该红点
         /// </summary>
         public static bool CheckNowTimeToShopOldTime()
         {
             // Returns true at most once per reset. The flag is cleared before the comparison, so
             // every later call returns false until a new TipsNewShop is built.
             if (!isFirstCheck)
             {
                 return false;
             }
             var condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(15);
             if (CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount))
             {
                 isFirstCheck = false;
                 string mshopTime = Singleton<UserCfgManager>.GetSingleton().ShopRefreshTime;
                 ShopPropertyCfg mShopPropertyCfg = Singleton<ShopPropertyCfgMgr>.GetSingleton().GetPropertyCfg(NetProto.EShopType.EST_PLAYER);
                 System.DateTime mNow;
                 mNow = System.DateTime.MinValue;
                 System.DateTime mTimeShop;
                 mTimeShop = System.DateTime.MinValue;
                 // Builds today's timestamp at the next refresh hour from the shop config, with
                 // minutes and seconds set to 0; for example, an hour of 9 gives today at
                 // 09:00:00.
                 mNow = System.Convert.ToDateTime(string.Format("{0}-{1}-{2}T{3:D2}:{4:D2}:{5:D2}", CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, mShopPropertyCfg.GetNextGoodsRefreshTime(), 0, 0));
                 string[] mSplite = null;
                 // The stored time is split on underscores and read as year, month, day, hour,
                 // minute and second, so it needs at least six fields. If it is empty or has no
                 // underscore, mTimeShop stays DateTime.MinValue and the comparison below returns
                 // true.
                 if (mshopTime != "" && mshopTime.Contains("_"))
                 {
                     mSplite = mshopTime.Split('_');
                 }
                 if (mSplite != null)
                 {
                     mTimeShop = System.Convert.ToDateTime(string.Format("{0}-{1}-{2}T{3:D2}:{4:D2}:{5:D2}", mSplite[0], mSplite[1], mSplite[2], mSplite[3], mSplite[4], mSplite[5]));
                 }
                 // True when the upcoming refresh moment is later than the stored one.
                 if (mNow > mTimeShop)
                 {
                     return true;
                 }
                 else
                 {
                     return false;
                 }
             }
             return false;
         }
         
        
    }

    //主城-公会聊天
    public class TipsUnionChat : BaseRedPoint
    {
        public TipsUnionChat()
        {
          
        }

        public override void ChangeState(EEventName name)
        {
            // Always off; no events are registered.
            State = false;
        }
    }

    public class TipsGetTiFuDian : BaseRedPoint
    {
        public TipsGetTiFuDian()
        {

        }

        public override void ChangeState(EEventName name)
        {
            // Lit while mXingLingCount is above 0. No events are registered, so the flag updates
            // only when ChangeState is called.
            State = PlayState.mainPlayer.Attribute.mXingLingCount > 0 ? true : false;
        }

    }

#endregion

}
