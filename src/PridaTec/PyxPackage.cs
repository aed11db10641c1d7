/*
 * Drives a three-tab package screen: tab 0 lists configured entries grouped by a popup tag, tab 1
 * lists entries the main player holds grouped by level, and tab 2 lists entries inlaid in any
 * formation slot. Open builds the UI and creates a NonPersistenLogicMember that computes all three
 * lists from player and config data, plus a pool of six row items that every tab reuses through
 * NGUI UIWrapContent recycling. Each Refresh* method switches the visible scroll view and
 * re-parents the pool, while the *FromPre methods redraw rows in place using the index each row
 * last showed. Most entry points return early unless the state is open, and Close tears the member
 * object down.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PublicEnum;

namespace PridaTec
{
    public class PyxPackage : BaseUI
    {
        /// <summary>
        /// Name passed to UIManager.Create2DUI; the path fields below are child paths resolved
        /// under that created UI root.
        /// </summary>
        private string mUIName = "PyxPackage";
        /// <summary>
        /// Prefab name loaded once per Refresh call to instantiate the six pooled rows.
        /// </summary>
        private string mPyxPackageItem = "PyxPackageItem";
        private string mTabOwned = "Tab/Owned";
        private string mTabEquiped = "Tab/Equiped";
        private string mTabNotOwned = "Tab/NotOwned";
        private string mContentWrap = "Wrap";
        private string mScrollViewOwned = "ScrollViewOwned";
        private string mScrollViewNoOwned = "ScrollViewNoOwned";
        private string mScrollViewEquiped = "ScrollViewEquiped";
        /// <summary>
        /// Child node that parks pooled rows not needed by the current tab, keeping them out of the
        /// wrap content's child count.
        /// </summary>
        private string mCacheName = "Cache";
        private string mPopupListName = "LevelSelect/PopupList";
        private string mPopupListRoot = "LevelSelect";
        private string mPopupListLabel = "LevelSelect/Label";
        private string mFenJie = "FenJie";
        private string mConfigBtn = "ConfigBtn";
        private string mCompose = "PyxCompose";
        /// <summary>
        /// Stored by Open and invoked with a null argument after Close has finished tearing down
        /// the UI.
        /// </summary>
        private UIEventListener.VoidDelegate mCloseCallBack;

        /// <summary>
        /// Holds all list data, the row pool and the current tab; it exists only between Open and
        /// Close, which sets it to null.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        #region 基类方法
        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Builds the screen once; a second call while open returns at the guard. needConfig
        /// decides whether the config and compose buttons are shown.
        /// </summary>
        public void Open(UIEventListener.VoidDelegate closeCallBack = null, bool needConfig = false)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500);
            // All three tab toggles share ToggleTabChange, which works out from the active toggle
            // which tab to draw.
            mUI2DBase.GameObject.transform.FindChild(mTabOwned).gameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(ToggleTabChange));
            mUI2DBase.GameObject.transform.FindChild(mTabNotOwned).gameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(ToggleTabChange));
            mUI2DBase.GameObject.transform.FindChild(mTabEquiped).gameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(ToggleTabChange));

            UIPopupList popupList = mUI2DBase.FindChild(mPopupListName).gameObject.GetComponent<UIPopupList>();
            popupList.atlas = CommonUtils.LoadAtlas("JiChuTuBiao");
            // The constructor runs a full data Refresh immediately, filling the lists and the
            // popup entries before any row exists.
            mNonPersistenLogicMember = new NonPersistenLogicMember(popupList,
                mUI2DBase.GameObject.transform.FindChild(mScrollViewEquiped).gameObject.GetComponent<UIScrollView>(),
                mUI2DBase.GameObject.transform.FindChild(mScrollViewOwned).gameObject.GetComponent<UIScrollView>(),
                mUI2DBase.GameObject.transform.FindChild(mScrollViewNoOwned).gameObject.GetComponent<UIScrollView>());
            // Attached after the member object is built, so the popup setup done inside its
            // constructor happens before SelectTagChange is hooked.
            EventDelegate.Add(popupList.onChange, new EventDelegate(SelectTagChange));

            mCloseCallBack = closeCallBack;
            UIEventListener.Get(mUI2DBase.FindChild(mFenJie).gameObject).onClick = OnClickFenJie;
            UIEventListener.Get(mUI2DBase.FindChild(mConfigBtn).gameObject).onClick = OnClickConfig;
            UIEventListener.Get(mUI2DBase.FindChild(mCompose).gameObject).onClick = OnClickCompose;  

            if (needConfig)
            {
                mUI2DBase.FindChild(mConfigBtn).gameObject.SetActive(true);
                mUI2DBase.FindChild(mCompose).gameObject.SetActive(true);
            }
            else
            {
                mUI2DBase.FindChild(mConfigBtn).gameObject.SetActive(false);
                mUI2DBase.FindChild(mCompose).gameObject.SetActive(false);

            }

            // Hides every other UI except this one; Close undoes this with RestoreHideAll.
            mUI2DBase.Show();
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);

            // Must be set before Refresh below, because RefreshNotOwned returns early unless the
            // state is open.
            mState = UIModulesState.open;
            TopUI top = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            List<PublicEnum.MoneyType> types = new List<MoneyType>();
            types.Add(MoneyType.MT_MLJC);
            types.Add(MoneyType.MT_RedDiamond);
            types.Add(MoneyType.MT_BlueDiamond);
            types.Add(MoneyType.MT_JinBi);
            // The back button of the top bar is routed to Close, and the four money types listed
            // above are passed along with it.
            top.RegisterBackEvent(OnClickClose, StrTable.getStr(100951), types);

            // Creates the row pool and draws the not-owned tab, so the screen always opens on tab
            // 0.
            Refresh();
            OpenPost();
        }

        /// <summary>
        /// Teardown order: unregister the back event, destroy the pooled rows and lists, destroy
        /// the UI, then restore the UIs hidden by Open.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                mNonPersistenLogicMember.Destroy();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                mUI2DBase = null;

                // The state is set to close before the callback runs, so a callback that opens
                // this UI again passes the guard in Open.
                mState = UIModulesState.close;
                if (null != mCloseCallBack)
                {
                    mCloseCallBack(null);
                }
                ClosePost();
            }
        }

        void OnClickClose(GameObject obj)
        {
            Close();
        }

        void OnClickFenJie(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BatchFenJieUI>().Open();
        }

        void OnClickConfig(GameObject go)
        {
            // Ends a guide step keyed by this button's instance id before opening the config
            // screen.
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxAndFuWenConfigUI>().Open(NetProto.eFormationType.FORMATION_TYPE_ARENA_1, 5,
                PyxAndFuWenConfigUI.ConfigName.OnlyPyx);
        }

        void OnClickCompose(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxComposeUI>().Open();
        }

        #endregion
        /// <summary>
        /// Instantiates six rows named "0" to "5"; the name doubles as the row's index into mItem,
        /// which WrapCallBack and the *FromPre methods recover with Convert.ToInt32. Six is the
        /// most rows any tab shows at once.
        /// </summary>
        public void Refresh()
        {
            GameObject mMoYinItem = ResourceControl.ResourceManager.LoadPrefabCareLocal(mPyxPackageItem);
            for (int i = 0; i < 6; i++)
            {
                GameObject newItem = UnityEngine.Object.Instantiate(mMoYinItem) as GameObject;
                newItem.name = i.ToString();
                PyxPackageItem item = new PyxPackageItem(this, newItem);
                mNonPersistenLogicMember.mItem.Add(item);
            }

            // Draws tab 0 and places the new rows under its wrap content or the cache node.
            RefreshNotOwned();
        }

        /// <summary>
        /// Adds or removes the named entry in the owned lists, then redraws the current tab in
        /// place rather than rebuilding it.
        /// </summary>
        public void RefreshFromServer(NetProto.MsgMoWenUpgrade info = null)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // With isEquip left false, this only changes mOwned; mEquiped is not touched here.
            mNonPersistenLogicMember.RefreshCountUpdate(info.mw_name);
            if (mNonPersistenLogicMember.mCurTab == 0)
            {
                RefreshNotOwnedFromPre();
            }

            else if (mNonPersistenLogicMember.mCurTab == 1)
                RefreshOwnedFromPre();

            else if (mNonPersistenLogicMember.mCurTab == 2)
                RefreshEquipedFromPre();

        }

        /// <summary>
        /// Each resolved entry goes through the isEquip branch, which may drop it from mEquiped
        /// when no formation still inlays it; owned lists are not changed here.
        /// </summary>
        public void RefreshFromServer(NetProto.MsgMoWenResolve info)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            for (int i = 0; i < info.resolve_list.Count; ++i)
            {
                mNonPersistenLogicMember.RefreshCountUpdate(info.resolve_list[i].mw_name, true);
            }
            if (mNonPersistenLogicMember.mCurTab == 0)
            {
                RefreshNotOwnedFromPre();
            }
            else if (mNonPersistenLogicMember.mCurTab == 1)
            {
                RefreshOwnedFromPre();
            }
            else if (mNonPersistenLogicMember.mCurTab == 2)
            {
                RefreshEquipedFromPre();
            }
        }

        /// <summary>
        /// Recomputes every list from scratch, which also resets the not-owned tag to 0 and the
        /// owned level to the first key, then redraws the current tab in place.
        /// </summary>
        public void RefreshAll()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember.Refresh();

            if (mNonPersistenLogicMember.mCurTab == 0)
            {
                RefreshNotOwnedFromPre();
            }
            else if (mNonPersistenLogicMember.mCurTab == 1)
            {
                RefreshOwnedFromPre();
            }
            else if (mNonPersistenLogicMember.mCurTab == 2)
            {
                RefreshEquipedFromPre();
            }
        }

        /// <summary>
        /// UIWrapContent calls this whenever it moves a pooled row to a new position; realIndex is
        /// the list position the row now stands for. The row's name gives its PyxPackageItem, and
        /// the guard on Count skips data for positions past the end of the active list. Mathf.Abs
        /// turns a negative realIndex into a non-negative list index.
        /// </summary>
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                if (mNonPersistenLogicMember.mCurTab == 0 &&
                    mNonPersistenLogicMember.mNotOwned[mNonPersistenLogicMember.mNonOwnedSelectTag].Count > realIndex)
                {
                    mNonPersistenLogicMember.mItem[Convert.ToInt32(go.name)].Refresh(
                        mNonPersistenLogicMember.mNotOwned[mNonPersistenLogicMember.mNonOwnedSelectTag][Mathf.Abs(realIndex)]);
                }
                else if (mNonPersistenLogicMember.mCurTab == 1 &&
                         mNonPersistenLogicMember.mOwned[mNonPersistenLogicMember.mOwnedSelectLevel].Count > realIndex)
                {
                    mNonPersistenLogicMember.mItem[Convert.ToInt32(go.name)].Refresh(
                        mNonPersistenLogicMember.mOwned[mNonPersistenLogicMember.mOwnedSelectLevel][Mathf.Abs(realIndex)]);
                }
                else if (mNonPersistenLogicMember.mCurTab == 2 &&
                         mNonPersistenLogicMember.mEquiped.Count > realIndex)
                {
                    mNonPersistenLogicMember.mItem[Convert.ToInt32(go.name)].Refresh(
                        mNonPersistenLogicMember.mEquiped[Mathf.Abs(realIndex)]);
                }

                // Recorded even when no data was drawn, so the *FromPre methods know which
                // position each child showed last.
                mNonPersistenLogicMember.mWrapMap[go] = realIndex;
            }
        }

        /// <summary>
        /// Redraws tab 0 without resetting scroll position when the row count still fits, otherwise
        /// falls back to a full rebuild.
        /// </summary>
        void RefreshNotOwnedFromPre()
        {
            UIWrapContent wrap = mNonPersistenLogicMember.mNoOwnedScrollView.transform.FindChild(mContentWrap).gameObject.GetComponent<UIWrapContent>();

            // More children than entries means the list shrank; for example 6 children with 4
            // entries left forces a rebuild to 4 rows.
            if (wrap.gameObject.transform.childCount > mNonPersistenLogicMember.mNotOwned[mNonPersistenLogicMember.mNonOwnedSelectTag].Count)
            {
                RefreshNotOwned();
                return;
            }
            else if (wrap.gameObject.transform.childCount < mNonPersistenLogicMember.mNotOwned[mNonPersistenLogicMember.mNonOwnedSelectTag].Count &&
                     wrap.gameObject.transform.childCount < 6)
            {
                RefreshNotOwned();
                return;
            }

            for (int i = 0; i < wrap.gameObject.transform.childCount; ++i)
            {
                GameObject item = wrap.gameObject.transform.GetChild(i).gameObject;

                if (mNonPersistenLogicMember.mWrapMap.ContainsKey(item))
                {
                    int index = mNonPersistenLogicMember.mWrapMap[item];

                    // A row that last showed a position beyond the new list end cannot be redrawn
                    // in place, so the whole tab is rebuilt.
                    if (index >= mNonPersistenLogicMember.mNotOwned[mNonPersistenLogicMember.mNonOwnedSelectTag].Count)
                    {
                        RefreshNotOwned();
                        return;
                    }

                    mNonPersistenLogicMember.mItem[Convert.ToInt32(item.name)].Refresh(
                        mNonPersistenLogicMember.mNotOwned[mNonPersistenLogicMember.mNonOwnedSelectTag][Mathf.Abs(index)]);
                }
            }
        }

        /// <summary>
        /// 刷新制约未拥有标签信息
        /// </summary>
        public void RefreshNotOwned()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // Old wrap positions belong to the previous layout, so the map is emptied before rows
            // are re-parented.
            mNonPersistenLogicMember.mWrapMap.Clear();

            mNonPersistenLogicMember.mCurTab = 0;

            mNonPersistenLogicMember.mEquipScrollView.gameObject.SetActive(false);
            mNonPersistenLogicMember.mNoOwnedScrollView.gameObject.SetActive(true);
            mNonPersistenLogicMember.mOwnedScrollView.gameObject.SetActive(false);

            mUI2DBase.FindChild(mPopupListRoot).gameObject.SetActive(true);
            mUI2DBase.FindChild(mPopupListLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100952);

            UIWrapContent wrap = mNonPersistenLogicMember.mNoOwnedScrollView.transform.FindChild(mContentWrap).gameObject.GetComponent<UIWrapContent>();
            wrap.minIndex = 0;
            // maxIndex limits the realIndex range UIWrapContent will ask for; for example 8
            // entries give 0 to 7. The emptiness test is on the dictionary, not on the selected
            // tag's list.
            wrap.maxIndex = mNonPersistenLogicMember.mNotOwned.Count == 0 ? 0 : mNonPersistenLogicMember.mNotOwned[mNonPersistenLogicMember.mNonOwnedSelectTag].Count - 1;
            wrap.onInitializeItem = WrapCallBack;

            // At most six rows are attached; for example 8 entries attach 6 rows and recycle them,
            // 2 entries attach 2.
            int needItemCount = Mathf.Min(6, mNonPersistenLogicMember.mNotOwned.Count == 0 ? 0 : mNonPersistenLogicMember.mNotOwned[mNonPersistenLogicMember.mNonOwnedSelectTag].Count);

            // The empty-state label is hidden on this tab whatever the count, unlike the owned and
            // equipped tabs.
            mUI2DBase.FindChild("Label").gameObject.SetActive(false);

            // The first needItemCount pooled rows go under the wrap content and are filled from
            // the list start; the rest are parked under the cache node so the wrap content
            // recycles only visible rows.
            for (int i = 0; i < 6; i++)
            {
                if (i < needItemCount)
                {
                    CommonUtils.AddChild(wrap.gameObject, mNonPersistenLogicMember.mItem[i].mRoot);
                    mNonPersistenLogicMember.mItem[i].Refresh(mNonPersistenLogicMember.mNotOwned[mNonPersistenLogicMember.mNonOwnedSelectTag][i]);
                }
                else
                {
                    CommonUtils.AddChild(mUI2DBase.GameObject.transform.FindChild(mCacheName).gameObject, mNonPersistenLogicMember.mItem[i].mRoot);
                }
            }

            // Scroll position is reset first, then the wrap content repositions its children for
            // that position.
            mNonPersistenLogicMember.mNoOwnedScrollView.ResetPosition();
            wrap.SortBasedOnScrollMovement();
        }

        /// <summary>
        /// Same in-place redraw as the not-owned version, with an extra rebuild when the selected
        /// level no longer has a list, for example after its last entry was removed.
        /// </summary>
        void RefreshOwnedFromPre()
        {
            UIWrapContent wrap = mNonPersistenLogicMember.mOwnedScrollView.transform.FindChild(mContentWrap).gameObject.GetComponent<UIWrapContent>();

            if (!mNonPersistenLogicMember.mOwned.ContainsKey(mNonPersistenLogicMember.mOwnedSelectLevel))
            {
                RefreshOwned();
                return;
            }

            if (wrap.gameObject.transform.childCount > mNonPersistenLogicMember.mOwned[mNonPersistenLogicMember.mOwnedSelectLevel].Count)
            {
                RefreshOwned();
                return;
            }
            else if (wrap.gameObject.transform.childCount < mNonPersistenLogicMember.mOwned[mNonPersistenLogicMember.mOwnedSelectLevel].Count &&
                     wrap.gameObject.transform.childCount < 6)
            {
                RefreshOwned();
                return;
            }

            for (int i = 0; i < wrap.gameObject.transform.childCount; ++i)
            {
                GameObject item = wrap.gameObject.transform.GetChild(i).gameObject;

                if (mNonPersistenLogicMember.mWrapMap.ContainsKey(item))
                {
                    int index = mNonPersistenLogicMember.mWrapMap[item];

                    if (index >= mNonPersistenLogicMember.mOwned[mNonPersistenLogicMember.mOwnedSelectLevel].Count)
                    {
                        RefreshOwned();
                        return;
                    }

                    mNonPersistenLogicMember.mItem[Convert.ToInt32(item.name)].Refresh(
                        mNonPersistenLogicMember.mOwned[mNonPersistenLogicMember.mOwnedSelectLevel][Mathf.Abs(index)]);
                }
            }
        }

        /// <summary>
        /// 刷新拥有的制约标签信息
        /// </summary>
        public void RefreshOwned()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // Clears stale wrap positions before the owned rows are re-parented.
            mNonPersistenLogicMember.mWrapMap.Clear();

            mNonPersistenLogicMember.mCurTab = 1;

            mNonPersistenLogicMember.mEquipScrollView.gameObject.SetActive(false);
            mNonPersistenLogicMember.mNoOwnedScrollView.gameObject.SetActive(false);
            mNonPersistenLogicMember.mOwnedScrollView.gameObject.SetActive(true);

            mUI2DBase.FindChild(mPopupListRoot).gameObject.SetActive(true);
            mUI2DBase.FindChild(mPopupListLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100953);

            UIWrapContent wrap = mNonPersistenLogicMember.mOwnedScrollView.transform.FindChild(mContentWrap).gameObject.GetComponent<UIWrapContent>();
            wrap.minIndex = 0;
            // Selected-level entries bound the wrap range; mOwnedSelectLevel is used directly as
            // the dictionary key, where 0 is the list holding every owned entry.
            wrap.maxIndex = mNonPersistenLogicMember.mOwned.Count == 0 ? 0 : mNonPersistenLogicMember.mOwned[mNonPersistenLogicMember.mOwnedSelectLevel].Count - 1;
            wrap.onInitializeItem = WrapCallBack;

            int needItemCount = Mathf.Min(6, mNonPersistenLogicMember.mOwned.Count == 0 ? 0 : mNonPersistenLogicMember.mOwned[mNonPersistenLogicMember.mOwnedSelectLevel].Count);

            // With nothing to show, the shared "Label" node is given this tab's empty-state text
            // and made visible.
            if (needItemCount == 0)
            {
                mUI2DBase.FindChild("Label").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100954);
                mUI2DBase.FindChild("Label").gameObject.SetActive(true);
            }
            else
            {
                mUI2DBase.FindChild("Label").gameObject.SetActive(false);
            }

            for (int i = 0; i < 6; i++)
            {
                if (i < needItemCount)
                {
                    CommonUtils.AddChild(wrap.gameObject, mNonPersistenLogicMember.mItem[i].mRoot);
                    mNonPersistenLogicMember.mItem[i].Refresh(mNonPersistenLogicMember.mOwned[mNonPersistenLogicMember.mOwnedSelectLevel][i]);
                }
                else
                {
                    CommonUtils.AddChild(mUI2DBase.GameObject.transform.FindChild(mCacheName).gameObject, mNonPersistenLogicMember.mItem[i].mRoot);
                }
            }

            mNonPersistenLogicMember.mOwnedScrollView.ResetPosition();
            // The sort is run through MonoBehaviour.Invoke with zero delay rather than called
            // directly as in RefreshNotOwned.
            wrap.Invoke("SortBasedOnScrollMovement", 0);
        }

        /// <summary>
        /// In-place redraw for the equipped tab, rebuilding under the same count rules as the other
        /// two tabs.
        /// </summary>
        void RefreshEquipedFromPre()
        {
            UIWrapContent wrap = mNonPersistenLogicMember.mEquipScrollView.transform.FindChild(mContentWrap).gameObject.GetComponent<UIWrapContent>();

            if (wrap.gameObject.transform.childCount > mNonPersistenLogicMember.mEquiped.Count)
            {
                RefreshEquiped();
                return;
            }
            else if (wrap.gameObject.transform.childCount < mNonPersistenLogicMember.mEquiped.Count &&
                     wrap.gameObject.transform.childCount < 6)
            {
                RefreshEquiped();
                return;
            }

            for (int i = 0; i < wrap.gameObject.transform.childCount; ++i)
            {
                GameObject item = wrap.gameObject.transform.GetChild(i).gameObject;

                if (mNonPersistenLogicMember.mWrapMap.ContainsKey(item))
                {
                    int index = mNonPersistenLogicMember.mWrapMap[item];

                    if (index >= mNonPersistenLogicMember.mEquiped.Count)
                    {
                        RefreshEquiped();
                        return;
                    }

                    mNonPersistenLogicMember.mItem[Convert.ToInt32(item.name)].Refresh(
                        mNonPersistenLogicMember.mEquiped[Mathf.Abs(index)]);
                }
            }
        }

        /// <summary>
        /// The equipped tab has no filter, so the popup root is hidden and the whole mEquiped list
        /// backs the wrap content.
        /// </summary>
        public void RefreshEquiped()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember.mWrapMap.Clear();

            mNonPersistenLogicMember.mCurTab = 2;

            mNonPersistenLogicMember.mEquipScrollView.gameObject.SetActive(true);
            mNonPersistenLogicMember.mNoOwnedScrollView.gameObject.SetActive(false);
            mNonPersistenLogicMember.mOwnedScrollView.gameObject.SetActive(false);

            mUI2DBase.FindChild(mPopupListRoot).gameObject.SetActive(false);

            UIWrapContent wrap = mNonPersistenLogicMember.mEquipScrollView.transform.FindChild(mContentWrap).gameObject.GetComponent<UIWrapContent>();
            wrap.minIndex = 0;
            // For example 3 equipped names give maxIndex 2 and three attached rows; an empty list
            // gives maxIndex 0 and shows the empty-state label.
            wrap.maxIndex = mNonPersistenLogicMember.mEquiped.Count == 0 ? 0 : mNonPersistenLogicMember.mEquiped.Count - 1;
            wrap.onInitializeItem = WrapCallBack;
            int needItemCount = Mathf.Min(6, mNonPersistenLogicMember.mEquiped.Count == 0 ? 0 : mNonPersistenLogicMember.mEquiped.Count);

            if (needItemCount == 0)
            {
                mUI2DBase.FindChild("Label").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100955);
                mUI2DBase.FindChild("Label").gameObject.SetActive(true);
            }
            else
            {
                mUI2DBase.FindChild("Label").gameObject.SetActive(false);
            }

            for (int i = 0; i < 6; i++)
            {
                if (i < needItemCount)
                {
                    CommonUtils.AddChild(wrap.gameObject, mNonPersistenLogicMember.mItem[i].mRoot);
                    mNonPersistenLogicMember.mItem[i].Refresh(mNonPersistenLogicMember.mEquiped[i]);
                }
                else
                {
                    CommonUtils.AddChild(mUI2DBase.GameObject.transform.FindChild(mCacheName).gameObject, mNonPersistenLogicMember.mItem[i].mRoot);
                }
            }

            mNonPersistenLogicMember.mEquipScrollView.ResetPosition();
            wrap.Invoke("SortBasedOnScrollMovement", 0);
        }

        /// <summary>
        /// Popup change handler: reads the new popup value, maps it to the tab's selection field,
        /// and fully rebuilds that tab.
        /// </summary>
        void SelectTagChange()
        {
            // Finds the active toggle in toggle group 9, which tells which tab the popup value
            // belongs to.
            UIToggle activeRadioToggle = UIToggle.GetActiveToggle(9);
            if (null == activeRadioToggle || false == activeRadioToggle.value || null == activeRadioToggle.gameObject)
            {
                return;
            }
            if (activeRadioToggle.gameObject.name.Equals("NotOwned"))
            {
                // The matching position in mNotOwnedKeys becomes the tag, which is then used as
                // the key into mNotOwned; for example the third label gives tag 2. With no match
                // the tag keeps its previous value.
                for (int i = 0; i < mNonPersistenLogicMember.mNotOwnedKeys.Count; ++i)
                {
                    if (mNonPersistenLogicMember.mNotOwnedKeys[i] == UIPopupList.current.value)
                    {
                        mNonPersistenLogicMember.mNonOwnedSelectTag = i;
                    }
                }
                RefreshNotOwned();
            }
            else if (activeRadioToggle.gameObject.name.Equals("Owned"))
            {
                // The first popup label stands for level key 0, the list holding every owned
                // entry.
                if (UIPopupList.current.value == StrTable.getStr(100298))
                {
                    mNonPersistenLogicMember.mOwnedSelectLevel = 0;
                }
                else
                {
                    // Other entries are built as "Lv.{0}", so skipping the three characters of
                    // "Lv." leaves the level; for example "Lv.4" gives 4.
                    mNonPersistenLogicMember.mOwnedSelectLevel = Convert.ToInt32(UIPopupList.current.value.Substring(3));
                }

                RefreshOwned();
            }
            else if (activeRadioToggle.gameObject.name.Equals("Equiped"))
            {
                RefreshEquiped();
            }
        }

        /// <summary>
        /// Tab change handler: refills the popup with that tab's choices, then fully rebuilds the
        /// tab.
        /// </summary>
        void ToggleTabChange()
        {
            UIToggle activeRadioToggle = UIToggle.GetActiveToggle(9);
            if (null != activeRadioToggle && null != activeRadioToggle.gameObject)
            { 
                // The guide step is ended for the active toggle before the event filters below
                // run.
                GuideUI.Instance().GuideEnd(activeRadioToggle.gameObject.GetInstanceID());
            }
            // Each toggle change fires for both the toggle turning off and the one turning on;
            // only the event from the now-active toggle gets past this check.
            if (null == activeRadioToggle || false == activeRadioToggle.value || UIToggle.current != activeRadioToggle)
            {
                return;
            }
            if (activeRadioToggle.gameObject.name.Equals("NotOwned"))
            {
                mNonPersistenLogicMember.mPopupList.Clear();
                for (int i = 0; i < mNonPersistenLogicMember.mNotOwnedKeys.Count; ++i)
                {
                    mNonPersistenLogicMember.mPopupList.AddItem(mNonPersistenLogicMember.mNotOwnedKeys[i]);
                }
                // The popup is set back to the tag chosen last time on this tab, since
                // mNonOwnedSelectTag is kept across tab switches.
                mNonPersistenLogicMember.mPopupList.value = mNonPersistenLogicMember.mNotOwnedKeys[mNonPersistenLogicMember.mNonOwnedSelectTag];
                RefreshNotOwned();
            }
            else if (activeRadioToggle.gameObject.name.Equals("Owned"))
            {
                mNonPersistenLogicMember.mPopupList.Clear();
                for (int i = 0; i < mNonPersistenLogicMember.mOwnedKeys.Count; ++i)
                {
                    // Keys are sorted ascending in Refresh; index 0 gets the shared label and the
                    // others show as "Lv." plus the key, matching the parsing in SelectTagChange.
                    if (i == 0)
                    {
                        mNonPersistenLogicMember.mPopupList.AddItem(StrTable.getStr(100298));
                    }
                    else
                    {
                        mNonPersistenLogicMember.mPopupList.AddItem(string.Format("Lv.{0}", mNonPersistenLogicMember.mOwnedKeys[i]));
                    }
                }
                mNonPersistenLogicMember.mPopupList.value = StrTable.getStr(100298);
                RefreshOwned();
            }
            else if (activeRadioToggle.gameObject.name.Equals("Equiped"))
            {
                // Emptying the popup leaves no choices while the equipped tab is shown, as its
                // root is also hidden by RefreshEquiped.
                mNonPersistenLogicMember.mPopupList.Clear();
                RefreshEquiped();
            }
        }

        /// <summary>
        /// Holds the data and pooled rows for one open session of the screen, built in Open and
        /// destroyed in Close.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Popup labels for tab 0; a label's index is the key into mNotOwned.
            /// </summary>
            public List<string> mNotOwnedKeys;
            /// <summary>
            /// Key 0 holds every listed entry, key 1 the level 1 entries and key 2 the level 4
            /// entries with a nonzero limit.
            /// </summary>
            public Dictionary<int, List<GoodsPropertyCfg>> mNotOwned;
            /// <summary>
            /// Original names of every entry inlaid in any slot of any formation, without
            /// duplicates.
            /// </summary>
            public List<string> mEquiped;

            /// <summary>
            /// Replaced by Refresh during construction with the first sorted owned key, or 0 when
            /// nothing is owned.
            /// </summary>
            public int mOwnedSelectLevel = 1;
            public List<int> mOwnedKeys;
            /// <summary>
            /// Held entries keyed by level; key 0 is added alongside any level and also holds every
            /// entry.
            /// </summary>
            public Dictionary<int, List<MainPlayerGoodsInfo>> mOwned;
            /// <summary>
            /// The six pooled rows; the index of each matches its GameObject name.
            /// </summary>
            public List<PyxPackageItem> mItem;

            public UIPopupList mPopupList;

            /// <summary>
            /// 0 for not owned, 1 for owned, 2 for equipped; set only by the three full Refresh
            /// methods.
            /// </summary>
            public int mCurTab;
            public int mNonOwnedSelectTag;
            public UIScrollView mEquipScrollView;
            public UIScrollView mOwnedScrollView;
            public UIScrollView mNoOwnedScrollView;

            /// <summary>
            /// Maps each pooled row GameObject to the list position it last displayed, written by
            /// WrapCallBack.
            /// </summary>
            public Dictionary<GameObject, int> mWrapMap;

            public NonPersistenLogicMember(UIPopupList popupList, UIScrollView equipedScrollView, UIScrollView ownedScrollView, UIScrollView noOwnedScrollView)
            {
                mPopupList = popupList;

                mEquiped = new List<string>();
                mOwned = new Dictionary<int, List<MainPlayerGoodsInfo>>();
                mNotOwned = new Dictionary<int, List<GoodsPropertyCfg>>();
                mItem = new List<PyxPackageItem>();

                mEquipScrollView = equipedScrollView;
                mOwnedScrollView = ownedScrollView;
                mNoOwnedScrollView = noOwnedScrollView;

                mWrapMap = new Dictionary<GameObject, int>();

                // Fills every list right away, so the popup already holds the owned choices when
                // the constructor returns.
                Refresh();
            }

            //刷新数量	
            public void RefreshCountUpdate(string oriName, bool isEquip = false)
            {
                // isEquip only drops the name from mEquiped once no formation inlays it any more,
                // then stops without touching owned lists.
                if (isEquip)
                {
                    if (PyxInfo.GetAllFormationInlayCount(oriName) == 0 && mEquiped.Contains(oriName))
                    {
                        mEquiped.Remove(oriName);
                    }
                    return;
                }

                // A name still present in the goods list is made sure to appear in both its level
                // list and the key 0 list, skipping duplicates.
                if (PlayState.mainPlayer.Attribute.mGoodsList.ContainsKey(oriName))
                {
                    MainPlayerGoodsInfo goods = PlayState.mainPlayer.Attribute.mGoodsList[oriName];

                    GoodsPropertyCfg info = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
                    // Entries without mMoYinCfg are never listed, so they are ignored here too.
                    if (null == info.mMoYinCfg)
                    {
                        return;
                    }

                    if (!mOwned.ContainsKey(info.mMoYinCfg.level))
                    {
                        mOwned.Add(info.mMoYinCfg.level, new List<MainPlayerGoodsInfo>());
                    }

                    if (!mOwned.ContainsKey(0))
                    {
                        mOwned.Add(0, new List<MainPlayerGoodsInfo>());
                    }

                    if (!mOwned[info.mMoYinCfg.level].Contains(goods))
                    {
                        mOwned[info.mMoYinCfg.level].Add(goods);
                    }

                    if (!mOwned[0].Contains(goods))
                    {
                        mOwned[0].Add(goods);
                    }
                }
                else
                {
                    GoodsPropertyCfg info = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(oriName);
                    if (null == info.mMoYinCfg)
                    {
                        return;
                    }
                    if (mOwned.ContainsKey(info.mMoYinCfg.level))
                    {
                        for (int i = 0; i < mOwned[info.mMoYinCfg.level].Count; ++i)
                        {
                            if (mOwned[info.mMoYinCfg.level][i].mOriName == oriName)
                            {
                                mOwned[info.mMoYinCfg.level].RemoveAt(i);
                                break;
                            }
                        }
                    }

                    if (mOwned.ContainsKey(0))
                    {
                        for (int j = mOwned[0].Count - 1; j >= 0; --j)
                        {
                            if (mOwned[0][j].mOriName == oriName)
                            {
                                mOwned[0].RemoveAt(j);
                                break;
                            }
                        }
                    }
                }
            }

            //刷新所有数据
            public void Refresh()
            {
                mEquiped.Clear();
                mOwned.Clear();
                mNotOwned.Clear();

                // Walks every slot, every formation type and every inlay position, keeping each
                // original name once; null slot entries are skipped.
                foreach (KeyValuePair<NetProto.eFormationJob, KengWei> kengWei in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                {
                    if (null != kengWei.Value)
                    {
                        foreach (KeyValuePair<NetProto.eFormationType, Dictionary<int, string>> inlay in kengWei.Value.KengWeiInfo.mPyxInlay)
                        {
                            foreach (KeyValuePair<int, string> kv in inlay.Value)
                            {
                                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(kv.Value);
                                if (null != cfg && !string.IsNullOrEmpty(cfg.mOriginalName) && !mEquiped.Contains(cfg.mOriginalName))
                                {
                                    mEquiped.Add(cfg.mOriginalName);
                                }
                            }
                        }
                    }
                }

                foreach (KeyValuePair<string, GoodsPropertyCfg> kv in Singleton<GoodsPropertyCfgMgr>.GetSingleton().PropertyCfgList)
                {
                    if (null != kv.Value.mMoYinCfg)
                    {
                        // An entry counts as owned only when the goods list has it with mCount
                        // above 0; it is then added to its level list and to key 0.
                        if (PlayState.mainPlayer.Attribute.mGoodsList.ContainsKey(kv.Value.mOriginalName) &&
                            PlayState.mainPlayer.Attribute.mGoodsList[kv.Value.mOriginalName].mCount > 0)
                        {
                            if (!mOwned.ContainsKey(kv.Value.mMoYinCfg.level))
                            {
                                mOwned.Add(kv.Value.mMoYinCfg.level, new List<MainPlayerGoodsInfo>());
                            }

                            if (!mOwned.ContainsKey(0))
                            {
                                mOwned.Add(0, new List<MainPlayerGoodsInfo>());
                            }

                            mOwned[kv.Value.mMoYinCfg.level].Add(PlayState.mainPlayer.Attribute.mGoodsList[kv.Value.mOriginalName]);
                            mOwned[0].Add(PlayState.mainPlayer.Attribute.mGoodsList[kv.Value.mOriginalName]);
                        }
                        // Tab 0 membership does not depend on ownership: every config entry of
                        // level 1, or of level 4 with a nonzero limit, is listed.
                        if (kv.Value.mMoYinCfg.limit != 0 && kv.Value.mMoYinCfg.level == 4)
                        {
                            if (!mNotOwned.ContainsKey(2))
                            {
                                mNotOwned.Add(2, new List<GoodsPropertyCfg>());
                            }

                            if (!mNotOwned.ContainsKey(0))
                            {
                                mNotOwned.Add(0, new List<GoodsPropertyCfg>());
                            }

                            mNotOwned[2].Add(kv.Value);
                            mNotOwned[0].Add(kv.Value);
                        }
                        else if (kv.Value.mMoYinCfg.level == 1)
                        {
                            if (!mNotOwned.ContainsKey(1))
                            {
                                mNotOwned.Add(1, new List<GoodsPropertyCfg>());
                            }

                            if (!mNotOwned.ContainsKey(0))
                            {
                                mNotOwned.Add(0, new List<GoodsPropertyCfg>());
                            }

                            mNotOwned[1].Add(kv.Value);
                            mNotOwned[0].Add(kv.Value);
                        }
                    }
                }

                // Three labels matching keys 0, 1 and 2 of mNotOwned; the tag is reset to the
                // first one.
                mNotOwnedKeys = new List<string>
				{
					StrTable.getStr(100298), StrTable.getStr(100949), StrTable.getStr(100950)
				};
                mNonOwnedSelectTag = 0;

                foreach (KeyValuePair<int, List<GoodsPropertyCfg>> kv in mNotOwned)
                {
                    // Orders by ascending level, then puts zero-limit entries before nonzero-limit
                    // ones; for example level 1 limit 0, then level 1 limit 3, then level 4.
                    kv.Value.Sort((goodsA, goodsB) =>
                    {
                        if (goodsA.mMoYinCfg.level < goodsB.mMoYinCfg.level)
                        {
                            return -1;
                        }

                        if (goodsA.mMoYinCfg.level > goodsB.mMoYinCfg.level)
                        {
                            return 1;
                        }

                        if (goodsA.mMoYinCfg.limit == 0 && goodsB.mMoYinCfg.limit != 0)
                        {
                            return -1;
                        }

                        if (goodsA.mMoYinCfg.limit != 0 && goodsB.mMoYinCfg.limit == 0)
                        {
                            return 1;
                        }

                        return 0;
                    });
                }

                // Ascending key order puts key 0 first whenever no negative level exists, which is
                // the position the shared first popup label stands for.
                mOwnedKeys = new List<int>(mOwned.Keys);
                mOwnedKeys.Sort((a, b) =>
                {
                    if (a < b)
                    {
                        return -1;
                    }

                    if (a > b)
                    {
                        return 1;
                    }

                    return 0;
                });
                mOwnedSelectLevel = mOwnedKeys.Count == 0 ? 0 : mOwnedKeys[0];
                mPopupList.Clear();
                for (int i = 0; i < mOwnedKeys.Count; ++i)
                {
                    if (i == 0)
                    {
                        mPopupList.AddItem(StrTable.getStr(100298));
                    }
                    else
                    {
                        mPopupList.AddItem(string.Format("Lv.{0}", mOwnedKeys[i]));
                    }
                }
                // The popup shows the first label, and mOwnedSelectLevel above is set to the first
                // key to match.
                mPopupList.value = StrTable.getStr(100298);

                foreach (KeyValuePair<int, List<MainPlayerGoodsInfo>> kv in mOwned)
                {
                    // Orders by descending level, then by inlay pressure: inlay counts for each
                    // entry's category are summed over all slots for the current formation.
                    kv.Value.Sort((a, b) =>
                    {
                        GoodsPropertyCfg goodsA = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(a.mOriName);
                        GoodsPropertyCfg goodsB = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(b.mOriName);

                        if (goodsA.mMoYinCfg.level > goodsB.mMoYinCfg.level)
                        {
                            return -1;
                        }

                        if (goodsA.mMoYinCfg.level < goodsB.mMoYinCfg.level)
                        {
                            return 1;
                        }

                        int inlayNumA = 0;
                        foreach (KeyValuePair<NetProto.eFormationJob, KengWei> data in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                        {
                            inlayNumA += data.Value.KengWeiInfo.GetPyxInlayNumByType(goodsA.mMoYinCfg.category, PlayState.CurZhenRong);
                        }

                        int inlayNumB = 0;
                        foreach (KeyValuePair<NetProto.eFormationJob, KengWei> data in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                        {
                            inlayNumB += data.Value.KengWeiInfo.GetPyxInlayNumByType(goodsB.mMoYinCfg.category, PlayState.CurZhenRong);
                        }

                        // A goes first when its limit is above its inlay count while B's limit is
                        // below B's count; for example A limit 2 with 1 inlaid and B limit 1 with
                        // 2 inlaid returns -1. Other cases, including equal values, leave the pair
                        // unordered.
                        if (goodsA.mMoYinCfg.limit > inlayNumA && goodsB.mMoYinCfg.limit < inlayNumB)
                        {
                            return -1;
                        }

                        if (goodsA.mMoYinCfg.limit < inlayNumA && goodsB.mMoYinCfg.limit > inlayNumB)
                        {
                            return 1;
                        }

                        return 0;
                    });
                }
            }

            /// <summary>
            /// Releases lists and destroys each pooled row; the owner drops its reference right
            /// after, so no other method may run on this object afterwards.
            /// </summary>
            public void Destroy()
            {
                mOwned.Clear();
                mNotOwned.Clear();

                mOwnedKeys.Clear();
                mNotOwnedKeys.Clear();

                mWrapMap.Clear();
                mWrapMap = null;

                for (int i = 0; i < mItem.Count; ++i)
                {
                    mItem[i].Destory();
                }
                mItem.Clear();
            }
        }
    }
}
