/*
 * Drives the union task panel. Open builds the UI, binds buttons, requests the task list and
 * registers task events; OnEvent then rebuilds the task items in AddTaskItem, which posts
 * EN_CHOICE_FIRST_TASK so SetUnionTaskPanleInfo shows the first unclaimed task. That method and
 * RandomOneUnionTask redraw the six star slots, their particles and the rewards through FillData,
 * and leave the task id and star count in static fields read by the button handlers. Refresh
 * derives the free reroll count that OnRandomClick checks before charging diamonds, and the static
 * checks at the end read the player's cached task list without the panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    partial class UnionTaskUI : BaseUI
    {
        /// <summary>
        /// Created anew in each Open and set to null in Close, so it is only valid while the panel
        /// is open; the event handlers dereference it, which is why Close unregisters events before
        /// dropping it.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created in Init and kept across Open and Close.
        /// </summary>
        public PersistenLogicMember mPersistenLogicMember;
        EventReceiver mEventReceiver;

        /// <summary>
        /// Name passed to Create2DUI; the path strings below are child paths under the created UI's
        /// root, looked up with FindChild or CommonUtils.
        /// </summary>
        string mUIName = "UnionTask";
        //公会任务ui栏
        string mTaskDesc = "TaskDesc/Desc";
        string mTaskTargetType = "TaskTarget/TaskType";
        string mTaskCompletion = "TaskTarget/TaskCompletion";
        string mTaskTable = "LeftDiban/Scroll View/Table";
        //公会任务选择面板
        string mGoBtn = "HasTask/GoBtn";
        string mGetRewardBtn = "HasTask/GetRewardBtn";
        string mRandomBtn = "HasTask/RandomBtn";
        string mRandomFreeCount = "HasTask/RandomTime";
        string mRMBSpend = "HasTask/RMBSpend";
        string mStarLevel = "HasTask/RewardStarLevel";
        string mParticleMain = "effect";
        string mJiangPing = "HasTask/Reward/Table";
        string mBaoDian = "HasTask/BaoDian";

        //ture 为执行任务面板，false为完成任务面板。
        string mNoTaskNode = "HasTask";
        string mYiWanCheng = "YiWanCheng";

        List<UnionTaskItem> listUnionTaskItem = new List<UnionTaskItem>();

        /// <summary>
        /// Serves both as the number of star slots, numbered 1 to 6 under mStarLevel, and as the
        /// number of reward slots, named 0 to 5 under mJiangPing.
        /// </summary>
        const int MAX_STAR_COUNT = 6;

        /// <summary>
        /// Events that only matter while the panel is shown; Open registers them last, after every
        /// label the handlers write has been found, and Close removes them.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_UNIONTASK_RANDOM_TIME_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.UNION_TASK_STATE);
            mEventReceiver.RegisterEvent(EEventName.EN_CHOICE_FIRST_TASK);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_UNIONTASK);

        }
        
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_UNIONTASK_RANDOM_TIME_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.UNION_TASK_STATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_CHOICE_FIRST_TASK);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_UNIONTASK);

        }
        
        private void RegistPersistenEvent()
        {

        }
        
        private void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// Must run before Open, because Open and Close use the receiver created here to register
        /// and unregister events; every registered event is routed to OnEvent.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);

            //注册Msg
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
        /// Static, so the current task id and star count survive Close; SetUnionTaskPanleInfo and
        /// RandomOneUnionTask write them and the button handlers read them. iNowTaskID stays 0
        /// until a task is shown, which OnGetRewardClick treats as no task.
        /// </summary>
        private static int iNowTaskID = 0;
        private static int iStarNum = 0;

        /// <summary>
        /// Set only when EN_UPDATE_UNIONTASK arrives and cleared in Close; the Go, reward, reroll
        /// and BaoDian handlers do nothing until it is true.
        /// </summary>
        public static bool isGetRequsetMsg = false;

        /// <summary>
        /// Written from the scene's RegionID in SetUnionTaskPanleInfo and passed to OutDoorMainUI
        /// by OnGoBtnClick; holds -1 until a task has been shown.
        /// </summary>
        public static int mOutDoorRoomGKID = -1;    // 外出征战章节ID
        /// <summary>
        /// Does nothing if already open. The order matters: the two reroll labels are found before
        /// Refresh, which writes them, and the task labels before RegistNonPersistenEvent, since
        /// EN_CHOICE_FIRST_TASK handling writes those. The panel only accepts button input once
        /// EN_UPDATE_UNIONTASK sets isGetRequsetMsg.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();

            // Hides every other UI except this one; Close undoes it with RestoreHideAll.
            UIManager.GetSingleton().HideAll(mUI2DBase);//隐藏其他UI.

            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestUnionTaskList, null);

            // Go and BaoDian go through UIButtonDelayMgr with their delay types, while the reroll
            // and reward buttons below use plain NGUI onClick handlers.
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mGoBtn).gameObject,
                                         UIButtonDelayMgr.ButtonClickDelayType.Click, OnGoBtnClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mBaoDian).gameObject,
                                         UIButtonDelayMgr.ButtonClickDelayType.BaoDian, mBaoDianOnClick);

            UIEventListener.Get(CommonUtils.GetTransform(mUI2DBase.GameObject, mRandomBtn).gameObject).onClick += OnRandomClick;



            UIEventListener.Get(CommonUtils.GetTransform(mUI2DBase.GameObject, mGetRewardBtn).gameObject).onClick += OnGetRewardClick;

            mNonPersistenLogicMember.mTaskItemTable = mUI2DBase.GameObject.transform.FindChild(mTaskTable).GetComponent<UITable>();
            
            mNonPersistenLogicMember.mRandomFreeCountLabel = mUI2DBase.GameObject.transform.FindChild(mRandomFreeCount).GetComponent<UILabel>();
            mNonPersistenLogicMember.mRMBSpendLabel = mUI2DBase.GameObject.transform.FindChild(mRMBSpend).GetComponent<UILabel>();
            // The displayed reroll price is read from UnionTaskRefreshCostCfg once per Open;
            // OnRandomClick compares the player's diamonds against
            // UnionTaskContentCfgMgr.mCurZuanShiSpend.
            mNonPersistenLogicMember.mRMBSpendLabel.text = UnionTaskRefreshCostCfg.GetSingleton().spendCost.ToString();


            Refresh();



            mNonPersistenLogicMember.mTaskCompletionLabel = mUI2DBase.GameObject.transform.FindChild(mTaskCompletion).GetComponent<UILabel>();
            mNonPersistenLogicMember.mTaskTargetTypeLabel = mUI2DBase.GameObject.transform.FindChild(mTaskTargetType).GetComponent<UILabel>();
            mNonPersistenLogicMember.mTaskDescLabel = mUI2DBase.GameObject.transform.FindChild(mTaskDesc).GetComponent<UILabel>();
            // Starts empty until SetUnionTaskPanleInfo writes the chosen task's description.
            mNonPersistenLogicMember.mTaskDescLabel.text = "";


            mState = UIModulesState.open;

            // 右上角显示钱
            TopUI tu = NewUIModulesManager.GetSingleton().GetUIModules<TopUI>();
            // Binds TopUI's back button to CloesOnClick and shows the four listed currencies;
            // Close unregisters it.
            tu.RegisterBackEvent(CloesOnClick, StrTable.getStr(100431u, "Code.txt"),
                new List<PublicEnum.MoneyType>() { PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_UNIONBI, PublicEnum.MoneyType.MT_JinBi });

            RegistNonPersistenEvent();

            OpenPost();
        }

        /// <summary>
        /// Only acts when open, so a second call does nothing. Teardown relies on still-live
        /// objects: events are unregistered before mNonPersistenLogicMember is dropped, and star
        /// particles are returned to the pool before mUI2DBase is destroyed, since DeleteEffect
        /// finds them through mUI2DBase.
        /// </summary>
        public override void Close()
        {

            if (mState == UIModulesState.open)
            {
                // Reset here so the next Open ignores the gated buttons until the task list
                // arrives again.
                isGetRequsetMsg = false;

                UIManager.GetSingleton().RestoreHideAll();

                if (listUnionTaskItem != null)
                {
                    for (int index = 0; index < listUnionTaskItem.Count; index++)
                    {
                        listUnionTaskItem[index].OnDestroyTaskItem();
                    }
                }
                // The static item list in UnionTaskItem is emptied as well; listUnionTaskItem
                // itself keeps its entries until the next AddTaskItem.
                UnionTaskItem.listTaskItem.Clear();

                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                for (int index = 1; index <= MAX_STAR_COUNT; ++index)
                {
                    DeleteEffect(index);                
                }
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                mState = UIModulesState.close;

                ClosePost();

            }
        }
        /// <summary>
        /// Returns false for every event. RANDOM_TIME_UPDATE recomputes the free reroll count;
        /// UNION_TASK_STATE and EN_UPDATE_UNIONTASK rebuild the task list, and only the latter
        /// marks the panel ready; EN_CHOICE_FIRST_TASK, posted by AddTaskItem, shows the task
        /// AddTaskItem stored in mMsgUnionTaskInfo.
        /// </summary>
        private bool OnEvent(Event evt)
        {

            switch (evt.GetName())
            {

                case EEventName.EN_MAINPLAYER_UNIONTASK_RANDOM_TIME_UPDATE:
                    {
                        Refresh();
                        break;
                    }
                case EEventName.UNION_TASK_STATE:
                    { 
                        AddTaskItem();
                        break;
                    }
                case EEventName.EN_CHOICE_FIRST_TASK:
                    {
                        SetUnionTaskPanleInfo(mNonPersistenLogicMember.mMsgUnionTaskInfo.id,
                            mNonPersistenLogicMember.mMsgUnionTaskInfo.roomtype,
                            mNonPersistenLogicMember.mMsgUnionTaskInfo.star,
                            mNonPersistenLogicMember.mMsgUnionTaskInfo.count,
                            mNonPersistenLogicMember.mMsgUnionTaskInfo.getprize);
                        break;
                    }
                case EEventName.EN_UPDATE_UNIONTASK:
                    {
                        AddTaskItem();
                        isGetRequsetMsg = true;
                        break;
                    }
            }
            return false;
        }
        public override void Update(float deltaTime)
        {

        }
        #region 前往响应事件
        /// <summary>
        /// GuideEnd runs before the ready check, so a guide step ends even when the click is
        /// ignored. Close runs first, restoring the hidden UIs, and OutDoorMainUI then opens with
        /// the chapter id SetUnionTaskPanleInfo last stored.
        /// </summary>
        private void OnGoBtnClick(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());

            if (!isGetRequsetMsg)
            {
                return;
            }
            Close();

            NewUIModulesManager.GetSingleton().GetUIModules<OutDoorMainUI>().Open(UnionTaskUI.mOutDoorRoomGKID);
        }
        #endregion
        #region 领取响应事件
        /// <summary>
        /// Sends a prize request for the task on display; nothing on the panel changes here.
        /// </summary>
        private void OnGetRewardClick(GameObject go)
        {
            if (!isGetRequsetMsg)
            {
                return;
            }
            if (iNowTaskID != 0)
            {
                NetProto.CMsgRequesstUnionTaskPrize request = new NetProto.CMsgRequesstUnionTaskPrize();
                request.id = iNowTaskID;
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestUnionTaskPrize, request);
            }

        }
        #endregion
        #region 刷新星级响应事件
        /// <summary>
        /// Builds the reroll request for iNowTaskID, then, when no free reroll remains (remaindTime
        /// 0 or below), picks between a recharge prompt, a confirmation box or a direct send.
        /// </summary>
        private void OnRandomClick(GameObject go)
        {
            if (!isGetRequsetMsg)
            {
                return;
            }
            NetProto.MsgRandomTaskStar RandomOne = new NetProto.MsgRandomTaskStar();
            RandomOne.taskid = iNowTaskID;
            // At six stars a sound and short prompt are shown, but execution continues, so the
            // request below can still be sent.
            if (iStarNum == MAX_STAR_COUNT)
            {
                UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_005");

                Event ev = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                ev.AddParam("MSG", StrTable.getStr(101136u, "Code.txt"));
                EventManager.GetSingleton().PostEvent(ev);
            }
            // A free reroll is used when remaindTime is above zero, so the diamond checks only
            // apply at zero or below. Example: cost 20 with mCurRMB 5 and mCurRealRMB 10 gives a
            // total of 15, which is below 20, so the recharge box opens.
            if (mNonPersistenLogicMember.remaindTime <= 0 && UnionTaskContentCfgMgr.GetSingleton().mCurZuanShiSpend > PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB)
            {
                UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_005");

                // The cancel and close callbacks only hide the box; the middle one sends
                // EN_OPEN_VIP_UI with type PAY and then hides it. No reroll request is sent on
                // this path.
                MsgBox.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026u, "Code.txt"), 
                    string.Format(StrTable.getStr(101137u, "Code.txt"), UnionTaskContentCfgMgr.GetSingleton().mCurZuanShiSpend.ToString()),
                    "", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100099u, "Code.txt"),
                    self =>
                    {
                        MsgBox.GetSingleton().Hide(self);
                    },
                    self =>
                    {
                        Event ev = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                        ev.AddParam("type", VIPUIType.PAY);
                        EventManager.GetSingleton().SendEvent(ev);
                        MsgBox.GetSingleton().Hide(self);
                    },
                    self =>
                    {
                        //hide 
                        MsgBox.GetSingleton().Hide(self);
                    });
                return;
            }
            else if (mNonPersistenLogicMember.remaindTime <= 0 && PlayState.mainPlayer.Attribute.mCurRMB < UnionTaskContentCfgMgr.GetSingleton().mCurZuanShiSpend && PlayState.mainPlayer.Attribute.GetAllRMB() >= UnionTaskContentCfgMgr.GetSingleton().mCurZuanShiSpend
                && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
            {
                // Reached when mCurRMB alone is below the cost but GetAllRMB covers it and
                // CurUsRDTips is on. The box gets the cost and the shortfall, e.g. cost 20 with
                // mCurRMB 12 gives 8; confirming sends the reroll request and the fourth callback
                // flips CurUsRDTips. With the flag off this branch is skipped and the request goes
                // out directly below.
                MsgBox.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026u, "Code.txt"),
                    UnionTaskContentCfgMgr.GetSingleton().mCurZuanShiSpend,
                    UnionTaskContentCfgMgr.GetSingleton().mCurZuanShiSpend - PlayState.mainPlayer.Attribute.mCurRMB,
                    StrTable.getStr(100096u, "Code.txt"),
                    StrTable.getStr(100176u, "Code.txt"),
                    self =>
                    {
                        MsgBox.GetSingleton().Hide(self); 
                    },
                    self =>
                    {
                        //use rmb and rdmb
                        NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestRandomTaskStar, RandomOne);
                        MsgBox.GetSingleton().Hide(self);
                    },
                    self =>
                    {
                        //hide 
                        MsgBox.GetSingleton().Hide(self);
                    },
                    self =>
                    {
                        PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                    },
                    true);
                return;
            }
            // Reached when a free reroll remains, or when with none left the combined diamonds
            // cover the cost and the confirmation branch does not apply, e.g. mCurRMB alone covers
            // it.
            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestRandomTaskStar, RandomOne);
        }
        #endregion
        #region 关闭响应事件
        private void CloesOnClick(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Opens the shared help panel with the GuildTask and PlayingInstrution keys once the task
        /// list has arrived.
        /// </summary>
        private void mBaoDianOnClick(GameObject go)
        {
            if (!isGetRequsetMsg)
            {
                return;
            }
            NewUIModulesManager.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("GuildTask", "PlayingInstrution");
        }
        #endregion
        #region 设置任务Item并选择第一个任务
        /// <summary>
        /// An empty task list returns at once, leaving the previous items and node visibility as
        /// they were. Otherwise every old item is destroyed and one is built for each task whose
        /// prize is untaken; e.g. tasks A (taken), B and C give items B and C, B is stored in
        /// mMsgUnionTaskInfo and EN_CHOICE_FIRST_TASK makes OnEvent show B. With every prize taken
        /// the HasTask node is hidden and YiWanCheng shown.
        /// </summary>
        public void AddTaskItem()
        {
            if (PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist.Count == 0)
            {
                return;
            }
            for (int index = 0; index < listUnionTaskItem.Count; index++)
            {
                listUnionTaskItem[index].OnDestroyTaskItem();
            }
            listUnionTaskItem.Clear();
            for (int index = 0; index < PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist.Count; index++)
            {
                if (!PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist[index].getprize)
                {
                    listUnionTaskItem.Add(new UnionTaskItem(mNonPersistenLogicMember.mTaskItemTable, PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist[index]));
                }
            }
            if (listUnionTaskItem.Count == 0)
            {
                CommonUtils.GetTransform(mUI2DBase.GameObject, mNoTaskNode).gameObject.SetActive(false);
                CommonUtils.GetTransform(mUI2DBase.GameObject, mYiWanCheng).gameObject.SetActive(true);
            }
            else
            {
                CommonUtils.GetTransform(mUI2DBase.GameObject, mNoTaskNode).gameObject.SetActive(true);
                CommonUtils.GetTransform(mUI2DBase.GameObject, mYiWanCheng).gameObject.SetActive(false);

                UnionTaskItem.FirstOpenTaskUI();
                if (PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist.Count != 0)
                {
                    foreach (NetProto.CMsgUoionTask OneDate in PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist)
                    {
                        if (OneDate.getprize == false)
                        {
                            mNonPersistenLogicMember.mMsgUnionTaskInfo = OneDate;
                            break;
                        }
                    }
                }
                // OnEvent reads mMsgUnionTaskInfo when this event is handled, so the field is set
                // before posting.
                EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_CHOICE_FIRST_TASK));
            }
        }
        #endregion
        #region 随机星级
        /// <summary>
        /// Handles a reroll result: the star count is written into the cached task with msg.taskid,
        /// so later rebuilds show it, then the matching visible item, the six star slots and the
        /// rewards are redrawn. Nothing is redrawn when no item has that id. Config lookups use the
        /// key taskid * 10 + roomtype, e.g. task 3 in room type 2 gives 32, and mUnionTaskStarDict
        /// must contain msg.star.
        /// </summary>
        public void RandomOneUnionTask(NetProto.CMsgUnionTaskRandomStar msg)
        {
            GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase.GameObject, mRandomBtn).GetInstanceID());

            foreach (NetProto.CMsgUoionTask OneUnionTask in PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist)
            {
                if (OneUnionTask.id == msg.taskid)
                {
                    OneUnionTask.star = msg.star;
                }
            }
            
            for (int index = 0; index < listUnionTaskItem.Count; index++)
            {
                if (listUnionTaskItem[index].mID == msg.taskid)
                {
                    iStarNum = msg.star;
                    listUnionTaskItem[index].SetStarLevel(msg.star);
                    // All six slots are reset to Dark with their particle returned before the
                    // first msg.star are lit, so a lower star count after a reroll leaves no Light
                    // sprite or particle behind.
                    for (int StarIndex = 1; StarIndex <= MAX_STAR_COUNT; StarIndex++)
                    {
                        DeleteEffect(StarIndex);
                        mUI2DBase.GameObject.transform.FindChild(mStarLevel + "/" + StarIndex.ToString() +"/Dark").gameObject.SetActive(true);
                        mUI2DBase.GameObject.transform.FindChild(mStarLevel + "/" + StarIndex.ToString() + "/Light").gameObject.SetActive(false);
                    }
                    for (int StarIndex = 1; StarIndex <= msg.star; StarIndex++)
                    {
                        // A full six stars selects PlayEffectRepeat for every lit slot; any lower
                        // count uses PlayEffectOnce.
                        if (msg.star == 6)
                        {
                            PlayEffectRepeat(StarIndex);
                        }
                        else
                        {
                            PlayEffectOnce(StarIndex);
                        }
                        mUI2DBase.GameObject.transform.FindChild(mStarLevel + "/" + StarIndex.ToString() + "/Light").gameObject.SetActive(true);
                        mUI2DBase.GameObject.transform.FindChild(mStarLevel + "/" + StarIndex.ToString() + "/Dark").gameObject.SetActive(false);
                    }

                    // Base rewards are scaled by the star's mRadio; the extra rewards are appended
                    // after them, all flagged mMaxStar and tagged with the UnionTaskExt effect
                    // only at six stars.
                    List<AnyItemInfo> RewardInfo = RewardLibrary.GetSingleton().GetRewardGoodsInfoWithRadio(UnionTaskContentCfgMgr.GetSingleton().mUnionTaskContentCfgMgr[msg.taskid * 10 + msg.roomtype].mBaseRewardID, UnionTaskStarRadioCfgMgr.GetSingleton().mUnionTaskStarDict[msg.star].mRadio);
                    List<AnyItemInfo> RewardExtInfo = RewardLibrary.GetSingleton().GetRewardGoodsInfo(UnionTaskContentCfgMgr.GetSingleton().mUnionTaskContentCfgMgr[msg.taskid * 10 + msg.roomtype].mExtraRewardID);

                    foreach (AnyItemInfo AnyInfo in RewardExtInfo)
                    {
                        if (msg.star == 6)
                        {
                            AnyInfo.mIsEffect = RewardLibrary.AnyItemEffect.UnionTaskExt;
                        }
                        AnyInfo.mMaxStar = true;
                        RewardInfo.Add(AnyInfo);
                    }

                    FillData(RewardInfo);

                }
            }
        }
        #endregion

        #region 静态函数
        /// <summary>
        /// Builds a label from a prefix chosen by ID pairs (1-2, 3-4, 5-6; any other ID gives an
        /// empty prefix) followed by the target's colored name: a monster name when sourceId is
        /// exactly "0", otherwise a goods or equipment name. E.g. ID 4 with sourceId "0" gives
        /// string 101139 followed by MonsterColorText(targetId).
        /// </summary>
        public static string AccrodingIDReturnName(int ID, string sourceId, string targetId)
        {
            string strText = "";

            if (ID == 1 || ID == 2)
            {
                strText = StrTable.getStr(101138u, "Code.txt");
            }
            else if (ID == 3 || ID == 4)
            {
                strText = StrTable.getStr(101139u, "Code.txt");
            }
            else if (ID == 5 || ID == 6)
            {
                strText = StrTable.getStr(101140u, "Code.txt");
            }

            if (sourceId == "0")
            {
                strText += CommonUtils.MonsterColorText(targetId);
            }
            else
            {
                strText += CommonUtils.GoodsOrEquipColorText(targetId);
            }
            return strText;
        }

        /// <summary>
        /// 设置公会任务信息区
        /// </summary>
        public void SetUnionTaskPanleInfo(int id, int type, int star, int count, bool getprize)
        {
            // Shows one task: stores id and star in the statics, picks the scene by type and reads
            // the task config under id * 10 + type, e.g. id 5 with type 1 uses key 51. Both
            // dictionaries must hold these keys or the indexers throw.
            string strText = "";
            string strTextB = "";
            string strTextT = "";
            string strTextC = "";
            iNowTaskID = id;
            iStarNum = star;

            Dictionary<int, YWChangJing> tempYWChangJingDic = YWChangJingMgr.GetSingleton().YWChangJingDic;
            Dictionary<int, UnionTaskContentCfg> mTaskContent = UnionTaskContentCfgMgr.GetSingleton().mUnionTaskContentCfgMgr;
            strTextB = tempYWChangJingDic[type].name;
            // RegionID goes through Convert.ToInt32, so it must hold an integer; OnGoBtnClick
            // passes this value to OutDoorMainUI.
            UnionTaskUI.mOutDoorRoomGKID = System.Convert.ToInt32(tempYWChangJingDic[type].RegionID);
            // Only an exact match counts as done: count 5 of 5 gives the [00FF00] color tag and
            // shows the reward button, count 4 of 5 gives [FF0000] and shows Go.
            strTextC = (count == mTaskContent[id * 10 + type].mNecessaryCount) ? "[00FF00]" : "[FF0000]";

            if (count == mTaskContent[id * 10 + type].mNecessaryCount)
            {
                mUI2DBase.GameObject.transform.FindChild(mGoBtn).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mGetRewardBtn).gameObject.SetActive(true);
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mGoBtn).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mGetRewardBtn).gameObject.SetActive(false);
            }


            // Ids 1-2 describe a goods target and 3-4 a monster target; 5-6 put the goods name in
            // the progress line and the monster text from mTargetDesc in the target line. Any
            // other id leaves strText empty and keeps the previous progress text.
            if (id == 1 || id == 2)
            {
                strText = StrTable.getStr(101141u, "Code.txt");
                strTextT = CommonUtils.GoodsOrEquipColorText(mTaskContent[id * 10 + type].mTargetID);
                mNonPersistenLogicMember.mTaskCompletionLabel.text = string.Format(StrTable.getStr(101142u, "Code.txt"),
                    new object[] { strTextT, strTextC, count.ToString(), mTaskContent[id * 10 + type].mNecessaryCount });
            }
            else if (id == 3 || id == 4)
            {
                strText = StrTable.getStr(101143u, "Code.txt");
                strTextT = CommonUtils.MonsterColorText(mTaskContent[id * 10 + type].mTargetID);
                mNonPersistenLogicMember.mTaskCompletionLabel.text = string.Format(StrTable.getStr(101144u, "Code.txt"),
                    new object[] { strTextT, strTextC, count.ToString(), mTaskContent[id * 10 + type].mNecessaryCount });
            }
            else if (id == 5 || id == 6)
            {
                string strItemText = "";
                strText = StrTable.getStr(101143u, "Code.txt");
                strItemText = CommonUtils.GoodsOrEquipColorText(mTaskContent[id * 10 + type].mTargetID);
                mNonPersistenLogicMember.mTaskCompletionLabel.text = string.Format(StrTable.getStr(101145u, "Code.txt"),
                    new object[] { strItemText, strTextC, count.ToString(), mTaskContent[id * 10 + type].mNecessaryCount });
                strTextT = CommonUtils.MonsterColorText(mTaskContent[id * 10 + type].mTargetDesc);
            }

            // strText is a format string from StrTable filled with the scene name and target text;
            // it stays empty for ids outside 1 to 6.
            mNonPersistenLogicMember.mTaskTargetTypeLabel.text = string.Format(strText, strTextB, strTextT);


            // Same reset-then-light pass as in RandomOneUnionTask, driven by the star argument.
            for (int StarIndex = 1; StarIndex <= MAX_STAR_COUNT; StarIndex++)
            {
                DeleteEffect(StarIndex);
                mUI2DBase.GameObject.transform.FindChild(mStarLevel + "/" + StarIndex.ToString() + "/Dark").gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mStarLevel + "/" + StarIndex.ToString() + "/Light").gameObject.SetActive(false);
            }
            for (int StarIndex = 1; StarIndex <= star; StarIndex++)
            {
                if (star == MAX_STAR_COUNT)
                {
                    PlayEffectRepeat(StarIndex);
                }
                else
                { 
                    PlayEffectOnce(StarIndex);
                }
                mUI2DBase.GameObject.transform.FindChild(mStarLevel + "/" + StarIndex.ToString() + "/Light").gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mStarLevel + "/" + StarIndex.ToString() + "/Dark").gameObject.SetActive(false);
            }
            mNonPersistenLogicMember.mTaskDescLabel.text = mTaskContent[id * 10 + type].mTaskDesc;

            // Built the same way as in RandomOneUnionTask, so a reroll shows the same rewards a
            // fresh display of that task would.
            List<AnyItemInfo> RewardInfo = RewardLibrary.GetSingleton().GetRewardGoodsInfoWithRadio(mTaskContent[id * 10 + type].mBaseRewardID, UnionTaskStarRadioCfgMgr.GetSingleton().mUnionTaskStarDict[star].mRadio);
            List<AnyItemInfo> RewardExtInfo = RewardLibrary.GetSingleton().GetRewardGoodsInfo(mTaskContent[id * 10 + type].mExtraRewardID);

            foreach (AnyItemInfo AnyInfo in RewardExtInfo)
            {
                if (star == MAX_STAR_COUNT)
                {
                    AnyInfo.mIsEffect = RewardLibrary.AnyItemEffect.UnionTaskExt;
                }
                AnyInfo.mMaxStar = true;
                RewardInfo.Add(AnyInfo);
            }

            FillData(RewardInfo); 
        }
        /// <summary>
        /// 奖励信息
        /// </summary>
        public void FillData(List<AnyItemInfo> mDropItemInfo)
        {
            // Replaces the previous reward views, then fills reward slots 0 to 5 under mJiangPing
            // in list order. Slots past the list are hidden and entries past six are not shown;
            // e.g. 4 rewards fill slots 0-3 and hide 4 and 5, while 8 rewards show only the first
            // six.
            int iDropItemNumber = mDropItemInfo.Count;
            if (mNonPersistenLogicMember.mDropItemUI.Count != 0)
            {
                for (int DropIndex = 0; DropIndex < mNonPersistenLogicMember.mDropItemUI.Count; DropIndex++)
                {
                    mNonPersistenLogicMember.mDropItemUI[DropIndex].Destory();
                }
                mNonPersistenLogicMember.mDropItemUI.Clear();
            }
            for (int DropIndex = 0; DropIndex < MAX_STAR_COUNT; DropIndex++)
            {
                if (DropIndex < iDropItemNumber)
                {
                    mNonPersistenLogicMember.mDropItemUI.Add(new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(DropIndex)).gameObject, mDropItemInfo[DropIndex]));

                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(DropIndex)).gameObject.SetActive(true);
                }
                else
                {
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJiangPing + "/" + Convert.ToString(DropIndex)).gameObject.SetActive(false);
                }
            }
            // repositionNow makes the NGUI table lay out its children again after slots were shown
            // or hidden.
            mUI2DBase.GameObject.transform.FindChild(mJiangPing).GetComponent<UITable>().repositionNow = true;
        }
        #endregion
        #region 星级刷新处理
        public void Refresh()
        {
            // Finds the task building in UnionChangJingUI's building list (the last match wins)
            // and reads its config at level 30 plus the building level, e.g. level 2 reads level
            // 32. A task building must be listed, or targetCfg is still null when mParm is read.
            GongHuiBuildCfg targetCfg = null;

            for (int index = 0; index < NewUIModulesManager.GetSingleton().GetUIModules<UnionChangJingUI>().mPersistenLogicMember.mBuildList.building_list.Count; index++)
            {
                if (NewUIModulesManager.GetSingleton().GetUIModules<UnionChangJingUI>().mPersistenLogicMember.mBuildList.building_list[index].type == NetProto.EUnionBuildingType.E_UBT_TASK)
                {
                    targetCfg = GongHuiBuildCfgMgr.GetSingleton().GetCfgByLevel(30 + NewUIModulesManager.GetSingleton().GetUIModules<UnionChangJingUI>().mPersistenLogicMember.mBuildList.building_list[index].level);
                }
            }
            // Free rerolls left are mParm minus rerolls used: mParm 3 with 1 used gives 2, showing
            // the free count and hiding the diamond price; with 4 used it gives -1, the price
            // shows and the label reads 0.
            mNonPersistenLogicMember.remaindTime = targetCfg.mParm - PlayState.mainPlayer.Attribute.mUnionTaskFreeRandomTime;


            if (mNonPersistenLogicMember.remaindTime > 0)
            {
                mUI2DBase.GameObject.transform.FindChild(mRMBSpend).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mRandomFreeCount).gameObject.SetActive(true);
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mRMBSpend).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mRandomFreeCount).gameObject.SetActive(false);
            }
            mNonPersistenLogicMember.mRandomFreeCountLabel.text = ((mNonPersistenLogicMember.remaindTime > 0) ? mNonPersistenLogicMember.remaindTime : 0).ToString();
        }
        #endregion
        #region 设置粒子效果
        /// <summary>
        /// The particle sits on the node mStarLevel/index/effect. Any instance already bound there
        /// is returned to the pool and unbound before a new pooled instance is bound, so repeated
        /// calls do not stack particles. Differs from PlayEffectRepeat only in the particle model
        /// requested.
        /// </summary>
        public void PlayEffectOnce(int index)
        {

            if (CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform,
                string.Format("{0}/{1}/{2}", mStarLevel, index, mParticleMain)).mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform,
                    string.Format("{0}/{1}/{2}", mStarLevel, index, mParticleMain)).mInstance);
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform,
                    string.Format("{0}/{1}/{2}", mStarLevel, index, mParticleMain)).UnHandleMatche();
            }
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform,
                string.Format("{0}/{1}/{2}", mStarLevel, index, mParticleMain)).HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_gonghuirenwu_shuaxin").ParticleGO);
        }
        /// <summary>
        /// Same steps as PlayEffectOnce with a different particle model; it is used for every lit
        /// slot when a task has six stars.
        /// </summary>
        public void PlayEffectRepeat(int index)
        {
            if (CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform,
                string.Format("{0}/{1}/{2}", mStarLevel, index, mParticleMain)).mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform,
                    string.Format("{0}/{1}/{2}", mStarLevel, index, mParticleMain)).mInstance);
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform,
                    string.Format("{0}/{1}/{2}", mStarLevel, index, mParticleMain)).UnHandleMatche();
            }
            CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform,
                string.Format("{0}/{1}/{2}", mStarLevel, index, mParticleMain)).HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_gonghuirenwu_manxingji").ParticleGO);
        }
        /// <summary>
        /// Only returns and unbinds the slot's current instance; a slot with none is left alone, so
        /// it can be called on every slot even when nothing plays.
        /// </summary>
        public void DeleteEffect(int index)
        {

            if (CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform,
                string.Format("{0}/{1}/{2}", mStarLevel, index, mParticleMain)).mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform,
                    string.Format("{0}/{1}/{2}", mStarLevel, index, mParticleMain)).mInstance);
                CommonUtils.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform,
                    string.Format("{0}/{1}/{2}", mStarLevel, index, mParticleMain)).UnHandleMatche();
            }
        }
        #endregion
        #region == 静态函数 ===
        /// <summary>
        /// Static, usable while the panel is closed. False until opening condition 23 is reached;
        /// then true as soon as one cached task has its prize untaken. A null task list gives
        /// false.
        /// </summary>
        public static bool IsUnionTaskRedPoint()
        {
            bool bOpenTaskRedPoint = false;
            OpeningCondition tempOpeningCondition = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(23);
            if (!CommonUtils.ReachCondition(tempOpeningCondition.gKCondition, tempOpeningCondition.levelCondition, tempOpeningCondition.arenaStage, tempOpeningCondition.victoryCount))
            {
                bOpenTaskRedPoint = false;
            }
            else
            {
                if (PlayState.mainPlayer.Attribute.mUnionTaskList != null)
                {
                    for (int index = 0; index < PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist.Count; index++)
                    {
                        if (PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist[index].getprize == false)      // 有未完成的任务
                        {
                            bOpenTaskRedPoint = true;
                            break;
                        }
                    }
                }
            }
            return bOpenTaskRedPoint;
        }
        /// <summary>
        /// Same gate as IsUnionTaskRedPoint, but true only when some untaken task's count exactly
        /// equals its config's mNecessaryCount, looked up under id * 10 + roomtype. The loop scans
        /// every task without stopping early.
        /// </summary>
        public static bool IsUnionTaskCanGet()
        {
            bool bOpenIsUnionTaskCanGet = false;
            OpeningCondition tempOpeningCondition = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(23);
            if (!CommonUtils.ReachCondition(tempOpeningCondition.gKCondition, tempOpeningCondition.levelCondition, tempOpeningCondition.arenaStage, tempOpeningCondition.victoryCount))
            {
                bOpenIsUnionTaskCanGet = false;
            }
            else
            {
                if (PlayState.mainPlayer.Attribute.mUnionTaskList != null)
                {
                    for (int index = 0; index < PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist.Count; index++)
                    {
                        Dictionary<int, UnionTaskContentCfg> mTaskContent = UnionTaskContentCfgMgr.GetSingleton().mUnionTaskContentCfgMgr;
                        if (PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist[index].count == mTaskContent[PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist[index].id * 10 + PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist[index].roomtype].mNecessaryCount &&
                            PlayState.mainPlayer.Attribute.mUnionTaskList.tasklist[index].getprize == false)
                        {
                            bOpenIsUnionTaskCanGet = true;
                        }
                    }
                }
            }
            return bOpenIsUnionTaskCanGet;
        }
        #endregion
    }
}
