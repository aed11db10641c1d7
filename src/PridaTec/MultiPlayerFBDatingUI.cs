/*
 * Runs a lobby panel for one team instance, chosen by a relic config: it shows that instance's
 * monsters, drops and free heroes, polls the server for the open teams and lets the player create,
 * quick-join or enter a team. Init and UnInit own the persistent parts (the team-list network
 * handler and the chat hyperlink event receiver), while Open and Close own a
 * NonPersistenLogicMember that holds every item view, pooled house object and the latest team list
 * for one opening. While open, Update asks for the team list about every ten seconds,
 * OnNET_CCMsgUpdateTeamList fills a UIWrapContent list, and WrapCallBack and RefreshHouse draw
 * each recycled row. Button handlers send MsgTeamOpt requests, and RequestTeamOpt_Ret reacts to
 * the results, closing this panel and opening MultiPlayerHouseUI when a team is created or
 * updated. OnEvent handles chat hyperlinks for activities, guilds and team invites whether or not
 * the panel is open.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class MultiPlayerFBDatingUI : BaseUI
    {
        /// <summary>
        /// Holds all the state that lives only between Open and Close; Open creates a fresh one
        /// each time and Close calls Destory and drops it, so nothing here survives a reopen.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// The relic config passed to Open; its mID is the target id sent in team-list, create
            /// and quick-enter requests.
            /// </summary>
            public RelicCfg mRelicCfg = null;
            /// <summary>
            /// Info lists returned by the config managers; Destory hands each entry back to
            /// AnyItemInfoManager before dropping the list.
            /// </summary>
            public List<AnyItemInfo> mGuaiWuItemInfo = null;
            public List<AnyItemInfo> mDropItemInfo = null;
            public List<AnyItemInfo> mFreeWuJiangItemInfo = null;
            /// <summary>
            /// View wrappers for the three rows of icons built in Open; each wraps an instantiated
            /// item prefab and is destroyed in Destory.
            /// </summary>
            public List<AnyItemUI> mGuaiWuItemUI = new List<AnyItemUI>();
            public List<AnyItemUI> mDropItemUI = new List<AnyItemUI>();
            public List<AnyItemUI> mFreeWuJiangItemUI = new List<AnyItemUI>();
            /// <summary>
            /// Starts at 10 so that the first Update after Open pushes it past the threshold and
            /// asks for the team list at once instead of waiting ten seconds.
            /// </summary>
            public float mRefreshTeamListTimeDelta = 10.0f;
            /// <summary>
            /// Placeholder shown when the team list is empty; created lazily the first time an
            /// empty list arrives and only toggled after that.
            /// </summary>
            public GameObject mNullHouseObj = null;
            /// <summary>
            /// Every AnyItemInfo that RefreshHouse creates for hero slots is added here so Destory
            /// can release them all; rows redraw often, so this list keeps growing until Close.
            /// </summary>
            public List<AnyItemInfo> mAllAnyItemInfo = new List<AnyItemInfo>();
            /// <summary>
            /// Maps each house row object to its three slot views, so a recycled row reuses its
            /// AnyItemUI objects and only refreshes their info.
            /// </summary>
            public Dictionary<GameObject, List<AnyItemUI>> mAllHouseWuJiangItems = new Dictionary<GameObject, List<AnyItemUI>>();
            /// <summary>
            /// Pool of house row objects, at most five, created on demand in
            /// OnNET_CCMsgUpdateTeamList and reused on later updates.
            /// </summary>
            public List<GameObject> mHouseObj = new List<GameObject>();
            /// <summary>
            /// Maps a row's enter button to the team index that row currently shows; WrapCallBack
            /// writes it and EnterHouseOnClick reads it, because rows are recycled and their
            /// position in the pool says nothing about which team they show.
            /// </summary>
            public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
            /// <summary>
            /// Last team list from the server; WrapCallBack and EnterHouseOnClick index into its
            /// oneTeam list.
            /// </summary>
            public MsgTeamList mMsgTeamList = null;
            /// <summary>
            /// Releases everything the opening created: item infos go back to AnyItemInfoManager,
            /// item views are destroyed, pooled house objects are destroyed immediately, and the
            /// lists are cleared; the UI lists are set to null, so the holder cannot be reused
            /// after this.
            /// </summary>
            public void Destory()
            {
                mRelicCfg = null;
                mNullHouseObj = null;
                if (null != mGuaiWuItemInfo)
                {
                    for (int i = 0;
                         i < mGuaiWuItemInfo.Count;
                         ++i)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mGuaiWuItemInfo[i]);
                    }
                    mGuaiWuItemInfo.Clear();
                    mGuaiWuItemInfo = null;
                }
                if (null != mDropItemInfo)
                {
                    for (int i = 0;
                         i < mDropItemInfo.Count;
                         ++i)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mDropItemInfo[i]);
                    }
                    mDropItemInfo.Clear();
                    mDropItemInfo = null;
                }
                if (null != mFreeWuJiangItemInfo)
                {
                    for (int i = 0;
                         i < mFreeWuJiangItemInfo.Count;
                         ++i)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mFreeWuJiangItemInfo[i]);
                    }
                    mFreeWuJiangItemInfo.Clear();
                    mFreeWuJiangItemInfo = null;
                }
                for (int i = 0;
                     i < mGuaiWuItemUI.Count;
                     ++i)
                {
                    mGuaiWuItemUI[i].Destory();
                }
                mGuaiWuItemUI.Clear();
                mGuaiWuItemUI = null;
                for (int i = 0;
                     i < mDropItemUI.Count;
                     ++i)
                {
                    mDropItemUI[i].Destory();
                }
                mDropItemUI.Clear();
                mDropItemUI = null;
                for (int i = 0;
                     i < mFreeWuJiangItemUI.Count;
                     ++i)
                {
                    mFreeWuJiangItemUI[i].Destory();
                }
                mFreeWuJiangItemUI.Clear();
                mFreeWuJiangItemUI = null;
                for (int i = 0;
                     i < mAllAnyItemInfo.Count;
                     ++i)
                {
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mAllAnyItemInfo[i]);
                }
                mAllAnyItemInfo.Clear();
                mAllAnyItemInfo = null;
                // Each row's slot views are destroyed here; the row GameObjects themselves are
                // destroyed in the loop over mHouseObj below.
                var itemUIEnumerator = mAllHouseWuJiangItems.GetEnumerator();
                while (itemUIEnumerator.MoveNext())
                {
                    for (int i = 0; i < itemUIEnumerator.Current.Value.Count; ++i)
                    {
                        itemUIEnumerator.Current.Value[i].Destory();
                    }
                    itemUIEnumerator.Current.Value.Clear();
                }
                mAllHouseWuJiangItems.Clear();
                for (int i = 0;
                     i < mHouseObj.Count;
                     ++i)
                {
                    // DestroyImmediate removes the pooled rows in this same call rather than at
                    // the end of the frame.
                    GameObject.DestroyImmediate(mHouseObj[i]);
                }
                mHouseObj.Clear();
                mMsgTeamList = null;
            }
        }
        private class PersistenLogicMember
        {
        }
        /// <summary>
        /// Null whenever the panel is not open; Update and the handlers that check mState rely on
        /// that check before touching it.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        /// <summary>
        /// Created in Init and kept for the module's lifetime; it carries no state.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember = null;
        /// <summary>
        /// Wraps OnEvent; created in Init and released in UnInit after unregistering.
        /// </summary>
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Prefab name passed to Create2DUI; the paths below are child paths under the created UI
        /// root.
        /// </summary>
        private string mName = "TuiDuiFBDaTing";
        private string mFBName = "RightCenter/FBName";
        private string mFBTypeName = "RightCenter/FBLeiXingMiaoShu";
        private string mFBDescribe = "RightCenter/MiaoShu";
        private string mCreateHouse = "RightCenter/LeiRong/CJFJ";
        private string mQuickEnter = "RightCenter/LeiRong/KSJR";
        private string mShengYuJiangliCiShu = "RightCenter/JiangLiShengYuCiShu";
        private string mAnyItemRoot = "RightCenter/LeiRong";
        /// <summary>
        /// Prefab instantiated for every monster, drop and free hero icon in Open.
        /// </summary>
        private string mAnyItem = "TuiDuiFBDaTingItem";
        private string mNullHouse = "TuiDuiFBDaTingNULL";
        private string mNullHouseParentNode = "LeftCenter";
        /// <summary>
        /// Prefab for one team row in the scrolling list; mHouseName through mHouseStarRoot are
        /// child paths inside it.
        /// </summary>
        private string mHouseItem = "FangJianItem";
        private string mHouseName = "Name";
        private string mHousePlayerCount = "ShuLiang";
        private string mHouseFull = "FJYM";
        /// <summary>
        /// Format strings filled with a slot number from 1 to 3 in RefreshHouse.
        /// </summary>
        private string mHouseWuJiang = "WuJiang{0}";
        private string mHouseWuJiangIcon = "WuJiang{0}/Icon";
        private string mEnterHouse = "JianRuFJ";
        private string mHouseStarRoot = "WuJiang{0}/Star";
        /// <summary>
        /// The child that holds the UIWrapContent; its parent carries the UIScrollView reset after
        /// each list update.
        /// </summary>
        private string mWrap = "LeftCenter/Wrap";

        /// <summary>
        /// Empty hooks called from Open and Close; the panel has no per-opening events yet.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
        }
        private void UnRegistNonPersistenEvent()
        {
        }
        /// <summary>
        /// The hyperlink event is registered from Init, so OnEvent runs even while this panel is
        /// closed.
        /// </summary>
        private void RegistPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_CHAT_UI_HYPERLINK_CLICKED);
        }
        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_CHAT_UI_HYPERLINK_CLICKED);
        }
        /// <summary>
        /// Registers the team-list network handler and the event receiver once per module lifetime;
        /// Open and Close must run between Init and UnInit.
        /// </summary>
        public override void Init()
        {
            // OnNET_CCMsgUpdateTeamList is bound to the update message here and checks mState
            // itself, so messages that arrive while the panel is closed are ignored.
            Singleton<NetMsgGlobalHandler>.GetSingleton().RegisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CCMsgUpdateTeamList, OnNET_CCMsgUpdateTeamList, typeof(MsgTeamList));
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        /// <summary>
        /// Reverses Init; it does not close an open panel, so Close should run first if the panel
        /// is up.
        /// </summary>
        public override void UnInit()
        {
            Singleton<NetMsgGlobalHandler>.GetSingleton().UnregisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CCMsgUpdateTeamList);
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        /// <summary>
        /// Builds the panel for one relic: registers the back button, creates the UI, binds the two
        /// buttons, fills labels and icon rows when the region and drop configs exist, then shows
        /// the panel and starts updates. Calling it while already open does nothing.
        /// </summary>
        public void Open(RelicCfg relicCfg)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            
            // The TopUI back button calls CloseOnClick, which asks the server to stop the list
            // rather than closing directly; Close unregisters this back event.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseOnClick, relicCfg.GetRelicTypeDesc(), null);

            // A fresh state holder per opening; Close destroys it, so every field starts at its
            // default.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mRelicCfg = relicCfg;
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mCreateHouse), ShineType.Normal, new UIEventListener.VoidDelegate[] { CreateTeamOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mQuickEnter), ShineType.Normal, new UIEventListener.VoidDelegate[] { QuickEnter });

            // The relic's mParam holds the region id as text; it names the region config and,
            // multiplied by 10 plus 1, the drop config, e.g. id 205 reads drop config 2051.
            uint mID = Convert.ToUInt32(relicCfg.mParam);
            RegionPropertyCfg cfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mID);
            RegionDropPropertyCfg dropCfg = Singleton<RegionDropPropertyCfgMgr>.GetSingleton().GetPropertyCfg(((int)mID) * 10 + 1);
            // If either config is missing the labels and icon rows stay as the prefab left them,
            // but the panel still opens and the team list still loads.
            if (null != cfg && null != dropCfg)
            {
                CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject, mFBName).text = cfg.mName;
                CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject, mFBTypeName).text = relicCfg.GetRelicTypeDesc();
                CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject, mFBDescribe).text = cfg.mDescribe;
                // The remaining-reward label reads left/daily limit, e.g. 2/3; it uses one color
                // tag when nothing is left (zero or below) and another otherwise.
                if (PlayState.mainPlayer.mCompleteMember.mRelicPlayTimeLeft <= 0)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject, mShengYuJiangliCiShu).text = String.Format("[FF0000FF]{0}/{1}", PlayState.mainPlayer.mCompleteMember.mRelicPlayTimeLeft, Singleton<GlobalSetup>.GetSingleton().mTeamRelicDailyCount);
                }
                else
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase.GameObject, mShengYuJiangliCiShu).text = String.Format("[00FF00FF]{0}/{1}", PlayState.mainPlayer.mCompleteMember.mRelicPlayTimeLeft, Singleton<GlobalSetup>.GetSingleton().mTeamRelicDailyCount);
                }
                // All three icon rows are parented under this node and placed by local position.
                Transform allViewItemParent = CommonUtils.GetTransform(mUI2DBase.GameObject, mAnyItemRoot);
                if (null != mNonPersistenLogicMember.mGuaiWuItemInfo)
                {
                    for (int i = 0;
                         i < mNonPersistenLogicMember.mGuaiWuItemInfo.Count;
                         ++i)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mGuaiWuItemInfo[i]);
                    }
                    mNonPersistenLogicMember.mGuaiWuItemInfo.Clear();
                    mNonPersistenLogicMember.mGuaiWuItemInfo = null;
                }
                // Monster infos for the region at the normal level; at most the first five are
                // shown.
                mNonPersistenLogicMember.mGuaiWuItemInfo = RegionPropertyCfgMgr.GetRegionMonster((int)cfg.mID, NetProto.EFBRegionLevel.EFBRL_NORMAL);
                int showMonsterCount = Mathf.Min(5, mNonPersistenLogicMember.mGuaiWuItemInfo.Count);
                // Index of the first boss after slot 0; stays 0 when there is none, and 0 is never
                // a boss index because slot 0 is always drawn as a normal monster.
                int bossIndex = 0;
                // Computes the x where the boss group starts: it adds 79 per slot up to the first
                // boss after slot 0. With normal, normal, boss it adds 79 twice, so -171.3 becomes
                // -13.3.
                float start = -171.3f;
                for (int i = 0;
                     i < showMonsterCount;
                     ++i)
                {
                    // A boss in slot 0 does not stop the count, matching the second loop, which
                    // never treats slot 0 as a boss.
                    if (mNonPersistenLogicMember.mGuaiWuItemInfo[i].mIsBoss && i!= 0)
                    {
                        break;
                    }
                    start += 79.0f;
                }
                for (int i = 0;
                     i < showMonsterCount;
                     ++i)
                {
                    // Normal icons sit at -182 plus 79 per slot on y 90; bosses start at the
                    // computed start and step 100.36 from the first boss on y 98.32 at scale
                    // 1.315. For normal, normal, boss, boss the x values are -182, -103, -13.3 and
                    // 87.06.
                    bool isBoss = mNonPersistenLogicMember.mGuaiWuItemInfo[i].mIsBoss && i != 0;
                    if (isBoss && 0 == bossIndex)
                    {
                        bossIndex = i;
                    }
                    // Each icon is a new instance of the shared item prefab, wrapped by an
                    // AnyItemUI that Destory later removes.
                    GameObject mObj = (GameObject)GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mAnyItem));
                    mObj.transform.parent = allViewItemParent;
                    mObj.transform.localPosition = new Vector3((!isBoss ? -182.0f : start) + (!isBoss ? 79.0f * i : 100.36f * (i - bossIndex)), isBoss ? 98.32f : 90.0f, 0.0f);
                    float scaleSize = (isBoss ? 1.315f : 1.0f);
                    mObj.transform.localScale = new Vector3(scaleSize, scaleSize, 1.0f);
                    mNonPersistenLogicMember.mGuaiWuItemUI.Add(new AnyItemUI(this, mObj, mNonPersistenLogicMember.mGuaiWuItemInfo[i]));
                }

                if (null != mNonPersistenLogicMember.mDropItemInfo)
                {
                    for (int i = 0;
                         i < mNonPersistenLogicMember.mDropItemInfo.Count;
                         ++i)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mDropItemInfo[i]);
                    }
                    mNonPersistenLogicMember.mDropItemInfo.Clear();
                    mNonPersistenLogicMember.mDropItemInfo = null;
                }
                // Drop preview infos from the drop config; up to five are laid out in one row at y
                // -10.7 with the same 79 spacing as normal monsters.
                mNonPersistenLogicMember.mDropItemInfo = dropCfg.GetDropViewInfo();
                int showDropCount = Mathf.Min(5, mNonPersistenLogicMember.mDropItemInfo.Count);
                for (int i = 0;
                     i < showDropCount;
                     ++i)
                {
                    GameObject mObj = (GameObject)GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mAnyItem));
                    mObj.transform.parent = allViewItemParent;
                    mObj.transform.localPosition = new Vector3(-182.0f + 79.0f * i, -10.7f, 0.0f);
                    mObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, mObj, mNonPersistenLogicMember.mDropItemInfo[i]));
                }

                if (null != mNonPersistenLogicMember.mFreeWuJiangItemInfo)
                {
                    for (int i = 0;
                         i < mNonPersistenLogicMember.mFreeWuJiangItemInfo.Count;
                         ++i)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mFreeWuJiangItemInfo[i]);
                    }
                    mNonPersistenLogicMember.mFreeWuJiangItemInfo.Clear();
                    mNonPersistenLogicMember.mFreeWuJiangItemInfo = null;
                }
                // Free-to-use hero infos from the relic; up to five are laid out at y -111.9.
                mNonPersistenLogicMember.mFreeWuJiangItemInfo = relicCfg.GetFreePlayHeroItemInfo();
                int showFreeWuJiangCount = Mathf.Min(5, mNonPersistenLogicMember.mFreeWuJiangItemInfo.Count);
                for (int i = 0;
                     i < showFreeWuJiangCount;
                     ++i)
                {
                    GameObject mObj = (GameObject)GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mAnyItem));
                    mObj.transform.parent = allViewItemParent;
                    mObj.transform.localPosition = new Vector3(-182.0f + 79.0f * i, -111.9f, 0.0f);
                    mObj.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                    mNonPersistenLogicMember.mFreeWuJiangItemUI.Add(new AnyItemUI(this, mObj, mNonPersistenLogicMember.mFreeWuJiangItemInfo[i]));
                }
            }

            // Shows this panel and hides the other UIs; Close undoes the hiding with
            // RestoreHideAll.
            mUI2DBase.Show("");
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);
            mState = UIModulesState.open;
            // RegistUpdate makes Update run each frame, which triggers the first team-list
            // request.
            RegistUpdate();
            RegistNonPersistenEvent();
            OpenPost();
        }
        /// <summary>
        /// Tears down an open panel in an order that matters: updates and events stop first so
        /// Update and handlers no longer touch the state holder, the state is destroyed while its
        /// objects still exist, then the 2D UI is removed and the back event released. Closing a
        /// panel that is not open does nothing.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                // Clears the invite panel's per-friend invite history whenever this lobby closes.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBInviteUI>().mPersistenLogicMember.mFriendsInviteTimes.Clear();
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                ClosePost();
            }
        }
        /// <summary>
        /// Handles chat hyperlink clicks in three independent blocks; each re-parses the link type
        /// from the event and acts only on its own type. It returns false on every path.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch( evt.GetName() )
            {
                case EEventName.EN_CHAT_UI_HYPERLINK_CLICKED:
                    {
                        {//活動超链接
                            int tID;
                            // A type value that does not parse as an int skips this block.
                            if (int.TryParse(Convert.ToString(evt.GetParam(ChatContent.hyperLinkTypeEventParam)), out tID) && ((int)HyperLinkType.EHLT_HuoDong) == tID)
                            {
                                // The link works only when the opening condition with this fixed
                                // id is met; otherwise the method returns without any message.
                                OpeningCondition openCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(22);
                                if (!CommonUtils.ReachCondition(openCondition.gKCondition, openCondition.levelCondition, openCondition.arenaStage, openCondition.victoryCount, false))
                                {
                                    return false;
                                }
                                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mState == UIModulesState.open)
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().Hide();
                                }
                                if (Region.getCurRegionType() == PublicEnum.ERegionType.ERT_MainCity)
                                {
                                    // The info parameter's first underscore-separated field is the
                                    // activity id.
                                    int activityID = Convert.ToInt32(Convert.ToString(evt.GetParam(ChatContent.hyperLinkInfoEventParam)).Split('_')[0]);
                                    YWChangJing ywCJ = null;
                                    ywCJ = Singleton<YWChangJingMgr>.GetSingleton().GetByID(activityID);
                                    // LimitDengji holds a level range as "min_max"; with "20_40",
                                    // level 15 gets one message, level 45 another, and level 25
                                    // opens the outdoor UI for the activity's region.
                                    string regionLevel = ywCJ.LimitDengji;
                                    int minLevel = int.Parse(regionLevel.Split('_')[0]);
                                    int maxLevel = int.Parse(regionLevel.Split('_')[1]);
                                    if (PlayState.mainPlayer.Attribute.mLevel < minLevel)
                                    {
                                        Event evtShort = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        evtShort.AddParam("MSG", StrTable.getStr(100722));
                                        Singleton<EventManager>.GetSingleton().PostEvent(evtShort);
                                    }
                                    else if (PlayState.mainPlayer.Attribute.mLevel > maxLevel)
                                    {
                                        Event evtShort = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        evtShort.AddParam("MSG", StrTable.getStr(100723));
                                        Singleton<EventManager>.GetSingleton().PostEvent(evtShort);
                                    }
                                    else
                                    {
                                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorMainUI>().Open(int.Parse(ywCJ.RegionID));
                                    }
                                }
                                else
                                {
                                    // Outside the main city the link only posts a short message.
                                    Event evtShort = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                    evtShort.AddParam("MSG", StrTable.getStr(100327));
                                    Singleton<EventManager>.GetSingleton().PostEvent(evtShort);
                                }
                            }
                        }
                        {//工会超链接
                            int tID;
                            // Guild links act only in the main city, and only when the opening
                            // condition with this fixed id is met; a failed check posts the
                            // required level and stops.
                            if (int.TryParse(Convert.ToString(evt.GetParam(ChatContent.hyperLinkTypeEventParam)), out tID) && ((int)HyperLinkType.EHLT_GuildInfo) == tID)
                            {
                                if (Region.getCurRegionType() == PublicEnum.ERegionType.ERT_MainCity)
                                {
                                    OpeningCondition openCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(14);
                                    if (!CommonUtils.ReachCondition(openCondition.gKCondition, openCondition.levelCondition, openCondition.arenaStage, openCondition.victoryCount, true))
                                    {
                                        Event evtShort = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        evtShort.AddParam("MSG", String.Format(StrTable.getStr(100724), openCondition.levelCondition));
                                        Singleton<EventManager>.GetSingleton().PostEvent(evtShort);
                                        return false;
                                    }
                                    Event evtShort1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG); 
                                    evtShort1.AddParam("MSG", StrTable.getStr(100725));
                                    Singleton<EventManager>.GetSingleton().PostEvent(evtShort1);

                                    // The info parameter is the guild id as an integer, sent as a
                                    // uint in a join request; the chat panel is then closed.
                                    int targetID = int.Parse(Convert.ToString(evt.GetParam(ChatContent.hyperLinkInfoEventParam)));
                                    NetProto.CMsgUnionGuid msg = new NetProto.CMsgUnionGuid();
                                    msg.UnionGuid = (uint)targetID;
                                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestJoinInUnion, msg);
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().Close();
                                }
                                else
                                {
                                    Event evtShort = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                    evtShort.AddParam("MSG", StrTable.getStr(100726));
                                    Singleton<EventManager>.GetSingleton().PostEvent(evtShort);
                                }
                            }
                        }
                        {//组队超链接
                            int tID;
                            // Team-invite links act only while the game is in the play state and
                            // the current region is the main city.
                            if (int.TryParse(Convert.ToString(evt.GetParam(ChatContent.hyperLinkTypeEventParam)), out tID) && ((int)HyperLinkType.EHLT_Invite_TeamPK) == tID)
                            {
                                if (GameStateType.GS_Play == Singleton<GameStateManager>.GetSingleton().CurrentState.GetStateType())
                                {
                                    if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ERT_MainCity)
                                    {
                                        OpeningCondition openCondition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(12);
                                        if (CommonUtils.ReachCondition(openCondition.gKCondition, openCondition.levelCondition, openCondition.arenaStage, openCondition.victoryCount, false))
                                        {
                                            // If a team room panel is already open, the player is
                                            // told so and nothing is sent.
                                            if (UIModulesState.open == Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().mState)
                                            {
                                                Event evtShort = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                evtShort.AddParam("MSG", StrTable.getStr(100727));
                                                Singleton<EventManager>.GetSingleton().PostEvent(evtShort);
                                            }
                                            else
                                            {
                                                // The info parameter has three underscore-separated
                                                // parts, team id, relic id and leader name; for
                                                // "12_3005_Leader" it asks about relic 3005.
                                                string paramStr = Convert.ToString(evt.GetParam(ChatContent.hyperLinkInfoEventParam));
                                                string[] infoStrings = paramStr.Split('_');
                                                int teamid = Convert.ToInt32(infoStrings[0]);
                                                int targetid = Convert.ToInt32(infoStrings[1]);
                                                string leadername = infoStrings[2];

                                                RelicCfg cfg = Singleton<RelicCfgManager>.GetSingleton().GetRelicCfg(targetid);
                                                if (null != cfg)
                                                {
                                                    uint mID = Convert.ToUInt32(cfg.mParam);
                                                    RegionPropertyCfg rpCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mID);
                                                    // The relic's open level is checked before the
                                                    // region config; if the region config is missing and
                                                    // the level is high enough, no dialog is shown.
                                                    if (PlayState.mainPlayer.Attribute.mLevel < cfg.mOpenLevel)
                                                    {
                                                        Event evtShort = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                        evtShort.AddParam("MSG", String.Format(StrTable.getStr(100728), cfg.mOpenLevel));
                                                        Singleton<EventManager>.GetSingleton().PostEvent(evtShort);
                                                    }
                                                    else if (null != rpCfg)
                                                    {
                                                        // The confirmation text shows the relic id divided
                                                        // by 1000, e.g. 3005 gives 3; of the three callbacks
                                                        // only the second sends the join request, the others
                                                        // just hide the box.
                                                        Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026),
                                                                                                            String.Format(StrTable.getStr(100729), leadername, rpCfg.mName, Convert.ToUInt32(cfg.mID) / 1000),
                                                                                                            "",
                                                                                                            StrTable.getStr(100096),
                                                                                                            StrTable.getStr(100176),
                                                                                                            (self) =>
                                                        {
                                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                                        },
                                                                                                            (self) =>
                                                        {
                                                            MsgTeamOpt msgTeamOpt = new MsgTeamOpt();
                                                            msgTeamOpt.opt = (int)PublicEnum.TeamOpt.TO_JOIN;
                                                            msgTeamOpt.teamid = teamid;
                                                            msgTeamOpt.targetid = targetid;
                                                            msgTeamOpt.teamtype = (int)PublicEnum.TeamType.TTE_Fuben;
                                                            // Joining also hides the chat panel if it is open.
                                                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msgTeamOpt, ENetSession.ENS_C2S);
                                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                                            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mState == UIModulesState.open)
                                                            {
                                                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().Hide();
                                                            }
                                                        },
                                                                                                            (self) =>
                                                        {
                                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                                        });
                                                    }
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        Event evtShort = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                        evtShort.AddParam("MSG", StrTable.getStr(100726));
                                        Singleton<EventManager>.GetSingleton().PostEvent(evtShort);
                                    }
                                }
                            }
                        }
                    }
                    break;
            }
            return false;
        }
        /// <summary>
        /// Counts time since the last request and asks for the team list each time the total passes
        /// ten seconds, then resets it to zero.
        /// </summary>
        public override void Update(float deltaTime)
        {
            mNonPersistenLogicMember.mRefreshTeamListTimeDelta += deltaTime;
            if (mNonPersistenLogicMember.mRefreshTeamListTimeDelta > 10.0f)
            {
                RequestTeamList();
                mNonPersistenLogicMember.mRefreshTeamListTimeDelta = 0.0f;
            }
        }
        /// <summary>
        /// Sends a close request for the team list instead of closing the panel; the panel itself
        /// only closes through Close, which RequestTeamOpt_Ret calls on TO_CLEAR, TO_CREATE or
        /// TO_UPDATE results.
        /// </summary>
        private void CloseOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            MsgTeamOpt msgTeamOpt = new MsgTeamOpt();
            msgTeamOpt.opt = (int)PublicEnum.TeamOpt.TO_RequestTeamList_Close;
            msgTeamOpt.teamtype = (int)PublicEnum.TeamType.TTE_Fuben;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msgTeamOpt, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Creates a team for the current relic, but only when at least one of the normal and team
        /// formations has heroes; otherwise a message box is shown and nothing is sent.
        /// </summary>
        private void CreateTeamOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            if (PlayState.mainPlayer.GetEmBattle(NetProto.eFormationType.FORMATION_TYPE_NORMAL).IsEmpty() &&
                PlayState.mainPlayer.GetEmBattle(NetProto.eFormationType.FORMATION_TYPE_TEAM_FB).IsEmpty())
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(
                        StrTable.getStr(100026),
                        StrTable.getStr(100324),
                        "",
                        StrTable.getStr(100028),
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }
                );
                return;
            }

            // The targetid is the relic id; the created team comes back through RequestTeamOpt_Ret
            // as TO_CREATE.
            MsgTeamOpt teamOpt = new MsgTeamOpt();
            teamOpt.opt = (int)PublicEnum.TeamOpt.TO_CREATE;
            teamOpt.targetid = mNonPersistenLogicMember.mRelicCfg.mID;
            teamOpt.teamtype = (int)PublicEnum.TeamType.TTE_Fuben;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, teamOpt, ENetSession.ENS_C2S);
        }
        /// <summary>
        /// Same formation check as CreateTeamOnClick, then sends TO_HOT_ADD for the relic to join
        /// any suitable team.
        /// </summary>
        private void QuickEnter(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (PlayState.mainPlayer.GetEmBattle(NetProto.eFormationType.FORMATION_TYPE_NORMAL).IsEmpty() &&
                  PlayState.mainPlayer.GetEmBattle(NetProto.eFormationType.FORMATION_TYPE_TEAM_FB).IsEmpty())
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(
                        StrTable.getStr(100026),
                        StrTable.getStr(100324),
                        "",
                        StrTable.getStr(100028),
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }
                );
                return;
            }

            MsgTeamOpt teamOpt = new MsgTeamOpt();
            teamOpt.opt = (int)PublicEnum.TeamOpt.TO_HOT_ADD;
            teamOpt.targetid = mNonPersistenLogicMember.mRelicCfg.mID;
            teamOpt.teamtype = (int)PublicEnum.TeamType.TTE_Fuben;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, teamOpt, ENetSession.ENS_C2S);
        }
        /// <summary>
        /// Handles team operation results. The first switch runs only while the panel is open, and
        /// the second runs in any state, so TO_UPDATE and TO_Invite are handled even when the lobby
        /// is closed.
        /// </summary>
        public void RequestTeamOpt_Ret(MsgOneTeamInfo msg)
        {
            if (mState == UIModulesState.open)
            {
                switch ((PublicEnum.TeamOpt)msg.Opt)
                {
                    case PublicEnum.TeamOpt.TO_CLEAR:
                        {
                            Close();
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_CREATE:
                        {
                            // The relic config is read before Close, because Close destroys the
                            // state holder that owns it.
                            RelicCfg cfg = mNonPersistenLogicMember.mRelicCfg;
                            Close();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().Open(msg, cfg);
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_Invite_OK:
                        {
                            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(
                                StrTable.getStr(100026),
                                String.Format(StrTable.getStr(100309)),
                                "",
                                StrTable.getStr(100028),
                                (self) =>
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                },
                                (self) =>
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }
                            );
                        }
                        break;
                    case PublicEnum.TeamOpt.TO_Invite_Refuse:
                        {
                            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(
                                StrTable.getStr(100026),
                                String.Format(StrTable.getStr(100310), msg.teamid),
                                "",
                                StrTable.getStr(100028),
                                (self) =>
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                },
                                (self) =>
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                }
                            );
                        }
                        break;
                }
            }

            switch ((PublicEnum.TeamOpt)msg.Opt)
            {
                case PublicEnum.TeamOpt.TO_UPDATE:
                    {
                        // Close does nothing when the panel is not open, so this case also opens
                        // the team room directly from elsewhere, provided the relic id in the
                        // message resolves.
                        Close();
                        RelicCfg relicCfg = Singleton<RelicCfgManager>.GetSingleton().GetRelicCfg(msg.targetid);
                        if (null != relicCfg)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().Open(msg, relicCfg);
                        }
                    }
                    break;
                case PublicEnum.TeamOpt.TO_Invite:
                    {
                        // Invites are only offered while in the main city; elsewhere they are
                        // dropped without any reply.
                        if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == PublicEnum.ERegionType.ERT_MainCity)
                        {
                            // Looks up the relic by the message's targetid and reads its region
                            // config for the name shown in the dialog.
                            RegionPropertyCfg propertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Convert.ToUInt32(Singleton<RelicCfgManager>.GetSingleton().GetRelicCfg(msg.targetid).mParam));
                            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026),
                                                                                String.Format(StrTable.getStr(100730), msg.leadername, propertyCfg.mName),
                                                                                "",
                                                                                StrTable.getStr(100096),
                                                                                StrTable.getStr(100176),
                                                                                (self) =>
                                                                                {
                                                                                    // The first and third callbacks both send
                                                                                    // TO_InviteRefuse to the inviting player, so
                                                                                    // dismissing the dialog declines the invite.
                                                                                    MsgTeamOpt teamOpt = new MsgTeamOpt();
                                                                                    teamOpt.opt = (int)PublicEnum.TeamOpt.TO_InviteRefuse;
                                                                                    teamOpt.targetplayerid = msg.optplayerid;
                                                                                    teamOpt.teamtype = (int)PublicEnum.TeamType.TTE_Fuben;
                                                                                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, teamOpt, ENetSession.ENS_C2S);
                                                                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                                },
                                                                                (self) =>
                                                                                {
                                                                                    // Accepting still needs heroes in the normal or team
                                                                                    // formation; with both empty a short message is
                                                                                    // shown and no join is sent, but the box still
                                                                                    // closes.
                                                                                    if (PlayState.mainPlayer.GetEmBattle(NetProto.eFormationType.FORMATION_TYPE_NORMAL).IsEmpty() &&
                                                                                        PlayState.mainPlayer.GetEmBattle(NetProto.eFormationType.FORMATION_TYPE_TEAM_FB).IsEmpty())
                                                                                    {
                                                                                        Event evtShort = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                                                        evtShort.AddParam("MSG", StrTable.getStr(100324));
                                                                                        Singleton<EventManager>.GetSingleton().PostEvent(evtShort);
                                                                                    }
                                                                                    else
                                                                                    {
                                                                                        MsgTeamOpt teamOpt = new MsgTeamOpt();
                                                                                        teamOpt.opt = (int)PublicEnum.TeamOpt.TO_JOIN;
                                                                                        teamOpt.teamid = msg.teamid;
                                                                                        teamOpt.teamtype = (int)PublicEnum.TeamType.TTE_Fuben;
                                                                                        teamOpt.targetid = msg.targetid;
                                                                                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, teamOpt, ENetSession.ENS_C2S);
                                                                                    }
                                                                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                                },
                                                                                (self) =>
                                                                                {
                                                                                    MsgTeamOpt teamOpt = new MsgTeamOpt();
                                                                                    teamOpt.opt = (int)PublicEnum.TeamOpt.TO_InviteRefuse;
                                                                                    teamOpt.targetplayerid = msg.optplayerid;
                                                                                    teamOpt.teamtype = (int)PublicEnum.TeamType.TTE_Fuben;
                                                                                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, teamOpt, ENetSession.ENS_C2S);
                                                                                    Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                                },
                                                                                null,
                                                                                true
                            );
                        }
                    }
                    break;
            }
        }
        /// <summary>
        /// Asks the server for the teams of the current relic; ignored unless the panel is open,
        /// because the relic comes from the state holder.
        /// </summary>
        private void RequestTeamList()
        {
            if (mState == UIModulesState.open)
            {
                MsgRequestTeamList msgTeamList = new MsgRequestTeamList();
                msgTeamList.targetid = mNonPersistenLogicMember.mRelicCfg.mID;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamList, msgTeamList, ENetSession.ENS_C2S);
            }
        }
        /// <summary>
        /// Rebuilds the team list whenever the server sends one. It detaches all rows from the wrap
        /// node, sets the wrap range from the team count, puts up to five pooled rows back under
        /// the node, resets the scroll view and lets UIWrapContent assign teams to rows through
        /// WrapCallBack. It always returns true.
        /// </summary>
        private bool OnNET_CCMsgUpdateTeamList(object inputStream)
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mMsgTeamList = inputStream as MsgTeamList;
                Transform wrapTransform = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrap);
                wrapTransform.DetachChildren();
                UIWrapContent wrapContent = wrapTransform.GetComponent<UIWrapContent>();
                // Indices run from -(count-1) up to 0, and WrapCallBack negates them; with 3 teams
                // the range is -2..0, mapping to teams 0, 1 and 2.
                wrapContent.minIndex = -mNonPersistenLogicMember.mMsgTeamList.oneTeam.Count + 1;
                wrapContent.maxIndex = 0;
                // The callback is attached only once, because the wrap component keeps it across
                // updates.
                if (null == wrapContent.onInitializeItem)
                {
                    wrapContent.onInitializeItem = WrapCallBack;
                }
                // At most five row objects exist at a time; UIWrapContent recycles them to show
                // any number of teams while scrolling.
                int showTeamCount = Mathf.Min(5, mNonPersistenLogicMember.mMsgTeamList.oneTeam.Count);
                for (int i = 0;
                     i < showTeamCount;
                     ++i)
                {
                    GameObject mObj = null;
                    // The pool grows one row at a time, so i equals the pool size exactly when row
                    // i has not been created yet; a new row gets its enter button bound to
                    // EnterHouseOnClick once, at creation.
                    if (i == mNonPersistenLogicMember.mHouseObj.Count)
                    {
                        mObj = (GameObject)GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mHouseItem));
                        mNonPersistenLogicMember.mHouseObj.Add(mObj);
                        Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mObj, ShineType.None);
                        Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mObj, mEnterHouse), ShineType.Normal, new UIEventListener.VoidDelegate[] { EnterHouseOnClick });
                    }
                    else
                    {
                        mObj = mNonPersistenLogicMember.mHouseObj[i];
                    }
                    CommonUtils.AddChild(wrapTransform.gameObject, mObj);
                    CommonUtils.VisableByRot(mObj, true);
                }
                // Pooled rows beyond the current team count are hidden, while their full marker
                // and enter button are made visible again.
                for (int i = mNonPersistenLogicMember.mMsgTeamList.oneTeam.Count; i < mNonPersistenLogicMember.mHouseObj.Count; ++i)
                {
                    CommonUtils.VisableByRot(mNonPersistenLogicMember.mHouseObj[i], false);
                    CommonUtils.VisableByRot(CommonUtils.GetGameObject(mNonPersistenLogicMember.mHouseObj[i], mHouseFull), true);
                    CommonUtils.VisableByRot(CommonUtils.GetGameObject(mNonPersistenLogicMember.mHouseObj[i], mEnterHouse), true);
                }
                // Resetting the scroll position and re-sorting makes UIWrapContent call
                // WrapCallBack for every visible row with the new data.
                wrapContent.gameObject.transform.parent.GetComponent<UIScrollView>().ResetPosition();
                wrapContent.SortBasedOnScrollMovement();
                // The placeholder is made once, on the first empty list, under the left node at a
                // fixed offset, and then only shown or hidden by team count.
                if (mNonPersistenLogicMember.mMsgTeamList.oneTeam.Count == 0 && null == mNonPersistenLogicMember.mNullHouseObj)
                {
                    mNonPersistenLogicMember.mNullHouseObj = (GameObject)GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mNullHouse));
                    CommonUtils.AddChild(CommonUtils.GetGameObject(mUI2DBase, mNullHouseParentNode), mNonPersistenLogicMember.mNullHouseObj);
                    mNonPersistenLogicMember.mNullHouseObj.transform.localPosition = new Vector3(102.0f, 27.0f, 0.0f);
                    mNonPersistenLogicMember.mNullHouseObj.transform.localScale = Vector3.one;
                }
                if (null != mNonPersistenLogicMember.mNullHouseObj)
                {
                    mNonPersistenLogicMember.mNullHouseObj.SetActive(mNonPersistenLogicMember.mMsgTeamList.oneTeam.Count == 0);
                }
            }
            return true;
        }
        /// <summary>
        /// Called by UIWrapContent when a row comes into view; realIndex is 0 or negative, so
        /// -realIndex is the team index. Indices beyond the list are skipped and the row keeps its
        /// old content.
        /// </summary>
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open && mNonPersistenLogicMember.mMsgTeamList.oneTeam.Count > -realIndex)
            {
                // Keyed by the row's enter button, the same object EnterHouseOnClick receives, so
                // the click resolves to the team this row shows now.
                mNonPersistenLogicMember.mItemRealIndex[CommonUtils.GetGameObject(go, mEnterHouse)] = -realIndex;
                RefreshHouse(go, mNonPersistenLogicMember.mMsgTeamList.oneTeam[-realIndex]);
            }
        }
        /// <summary>
        /// Draws one team row: leader name, player count out of 3, full marker or enter button, and
        /// three hero slots matched by each player's pos, from 1 to 3.
        /// </summary>
        private void RefreshHouse(GameObject obj, MsgOneTeamBaseInfo teamInfo)
        {
            CommonUtils.GetComponent<global::UILabel>(obj, mHouseName).text = String.Format(StrTable.getStr(100731), teamInfo.leadername);
            // A count of 3 is treated as full: the count text gets a different color tag, the full
            // marker shows and the enter button hides.
            CommonUtils.GetComponent<global::UILabel>(obj, mHousePlayerCount).text = String.Format("{0}{1}/{2}[-]", teamInfo.playerinfo.Count == 3 ? "[ff0000]" : "[ffffff]", teamInfo.playerinfo.Count, 3);
            CommonUtils.VisableByRot(CommonUtils.GetGameObject(obj, mHouseFull), teamInfo.playerinfo.Count == 3);
            CommonUtils.VisableByRot(CommonUtils.GetGameObject(obj, mEnterHouse), teamInfo.playerinfo.Count != 3);
            List<AnyItemUI> teamPlayerItem;
            // The first refresh of a row creates its slot view list; later refreshes on the
            // recycled row reuse it.
            if (!mNonPersistenLogicMember.mAllHouseWuJiangItems.TryGetValue(obj, out teamPlayerItem))
            {
                teamPlayerItem = new List<AnyItemUI>();
                mNonPersistenLogicMember.mAllHouseWuJiangItems.Add(obj, teamPlayerItem);
            }
            for (int i = 0; i < 3; ++i)
            {
                MsgTeamPlayerBaseInfo playerInfo = null;
                // Finds the player whose pos equals this slot number; a slot with no matching
                // player is drawn as empty.
                for (int j = 0; j < teamInfo.playerinfo.Count; ++j)
                {
                    if (teamInfo.playerinfo[j].pos == i+1)
                    {
                        playerInfo = teamInfo.playerinfo[j];
                        break;
                    }
                }
                AnyItemInfo wuJiangViewInfo = null;
                if (null != playerInfo)
                {
                    WuJiangPropertyCfg wuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)playerInfo.resid);
                    // A player whose hero config is missing skips the slot entirely, so the slot
                    // keeps whatever it showed before.
                    if (null == wuJiangCfg)
                    {
                        continue;
                    }
                    // The info is created through the manager and recorded in mAllAnyItemInfo,
                    // which owns it until Destory releases it.
                    wuJiangViewInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                    mNonPersistenLogicMember.mAllAnyItemInfo.Add(wuJiangViewInfo);
                    wuJiangCfg.ConvertBaseInfoToAnyItemInfo(wuJiangViewInfo);
                    // Star count is the highest star for the hero's quality, not the player's
                    // actual stars.
                    wuJiangViewInfo.mStarCount = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)wuJiangCfg.mPinZhi);
                    wuJiangViewInfo.mButtonType = (int)ShineType.None;

                    // Filled slots use a 58x58 icon and show the star row; empty slots below
                    // switch to a fixed frame and placeholder icon at 26x36 and hide the stars.
                    UISprite wuJiangIcon = CommonUtils.GetComponent<UISprite>(obj, String.Format(mHouseWuJiangIcon, i+1));
                    wuJiangIcon.width = 58;
                    wuJiangIcon.height = 58;
                    CommonUtils.GetGameObject(obj, String.Format(mHouseStarRoot, i+1)).SetActive(true);
                }
                else
                {
                    CommonUtils.SetIcon(CommonUtils.GetComponent<UISprite>(obj, String.Format(mHouseWuJiang, i+1)), "JiChuTuBiao", "TY_pinzhikuang06");

                    UISprite emptyFriendIcon = CommonUtils.GetComponent<UISprite>(obj, String.Format(mHouseWuJiangIcon, i + 1));
                    CommonUtils.SetIcon(emptyFriendIcon, "JiChuTuBiao", "ZDFB_wenhao");
                    emptyFriendIcon.width = 26;
                    emptyFriendIcon.height = 36;
                    CommonUtils.GetGameObject(obj, String.Format(mHouseStarRoot, i+1)).SetActive(false);
                }
                // Slot views are created on first use per row and refreshed afterwards; an empty
                // slot passes a null info.
                if (teamPlayerItem.Count < i + 1)
                {
                    teamPlayerItem.Add(new AnyItemUI(this, CommonUtils.GetGameObject(obj, String.Format(mHouseWuJiang, i+1)), wuJiangViewInfo));
                }
                else
                {
                    teamPlayerItem[i].Refresh(wuJiangViewInfo);
                }
            }
        }
        /// <summary>
        /// Enters the team shown by the clicked row. It needs heroes in the normal or team
        /// formation, and a stored index that still lies inside the current team list; a stale
        /// index sends nothing.
        /// </summary>
        private void EnterHouseOnClick(GameObject obj)
        {
            if (PlayState.mainPlayer.GetEmBattle(NetProto.eFormationType.FORMATION_TYPE_NORMAL).IsEmpty() &&
                  PlayState.mainPlayer.GetEmBattle(NetProto.eFormationType.FORMATION_TYPE_TEAM_FB).IsEmpty())
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(
                        StrTable.getStr(100026),
                        StrTable.getStr(100324),
                        "",
                        StrTable.getStr(100028),
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        (self) =>
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }
                );
                return;
            }

            int itemIndex;
            if (mNonPersistenLogicMember.mItemRealIndex.TryGetValue(obj, out itemIndex) && mNonPersistenLogicMember.mMsgTeamList.oneTeam.Count > itemIndex)
            {
                MsgTeamOpt teamOpt = new MsgTeamOpt();
                teamOpt.opt = (int)PublicEnum.TeamOpt.TO_ENTER;
                // Sends both the team's relic id and team id so the request names the exact team.
                teamOpt.targetid = mNonPersistenLogicMember.mMsgTeamList.oneTeam[itemIndex].targetid;
                teamOpt.teamid = mNonPersistenLogicMember.mMsgTeamList.oneTeam[itemIndex].teamid;
                teamOpt.teamtype = (int)PublicEnum.TeamType.TTE_Fuben;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, teamOpt, ENetSession.ENS_C2S);
            }
        }
    }
}
