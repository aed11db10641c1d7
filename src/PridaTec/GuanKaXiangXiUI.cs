/*
 * Drives a detail panel for one stage and difficulty pair: Open builds the 2D UI and binds its
 * buttons, In opens or slides the panel, and Refresh fills the name, stars, monster and drop rows,
 * energy cost, play counters and formation slots. Per-opening data lives in
 * NonPersistenLogicMember, which Open creates and Close destroys, while the event receiver lives
 * from Init to UnInit, so Init must run before Open. While the panel is open, play-time updates,
 * the BuZhen panel closing and sweep results re-run the matching refresh. Static helpers look up
 * the player's stage records by stage id times ten plus difficulty. They check level, stars,
 * remaining plays and energy before RequstSaoDang or FightOnClick sends a network request.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    public class GuanKaXiangXiUI : BaseUI
    {
        #region LogicData
        /// <summary>
        /// Null while closed: Open creates it and Close destroys and nulls it, so every method that
        /// reads it first checks that mState is open.
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember = null;
        /// <summary>
        /// Created in Init; the class has no members, so it carries no data between openings.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember = null;

        /// <summary>
        /// Owns the item infos taken from config for the monster and drop rows and the AnyItemUI
        /// wrappers that display them; Destory hands the infos back to AnyItemInfoManager and
        /// destroys the wrappers.
        /// </summary>
        public class NonPersistenLogicMember
        {
            /// <summary>
            /// Replaced on each Refresh by RegionPropertyCfgMgr.GetRegionMonster, after the
            /// previous entries are returned to the manager.
            /// </summary>
            public List<AnyItemInfo> mGuaiWuItemInfo = null;
            public List<AnyItemInfo> mDropItemInfo = null;

            /// <summary>
            /// Entry 0 wraps the template item found in Open; Refresh clones that template for
            /// further slots and keeps the clones for later refreshes.
            /// </summary>
            public List<AnyItemUI> mGuaiWuItemUI = new List<AnyItemUI>();
            public List<AnyItemUI> mDropItemUI = new List<AnyItemUI>();

            /// <summary>
            /// RefreshZhenRong runs on every Refresh and after the BuZhen panel closes; this flag
            /// keeps the five slot click handlers from being bound more than once per opening.
            /// </summary>
            public bool mBindBuZhen = false;

            /// <summary>
            /// Together with mNanDu this is the key of the stage currently shown; Refresh returns
            /// early when asked for the same pair, so a first Refresh with id 0 and EFBRL_NORMAL
            /// matches these defaults and shows nothing.
            /// </summary>
            public int mGuanKaID = 0;
            public EFBRegionLevel mNanDu = EFBRegionLevel.EFBRL_NORMAL;

            /// <summary>
            /// Coroutine handle started on GameManager by StarPingPong, plus the extra
            /// TweenPosition that the coroutine adds; StopPingPong stops the one and destroys the
            /// other.
            /// </summary>
            public Coroutine mPingPongAnimation = null;
            public TweenPosition mPingPongTweenPosition = null;

            /// <summary>
            /// Returns infos to the manager before destroying the wrappers, then nulls every list,
            /// so the object cannot be reused; Close calls it once and then drops the reference.
            /// </summary>
            public void Destory()
            {
                if (null != mGuaiWuItemInfo)
                {
                    for (int i = 0; i < mGuaiWuItemInfo.Count; i++)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mGuaiWuItemInfo[i]);
                    }
                    mGuaiWuItemInfo.Clear();
                    mGuaiWuItemInfo = null;
                }

                if (null != mDropItemInfo)
                {
                    for (int i = 0; i < mDropItemInfo.Count; i++)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mDropItemInfo[i]);
                    }
                    mDropItemInfo.Clear();
                    mDropItemInfo = null;
                }

                // The UI lists are not null-checked because they are created with the object and
                // only nulled at the end of this method.
                for (int i = 0; i < mGuaiWuItemUI.Count; i++)
                {
                    mGuaiWuItemUI[i].Destory();
                }
                mGuaiWuItemUI.Clear();
                mGuaiWuItemUI = null;

                for (int i = 0; i < mDropItemUI.Count; i++)
                {
                    mDropItemUI[i].Destory();
                }
                mDropItemUI.Clear();
                mDropItemUI = null;
            }
        }

        private class PersistenLogicMember
        {
        }
        #endregion

        #region EventHandle
        /// <summary>
        /// Built in Init around OnEvent; the register and unregister calls below dereference it, so
        /// they need Init to have run first.
        /// </summary>
        private EventReceiver mEventReceiver = null;

        /// <summary>
        /// Called at the end of Open and undone in Close, so these three events reach OnEvent only
        /// while the panel exists.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_FB_PLAY_TIMES_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_UI_BuZhen_Close);
            mEventReceiver.RegisterEvent(EEventName.EN_SAODANG_RET);
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_FB_PLAY_TIMES_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_UI_BuZhen_Close);
            mEventReceiver.UnregisterEvent(EEventName.EN_SAODANG_RET);
        }

        private void RegistPersistenEvent()
        {

        }
        private void UnRegistPersistenEvent()
        {

        }
        #endregion

        #region Path
        /// <summary>
        /// Resource name handed to UIManager.Create2DUI in Open.
        /// </summary>
        private string mUIName = "GuanKaXiangXi";

        /// <summary>
        /// Panel root carrying the slide TweenPosition; In reads its x position to choose between
        /// sliding and nudging, and the back button's parent is this same node.
        /// </summary>
        private string mTweenPostion = "leftCenter/Back";

        private string mBackBtn = "leftCenter/Back/Back";

        private string mGuanKaName = "leftCenter/Back/Name";
        private string mGuanKaCount = "leftCenter/Back/GuanKa";
        /// <summary>
        /// Filled with 1, 2 and 3 by Refresh to reach the three star sprites.
        /// </summary>
        private string mStar = "leftCenter/Back/{0}Star";
        private string mDescribe = "leftCenter/Back/MiaoShu";

        private string mGuaiWuItem = "leftCenter/Back/LeiRong/ZhenRong";
        private string mDropItem = "leftCenter/Back/LeiRong/HuoDe";

        private string mTiLi = "leftCenter/Back/Fight/TiLi";
        private string mFight = "leftCenter/Back/Fight";
        private string mChallageCount = "leftCenter/Back/TiaoZhanCiShu";
        /// <summary>
        /// SaoDangOnClick strips "SaoDang" from the clicked object's name and compares the rest
        /// with 1, so the GameObject names SaoDang1 and SaoDang10 select single and multiple
        /// sweeps.
        /// </summary>
        private string mSaoDang1 = "leftCenter/Back/SaoDang1";
        private string mSaoDang10 = "leftCenter/Back/SaoDang10";
        private string mSaoDang10Label = "leftCenter/Back/SaoDang10/Label";
        private string mBuyPlayTimes = "leftCenter/Back/GouMaiCiShu";

        private string mZhenRongMiaoShu = "leftCenter/Back/ZhenRong/MiaoShu";
        private string mZhenRongRenShuXianZhi = "leftCenter/Back/ZhenRong/RenShuXianZhi";
        /// <summary>
        /// Filled with 1 to 5; the slot index doubles as the eFormationJob value in
        /// RefreshZhenRong.
        /// </summary>
        private string mZhenRongItem = "leftCenter/Back/ZhenRong/Item{0}";
        private string mZhenRongItemIcon = "leftCenter/Back/ZhenRong/Item{0}/Icon";
        private string mZhenRongItemStar = "leftCenter/Back/ZhenRong/Item{0}/Star";
        private string mZhenRongItemLock = "leftCenter/Back/ZhenRong/Item{0}/Lock";
        private string mZhenRongItemAdd = "leftCenter/Back/ZhenRong/Item{0}/Add";
        private string mZhenRongBuZhenBtn = "leftCenter/Back/ZhenRong/BuZhen";
        #endregion

        #region UIControl
        /// <summary>
        /// Sets up the parts that survive open and close: the persistent member and the event
        /// receiver.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver without closing the panel, so Close should run first while the panel
        /// is open.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Ignored when already open. The state becomes open only after the UI is built and shown,
        /// and Refresh returns unless the state is open, so In calls Open before Refresh.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open) return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mBackBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { BackBtnOnClick });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mBuyPlayTimes).gameObject, 9, new UIEventListener.VoidDelegate[] { BuyPlayTimesOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mSaoDang1).gameObject, 9, new UIEventListener.VoidDelegate[] { SaoDangOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mSaoDang10).gameObject, 9, new UIEventListener.VoidDelegate[] { SaoDangOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mFight).gameObject, 9, new UIEventListener.VoidDelegate[] { FightOnClick });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mZhenRongBuZhenBtn).gameObject, 9, new UIEventListener.VoidDelegate[] { BuZhenOnClick });

            // Wraps the single template item of each row; Refresh clones these templates when a
            // row needs more slots.
            mNonPersistenLogicMember.mGuaiWuItemUI.Add(new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mGuaiWuItem)));
            mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mDropItem)));

            // Posts EN_GUIDEUI_CLONE whenever the slide tween finishes, including after a reverse
            // play from the back button.
            mUI2DBase.GetComponent<TweenPosition>(mUI2DBase.GameObject.transform, mTweenPostion).AddOnFinished(delegate ()
            {
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUIDEUI_CLONE));
            });

            mUI2DBase.Show();

            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            OpenPost();
        }

        /// <summary>
        /// Both configs must exist, otherwise nothing changes, including the stored key. The drop
        /// config key is guanKaID times ten plus the difficulty value: stage 101005 with a
        /// difficulty whose value is 1 gives 1010051.
        /// </summary>
        public void Refresh(int guanKaID, EFBRegionLevel nanDu)
        {
            if (mState != UIModulesState.open) return;
            if (mNonPersistenLogicMember.mGuanKaID == guanKaID && mNonPersistenLogicMember.mNanDu == nanDu) return;

            RegionPropertyCfg regionProp = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)guanKaID);
            RegionDropPropertyCfg dropProp = Singleton<RegionDropPropertyCfgMgr>.GetSingleton().GetPropertyCfg(guanKaID * 10 + (int)nanDu);
            if (null == regionProp || null == dropProp) return;

            mNonPersistenLogicMember.mGuanKaID = guanKaID;
            mNonPersistenLogicMember.mNanDu = nanDu;

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mGuanKaName).text = regionProp.mName;
            // Only the last three digits of the id are shown: 101005 % 1000 gives 5.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mGuanKaCount).text = string.Format(StrTable.getStr(100580, "Code.txt"), guanKaID % 1000);

            // Lights star sprite i when the star count for this pair is at least i, so a count of
            // 2 lights stars 1 and 2 and greys star 3.
            int xinji = ChapterGuanKaCommonInfo.GetGuanKaXinJi(guanKaID * 10 + (int) nanDu);
            for (int i = 1; i <= 3; i++)
            {
                CommonUtils.BrightGreyIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mStar, i)), xinji >= i);
            }

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mDescribe).text = regionProp.mDescribe;

            // The old infos go back to the manager before the list is replaced, so each info is
            // deleted exactly once per Refresh.
            if (null != mNonPersistenLogicMember.mGuaiWuItemInfo)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mGuaiWuItemInfo.Count; i++)
                {
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mGuaiWuItemInfo[i]);
                }
                mNonPersistenLogicMember.mGuaiWuItemInfo.Clear();
                mNonPersistenLogicMember.mGuaiWuItemInfo = null;
            }
            mNonPersistenLogicMember.mGuaiWuItemInfo = RegionPropertyCfgMgr.GetRegionMonster(guanKaID, nanDu);
            // At most five monsters are laid out.
            int totalCount = mNonPersistenLogicMember.mGuaiWuItemInfo.Count > 5 ? 5 : mNonPersistenLogicMember.mGuaiWuItemInfo.Count;

            // Finds the x start for the enlarged boss items: 71.2 is added for each entry before
            // the first boss that is not at index 0. For normal, normal, boss this gives -144.3 +
            // 142.4 = -1.9; with no such boss it adds 71.2 for every shown entry.
            int signIndex = 0;
            float start = -144.3f;
            for (int i = 0; i < totalCount; i++)
            {
                if (mNonPersistenLogicMember.mGuaiWuItemInfo[i].mIsBoss && i != 0)
                {
                    break;
                }
                start += 71.2f;
            }

            // Clones the template under the same parent when a slot is missing. Normal items sit
            // at x = -155 + 71.2 * i, y 32, scale 1. A boss after index 0 sits at x = start +
            // 89.27 * (i - signIndex), y 41.5, scale 1.315, so in the example above the bosses at
            // index 2 and 3 land at -1.9 and 87.37.
            for (int i = 0; i < totalCount; i++)
            {
                if (mNonPersistenLogicMember.mGuaiWuItemUI.Count <= i)
                {
                    GameObject item = Object.Instantiate(mNonPersistenLogicMember.mGuaiWuItemUI[0].mRoot);
                    item.transform.parent = mNonPersistenLogicMember.mGuaiWuItemUI[0].mRoot.transform.parent;
                    mNonPersistenLogicMember.mGuaiWuItemUI.Add(new AnyItemUI(this, item));
                }
                // A boss at index 0 keeps the normal size and position; signIndex records the
                // first enlarged index so that later bosses are spaced from it.
                bool isSpecialSize = mNonPersistenLogicMember.mGuaiWuItemInfo[i].mIsBoss && i != 0;
                if (isSpecialSize && signIndex == 0)
                {
                    signIndex = i;
                }
                mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot.transform.localPosition = new Vector3((isSpecialSize ? start : -155f) + (isSpecialSize ? 89.27f * (i - signIndex) : (71.2f) * i), isSpecialSize ? 41.5f : 32, 0);
                float scalXY = isSpecialSize ? 1.315f : 1.0f;
                mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot.transform.localScale = new Vector3(scalXY, scalXY, 1);

                // The delay is set on each info before the wrapper's Refresh reads it.
                mNonPersistenLogicMember.mGuaiWuItemInfo[i].mDelayFrameCount = 10;
                mNonPersistenLogicMember.mGuaiWuItemUI[i].Refresh(mNonPersistenLogicMember.mGuaiWuItemInfo[i]);
                CommonUtils.VisableByRot(mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot, true);
            }
            // Hides any kept wrappers beyond the current monster count.
            for (int i = mNonPersistenLogicMember.mGuaiWuItemInfo.Count; i < mNonPersistenLogicMember.mGuaiWuItemUI.Count; i++)
            {
                CommonUtils.VisableByRot(mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot, false);
            }

            // Same replace-and-release step as for the monsters, using the drop view of the drop
            // config.
            if (null != mNonPersistenLogicMember.mDropItemInfo)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mDropItemInfo.Count; i++)
                {
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mDropItemInfo[i]);
                }
                mNonPersistenLogicMember.mDropItemInfo.Clear();
                mNonPersistenLogicMember.mDropItemInfo = null;
            }
            mNonPersistenLogicMember.mDropItemInfo = dropProp.GetDropViewInfo();
            {
                // Up to five drops. A slot's position and scale are set only when it is cloned, at
                // x = -155 + 71.2 * i, y -58.55; kept clones and the template keep their existing
                // placement.
                int drapTotalCount = mNonPersistenLogicMember.mDropItemInfo.Count > 5 ? 5 : mNonPersistenLogicMember.mDropItemInfo.Count;
                for (int i = 0; i < drapTotalCount; i++)
                {
                    if (mNonPersistenLogicMember.mDropItemUI.Count <= i)
                    {
                        GameObject item = Object.Instantiate(mNonPersistenLogicMember.mDropItemUI[0].mRoot);
                        item.transform.parent = mNonPersistenLogicMember.mDropItemUI[0].mRoot.transform.parent;
                        item.transform.localPosition = new Vector3(-155f + (71.2f) * i, -58.55f, 0);
                        item.transform.localScale = new Vector3(1, 1, 1);
                        mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, item));
                    }
                    mNonPersistenLogicMember.mDropItemInfo[i].mDelayFrameCount = 10;
                    mNonPersistenLogicMember.mDropItemUI[i].Refresh(mNonPersistenLogicMember.mDropItemInfo[i]);
                    CommonUtils.VisableByRot(mNonPersistenLogicMember.mDropItemUI[i].mRoot, true);
                }
            }
            // Hides kept drop wrappers beyond the current drop count.
            for (int i = mNonPersistenLogicMember.mDropItemInfo.Count; i < mNonPersistenLogicMember.mDropItemUI.Count; i++)
            {
                CommonUtils.VisableByRot(mNonPersistenLogicMember.mDropItemUI[i].mRoot, false);
            }

            // EFBRL_NORMAL shows the normal energy cost; every other difficulty shows the hard
            // cost.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTiLi).text = ((EFBRegionLevel.EFBRL_NORMAL == nanDu ? Singleton<GlobalSetup>.GetSingleton().mNormalCostEnery : Singleton<GlobalSetup>.GetSingleton().mHardCostEnery)).ToString();

            // Both calls read the mGuanKaID and mNanDu stored above, so they must come after the
            // key is updated.
            RefreshSaoDangPlayTime();

            RefreshZhenRong();
        }

        /// <summary>
        /// Reads the stage config by the stored id and indexes its per-difficulty arrays by the
        /// difficulty value. With an empty special list it shows the player's normal formation in
        /// countOfWj slots and locks the rest up to five; otherwise it shows the configured heroes
        /// at their configured stars.
        /// </summary>
        private void RefreshZhenRong()
        {
            RegionPropertyCfg regionProp = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.mGuanKaID);
            int countOfWj = regionProp.mFreeEmbattleCountLimit[(int)mNonPersistenLogicMember.mNanDu];
            List<int> specialWJs = regionProp.mSpecialEmbattleWJID[(int)mNonPersistenLogicMember.mNanDu];
            List<int> specialWjStars = regionProp.mSpecialEmbattleWJStar[(int)mNonPersistenLogicMember.mNanDu];

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhenRongMiaoShu).text = (specialWJs.Count == 0 ? StrTable.getStr(100581, "Code.txt") : StrTable.getStr(100582, "Code.txt"));
            // The head-count text appears only in free mode and only when the limit differs from
            // five.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mZhenRongRenShuXianZhi).text = (specialWJs.Count == 0 ? (countOfWj == 5 ? "" : string.Format(StrTable.getStr(100583, "Code.txt"), countOfWj)) : "");

            // The BuZhen button is only shown when the player may pick the formation.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhenRongBuZhenBtn).gameObject.SetActive(specialWJs.Count == 0);

            if (specialWJs.Count == 0)
            {
                for (int i = 1; i <= countOfWj; i++)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemIcon, i)).gameObject.SetActive(true);

                    // Slot i reads the hero in formation job i of the normal formation; 0 means
                    // the job is empty.
                    int wjID = PlayState.mainPlayer.GetEmWuJiang(eFormationType.FORMATION_TYPE_NORMAL, (eFormationJob)i);
                    if (wjID != 0)
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemStar, i)).gameObject.SetActive(true);

                        WuJiangPropertyCfg wjProp = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)wjID);
                        // The temporary info and wrapper exist only for this render: the wrapper
                        // is built with the info, then both are released right away.
                        AnyItemInfo info = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        wjProp.ConvertBaseInfoToAnyItemInfo(info);
                        info.mStarCount = PlayState.mainPlayer.GetWuJiangDataByID(wjID).Stars;
                        info.mDefaultOnPressEnable = false;
                        AnyItemUI anyItemUI = new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject, info);
                        anyItemUI.Destory();
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(info);
                    }
                    else
                    {
                        // An empty slot hides its icon and star and resets its sprite to a fixed
                        // frame, then shows the Add marker below.
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemIcon, i)).gameObject.SetActive(false);

                        CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)), "JiChuTuBiao", "TY_pinzhikuang06");
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemStar, i)).gameObject.SetActive(false);
                    }
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemLock, i)).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemAdd, i)).gameObject.SetActive(wjID == 0);
                }
                // Slots past the limit stay visible but locked: a limit of 3 locks slots 4 and 5,
                // and a limit of 5 skips the loop.
                for (int i = countOfWj + 1; i <= 5; i++)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemIcon, i)).gameObject.SetActive(false);
                    CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)), "JiChuTuBiao", "TY_pinzhikuang06");
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemLock, i)).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemAdd, i)).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemStar, i)).gameObject.SetActive(false);
                }

                // Binds clicks on all five slots to BuZhenOnClick once per opening, even for
                // locked slots.
                if (false == mNonPersistenLogicMember.mBindBuZhen)
                {
                    for (int i = 1; i <= 5; i++)
                    {
                        Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject, 0, new UIEventListener.VoidDelegate[] { BuZhenOnClick });
                    }
                    mNonPersistenLogicMember.mBindBuZhen = true;
                } 
            }
            else
            {
                // Slot i shows list entry i - 1; the star list is read at the same index, so it
                // needs at least as many entries as the hero list.
                for (int i = 1; i <= specialWJs.Count; i++)
                {
                    int wjID = specialWJs[i - 1];
                    int wjStar = specialWjStars[i - 1];

                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemIcon, i)).gameObject.SetActive(true);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemLock, i)).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemAdd, i)).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemStar, i)).gameObject.SetActive(true);

                    WuJiangPropertyCfg wjProp = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)wjID);
                    AnyItemInfo info = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                    wjProp.ConvertBaseInfoToAnyItemInfo(info);
                    info.mStarCount = wjStar;
                    info.mDefaultOnPressEnable = false;
                    info.mDelayFrameCount = 10;
                    AnyItemUI anyItemUI = new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject, info);
                    anyItemUI.Destory();
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(info);
                }

                // Slots past the list are hidden along with their star markers.
                for (int i = specialWJs.Count + 1; i <= 5; i++)
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItem, i)).gameObject.SetActive(false);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mZhenRongItemStar, i)).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Only acts when open. StopPingPong runs before the logic member is destroyed because it
        /// reads that member; events are unregistered before the data they refresh goes away.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                StopPingPong();

                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                ClosePost();
            }
        }

        /// <summary>
        /// Ignores events while not open and returns false in every case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (mState != UIModulesState.open) return false;

            EEventName eventName = evt.GetName();

            switch (eventName)
            {
                case EEventName.EN_FB_PLAY_TIMES_UPDATE:
                    RefreshSaoDangPlayTime();
                    // An IsReset parameter that converts to true closes BuyPlayTimesUI and posts a
                    // short message, after the counters have already been refreshed.
                    if (System.Convert.ToBoolean(evt.GetParam("IsReset")))
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyPlayTimesUI>().Close();

                        Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        e.AddParam("MSG", string.Format(StrTable.getStr(100584, "Code.txt")));
                        Singleton<EventManager>.GetSingleton().PostEvent(e);
                    }
                    break;

                case EEventName.EN_UI_BuZhen_Close:
                    RefreshZhenRong();
                    break;

                case EEventName.EN_SAODANG_RET:
                    {
                        // The sweep result arrives under the "info" parameter and is cast to
                        // CCMsgSaoDangResult.
                        CCMsgSaoDangResult ret = (CCMsgSaoDangResult)evt.GetParam("info");
                        SaoDangRet(ret);
                    }
                    break;
            }

            return false;
        }
        #endregion

        #region Update
        public override void Update(float deltaTime)
        {

        }
        #endregion

        #region BtnOnClick
        /// <summary>
        /// Plays the slide tween in reverse on the clicked button's parent, which is the panel
        /// node; the module stays open and only slides.
        /// </summary>
        private void BackBtnOnClick(GameObject obj)
        {
            obj.transform.parent.GetComponent<TweenPosition>().PlayReverse();
        }
        #endregion

        #region Action
        /// <summary>
        /// When closed it opens the panel. When open and the panel's x is above -100, it plays the
        /// slide tween forward; at -100 or below it plays the short nudge instead. Refresh follows
        /// in every case.
        /// </summary>
        public void In(int guanKaID, EFBRegionLevel nanDu)
        {
            if (mState != UIModulesState.open)
            {
                Open();
            }
            else if (mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTweenPostion).localPosition.x > -100)
            {
                mUI2DBase.GetComponent<TweenPosition>(mUI2DBase.GameObject.transform, mTweenPostion).PlayForward();
            }
            else
            {
                StarPingPong();
            }

            Refresh(guanKaID, nanDu);
        }

        /// <summary>
        /// Removes the nudge tween before reversing the main slide so that the two TweenPosition
        /// components do not both drive the panel.
        /// </summary>
        public void Back()
        {
            if (mState == UIModulesState.open)
            {
                StopPingPong();
                CommonUtils.GetTransform(mUI2DBase.GameObject, mBackBtn).gameObject.transform.parent.GetComponent<TweenPosition>().PlayReverse();
            }
        }

        /// <summary>
        /// Both null checks let it run when no nudge is active; it does nothing while the panel is
        /// not open.
        /// </summary>
        private void StopPingPong()
        {
            if (mState == UIModulesState.open)
            {
                if (null != mNonPersistenLogicMember.mPingPongAnimation)
                {
                    GameManager.GetSingleton().StopCoroutine(mNonPersistenLogicMember.mPingPongAnimation);
                }
                mNonPersistenLogicMember.mPingPongAnimation = null;

                if (null != mNonPersistenLogicMember.mPingPongTweenPosition)
                {
                    UnityEngine.Object.DestroyImmediate(mNonPersistenLogicMember.mPingPongTweenPosition);
                }
                mNonPersistenLogicMember.mPingPongTweenPosition = null;
            }
        }

        /// <summary>
        /// Stops any running nudge first so that only one extra TweenPosition exists at a time.
        /// </summary>
        private void StarPingPong()
        {
            if (mState == UIModulesState.open)
            {
                StopPingPong();

                mNonPersistenLogicMember.mPingPongAnimation = GameManager.GetSingleton().StartCoroutine(PingPong());
            }
        }

        /// <summary>
        /// Adds a second TweenPosition moving x between -159.65 and -130.8 at y 5, ping-ponging
        /// every 0.2 s on a linear curve. After 0.4 s of unscaled time, which covers one trip there
        /// and back, StopPingPong removes it.
        /// </summary>
        IEnumerator PingPong()
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mPingPongTweenPosition = CommonUtils.GetTransform(mUI2DBase.GameObject, mTweenPostion).gameObject.AddComponent<TweenPosition>();

                mNonPersistenLogicMember.mPingPongTweenPosition.from = new Vector3(-159.65f, 5f, 0);
                mNonPersistenLogicMember.mPingPongTweenPosition.to = new Vector3(-130.8f, 5f, 0);

                mNonPersistenLogicMember.mPingPongTweenPosition.style = UITweener.Style.PingPong;
                mNonPersistenLogicMember.mPingPongTweenPosition.duration = 0.2f;

                Keyframe[] keys = new Keyframe[2];
                keys[0] = new Keyframe(0f, 0f);
                keys[1] = new Keyframe(1f, 1f);
                mNonPersistenLogicMember.mPingPongTweenPosition.animationCurve = new AnimationCurve(keys);

                yield return new WaitForSecondsRealtime(0.4f);

                StopPingPong();
            }

            yield return null;
        }

        /// <summary>
        /// The key is stage id times ten plus difficulty, the same key used throughout; it returns
        /// null when the player has no record.
        /// </summary>
        public static FBStarInfo GetCurFBStarInfo(int curFBIDandLevel)
        {
            if (PlayState.mainPlayer.Attribute.mFBStarList.ContainsKey(curFBIDandLevel))
            {
                return PlayState.mainPlayer.Attribute.mFBStarList[curFBIDandLevel];
            }
            return null;
        }
        
        /// <summary>
        /// Returns false only when a record exists, no plays are left and the maximum is non-zero:
        /// 0 of 3 left gives false, 0 left with a maximum of 0 gives true, and a missing record
        /// gives true.
        /// </summary>
        public static bool HasPlayTimes(int curFBIDandLevel)
        {
            FBStarInfo info = GetCurFBStarInfo(curFBIDandLevel);
            if (null != info && 0 == info.mFBPlayTimeLeft && 0 != info.MaxPlayTime) return false;
            return true;
        }

        /// <summary>
        /// Opens BuyPlayTimesUI only in the case where HasPlayTimes returns false; otherwise it
        /// returns without doing anything.
        /// </summary>
        public static void BuyPlayTimes(int curFBIDandLevel)
        {
            FBStarInfo info = GetCurFBStarInfo(curFBIDandLevel);
            if (null == info) return;
            if (info.mFBPlayTimeLeft > 0 || info.MaxPlayTime == 0) return;

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyPlayTimesUI>().Open(info);
        }

        /// <summary>
        /// A maximum of 0 yields 10, otherwise the remaining count; a record must exist for the
        /// key.
        /// </summary>
        public static int GetPlayTimes(int curFBIDandLevel)
        {
            FBStarInfo info = GetCurFBStarInfo(curFBIDandLevel);
            if (info.MaxPlayTime == 0) return 10;
            return info.mFBPlayTimeLeft;
        }

        /// <summary>
        /// "SaoDang1" becomes 1, which means a single sweep; "SaoDang10" becomes 10, which means a
        /// multiple sweep.
        /// </summary>
        private void SaoDangOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open) return;

            RequstSaoDang(1 == System.Convert.ToInt32(obj.name.Replace("SaoDang", "")), mNonPersistenLogicMember.mGuanKaID, mNonPersistenLogicMember.mNanDu);
        }

        /// <summary>
        /// Checks run in order: a level gate for multiple sweeps, then a record with at least three
        /// stars, then remaining plays, which opens the buy dialog when none are left, then energy.
        /// It returns true only when the request is sent. A null target name selects the monster
        /// sweep type, and a negative target count is sent as 0.
        /// </summary>
        public static bool RequstSaoDang(bool isOnce, int guanKaID, EFBRegionLevel nandu, string targetGoodsName = null, int targetGoodsCount = 0)
        {
            if (!isOnce)
            {
                if (PlayState.mainPlayer.Attribute.mLevel < Singleton<GlobalSetup>.GetSingleton().m10SaoDangOpenLevel)
                {
                    Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    e.AddParam("MSG", string.Format(StrTable.getStr(100585, "Code.txt"), Singleton<GlobalSetup>.GetSingleton().m10SaoDangOpenLevel));
                    Singleton<EventManager>.GetSingleton().PostEvent(e);
                    return false;
                }
            }

            int curFBIDandLevel = guanKaID * 10 + (int)nandu;
            FBStarInfo fbInfo2 = GuanKaXiangXiUI.GetCurFBStarInfo(curFBIDandLevel);
            if (null == fbInfo2 || fbInfo2.Stars < 3)
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100034, "Code.txt"), StrTable.getStr(100586, "Code.txt"), "", StrTable.getStr(100028, "Code.txt"),
                            delegate (UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            },
                            delegate (UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }
                            , null);
                return false;
            }

            if (false == GuanKaXiangXiUI.HasPlayTimes(curFBIDandLevel))
            {
                GuanKaXiangXiUI.BuyPlayTimes(curFBIDandLevel);
                return false;
            }
            
            FBStarInfo fbInfo = GuanKaXiangXiUI.GetCurFBStarInfo(curFBIDandLevel);
            if (null == fbInfo) return false;
            // A multiple sweep costs as many plays as GetRealPlayMaxTime reports.
            int playTime = isOnce ? 1 : fbInfo.GetRealPlayMaxTime();

            RegionPropertyCfg regionProp = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)curFBIDandLevel / 10);
            uint needEenry = 0;
            uint needEenryOne = 0;
            // Total and single costs use the normal or hard rate. With a normal cost of 6 and 10
            // plays, 60 energy is needed, and 50 current energy opens BuyTiLiUI. A difficulty that
            // is neither of these two leaves both costs at 0.
            if (EFBRegionLevel.EFBRL_NORMAL == nandu)
            {
                needEenry = Singleton<GlobalSetup>.GetSingleton().mNormalCostEnery * (uint)playTime;
                needEenryOne = Singleton<GlobalSetup>.GetSingleton().mNormalCostEnery;
            }
            else if (EFBRegionLevel.EFBRL_DIFFICET == nandu)
            {
                needEenry = Singleton<GlobalSetup>.GetSingleton().mHardCostEnery * (uint)playTime;
                needEenryOne = Singleton<GlobalSetup>.GetSingleton().mHardCostEnery;
            }
            if (needEenryOne > PlayState.mainPlayer.Attribute.mCurTiLi || needEenry > PlayState.mainPlayer.Attribute.mCurTiLi)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyTiLiUI>().Open(UI2DBase.DepthLevel.Level_1920);
                return false;
            }

            // The dialog matching the sweep kind is configured with the target and stage before
            // the request is sent.
            if (isOnce)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<SaoDangOnceDialog>().SetSaoDangUIType(targetGoodsName == null ? SaoDangDialog.SaoDangType.ST_GuaiWu : SaoDangDialog.SaoDangType.ST_TargetGoodsHuoDe, targetGoodsName, targetGoodsCount, guanKaID, nandu);
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<SaoDangDialog>().SetSaoDangUIType(targetGoodsName == null ? SaoDangDialog.SaoDangType.ST_GuaiWu : SaoDangDialog.SaoDangType.ST_TargetGoodsHuoDe, targetGoodsName, targetGoodsCount, guanKaID, nandu);
            }

            NetProto.CCMsgSaoDangRequest request = new NetProto.CCMsgSaoDangRequest();
            request.isOnce = isOnce;
            request.level = nandu;
            request.region_res_id = guanKaID;

            request.targetGoodsName = targetGoodsName;
            request.targetGoodsCount = targetGoodsCount < 0 ? 0 : targetGoodsCount;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestSaoDang, request);

            return true;
        }

        /// <summary>
        /// A result only refreshes the play counters and buttons, and only while the panel is open.
        /// </summary>
        public void SaoDangRet(NetProto.CCMsgSaoDangResult info)
        {
            if (mState != UIModulesState.open) return;

            RefreshSaoDangPlayTime();
        }

        /// <summary>
        /// needBuy is true when a record exists with a non-zero maximum and none left. The counter
        /// is a fixed string for a maximum of 0, else left/max in red when none are left, for
        /// example "[ff0000]0/3[-]". Without a record it shows GetMaxPlayTime as both numbers.
        /// </summary>
        private void RefreshSaoDangPlayTime()
        {
            if (mState != UIModulesState.open) return;

            bool needBuy = false;
            FBStarInfo fbInfo = GuanKaXiangXiUI.GetCurFBStarInfo(mNonPersistenLogicMember.mGuanKaID * 10 + (int)mNonPersistenLogicMember.mNanDu);
            if (null != fbInfo)
            {
                needBuy = fbInfo.MaxPlayTime > 0 && fbInfo.mFBPlayTimeLeft == 0;

                CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mChallageCount).text = (fbInfo.MaxPlayTime == 0 ? StrTable.getStr(100482, "Code.txt") : (string.Format("{0}{1}/{2}[-]", (fbInfo.mFBPlayTimeLeft == 0 ? "[ff0000]" : "[ffffff]"), fbInfo.mFBPlayTimeLeft, fbInfo.MaxPlayTime)));
            }
            else
            {
                int maxPlayTime = FBStarInfo.GetMaxPlayTime(mNonPersistenLogicMember.mGuanKaID, mNonPersistenLogicMember.mNanDu);
                CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mChallageCount).text = (maxPlayTime == 0 ? StrTable.getStr(100482, "Code.txt") : (string.Format("{0}/{1}", maxPlayTime, maxPlayTime)));
            }
            bool hasPassed = ChapterGuanKaCommonInfo.GuanKaHasPassed(mNonPersistenLogicMember.mGuanKaID * 10 + (int)mNonPersistenLogicMember.mNanDu);
            // Sweep buttons need a passed stage with plays available; the buy button needs a
            // passed stage with plays used up, so a stage that was never passed shows none of the
            // three.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDang1).gameObject.SetActive(false == needBuy && hasPassed);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaoDang10).gameObject.SetActive(false == needBuy && hasPassed);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBuyPlayTimes).gameObject.SetActive(needBuy && hasPassed);

            if (false == needBuy && hasPassed)
            {
                // The multiple-sweep label shows the remaining plays, or "10" when there is no
                // record or the maximum is 0, matching GetPlayTimes.
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mSaoDang10Label).text = string.Format(StrTable.getStr(100587, "Code.txt"), (null != fbInfo && fbInfo.MaxPlayTime > 0 ? fbInfo.mFBPlayTimeLeft.ToString() : "10"));
            }
        }

        private void BuyPlayTimesOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open) return;

            GuanKaXiangXiUI.BuyPlayTimes(mNonPersistenLogicMember.mGuanKaID * 10 + (int)mNonPersistenLogicMember.mNanDu);
        }

        /// <summary>
        /// Blocks with a message when the stage allows free formation and the normal formation is
        /// empty. It then checks plays and energy, with the hard cost only for EFBRL_DIFFICET,
        /// before sending the enter request.
        /// </summary>
        private void FightOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open) return;

            if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.mGuanKaID).mSpecialEmbattleWJID[(int)mNonPersistenLogicMember.mNanDu].Count == 0 && PlayState.mainPlayer.GetEmBattle(eFormationType.FORMATION_TYPE_NORMAL).IsEmpty())
            {

                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"), StrTable.getStr(100324, "Code.txt"), "", StrTable.getStr(100028, "Code.txt"),
                            delegate (UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            },
                            delegate (UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }
                            , null);
                return;
            }

            int curFBIDandLevel = mNonPersistenLogicMember.mGuanKaID * 10 + (int)mNonPersistenLogicMember.mNanDu;
            if (false == GuanKaXiangXiUI.HasPlayTimes(curFBIDandLevel))
            {
                GuanKaXiangXiUI.BuyPlayTimes(curFBIDandLevel);
                return;
            }

            uint needEenry = Singleton<GlobalSetup>.GetSingleton().mNormalCostEnery;
            if (mNonPersistenLogicMember.mNanDu == EFBRegionLevel.EFBRL_DIFFICET)
            {
                needEenry = Singleton<GlobalSetup>.GetSingleton().mHardCostEnery;
            }
            if (needEenry > PlayState.mainPlayer.Attribute.mCurTiLi)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyTiLiUI>().Open(UI2DBase.DepthLevel.Level_1000);
                return;
            }

            // Stores the selection: id 101005 gives chapter 101 and stage 5 under the chosen
            // difficulty slot.
            ChapterGuanKaControl.mCurSelectNanDu = mNonPersistenLogicMember.mNanDu;
            ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] = (int)(mNonPersistenLogicMember.mGuanKaID / 1000);
            ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu] = (int)(mNonPersistenLogicMember.mGuanKaID % 1000);

            NetProto.CCMsgRequestEnterFB request = new NetProto.CCMsgRequestEnterFB();
            request.region_res_id = (int)mNonPersistenLogicMember.mGuanKaID;
            request.level = mNonPersistenLogicMember.mNanDu;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestEnterFB, request);

            // The panel closes right after the enter request is sent, without waiting for a reply.
            Close();
        }

        /// <summary>
        /// Opens the BuZhen panel only when the stage has no fixed hero list; when it closes, the
        /// EN_UI_BuZhen_Close event redraws the slots.
        /// </summary>
        private void BuZhenOnClick(GameObject obj)
        {
            List<int> specialWJs = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.mGuanKaID).mSpecialEmbattleWJID[(int)mNonPersistenLogicMember.mNanDu];
            if (specialWJs.Count == 0)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(eFormationType.FORMATION_TYPE_NORMAL);
            }
        }
        #endregion
    }
}
