/*
 * Runs a ranking panel for a player-power activity. Open takes the config and the server rank
 * message from the activity object for that activity type, builds the 2D UI, binds four tab
 * buttons and a close button, and shows the reward tab. The two list tabs share CheckToRankList,
 * which rebuilds a wrap-content scroll view whose rows are filled lazily through WrapCallBack and
 * RefreshItem. The hero tab fills hero and skill details once, and the rule tab shows the rule
 * table. State for one opening lives in NonPersistenLogicMember, which Open creates and Close
 * drops; Update reads it every frame for the countdown, so updates are registered only while the
 * panel is open.
 */
using PridaTec;
using NetProto;
using ProtoBuf;
using ResourceControl;
using UnityEngine;
using System.Collections.Generic;
using System;

namespace PridaTec
{
    /// <summary>
    /// UI module whose lifecycle is Init, then any number of Open/Close pairs, then UnInit, tracked
    /// through mState.
    /// </summary>
    public class FightPowRankActivityUI : BaseUI
    {
        /// <summary>
        /// Holds everything for one opening of the panel. Open creates a new instance and Close
        /// sets it to null, so nothing here survives a reopen, and code reached after Close must
        /// not touch it.
        /// </summary>
        private class NonPersistenLogicMember
        {
            //狂欢玩法 战力排行
            public OpenTypeBtn OpenType;
            /// <summary>
            /// Shared by reference with the activity object; the reward list and both description
            /// texts are read from its yy_act_playerpower_RL part.
            /// </summary>
            public MsgYYActCfg ActCfg;
            /// <summary>
            /// Server rank list with parallel guid, name, level, power and rank lists indexed by
            /// the same row; it may be null, which CheckToRankList and RefreshMyFightPow treat as
            /// having no ranking.
            /// </summary>
            public MsgYYPlayerPowerRL mMsgYYPlayerPowerRL;

            //奖励排行榜
            public List<MsgRankAward> awards = new List<MsgRankAward>();
            /// <summary>
            /// Parent of the scroll view; clearing its children removes the whole current list.
            /// </summary>
            public GameObject NodeObj;
            /// <summary>
            /// Selection marker that RefreshSelect moves under whichever tab is active.
            /// </summary>
            public GameObject mXuanZhongObj;

            //时间
            public DateTime BeginTime;
            /// <summary>
            /// Countdown target parsed from the config's award time; Update counts down to it.
            /// </summary>
            public DateTime EndTime;
            public UILabel mDaysLabel;
            public UILabel mHoursLabel;
            /// <summary>
            /// Remaining time, recomputed on every Update call.
            /// </summary>
            public TimeSpan mToTalTimes;

            //列表
            public GameObject mUIScrollView;
            /// <summary>
            /// Wrap component of the current scroll view; replaced each time CheckToRankList
            /// rebuilds the list.
            /// </summary>
            public UIWrapContent wrap;

            //伙伴详情
            public WuJiangPropertyCfg WJCfg;
            /// <summary>
            /// Set once the hero page has been filled, so later hero-tab clicks skip
            /// RefreshHeroDetal and do not add more colliders to the skill icons.
            /// </summary>
            public bool IsOpenedHeroDetalVersion;

            //活动规则
            public bool IsOpenedRuleVersion;
            /// <summary>
            /// Table that RefresRuleItem appends rule entries to.
            /// </summary>
            public GameObject GameObjTable;
            public Dictionary<int, List<BaoDianCommonInfo>> mBaoDianXiangQing;
            /// <summary>
            /// These four objects are templates that RefresRuleItem clones, choosing one by each
            /// entry's ShuXingType.
            /// </summary>
            public GameObject ShowWenZi;
            public GameObject FenGeXian;
            public GameObject BaoDianTexture;
            public GameObject BaoDianTitle;

            //暂无排行
            public GameObject IsEmpty;
            /// <summary>
            /// Called by Close just before the instance is dropped; it does nothing.
            /// </summary>
            public void Destory()
            {

            }
        }

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private class PersistenLogicMember
        {

        }

        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Name passed to Create2DUI when the panel is built.
        /// </summary>
        public string mUIName = "FightPowRankActivityUI";
        //坐标定义
        public string mCloseBtn = "CloseBtn";
        public string mTips = "Tips";

        public string mXuanZhong = "Types/XuanZhong";
        /// <summary>
        /// Tab objects are named by digits; TabsOnClick parses the name into OpenTypeBtn, and
        /// RefreshSelect pairs index i with enum value i, so names, order and enum values must
        /// agree.
        /// </summary>
        public string[] mTypesBtn = new string[] { "Types/0", "Types/1", "Types/2", "Types/3" };
        /// <summary>
        /// Filled with the tab index 0 to 3 to reach each tab's label.
        /// </summary>
        public string mTypeLabel = "Types/{0}/Label";

        public string mLateTimeInDays = "LateTime/Days";
        public string mLateTimeInHours = "LateTime/Hours";

        public string mMyFightPow = "MyFightPow/Value";
        public string mIsInRankLabel = "MyFightPow/IsOnRank";
        public string mRewardTiShi = "MyFightPow/RewardTiShi";

        public string mmShowReward = "ShowReward";
        public string mShowRewardLabel = "ShowReward/Infomation";

        public string mRankList = "RankList";
        public string mNode = "Node";

        public string mHero = "Hero";
        public string mHeroPinZhiKuang = "Hero/PinZhiKuang";
        public string mHeroIcon = "Hero/Icon";
        public string mHeroName = "Hero/HeroName";
        public string mHeroMiaoSu = "Hero/Des";
        public string mHeroZhiYe = "Hero/ZhiYe/ZhiYeDes";
        public string mHeroZhiYeSpr = "Hero/ZhiYe/Sprite";
        public string mHeroDingWei = "Hero/DingWei/DingWeiDes";
        public string mHeroJieShao = "Hero/HeroDes/ScrollView/InFo";
        /// <summary>
        /// Filled with 1 to 5 for the skill slots; SkillTypeOnClick parses the clicked object's
        /// name back into that slot number.
        /// </summary>
        public string mHeroSkill = "Hero/HeroSkill/{0}";

        public string mActivityShuoMing = "ActivityInfo";
        public string mActivityShuoMingInfo = "ActivityInfo/Table";

        //prefab
        public string mFightPowRankAcScrollItem = "FightPowRankAcScrollItem";
        /// <summary>
        /// Row prefab; CheckToRankList creates at most four copies and the wrap content recycles
        /// them.
        /// </summary>
        public string mFightPowRankItem = "FightPowRankItem";
        public string mIsEmpty = "IsEmpty";
        public string mRank = "Rank";
        public string mPHReward = "PHReward";
        /// <summary>
        /// Four reward slots per row; goods past the fourth are not shown.
        /// </summary>
        public string[] mGoodsObj = new string[] { "PHReward/1", "PHReward/2", "PHReward/3", "PHReward/4" };
        public string mFightList = "FightList";
        public string mPlayerName = "FightList/Name";
        public string mPlayerLevel = "FightList/Level";
        public string mPlayerFightValue = "FightList/FightValue";

        private string mYeQianLabel = "YeQianLabel";
        private string mShowWenZiItem = "ShowWenZi";
        private string mFenGeXianForBaoDian = "FenGeXianForBaoDian";
        private string mBaoDianTexture = "mBaoDianTexture";
        private string mBaoDianTitle = "BaoDianTitle";

        private void RegistNonPersistenEvent()
        {
        }

        private void UnRegistNonPersistenEvent()
        {

        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Creates the persistent member and the event receiver. Open only refuses when the state
        /// is already open.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the event receiver and marks the module uninitialised; it does not close an open
        /// panel.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Builds the panel and shows the reward tab. Each later step reads state set by the steps
        /// before it.
        /// </summary>
        public void Open()
        {
            // Returns early so a second Open neither builds another UI nor replaces the live
            // state.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            

            // The config and rank message are copied by reference from the activity registered
            // under the player-power rank list type.
            YYActBase obj = Singleton<ActivityManager>.GetSingleton().GetYYActObjectByType(msg_php.YYActivityType.YYACT_PlayerPower_RankList);
            FightPowRankActivity mActivity = obj as FightPowRankActivity;
            mNonPersistenLogicMember.ActCfg = mActivity.ActCfg;
            mNonPersistenLogicMember.mMsgYYPlayerPowerRL = mActivity.mMsgYYPlayerPowerRL;

            // Matches the RefreshSelect call at the end, so the first view is the reward list.
            mNonPersistenLogicMember.OpenType = OpenTypeBtn.RankRewardList;
            mNonPersistenLogicMember.NodeObj = CommonUtils.GetGameObject(mUI2DBase, mNode);
            mNonPersistenLogicMember.mXuanZhongObj = CommonUtils.GetGameObject(mUI2DBase, mXuanZhong);
            mNonPersistenLogicMember.IsEmpty = CommonUtils.GetGameObject(mUI2DBase, mIsEmpty);

            // Reward-tab description text comes straight from desc1 in the config.
            UILabel tll = CommonUtils.GetComponent<UILabel>(mUI2DBase, mShowRewardLabel);
            tll.text = mNonPersistenLogicMember.ActCfg.yy_act_playerpower_RL.desc1;

            // Every tab uses the same handler; TabsOnClick tells the tabs apart by object name.
            for (int j = 0; j < mTypesBtn.Length; ++j)
            {
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTypesBtn[j]).gameObject, 0, new UIEventListener.VoidDelegate[] { this.TabsOnClick });
            }
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseBtn).gameObject, 0, new UIEventListener.VoidDelegate[] { this.CloseOnClick });

            // State becomes open here, before the lists are built, because WrapCallBack ignores
            // calls unless the state is open.
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            //伙伴详情
            mNonPersistenLogicMember.WJCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.ActCfg.yy_act_playerpower_RL.heroid);

            mNonPersistenLogicMember.BeginTime = Singleton<ActivityManager>.GetSingleton().GetActivityBeginTime(mNonPersistenLogicMember.ActCfg);
            // DateTime.Parse reads awardTime with the current culture and throws FormatException
            // if the text does not parse.
            mNonPersistenLogicMember.EndTime = DateTime.Parse(mNonPersistenLogicMember.ActCfg.yy_act_playerpower_RL.awardTime);
            mNonPersistenLogicMember.mDaysLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mLateTimeInDays);
            mNonPersistenLogicMember.mHoursLabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, mLateTimeInHours);
            // Only the reference is copied, so the sort below reorders the config's own award list
            // in place.
            mNonPersistenLogicMember.awards = mNonPersistenLogicMember.ActCfg.yy_act_playerpower_RL.awards;
            // Sorts ascending by rank so the reward rows start at the best rank; for example,
            // ranks 3, 1, 2 become 1, 2, 3.
            mNonPersistenLogicMember.awards.Sort((a, b) => { return a.rank - b.rank; });

            // Starts Update calls. It must follow the setup of EndTime and the two labels, since
            // Update reads them at once.
            RegistUpdate();

            RegistNonPersistenEvent();

            //活动规则 标签

            mNonPersistenLogicMember.GameObjTable = CommonUtils.GetGameObject(mUI2DBase, mActivityShuoMingInfo);

            // First render: tab highlight, the reward list, then the player's own power line.
            RefreshSelect(OpenTypeBtn.RankRewardList);
            CheckToRankList();
            RefreshMyFightPow();
        }

        /// <summary>
        /// Recolours all four tab labels. The chosen tab gets a white gradient and the selection
        /// marker; the others get a blue gradient.
        /// </summary>
        private void RefreshSelect(OpenTypeBtn opentype)
        {
            for (int i = 0; i < 4; ++ i )
            {
                // Uses the loop index as the tab number. For example, when opentype has the value
                // 2, label Types/2/Label turns white and the marker moves under Types/2.
                UILabel ulabel = CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mTypeLabel, i));
                if (i == (int)opentype)
                {
                    ulabel.gradientTop = new Color(1f, 1f, 1f);
                    ulabel.gradientBottom = new Color(1f, 1f, 1f);
                    
                    // Reparents the marker under the active tab. The position is set afterwards so
                    // that it sits 12 units below the tab's origin.
                    CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mTypesBtn[i]), mNonPersistenLogicMember.mXuanZhongObj);
                    mNonPersistenLogicMember.mXuanZhongObj.transform.localPosition = new Vector3(0, -12, 0);
                    continue;
                }
                // The inactive gradient colours are given as byte values divided by 255 to get
                // Color channels in the 0 to 1 range.
                ulabel.gradientTop = new Color(0x02/255.0f, 0x5D/255.0f, 0x8A/255.0f);
                ulabel.gradientBottom = new Color(0x00/255.0f, 0xBA/255.0f, 0xF8/255.0f);
            }
        }

        /// <summary>
        /// Switches pages. Only the two list tabs change OpenType; the hero and rule tabs leave it
        /// at the last list tab, which row filling reads.
        /// </summary>
        private void TabsOnClick(GameObject go)
        {
            // int.Parse throws if a tab object's name is not a number.
            OpenTypeBtn type = (OpenTypeBtn)int.Parse(go.transform.name);
            RefreshSelect(type);
            switch (type)
            {
            case OpenTypeBtn.RankRewardList:
                mNonPersistenLogicMember.OpenType = type;
                // The list tabs hide the hero and rule pages first, then rebuild the list for the
                // new OpenType.
                CommonUtils.GetGameObject(mUI2DBase, mHero).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mActivityShuoMing).SetActive(false);
                CheckToRankList();
                break;
            case OpenTypeBtn.RankPlayerList:
                mNonPersistenLogicMember.OpenType = type;
                CommonUtils.GetGameObject(mUI2DBase, mHero).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mActivityShuoMing).SetActive(false);
                CheckToRankList();
                break;
            case OpenTypeBtn.HeroDes:

                // The hero and rule tabs hide both list containers and the empty placeholder. They
                // also destroy the scroll view so no rows remain.
                CommonUtils.GetGameObject(mUI2DBase, mmShowReward).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mRankList).SetActive(false);
                mNonPersistenLogicMember.IsEmpty.SetActive(false);
                CommonUtils.DestoryAllChildGameObject(mNonPersistenLogicMember.NodeObj);
                // Fills the hero page only on its first visit during this opening.
                RefreshHeroDetal();
                CommonUtils.GetGameObject(mUI2DBase, mHero).SetActive(true);
                CommonUtils.GetGameObject(mUI2DBase, mActivityShuoMing).SetActive(false);
                break;
            case OpenTypeBtn.RoleInfo:

                CommonUtils.GetGameObject(mUI2DBase, mmShowReward).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mRankList).SetActive(false);
                mNonPersistenLogicMember.IsEmpty.SetActive(false);
                CommonUtils.DestoryAllChildGameObject(mNonPersistenLogicMember.NodeObj);
                // Runs the rule page handler before showing the rule container.
                ActivityRule();
                CommonUtils.GetGameObject(mUI2DBase, mHero).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mActivityShuoMing).SetActive(true);
                break;
            }
        }

        //更新排行列表
        private void CheckToRankList()
        {
            // Removes the previous scroll view so switching tabs does not stack lists.
            CommonUtils.DestoryAllChildGameObject(mNonPersistenLogicMember.NodeObj);

            // The reward tab never looks at the rank message. The player tab shows the empty
            // placeholder and stops when the message is null.
            if (mNonPersistenLogicMember.OpenType == OpenTypeBtn.RankRewardList)
            {
                CommonUtils.GetGameObject(mUI2DBase, mmShowReward).SetActive(true);
                CommonUtils.GetGameObject(mUI2DBase, mRankList).SetActive(false);
                mNonPersistenLogicMember.IsEmpty.SetActive(false);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mmShowReward).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, mRankList).SetActive(true);
                if (mNonPersistenLogicMember.mMsgYYPlayerPowerRL == null)
                {
                    mNonPersistenLogicMember.IsEmpty.SetActive(true);
                    return;
                }
                mNonPersistenLogicMember.IsEmpty.SetActive(false);
            }
            int count = 0;
            GameObject gg = null;
            GameObject go = null;
            int createNum = 0;

            // Creates a fresh scroll view under Node and moves it down by 113 units.
            mNonPersistenLogicMember.mUIScrollView = mUI2DBase.AddSubModule(mFightPowRankAcScrollItem, mFightPowRankAcScrollItem, "Node", true);
            mNonPersistenLogicMember.mUIScrollView.transform.localPosition = new Vector3(0, -113, 0);

            gg = CommonUtils.GetComponent<UIWrapContent>(mNonPersistenLogicMember.mUIScrollView, "Wrap").gameObject;


            if (mNonPersistenLogicMember.OpenType == OpenTypeBtn.RankRewardList)
            {
                // The row count comes from the active list, either award entries or server rank
                // entries.
                count = mNonPersistenLogicMember.ActCfg.yy_act_playerpower_RL.awards.Count;
            }
            else
            {
                count = mNonPersistenLogicMember.mMsgYYPlayerPowerRL.rank.Count;
            }

            mNonPersistenLogicMember.wrap = gg.GetComponent<UIWrapContent>();
            // Negative indices run from -(count-1) to 0 and are negated back into rows 0 to
            // count-1; for example, 5 entries give minIndex -4 and maxIndex 0. A count of 0 or 1
            // sets minIndex to 1.
            mNonPersistenLogicMember.wrap.minIndex = count > 1 ? -count + 1 : 1;
            mNonPersistenLogicMember.wrap.maxIndex = 0;
            mNonPersistenLogicMember.wrap.onInitializeItem = WrapCallBack;
            // Loads the row prefab once; each row below is a copy of it.
            go = ResourceManager.LoadPrefabCareLocal(mFightPowRankItem);
            // Creates at most four rows, which the wrap content reuses while scrolling; for
            // example, 10 entries give 4 rows and 2 entries give 2.
            createNum = count > 4 ? 4 : count;
            for (int i = 0; i < createNum; ++i)
            {
                GameObject go2 = GameObject.Instantiate(go) as GameObject;
                CommonUtils.AddChild(gg, go2);

            }
        }

        /// <summary>
        /// Wrap content calls this when a pooled row moves to a new list position.
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // After Close the per-opening state is null, so calls that arrive when the panel is
            // not open are ignored.
            if (mState == UIModulesState.open)
            {
                // realIndex is 0 or below because of the index range set in CheckToRankList; for
                // example, realIndex -3 gives row 3.
                int index = -realIndex;
                // Rows at or past the active list's length are hidden rather than filled.
                if (index < (mNonPersistenLogicMember.OpenType == OpenTypeBtn.RankRewardList ? mNonPersistenLogicMember.ActCfg.yy_act_playerpower_RL.awards.Count : mNonPersistenLogicMember.mMsgYYPlayerPowerRL.rank.Count))
                {
                    go.SetActive(true);
                    RefreshItem(go, index);
                    return;
                }
                go.SetActive(false);
            }
        }

        /// <summary>
        /// Fills one pooled row for list position index. The reward tab shows prize slots, and the
        /// player tab shows name, level and power.
        /// </summary>
        private void RefreshItem(GameObject go, int index)
        {
            // The award entry is read only on the reward tab, where its rank feeds the rank badge;
            // the player tab shows each player's rank from the server rank list.
            bool isRewardTab = mNonPersistenLogicMember.OpenType == OpenTypeBtn.RankRewardList;
            MsgRankAward item = isRewardTab ? mNonPersistenLogicMember.awards[index] : null;
            GameObject gg = go.transform.FindChild(mRank).gameObject;
            // Builds a rank badge on the row's Rank child from the award rank or the server rank
            // value.
            TexRankNumberUI ui = new TexRankNumberUI(this, gg.gameObject, isRewardTab ? item.rank : mNonPersistenLogicMember.mMsgYYPlayerPowerRL.rank[index]);
            if (mNonPersistenLogicMember.OpenType == OpenTypeBtn.RankRewardList)
            {
                CommonUtils.GetGameObject(go, mFightList).SetActive(false);
                CommonUtils.GetGameObject(go, mPHReward).SetActive(true);
                for (int i = 0; i < mGoodsObj.Length; ++i)
                {
                    GameObject gobj = CommonUtils.GetGameObject(go, mGoodsObj[i]);
                    // Shows one slot for each good and hides the rest; for example, 2 goods show
                    // slots 1 and 2 and hide slots 3 and 4.
                    if (i < item.goods.Count)
                    {
                        gobj.SetActive(true);
                        MsgActGoodsCfg goods = item.goods[i];
                        // A new item info and item view are built for the slot each time the row
                        // is refilled.
                        AnyItemInfo temItem = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        temItem.FillData((RewardLibrary.AnyItemType)goods.type, goods.name, goods.count);
                        temItem.mDefaultOnPressEnable = true;
                        AnyItemUI tempAnyItemUI = new AnyItemUI(this, gobj, temItem);
                    }
                    else
                    {
                        gobj.SetActive(false);
                    }
                }
                return;
            }
            CommonUtils.GetGameObject(go, mFightList).SetActive(true);
            CommonUtils.GetGameObject(go, mPHReward).SetActive(false);
            // The parallel lists are read at the same index, so guid, name, level and power must
            // be at least as long as rank, which set the row count.
            if (PlayState.mainPlayer.Id == mNonPersistenLogicMember.mMsgYYPlayerPowerRL.guid[index])
            {
                // Wraps the main player's own row in an NGUI colour tag so it stands out.
                CommonUtils.GetComponent<UILabel>(go, mPlayerName).text = string.Format("[FFD800]{0}[-]", mNonPersistenLogicMember.mMsgYYPlayerPowerRL.name[index]);
                CommonUtils.GetComponent<UILabel>(go, mPlayerLevel).text = string.Format("[FFD800]{0}[-]", mNonPersistenLogicMember.mMsgYYPlayerPowerRL.level[index]);
                CommonUtils.GetComponent<UILabel>(go, mPlayerFightValue).text = string.Format("[FFD800]{0}[-]", mNonPersistenLogicMember.mMsgYYPlayerPowerRL.power[index]);
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(go, mPlayerName).text = mNonPersistenLogicMember.mMsgYYPlayerPowerRL.name[index];
                CommonUtils.GetComponent<UILabel>(go, mPlayerLevel).text = mNonPersistenLogicMember.mMsgYYPlayerPowerRL.level[index].ToString();
                CommonUtils.GetComponent<UILabel>(go, mPlayerFightValue).text = mNonPersistenLogicMember.mMsgYYPlayerPowerRL.power[index].ToString();
            }
        }

        /// <summary>
        /// Fills the hero page from WJCfg, which Open looked up from the config's hero id.
        /// </summary>
        private void RefreshHeroDetal()
        {
            if (mNonPersistenLogicMember.IsOpenedHeroDetalVersion)
            {
                return;
            }
            // Hero card texture loads through the delayed asset manager rather than at once.
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(mUI2DBase, mHeroIcon), CallSuccessUI.GetKP(mNonPersistenLogicMember.WJCfg.uId), "KP_TY_Alpha", 1);

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mHeroZhiYe).text = mNonPersistenLogicMember.WJCfg.NewGetHeroDingWei();
            CommonUtils.GetComponent<UISprite>(mUI2DBase, mHeroZhiYeSpr).spriteName = mNonPersistenLogicMember.WJCfg.GetHeroJob();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mHeroDingWei).text = mNonPersistenLogicMember.WJCfg.mDingWeiDesc;
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mHeroJieShao).text = MovieManager.MovieTextFormatConvertToView(mNonPersistenLogicMember.WJCfg.mLifeDesc);
            // The description label is cleared, not filled.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mHeroMiaoSu).text = "";
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mHeroName).text = mNonPersistenLogicMember.WJCfg.strName;

            RefreshSkillUI(mNonPersistenLogicMember.WJCfg);

            // Set last, so the early return above only takes effect after a complete fill.
            mNonPersistenLogicMember.IsOpenedHeroDetalVersion = true;

        }

        /// <summary>
        /// Builds five skill slots: the normal skill, the first entry of mSkillA, mSkillB and
        /// mMingJiang, and the first passive in mBeiDongs. Each of those arrays needs at least one
        /// element.
        /// </summary>
        private void RefreshSkillUI(WuJiangPropertyCfg wjcfg)
        {
            uint[] cfg = new uint[] { wjcfg.uNormalSkillIndex, wjcfg.mSkillA[0], wjcfg.mSkillB[0], wjcfg.mMingJiang[0], wjcfg.mBeiDongs[0] };
            // The last slot is a passive, so it is looked up in the passive table instead of the
            // skill table.
            SkillBeiDongPropertyCfg beidongcfg = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(cfg[cfg.Length - 1]);
            for (int i = 0; i < cfg.Length; ++i)
            {
                SkillPropertyCfg skill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(cfg[i]);
                UISprite sp = CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mHeroSkill, i + 1));

                // Only slots 2 to 4 get an icon from the skill table here, and slot 5 gets the
                // passive icon; slot 1 gets no icon from this method.
                if (i < cfg.Length - 1 && i > 0)
                {
                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, sp, skill.uIconAtlasName, skill.uIconSpriteName, 2);
                };
                if (i == cfg.Length - 1)
                {
                    Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(this, sp, beidongcfg.mIconAtlasName, beidongcfg.mIconSpriteName, 2);
                }

                // AddComponent adds a new collider on every call, which is why RefreshHeroDetal
                // runs only once per opening.
                BoxCollider box = sp.transform.gameObject.AddComponent<BoxCollider>();
                box.size = new Vector3(66, 66, 0);
                box.isTrigger = true;
                // onPress reports both press and release, and SkillTypeOnClick uses that to show
                // and close the tooltip.
                UIEventListener.Get(sp.transform.gameObject).onPress = this.SkillTypeOnClick;
            }
        }

        /// <summary>
        /// Shows a skill tooltip while a slot is pressed and closes it on release. The slot number
        /// comes from the object's name, and 5 is the passive.
        /// </summary>
        private void SkillTypeOnClick(GameObject go, bool state)
        {
            // Rebuilds the same five ids in the same order as RefreshSkillUI, so slot number minus
            // one indexes this array.
            uint[] cfg = new uint[] { mNonPersistenLogicMember.WJCfg.uNormalSkillIndex, mNonPersistenLogicMember.WJCfg.mSkillA[0], mNonPersistenLogicMember.WJCfg.mSkillB[0], mNonPersistenLogicMember.WJCfg.mMingJiang[0], mNonPersistenLogicMember.WJCfg.mBeiDongs[0] };

            // The first two returned values scale the attack and magic coefficients in the tooltip
            // numbers.
            float[] MagAndSearchTeamPos = CallSuccessUI.GetATTAndMagc(mNonPersistenLogicMember.WJCfg);
            float searchTeamPos = MagAndSearchTeamPos[0];
            float searchAddtionalTwo = MagAndSearchTeamPos[1];
            int index = int.Parse(go.name);
            string info;
            if (index != 5)
            {
                SkillPropertyCfg skill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(cfg[index - 1]);
                if (state)
                {
                    // Uses the second description entry when there is more than one, otherwise the
                    // first.
                    if (skill.strSkillDesc1.Count > 1)
                    {
                        info = skill.strSkillDesc1[1];
                    }
                    else
                    {
                        info = skill.strSkillDesc1[0];
                    }
                    int searchId = 0;
                    // A numeric description is a buff template id, and the buff's own description
                    // is formatted instead; any other text is itself a format string.
                    if (int.TryParse(info, out searchId))
                    {
                        Buff buffinfo = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)searchId);
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(string.Format(buffinfo.mBuffDesc,
                            Mathf.Abs((int)(searchTeamPos * buffinfo.attackxishu)),
                            Mathf.Abs((int)(searchAddtionalTwo * buffinfo.magicxishu)))), skill.strSkillName,
                            CallSuccessUI.SkillTypeStr[index - 1],
                            new Vector2(Input.mousePosition.x, Input.mousePosition.y),
                            0);
                    }
                    else
                    {
                        // Each value is multiplier times coefficient times hit count, truncated
                        // toward zero, then made positive; for example, 1000 × 0.5 × 3 gives 1500.
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(string.Format(info,
                            Mathf.Abs((int)(searchTeamPos * skill.mAttackPowerInc_1 * skill.iDamageCount)),
                            Mathf.Abs((int)(searchAddtionalTwo * skill.mMagicPowerInc_1 * skill.iDamageCount)),
                            Mathf.Abs((int)(searchTeamPos * skill.mAttackPowerInc_2 * skill.iDamageCount)),
                            Mathf.Abs((int)(searchAddtionalTwo * skill.mMagicPowerInc_2 * skill.iDamageCount)))), skill.strSkillName,
                            CallSuccessUI.SkillTypeStr[index - 1],
                            new Vector2(Input.mousePosition.x, Input.mousePosition.y),
                            0);
                    }
                }
                else
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Close();
                }
            }
            else
            {
                // The passive description is chosen before the press check, unlike the active
                // branch, which chooses it only on press.
                SkillBeiDongPropertyCfg skill = Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(cfg[index - 1]);
                if (skill.mStrSkillDesc2.Count > 1)
                {
                    info = skill.mStrSkillDesc2[1];
                }
                else
                {
                    info = skill.mStrSkillDesc2[0];
                }

                int searchId = 0;

                if (state)
                {
                    if (int.TryParse(info, out searchId))
                    {
                        Buff buffinfo = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)searchId);
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(string.Format(buffinfo.mBuffDesc,
                            Mathf.Abs((int)(searchTeamPos * buffinfo.attackxishu)),
                            Mathf.Abs((int)(searchAddtionalTwo * buffinfo.magicxishu)))), skill.mStrSkillName,
                            CallSuccessUI.SkillTypeStr[index - 1],
                            new Vector2(Input.mousePosition.x, Input.mousePosition.y),
                            0);
                    }
                    else
                    {
                        // Non-numeric passive text is shown without formatting any numbers into
                        // it.
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Showjineng(MovieManager.MovieTextFormatConvertToView(info), skill.mStrSkillName,
                            CallSuccessUI.SkillTypeStr[index - 1],
                            new Vector2(Input.mousePosition.x, Input.mousePosition.y),
                            0);
                    }
                }
                else
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Close();
                }
            }
        }

        //活动规则
        private void ActivityRule()
        {
        }

        /// <summary>
        /// Clones a template for one rule entry: type 1 is a title label, 2 is a texture with a
        /// matching "_Alpha" alpha texture sized to the image, 3 is a text label, and any other
        /// type is a separator. The clone is then appended to the rule table.
        /// </summary>
        private void RefresRuleItem(BaoDianCommonInfo info)
        {
            GameObject gg;
            if (info.ShuXingType == 1)
            {
                gg = GameObject.Instantiate(mNonPersistenLogicMember.BaoDianTitle) as GameObject;
                gg.GetComponent<UILabel>().text = info.CommonInfo;
            }
            else if (info.ShuXingType == 2)
            {
                gg = GameObject.Instantiate(mNonPersistenLogicMember.BaoDianTexture) as GameObject;
                CommonUtils.SetUIMainTexture(gg.GetComponentInChildren<UITexture>(), info.CommonInfo);
                CommonUtils.SetUIAlphaTexture(gg.GetComponentInChildren<UITexture>(), info.CommonInfo + "_Alpha");
                CommonUtils.AdjustSizeByResoruce(gg.GetComponentInChildren<UITexture>());
            }
            else if (info.ShuXingType == 3)
            {
                gg = GameObject.Instantiate(mNonPersistenLogicMember.ShowWenZi) as GameObject;
                gg.GetComponent<UILabel>().text = info.CommonInfo;
            }
            else
            {
                gg = GameObject.Instantiate(mNonPersistenLogicMember.FenGeXian) as GameObject;
            }
            CommonUtils.AddChild(mNonPersistenLogicMember.GameObjTable, gg);
        }

        /// <summary>
        /// Fills the player's own power line and the reward hint from desc2 in the config.
        /// </summary>
        private void RefreshMyFightPow()
        {
            int fightValue = PlayState.mainPlayer.mCompleteMember.MaxFightPow;

            CommonUtils.GetComponent<UILabel>(mUI2DBase, mRewardTiShi).text = string.Format(StrTable.getStr(100522, "Code.txt"), mNonPersistenLogicMember.ActCfg.yy_act_playerpower_RL.desc2);

            if (mNonPersistenLogicMember.mMsgYYPlayerPowerRL != null)
            {
                // Looks for the main player's guid in the rank message. If found, the power from
                // the rank list and the on-rank text are shown.
                for (int i = 0; i < mNonPersistenLogicMember.mMsgYYPlayerPowerRL.guid.Count; ++ i )
                {
                    if (PlayState.mainPlayer.Id == mNonPersistenLogicMember.mMsgYYPlayerPowerRL.guid[i])
                    {
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mMyFightPow).text = mNonPersistenLogicMember.mMsgYYPlayerPowerRL.power[i].ToString();
                        CommonUtils.GetComponent<UILabel>(mUI2DBase, mIsInRankLabel).text = StrTable.getStr(100523, "Code.txt");
                        return;
                    }
                }
            }
            // Reached when the player is not listed or there is no rank message; shows the live
            // MaxFightPow with the not-on-rank text.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mMyFightPow).text = fightValue.ToString();
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mIsInRankLabel).text = StrTable.getStr(100524, "Code.txt");
        }

        //关闭UI
        public override void Close()
        {
            // Closing a panel that is not open does nothing, so repeated close clicks are
            // harmless.
            if (mState == UIModulesState.open)
            {
                // Updates stop before the state is dropped, because Update reads it without a null
                // check.
                UnRegistUpdate();
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                // The UI is destroyed and its reference cleared, so the next Open builds a new
                // one.
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Passed to the event receiver in Init; it returns false for every event.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            return false;
        }

        /// <summary>
        /// Updates the countdown to EndTime every frame. The days label uses a string table format,
        /// and the hours label shows hh:mm:ss of the part left after whole days.
        /// </summary>
        public override void Update(float deltaTime)
        {
            //时间相关
            mNonPersistenLogicMember.mToTalTimes = mNonPersistenLogicMember.EndTime - CommonUtils.TimeNow;
            // For example, 1 day 2 h 3 min 4 s left gives days 1 and "02:03:04". Once the time has
            // passed, both labels show zero.
            if (mNonPersistenLogicMember.mToTalTimes.TotalSeconds > 0)
            {
                mNonPersistenLogicMember.mDaysLabel.text = string.Format(StrTable.getStr(100089, "Code.txt"), mNonPersistenLogicMember.mToTalTimes.Days);
                mNonPersistenLogicMember.mHoursLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", mNonPersistenLogicMember.mToTalTimes.Hours, mNonPersistenLogicMember.mToTalTimes.Minutes, mNonPersistenLogicMember.mToTalTimes.Seconds);
                return;
            }
            mNonPersistenLogicMember.mDaysLabel.text = string.Format(StrTable.getStr(100089, "Code.txt"), 0);
            mNonPersistenLogicMember.mHoursLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}", 0, 0, 0);
        }

        /// <summary>
        /// Close button handler; it goes through Close so the open-state check applies.
        /// </summary>
        private void CloseOnClick(GameObject go)
        {
            Close();
        }
    }
}
