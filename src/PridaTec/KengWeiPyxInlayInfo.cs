/*
 * Runs a two-tab list window for one slot, identified by a formation job and a position. One tab
 * lists items the current formation can still inlay; the other lists every item already inlaid in
 * any job's slot. Open builds a NonPersistenLogicMember that gathers and sorts both lists, creates
 * the window, wires the tab toggles, close button and detail panel, and makes five reusable row
 * objects. A tab change parks all rows under the cache node and re-attaches up to five to a
 * UIWrapContent, whose callback refills rows as they scroll. Close, which the server replies also
 * call, tears this down and nulls the shared state.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// A window module whose lifecycle is tracked in the BaseUI mState field; Open only works from
    /// a non-open state, and Close only works from the open state.
    /// </summary>
    public class KengWeiPyxInlayInfo : BaseUI
    {
		private string mUIName = "KengWeiPyxInlayInfo";
		private string mItemPrefabName = "KengWeiPyxInlayInfoItem";
        /// <summary>
        /// Child paths under the window root, read with FindChild. The last segments "NotInlay" and
        /// "Inlayed" are also the object names that ToggleTabChange compares against.
        /// </summary>
        private string mTabNo = "XianShi/Tab/NotInlay";
        private string mTabInlay = "XianShi/Tab/Inlayed";
        private string mClose = "XianShi/Close";
        private string mCur = "XianShi/Cur";
        private string mNoUsed = "XianShi/NoUsed";
        private string mWrapName = "XianShi/ScrollView/Wrap";
        private string mScrollView = "XianShi/ScrollView";
        /// <summary>
        /// Holds the five row objects while no tab is using them, so rows are never destroyed
        /// between tab switches.
        /// </summary>
        private string mCacheName = "XianShi/Cache";
        /// <summary>
        /// Holds all per-open state. Open creates it and Close sets it to null, so it is only
        /// usable while mState is open.
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember;

        public override void Init()
        {
            mState = UIModulesState.init;
        }
        
        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Builds the window for the slot at job and pos; oriName is the item already in that slot,
        /// or null for an empty slot. The order matters: the lists are gathered first, the UI and
        /// rows are built next, and the state is set to open last.
        /// </summary>
        public void Open(eFormationJob curJob, int pos, string oriName = null)
        {
            // Calling Open again while open would add a second set of rows and toggle handlers, so
            // it is ignored.
            if(mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mCurJob = curJob;
            mNonPersistenLogicMember.mCurPos = pos;
            mNonPersistenLogicMember.mOriName = oriName;
            // Fills and sorts both item lists before any toggle fires, because the tab refreshes
            // read them directly.
            mNonPersistenLogicMember.Refresh();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);
            mNonPersistenLogicMember.mCache = mUI2DBase.GameObject.transform.transform.FindChild(mCacheName);

            // Both tab toggles share one handler; ToggleTabChange works out which tab actually
            // turned on.
            mUI2DBase.GameObject.transform.FindChild(mTabNo).gameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(ToggleTabChange));
            mUI2DBase.GameObject.transform.FindChild(mTabInlay).gameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(ToggleTabChange));

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GameObject.transform.FindChild(mClose).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose });

            // The detail panel's callback sends the job and position it is given, the current
            // formation page index from PlayState.CurZhenRong, and the name given to Open. That
            // name is null when the window was opened from an empty slot.
            mNonPersistenLogicMember.mInlayDetailInfo = new KengWeiPyxInlayInfoDetail(this,mUI2DBase.GameObject.transform.FindChild(mCur).gameObject, (GameObject go, eFormationJob jobb, int poss) => 
            {
                MsgMoWenPutOn g = new MsgMoWenPutOn();
                g.mw_index = new MsgMoWenPosIndex();
                g.mw_index.kw_index = jobb;
                g.mw_index.mw_pos = poss;
                g.mw_index.page_idx = (int)PlayState.CurZhenRong;
                g.mw_name = mNonPersistenLogicMember.mOriName;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgMoWenTakeOff, g);
                    });
            // At first the detail panel shows the slot the window was opened for.
            mNonPersistenLogicMember.mInlayDetailInfo.Refresh(oriName, curJob, pos);
            
            GameObject prefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItemPrefabName);
            // Five rows is the most the wrap content shows at once. Each row is named "0" to "4",
            // so WrapCallBack can map a recycled GameObject back to its row through
            // Convert.ToInt32(go.name).
            for(int i = 0; i < 5; i++)
            {
                GameObject go = GameObject.Instantiate(prefab) as GameObject;
                go.name = i.ToString();
                KengWeiPyxInlayInfoItem item = new KengWeiPyxInlayInfoItem(this, go, curJob, pos);
                mNonPersistenLogicMember.mItem.Add(item);
            }

            mUI2DBase.Show("");
            // RefreshNoInlay and RefreshInlay return early unless the state is open, so lists only
            // fill on tab changes that happen after this line.
            mState = UIModulesState.open;
            OpenPost();
        }

        public override void Close()
        {
            // Closing an already closed window does nothing, which lets OnClickClose and both
            // server replies call Close freely.
            if(mState == UIModulesState.open)
            {
                // Rows are destroyed and the list is cleared before the window they may be
                // parented to is destroyed.
                for(int i = 0; i < mNonPersistenLogicMember.mItem.Count; i++)
                {
                    mNonPersistenLogicMember.mItem[i].Destory();
                }
                mNonPersistenLogicMember.mItem.Clear();
                
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);

                // After this, mNonPersistenLogicMember is null until the next Open.
                mNonPersistenLogicMember.Destroy();
                mNonPersistenLogicMember = null;
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Row click handler. The detail panel always follows the clicked row; on the inlaid tab
        /// every row also updates its selection mark by comparing its own job and position with the
        /// clicked one.
        /// </summary>
        public void OnClickInlayItem(KengWeiPyxInlayInfoItem item)
        {
            //detailinfo refresh
            mNonPersistenLogicMember.mInlayDetailInfo.Refresh(item.mOriName, item.mJob, item.mPos);
            
            if(mNonPersistenLogicMember.mCurTab == 1)
            {
                //current formation com item select
                for(int i = 0; i < mNonPersistenLogicMember.mItem.Count; i++)
                {
                    mNonPersistenLogicMember.mItem[i].RefreshSelect(item.mJob, item.mPos);
                }
            }
        }

        void ToggleTabChange()
        {
            // Returns the toggle of group 9 that is currently on. The handler goes on only when
            // the toggle that fired (UIToggle.current) is that active one, so the event from the
            // tab being switched off is ignored.
            UIToggle val = UIToggle.GetActiveToggle(9);
            if (val == null || !val.value || UIToggle.current != val)
                return;

            // The count starts at 0 with each new logic member, so the first tab activation after
            // Open makes no sound and every later switch plays the UI sound.
            ++mNonPersistenLogicMember.count;
            if (mNonPersistenLogicMember.count != 1)
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force, 0f);

            if (val.gameObject.name.Equals("NotInlay"))
                RefreshNoInlay();
            else if (val.gameObject.name.Equals("Inlayed"))
                RefreshInlay();
        }

        /// <summary>
        /// Called by UIWrapContent to fill a row for a list position. The wrap range is minIndex =
        /// 1 - Count up to maxIndex = 0, so realIndex runs 0, -1, -2 and so on, and -realIndex is
        /// the list index. For example, with 8 items realIndex -7 reads element 7.
        /// </summary>
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                // The Count > -realIndex check stops a read past the end of the list if the wrap
                // asks for an index the current tab's list lacks.
                if (mNonPersistenLogicMember.mCurTab == 0 && mNonPersistenLogicMember.mNotInlay.Count > -realIndex)
                {
                    mNonPersistenLogicMember.mItem[System.Convert.ToInt32(go.name)].Refresh(mNonPersistenLogicMember.mNotInlay[-realIndex].mOriName,
                        mNonPersistenLogicMember.mNotInlay[-realIndex].mCount,
                        false, eFormationJob.EFJ_NONE, 0, null);
                }
                else if (mNonPersistenLogicMember.mCurTab == 1 && mNonPersistenLogicMember.mInlay.Count > -realIndex)
                {
                    // Only the inlaid tab passes OnClickInlayItem, together with the slot's job
                    // and position. Rows on the other tab get no job, position 0 and no handler.
                    mNonPersistenLogicMember.mItem[System.Convert.ToInt32(go.name)].Refresh(mNonPersistenLogicMember.mInlay[-realIndex].oriName,
                        mNonPersistenLogicMember.mInlay[-realIndex].num,
                        mNonPersistenLogicMember.mInlay[-realIndex].isInlay,
                        mNonPersistenLogicMember.mInlay[-realIndex].job,
                        mNonPersistenLogicMember.mInlay[-realIndex].pos,
                        OnClickInlayItem);
                }
            }
        }

        /// <summary>
        /// Server reply to an inlay. It ends the guide step keyed by the row's static instance id,
        /// resets that id to 0, posts a short prompt event with a string-table text, and closes the
        /// window.
        /// </summary>
        public void PutOnFromSrv(MsgMoWenPutOn info)
        {
            GuideUI.Instance().GuideEnd(KengWeiPyxInlayInfoItem.mInlayInstanceID);
            KengWeiPyxInlayInfoItem.mInlayInstanceID = 0;
            
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt.AddParam("MSG", StrTable.getStr(100676));
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            Close();
        }

        /// <summary>
        /// Server reply to a removal. It posts a short prompt with a different string-table text
        /// and closes the window.
        /// </summary>
        public void PutOffFromSrv(MsgMoWenPutOn info)
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt.AddParam("MSG", StrTable.getStr(100677));
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            Close();
        }
        
        /// <summary>
        /// Shows the tab of items that can be inlaid and records it as tab 0.
        /// </summary>
        void RefreshNoInlay()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
                
            mNonPersistenLogicMember.mCurTab = 0;
            // This tab always shows the slot the window was opened for in the detail panel.
            mNonPersistenLogicMember.mInlayDetailInfo.Refresh(mNonPersistenLogicMember.mOriName, mNonPersistenLogicMember.mCurJob, mNonPersistenLogicMember.mCurPos);
            // Every row is first parked under the cache node, so rows from the other tab never
            // stay in the scroll list.
            for(int i = 0; i < mNonPersistenLogicMember.mItem.Count; i++)
            {
                CommonUtils.AddChild(mNonPersistenLogicMember.mCache.gameObject, mNonPersistenLogicMember.mItem[i].mRoot);
            }

            // With no items, only the "none" label is shown, and the rows stay parked under the
            // cache.
            if (mNonPersistenLogicMember.mNotInlay.Count == 0)
            {
                mUI2DBase.GameObject.transform.FindChild(mNoUsed).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mNoUsed).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100678);
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mNoUsed).gameObject.SetActive(false);
                UIWrapContent warp = mUI2DBase.GameObject.transform.FindChild(mWrapName).gameObject.GetComponent<UIWrapContent>();
                // For example, 8 items give minIndex -7 and maxIndex 0, which is eight wrap
                // positions.
                warp.minIndex = -mNonPersistenLogicMember.mNotInlay.Count + 1;
                warp.maxIndex = 0;
                warp.onInitializeItem = WrapCallBack;

                // Rows 0 to min - 1 are attached and filled from the list start. With 3 items,
                // rows 3 and 4 are unparented, so they neither show in the list nor sit under the
                // cache.
                int min = Mathf.Min(5, mNonPersistenLogicMember.mNotInlay.Count);
                for (int i = 0; i < 5; i++)
                {
                    if (i < min)
                    {
                        CommonUtils.AddChild(warp.gameObject, mNonPersistenLogicMember.mItem[i].mRoot);
                        mNonPersistenLogicMember.mItem[i].Refresh(mNonPersistenLogicMember.mNotInlay[i].mOriName, mNonPersistenLogicMember.mNotInlay[i].mCount, false, eFormationJob.EFJ_NONE, 0,null);
                    }
                    else
                    {
                        mNonPersistenLogicMember.mItem[i].mRoot.transform.parent = null;
                    }
                }
                
                mUI2DBase.GameObject.transform.FindChild(mScrollView).gameObject.GetComponent<UIScrollView>().ResetPosition();
                // Unity's Invoke schedules the wrap content's SortAlphabetically to run after the
                // rows have been re-parented, rather than calling it in the middle of this method.
                warp.Invoke("SortAlphabetically", 0f);
            }
        }

        /// <summary>
        /// Shows the tab of items already inlaid and records it as tab 1. Unlike tab 0, it leaves
        /// the detail panel alone unless a row says it is selected.
        /// </summary>
        void RefreshInlay()
        {
            if(mState != UIModulesState.open)
            {
                return ;
            }
            
            mNonPersistenLogicMember.mCurTab = 1;
            for (int i = 0; i < mNonPersistenLogicMember.mItem.Count; i++)
            {
                CommonUtils.AddChild(mNonPersistenLogicMember.mCache.gameObject, mNonPersistenLogicMember.mItem[i].mRoot);
            }

            if (mNonPersistenLogicMember.mInlay.Count == 0)
            {
                mUI2DBase.GameObject.transform.FindChild(mNoUsed).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mNoUsed).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100679);
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mScrollView).gameObject.GetComponent<UIScrollView>().ResetPosition();
                
                mUI2DBase.GameObject.transform.FindChild(mNoUsed).gameObject.SetActive(false);
                UIWrapContent warp = mUI2DBase.GameObject.transform.FindChild(mWrapName).gameObject.GetComponent<UIWrapContent>();
                warp.minIndex = -mNonPersistenLogicMember.mInlay.Count + 1;
                warp.maxIndex = 0;
                warp.onInitializeItem = WrapCallBack;
                
                int min = Mathf.Min(5, mNonPersistenLogicMember.mInlay.Count);
                for(int i = 0; i < 5; i++)
                {
                    if(i < min)
                    {
                        CommonUtils.AddChild(warp.gameObject, mNonPersistenLogicMember.mItem[i].mRoot);
                        // The row's Refresh returns a bool. When it is true, the detail panel
                        // switches to that row's item, job and position.
                        if(mNonPersistenLogicMember.mItem[i].Refresh(mNonPersistenLogicMember.mInlay[i].oriName, mNonPersistenLogicMember.mInlay[i].num, mNonPersistenLogicMember.mInlay[i].isInlay, mNonPersistenLogicMember.mInlay[i].job, mNonPersistenLogicMember.mInlay[i].pos, null))
                        {
                            mNonPersistenLogicMember.mInlayDetailInfo.Refresh(mNonPersistenLogicMember.mInlay[i].oriName, mNonPersistenLogicMember.mInlay[i].job, mNonPersistenLogicMember.mInlay[i].pos);
                        }
                    }
                    else
                    {
                        mNonPersistenLogicMember.mItem[i].mRoot.transform.parent = null;
                    }
                }
                
                mUI2DBase.GameObject.transform.FindChild(mScrollView).gameObject.GetComponent<UIScrollView>().ResetPosition();
                warp.Invoke("SortAlphabetically", 0f);
            }
        }
        
        /// <summary>
        /// One filled slot. Its count is the player's stack count for that name, or 0 when the
        /// goods list has no entry for it.
        /// </summary>
        public class InlayGoods
        {
            public string oriName;
            public int num;
            public bool isInlay;
            public eFormationJob job;
            public int pos;
        }

        /// <summary>
        /// Per-open data: both item lists, the detail panel, the five rows, the cache node, the
        /// slot being edited, the active tab and the tab-change counter.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public List<MainPlayerGoodsInfo> mNotInlay;
            public List<InlayGoods> mInlay;
            public KengWeiPyxInlayInfoDetail mInlayDetailInfo;
            public List<KengWeiPyxInlayInfoItem> mItem;
            public Transform mCache;
            public eFormationJob mCurJob;
            public int mCurPos;
            public string mOriName;
            public int mCurTab;
            public int count;

            public NonPersistenLogicMember()
            {
                mNotInlay = new List<MainPlayerGoodsInfo>();
                mInlay = new List<InlayGoods>();
                mItem = new List<KengWeiPyxInlayInfoItem>();
                mCurJob = eFormationJob.EFJ_NONE;
                mCurPos = 0;
            }

            /// <summary>
            /// Rebuilds mInlay from every job's slot table and replaces mNotInlay with the current
            /// formation's inlayable goods. Both lists are then sorted with the same order of
            /// tests.
            /// </summary>
            public void Refresh()
            {
                mInlay.Clear();
                foreach(KeyValuePair<eFormationJob, KengWei> kengweiKv in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                {
                    foreach(KeyValuePair<int, string> pyxKv in kengweiKv.Value.KengWeiInfo.mCurPyxInlay)
                    {
                        // Slots whose name is null or empty count as unfilled and are skipped.
                        if(!string.IsNullOrEmpty(pyxKv.Value))
                        {
                            InlayGoods inlay = new InlayGoods();
                            inlay.isInlay = true;
                            inlay.job = kengweiKv.Key;
                            MainPlayerGoodsInfo goodsInfo = null;
                            PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(pyxKv.Value, out goodsInfo);
                            inlay.num = goodsInfo != null ? goodsInfo.mCount : 0;
                            inlay.oriName = pyxKv.Value;
                            inlay.pos = pyxKv.Key;
                            mInlay.Add(inlay);
                        }
                    }
                }
                // The order is decided by these tests in turn. Items whose category is already
                // inlaid elsewhere on the current job, not counting mCurPos, sort after those that
                // are not. Higher level comes first. Items of the same category as the one now at
                // mCurPos sort later. Items whose total inlaid count across all jobs is still
                // below their limit come first.
                mInlay.Sort(delegate(InlayGoods a, InlayGoods b) 
                {
                    GoodsPropertyCfg ag = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(a.oriName);
                    GoodsPropertyCfg bg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(b.oriName);

                    // Indexes KengWeiData by mCurJob, so the comparer needs the opened job to be a
                    // key of that data.
                    KengWei kw = PlayState.mainPlayer.mCompleteMember.KengWeiData[mCurJob];
                    if(kw.KengWeiInfo.GetPyxInlayNumExceptPos(ag.mMoYinCfg.category, mCurPos, eFormationType.FORMATION_TYPE_NONE) != 0 
                        && kw.KengWeiInfo.GetPyxInlayNumExceptPos(bg.mMoYinCfg.category, mCurPos, eFormationType.FORMATION_TYPE_NONE) == 0)
                    {
                        return 1;
                    }
                    else if(kw.KengWeiInfo.GetPyxInlayNumExceptPos(ag.mMoYinCfg.category, mCurPos, eFormationType.FORMATION_TYPE_NONE) == 0 
                        && kw.KengWeiInfo.GetPyxInlayNumExceptPos(bg.mMoYinCfg.category, mCurPos, eFormationType.FORMATION_TYPE_NONE) != 0)
                    {
                        return -1;
                    }
                    else
                    {
                        // Example: if a is level 5 and b is level 3, the comparer returns -1, so a
                        // comes first.
                        if(ag.mMoYinCfg.level > bg.mMoYinCfg.level)
                        {
                            return -1;
                        }
                        else if(ag.mMoYinCfg.level < bg.mMoYinCfg.level)
                        {
                            return 1;
                        }
                        else
                        {
                            // The item currently in the edited slot is read only when mCurPos has
                            // an entry in that job's table; otherwise this test is skipped.
                            GoodsPropertyCfg now = null;
                            if(kw.KengWeiInfo.mCurPyxInlay.ContainsKey(mCurPos))
                            {
                                now = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(kw.KengWeiInfo.mCurPyxInlay[mCurPos]);
                            }
                            if(now != null)
                            {
                                if(now.mMoYinCfg.category == ag.mMoYinCfg.category && now.mMoYinCfg.category != bg.mMoYinCfg.category)
                                {
                                    return 1;
                                }
                                else if(now.mMoYinCfg.category != ag.mMoYinCfg.category && now.mMoYinCfg.category == bg.mMoYinCfg.category)
                                {
                                    return -1;
                                }
                            }


                            // Adds up the inlaid count of each item's category over every job,
                            // passing FORMATION_TYPE_NONE.
                            int anum = 0;
                            foreach (KeyValuePair<eFormationJob, KengWei> kengweiKv in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                            {
                                anum += kengweiKv.Value.KengWeiInfo.GetPyxInlayNumByType(ag.mMoYinCfg.category, eFormationType.FORMATION_TYPE_NONE);
                            }
                            int bnum = 0;
                            foreach (KeyValuePair<eFormationJob, KengWei> kengweiKv in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                            {
                                bnum += kengweiKv.Value.KengWeiInfo.GetPyxInlayNumByType(bg.mMoYinCfg.category, eFormationType.FORMATION_TYPE_NONE);
                            }
                            // Example: a has limit 2 and anum 1, and b has limit 1 and bnum 1. A
                            // still has room and b is full, so the comparer returns -1 and a sorts
                            // first. When both have room or both are full, the result is 0.
                            if(ag.mMoYinCfg.limit > anum && bg.mMoYinCfg.limit <= bnum)
                            {
                                return -1;
                            }
                            else if(ag.mMoYinCfg.limit <= anum && bg.mMoYinCfg.limit > bnum)
                            {
                                return 1;
                            }

                            return 0;
                        }
                    }
                });

                // The list object is replaced rather than refilled, so the list made in the
                // constructor is dropped here.
                mNotInlay = PyxInfo.GetCurFormationCanInlay(PlayState.CurZhenRong);
                mNotInlay.Sort(delegate(MainPlayerGoodsInfo a, MainPlayerGoodsInfo b) 
                {
                    GoodsPropertyCfg ag = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(a.mOriName);
                    GoodsPropertyCfg bg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(b.mOriName);

                    KengWei kw = PlayState.mainPlayer.mCompleteMember.KengWeiData[mCurJob];
                    if(kw.KengWeiInfo.GetPyxInlayNumExceptPos(ag.mMoYinCfg.category, mCurPos, eFormationType.FORMATION_TYPE_NONE) != 0 
                        && kw.KengWeiInfo.GetPyxInlayNumExceptPos(bg.mMoYinCfg.category, mCurPos, eFormationType.FORMATION_TYPE_NONE) == 0)
                    {
                        return 1;
                    }
                    else if(kw.KengWeiInfo.GetPyxInlayNumExceptPos(ag.mMoYinCfg.category, mCurPos, eFormationType.FORMATION_TYPE_NONE) == 0 
                        && kw.KengWeiInfo.GetPyxInlayNumExceptPos(bg.mMoYinCfg.category, mCurPos, eFormationType.FORMATION_TYPE_NONE) != 0)
                    {
                        return -1;
                    }
                    else
                    {
                        if(ag.mMoYinCfg.level > bg.mMoYinCfg.level)
                        {
                            return -1;
                        }
                        else if(ag.mMoYinCfg.level < bg.mMoYinCfg.level)
                        {
                            return 1;
                        }
                        else
                        {
                            GoodsPropertyCfg now = null;
                            if(kw.KengWeiInfo.mCurPyxInlay.ContainsKey(mCurPos))
                            {
                                now = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(kw.KengWeiInfo.mCurPyxInlay[mCurPos]);
                            }
                            if(now != null)
                            {
                                if(now.mMoYinCfg.category == ag.mMoYinCfg.category && now.mMoYinCfg.category != bg.mMoYinCfg.category)
                                {
                                    return 1;
                                }
                                else if(now.mMoYinCfg.category != ag.mMoYinCfg.category && now.mMoYinCfg.category == bg.mMoYinCfg.category)
                                {
                                    return -1;
                                }
                            }


                            int anum = 0;
                            foreach (KeyValuePair<eFormationJob, KengWei> kengweiKv in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                            {
                                anum += kengweiKv.Value.KengWeiInfo.GetPyxInlayNumByType(ag.mMoYinCfg.category, eFormationType.FORMATION_TYPE_NONE);
                            }
                            int bnum = 0;
                            foreach (KeyValuePair<eFormationJob, KengWei> kengweiKv in PlayState.mainPlayer.mCompleteMember.KengWeiData)
                            {
                                bnum += kengweiKv.Value.KengWeiInfo.GetPyxInlayNumByType(bg.mMoYinCfg.category, eFormationType.FORMATION_TYPE_NONE);
                            }
                            if(ag.mMoYinCfg.limit > anum && bg.mMoYinCfg.limit <= bnum)
                            {
                                return -1;
                            }
                            else if(ag.mMoYinCfg.limit <= anum && bg.mMoYinCfg.limit > bnum)
                            {
                                return 1;
                            }

                            return 0;
                        }
                    }
                });
            }

            /// <summary>
            /// Clears and drops both item lists and the cache reference. The rows and the detail
            /// panel are not touched here; Close has already destroyed the rows.
            /// </summary>
            public void Destroy()
            {
                mNotInlay.Clear();
                mInlay.Clear();
                mNotInlay = null;
                mInlay = null;
                mCache = null;
            }
        }
    }
}
