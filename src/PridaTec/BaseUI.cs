/*
 * Provides the abstract base for UI modules and the singleton manager that creates, updates and
 * closes them. Each module can queue setup callbacks under an InitQueueType. Starting a queue
 * registers it with NewUIModulesManager, whose per-frame Update drains every started queue within
 * a time budget and then calls Update on modules that opted in through RegistUpdate. The manager
 * builds its modules in Init and indexes each by runtime type for GetUIModules. It closes those
 * flagged mChangeSceneClose when a scene-exit or game-state event arrives. Init also starts a
 * low-priority background thread that walks matching types by reflection and requests a function
 * pointer for each of their methods.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Base class for the UI modules; it owns a set of keyed init queues and the open state read by
    /// the manager. Subclasses implement Init, UnInit and Close, and must set mUI2DBase before
    /// OpenPost runs, since OpenPost reads its logical name.
    /// </summary>
    public abstract class BaseUI : Entity
    {
        /// <summary>
        /// Signature of a queued setup step; it receives the userData stored with it at enqueue
        /// time.
        /// </summary>
        public delegate void VoidDelegate(object userData);
        /// <summary>
        /// Asked before the next queued step once the time budget is spent; returning true lets
        /// that step run in the same call instead of the next frame.
        /// </summary>
        public delegate bool BoolDelegate();

        /// <summary>
        /// Keys that select which queue an enqueue, start, stop or force call targets; each module
        /// keeps at most one queue per key.
        /// </summary>
        public enum InitQueueType
        {
            NONE = 0,
            TemplateComplex_Base,
            TemplateComplex_Sub1,
            TemplateComplex_Sub2,
            TemplateComplex_Sub3,
            WinUI_WuJiangModel,
            BuZhenUI,
            LoadingUI_JJC,
            ChaKanWuJiangUI,
            HunsiEnterUI,
            GuanKaUI_Scene,
            GongHuiUI_Scene,
            KuangDongUI_Scene,
            Arena_ZhanBao,
            /// <summary>
            /// Members after COUNT continue numbering from it, so COUNT is 14 while the last member
            /// is 19, and it does not give the number of members.
            /// </summary>
            COUNT,

            HreoXiangXiPanle,
            GetNewHeroUI,

            ZJrewardShowUI,

            HreoXiangXiPanle1,
            LimitShenJiang,
            

        }
        /// <summary>
        /// One queued step: the callback, its optional predicate for overrunning the budget, and
        /// the argument passed when it runs.
        /// </summary>
        public class VoidDelegateInfo
        {
            public VoidDelegate mDelegate;
            /// <summary>
            /// Read for the entry about to run, not the one just finished; null counts as false.
            /// </summary>
            public BoolDelegate mForceNextQueueExcuteImmediate;
            public object mUserData;
            public VoidDelegateInfo(VoidDelegate _delegate, BoolDelegate forceNextQueueExcuteImmediate, object userData)
            {
                mDelegate = _delegate;
                mForceNextQueueExcuteImmediate = forceNextQueueExcuteImmediate;
                mUserData = userData;
            }
        }

        /// <summary>
        /// One queue per InitQueueType, created on the first enqueue for that type; nothing in this
        /// class removes queues or their entries.
        /// </summary>
        private Dictionary<InitQueueType, InitQueueModule> mAllInitQueueModule = new Dictionary<InitQueueType, InitQueueModule>();
        /// <summary>
        /// Runs its steps in order across frames: Star registers it with the manager, each Execute
        /// runs steps until the time budget is exceeded, and it stops itself once the last step has
        /// run.
        /// </summary>
        public class InitQueueModule
        {
            public List<VoidDelegateInfo> mInitQueues = new List<VoidDelegateInfo>();
            public InitQueueType mType;
            /// <summary>
            /// Index of the next step to run; Star resets it to 0 and Stop pushes it past the end.
            /// </summary>
            public int mExecuteQueueIndex;
            /// <summary>
            /// Seconds spent in steps since the last reset; it is zeroed by Star and whenever
            /// Execute yields to the next frame.
            /// </summary>
            private float InitQueueTime;
            /// <summary>
            /// Budget in seconds per Execute call, 0.08 by default; EnqueueInitQueue sets it only
            /// when it creates the module.
            /// </summary>
            public float mForceNextFrameTimeDelta = 0.08f;
            /// <summary>
            /// Timestamp taken just before the current step, used to measure how long that step
            /// ran.
            /// </summary>
            private float InitQueueTimeDelta;
            /// <summary>
            /// True while registered with the manager; guards Star and Stop against repeated calls.
            /// </summary>
            public bool mStar;
            /// <summary>
            /// Restarts from the first entry even if the queue ran before, so every entry runs
            /// again; no step runs here, the first runs on the manager's next Update or a
            /// ForceExecuteInitQueue call.
            /// </summary>
            public void Star()
            {
                if (!mStar)
                {
                    mExecuteQueueIndex = 0;
                    InitQueueTime = 0.0f;
                    Singleton<NewUIModulesManager>.GetSingleton().RegistInitQueue(this);
                    mStar = true;
                }

            }
            public void Stop()
            {
                if (mStar)
                {
                    // Count + 1 keeps the while loop in Execute from running and also fails the
                    // equality check at its end, so an Execute after Stop does nothing and does
                    // not call Stop again.
                    mExecuteQueueIndex = mInitQueues.Count + 1;
                    Singleton<NewUIModulesManager>.GetSingleton().UnRegistInitQueue(this);
                    mStar = false;
                }

            }
            /// <summary>
            /// Example with the 0.08 budget and three steps of 0.05 s each: after the first the
            /// total is 0.05, so the second runs; the total is then 0.10, and if the third entry's
            /// predicate is null or false the total resets and the call returns, leaving the third
            /// step for the next frame, where it runs and the queue stops.
            /// </summary>
            public void Execute()
            {
                // Compared against the live Count, so steps enqueued while a queue is running are
                // picked up in the same run.
                while (mExecuteQueueIndex < mInitQueues.Count)
                {

                    InitQueueTimeDelta = Time.realtimeSinceStartup;
                    // If a step throws, the exception leaves Execute before the index advances, so
                    // while the module stays registered the next Execute retries that same step.
                    mInitQueues[mExecuteQueueIndex].mDelegate(mInitQueues[mExecuteQueueIndex].mUserData);
                    mExecuteQueueIndex++;
                    InitQueueTime += Time.realtimeSinceStartup - InitQueueTimeDelta;

                    // The budget is checked only when another step remains, so finishing the last
                    // step never yields to the next frame.
                    if (InitQueueTime > mForceNextFrameTimeDelta && mExecuteQueueIndex < mInitQueues.Count)
                    {
                        // If the predicate returns true the loop continues without resetting the
                        // total, so every later step is checked again against the already exceeded
                        // budget.
                        if (mInitQueues[mExecuteQueueIndex].mForceNextQueueExcuteImmediate == null
                            || (mInitQueues[mExecuteQueueIndex].mForceNextQueueExcuteImmediate != null
                            && !mInitQueues[mExecuteQueueIndex].mForceNextQueueExcuteImmediate()))
                        {
                            InitQueueTime = 0.0f;
                            break;
                        }
                    }

                }
                // Reached only when every step has run; after a break the index is below Count and
                // the module stays registered.
                if(mExecuteQueueIndex == mInitQueues.Count)
                {
                    Stop();
                }
            }
        }

        /// <summary>
        /// Appends a step to the queue for type, creating the queue with the given budget on first
        /// use; a later call with another budget leaves the first one in place.
        /// </summary>
        protected void EnqueueInitQueue(InitQueueType type, VoidDelegate _delegate, BoolDelegate forceNextFrame = null, object userData = null, float forceNextFrameTimeDelta = 0.08f)
        {
            if (!mAllInitQueueModule.ContainsKey(type))
            {
                InitQueueModule module = new InitQueueModule();
                module.mType = type;
                module.mForceNextFrameTimeDelta = forceNextFrameTimeDelta;
                module.mInitQueues = new List<VoidDelegateInfo>();
                mAllInitQueueModule.Add(type, module);
            }
            mAllInitQueueModule[type].mInitQueues.Add(new VoidDelegateInfo(_delegate, forceNextFrame, userData));

        }

        /// <summary>
        /// Does nothing if no step was ever enqueued for type, or if that queue is already started.
        /// </summary>
        public void StartInitQueue(InitQueueType type)
        {
            if (mAllInitQueueModule.ContainsKey(type))
            {
                mAllInitQueueModule[type].Star();
            }
        }
        public void StopInitQueue(InitQueueType type)
        {
            if (mAllInitQueueModule.ContainsKey(type))
            {
                mAllInitQueueModule[type].Stop();
            }
        }
        /// <summary>
        /// Runs one budgeted batch now instead of waiting for the manager's Update; it may still
        /// leave steps for later frames, and does nothing unless the queue was started.
        /// </summary>
        public void ForceExecuteInitQueue(InitQueueType type)
        {
            if (mAllInitQueueModule.ContainsKey(type))
            {
                InitQueueModule module = mAllInitQueueModule[type];
                if (module.mStar)
                {
                    module.Execute();
                }
            }
        }


        /// <summary>
        /// Adds this module to the manager's per-frame list so its Update override is called;
        /// repeated calls add it once.
        /// </summary>
        protected void RegistUpdate()
        {
            Singleton<NewUIModulesManager>.GetSingleton().RegistUpdate(this);
        }
        protected void UnRegistUpdate()
        {
            Singleton<NewUIModulesManager>.GetSingleton().UnRegistUpdate(this);
        }
        /// <summary>
        /// Called by the manager each frame, after all started init queues have run, and only while
        /// this module is registered.
        /// </summary>
        public virtual void Update(float deltaTime) { }

        /// <summary>
        /// True only in the open state; every other state reads as not open.
        /// </summary>
        public bool IsOpen
        {
            get
            {
                return mState == UIModulesState.open;
            }
        }

        public UIModulesState mState;
        public UI2DBase mUI2DBase;

        public abstract void Init();
        public abstract void UnInit();
        public abstract void Close();
        /// <summary>
        /// When true, the manager calls Close on this module on scene-exit or game-state events;
        /// set false to keep it open across those.
        /// </summary>
        public bool mChangeSceneClose = true;

        /// <summary>
        /// Reports the open to the guide-line system unless the logical UI name contains the
        /// exclude key; mUI2DBase must be set beforehand or this dereference fails.
        /// </summary>
        public virtual void OpenPost()
        {
            if (!mUI2DBase.LogicUIName.Contains(GuideManager.ExcludeKeyName))
            {
                Singleton<GuideLineManager>.GetSingleton().GuideLineTrigger(TriggerType.UIValid, "Open", mUI2DBase.LogicUIName);
            }
        }
        /// <summary>
        /// Takes the logical name as an argument rather than reading mUI2DBase, which a subclass
        /// may already have destroyed; every close is reported, with no exclude-key check.
        /// </summary>
        public virtual void ClosePost(string logicUIName = "")
        {
            Singleton<GuideLineManager>.GetSingleton().GuideLineTrigger(TriggerType.UIValid, "Close", logicUIName);
        }

    }


    /// <summary>
    /// Ties a piece of UI under a root GameObject to its owning module; the base Destory only drops
    /// both references and does not destroy the GameObject.
    /// </summary>
    public class SubBaseUI : IComponent
    {
        public BaseUI mBaseUI;
        public GameObject mRoot;
        public SubBaseUI(BaseUI baseUI, GameObject root)
        {
            mBaseUI = baseUI;
            mRoot = root;
        }
        public virtual void Destory()
        {
            mRoot = null;
            mBaseUI = null;
        }
    }

    /// <summary>
    /// Owns the module instances and drives them each frame: Update runs the started init queues,
    /// then the registered modules' Update.
    /// </summary>
    public class NewUIModulesManager : Singleton<NewUIModulesManager>
    {
        private EventReceiver mEventHandle;
        private bool mPreLoadBaseUIAssets =false;
        /// <summary>
        /// Must run before any GetUIModules call; each InitUI adds, indexes and initializes one
        /// module in the order listed, so a module's Init can reach through GetUIModules only the
        /// modules listed above it.
        /// </summary>
        public void Init()
        {
            mEventHandle = new EventReceiver(OnEvent);
            // Both events are routed to OnEvent, which runs the scene-change close pass.
            mEventHandle.RegisterEvent(EEventName.EN_GAMETATE_EXIST);
            mEventHandle.RegisterEvent(EEventName.EN_UNITY_EXIT_CURSCENE);

            // Adding a second instance of a type already listed throws from the dictionary after
            // it was added to the list, and the rest of Init does not run.
            InitUI(new TemplateNULL());
            InitUI(new TemplateList());
            InitUI(new TemplateToggle());
            InitUI(new TemplateComplexUseInitQueue());
            InitUI(new LoginSystem());
            InitUI(new LoginChoiceServerUI());
            InitUI(new TopUI());
            InitUI(new PauseUI());
            InitUI(new PVEBattleUI());
            InitUI(new PVEBattle2UI());
            InitUI(new WinUI());
            InitUI(new FailUI());
            InitUI(new PlayUIEffect());
            InitUI(new ArenaBattleUI());
            InitUI(new ArenaOBattleUI());
            InitUI(new ArenaMainUI());
            InitUI(new ArenaLeisureMode());
            InitUI(new ArenaEnter());
            InitUI(new ArenaFindPlayerUI());
            InitUI(new ArenaBattleReport());
            InitUI(new ArenaPrizeUI());
            InitUI(new ArenaPrizeDialog());
            InitUI(new ArenaStageInfoUI());
            InitUI(new BaoXiangAwardUI());
            InitUI(new PrizeDialog());
            InitUI(new ArenaCalledTemple());
            InitUI(new ArenaStageUpUI());
            InitUI(new PVPShowInfoUI());
            InitUI(new PVPResult());
            InitUI(new LastTimeNoLimitJiHuo());

            InitUI(new CloseOpenDoor());
            InitUI(new RankListMainUI());
            InitUI(new WuJiangCaoZuoUI());
            InitUI(new BuZhenUI());
            InitUI(new BuZhenWuJiangContainerUI());
            
            InitUI(new PyxAndFuWenConfigUI());
            
            InitUI(new PyxSmeltUI());
            InitUI(new ZhanDouTongJiUI());
            InitUI(new TreasureRewardUI());
            InitUI(new ZhangJieUI());
            InitUI(new NewZhangJieUI());
            InitUI(new GuanKaXiangXiUI());
            
            InitUI(new MultiPlayerFBDatingUI());
            InitUI(new MultiPlayerHouseUI());
            InitUI(new MultiPlayerFBInviteUI());
            InitUI(new TeamBattleUI());
            InitUI(new ChaKanWuJiangUI());
            InitUI(new WuJiangMainPlan());
            InitUI(new BuyPlayTimesUI());
            InitUI(new SaoDangDialog());
            InitUI(new SaoDangOnceDialog());
            InitUI(new ParkourBattleUI());

            InitUI(new IndicateUI());
            InitUI(new PVEBattleInfoUI());
            InitUI(new MuBiaoTipsObjUI());
            InitUI(new HuoQuTuJingUI());
            InitUI(new SystemAnnouncement());
            InitUI(new InteractChatSystem());
            InitUI(new ShowFirstWuJiangUI());
            InitUI(new ArenaFightShuomingUI());
            InitUI(new NewFunctionOpenUI());
            InitUI(new ModeZhanShiUI());
            InitUI(new PVEPVPTypePromptUI());
            InitUI(new PromptGuideUI());
            InitUI(new NaviUI());
            InitUI(new ChangeWuJiangUI());
            InitUI(new KuaiSuSaoDang());
            InitUI(new JJCJiaoXueMainUI());
            InitUI(new LoadingUI());
            InitUI(new ZhangeJieEndUI());
            InitUI(new TargetUnitDirUI());
            InitUI(new NewLevelUpUI());
            InitUI(new KillAllEventCountFrameUI());
            InitUI(new KillAllEventCountTimeUI());
            InitUI(new NoticeSystem());
            InitUI(new MapUI());
            InitUI(new ShiLianMainUI());
            InitUI(new ShiLianQiFuUI());
            InitUI(new ShiLianQuanFuShouTongUI());
            InitUI(new ShiLianShouCiJiangLiUI());
            InitUI(new ShiLianChuangZhaoJiLuUI());
            InitUI(new ShiLianSaoDangUI());
            InitUI(new ShiLianSaoDangResultUI());

            InitUI(new TiaoGuoGuideUI());
            InitUI(new JiNengXiangXiUI());
            InitUI(new HuaZhiXuanZeUI());
            InitUI(new GuideUI_DelayNotify());
            InitUI(new AutoNaviUI());
            InitUI(new RoleLevelupUI());
            InitUI(new BuyGoodsUI());
            InitUI(new JieyinUI());
            InitUI(new HunsiEnterUI());
            
            InitUI(new JinjieLevelUpUI());           
            InitUI(new JinjiePintuUI());
            InitUI(new KengWeiEquipmentUI());
            InitUI(new EquipmentJuexingUI());
            InitUI(new JuexingSucceedUI());
            InitUI(new EqJinjieSucceedUI());
            InitUI(new SuitActiveUI());
            InitUI(new KengweiAttriUI());
            InitUI(new FuWenUI());
            InitUI(new FuwenJiasuUI());
            InitUI(new KengWeiFuwenUI());
            InitUI(new KengWeiFwAttri());
            InitUI(new OpenGamePlayNewUI());
            InitUI(new PaiMaiHangUIcs());
            InitUI(new PaimaiGoodsXiangxi());
            InitUI(new QuxiaoPaimaiUI());
            InitUI(new PaimaiJingjiaUI());
            InitUI(new JiageGengxinUI());
            InitUI(new MailSystem());
            
            InitUI(new PlayerLevelUpUI());
            InitUI(new HunsiWujiangAtt());
            InitUI(new ArenaBiaoqingUI());
            
            InitUI(new WuJiangRongQi());
            InitUI(new HeroDetailPanle());
            InitUI(new ShuXingJieShao());
            InitUI(new StarUpSuccessfulUI());
            InitUI(new WanNengCardChange());
            InitUI(new KengWeiEquipmentQiangHua());
            InitUI(new KengWeiEpQiangHuaSuccess());
            InitUI(new EquipmentStarUpUI());
            InitUI(new EquipmentStarUpSuccess());
            InitUI(new EquipJiaGuByZuanshi());
            
            InitUI(new NewDaTingMainUISystem());
            InitUI(new PopTiShiUI());
            InitUI(new NELYSystemUI());
            InitUI(new NELYPaiHangUI());
            InitUI(new NELYFailUI());
            InitUI(new NELYWinUI());
            InitUI(new NELYShangDianUI());
            InitUI(new DaZhuangBattleUI());
            InitUI(new ZhaoChaBattleUI());
            InitUI(new NELYZhaoChaDuiBi());
            InitUI(new NELYRewardUI());
            InitUI(new ChatSystem());
            InitUI(new ChatHeadInfo());
            InitUI(new ChatButtonAndTipsUI());
            
            InitUI(new FriendSystem());
            InitUI(new NewTaskSystem());
            InitUI(new HuoYueBaoXiangRewardUI());
            InitUI(new TianFuSystemUI());
            InitUI(new TianFuXiLianUI());
            InitUI(new TianFuXinYangTipsUI());
            InitUI(new BuyTiLiUI());
            InitUI(new DianJinShouUI());
            InitUI(new YingXiongTuanUI());            

            InitUI(new BattlefieldEnterUI());
            InitUI(new BattlefieldMatchUI());
            InitUI(new ZhanCalvaLinttleUI());
            InitUI(new BattlefieldMarkPanle());
            InitUI(new BattlefieldFuHuo());
            InitUI(new BattlefieldWinUI());
            InitUI(new UnionTaskUI());           
            
            InitUI(new KengWeiPeiYang());
            InitUI(new ArenaShopUI());
            InitUI(new BattlefieldWaitingUI());
            InitUI(new QieCuoWaittingUI());
            
            InitUI(new FindPlayerDetileInfo());
            
            
            InitUI(new FirstChargeActivityUI());
            InitUI(new LimitShenJiangActivityUI());
            InitUI(new LimitShenJiangRewardUI());
            InitUI(new LiBaoTuiSong());
            InitUI(new CommonShopUI());
            InitUI(new CallCradUI());
            InitUI(new HeroCardList());
            InitUI(new CallSuccessUI());
            InitUI(new GetNewHeroUI());
            InitUI(new WarningUI());
            InitUI(new HeiShiUI());
            InitUI(new DrawBaoXiangSuccessUI());
            InitUI(new CheckMyTicketsUI());
            InitUI(new HuoJiangListUI());
            InitUI(new GuideUI());
            InitUI(new OpenGamePlayUI());


            InitUI(new KengWeiPyxInlayUI());
            InitUI(new KengWeiPyxInlayInfo());
            InitUI(new PyxPackage());
            InitUI(new PyxComposeUI());
            InitUI(new PyxMakingDialog());
            InitUI(new BatchFenJieUI());
            InitUI(new FirstGetNewHeroUI());
            InitUI(new FirstInGameCallSuccessUI());
            InitUI(new ZJrewardShowUI());
            InitUI(new CallCardPoolLevelUpUI());
            InitUI(new RiChangActivityUI());
            InitUI(new ZDFBListUI());
            InitUI(new NewBagSystemUI());
            InitUI(new NewBagOnClickUI());

            InitUI(new OutDoorBattleUI());
            InitUI(new OutDoorMainUI());
            InitUI(new OutDoorDieUI());
            InitUI(new OutDoorRewardUI());
            InitUI(new CallCardMovieUI());
            InitUI(new NewVIPUISystem());
            InitUI(new HunSiCaoZuo()); 
            InitUI(new SelectUnionIcon());
            InitUI(new AllQiangHuaUI());
            InitUI(new CheckSuitInfoUI());
            InitUI(new UnionZhiYuan());
            InitUI(new ChangeUnionIcon());            
            InitUI(new UnionDaTing());
            InitUI(new CreatUnionUI());
            InitUI(new ChangeUnionName());
            InitUI(new UnionYouJian());
            InitUI(new UnionShenHeUI());
            InitUI(new SetUnionLimitUI());
            InitUI(new UnionRenMing());
            InitUI(new UnionRiZhi());
            InitUI(new UnionHuZhu());
            InitUI(new UnionChengYuanInfo());
            InitUI(new UnionGongGao());
            
            InitUI(new TiShengUI());
            
            InitUI(new UnionChangJingUI());
            InitUI(new UnionJuanXian());
            InitUI(new UnionJianZhuJiaSuDiaLog());
            InitUI(new ZhanDouXiangXiUI());
            InitUI(new BaoDianCommonUI());
            InitUI(new TeamLevelUpUI());
            InitUI(new UnionCaiKuangPaiHang());
            InitUI(new UnionTuXiList());
            InitUI(new UnionKuangChang());
            InitUI(new UnionKDChangJingUI());
            InitUI(new UnionKDZYSW());
            InitUI(new UnionTuXiFailUI());
            InitUI(new SevenDaysPartyUI());
            InitUI(new NewTiShiForJQandRWUI());
            InitUI(new CheckContinueRewardUI());
            InitUI(new NewActListUI());
            InitUI(new UpdateWJFightPowerUI());
            InitUI(new JJCBaoXiangRetUI());
            InitUI(new MeiRiZheKouGouMaiUI());
            InitUI(new JuBaoPengUI());
            InitUI(new FightPowRankActivityUI());
            InitUI(new CallCardSupplicaltionUI());

            InitUI(new XiaGuXianFengMatchUI());
            InitUI(new XiaGuXianFengBattleUI());
            InitUI(new XiaGuXianFengWaitingUI());
            InitUI(new XiaGuXianFengWinUI());
            InitUI(new XiaGuXianFengMarkPanle());
            InitUI(new HeroDiscussUI());
            InitUI(new NewVipTeQuanUI());
            InitUI(new UsRdTipsUI());
            InitUI(new GoodsComposeUI());
            InitUI(new ActivityNextLoginPrizeUI());
            InitUI(new XinShouTeQuanActivityUI());
            InitUI(new XinShouTeQuanPrizeUI());
            InitUI(new HongZuanShopUI());
            InitUI(new YKGouMaiUI());
            InitUI(new NELYGouMaiUI());
            InitUI(new ZhuDangUI());
            InitUI(new BeStrongerUI());
            InitUI(new DrawPrizeDialog());
            InitUI(new JJCPaiMingJiangLiUI());
            InitUI(new JJCPaiMingPVPUI());
            InitUI(new JJCPaiMingChoiceDuiShou());
            InitUI(new JJCPaiMingGouMaiUI());
            InitUI(new JJCPaiMingZhenRongUI());
            InitUI(new JJCPaiMingFanPaiUI());
            InitUI(new NELYMenPiaoGouMai());
            string ss = CommonUtils.JinBiName;
            // The scan runs on a separate lowest-priority thread so the main thread is not held
            // while every type in the assembly is walked; it reads no manager state.
            System.Threading.Thread thread = new System.Threading.Thread(() =>
            {
                System.DateTime start = System.DateTime.Now;
                System.Type[] allTypes = System.Reflection.Assembly.GetExecutingAssembly().GetTypes();
                for (int i = 0; i < allTypes.Length; i++)
                {
                    System.Type type = allTypes[i];
                    // Only the direct base type's name is tested: exactly BaseUI or SubBaseUI, or
                    // containing Controller, Unit or Player, plus types named PlayState or Unit; a
                    // class two levels below BaseUI matches only if its own base's name fits.
                    if ((type.BaseType != null && type.BaseType.Name != null && (type.BaseType.Name.Equals("BaseUI") || type.BaseType.Name.Equals("SubBaseUI") || type.BaseType.Name.Contains("Controller") || type.BaseType.Name.Contains("Unit") || type.BaseType.Name.Contains("Player")))
                        || type.Name.Equals("PlayState") || type.Name.Equals("Unit"))
                    {
                        // DeclaredOnly limits this to methods each matched type defines itself,
                        // public or not, so inherited methods are reached only through their
                        // declaring type.
                        System.Reflection.MethodInfo[] methods = type.GetMethods(System.Reflection.BindingFlags.NonPublic |
        System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public |
        System.Reflection.BindingFlags.DeclaredOnly);
                        for (int j = 0; j < methods.Length; j++)
                        {
                            System.Reflection.MethodInfo method = methods[j];
                            // Generic and abstract methods are skipped because they have no single
                            // concrete body to get a pointer for.
                            if (!method.IsGenericMethod && !method.IsGenericMethodDefinition && !method.IsAbstract)
                            {
                                try
                                {
                                    System.RuntimeMethodHandle handle = method.MethodHandle;
                                    // The returned pointer is discarded; only the runtime's
                                    // preparation of the method's code for this call is used.
                                    handle.GetFunctionPointer();
                                }
                                catch (Exception ex)
                                {
                                    // A failure on one method is logged with its name and type,
                                    // and the scan continues with the next.
                                    UnityEngine.Debug.LogWarning(method.Name + "|" + method.ReflectedType.ToString() + "|" + ex.ToString());
                                }
                            }
                        }
                    }
                }
                UnityEngine.Debug.LogWarning("PrepareMethod Finish : " + ((System.DateTime.Now - start).Milliseconds * 1000));
            });
            thread.Priority = System.Threading.ThreadPriority.Lowest;
            thread.Start();
        }
        /// <summary>
        /// Calls UnInit on each module in creation order and empties the list, so a later
        /// ChangeSceneClose reaches none; mAllUIModule keeps its entries, so GetUIModules still
        /// returns the uninitialized instances.
        /// </summary>
        public void UnInit()
        {
            for (int i = 0; i < mAllUIModuleList.Count; i++)
            {
                mAllUIModuleList[i].UnInit();
            }
            mAllUIModuleList.Clear();
            mEventHandle = null;
        }
        /// <summary>
        /// Started init queues, added by Star and removed by Stop; each appears at most once.
        /// </summary>
        List<BaseUI.InitQueueModule> mAllExecuteInitQueueModule = new List<BaseUI.InitQueueModule>();
        List<BaseUI> mAllUpdate = new List<BaseUI>();



        private void InitUI(BaseUI baseUI)
        {
            mAllUIModuleList.Add(baseUI);
            // Keyed by runtime type, so each concrete module class can be added only once.
            mAllUIModule.Add(baseUI.GetType(), baseUI);
            baseUI.Init();
        }
        private List<BaseUI> mAllUIModuleList = new List<BaseUI>();
        private Dictionary<Type, BaseUI> mAllUIModule = new Dictionary<Type, BaseUI>();
        private List<EEventName> mAllUIModuleEvent = new List<EEventName>();

        /// <summary>
        /// Exact-type lookup: asking for a base class or an unregistered type returns null rather
        /// than a derived instance.
        /// </summary>
        public T GetUIModules<T>() where T : BaseUI
        {
            T ret = null;
            if (mAllUIModule.ContainsKey(typeof(T)))
            {
                ret = mAllUIModule[typeof(T)] as T;
            }
            return ret;
        }

        public void RegistInitQueue(BaseUI.InitQueueModule moudle)
        {
            if (!mAllExecuteInitQueueModule.Contains(moudle))
            {
                mAllExecuteInitQueueModule.Add(moudle);
            }
        }
        public void UnRegistInitQueue(BaseUI.InitQueueModule moudle)
        {
            if (mAllExecuteInitQueueModule.Contains(moudle))
            {
                mAllExecuteInitQueueModule.Remove(moudle);
            }
        }

        public void RegistUpdate(BaseUI ui)
        {
            if (!mAllUpdate.Contains(ui))
            {
                mAllUpdate.Add(ui);
            }
        }
        public void UnRegistUpdate(BaseUI ui)
        {
            if (mAllUpdate.Contains(ui))
            {
                mAllUpdate.Remove(ui);
            }
        }
        /// <summary>
        /// Init queues run before module updates, so steps a queue finishes this frame are already
        /// done when the same frame's Update overrides run.
        /// </summary>
        public void Update(float deltaTime)
        {

            for (int i = 0; i < mAllExecuteInitQueueModule.Count; i++)
            {
                mAllExecuteInitQueueModule[i].Execute();
            }

            for (int i = 0; i < mAllUpdate.Count; i++)
            {
                mAllUpdate[i].Update(deltaTime);
            }

        }
        /// <summary>
        /// Closes, in creation order, every module whose mChangeSceneClose is true; each Close
        /// override must cope with being called when its module is not open.
        /// </summary>
        public void ChangeSceneClose()
        {
            for (int i = 0; i < mAllUIModuleList.Count; i++)
            {
                if (mAllUIModuleList[i].mChangeSceneClose)
                {
                    mAllUIModuleList[i].Close();
                }
            }
        }
        /// <summary>
        /// Both subscribed events lead to the same close pass; the handler returns true for every
        /// event.
        /// </summary>
        bool OnEvent(Event evt)
        {
            EEventName eventId = evt.GetName();
            if (eventId == EEventName.EN_UNITY_EXIT_CURSCENE || eventId == EEventName.EN_GAMETATE_EXIST)
            {
                ChangeSceneClose();
            }
            return true;
        }
        /// <summary>
        /// Loads the listed atlases and prefabs synchronously, once per manager; the flag is set
        /// only after all loads, so if one throws, the next call repeats them all.
        /// </summary>
        public void PreLoadBaseUIAssets()
        {
            if(!mPreLoadBaseUIAssets)
            {
                ResourceControl.ResourceManager.loadImmediate("JiChuTuBiao", typeof(UIAtlas), ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);
                ResourceControl.ResourceManager.loadImmediate("JiChuTuBiao2", typeof(UIAtlas), ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);
                ResourceControl.ResourceManager.loadImmediate("JiChuTuBiao3", typeof(UIAtlas), ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);

                ResourceControl.ResourceManager.loadImmediateCareLocal("GuideUI", typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);
                ResourceControl.ResourceManager.loadImmediateCareLocal("GuideUI_AoYi", typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);
                ResourceControl.ResourceManager.loadImmediateCareLocal("GuideUI_FeiValue", typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);
                ResourceControl.ResourceManager.loadImmediateCareLocal("GuideUI_JiHuo_SelectWJ", typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);
                ResourceControl.ResourceManager.loadImmediateCareLocal("GuideUI_JinJie_Hua", typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);
                ResourceControl.ResourceManager.loadImmediateCareLocal("GuideUI_JinJie_Tuo", typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);
                ResourceControl.ResourceManager.loadImmediateCareLocal("GuideUI_QieHuan", typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);
                ResourceControl.ResourceManager.loadImmediateCareLocal("GuideUI_ShanXian", typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);
                ResourceControl.ResourceManager.loadImmediateCareLocal("GuideUI_ShanXian_XuanQu", typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);
                ResourceControl.ResourceManager.loadImmediateCareLocal("GuideUI_YaoGan", typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1);

                mPreLoadBaseUIAssets = true;
            }
        }
    }
}
