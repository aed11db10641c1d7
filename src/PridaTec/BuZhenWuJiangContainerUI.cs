/*
 * Shows a scrollable grid of the player's WuJiangInfo entries for one formation, split into tabs
 * (all, plus four HeroJob filters), and reports the chosen entry by event. Open creates a fresh
 * NonPersistenLogicMember for the session, binds the tab buttons and builds the chosen tab's
 * container. Later tab switches hide the other containers and reuse any that are already built.
 * Each container filters and sorts its list once, then creates at most four pooled rows of four
 * slots, which UIWrapContent recycles through WrapCallBack as the list scrolls. Clicking a visible
 * slot closes the UI and then sends EN_BuZhenWuJiangContainerUI_CallBack; PersistenLogicMember
 * outlives Close, so the next Open can restore the last tab.
 */
#region using

using System.Collections.Generic;

#endregion


using ResourceControl;
using UnityEngine;
namespace PridaTec
{
    /// <summary>
    /// Lifetime is Init, then any number of Open/Close pairs, then UnInit. Init must run first,
    /// because Open reads mPersistenLogicMember and only Init creates it.
    /// </summary>
    public class BuZhenWuJiangContainerUI : BaseUI
    {
        /// <summary>
        /// Tab values double as indices into NonPersistenLogicMember.mWuJiangContainer. End (6)
        /// sizes that array, and the real tabs are 1 to 5.
        /// </summary>
        public enum TabType
        {
            None,
            All,
            Atk,
            Def,
            FuZhu,
            Hunter,
            End,
        }

        /// <summary>
        /// Per-tab state: the instantiated container, its filtered and sorted list, the pooled row
        /// objects, and the realIndex the wrap last gave each row.
        /// </summary>
        class WuJiangContainerInfo
        {
            public GameObject mWuJiangContainer = null;

            public List<WuJiangInfo> mAllWuJiang = new List<WuJiangInfo>();

            public List<GameObject> mWuJiangItems = new List<GameObject>();

            /// <summary>
            /// Filled in WrapCallBack and read in WuJiangOnClick to turn a clicked slot back into a
            /// list index. A row the wrap has never laid out has no entry, so clicks on it are
            /// ignored.
            /// </summary>
            public Dictionary<GameObject, int> mWuJiangItemRealIndex = new Dictionary<GameObject, int>();

            /// <summary>
            /// Slots per row. It is set to 4 when the container is built and serves as the stride
            /// in both index formulas.
            /// </summary>
            public int itemCountEveryLine = 0;

            public int mWuJiangCount = 0;

            /// <summary>
            /// Extra horizontal gap added to the 174.71 slot width when slots are placed inside a
            /// row.
            /// </summary>
            public float itemDis = 0;

            /// <summary>
            /// Drops the container reference and empties the collections; it destroys no GameObject
            /// itself.
            /// </summary>
            public void Destory()
            {
                mWuJiangContainer = null;
                mAllWuJiang.Clear();
                mWuJiangItems.Clear();
                mWuJiangItemRealIndex.Clear();
            }
        }

        string mUIName = "BuZhenWuJiangLiebiao";

        /// <summary>
        /// Paths of the five tab buttons under the UI root. TabsOnClick tells the buttons apart by
        /// the last path segment, which is the clicked object's name.
        /// </summary>
        string mAllBtn = @"YeQian/QuanBu";
        string mAtkBtn = @"YeQian/GongJi";
        string mDefBtn = @"YeQian/FangYu";
        string mFuZhuBtn = @"YeQian/FuZhu";
        string mHunterBtn = @"YeQian/LieRen";

        /// <summary>
        /// Sub-module name used for every tab's container. Wrap is the child that holds the
        /// UIWrapContent, and the item prefab is loaded per container and cloned into every slot.
        /// </summary>
        string mWuJiangContainerUI = @"BuZhenWuJiangLiebiaoRongQi";
        string mWuJiangContainerWrap = "Wrap";
        string mWuJiangItemName = @"BuZhenWuJiangLiebiaoItem";
        string mXianMian = @"XianMian";
        /// <summary>
        /// Exists only while the UI is open. Open creates it and Close destroys it and sets the
        /// field to null, which is why WrapCallBack and WuJiangOnClick check mState before touching
        /// it.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// An entry stays null until its tab is first shown.
            /// </summary>
            public WuJiangContainerInfo[] mWuJiangContainer = new WuJiangContainerInfo[(int)TabType.End];

            public TabType mCurTabType = TabType.None;

            public NetProto.eFormationType meFormationType;

            public List<WuJiangInfo> mWuJiangs = null;

            public object mUserData = null;

            /// <summary>
            /// Zero means no container has been built yet this session. After the first build it
            /// holds that panel's depth, and later containers copy it so every tab draws at the
            /// same depth.
            /// </summary>
            public int mContainerPanelDepth = 0;

            /// <summary>
            /// AnyItemInfo entries are handed back to AnyItemInfoManager on Destory. mAllAnyItemUI
            /// holds one AnyItemUI per slot, keyed by the slot object, added as rows are built.
            /// </summary>
            public Dictionary<GameObject, AnyItemInfo> mAllAnyItemInfo = new Dictionary<GameObject, AnyItemInfo>();
            public Dictionary<GameObject, AnyItemUI> mAllAnyItemUI = new Dictionary<GameObject, AnyItemUI>();
            /// <summary>
            /// Overwritten with the depth of the ItemPanelDepth panel each time a container is
            /// built.
            /// </summary>
            public int mItemPanelDepth = 1;
            /// <summary>
            /// Clears each built container, returns AnyItemInfo objects to their manager and
            /// destroys every AnyItemUI. Afterwards mWuJiangContainer is null, so the instance must
            /// not be reused.
            /// </summary>
            public void Destory()
            {
                for (int i = 0; i < mWuJiangContainer.Length; ++i)
                {
                    if (mWuJiangContainer[i] != null)
                    {
                        mWuJiangContainer[i].Destory();
                    }
                }

                mWuJiangContainer = null;

                mWuJiangs = null;

                foreach (var deData in mAllAnyItemInfo)
                {
                    AnyItemInfoManager.GetSingleton().DeleteAnyItemInfo(deData.Value);
                }
                
                mAllAnyItemInfo.Clear();

                foreach (var pair in mAllAnyItemUI)
                {
                    pair.Value.Destory();
                }
                mAllAnyItemUI.Clear();
            }
        }

        NonPersistenLogicMember mNonPersistenLogicMember = null;

        /// <summary>
        /// State kept across Open/Close cycles.
        /// </summary>
        public class PersistenLogicMember
        {
            /// <summary>
            /// uint.MaxValue means no hero is pinned. When set, a matching config uId is moved to
            /// the front of each container list as it is built. Close resets it to uint.MaxValue.
            /// </summary>
            public uint mSpecifiedWuJiangID = uint.MaxValue;
            /// <summary>
            /// Tab used when Open is given TabType.None; Close stores the tab that was current.
            /// </summary>
            public TabType mLastTabType = TabType.All;
        }

        public PersistenLogicMember mPersistenLogicMember = null;

        EventReceiver mEventReceiver = null;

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

        public override void  Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Ignored while already open. A type of None reopens the tab saved by the last Close, or
        /// All before any Close. The caller's list is kept by reference and filtered when each tab
        /// is first built.
        /// </summary>
        public void Open(TabType type, List<WuJiangInfo> WuJiangs, object userData, NetProto.eFormationType emType)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mNonPersistenLogicMember.mCurTabType = type == TabType.None ? mPersistenLogicMember.mLastTabType : type;
            mNonPersistenLogicMember.meFormationType = emType;
            mNonPersistenLogicMember.mWuJiangs = WuJiangs;
            mNonPersistenLogicMember.mUserData = userData;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);

            // All five buttons get the same handler; TabsOnClick works out the tab from the
            // clicked object's name.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAllBtn).gameObject, 0, new UIEventListener.VoidDelegate[] { TabsOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAtkBtn).gameObject, 0, new UIEventListener.VoidDelegate[] { TabsOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDefBtn).gameObject, 0, new UIEventListener.VoidDelegate[] { TabsOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mFuZhuBtn).gameObject, 0, new UIEventListener.VoidDelegate[] { TabsOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHunterBtn).gameObject, 0, new UIEventListener.VoidDelegate[] { TabsOnClick });

            mUI2DBase.Show("");

            // With firstTime true only the chosen tab's sprite is set, and the other tabs keep the
            // prefab's art.
            RefreshSelectTabs(mNonPersistenLogicMember.mCurTabType, true);

            // mState becomes open only after this build, so any WrapCallBack that fires during it
            // returns without filling slots.
            OpenSelectOper(mNonPersistenLogicMember.mCurTabType);

            mState = UIModulesState.open;

            RegistNonPersistenEvent();
            // Hooks the top bar's back action to CloseOnClick; Close unregisters it.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseOnClick, StrTable.getStr(100378, "Code.txt"), null);

            OpenPost();
        }

        /// <summary>
        /// Does nothing unless open. It saves the current tab and clears the pinned hero before it
        /// drops the session state and destroys the 2D UI.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                mPersistenLogicMember.mSpecifiedWuJiangID = uint.MaxValue;
                mPersistenLogicMember.mLastTabType = mNonPersistenLogicMember.mCurTabType;

                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                ClosePost("");
            }
        }

        private bool OnEvent(Event evt)
        {
            return false;
        }

        public override void Update(float deltaTime)
        {
            
        }

        /// <summary>
        /// Back action: it closes first and then announces the close by event, so listeners see the
        /// UI already shut.
        /// </summary>
        void CloseOnClick(UnityEngine.GameObject obj)
        {
            Close();

            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_BuZhenWuJiangContainerUI_CLOSEONCLICK);
            EventManager.GetSingleton().SendEvent(evt);
        }

        /// <summary>
        /// Maps the clicked tab object's name to a TabType, then restyles the tabs and shows that
        /// tab's container.
        /// </summary>
        void TabsOnClick(GameObject obj)
        {
            TabType selType = TabType.None;

            if (obj.name.Equals("QuanBu"))
            {
                selType = TabType.All;
            }
            else if (obj.name.Equals("GongJi"))
            {
                selType = TabType.Atk;
            }
            else if (obj.name.Equals("FangYu"))
            {
                selType = TabType.Def;
            }
            else if (obj.name.Equals("FuZhu"))
            {
                selType = TabType.FuZhu;
            }
            else if (obj.name.Equals("LieRen"))
            {
                selType = TabType.Hunter;
            }

            mNonPersistenLogicMember.mCurTabType = selType;

            RefreshSelectTabs(selType, false);
            OpenSelectOper(selType);
        }

        /// <summary>
        /// Gives each tab the selected sprite (PHB_liebiaoanniu02) or the unselected one
        /// (PHB_liebiaoanniu01).
        /// </summary>
        void RefreshSelectTabs(TabType type, bool firstTime)
        {
            if (!firstTime || type == TabType.All)
            {
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mAllBtn), type == TabType.All ? "PHB_liebiaoanniu02" : "PHB_liebiaoanniu01");
            }

            if (!firstTime || type == TabType.Atk)
            {
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mAtkBtn), type == TabType.Atk ? "PHB_liebiaoanniu02" : "PHB_liebiaoanniu01");
            }

            if (!firstTime || type == TabType.Def)
            {
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mDefBtn), type == TabType.Def ? "PHB_liebiaoanniu02" : "PHB_liebiaoanniu01");
            }

            if (!firstTime || type == TabType.FuZhu)
            {
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mFuZhuBtn), type == TabType.FuZhu ? "PHB_liebiaoanniu02" : "PHB_liebiaoanniu01");
            }

            if (!firstTime || type == TabType.Hunter)
            {
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mHunterBtn), type == TabType.Hunter ? "PHB_liebiaoanniu02" : "PHB_liebiaoanniu01");
            }
        }

        /// <summary>
        /// Hides every built container except the chosen one, then shows or builds the chosen one.
        /// GetValues returns None through End in value order, so the loop visits indices 1 to 5,
        /// and each index equals its enum value.
        /// </summary>
        void OpenSelectOper(TabType type)
        {
            var arr = System.Enum.GetValues(typeof(TabType));
            for (int i = (int)TabType.All; i < arr.LongLength - 1; ++i)
            {
                TabType tType = (TabType)arr.GetValue(i);

                if (tType != type)
                {
                    if (mNonPersistenLogicMember.mWuJiangContainer[(int)tType] != null)
                    {
                        CommonUtils.VisableByRot(mNonPersistenLogicMember.mWuJiangContainer[(int)tType].mWuJiangContainer, false);
                    }
                }
            }

            CheckWuJiangContainerInstance(type);
        }

        /// <summary>
        /// The first visit to a tab builds its container; later visits only make it visible again.
        /// </summary>
        void CheckWuJiangContainerInstance(TabType type)
        {
            if (mNonPersistenLogicMember.mWuJiangContainer[(int)type] == null)
            {
                WuJiangContainerInfo tiWuJiangContainerInfo = new WuJiangContainerInfo();
                mNonPersistenLogicMember.mWuJiangContainer[(int)type] = tiWuJiangContainerInfo;

                // The last argument is true only for the first container built in this session.
                tiWuJiangContainerInfo.mWuJiangContainer = mUI2DBase.AddSubModule(mWuJiangContainerUI, mWuJiangContainerUI, null, mNonPersistenLogicMember.mContainerPanelDepth == 0);

                if (mNonPersistenLogicMember.mContainerPanelDepth != 0)
                {
                    tiWuJiangContainerInfo.mWuJiangContainer.GetComponent<UIPanel>().depth = mNonPersistenLogicMember.mContainerPanelDepth;
                }

                if (mNonPersistenLogicMember.mContainerPanelDepth == 0)
                {
                    mNonPersistenLogicMember.mContainerPanelDepth = tiWuJiangContainerInfo.mWuJiangContainer.GetComponent<UIPanel>().depth;
                }

                // Each container is placed at a fixed offset of 12 on y with unit scale.
                tiWuJiangContainerInfo.mWuJiangContainer.transform.localPosition = new Vector3(0f, 12f, 0f);
                tiWuJiangContainerInfo.mWuJiangContainer.transform.localScale = new Vector3(1f, 1f, 1f);
              
                UIPanel panel = tiWuJiangContainerInfo.mWuJiangContainer.GetComponent<UIPanel>();
                // All keeps every hero. Each other tab keeps a single HeroJob: Atk keeps Gong, Def
                // keeps Fang, FuZhu keeps FU and Hunter keeps Sang.
                for (int i = 0; i < mNonPersistenLogicMember.mWuJiangs.Count; ++i)
                {
                    WuJiangInfo wujinginfo = mNonPersistenLogicMember.mWuJiangs[i];

                    if (type == TabType.All || (type == TabType.Atk && PublicEnum.HeroJob.HJ_Gong == wujinginfo.WuJiangCfg.mJob)
                        || (type == TabType.Def && PublicEnum.HeroJob.HJ_Fang == wujinginfo.WuJiangCfg.mJob) || (type == TabType.FuZhu && PublicEnum.HeroJob.HJ_FU == wujinginfo.WuJiangCfg.mJob)
                        || (type == TabType.Hunter && PublicEnum.HeroJob.HJ_Sang == wujinginfo.WuJiangCfg.mJob))
                    {
                        tiWuJiangContainerInfo.mAllWuJiang.Add(wujinginfo);
                    }
                }

                // Heroes in the current formation come first, then higher mPinZhi, then more
                // Stars, then strName ascending. For example, an unplaced hero with higher mPinZhi
                // still sorts after every hero already in the formation.
                tiWuJiangContainerInfo.mAllWuJiang.Sort((WuJiangInfo a, WuJiangInfo b) =>
                {
                    EmBattleInfo emBattle = PlayState.mainPlayer.GetEmBattle(mNonPersistenLogicMember.meFormationType);

                    int aInEm = emBattle.ContainWuJiang(a.Index) ? 1 : 0;
                    int bInEm = emBattle.ContainWuJiang(b.Index) ? 1 : 0;

                    if(aInEm > bInEm)
	                {
		                return -1;
	                }
                    else if (aInEm == bInEm)
                    {
                        if (a.WuJiangCfg.mPinZhi > b.WuJiangCfg.mPinZhi)
                        {
                            return -1;
                        }
                        else if (a.WuJiangCfg.mPinZhi == b.WuJiangCfg.mPinZhi)
                        {
                            if (a.Stars > b.Stars)
                            {
                                return -1;
                            }
                            else if (a.Stars == b.Stars)
                            {
                                return a.WuJiangCfg.strName.CompareTo(b.WuJiangCfg.strName);
                            }
                            else
                            {
                                return 1;
                            }
                        }
                        else
                        {
                            return 1;
                        }
                    }
                    else
                    {
                        return 1;
                    }
                });

                if (mPersistenLogicMember.mSpecifiedWuJiangID != int.MaxValue)
                {
                    // Moves the hero whose config uId matches the pinned id to the front and keeps
                    // the sorted order of the rest. With no match the list is left unchanged.
                    WuJiangInfo specifiedWuJiangInfo = tiWuJiangContainerInfo.mAllWuJiang.Find(x => x.WuJiangCfg.uId == mPersistenLogicMember.mSpecifiedWuJiangID);
                    if(specifiedWuJiangInfo != null)
                    {
                        tiWuJiangContainerInfo.mAllWuJiang.Remove(specifiedWuJiangInfo);
                        tiWuJiangContainerInfo.mAllWuJiang.Insert(0, specifiedWuJiangInfo);
                    }
                }

                tiWuJiangContainerInfo.mWuJiangCount = tiWuJiangContainerInfo.mAllWuJiang.Count;
                tiWuJiangContainerInfo.itemCountEveryLine = 4;
                tiWuJiangContainerInfo.itemDis = 15f;

                // Rows needed, rounded up. For example, 10 heroes give (9/4)+1 = 3 rows. With 0
                // heroes, -1/4 truncates to 0, so this still gives 1 row, and WrapCallBack hides
                // its slots.
                int wuJiangLine = ((tiWuJiangContainerInfo.mWuJiangCount - 1) / tiWuJiangContainerInfo.itemCountEveryLine + 1);

                GameObject goWrapParent = mUI2DBase.GetTransform(tiWuJiangContainerInfo.mWuJiangContainer.transform, mWuJiangContainerWrap).gameObject;

                UIWrapContent wrap = mUI2DBase.GetComponent<UIWrapContent>(tiWuJiangContainerInfo.mWuJiangContainer.transform, mWuJiangContainerWrap);
                // Rows scroll toward negative realIndex: list row r has realIndex -r. So 3 rows
                // give minIndex -2 and maxIndex 0.
                wrap.minIndex = wuJiangLine > 1 ? -wuJiangLine + 1 : 1;
                wrap.maxIndex = 0;
                wrap.onInitializeItem = WrapCallBack;

                GameObject goLeftItem = ResourceManager.LoadPrefabCareLocal(mWuJiangItemName);

                // At most four row objects are created, however long the list is; the wrap
                // recycles them.
                int wrapcount = wuJiangLine > 4 ? 4 : wuJiangLine;

                for (int i = 0; i < wrapcount; ++i)
                {
                    GameObject goItem = new GameObject(mWuJiangItemName);

                    for (int j = 0; j < tiWuJiangContainerInfo.itemCountEveryLine; ++j)
                    {
                        GameObject itemdata = (GameObject)GameObject.Instantiate(goLeftItem);
                        itemdata.transform.parent = goItem.transform;
                        // Slot j sits at x = (174.71 + 15) * j, which puts the four slots at 0,
                        // 189.71, 379.42 and 569.13.
                        itemdata.transform.localPosition = new Vector3((174.71f + tiWuJiangContainerInfo.itemDis) * j, 0f, 0f);
                        itemdata.transform.localRotation = Quaternion.identity;
                        itemdata.transform.localScale = Vector3.one;

                        // The names 1 to 4 are how WrapCallBack finds a slot, and WuJiangOnClick
                        // reads a slot's column with Convert.ToInt32.
                        itemdata.name = (j + 1).ToString();
                    }

                    CommonUtils.AddChild(goWrapParent, goItem);

                    tiWuJiangContainerInfo.mWuJiangItems.Add(goItem);

                    for (int j = 0; j < tiWuJiangContainerInfo.itemCountEveryLine; ++j)
                    {
                        GameObject anyitem = mUI2DBase.GetTransform(goItem.transform, (j + 1).ToString()).gameObject;

                        // One AnyItemUI per slot; its Destory runs when the session state is
                        // destroyed in Close.
                        AnyItemUI tAnyItemUI = new AnyItemUI(this, anyitem);

                        mNonPersistenLogicMember.mAllAnyItemUI.Add(anyitem, tAnyItemUI);
                    }
                }

                mNonPersistenLogicMember.mItemPanelDepth = CommonUtils.GetComponent<UIPanel>(mUI2DBase, "ItemPanelDepth").depth;
            }
            else
            {
                CommonUtils.VisableByRot(mNonPersistenLogicMember.mWuJiangContainer[(int)type].mWuJiangContainer, true);
            }
        }

        /// <summary>
        /// UIWrapContent calls this when it gives a pooled row a new realIndex. It records that
        /// realIndex for click lookup, then fills slot i from list index -realIndex * 4 + i and
        /// hides slots past the end. For example, with 10 heroes, realIndex -2 covers indices 8 to
        /// 11: slots 1 and 2 show heroes 8 and 9, and slots 3 and 4 are hidden with their particles
        /// off.
        /// </summary>
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                WuJiangContainerInfo tiWuJiangContainerInfo = mNonPersistenLogicMember.mWuJiangContainer[(int)mNonPersistenLogicMember.mCurTabType];

                tiWuJiangContainerInfo.mWuJiangItemRealIndex[go] = realIndex;

                for (int i = 0; i < tiWuJiangContainerInfo.itemCountEveryLine; ++i)
                {
                    int wuJiangIndex = -realIndex * tiWuJiangContainerInfo.itemCountEveryLine + i;

                    if (wuJiangIndex < tiWuJiangContainerInfo.mWuJiangCount)
                    {
                        CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UIWidget>(go.transform, (i + 1).ToString()), true);

                        RefreshWuJiang(mUI2DBase.GetTransform(go.transform, (i + 1).ToString()).gameObject, tiWuJiangContainerInfo.mAllWuJiang[wuJiangIndex]);

                        {
                            CommonUtils.GetGameObject(go, string.Format("{0}/Particle", i + 1)).SetActive(true);
                        }
                      
                    }
                    else
                    {
                        CommonUtils.VisableIconByAlpha(mUI2DBase.GetComponent<UIWidget>(go.transform, (i + 1).ToString()), false);

                        {
                            CommonUtils.GetGameObject(go, string.Format("{0}/Particle", i + 1)).SetActive(false);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Binds the click handler and fills one slot: quality frame, portrait, role text, name,
        /// the uEnergyValue of the skill config for mMingJiang[0] truncated to int, the star level,
        /// card progress and the formation marker.
        /// </summary>
        void RefreshWuJiang(GameObject obj, WuJiangInfo wujinginfo)
        {
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, obj, 16, new UIEventListener.VoidDelegate[] { WuJiangOnClick });

            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(obj, "PingZhi"), wujinginfo.WuJiangCfg.NewGetHeroPinzhiKuang(), "KP_di_TY_Alpha");
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(obj, "Icon"), wujinginfo.WuJiangCfg.NewGetHeroTexTure());
            CommonUtils.GetComponent<UILabel>(obj, "LeiXing").text = wujinginfo.WuJiangCfg.NewGetHeroDingWei();
            CommonUtils.LabelColorGradient(CommonUtils.GetComponent<UILabel>(obj, "LeiXing"), wujinginfo.WuJiangCfg.mPinZhi);
            CommonUtils.GetComponent<UILabel>(obj, "Name").text = wujinginfo.WuJiangCfg.strName;
            CommonUtils.LabelColorOutLine(CommonUtils.GetComponent<UILabel>(obj, "Name"), wujinginfo.WuJiangCfg.mPinZhi);

            SkillPropertyCfg earlySkill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(wujinginfo.WuJiangCfg.mMingJiang[0]);
            CommonUtils.GetComponent<UILabel>(obj, "Fei/Value").text = ((int)(earlySkill.uEnergyValue)).ToString();

            HeroStarUpCfg tHeroStarUpCfg = HeroStarCfgMgr.GetSingleton().GetHeroStarUpCfg((int)wujinginfo.WuJiangCfg.mPinZhi, wujinginfo.Stars);

            int tiMaxStar = HeroStarCfgMgr.GetSingleton().GetMaxStarByPinZhi((int)wujinginfo.WuJiangCfg.mPinZhi);

            // Below the quality's maximum star, the bar shows cards held over cards needed for the
            // next star, with the fill clamped to 1. For example, 30 cards against 20 shows 30/20
            // with a full bar. At the maximum, the label reads MAX and the particle is created on
            // first need and shown.
            if (wujinginfo.Stars < tiMaxStar)
            {
                CommonUtils.GetComponent<UILabel>(obj, "Level/Value").text = wujinginfo.Stars.ToString();

                CommonUtils.GetComponent<UILabel>(obj, "ProgressSpriteLabel").text = wujinginfo.WuJiangCardNum + "/" + tHeroStarUpCfg.hCardConsume;
                CommonUtils.GetComponent<UISprite>(obj, "ProgressSprite").fillAmount = (wujinginfo.WuJiangCardNum / (float)tHeroStarUpCfg.hCardConsume) > 1 ? 1 : (wujinginfo.WuJiangCardNum / (float)tHeroStarUpCfg.hCardConsume);

                NGUIParticle tNGUIParticle = CommonUtils.GetComponent<NGUIParticle>(obj, "Particle");
                if (null != tNGUIParticle.mInstance)
                {
                    tNGUIParticle.mInstance.SetActive(false);
                }
            }
            else
            {
                CommonUtils.GetComponent<UILabel>(obj, "Level/Value").text = wujinginfo.Stars.ToString();

                CommonUtils.GetComponent<UILabel>(obj, "ProgressSpriteLabel").text = "MAX";
                CommonUtils.GetComponent<UISprite>(obj, "ProgressSprite").fillAmount = 1;

                NGUIParticle tNGUIParticle = CommonUtils.GetComponent<NGUIParticle>(obj, "Particle");
                if (null == tNGUIParticle.mInstance)
                {
                    tNGUIParticle.HandleCreate();
                }
                tNGUIParticle.mInstance.SetActive(true);
                tNGUIParticle.mInstance.transform.localPosition = new Vector3(11.2f, -144.5f, 1000);
                tNGUIParticle.mInstance.transform.localScale = new Vector3(186.7762f, 87.42136f, 1);
            }

            EmBattleInfo emBattle = PlayState.mainPlayer.GetEmBattle(mNonPersistenLogicMember.meFormationType);

            // Marks heroes already placed in the current formation.
            CommonUtils.GetGameObject(obj, "YiShangZheng").SetActive(emBattle.ContainWuJiang(wujinginfo.Index));

            switch (mNonPersistenLogicMember.meFormationType)
            {
                // Only the team-FB formation sets XianMian, from mIsLocal; other formation types
                // leave it as it is.
                case NetProto.eFormationType.FORMATION_TYPE_TEAM_FB:
                    CommonUtils.GetGameObject(obj, mXianMian).SetActive(wujinginfo.mIsLocal);
                    break;
            }
        }

        /// <summary>
        /// Only slots whose widget alpha is exactly 1, in a row the wrap has laid out, respond. The
        /// list index is rebuilt from the row's stored realIndex and the slot's name. For example,
        /// realIndex -2 and slot 3 give 2*4 + 3 - 1 = 10, which is ignored if the list has 10 or
        /// fewer heroes.
        /// </summary>
        void WuJiangOnClick(GameObject obj)
        {
            if (mState == UIModulesState.open && obj.GetComponent<UIWidget>().alpha == 1f)
            {
                WuJiangContainerInfo tiWuJiangContainerInfo = mNonPersistenLogicMember.mWuJiangContainer[(int)mNonPersistenLogicMember.mCurTabType];

                if(tiWuJiangContainerInfo.mWuJiangItemRealIndex.ContainsKey(obj.transform.parent.gameObject))
	            {
                    int selindex = -tiWuJiangContainerInfo.mWuJiangItemRealIndex[obj.transform.parent.gameObject] * tiWuJiangContainerInfo.itemCountEveryLine + System.Convert.ToInt32(obj.name) - 1;
                    if (selindex < tiWuJiangContainerInfo.mWuJiangCount)
                    {
                        WuJiangInfo clickWuJiang = tiWuJiangContainerInfo.mAllWuJiang[selindex];
                        // The user data is read before Close, because Close destroys the session
                        // state. The event goes out after Close, so handlers see the UI already
                        // shut.
                        object tUserData = mNonPersistenLogicMember.mUserData;

                        Close();

                        Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_BuZhenWuJiangContainerUI_CallBack);
                        evt.AddParam("UserData", tUserData);
                        evt.AddParam("WuJiangInfo", clickWuJiang);
                        EventManager.GetSingleton().SendEvent(evt);
                    }
                }
			}
        }
    }
}
