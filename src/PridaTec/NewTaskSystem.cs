/*
 * Drives the task panel. It builds a daily-task list and a one-time-task list from the main
 * player's task dictionaries and the task config managers, shows four activity-chest buttons, and
 * turns clicks into network claim requests or into opening other panels. Open creates the 2D UI
 * and a fresh NonPersistenLogicMember whose object-to-id maps every refresh and click handler
 * reads; Close releases them and sets the member to null, so OnEvent and UpdateOnceTask check for
 * the open state before touching it. Server results come back through OnEvent, which rebuilds the
 * lists, and through the public UpdateOnceTask and GreyHuoYueBaoXiang, which update the player's
 * task and chest records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;
using ProtoBuf;

namespace PridaTec
{
    /// <summary>
    /// UI module built on BaseUI, whose mState, mUI2DBase, OpenPost and ClosePost it drives. Init
    /// registers the events that OnEvent handles and UnInit removes them. Open and Close move
    /// mState between init, open and close, and most handlers depend on that state.
    /// </summary>
    public class NewTaskSystem : BaseUI
    {
        /// <summary>
        /// Name passed to Create2DUI when Open builds the panel.
        /// </summary>
        private string mUIName = "RenWu";
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Set true only by the one-time branch of the one-key claim and false by a single daily
        /// claim; EN_DALIYTASK_GUIDE reads it to decide which button ends the guide.
        /// </summary>
        private bool isAllGet;
        /// <summary>
        /// Id of the daily task whose claim was last sent on its own; 0 after a one-time one-key
        /// claim. The guide event uses it to find the matching claim button.
        /// </summary>
        private int nowGetTaskID;

        /// <summary>
        /// Root and background node names handed to the fade-in animation in Open.
        /// </summary>
        private string mRootName = "XianShi_5_20";
        private string mBeiJing = "BeiJing";

        #region 每日任务
        /// <summary>
        /// Paths starting with the root name are resolved from the panel root; short names such as
        /// mTaskIcon or mProgress are resolved inside one task row.
        /// </summary>
        private string mDailyActivityTable = "XianShi_5_20/RenWuRongQi/MeiRiHuoDong"; //存放任务的节点
        private string mDaliyTaskSV = "XianShi_5_20/RenWuRongQi"; //每日任务的ScrollView
        /// <summary>
        /// Hint shown by DailyActivityRefresh when no daily row was built; the one-time tab and the
        /// one-time refresh event hide it.
        /// </summary>
        private string mDailyActivityEmpty = "MeiYouRenWu"; //当前没有每日任务
        private string mTeQuanFuLiTable = "XianShi_5_20/RenWuRongQi/TeQuanFuLi"; //特权福利
        /// <summary>
        /// Toggle for the daily tab; its parent node name MeiRiHuoDong is what YeQianOnClick tests
        /// to pick the daily branch.
        /// </summary>
        private string mDailyActivityTableButton = 
            "XianShi_5_20/LeiXingBiaoQian/MeiRiHuoDong/WeiXuanZhong"; //每日任务的页签
        /// <summary>
        /// Row prefab name, requested from the UI pool for daily rows and loaded and instantiated
        /// directly for one-time rows.
        /// </summary>
        private string mTaskItem = "RenWu_Item";
        private string mTaskIcon = "RenWuTuBiao";
        private string mTaskName = "RenWuMingCheng";
        private string mTaskDescribe = "RenWuMiaoShu";

        private string mPriceTable = "RewardTable"; //奖励对象的父节点

        /// <summary>
        /// Reward slot nodes are named by appending a number from 1 to 4 to this path, for example
        /// RewardTable/JiangLi2. Daily rows reserve slot 4 for the activity value, so experience
        /// and goods use slots 1 to 3.
        /// </summary>
        private string mPrice = "RewardTable/JiangLi"; //奖励道具基础节点

        /// <summary>
        /// Currency icons living under one reward slot; the refresh code turns on the one whose
        /// currency code matches the configured reward.
        /// </summary>
        private string mPriceRMBIcon = "RMB"; //代币
        private string mPriceJinBiIcon = "JinBi";
        private string mPriceExpIcon = "JinYan";
        private string mPriceTiLiIcon = "TiLi";
        private string mPriceTianFuIcon = "TianFu";
        private string mPriceFuWenIcon = "FuWen";
        private string mPriceMoYin = "MoYin";

        /// <summary>
        /// Goods reward parts under a slot: the icon sprite, the fragment marker updated through
        /// UpdateSuiPianIcon, and the background node that is switched on.
        /// </summary>
        private string mPriceNormalIcon = "WuPing/TuBiao"; //物品
        private string mPriceNormalSuiPianMark = "WuPing/SuiPian";
        private string mPriceNormalIconBack = "WuPing";
        private string mPriceCount = "ShuLiang"; //物品数量
        /// <summary>
        /// Claim marker; when a task is claimable it is shown and bound to the claim handler, so
        /// the clicked object is this node and its parent is the row root.
        /// </summary>
        private string mCanGetPricePrompt = "LingQuBiaoZhi"; //可领取提示
        private string mCanGetMark = "DiBan1/DiBanXuanZhong"; //领取黄色选中框
        private string mProgress = "WanChengBiLi"; //任务完成度提示
        private string mGoToButton = "QianWang";
        /// <summary>
        /// Shown on one-time rows whose task is in state 3.
        /// </summary>
        private string mFinished = "YiWanCheng"; //一次性任务完成，隐藏了
        /// <summary>
        /// One-key claim button, bound through UIButtonDelayMgr in Open.
        /// </summary>
        private string mYiJianLingQu = "XianShi_5_20/YiJianLinQu"; //一键领取按钮
        #endregion

        #region 活跃宝箱
        /// <summary>
        /// Chest bar and value bar; both are hidden while the one-time tab is shown and shown again
        /// on the daily tab.
        /// </summary>
        private string HuoYueJinDuRoot = "XianShi_5_20/HuoYueBaoXiang";
        private string HuoYueValueRoot = "XianShi_5_20/DiBiao";
        private string HuoYueValue = "XianShi_5_20/DiBiao/HuoYueValue";
        /// <summary>
        /// {0} is filled with 1 to 4, so chest index i from listHuoYueProperty maps to node
        /// HuoYueBaoXiang{i+1}.
        /// </summary>
        private string HuoYueBaoXiang = "XianShi_5_20/HuoYueBaoXiang/HuoYueBaoXiang{0}";
        /// <summary>
        /// Particle node under each chest, created or deleted by RefreshHuoYueEffect according to
        /// that chest's claim state.
        /// </summary>
        private string HuoYueBaoXiangEffect = "XianShi_5_20/HuoYueBaoXiang/HuoYueBaoXiang{0}/Particle";
        /// <summary>
        /// Static fields, shared by all instances and rewritten on each Open from the last and
        /// first entries of listHuoYueProperty.
        /// </summary>
        private static int mMaxHuoYueValue = 0;
        private static int mMinHuoYueValue = 0;
        #endregion

        #region 一次性任务
        /// <summary>
        /// Parent table for one-time rows; its active state is not what OnYiJianLingQu checks, that
        /// method tests the OnceRenWuRongQi container instead.
        /// </summary>
        private string mOnceTaskTable = "XianShi_5_20/OnceRenWuRongQi/Table"; //一次性任务格子的父对象
        private string mOnceTaskTableButton = "XianShi_5_20/LeiXingBiaoQian/OnceRenWu/WeiXuanZhong"; //一次性任务标签按钮
        private string mOnceTaskTiShi = "XianShi_5_20/LeiXingBiaoQian/OnceRenWu/TiShi"; //领取提示
        #endregion

        /// <summary>
        /// State that lives for one opening only: Open creates a new instance and Close calls
        /// Destory and drops it. The object-keyed maps let click handlers turn the clicked
        /// GameObject back into a task id or task info.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public bool mAllDailyActivityCurTimeFirstUpdate = false; 
            public bool mHasShowed = false; 

            public Dictionary<UnityEngine.GameObject, int> mAllTaskItem = new Dictionary<UnityEngine.GameObject, int>();
            /// <summary>
            /// Daily row root to task id. YeQianOnClick treats an empty map as a sign that the
            /// daily list still needs building.
            /// </summary>
            public Dictionary<UnityEngine.GameObject, int> mAllDailyActivityItem = new Dictionary<UnityEngine.GameObject, int>();
            /// <summary>
            /// Claim marker of each built daily row to its task id, filled for every built row even
            /// when the task is not yet finished. GetDailyActivityReward and the guide event look
            /// ids up here.
            /// </summary>
            public Dictionary<UnityEngine.GameObject, int> mAllDailyActivityGetButton = new Dictionary<UnityEngine.GameObject, int>();
            /// <summary>
            /// Go-to button of each unfinished daily row to its task id, used by
            /// DailyActivityGoToOnClick.
            /// </summary>
            public Dictionary<UnityEngine.GameObject, int> mAllDailyActivityGoButton = new Dictionary<UnityEngine.GameObject, int>();
            public Dictionary<uint, List<GetTaskRewardSystemInfo.PriceItem>> mAllTaskCanGetReward = new Dictionary<uint, List<GetTaskRewardSystemInfo.PriceItem>>();
            /// <summary>
            /// Daily task id to the prizes that can be claimed now. Rows that are locked or
            /// unfinished map to an empty list, so OnYiJianLingQu can sum the lists to see whether
            /// anything is claimable.
            /// </summary>
            public Dictionary<uint, List<PrizeDialog.PrizeItemInfo>> mAllDailyActivityCanGetReward = new Dictionary<uint, List<PrizeDialog.PrizeItemInfo>>();
            /// <summary>
            /// One-time row to the task info it shows; OnceRenWuGet finds the task from the row
            /// root through this map.
            /// </summary>
            public Dictionary<UnityEngine.GameObject, OnceTaskInfo> mTaskObj = new Dictionary<UnityEngine.GameObject, OnceTaskInfo>();
            /// <summary>
            /// One-time task type to the prizes claimable now, empty unless the task is in state 2.
            /// UpdateOnceTask reads it to build the prize dialog when a claimed task is removed.
            /// </summary>
            public Dictionary<uint, List<PrizeDialog.PrizeItemInfo>> mOnceTaskCanGetReward = new Dictionary<uint, List<PrizeDialog.PrizeItemInfo>>();
            public UILabel mHuoYueValue = null;

            /// <summary>
            /// Returns the daily row objects and the objects in mAllTaskItem to the UI pool and
            /// clears those maps. The one-time rows in mTaskObj are not pooled here.
            /// </summary>
            public void Destory()
            {
                foreach (var item in mAllTaskItem)
                {
                    Singleton<UIPoolManager>.GetSingleton().RetrieveOneItem(item.Key);
                }
                mAllTaskItem.Clear();

                foreach (var item in mAllDailyActivityItem)
                {
                    Singleton<UIPoolManager>.GetSingleton().RetrieveOneItem(item.Key);
                }
                mAllDailyActivityItem.Clear();

                // The go-button and reward maps are not cleared here; they are dropped together
                // with this instance when Close sets the member to null.
                mAllDailyActivityGetButton.Clear();
            }
        }

        /// <summary>
        /// State that survives Close, because the field is created once with the instance rather
        /// than in Open.
        /// </summary>
        public class PersistenLogicMember
        {
            /// <summary>
            /// Queues of task ids to move to the top of a list; DailyActivityRefresh dequeues at
            /// most one daily id per call, and Close clears both queues.
            /// </summary>
            public Queue<int> mAllNeedSetTopOnceTaskID = new Queue<int>();
            public Queue<int> mAllNeedSetTopDailyTaskID = new Queue<int>();
            /// <summary>
            /// Activity thresholds of chests already claimed, merged from the player's
            /// GetHuoYuePrize list; UpdateHuoYueBaoXiangGot disables each chest whose threshold
            /// appears here.
            /// </summary>
            public List<int> arrayGotBaoXiang = new List<int>();
            public int mRegisterOperAfterBackDaTing = -1;
            /// <summary>
            /// Ids of daily tasks whose claim marker was wired in the last DailyActivityRefresh;
            /// cleared at the start of each refresh.
            /// </summary>
            public List<uint> listPriedTaskID = new List<uint>();
        }

        public NonPersistenLogicMember mNonPersistenLogicMember;
        public PersistenLogicMember mPersistenLogicMember = new PersistenLogicMember();

        public static TaskSystemInfo CurrentInfo = new TaskSystemInfo();

        public NewTaskSystem()
        {
        }

        /// <summary>
        /// Creates the event receiver with OnEvent as its callback and registers the seven events
        /// it handles. The receiver must exist before UnInit runs, which nulls it.
        /// </summary>
        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            // 每日任务
            mEventReceiver.RegisterEvent(EEventName.EN_FIRSTUPDATE_DAILYTESK);
            mEventReceiver.RegisterEvent(EEventName.EN_REFRESH_DAILYTASK);
            mEventReceiver.RegisterEvent(EEventName.EN_FIRSTUPDATE_ONCETASK);
            mEventReceiver.RegisterEvent(EEventName.EN_REFRESH_ONCETASK);
            mEventReceiver.RegisterEvent(EEventName.EN_REFRESH_TEQUANFULI);

            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_HUOYUE_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.EN_DALIYTASK_GUIDE);

            // Marks the module initialised; Open returns early only for the open state, so it can
            // also run from init or close.
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Unregisters the same seven events Init registered and releases the receiver.
        /// </summary>
        public override void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_REFRESH_DAILYTASK);
            mEventReceiver.UnregisterEvent(EEventName.EN_FIRSTUPDATE_DAILYTESK);
            mEventReceiver.UnregisterEvent(EEventName.EN_REFRESH_ONCETASK);
            mEventReceiver.UnregisterEvent(EEventName.EN_FIRSTUPDATE_ONCETASK);
            mEventReceiver.UnregisterEvent(EEventName.EN_REFRESH_TEQUANFULI);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_HUOYUE_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.EN_DALIYTASK_GUIDE);
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Builds and shows the panel. With isChengjiu false it opens on the daily tab, refreshing
        /// chest state and the daily list; with true it opens on the one-time tab and hides the
        /// daily-only widgets. The panel is registered with the top bar so its back button closes
        /// it.
        /// </summary>
        public void Open(bool isChengjiu = false)
        {
            // Calling Open while already open does nothing, so the UI is never built twice and the
            // per-opening maps are not replaced under live rows.
            if (UIModulesState.open == mState)
            {
                return;
            }

            // Fresh per-opening state; every handler below reads these maps, so it must exist
            // before any refresh runs.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            var UIManager = Singleton<UIManager>.GetSingleton();

            mUI2DBase = UIManager.Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show("");
            // Hides every other UI except this one; Close undoes it with RestoreHideAll.
            UIManager.HideAll(mUI2DBase);

            // 按钮的事件
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mDailyActivityTableButton).gameObject).onClick += YeQianOnClick;
            // Both tab toggles share one handler, which tells them apart by the name of the
            // clicked object's parent.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mOnceTaskTableButton).gameObject).onClick += YeQianOnClick;
            
            // Four chest buttons named HuoYueBaoXiang1 to HuoYueBaoXiang4; LingQuHuoYueBaoXiang
            // picks the chest from the digit in the clicked name.
            for (int k = 0; k < 4; ++k)
            {
                UIEventListener.Get(CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(HuoYueBaoXiang, k + 1)).gameObject).onClick += LingQuHuoYueBaoXiang;
            }

            // One-key claim goes through the button delay manager instead of a plain listener.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mYiJianLingQu).gameObject, 1, new UIEventListener.VoidDelegate[] { OnYiJianLingQu });

            // Cached label for the current activity value, rewritten by UpdateHuoYue when the
            // player's value changes.
            mNonPersistenLogicMember.mHuoYueValue = mUI2DBase.GameObject.transform.FindChild(HuoYueValue).GetComponent<UILabel>();
            //活跃最大值
            NewTaskSystem.mMaxHuoYueValue = Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty[Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty.Count - 1].iHuoyue;
            //活跃最小值
            NewTaskSystem.mMinHuoYueValue = Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty[0].iHuoyue;
            // Shows the player's current activity value as plain text.
            mNonPersistenLogicMember.mHuoYueValue.text = PlayState.mainPlayer.Attribute.HuoYueValue.ToString();
            // Chest threshold labels are filled only when the config lists exactly four entries,
            // matching the four chest nodes; other counts leave them untouched.
            if( Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty.Count == 4 )
            {
                for (int i = 0; i < Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty.Count; ++i )
                {
                    /*
                     * 初识化宝箱开启的活跃度条件
                     */
                    mUI2DBase.GameObject.transform.FindChild(string.Format(HuoYueBaoXiang, i + 1) + "/Value").GetComponent<UILabel>().text = string.Format(StrTable.getStr(100834), Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty[i].iHuoyue);
                }
            }

            // Attaches the one-time tab hint to the one-time red point; Close unregisters it.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<OnceTaskRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mOnceTaskTiShi));
            // Default path: select the daily tab, grey out claimed chests, then build the daily
            // list.
            if (!isChengjiu)
            {
                mUI2DBase.GameObject.transform.FindChild(mDailyActivityTableButton).gameObject.GetComponent<UIToggle>().value = true;
                UpdateHuoYueBaoXiangGot();
                DailyActivityRefresh();
            }
            else
            {
                // The one-time path first forces the daily toggle off, then selects the one-time
                // toggle and builds the one-time list, and finally hides the empty hint and both
                // activity bars, which belong to the daily view.
                CommonUtils.ForceCancelToggle(mUI2DBase.GameObject.transform.FindChild(mDailyActivityTableButton).gameObject.GetComponent<UIToggle>());
                mUI2DBase.GameObject.transform.FindChild(mOnceTaskTableButton).gameObject.GetComponent<UIToggle>().value = true;
            
                OnceRenWuRefresh();

                CommonUtils.GetGameObject(mUI2DBase, mDailyActivityEmpty).gameObject.SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, HuoYueJinDuRoot).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, HuoYueValueRoot).SetActive(false);
            }

            // Plays the panel's fade-in on the root and background nodes.
            Singleton<TweenAniUtils>.GetSingleton().PlayBornAniFadeIn(mUI2DBase, mRootName, mBeiJing);
            // The top bar's back button calls OnClickClose, which closes this panel.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(this.OnClickClose, StrTable.getStr(100835));

            // State switches to open before OpenPost, so OnEvent handles events from then on.
            mState = UIModulesState.open;
            OpenPost();
        }

        /// <summary>
        /// Tears the panel down only when it is open; calling it in any other state does nothing.
        /// Many go-to branches call it before opening another panel.
        /// </summary>
        public override void Close()
        {
            if (UIModulesState.open == mState)
            {
                // Undoes the red-point registration and the hide-all from Open before the UI is
                // destroyed.
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<OnceTaskRedPoint>().UnRegisterGameObject();

                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                var TopUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
                TopUI.UnRegisterBackEvent();
                //清空一次性
                mPersistenLogicMember.mAllNeedSetTopOnceTaskID.Clear();
                mPersistenLogicMember.mAllNeedSetTopDailyTaskID.Clear();

                // Returns pooled daily rows and drops all per-opening maps; handlers that read
                // them are guarded by the open state, which is changed further down.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                // Every child of the privilege-welfare table goes back to the UI pool. The loop
                // fetches a fresh enumerator after each retrieval, so it keeps going until the
                // node reports no children.
                var action_par = mUI2DBase.GameObject.transform.FindChild(mTeQuanFuLiTable).gameObject;
                System.Collections.IEnumerator children = action_par.transform.GetEnumerator();
                while (children.MoveNext())
                {
                    Singleton<UIPoolManager>.GetSingleton().RetrieveOneItem((children.Current as UnityEngine.Transform).gameObject);
                    children = action_par.transform.GetEnumerator();
                }

                // The UI is hidden, destroyed and the reference cleared; UpdateHuoYueBaoXiangGot
                // checks that reference for null before touching any node.
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        /// <summary>
        /// Tab click handler, chosen by the parent node name of the clicked toggle. The daily and
        /// one-time tabs build their lists only when their maps are empty; the privilege-welfare
        /// tab only shows a short message and returns.
        /// </summary>
        private void YeQianOnClick(UnityEngine.GameObject obj)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue, 0f);

            // 每日任务 
            if (("MeiRiHuoDong" == obj.transform.parent.gameObject.name))
            {
                // Builds the daily list lazily. A list whose rows were all skipped as locked stays
                // empty, so it is rebuilt on each click of this tab.
                if(mNonPersistenLogicMember.mAllDailyActivityItem.Count == 0)
                {
                    UpdateHuoYueBaoXiangGot();
                    DailyActivityRefresh();
                }
                CommonUtils.GetGameObject(mUI2DBase, HuoYueJinDuRoot).SetActive(true);
                CommonUtils.GetGameObject(mUI2DBase, HuoYueValueRoot).SetActive(true);

                // Checks a stage id built from the opening limit; with a limit of 2003 the id is
                // 20031 and the prompt shows GetChineseNumber(2) and GetChineseNumber(3). The list
                // and bars are already refreshed and shown before this check.
                if (!ChapterGuanKaCommonInfo.GuanKaHasPassed(Singleton<GlobalSetup>.GetSingleton().mOpenDailyTaskGuanKaLimit * 10 + 1))
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", string.Format( StrTable.getStr(100836),
                        CommonUtils.GetChineseNumber(Singleton<GlobalSetup>.GetSingleton().mOpenDailyTaskGuanKaLimit / 1000),
                        CommonUtils.GetChineseNumber(Singleton<GlobalSetup>.GetSingleton().mOpenDailyTaskGuanKaLimit % 1000)));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    
                    return;
                }
            }
            // 特权福利
            else if ("TeQuanFuLi" == obj.transform.parent.gameObject.name)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100308));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                return;
            }
            //一次性任务
            else if ("OnceRenWu" == obj.transform.parent.gameObject.name)
            {
                // Builds the one-time list only when no one-time row exists yet, then hides the
                // daily-only hint and bars.
                if(mNonPersistenLogicMember.mTaskObj.Count == 0)
                {
                    OnceRenWuRefresh();
                }

                CommonUtils.GetGameObject(mUI2DBase, mDailyActivityEmpty).gameObject.SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, HuoYueJinDuRoot).SetActive(false);
                CommonUtils.GetGameObject(mUI2DBase, HuoYueValueRoot).SetActive(false);
            }
        }

        /// <summary>
        /// Rebuilds the daily list from the player's mAllDailyActivityInfo. Claimable tasks come
        /// first, sorted by id, followed by unfinished tasks ordered by level limit; one queued id
        /// can then be moved to the top. Rows are built only for tasks the player meets the level,
        /// stage and VIP limits for, and each row's claimable prizes go into
        /// mAllDailyActivityCanGetReward.
        /// </summary>
        void DailyActivityRefresh()
        {
            foreach (var b in mNonPersistenLogicMember.mAllDailyActivityItem)
            {
                Singleton<UIPoolManager>.GetSingleton().RetrieveOneItem(b.Key);
            }
            mNonPersistenLogicMember.mAllDailyActivityItem.Clear();
            mNonPersistenLogicMember.mAllDailyActivityGetButton.Clear();
            mNonPersistenLogicMember.mAllDailyActivityGoButton.Clear();
            mNonPersistenLogicMember.mAllDailyActivityCanGetReward.Clear();

            // Reset here and refilled below with ids whose claim marker gets wired in this pass.
            mPersistenLogicMember.listPriedTaskID.Clear();

            UnityEngine.GameObject grid = mUI2DBase.GameObject.transform.FindChild(mDailyActivityTable).gameObject;
            Dictionary<uint, DailyTaskInfo> allDailyTask = PlayState.mainPlayer.mCompleteMember.mAllDailyTaskInfo;

            int i_order = -1;
            List<uint> allCanGet = new List<uint>();
            // First pass keeps tasks that are not yet prized, have a config entry and whose finish
            // count has reached mTaskArgument1, that is the claimable ones.
            foreach (KeyValuePair<uint, DailyTaskInfo> dailyTaskInfo in allDailyTask)
            {
                if (dailyTaskInfo.Value.mIsPrized) continue;
                DailyTaskPropertyCfg propertyCfg = Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(dailyTaskInfo.Key);
                if (propertyCfg == null)
                {
                    Debug.LogError("客户端服务器配置不同步 ，先检查服务器是否更新  Task id :   " + dailyTaskInfo.Key.ToString());
                    continue;
                }
                if (dailyTaskInfo.Value.mFinishTimes < propertyCfg.mTaskArgument1) continue;

                allCanGet.Add(dailyTaskInfo.Key);
            }
            // Claimable tasks are ordered by ascending id.
            allCanGet.Sort((a, b) =>
                {
                    return a.CompareTo(b);
                }
                );

            // From here on, entries at index i_order and later are unfinished tasks, kept ordered
            // by mLevelLimit.
            i_order = allCanGet.Count;
            
            // Second pass inserts each unfinished task in front of the first unfinished entry with
            // a higher level limit, or appends it. With claimable [3,7] and unfinished A(10),
            // B(5), C(10) arriving in that order, the list becomes [3,7,A], then [3,7,B,A], then
            // [3,7,B,A,C]; equal limits keep their arrival order.
            foreach (KeyValuePair<uint, DailyTaskInfo> dailyTaskInfo in allDailyTask)
            {
                if (dailyTaskInfo.Value.mIsPrized) continue;
                DailyTaskPropertyCfg propertyCfg = Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(dailyTaskInfo.Key);
                if (propertyCfg == null)
                {
                    Debug.LogError("客户端服务器配置不同步 ，先检查服务器是否更新  Task id :   " + dailyTaskInfo.Key.ToString());
                    continue;
                }
                if (dailyTaskInfo.Value.mFinishTimes >= propertyCfg.mTaskArgument1) continue;

                int listIndex = -1;
                for (int j = i_order; j < allCanGet.Count; j++)
                {
                    if (propertyCfg.mLevelLimit < Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(allCanGet[j]).mLevelLimit)
                    {
                        listIndex = j;
                        break;
                    }
                }
                if (-1 == listIndex)
                {
                    allCanGet.Add(dailyTaskInfo.Key);
                }
                else
                {
                    allCanGet.Insert(listIndex, dailyTaskInfo.Key);
                }
            }

            // At most one id is taken from the set-top queue per refresh; if that task is in the
            // list it is moved to index 0, and an id that is not present is simply dropped.
            int needTopIndex = int.MaxValue;
            if (mPersistenLogicMember.mAllNeedSetTopDailyTaskID.Count > 0)
            {
                needTopIndex =(int)mPersistenLogicMember.mAllNeedSetTopDailyTaskID.Dequeue();
            }
            if (needTopIndex != int.MaxValue && allCanGet.Contains((uint)needTopIndex))
            {
                allCanGet.Remove((uint)needTopIndex);
                allCanGet.Insert(0, (uint)needTopIndex);
            }

            // Third pass builds rows in the final order. Tasks the player is locked out of get an
            // empty prize list but no row, so they count as nothing claimable.
            for (int dailyIndex = 0; dailyIndex < allCanGet.Count; ++dailyIndex)
            {
                uint _id = allCanGet[dailyIndex];
                DailyTaskInfo dailyTaskInfo = allDailyTask[_id];
                List<PrizeDialog.PrizeItemInfo> allPriceInfo = new List<PrizeDialog.PrizeItemInfo>();

                if (dailyTaskInfo.mIsPrized) continue;
                DailyTaskPropertyCfg propertyCfg = Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(_id);

                // 判断该日常任务是否可以领取奖励
                if (PlayState.mainPlayer.Attribute.mLevel < propertyCfg.mLevelLimit || PlayState.mainPlayer.Attribute.LastMainFBNormal < propertyCfg.mGuanKaLimit)
                {
                    mNonPersistenLogicMember.mAllDailyActivityCanGetReward.Add(_id, allPriceInfo);
                    continue;
                }
                if (PlayState.mainPlayer.Attribute.mVIPLevel < propertyCfg.mVipLevelLimit)
                {
                    mNonPersistenLogicMember.mAllDailyActivityCanGetReward.Add(_id, allPriceInfo);
                    continue;
                }

                // The row comes from the UI pool under the table; it is recorded in the maps so
                // Destory and the next refresh can return it.
                UnityEngine.GameObject root_Item = Singleton<UIPoolManager>.GetSingleton().RequestOneItem(mTaskItem, grid.transform);
                CommonUtils.AddChild(grid, root_Item);

                mNonPersistenLogicMember.mAllDailyActivityItem.Add(root_Item, (int)_id);
                // The claim marker is recorded even for unfinished rows, so the guide event can
                // find a row's marker by task id.
                mNonPersistenLogicMember.mAllDailyActivityGetButton.Add(root_Item.transform.FindChild(mCanGetPricePrompt).gameObject, (int)_id);

                // 图标和文字
                CommonUtils.SetIcon(root_Item.transform.FindChild(mTaskIcon).GetComponent<UISprite>(), propertyCfg.mTaskIconAtlasName, propertyCfg.mTaskIconSpriteName);
                root_Item.transform.FindChild(mTaskName).GetComponent<UILabel>().text = propertyCfg.mTaskName;
                root_Item.transform.FindChild(mTaskDescribe).GetComponent<UILabel>().text = propertyCfg.mTaskDescr;

                // 进度
                bool bIsProgress = false;
                // bIsProgress is true when the finish count has reached the target; only then are
                // prizes collected into allPriceInfo below.
                if (dailyTaskInfo.mFinishTimes >= propertyCfg.mTaskArgument1)
                {
                    bIsProgress = true;
                }
                if (bIsProgress)
                {
                    // 可领取标示
                    UnityEngine.GameObject progress = root_Item.transform.FindChild(mCanGetPricePrompt).gameObject;
                    progress.SetActive(true);
                    // 黄色选中框
                    root_Item.transform.FindChild(mCanGetMark).gameObject.SetActive(true);

                    // Claimable rows show the marker and highlight frame, and the marker is bound
                    // to GetDailyActivityReward.
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, progress, 1, new UIEventListener.VoidDelegate[] { GetDailyActivityReward });
                    mPersistenLogicMember.listPriedTaskID.Add(_id);
                }
                else
                {
                    // Unfinished rows show progress as finished/target, for example 2/5, and a
                    // go-to button.
                    UnityEngine.GameObject progress = root_Item.transform.FindChild(mProgress).gameObject;
                    progress.SetActive(true);
                    progress.GetComponent<UILabel>().text = dailyTaskInfo.mFinishTimes.ToString() + "/" + propertyCfg.mTaskArgument1.ToString();
                    progress = root_Item.transform.FindChild(mGoToButton).gameObject;
                    progress.SetActive(true);

                    // A config with isNeedGoto 0 hides the go-to button again, but the button is
                    // still recorded and wired.
                    if (0 == propertyCfg.isNeedGoto)
                    {
                        progress.SetActive(false);
                    }

                    // Removing the handler before adding it leaves a row taken again from the pool
                    // with one subscription, not two.
                    mNonPersistenLogicMember.mAllDailyActivityGoButton.Add(progress, (int)_id);

                    //前往按钮
                    UIEventListener.Get(progress).onClick -= DailyActivityGoToOnClick;
                    UIEventListener.Get(progress).onClick += DailyActivityGoToOnClick;
                }

                // 奖励表格
                int rewardItemIndex = 1;
                
                // Experience takes slot 1 when configured, and the index moves on so goods fill
                // the next free slots.
                if ( 0 != propertyCfg.mRewardMainPlayerExp )
                {
                    string strtmp = mPrice + rewardItemIndex.ToString();
                    root_Item.transform.FindChild(strtmp).gameObject.SetActive(true);

                    root_Item.transform.FindChild(strtmp + "/" + mPriceExpIcon).gameObject.SetActive(true);
                    root_Item.transform.FindChild(strtmp + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mRewardMainPlayerExp).ToString();

                    ++rewardItemIndex;

                    if (bIsProgress)
                    {
                        PrizeDialog.PrizeItemInfo tmpPrize = new PrizeDialog.PrizeItemInfo();
                        tmpPrize.mID = 15.ToString();
                        tmpPrize.mNum = (int)propertyCfg.mRewardMainPlayerExp;
                        tmpPrize.mType = RewardLibrary.AnyItemType.JinYan;
                        allPriceInfo.Add(tmpPrize);
                    }
                }

                // Goods reward 1 is shown only while a slot below 4 is free, because slot 4 is
                // reserved for the activity value.
                if (0 != propertyCfg.mOriginGoods1Count && rewardItemIndex < 4)
                {
                    string strPrice = mPrice + rewardItemIndex.ToString();
                    // Type 3 marks a currency reward: the name is parsed as an integer currency
                    // code that picks the icon child; any other type is treated as a goods id.
                    if (3 == propertyCfg.mOriginGoods1Type)
                    {
                        if (1 == System.Convert.ToInt32(propertyCfg.mOriginGoods1Name))
                        {
                            string strCount = "";

                            root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceJinBiIcon).gameObject.SetActive(true);
                            // Gold counts of 1000 or more are shown in thousands with one decimal,
                            // so 1500 becomes x1.5k; smaller counts are shown with one decimal, so
                            // 800 becomes x800.0.
                            if (propertyCfg.mOriginGoods1Count >= 1000)
                            {
                                strCount = ((float)propertyCfg.mOriginGoods1Count / 1000.0f).ToString("F1") + "k";
                            }
                            else
                            {
                                strCount = propertyCfg.mOriginGoods1Count.ToString("F1");
                            }
                            root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + strCount;

                            ++rewardItemIndex;
                        }
                        else if (2 == System.Convert.ToInt32(propertyCfg.mOriginGoods1Name))
                        {
                            root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceRMBIcon).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoods1Count).ToString();

                            ++rewardItemIndex;
                        }
                        else if (4 == System.Convert.ToInt32(propertyCfg.mOriginGoods1Name))
                        {
                            root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceTiLiIcon).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoods1Count).ToString();

                            ++rewardItemIndex;
                        }
                        else if (8 == System.Convert.ToInt32(propertyCfg.mOriginGoods1Name))
                        {
                            root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceTianFuIcon).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoods1Count).ToString();

                            ++rewardItemIndex;
                        }
                        else if (7 == System.Convert.ToInt32(propertyCfg.mOriginGoods1Name))
                        {
                            root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceFuWenIcon).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoods1Count).ToString();

                            ++rewardItemIndex;
                        }
                        else if (5 == System.Convert.ToInt32(propertyCfg.mOriginGoods1Name))    // 魔晶
                        {
                            root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceMoYin).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoods1Count).ToString();
                            ++rewardItemIndex;
                        }
                        else
                        {
                            // An unknown currency code only logs; the slot index does not advance,
                            // but a claimable task still records the prize below.
                            UnityEngine.Debug.LogError("没有找到代币类型" + propertyCfg.mOriginGoods1Name);                                
                        }

                        // Currency prizes are recorded with the configured code as the id and the
                        // DaiBi type.
                        if (bIsProgress)
                        {
                            PrizeDialog.PrizeItemInfo tmpPrize = new PrizeDialog.PrizeItemInfo();
                            tmpPrize.mID = propertyCfg.mOriginGoods1Name;
                            tmpPrize.mNum = (int)propertyCfg.mOriginGoods1Count;
                            tmpPrize.mType = RewardLibrary.AnyItemType.DaiBi;
                            allPriceInfo.Add(tmpPrize);
                        }

                    }
                    else
                    {
                        string strIcon = ""; string atlas = "";

                        uint strCnt = 0; string strQuality = "";
                        // An empty icon name only logs an exception; the slot is still shown with
                        // whatever icon SetIcon is given.
                        bool bok = CommonUtils.GetGoodsInfo(propertyCfg.mOriginGoods1Name, ref strIcon, ref atlas, ref strCnt, ref strQuality);
                        if ("" == strIcon)
                        {
                            UnityEngine.Debug.LogException(new System.Exception("can not find : " + propertyCfg.mOriginGoods1Name));
                        }

                        root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                        root_Item.transform.FindChild(strPrice + "/" + mPriceNormalIconBack).gameObject.SetActive(true);
                        CommonUtils.SetIcon(root_Item.transform.FindChild(strPrice + "/" + mPriceNormalIcon).gameObject.GetComponent<UISprite>(), strIcon, atlas);
                        root_Item.transform.FindChild(strPrice + "/" + mPriceNormalIconBack).gameObject.GetComponent<UISprite>();
                        root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + propertyCfg.mOriginGoods1Count.ToString();
                        //碎片图样
                        CommonUtils.UpdateSuiPianIcon(Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(propertyCfg.mOriginGoods1Name), root_Item.transform.FindChild(strPrice + "/" + mPriceNormalSuiPianMark).gameObject, false);
                        // Goods prizes are recorded with the goods id and the Goods type when the
                        // task is claimable.
                        ++rewardItemIndex;

                        if (bIsProgress)
                        {
                            PrizeDialog.PrizeItemInfo tmpPrize = new PrizeDialog.PrizeItemInfo();
                            tmpPrize.mID = propertyCfg.mOriginGoods1Name;
                            tmpPrize.mNum = (int)propertyCfg.mOriginGoods1Count;
                            tmpPrize.mType = RewardLibrary.AnyItemType.Goods;
                            allPriceInfo.Add(tmpPrize);
                        }
                    }

                }

                // Second goods reward, handled exactly like the first, including the slot limit
                // below 4 and the currency codes.
                if (0 != propertyCfg.mOriginGoods2Count && rewardItemIndex < 4)
                {
                    string strPrice = mPrice + rewardItemIndex.ToString();
                    if (3 == propertyCfg.mOriginGoods2Type)
                    {
                        if (1 == System.Convert.ToInt32(propertyCfg.mOriginGoods2Name))
                        {
                            string strCount = "";

                            root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceJinBiIcon).gameObject.SetActive(true);
                            // Same gold display as above: 2000 becomes x2.0k.
                            if (propertyCfg.mOriginGoods2Count >= 1000)
                            {
                                strCount = ((float)propertyCfg.mOriginGoods2Count / 1000.0f).ToString("F1") + "k";
                            }
                            else
                            {
                                strCount = propertyCfg.mOriginGoods2Count.ToString("F1");
                            }
                            root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + strCount;

                            ++rewardItemIndex;
                        }
                        else if (2 == System.Convert.ToInt32(propertyCfg.mOriginGoods2Name))
                        {
                            root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceRMBIcon).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoods2Count).ToString();

                            ++rewardItemIndex;
                        }
                        else if (4 == System.Convert.ToInt32(propertyCfg.mOriginGoods2Name))
                        {
                            root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceTiLiIcon).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoods2Count).ToString();

                            ++rewardItemIndex;
                        }
                        else if (8 == System.Convert.ToInt32(propertyCfg.mOriginGoods2Name))
                        {
                            root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceTianFuIcon).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoods2Count).ToString();

                            ++rewardItemIndex;
                        }
                        else if (7 == System.Convert.ToInt32(propertyCfg.mOriginGoods2Name))
                        {
                            root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceFuWenIcon).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoods2Count).ToString();

                            ++rewardItemIndex;
                        }
                        else if (5 == System.Convert.ToInt32(propertyCfg.mOriginGoods2Name)) // 魔晶
                        {
                            root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceMoYin).gameObject.SetActive(true);
                            root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + ((object)propertyCfg.mOriginGoods2Count).ToString();
                            ++rewardItemIndex;
                        }
                        else
                        {
                            UnityEngine.Debug.LogError("没有找到代币类型" + propertyCfg.mOriginGoods2Name);                                
                        }

                        if (bIsProgress)
                        {
                            PrizeDialog.PrizeItemInfo tmpPrize = new PrizeDialog.PrizeItemInfo();
                            tmpPrize.mID = propertyCfg.mOriginGoods2Name;
                            tmpPrize.mNum = (int)propertyCfg.mOriginGoods2Count;
                            tmpPrize.mType = RewardLibrary.AnyItemType.DaiBi;
                            allPriceInfo.Add(tmpPrize);
                        }

                    }
                    else
                    {
                        string strIcon = ""; string atlas = "";
                        uint strCnt = 0;string strQuality = "";
                        // Goods path for reward 2, mirroring reward 1.
                        bool bok = CommonUtils.GetGoodsInfo(propertyCfg.mOriginGoods2Name, ref strIcon, ref atlas, ref strCnt, ref strQuality);
                        if ("" == strIcon)
                        {
                            UnityEngine.Debug.LogException(new System.Exception("can not find : " +propertyCfg.mOriginGoods2Name));
                        }

                        root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);
                        root_Item.transform.FindChild(strPrice + "/" + mPriceNormalIconBack).gameObject.SetActive(true);
                        CommonUtils.SetIcon(root_Item.transform.FindChild(strPrice + "/" + mPriceNormalIcon).gameObject.GetComponent<UISprite>(), strIcon, atlas);
                        root_Item.transform.FindChild(strPrice + "/" + mPriceNormalIconBack).gameObject.GetComponent<UISprite>();
                        root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + propertyCfg.mOriginGoods2Count.ToString();
                        //碎片图样
                        CommonUtils.UpdateSuiPianIcon(Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(propertyCfg.mOriginGoods2Name), root_Item.transform.FindChild(strPrice + "/" + mPriceNormalSuiPianMark).gameObject, false);
                        ++rewardItemIndex;

                        if (bIsProgress)
                        {
                            PrizeDialog.PrizeItemInfo tmpPrize = new PrizeDialog.PrizeItemInfo();
                            tmpPrize.mID = propertyCfg.mOriginGoods2Name;
                            tmpPrize.mNum = (int)propertyCfg.mOriginGoods2Count;
                            tmpPrize.mType = RewardLibrary.AnyItemType.Goods;
                            allPriceInfo.Add(tmpPrize);
                        }
                    }

                }

                // 活跃度
                if (0 != propertyCfg.mHuoYueValue)
                {
                    // The activity value always uses slot 4 and is shown only; it is not added to
                    // the claimable prizes.
                    string strPrice = mPrice + "4";
                    root_Item.transform.FindChild(strPrice).gameObject.SetActive(true);

                    root_Item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mHuoYueValue).ToString();
                }

                // Asks the row's reward table to lay out its slots again, since the set of active
                // slots changes per task.
                root_Item.gameObject.transform.FindChild(mPriceTable).GetComponent<UITable>().repositionNow = true;
                // Every built row gets an entry, empty when the task is unfinished.
                mNonPersistenLogicMember.mAllDailyActivityCanGetReward.Add(_id, allPriceInfo);
            }
            // Lays out the rows and scrolls back to the top after the rebuild.
            grid.GetComponent<UITable>().Reposition();
            mUI2DBase.GameObject.transform.FindChild(mDaliyTaskSV).GetComponent<UIScrollView>().ResetPosition();
            // The empty hint depends on built rows, so a day whose tasks are all claimed or locked
            // shows it.
            if (mNonPersistenLogicMember.mAllDailyActivityItem.Count == 0)
            {
                CommonUtils.GetGameObject(mUI2DBase, mDailyActivityEmpty).gameObject.SetActive(true);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mDailyActivityEmpty).gameObject.SetActive(false);
            }
            // Records that a daily refresh has run during this opening.
            mNonPersistenLogicMember.mAllDailyActivityCurTimeFirstUpdate = true;
        }

        /// <summary>
        /// Rebuilds the one-time list from the player's mAllOnceTaskInfo, keyed by task type. Tasks
        /// are grouped by OnceRenWuState into claimable, unfinished and done, and shown in that
        /// order; each row gets a progress label per task type and up to three reward slots. Old
        /// rows are destroyed rather than pooled, and new rows are instantiated from the prefab.
        /// </summary>
        void OnceRenWuRefresh()
        {
            List<OnceTaskInfo> tasks = new List<OnceTaskInfo>();
            var AllTasks = PlayState.mainPlayer.mCompleteMember.mAllOnceTaskInfo;

            List<OnceTaskInfo> CanGet = new List<OnceTaskInfo>();
            List<OnceTaskInfo> NotFinish = new List<OnceTaskInfo>();
            List<OnceTaskInfo> Finished = new List<OnceTaskInfo>();
            foreach (var item in AllTasks)
            {
                // State 0 (missing, or deleted but not the last task) is logged and falls into
                // none of the three groups, so it gets no row.
                int state = OnceRenWuState(item.Key);
                if (state == 0)
                {
                    Debug.LogError(string.Format("一次性任务类型：{0} 状态异常，它的当前任务ID：{1}。", item.Key, item.Value.mID));
                }
                if (OnceRenWuState(item.Key) == 1)
                {
                    NotFinish.Add(item.Value);
                }
                else if (OnceRenWuState(item.Key) == 2)
                {
                    CanGet.Add(item.Value);
                }
                else if(OnceRenWuState(item.Key) == 3)
                {
                    Finished.Add(item.Value);
                }
            }
            // Claimable first, then unfinished, then done; within each group the dictionary's
            // enumeration order is kept.
            for (int i = 0; i < CanGet.Count; ++i)
            {
                tasks.Add(CanGet[i]);
            }
            for (int i = 0; i < NotFinish.Count; ++i)
            {
                tasks.Add(NotFinish[i]);
            }
            for (int i = 0; i < Finished.Count; ++i)
            {
                tasks.Add(Finished[i]);
            }

            // Prize lists are rebuilt together with the rows so both stay in step.
            mNonPersistenLogicMember.mOnceTaskCanGetReward.Clear();
            //清除容器 且销毁GameObject对象
            foreach (var item in mNonPersistenLogicMember.mTaskObj)
            {
                // One-time rows are destroyed immediately, so their objects are gone before new
                // rows join the same table.
                UnityEngine.Object.DestroyImmediate(item.Key);
            }
            mNonPersistenLogicMember.mTaskObj.Clear();
            UnityEngine.GameObject grid = mUI2DBase.GameObject.transform.FindChild(mOnceTaskTable).gameObject;
            for (int i = 0; i < tasks.Count; ++i)
            {
                // Rows are loaded and instantiated here, unlike daily rows, which come from the UI
                // pool.
                UnityEngine.GameObject item = UnityEngine.Object.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mTaskItem)) as UnityEngine.GameObject;
                CommonUtils.AddChild(grid, item);
                mNonPersistenLogicMember.mTaskObj.Add(item, tasks[i]);

                List<PrizeDialog.PrizeItemInfo> allPriceInfo = new List<PrizeDialog.PrizeItemInfo>();
                OnceTaskPropertyCfg propertyCfg = Singleton<OnceTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(tasks[i].mID);
                if (propertyCfg == null)
                {
                    Debug.LogError(string.Format("ID:{0} 一次性任务在OnceTaskConfig.txt中找不到。", tasks[i].mID));
                }

                // 图标和文字
                CommonUtils.SetIcon(item.transform.FindChild(mTaskIcon).GetComponent<UISprite>(), propertyCfg.mTaskIconAtlasName, propertyCfg.mTaskIconSpriteName);
                item.transform.FindChild(mTaskName).GetComponent<UILabel>().text = propertyCfg.mTaskName;
                item.transform.FindChild(mTaskDescribe).GetComponent<UILabel>().text = propertyCfg.mTaskDescr;

                // 进度
                int state = OnceRenWuState(propertyCfg.mTaskType);
                // State 2 shows the claim marker and highlight and binds the marker to
                // OnceRenWuGet; state 3 shows the finished mark.
                if (2 == state)
                {
                    // 可领取标示
                    UnityEngine.GameObject progress = item.transform.FindChild(mCanGetPricePrompt).gameObject;
                    progress.SetActive(true);
                    // 黄色选中框
                    item.transform.FindChild(mCanGetMark).gameObject.SetActive(true);

                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, progress, 1, new UIEventListener.VoidDelegate[] { OnceRenWuGet });
                }
                else if (3 == state)
                {
                    item.transform.FindChild(mFinished).gameObject.SetActive(true);
                }

                // The progress label is always shown; its text depends on the task type and
                // whether the task is done.
                UnityEngine.GameObject tmp_progress = item.transform.FindChild(mProgress).gameObject;
                tmp_progress.SetActive(true);
                // Types 2, 4 and 5 are yes-or-no goals shown as 1/1 when claimable, 0/1 otherwise
                // and blank when done. The others show current/target, for example a level of 12
                // against 20 as 12/20, or only the current value once done.
                switch (propertyCfg.mTaskType)
                {
                    case 1:
                        {
                            //达到哪级
                            if (3 != state)
                            {
                                tmp_progress.GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mLevel.ToString() + "/" + propertyCfg.mTaskTypeCustomParam.ToString();
                            }
                            else
                            {
                                tmp_progress.GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mLevel.ToString() ;
                            }
                            break;
                        }
                    case 2:
                        {
                            //跨服竞技场排名达到
                            if (3 != state)
                            {
                                tmp_progress.GetComponent<UILabel>().text = (2 == state ? 1 : 0).ToString() + "/" + 1.ToString(); ;
                            }
                            else
                            {
                                tmp_progress.GetComponent<UILabel>().text = "";
                            }
                            break;
                        }
                    case 3:
                        {
                            //竞技场胜利
                            if (3 != state)
                            {
                                tmp_progress.GetComponent<UILabel>().text = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianWinCount.ToString() + "/" + propertyCfg.mTaskTypeCustomParam.ToString();
                            }
                            else
                            {
                                tmp_progress.GetComponent<UILabel>().text = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianWinCount.ToString();
                            }
                            break;
                        }
                    case 4:
                        {
                            //通关卡牌本第一章
                            if (3 != state)
                            {
                                tmp_progress.GetComponent<UILabel>().text = (2 == state ? 1 : 0).ToString() + "/" + 1.ToString(); ;
                            }
                            else
                            {
                                tmp_progress.GetComponent<UILabel>().text = "";
                            }
                            break;
                        }
                    case 5:
                        {
                            //通关飞行赏金第一章
                            if (3 != state)
                            {
                                tmp_progress.GetComponent<UILabel>().text = (2 == state ? 1 : 0).ToString() + "/" + 1.ToString(); ;
                            }
                            else
                            {
                                tmp_progress.GetComponent<UILabel>().text = "";
                            }
                            break;
                        }
                    case 6:
                        {
                            //获得武将人数
                            if (3 != state)
                            {
                                tmp_progress.GetComponent<UILabel>().text = PlayState.mainPlayer.mCompleteMember.WuJiangData.Count.ToString() + "/" + propertyCfg.mTaskTypeCustomParam.ToString();
                            }
                            else
                            {
                                tmp_progress.GetComponent<UILabel>().text = PlayState.mainPlayer.mCompleteMember.WuJiangData.Count.ToString();
                            }
                            break;
                        }
                    case 7:
                        {
                            //武将某星阶数
                            int maxStar = 0;
                            for (int i_Star = 0; i_Star < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; ++i_Star )
                            {
                                if (PlayState.mainPlayer.mCompleteMember.WuJiangData[i_Star].Stars > maxStar)
                                {
                                    maxStar = (int)PlayState.mainPlayer.mCompleteMember.WuJiangData[i_Star].Stars;
                                }
                            }
                            // maxStar is the highest star count among the player's heroes, 0 when
                            // the player has none.
                            if (3 != state)
                            {
                                tmp_progress.GetComponent<UILabel>().text = maxStar.ToString() + "/" + propertyCfg.mTaskTypeCustomParam.ToString(); ;
                            }
                            else
                            {
                                tmp_progress.GetComponent<UILabel>().text = maxStar.ToString();
                            }
                            break;
                        }
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                        {
                            //升级一次，洗练一次武将，升级一次符文，升级一次天赋
                            if (3 != state)
                            {
                                // Types 8 to 11 show the server finish count against the
                                // configured target.
                                tmp_progress.GetComponent<UILabel>().text = tasks[i].mFinishTimes.ToString() + "/" + propertyCfg.mTaskTypeCustomParam.ToString();
                            }
                            else
                            {
                                tmp_progress.GetComponent<UILabel>().text = tasks[i].mFinishTimes.ToString();
                            }
                            break;
                        }
                }

                // 奖励表格
                int rewardItemIndex = 1;
                // 经验奖励
                if (0 != propertyCfg.mRewardMainPlayerExp)
                {
                    string strtmp = mPrice + rewardItemIndex.ToString();
                    item.transform.FindChild(strtmp).gameObject.SetActive(true);
                    item.transform.FindChild(strtmp + "/" + mPriceExpIcon).gameObject.SetActive(true);
                    item.transform.FindChild(strtmp + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mRewardMainPlayerExp).ToString();

                    ++rewardItemIndex;

                    if (2 == state)
                    {
                        PrizeDialog.PrizeItemInfo tmpPrize = new PrizeDialog.PrizeItemInfo();
                        tmpPrize.mID = 15.ToString();
                        tmpPrize.mNum = (int)propertyCfg.mRewardMainPlayerExp;
                        tmpPrize.mType = RewardLibrary.AnyItemType.JinYan;
                        allPriceInfo.Add(tmpPrize);
                    }
                }

                // Up to four configured goods are scanned, but only while a slot below 4 is free.
                // With experience in slot 1, at most two goods fit, and the rest are neither shown
                // nor added to the prizes.
                for (int j = 0; j < 4; ++j)
                {
                    // Zero-count goods are skipped without using a slot.
                    if (0 != propertyCfg.mOriginGoodsCount[j] && rewardItemIndex < 4)
                    {
                        string strPrice = mPrice + rewardItemIndex.ToString();

                        if (3 == propertyCfg.mOriginGoodsType[j])
                        {
                            if (1 == System.Convert.ToInt32(propertyCfg.mOriginGoodsName[j]))
                            {
                                string strCount = "";

                                item.transform.FindChild(strPrice).gameObject.SetActive(true);
                                item.transform.FindChild(strPrice + "/" + mPriceJinBiIcon).gameObject.SetActive(true);
                                if (propertyCfg.mOriginGoodsCount[j] >= 1000)
                                {
                                    strCount = ((float)propertyCfg.mOriginGoodsCount[j] / 1000.0f).ToString("F1") + "k";
                                }
                                else
                                {
                                    strCount = propertyCfg.mOriginGoodsCount[j].ToString("F1");
                                }
                                item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + strCount;

                                ++rewardItemIndex;
                            }
                            else if (2 == System.Convert.ToInt32(propertyCfg.mOriginGoodsName[j]))
                            {
                                item.transform.FindChild(strPrice).gameObject.SetActive(true);
                                item.transform.FindChild(strPrice + "/" + mPriceRMBIcon).gameObject.SetActive(true);
                                item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoodsCount[j]).ToString();

                                ++rewardItemIndex;
                            }
                            else if (4 == System.Convert.ToInt32(propertyCfg.mOriginGoodsName[j]))
                            {
                                item.transform.FindChild(strPrice).gameObject.SetActive(true);
                                item.transform.FindChild(strPrice + "/" + mPriceTiLiIcon).gameObject.SetActive(true);
                                item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoodsCount[j]).ToString();

                                ++rewardItemIndex;
                            }
                            else if (8 == System.Convert.ToInt32(propertyCfg.mOriginGoodsName[j]))
                            {
                                item.transform.FindChild(strPrice).gameObject.SetActive(true);
                                item.transform.FindChild(strPrice + "/" + mPriceTianFuIcon).gameObject.SetActive(true);
                                item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoodsCount[j]).ToString();

                                ++rewardItemIndex;
                            }
                            else if (7 == System.Convert.ToInt32(propertyCfg.mOriginGoodsName[j]))
                            {
                                item.transform.FindChild(strPrice).gameObject.SetActive(true);
                                item.transform.FindChild(strPrice + "/" + mPriceFuWenIcon).gameObject.SetActive(true);
                                item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoodsCount[j]).ToString();

                                ++rewardItemIndex;
                            }
                            else if (5 == System.Convert.ToInt32(propertyCfg.mOriginGoodsName[j]))    // 魔晶
                            {
                                item.transform.FindChild(strPrice).gameObject.SetActive(true);
                                item.transform.FindChild(strPrice + "/" + mPriceMoYin).gameObject.SetActive(true);
                                item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + (propertyCfg.mOriginGoodsCount[j]).ToString();
                                ++rewardItemIndex;
                            }
                            else
                            {
                                UnityEngine.Debug.LogError("没有找到代币类型" + propertyCfg.mOriginGoodsName[j]);
                            }

                            // Currency prizes are recorded only for claimable tasks, even when the
                            // code is unknown and no slot was used.
                            if (2 == state)
                            {
                                PrizeDialog.PrizeItemInfo tmpPrize = new PrizeDialog.PrizeItemInfo();
                                tmpPrize.mID = propertyCfg.mOriginGoodsName[j];
                                tmpPrize.mNum = (int)propertyCfg.mOriginGoodsCount[j];
                                tmpPrize.mType = RewardLibrary.AnyItemType.DaiBi;
                                allPriceInfo.Add(tmpPrize);
                            }

                        }
                        else
                        {
                            string strIcon = ""; string atlas = "";
                            uint strCnt = 0; string strQuality = "";
                            bool bok = CommonUtils.GetGoodsInfo(propertyCfg.mOriginGoodsName[j], ref strIcon, ref atlas, ref strCnt, ref strQuality);
                            if ("" == strIcon)
                            {
                                UnityEngine.Debug.LogException(new System.Exception("can not find : " + propertyCfg.mOriginGoodsName[j]));
                            }

                            item.transform.FindChild(strPrice).gameObject.SetActive(true);
                            item.transform.FindChild(strPrice + "/" + mPriceNormalIconBack).gameObject.SetActive(true);
                            CommonUtils.SetIcon(item.transform.FindChild(strPrice + "/" + mPriceNormalIcon).gameObject.GetComponent<UISprite>(), strIcon, atlas);
                            item.transform.FindChild(strPrice + "/" + mPriceNormalIconBack).gameObject.GetComponent<UISprite>();
                            item.transform.FindChild(strPrice + "/" + mPriceCount).gameObject.GetComponent<UILabel>().text = "x" + propertyCfg.mOriginGoodsCount[j].ToString();
                            //碎片图样
                            CommonUtils.UpdateSuiPianIcon(Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(propertyCfg.mOriginGoodsName[j]), item.transform.FindChild(strPrice + "/" + mPriceNormalSuiPianMark).gameObject, false);
                            ++rewardItemIndex;

                            if (2 == state)
                            {
                                PrizeDialog.PrizeItemInfo tmpPrize = new PrizeDialog.PrizeItemInfo();
                                tmpPrize.mID = propertyCfg.mOriginGoodsName[j];
                                tmpPrize.mNum = (int)propertyCfg.mOriginGoodsCount[j];
                                tmpPrize.mType = RewardLibrary.AnyItemType.Goods;
                                allPriceInfo.Add(tmpPrize);
                            }
                        }

                    }

                }

                // Keyed by the config's task type; every row adds an entry, empty unless
                // claimable.
                mNonPersistenLogicMember.mOnceTaskCanGetReward.Add(propertyCfg.mTaskType, allPriceInfo);
            }
            // Lays out the rebuilt table once all rows are added.
            grid.GetComponent<UITable>().Reposition();
        }

        /// <summary>
        /// Returns 0 when no task of this type exists, or when it is deleted and not the last of
        /// its chain; 3 when deleted and the last; otherwise 2 if the type's goal is met, else 1.
        /// Unknown task types return 1. It reads only the player's data and config, so it is static
        /// and callable without an open panel.
        /// </summary>
        public static int OnceRenWuState(uint taskType)
        {
            OnceTaskInfo info;
            if (PlayState.mainPlayer.mCompleteMember.mAllOnceTaskInfo.TryGetValue(taskType, out info))
            {
                OnceTaskPropertyCfg propertyCfg = Singleton<OnceTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.mID);

                // A deleted entry is only kept for the last task of a chain, which is why it
                // counts as done instead of being missing.
                if (info.mDelete)
                {
                    if (propertyCfg.mLastTask)
                    {
                        return 3;
                    }
                    else
                    {
                        return 0;
                    }
                }
                switch (propertyCfg.mTaskType)
                {
                    case 1:
                        {
                            //达到哪级
                            if (PlayState.mainPlayer.Attribute.mLevel >= propertyCfg.mTaskTypeCustomParam)
                            {
                                return 2;
                            }
                            return 1;
                        }
                    case 2:
                        {
                            //跨服竞技场排名达到
                            var ConditionTemp = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(30);
                            bool bConditinOpen = true;
                            // The arena goal counts only when opening condition 30 is reached and
                            // the best stage meets the target.
                            if (!CommonUtils.ReachCondition(ConditionTemp, true))
                            {
                                bConditinOpen = false;
                            }
                            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mMaxStage >= propertyCfg.mTaskTypeCustomParam && bConditinOpen)
                            {
                                return 2;
                            }
                            return 1;
                        }
                    case 3:
                        {
                            //竞技场胜利
                            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianWinCount >= propertyCfg.mTaskTypeCustomParam)
                            {
                                return 2;
                            }
                            return 1;
                        }
                    // Passing checks a stage id of target*10+1, so a target of 3 checks stage 31.
                    case 4:
                        {
                            //通关卡牌本第一章
                            if(ChapterGuanKaCommonInfo.GuanKaHasPassed((int)propertyCfg.mTaskTypeCustomParam*10+1))
                            {
                                return 2;
                            }
                            return 1;
                        }
                    // Same as type 4 with +2, so a target of 3 checks stage 32.
                    case 5:
                        {
                            //通关飞行赏金第一章
                            if (ChapterGuanKaCommonInfo.GuanKaHasPassed((int)propertyCfg.mTaskTypeCustomParam * 10 + 2))
                            {
                                return 2;
                            }
                            return 1;
                        }
                    case 6:
                        {
                            //获得武将人数
                            if (PlayState.mainPlayer.mCompleteMember.WuJiangData.Count >= propertyCfg.mTaskTypeCustomParam)
                            {
                                return 2;
                            }
                            return 1;
                        }
                    case 7:
                        {
                            //武将某星
                            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; ++i)
                            {
                                // Any one hero at or above the target star count is enough.
                                if (PlayState.mainPlayer.mCompleteMember.WuJiangData[i].Stars >= propertyCfg.mTaskTypeCustomParam)
                                {
                                    return 2;
                                }
                            }
                            return 1;
                        }
                    // Counting goals compare the server finish count with the target.
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                        {
                            //升级一次，洗练一次武将，升级一次符文，升级一次天赋
                            if (info.mFinishTimes >= propertyCfg.mTaskTypeCustomParam)
                            {
                                return 2;
                            }
                            return 1;
                        }
                }
                return 1;
            }
            return 0;
        }

        /// <summary>
        /// Claim handler for one-time rows. The clicked object is the claim marker, whose parent is
        /// the row root recorded in mTaskObj, and the request carries the task id from the config.
        /// A click on an unknown row sends nothing.
        /// </summary>
        void OnceRenWuGet(UnityEngine.GameObject obj)
        {
            OnceTaskInfo taskInfo;
            if (mNonPersistenLogicMember.mTaskObj.TryGetValue(obj.transform.parent.gameObject, out taskInfo))
            {
                OnceTaskPropertyCfg propertyCfg = Singleton<OnceTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(taskInfo.mID);

                CCMsgPrizeOneTask msg = new CCMsgPrizeOneTask();
                msg.taskId = (int)propertyCfg.mTaskID;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgPrizeOneOnceTask, msg);
            }
        }

        /// <summary>
        /// Sends a claim for one daily task. obj must be a claim marker recorded by
        /// DailyActivityRefresh, since the id comes from the indexer of mAllDailyActivityGetButton.
        /// </summary>
        void GetDailyActivityReward(UnityEngine.GameObject obj)
        {
            int _id = mNonPersistenLogicMember.mAllDailyActivityGetButton[obj];

            CCMsgPrizeOneTask msg = new CCMsgPrizeOneTask();
            msg.taskId = _id;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgPrizeOneDailyTask, msg);

            // Remembers this single claim so the guide event can end the guide on this row's
            // marker.
            isAllGet = false;
            nowGetTaskID = _id;
        }

        /// <summary>
        /// Go-to handler for unfinished daily rows: the task's config type chooses which panel or
        /// navigation to open. The id is read before the switch, because many branches call Close,
        /// which drops the maps.
        /// </summary>
        void DailyActivityGoToOnClick(UnityEngine.GameObject obj)
        {
            int _id = mNonPersistenLogicMember.mAllDailyActivityGoButton[obj];

            switch(Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)_id).mTaskType)
            {
                case 1:     // 普通本
                    {
                        // Closes first, then checks opening condition 8; if the player stands
                        // close to the PVE destination the stage panel opens, otherwise the player
                        // is walked there.
                        Close();

                        OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(8);
                        if (CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
                        {
                            UnityEngine.Vector3 pos = PlayState.mainPlayer.GetPosition();
                            UnityEngine.Vector3 dest = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVEDestination();
                            float dist = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVEDestinationRadius();
                            UnityEngine.Vector3 vecDist = pos - dest;
                            // Squared distances are compared, so the player must be within about
                            // 1.22 times the radius: with a radius of 4 the limit is 24, or about
                            // 4.9 units.
                            if (vecDist.sqrMagnitude < dist * dist * 1.5f)
                            {
                                ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.RenWu, 1, 1, EFBRegionLevel.EFBRL_NORMAL);
                                break;
                            }
                            else
                            {
                                if (true == PlayState.mainPlayer.GetActive())
                                {
                                    // Navigation runs only while the player is active; it sets the
                                    // PVE type for the lobby controller, sends a navigation
                                    // command that stops 1 unit short, and shows the
                                    // auto-navigation UI.
                                    DaTingController.mPVEType = 2;

                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                    evt.AddParam("Destination", dest);
                                    evt.AddParam("StopDist", 1.0f);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt, PlayState.mainPlayer.eventReceiver);

                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<AutoNaviUI>().Open();
                                }

                                break;
                            }
                        }
                        else
                        {
                            break;
                        }   
                    }
                case 2:     // 精英本
                    {
                        Close();

                        OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(7);
                        if (CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
                        {
                            UnityEngine.Vector3 pos = PlayState.mainPlayer.GetPosition();
                            UnityEngine.Vector3 dest = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVEDestination();
                            float dist = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVEDestinationRadius();
                            UnityEngine.Vector3 vecDist = pos - dest;
                            if (vecDist.sqrMagnitude < dist * dist * 1.5f)
                            {
                                // Elite stages use the first elite stage id of region 1 modulo
                                // 1000, so an id of 1003 opens stage 3 at the hard level.
                                ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.RenWu, 1, Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(1)[0] % 1000, EFBRegionLevel.EFBRL_DIFFICET);
                                break;
                            }
                            else
                            {
                                if (true == PlayState.mainPlayer.GetActive())
                                {
                                    DaTingController.mPVEType = 3;

                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                    evt.AddParam("Destination", dest);
                                    evt.AddParam("StopDist", 1.0f);
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt, PlayState.mainPlayer.eventReceiver);

                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<AutoNaviUI>().Open();
                                }

                                break;
                            }
                        }
                        else
                        {
                            break;
                        }


                    }
                // Opens the elite stage directly, with no distance check, once opening condition 7
                // is reached.
                case 3:     // 精英本活动(取消活动)
                    {
                        Close();

                        OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(7);
                        if (CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
                        {
                            ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.RenWu, 1, Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(1)[0] % 1000, EFBRegionLevel.EFBRL_DIFFICET);
                        }

                        break;
                    }
                case 4:     // 战斗副本
                    {
                        Close();
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZDFBListUI>().Open();

                        break;
                    }
                // Four arena task types share the PVP path: close, then open the arena panels when
                // near the PVP destination, or navigate there otherwise.
                case 18:    // 跨服竞技场
                case 24:    // 跨服竞技场胜利/跨服竞技场胜利12连胜
                case 5:     // 积分赛
                case 26:     // 积分赛12胜
                    {
                        Close();

                        UnityEngine.Vector3 pos = PlayState.mainPlayer.GetPosition();
                        UnityEngine.Vector3 dest = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVPDestination();
                        float dist = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVPDestinationRadius();
                        UnityEngine.Vector3 vecDist = pos - dest;
                        if (vecDist.sqrMagnitude < dist * dist * 1.5f)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaEnter>().Open(true);
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCPaiMingPVPUI>().Open();
                            break;
                        }
                        else
                        {
                            if (true == PlayState.mainPlayer.GetActive())
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                evt.AddParam("Destination", dest);
                                evt.AddParam("StopDist", 1.0f);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt, PlayState.mainPlayer.eventReceiver);

                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<AutoNaviUI>().Open();
                            }
                            break;
                        }
                    }
                // The summon, battlefield, union buff and extension branches close this panel only
                // when their opening condition passes, so a failed check leaves it open.
                case 6:     // 一般召唤
                    {
                        OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(11);
                        if (CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
                        {
                            Close();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CallCradUI>().Open();
                        }
                        break;
                    }
                // Shop, black market, gold hand, stamina purchase, hero upgrade, rune speed-up and
                // sharing open on top without calling Close.
                case 8:     // 商店
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYShangDianUI>().Open(NELYShangPing.xin);
                        break;
                    }
                case 7:     // 黑市
                    {
                        OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(17);
                        if (CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HeiShiUI>().Open();

                        }


                        break;
                    }
                case 9:     // 点金手
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<DianJinShouUI>().Open();
                        break;
                    }
                case 10:    // 购买体力
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyTiLiUI>().Open(UI2DBase.DepthLevel.Level_1000);
                        break;
                    }
                case 11:    // 武将升级
                    {
                        OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(5);
                        if (CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
                        {
                            Singleton<HandleOpenSeriesUIMoudle>.GetSingleton().UpgredeUIReplay();
                        }


                        break;
                    }
                case 12:    // 符文加速
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FuwenJiasuUI>().Open();
                        break;
                    }
                case 13:    // 天赋系统
                    {
                        Close();
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuSystemUI>().Open();
                        break;
                    }
                // Union branches open union pages when the player has a union, otherwise the
                // create-union panel.
                case 15:    // 公会建设
                    {
                        Close();

                        if (PlayState.mainPlayer.Attribute.mHaveUnion)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().Open();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionDaTing>().Open(UnionDatingEnum.gonghuijianshe);
                        }
                        else
                        {
                            //引导至创建/加入公会
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CreatUnionUI>().Open();
                        }
                        break;
                    }
                case 16:    // 公会改名
                    {
                        Close();
                        if (PlayState.mainPlayer.Attribute.mHaveUnion)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().Open();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionDaTing>().Open(UnionDatingEnum.jibenxinxi);
                        }
                        else
                        {
                            //引导至创建/加入公会
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CreatUnionUI>().Open();
                        }
                        break;
                    }
                case 17:    // 公会矿厂
                    {
                        Close();
                        OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(27);
                        if (CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
                        {
                            if (PlayState.mainPlayer.Attribute.mHaveUnion)
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().Open();
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKuangChang>().Open();
                            }
                            else
                            {
                                //引导至创建/加入公会
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CreatUnionUI>().Open();
                            }
                        }

                        break;
                    }
                // Type 19 takes no action.
                case 19:    // 公会boss挑战
                    break;
                case 20:    // 战场
                    {
                        OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(24);
                        if (CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
                        {
                            Close();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldEnterUI>().Open();
                        }
                        break;
                    }
                case 21:    // 公会buff面板
                    {
                        OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(10);
                        if (CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
                        {
                            Close();
                            if (PlayState.mainPlayer.Attribute.mHaveUnion)
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TiShengUI>().Open(0);
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FuWenUI>().Open(PyxAndFuWenConfigUI.ConfigName.OnlyFuWen);
                            }
                            else
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CreatUnionUI>().Open();
                            }
                        }
                        break;
                    }
                case 22:    // 公会任务
                    {
                        Close();
                        if (PlayState.mainPlayer.Attribute.mHaveUnion)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().Open();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().Open();
                        }
                        else
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CreatUnionUI>().Open();
                        }
                        break;
                    }
                case 23:    // 分享
                    {
                        // Simplified Chinese shares an image; other languages post a feed with the
                        // share URL matched to the SDK name, or with empty arguments when no entry
                        // exists.
                        if (StrTable.mLanguage == STRINGTABLE_LANGUAGE.SimplifiedChinese)
                        {
                            ShareConnector.ShareImage("", "ShareToWeChat.png", 1);

                        }
                        else
                        {
                            string sdkName = "";
                            sdkName = AndroidSdkConnector.g_SdkName;
                            FaceBookRulProperty info = Singleton<FaceBookRulMgr>.GetSingleton().GetUrlInfoBySdkName(sdkName);
                            if (null != info)
                            {
                                FacebookConnector.Instance.FacebookFeed("", info.mShareUrl, "");
                            }
                            else
                            {
                                FacebookConnector.Instance.FacebookFeed("", "", "");
                            }
                        }
                        break;
                    }
                case 25:    // 扩展本
                    {
                        OpeningCondition condition = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(29);
                        if (CommonUtils.ReachCondition(condition.gKCondition, condition.levelCondition, condition.arenaStage, condition.victoryCount, false, 0))
                        {
                            Close();
                            ShiLianMainUI.Instance().Open();
                        }

                        break;
                    }
            }
        }

        /// <summary>
        /// Event callback registered in Init. It acts only while the panel is open and always
        /// returns true. Refresh events rebuild the matching list and then post EN_REWARD_CONFIRM.
        /// </summary>
        bool OnEvent(Event evt)
        {
            if (UIModulesState.open == mState)
            {
                EEventName id = evt.GetName();
                switch (id)
                {
                    // The first one-time update is received but takes no action.
                    case EEventName.EN_FIRSTUPDATE_ONCETASK:
                        break;
                    case EEventName.EN_REFRESH_ONCETASK:
                        {
                            // Hides the daily empty hint before rebuilding the one-time list.
                            CommonUtils.GetGameObject(mUI2DBase, mDailyActivityEmpty).gameObject.SetActive(false);
                            OnceRenWuRefresh();
                            Singleton<EventManager>.GetSingleton().PostEvent(
                                Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REWARD_CONFIRM));
                            break;
                        }
                    case EEventName.EN_FIRSTUPDATE_DAILYTESK:
                        {
                            DailyActivityRefresh();
                            Singleton<EventManager>.GetSingleton().PostEvent(
                                Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REWARD_CONFIRM));
                            break;
                        }
                    case EEventName.EN_DALIYTASK_GUIDE:
                        {
                            UnityEngine.GameObject tmp = null;
                            // After a one-time one-key claim the guide ends on the one-key button;
                            // after a single daily claim it ends on the claim marker whose id
                            // matches nowGetTaskID. With neither, nothing happens.
                            if (isAllGet)
                            {
                                GuideUI.Instance().GuideEnd(CommonUtils.GetGameObject(mUI2DBase.GameObject, mYiJianLingQu).GetInstanceID());
                            }
                            else if (nowGetTaskID != 0)
                            {
                                foreach (var i in mNonPersistenLogicMember.mAllDailyActivityGetButton)
                                {
                                    if (i.Value == nowGetTaskID)
                                    {
                                        tmp = i.Key;
                                        break;
                                    }
                                }
                            }
                            if (tmp != null)
                            {
                                GuideUI.Instance().GuideEnd(tmp.GetInstanceID());
                            }
                            break;
                        }
                    case EEventName.EN_REFRESH_DAILYTASK:
                        {
                            DailyActivityRefresh();
                            Singleton<EventManager>.GetSingleton().PostEvent(
                                Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REWARD_CONFIRM));
                            break;
                        }
                    case EEventName.EN_REFRESH_TEQUANFULI:
                        {
                            Singleton<EventManager>.GetSingleton().PostEvent(
                                Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REWARD_CONFIRM));
                            break;
                        }
                    case EEventName.EN_MAINPLAYER_HUOYUE_UPDATE:
                        {
                            UpdateHuoYue();
                            break;
                        }
                }
            }
            return true;
        }

        public void OnClickClose(UnityEngine.GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Refreshes the value label and chest particles; called from the activity update event,
        /// which runs only while the panel is open.
        /// </summary>
        public void UpdateHuoYue()
        {
            mNonPersistenLogicMember.mHuoYueValue.text = PlayState.mainPlayer.Attribute.HuoYueValue.ToString();
            RefreshHuoYueEffect();
        }

        /// <summary>
        /// Chest click handler. It requires exactly four configured chests and picks the threshold
        /// from the digit in the clicked name, testing 1 to 4 in order. A chest that cannot be
        /// claimed opens a reward preview for that threshold; a claimable one sends the claim
        /// request.
        /// </summary>
        public void LingQuHuoYueBaoXiang(UnityEngine.GameObject go)
        {
            MsgHuoYuePrize msg = new MsgHuoYuePrize();
            int pos = -1;
            if (Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty.Count != 4)
            {
                UnityEngine.Debug.LogError("活跃宝箱数量只能为4个");
                return;
            }

            if (go.name.Contains("1"))
            {
                msg.huoyue = Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty[0].iHuoyue;
                pos = 0;
            }
            else if (go.name.Contains("2"))
            {
                msg.huoyue = Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty[1].iHuoyue;
                pos = 1;
            }
            else if (go.name.Contains("3"))
            {
                msg.huoyue = Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty[2].iHuoyue;
                pos = 2;
            }
            else if (go.name.Contains("4"))
            {
                msg.huoyue = Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty[3].iHuoyue;
                pos = 3;
            }

            // A name with no digit from 1 to 4 leaves pos at -1 and the threshold at its default,
            // and that value goes to the state check.
            if (PlayState.mainPlayer.CheckHuoYueBaoXiangState(pos) != MainPlayer.HuoYueBaoXiangState.can_get)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoYueBaoXiangRewardUI>().Open(msg.huoyue);
                return;
            }
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestHuoYuePrize, msg);
            return;
        }

        /// <summary>
        /// Records a claimed chest: msg is the chest's activity threshold, added once to both the
        /// persistent list and the player's GetHuoYuePrize. It then shows the chest's rewards and
        /// greys the claimed chests.
        /// </summary>
        public void GreyHuoYueBaoXiang(int msg)
        {
            if (!mPersistenLogicMember.arrayGotBaoXiang.Contains(msg))
                mPersistenLogicMember.arrayGotBaoXiang.Add(msg);

            if (!PlayState.mainPlayer.Attribute.GetHuoYuePrize.Contains(msg))
                PlayState.mainPlayer.Attribute.GetHuoYuePrize.Add(msg);

            HuoYuePropertyCfg mCurCfg = Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().GetHuoYueCfg(msg);

            // The chest config's origin name is parsed as a reward library id, and every group of
            // rewards is flattened into one prize dialog list.
            List<RewardLibrary.RewardInfo>[] prizes = Singleton<RewardLibrary>.GetSingleton().GetRewardInfo(System.Convert.ToInt32(mCurCfg.mOriginName));
            List<PrizeDialog.PrizeItemInfo> mList = new List<PrizeDialog.PrizeItemInfo>();
            for (int i = 0; i < prizes.Length; i++)
            {
                List<RewardLibrary.RewardInfo> tempList = prizes[i];
                for (int j = 0; j < tempList.Count; j++)
                {
                    PrizeDialog.PrizeItemInfo tempInfo = new PrizeDialog.PrizeItemInfo();
                    tempInfo.mType = tempList[j].mType;
                    tempInfo.mID = tempList[j].mID;
                    tempInfo.mNum = tempList[j].mNum;
                    mList.Add(tempInfo);
                }
            }

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(mList);

            // Greys the chest and refreshes the particles; this is skipped when the panel is not
            // built.
            UpdateHuoYueBaoXiangGot();
        }

        /// <summary>
        /// Merges the player's claimed thresholds into arrayGotBaoXiang, then, if the panel exists,
        /// refreshes the particles and disables every chest button whose threshold is recorded. The
        /// disabling step needs exactly four configured chests.
        /// </summary>
        private void UpdateHuoYueBaoXiangGot()
        {
            for(int i=0;i<PlayState.mainPlayer.Attribute.GetHuoYuePrize.Count;i++)
            {
                if(!mPersistenLogicMember.arrayGotBaoXiang.Contains(PlayState.mainPlayer.Attribute.GetHuoYuePrize[i]))
                {
                    mPersistenLogicMember.arrayGotBaoXiang.Add(PlayState.mainPlayer.Attribute.GetHuoYuePrize[i]);
                }
            }

            // The merge runs even with no UI, so claims recorded while closed show on the next
            // opening.
            if (mUI2DBase == null)
                return;

            RefreshHuoYueEffect();

            if (mPersistenLogicMember.arrayGotBaoXiang.Count <= 0)
                return;

            if(Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty.Count != 4)
            {
                Debug.LogError("活跃宝箱只能配4个，检查配置DailyTaskConfig.txt");
                return;
            }

            // Compares each chest threshold with every claimed value; a chest configured at 60 is
            // disabled once 60 is recorded.
            for(int i = 0;i < Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty.Count;i++)
            {
                for(int j=0;j<mPersistenLogicMember.arrayGotBaoXiang.Count;j++)
                {
                    if(Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().listHuoYueProperty[i].iHuoyue == mPersistenLogicMember.arrayGotBaoXiang[j])
                    {
                        mUI2DBase.GameObject.transform.FindChild(string.Format(HuoYueBaoXiang, i + 1)).GetComponent<UIButton>().isEnabled = false;;
                    }
                }
            }
        }

        /// <summary>
        /// One-key claim. The active container decides the target: when the one-time container is
        /// visible it sums one-time prizes, otherwise daily prizes. An empty sum shows a message
        /// and sends nothing; otherwise a claim with task id 0 is sent.
        /// </summary>
        void OnYiJianLingQu(UnityEngine.GameObject go)
        {
            List<PrizeDialog.PrizeItemInfo> allPriceInfo = new List<PrizeDialog.PrizeItemInfo>();
            // 一次性任务
            if (CommonUtils.GetGameObject(mUI2DBase, "XianShi_5_20/OnceRenWuRongQi").activeSelf)
            {
                foreach (var item in mNonPersistenLogicMember.mOnceTaskCanGetReward)
                {
                    for (int i = 0; i < item.Value.Count; i++)
                    {
                        allPriceInfo.Add(item.Value[i]);
                    }
                }
                if (allPriceInfo.Count == 0)
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", StrTable.getStr(100837));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    return;
                }

                CCMsgPrizeOneTask msg = new CCMsgPrizeOneTask();
                // Task id 0 stands for all tasks in this request; only this branch sets isAllGet
                // for the guide event.
                msg.taskId = 0;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgPrizeOneOnceTask, msg);
                isAllGet = true;
                nowGetTaskID = 0;
            }
            else
            {
                // Daily one-key claim; it leaves isAllGet and nowGetTaskID unchanged.
                foreach (var item in mNonPersistenLogicMember.mAllDailyActivityCanGetReward)
                {
                    for (int i = 0; i < item.Value.Count; i++)
                    {
                        allPriceInfo.Add(item.Value[i]);
                    }
                }
                if (allPriceInfo.Count == 0)
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", StrTable.getStr(100837));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    return;
                }

                CCMsgPrizeOneTask msg = new CCMsgPrizeOneTask();
                msg.taskId = 0;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgPrizeOneDailyTask, msg);
            }
        }

        /// <summary>
        /// Updates the particle of each of the four chests by claim state: created only for a
        /// claimable chest and deleted for chests that cannot be claimed or are already claimed. It
        /// reads mUI2DBase, so it needs the panel to exist.
        /// </summary>
        private void RefreshHuoYueEffect()
        {
            for (int i = 0; i < 4; ++i )
            {
                var particle = mUI2DBase.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform, string.Format(HuoYueBaoXiangEffect, i+1));
                switch (PlayState.mainPlayer.CheckHuoYueBaoXiangState(i))
                {
                    case MainPlayer.HuoYueBaoXiangState.can_not_get:
                        particle.HandleDelete();
                        break;
                    case MainPlayer.HuoYueBaoXiangState.can_get:
                        // The delayed create loads the named effect without a new instance on
                        // first load, at the origin with unit scale.
                        particle.HandleDelayCreate(NGUIParticle.InstanceTypeInFirstLoad.DontInstance_just_Fix_Renderer_Sortingorder, "eff_ui_lw_rcrw_a", UnityEngine.Vector3.zero, UnityEngine.Vector3.zero, UnityEngine.Vector3.one);                        
                        break;
                    case MainPlayer.HuoYueBaoXiangState.getted:
                        particle.HandleDelete();
                        break;
                }
            }
        }

        /// <summary>
        /// Merges a server list of one-time tasks into the player's mAllOnceTaskInfo, keyed by task
        /// type. A deleted task that is not the last of its chain removes the entry, and its prizes
        /// are collected if the panel is open; other entries are updated or added. Collected prizes
        /// open one prize dialog at the end.
        /// </summary>
        public void UpdateOnceTask(CCMsgRequestOnceTask_Ret tasks)
        {
            List<PrizeDialog.PrizeItemInfo> allPriceInfo = new List<PrizeDialog.PrizeItemInfo>();
            for (int i = 0; i < tasks.onceTaskInfo.Count; i++)
            {
                // Each task's type comes from its config, and that type is the key into the
                // player's dictionary.
                var taskID = (uint)tasks.onceTaskInfo[i].taskId;
                var taskCfg = Singleton<OnceTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(taskID);
                if (taskCfg == null)
                {
                    Debug.LogError(string.Format("ID：{0}，在客户端OnceTaskConfig.txt配置中没有。", taskID));
                }
                //之前在完成列表里已经有该类型的任务
                if (PlayState.mainPlayer.mCompleteMember.mAllOnceTaskInfo.ContainsKey(taskCfg.mTaskType))
                {
                    // The existing entry for this type is either removed, when deleted and not
                    // last, or updated in place.
                    var info = tasks.onceTaskInfo[i];
                    //收到的需要被删除，并且不需要被记在完成任务列表（最后一个任务不记在完成列表里）
                    if (info.delete && !taskCfg.mLastTask)
                    {
                        //只有界面打开时才发奖励通知界面刷新
                        List<PrizeDialog.PrizeItemInfo> jiangliList;
                        if (mState == UIModulesState.open && mNonPersistenLogicMember.mOnceTaskCanGetReward.TryGetValue(taskCfg.mTaskType, out jiangliList))
                        {
                            // Prizes are collected only when the type is listed in mOnceTaskCanGetReward,
                            // which exists only after OnceRenWuRefresh has run in this opening.
                            foreach (var jiangli in jiangliList)
                            {
                                allPriceInfo.Add(jiangli);
                            }
                        }
                        //清除处理过的任务
                        PlayState.mainPlayer.mCompleteMember.mAllOnceTaskInfo.Remove(taskCfg.mTaskType);
                        // Removed types skip the update below, so no entry is written back.
                        continue;
                    }
                    //更新完成次数, 更新是否被删除标识
                    var alomost = PlayState.mainPlayer.mCompleteMember.mAllOnceTaskInfo[taskCfg.mTaskType];
                    // Updates finish count and deleted flag on the stored entry; a deleted last
                    // task is kept with mDelete set, which OnceRenWuState reports as done.
                    alomost.mFinishTimes = (uint)info.finishTimes;
                    alomost.mDelete = info.delete;
                }
                else
                {
                    // New types are added unless deleted and not last; a deleted last task is
                    // still added so the list can show it as done.
                    var info = tasks.onceTaskInfo[i];
                    //最后一个任务对应类型的任务可以先不删除，存在任务就可能有奖励，上面会处理
                    if (info.delete && !taskCfg.mLastTask)
                    {
                        continue;
                    }
                    if (!info.delete || info.delete && taskCfg.mLastTask)
                    {
                        OnceTaskInfo tmp = new OnceTaskInfo(taskID, (uint)tasks.onceTaskInfo[i].finishTimes, tasks.onceTaskInfo[i].delete);
                        PlayState.mainPlayer.mCompleteMember.mAllOnceTaskInfo.Add(taskCfg.mTaskType, tmp);
                    }
                }
            }

            // The dialog opens only when a removal produced prizes while the panel was open.
            if (allPriceInfo.Count != 0)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(allPriceInfo);
            }
        }
    }   
}
