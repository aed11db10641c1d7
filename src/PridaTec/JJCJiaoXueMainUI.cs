/*
 * Shows the arena tutorial stages as a horizontally scrolling row, one item per arena guide entry
 * flagged for display, and keeps their prize state in step with server messages. Open builds the
 * 2D UI and hides all other UI. It then gathers the scroll view, table and arrow buttons into a
 * NonPersistenLogicMember, and calls Refresh, which scrolls toward the first unfinished stage and
 * creates the items. OnEvent records the started stage id, stores successful guide prizes and
 * redraws the affected items. Update shows, hides and drives the arrows against the range Refresh
 * computed, and Close tears it all down and restores the hidden UI.
 */
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    /// <summary>
    /// Refresh, OnEvent and Update all read mNonPersistenLogicMember, which exists only between
    /// Open and Close.
    /// </summary>
    public class JJCJiaoXueMainUI : BaseUI
    {
        /// <summary>
        /// 类名.
        /// </summary>
        private string mUIName = "JJCJiaoXue";
        /// <summary>
        /// 单个关卡PerfabName.
        /// </summary>
        private string mItemName = "JJCJiaoXueItem";
        /// <summary>
        /// 返回.
        /// </summary>
        private string mBackBtn = "Back/Back";
        /// <summary>
        /// 爆点.
        /// </summary>
        private string mBaoDianBtn = "Back/BaoDian";
        /// <summary>
        /// 向左滚动.
        /// </summary>
        private string mLeftBtn = "Back/Left";
        /// <summary>
        /// 向右滚动.
        /// </summary>
        private string mRightBtn = "Back/Right";
        /// <summary>
        /// 滑动容器.
        /// </summary>
        private string mScrollView = "Back/ScrollView";
        /// <summary>
        /// 滑动容器中填充器.
        /// </summary>
        private string mTable = "Back/ScrollView/Table";
        /// <summary>
        /// mScrollView中的localPosition的x属性可取值范围.
        /// </summary>
        private Vector2 MinMaxX = new Vector2(-482, -482);

        /// <summary>
        /// 关闭.
        /// </summary>
        public UIEventListener.VoidDelegate mCloseDelegate;
        /// <summary>
        /// NonPersistentData.
        /// </summary>        
        private NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// EventReceiver.
        /// </summary>
        private EventReceiver mEventReceiver;


        /// <summary>
        /// 初始化.
        /// </summary>
        public override void Init()
        {
            // OnEvent becomes the handler for every event registered on this receiver.
            mEventReceiver = new EventReceiver(OnEvent);
            // ActProto is registered here as well as in Open. The start_match branch of OnEvent
            // does not check IsOpen, so it updates mJiaoXueGuanKaId whenever this receiver gets
            // the event.
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);

            mState = UIModulesState.init;
        }


        /// <summary>
        /// UnInit
        /// </summary>              
        public override void UnInit()
        {
            // Only ActProto is removed here; EN_CHANGE_REGION_RET is registered in Open and
            // removed in Close.
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// 打开.
        /// </summary>
        public void Open(UIEventListener.VoidDelegate closeCallBack = null)
        {
            // A second Open while already open returns early, keeping the first close callback and
            // the existing items.
            if (mState == UIModulesState.open)
            {
                return;
            }

            // A fresh holder on each open; Refresh fills its mItems and Close destroys it.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1900, UI2DBase.IntractiveWhitSceneType.Default);

            // Back runs OnClickReturn and BaoDian opens the rules page; both are bound through
            // UIButtonDelayMgr.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GameObject.transform.FindChild(mBackBtn).gameObject, 8, new UIEventListener.VoidDelegate[] { OnClickReturn });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GameObject.transform.FindChild(mBaoDianBtn).gameObject, 8, new UIEventListener.VoidDelegate[] { OnClickArenaEsoterica });

            // The scroll view and table must be found before Refresh, which scrolls the view and
            // parents items under the table. Update reads the arrow buttons every frame.
            mNonPersistenLogicMember.mScrollView = mUI2DBase.GameObject.transform.FindChild(mScrollView).gameObject.GetComponent<UIScrollView>();
            mNonPersistenLogicMember.mTable = mUI2DBase.GameObject.transform.FindChild(mTable).gameObject.GetComponent<UITable>();
            mNonPersistenLogicMember.leftBtn = mUI2DBase.GameObject.transform.FindChild(mLeftBtn).gameObject;
            mNonPersistenLogicMember.rightBtn = mUI2DBase.GameObject.transform.FindChild(mRightBtn).gameObject;

            mCloseDelegate = closeCallBack;

            // Clears the recorded tutorial stage id on every open; OnEvent sets it again from a
            // start_match message.
            PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId = 0;
            mUI2DBase.Show();
            // Must be set before Refresh, which returns at once unless the state is open.
            mState = UIModulesState.open;

            //当前UI显示后，屏蔽其他所有UI，当此UI销毁后，原先的UI再显示出来
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);

            Refresh();

            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
            mEventReceiver.RegisterEvent(EEventName.EN_CHANGE_REGION_RET);

            // Starts the Update calls; Close stops them with UnRegistUpdate.
            RegistUpdate();
            OpenPost();
        }

        /// <summary>
        /// 关闭.
        /// </summary>
        public override void Close()
        {
            // Closing when not open does nothing.
            if (mState == UIModulesState.open)
            {
                // Every item is destroyed and the dictionary dropped before the 2D UI itself is
                // destroyed.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mCloseDelegate = null;
                UnRegistUpdate();

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                // Undoes the HideAll from Open, so the UI that was visible before returns.
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                mUI2DBase = null;

                mState = UIModulesState.close;
                mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
                mEventReceiver.UnregisterEvent(EEventName.EN_CHANGE_REGION_RET);
                ClosePost();
            }
        }

        public void OnClickReturn(GameObject go)
        {
            // Ends any guide step tied to this button. The caller's callback then runs with a null
            // GameObject before Close, so it runs while this UI still exists.
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            if (mCloseDelegate != null)
            {
                mCloseDelegate(null);
            }

            Close();
        }

        /// <summary>
        /// 玩法说明.
        /// </summary>
        /// <param name="go"></param>
        private void OnClickArenaEsoterica(GameObject go)
        {
            // Opens the shared rules UI with the Arena and PlayingInstrution keys.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("Arena", "PlayingInstrution");
        }

        /// <summary>
        /// Called from Open only. It computes the scroll range, scrolls to the current stage, then
        /// appends one item per shown entry; it does not clear earlier items.
        /// </summary>
        private void Refresh()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // Each entry is taken as 328 units wide and the view as 958, and the range extends
            // left by the overflow. The count includes entries whose mIsShowForArenaGuide is
            // false. Example: 5 entries give 1640-958=682, so MinMaxX.x = -482-682 = -1164. With 2
            // entries the overflow is -302, clamps to 0, and both ends equal -482, so Update hides
            // both arrows while the view sits there.
            MinMaxX.x = MinMaxX.y - Mathf.Max((328 * Singleton<ArenaGuidePropertyMgr>.GetSingleton().mListArenaGuide.Count) - 958, 0);

            // Counts shown entries passed before the first one that stops the scan.
            int cont = 0;

            //定位到指定位置
            for (int i = 0; i < Singleton<ArenaGuidePropertyMgr>.GetSingleton().mListArenaGuide.Count; i++)
            {
                ArenaGuideProperty tempProperty = Singleton<ArenaGuidePropertyMgr>.GetSingleton().mListArenaGuide[i];
                if (tempProperty.mIsShowForArenaGuide == false)
                {
                    //不显示
                    continue;
                }

                // An entry with no prize record, or with value 1 or 2, stops the scan. Any other
                // value, such as 3 (the success value OnEvent stores), lets it continue.
                if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJXPrizeInfo.ContainsKey(tempProperty.guankaId) == false
                    || PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJXPrizeInfo[tempProperty.guankaId] == 1
                    || PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJXPrizeInfo[tempProperty.guankaId] == 2)
                {
                    // If the stopping entry is the first or second shown one, the view stays where
                    // it is.
                    if (cont == 0 || cont == 1)
                    {
                        break;
                    }

                    else
                    {
                        // Moves left 310 units for each entry past the first, clamped to the full
                        // span MinMaxX.x - MinMaxX.y. Example with the 5-entry span of -682: cont
                        // 3 gives -620, and cont 4 gives -930, which clamps to -682.
                        mNonPersistenLogicMember.moveTempVector3.x = Mathf.Max(-310 * (cont - 1), MinMaxX.x - MinMaxX.y);
                        mNonPersistenLogicMember.mScrollView.MoveRelative(mNonPersistenLogicMember.moveTempVector3);
                        break;
                    }
                }
                // If every shown entry reaches this point, the loop ends without any scroll.
                cont++;
            }

            // One prefab is loaded once and cloned for each shown entry.
            GameObject itemPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItemName);

            //填充Item数据
            cont = 0;
            for (int i = 0; i < Singleton<ArenaGuidePropertyMgr>.GetSingleton().mListArenaGuide.Count; i++)
            {
                ArenaGuideProperty tempProperty = Singleton<ArenaGuidePropertyMgr>.GetSingleton().mListArenaGuide[i];
                if (tempProperty.mIsShowForArenaGuide == false)
                {
                    //不显示
                    continue;
                }

                GameObject item = Object.Instantiate<GameObject>(itemPrefab);
                // Items are named 1, 2, 3 and so on in shown order, skipping hidden entries just
                // as the first loop does.
                item.name = (cont + 1).ToString();
                JJCJiaoXueItem itemData = new JJCJiaoXueItem(this, item);
                itemData.Refresh(tempProperty.guankaId);
                CommonUtils.AddChild(mNonPersistenLogicMember.mTable.gameObject, item);

                // Keyed by guankaId, and OnEvent looks items up by this key. Dictionary.Add throws
                // if two shown entries share a guankaId.
                mNonPersistenLogicMember.mItems.Add(tempProperty.guankaId, itemData);
                cont++;
            }
        }


        /// <summary>
        /// 处理事件.
        /// </summary>
        /// <param name="evt"></param>        
        private bool OnEvent(Event evt)
        {
            // Returns true on the early exits of the guide-prize paths and false everywhere else.
            EEventName eName = evt.GetName();
            if (eName == EEventName.EN_Battle_ActProto)
            {
                NetProto.MsgActProtos actMsg = evt.GetParam("info") as NetProto.MsgActProtos;
                if (actMsg != null)
                {
                    if (actMsg.act_type == NetProto.eActType.AT_ARENA && actMsg.arena != null)
                    {
                        //开始
                        if (actMsg.arena.start_match != null)
                        {
                            // Records the guide id of a started arena match; this runs whether or
                            // not the UI is open.
                            PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId = (int)actMsg.arena.start_match.guide;
                        }
                    }
                }

                if (actMsg != null)
                {
                    // GUIDE_PRIZE carries one stage's result as a key (the stage id) and value
                    // pair.
                    if ((actMsg.act_type == NetProto.eActType.AT_ARENA) && (actMsg.arena != null) && (actMsg.arena.sub_proto == NetProto.MsgArenaProto.eSubProtoID.GUIDE_PRIZE))
                    {
                        // While closed, the prize result is neither stored nor shown here.
                        if (IsOpen == false)
                        {
                            return true;
                        }

                        if (actMsg.arena.arena_prize.value != 3)
                        {
                            //只有3表示成功
                            return true;
                        }

                        // Only value 3 gets this far, so the stage's entry becomes 3, which
                        // Refresh's scan treats as finished.
                        PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJXPrizeInfo[actMsg.arena.arena_prize.key] = actMsg.arena.arena_prize.value;

                        // A stage hidden by mIsShowForArenaGuide has no item, so the lookup can
                        // miss.
                        if (mNonPersistenLogicMember.mItems.ContainsKey(actMsg.arena.arena_prize.key))
                        {
                            mNonPersistenLogicMember.mItems[actMsg.arena.arena_prize.key].Refresh(actMsg.arena.arena_prize.key);
                        }

                        // The reward popup needs the stage config for its awardId; without a
                        // config nothing is shown.
                        ArenaGuideProperty tempProperty = Singleton<ArenaGuidePropertyMgr>.GetSingleton().GetPropertyByGuanKaId(actMsg.arena.arena_prize.key);
                        if (tempProperty == null)
                        {
                            return true;
                        }

                        List<RewardLibrary.RewardInfo> mList = Singleton<RewardLibrary>.GetSingleton().GetAllRewardInfo(tempProperty.awardId);
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(mList, null);

                        // Also refreshes the tutorial hint in ArenaLeisureMode when that UI is
                        // open.
                        if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaLeisureMode>().IsOpen == true)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaLeisureMode>().RefreshJiaoXueTiShi();
                        }
                    }

                    else if ((actMsg.act_type == NetProto.eActType.AT_ARENA) && (actMsg.arena != null) && (actMsg.arena.sub_proto == NetProto.MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE) && (actMsg.arena.pl_act_data.guide_prize != null))
                    {
                        // A player data update with guide_prize only redraws every item from its
                        // own key; this branch stores nothing.
                        if (IsOpen == false)
                        {
                            return true;
                        }

                        foreach (KeyValuePair<int, JJCJiaoXueItem> kvp in mNonPersistenLogicMember.mItems)
                        {
                            kvp.Value.Refresh(kvp.Key);
                        }
                    }
                }
            }


            if (eName == EEventName.EN_CHANGE_REGION_RET)
            {
                // On a region change, ends the guide step of each item whose mIsOnclick is set.
                foreach (KeyValuePair<int, JJCJiaoXueItem> kvp in mNonPersistenLogicMember.mItems)
                {
                    if (kvp.Value.mIsOnclick == true)
                    {
                        GuideUI.Instance().GuideEnd(kvp.Value.mRoot.GetInstanceID());                        
                    }
                   
                }
            }

            return false;
        }

        /// <summary>
        /// 更新.
        /// </summary>        
        public override void Update(float deltaTime)
        {
            // Runs every frame once RegistUpdate has been called, and does nothing unless the UI
            // is open.
            if (mState == UIModulesState.open)
            {
                //控制左右键
                if (mNonPersistenLogicMember.mScrollView.transform.localPosition.x >= MinMaxX.y)
                {
                    // The left arrow hides once the view is at or right of MinMaxX.y, the start of
                    // the row. SetActive is called only when the state actually changes.
                    if (mNonPersistenLogicMember.leftBtn.activeSelf == true)
                    {
                        mNonPersistenLogicMember.leftBtn.SetActive(false);
                    }
                }

                else
                {
                    if (mNonPersistenLogicMember.leftBtn.activeSelf == false)
                    {
                        mNonPersistenLogicMember.leftBtn.SetActive(true);
                    }
                }

                // The right arrow hides at or past MinMaxX.x, the end of the row.
                if (mNonPersistenLogicMember.mScrollView.transform.localPosition.x <= MinMaxX.x)
                {
                    if (mNonPersistenLogicMember.rightBtn.activeSelf == true)
                    {
                        mNonPersistenLogicMember.rightBtn.SetActive(false);
                    }
                }

                else
                {
                    if (mNonPersistenLogicMember.rightBtn.activeSelf == false)
                    {
                        mNonPersistenLogicMember.rightBtn.SetActive(true);
                    }
                }


                //控制左右按钮滚动window
                if ((mNonPersistenLogicMember.leftBtn.activeSelf == true) && (mNonPersistenLogicMember.leftBtn.GetComponent<UIButtonColor>().state == UIButtonColor.State.Pressed))
                {
                    // Holding left moves the view toward positive x at 500 units per second, e.g.
                    // 10 units for a 0.02 s frame, until it reaches MinMaxX.y and the arrow hides.
                    // The activeSelf checks use the states set above in the same frame.
                    mNonPersistenLogicMember.moveTempVector3.x = deltaTime * 500;

                    mNonPersistenLogicMember.mScrollView.MoveRelative(mNonPersistenLogicMember.moveTempVector3);
                }

                if ((mNonPersistenLogicMember.rightBtn.activeSelf == true) && (mNonPersistenLogicMember.rightBtn.GetComponent<UIButtonColor>().state == UIButtonColor.State.Pressed))
                {
                    // The right arrow moves toward negative x at the same speed.
                    mNonPersistenLogicMember.moveTempVector3.x = -deltaTime * 500;

                    mNonPersistenLogicMember.mScrollView.MoveRelative(mNonPersistenLogicMember.moveTempVector3);
                }
            }
        }

        /// <summary>
        /// Per-open state, created in Open and destroyed in Close.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public UIScrollView mScrollView;
            public UITable mTable;
            public GameObject leftBtn;
            public GameObject rightBtn;

            public void Destory()
            {
                // Each item's Destory runs before the dictionary is cleared and dropped.
                foreach (KeyValuePair<int, JJCJiaoXueItem> kvp in mItems)
                {
                    kvp.Value.Destory();
                }

                mItems.Clear();
                mItems = null;

                mScrollView = null;
                mTable = null;
            }

            /// <summary>
            /// Reused offset for MoveRelative; only x is ever set, so y and z stay 0.
            /// </summary>
            public Vector3 moveTempVector3 = Vector3.zero;
            /// <summary>
            /// Maps guankaId to its item; Refresh fills it and OnEvent reads it.
            /// </summary>
            public Dictionary<int, JJCJiaoXueItem> mItems = new Dictionary<int, JJCJiaoXueItem>();
        }
    }
}
