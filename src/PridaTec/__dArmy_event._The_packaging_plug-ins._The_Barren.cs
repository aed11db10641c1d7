/*
 * Runs the formation screen: a 3D stage with up to five hero models and a scrolling strip of hero
 * cards, where the player drags cards or seated heroes onto slots. Open creates the per-session
 * state in NonPersistenLogicMember, sorts the cards, works out which slots are unlocked and builds
 * the stage. CreateScene1 runs directly and the remaining steps run through an init queue set up
 * once in Init. Drag handlers only post EN_BuZhen_WJCard_DropFinish, and OnEvent applies the move,
 * rebuilds models and uploads the formation. Close tears everything down, and the session object
 * uploads the formation once more as it is dropped.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// mState gates most entry points: Open returns at once when already open, Close only acts when
    /// open, and WrapCallBack and RefreshEmBattle ignore calls in any other state.
    /// mNonPersistenLogicMember exists only between Open and Close, so every handler that reads it
    /// relies on being reached inside that window.
    /// </summary>
    public class BuZhenUI : BaseUI
    {
        private string mUIName = "BuZhenUI";

        private string mFightPowerLabel = "TotalFightValue/Value";

        private string mFeiValue = "FeiValue/Value";

        private string mWrapName = "Root/Scroll View/Wrap";

        private string mWJItem = "SelectWJCardItem";
        /// <summary>
        /// Slot widgets EmPos_1 to EmPos_5. WuJiangPosOnClick, the drag handlers and the hover
        /// checks get the slot number back by stripping "EmPos_" from the object name and calling
        /// Convert.ToInt32, so these objects must keep exactly this naming.
        /// </summary>
        private string mEMPos = "EmPos/EmPos_{0}";
        /// <summary>
        /// {0} is the slot number 1 to 5, as it is for the lock, lock-level and unlock-particle
        /// paths below; RefreshTiShi toggles this hint per slot.
        /// </summary>
        private string mTiShi = "Pos/{0}/TiShi";

        private string mLockLevel = "Pos/{0}/Lock/LockLevel";

        private string mLocl = "Pos/{0}/Lock";

        /// <summary>
        /// Particle host for the one-time unlock effect that Open starts for a slot newly listed in
        /// the ZRJS player variable.
        /// </summary>
        private string mUnLockParticle = "PosParticle/{0}";


        //地板
        private string mDiBan = "DiBan";

        //人数显制
        private string mXianZhiRenShu = "RenShuXianZhi";
        //卡组方案
        private string mKaZuFangAn = "KaZuFanAn/Node";
        /// <summary>
        /// {0} is the deck number 1 to 3. KaZuFangAnOnClick reads the clicked object's name back as
        /// this number, so the child objects must be named "1", "2" and "3".
        /// </summary>
        private string mKaZuFangAnIndex = "KaZuFanAn/Node/{0}";




        //UI五将
        private string mWJCardRoot = "Root";
        private string mWJCardScrollView = "Root/Scroll View";
        /// <summary>
        /// {0} is 1 to 3. RefreshLeftRightButtonCard fills left item 1 with the card just before
        /// the visible window, item 2 with the one before that, and so on; the right items mirror
        /// this after the window.
        /// </summary>
        private string mWJCardLeftItem = "Root/Left/{0}/WJCardItem";
        private string mWJCardRightItem = "Root/Right/{0}/WJCardItem";
        /// <summary>
        /// Drag surface over the card area whose drag events are forwarded to the scroll view by
        /// HelpOnScrollStar, HelpOnScroll and HelpOnScrollEnd.
        /// </summary>
        private string mWJCardDragWeight = "Root/DragWidget";
        private string mWJCardItemPingZhi = "PingZhi";
        private string mWJCardItemIcon = "Icon";
        private string mWJCardItemLeiXing = "LeiXing";
        private string mWJCardItemName = "Name";
        private string mWJCardItemFeiValue = "Fei/Value";
        private string mWJCardItemLevelValue = "Level/Value";
        /// <summary>
        /// Marker shown on a card when its hero is already seated in the current formation;
        /// RefreshWJCard sets it from ContainWuJiang.
        /// </summary>
        private string mWJCardItemYiShangZheng = "YiShangZheng";
        private string mWJCardItemXianMian = "XianMian";
        /// <summary>
        /// Marker shown when mBuZhenProperty flags the hero as invalid for this formation; the same
        /// flag greys the icon and disables dragging.
        /// </summary>
        private string mWJCardItemJingYong = "JingYong";

        //班面参数
        //饰品，符文
        private string mPyxAndFuWen = "PyxAndFuWen";
        /// <summary>
        /// Red-point hint under the accessory/rune entry; Open registers it with TipsForPyxEnter
        /// and Close unregisters it.
        /// </summary>
        private string mPyxAndFuWenTiShi = "PyxAndFuWen/TiShi";
        //天赋
        private string mTianFuNode = "TianFuChoice";
        private string mNowTianFuName = "TianFuChoice/NowTianFu";
        private string mExchangeBtn = "TianFuChoice/ExchangeBtn";
        /// <summary>
        /// Talent panel toggled by the exchange button: OnOpenTianFuPanel shows it while the toggle
        /// is false, and the talent-changed event hides it again.
        /// </summary>
        private string mTianFuPanel = "TianFuChoice/Panel/DiBan";
        private string mTianFuTable = "TianFuChoice/Panel/DiBan/Table";
        /// <summary>
        /// {0} is the 1-based position of an entry in the player's mMsgStarList. ExChangeTianFu
        /// parses a trigger's parent name as this number and sends it minus one, so the table
        /// children must be named "1", "2" and so on.
        /// </summary>
        private string mTianFuJieDianName = "TianFuChoice/Panel/DiBan/Table/{0}";
        private string mTianFuAttr = "TianFuChoice/Panel/DiBan/Table/{0}/TianFuAttr";
        private string mXuanZhong = "TianFuChoice/Panel/DiBan/Table/{0}/XuanZhong";
        private string mTriggerSprite = "TianFuChoice/Panel/DiBan/Table/{0}/Trigger";
        
        /// <summary>
        /// Node shown only for FORMATION_TYPE_TEAM_FB formations (set in Open).
        /// </summary>
        private string mManXun = "ManXun";


        //武将阵地坐标
        private Vector3[] mWuJiangModelPos = new Vector3[] {
		new Vector3(0,0,0),
		new Vector3(0,0,0),
		new Vector3(1.7f,0,-0.8563028f),
		new Vector3(-1.7f,0,-0.8563028f),
		new Vector3(3.3f,0,-1.963089f),
		new Vector3(-3.3f,0,-1.963089f)
	    };
		/// <summary>
		/// Base model scale; CreateWuJiang multiplies it by each hero's WuJiangCfg.mModelScale
		/// before building the model, and mWuJiangModelPos entries are also indexed by slot number.
		/// </summary>
		private Vector3 mWuJiangModelScale = new Vector3(1.0f, 1.0f, 1.0f);

        //变幻关注地阵特效坐标
        private Vector3[] mGuanZhuDizuoEffectPos = new Vector3[] {
		new Vector3(0,0,0),
		new Vector3(0,0,0),
		new Vector3(-1.694f,0, 0.857f),
		new Vector3(1.693f,0,0.857f),
		new Vector3(-3.302f,0,1.965f),
		new Vector3(3.296f,0,1.965f)
	};


        /// <summary>
        /// Per-session state, replaced with a new instance on each Open and set to null at the end
        /// of Close.
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Created once in Init and kept across sessions; its mSpecifiedWuJiangID list is cleared
        /// in Close, so entries added to it only affect the next Open.
        /// </summary>
        public PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Created in Init with OnEvent as its callback and set to null in UnInit;
        /// RegistNonPersistenEvent and UnRegistNonPersistenEvent both go through it.
        /// </summary>
        private EventReceiver mEventReceiver;
      
        /// <summary>
        /// Called at the end of Open and undone in Close, so these events only reach OnEvent while
        /// the screen is open and the session state exists.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_BuZhen_WJCard_DropFinish);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATEKENGWEI);
            mEventReceiver.RegisterEvent(EEventName.EN_FORMATION_UPDATE);
            mEventReceiver.RegisterEvent(EEventName.BATTLEPOWCHANGE);
            mEventReceiver.RegisterEvent(EEventName.EN_TIANFU_EXCANGE_OF_FORMAT);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_BuZhen_WJCard_DropFinish);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATEKENGWEI);
            mEventReceiver.UnregisterEvent(EEventName.EN_FORMATION_UPDATE);
            mEventReceiver.UnregisterEvent(EEventName.BATTLEPOWCHANGE);
            mEventReceiver.UnregisterEvent(EEventName.EN_TIANFU_EXCANGE_OF_FORMAT);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Runs once before any Open. The queued steps are only registered here; when they run they
        /// read mNonPersistenLogicMember, so they depend on Open having created it and on
        /// CreateScene1 having made the scene root they parent to.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            //这里要加到初始化队列
            EnqueueInitQueue(InitQueueType.BuZhenUI, CreateScene2, null, null, 0.08f);
            // Slots are built in the order 1, 2, 4, 3, 5, models first and bases second. Each slot
            // number travels as boxed userData and is turned back into an int by the object
            // overloads of CreateWuJiang and CreateDiZuo. CreateScene2 is queued first because
            // CreateWuJiang parents models to the role root it creates.
            EnqueueInitQueue(InitQueueType.BuZhenUI, CreateWuJiang, null, 1, 0.08f);
            EnqueueInitQueue(InitQueueType.BuZhenUI, CreateWuJiang, null, 2, 0.08f);
            EnqueueInitQueue(InitQueueType.BuZhenUI, CreateWuJiang, null, 4, 0.08f);
            EnqueueInitQueue(InitQueueType.BuZhenUI, CreateWuJiang, null, 3, 0.08f);
            EnqueueInitQueue(InitQueueType.BuZhenUI, CreateWuJiang, null, 5, 0.08f);
            EnqueueInitQueue(InitQueueType.BuZhenUI, CreateDiZuo, null, 1, 0.08f);
            EnqueueInitQueue(InitQueueType.BuZhenUI, CreateDiZuo, null, 2, 0.08f);
            EnqueueInitQueue(InitQueueType.BuZhenUI, CreateDiZuo, null, 4, 0.08f);
            EnqueueInitQueue(InitQueueType.BuZhenUI, CreateDiZuo, null, 3, 0.08f);
            EnqueueInitQueue(InitQueueType.BuZhenUI, CreateDiZuo, null, 5, 0.08f);

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Clears the event receiver, so Open would fail when registering events until Init runs
        /// again.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }


        /// <summary>
        /// Locks the screen so one card can be dragged into one slot. specialCardPos is a 1-based
        /// position among the wrap's cards in on-screen order; specialEmPos becomes the only slot
        /// the drag handlers accept and makes WuJiangPosOnClick ignore clicks. Scrolling is
        /// disabled and TopUI.SetZhuDang(true) is called. OnEvent calls ExitBuZhenState after every
        /// completed drop, which ends this mode.
        /// </summary>
        public void EnetrBuZhenState(int specialCardPos, int specialEmPos)
        {
            mNonPersistenLogicMember.mSpecialEmPos = specialEmPos;
            mNonPersistenLogicMember.mSpecialCardPos = specialCardPos;

            CommonUtils.GetComponent<UIScrollView>(mUI2DBase, mWJCardScrollView).enabled = false;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().SetZhuDang(true);

            GameObject mWrap = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapName).gameObject;
            List<Transform> mChildCardItem = new List<Transform>();
            for (int i = 0; i < mWrap.transform.childCount; i++)
            {
                mChildCardItem.Add(mWrap.transform.GetChild(i));
            }
            // Sorts by localPosition y ascending, then x ascending, so list index follows
            // on-screen placement rather than hierarchy order. Example: cards at (0,0) and (143,0)
            // sort as 0 then 143.
            mChildCardItem.Sort((Transform a, Transform b) =>
            {
                if (a.localPosition.y > b.localPosition.y)
                {
                    return 1;
                }
                else if (a.localPosition.y < b.localPosition.y)
                {
                    return -1;
                }
                else
                {
                    if (a.localPosition.x > b.localPosition.x)
                    {
                        return 1;
                    }
                    else if (a.localPosition.x < b.localPosition.x)
                    {
                        return -1;
                    }
                    else
                    {
                        return 0;
                    }
                }
            });

            for (int i = 0; i < mChildCardItem.Count; i++)
            {
                // Only the card at list index mSpecialCardPos - 1 stays draggable; a value of 0
                // gives -1, which matches no index, so every wrap card is locked.
                mChildCardItem[i].GetComponent<DragDropItem2>().enabled = mNonPersistenLogicMember.mSpecialCardPos - 1 == i;
            }

            // Side cards and slot widgets are locked as well. Drops are still detected through
            // UICamera.hoveredObject in the drag handlers, so the special slot can still receive a
            // card.
            for (int i = 0; i < 3; i++)
            {
                GameObject go1 = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardLeftItem, i + 1));
                go1.GetComponent<DragDropItem2>().enabled = false;
                GameObject go2 = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardRightItem, i + 1));
                go2.GetComponent<DragDropItem2>().enabled = false;
            }

            for (int i = 1; i <= 5; i++)
            {
                DragDropItem2 mDge = CommonUtils.GetComponent<DragDropItem2>(mUI2DBase, string.Format(mEMPos, i));
                mDge.enabled = false;
            }
        }

        /// <summary>
        /// Clears both special positions and restores normal dragging. Wrap and side cards become
        /// draggable unless mBuZhenProperty flags their hero invalid; side cards with no hero in
        /// mCurCardObj are simply enabled. All five slots are enabled, and scrolling returns only
        /// with more than six cards, the same rule Open uses.
        /// </summary>
        public void ExitBuZhenState()
        {
            mNonPersistenLogicMember.mSpecialEmPos = 0;
            mNonPersistenLogicMember.mSpecialCardPos = 0;

            CommonUtils.GetComponent<UIScrollView>(mUI2DBase, mWJCardScrollView).enabled = mNonPersistenLogicMember.mWJCards.Count > 6;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().SetZhuDang(false);

            GameObject mWrap = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapName).gameObject;
            for (int i = 0; i < mWrap.transform.childCount; i++)
            {
                GameObject item = mWrap.transform.GetChild(i).gameObject;

                DragDropItem2 mDge = item.GetComponent<DragDropItem2>();
                // Expects every wrap child to have an entry in mCurCardObj, which RefreshWJCard
                // adds; the dictionary indexer throws KeyNotFoundException for a child without
                // one.
                mDge.enabled = !mNonPersistenLogicMember.mBuZhenProperty.WJInValid(mNonPersistenLogicMember.mCurCardObj[item].Index);
            }

            for (int i = 0; i < 3; i++)
            {
                //左
                GameObject left = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardLeftItem, i + 1));
                WuJiangInfo leftData = null;
                // Side cards hidden by RefreshLeftRightButtonCard were removed from mCurCardObj,
                // so TryGetValue is used here instead of the indexer.
                if (mNonPersistenLogicMember.mCurCardObj.TryGetValue(left, out leftData))
                {
                    DragDropItem2 leftmDge = left.GetComponent<DragDropItem2>();
                    leftmDge.enabled = !mNonPersistenLogicMember.mBuZhenProperty.WJInValid(leftData.Index);
                }
                else
                {
                    DragDropItem2 leftmDge = left.GetComponent<DragDropItem2>();
                    leftmDge.enabled = true;
                }
                //右
                GameObject right = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardRightItem, i + 1));
                WuJiangInfo rightData = null;
                if (mNonPersistenLogicMember.mCurCardObj.TryGetValue(right, out rightData))
                {
                    DragDropItem2 rightmDge = right.GetComponent<DragDropItem2>();
                    rightmDge.enabled = !mNonPersistenLogicMember.mBuZhenProperty.WJInValid(rightData.Index);
                }
                else
                {
                    DragDropItem2 rightmDge = right.GetComponent<DragDropItem2>();                   
                    rightmDge.enabled = true;
                }
            }

            for (int i = 1; i <= 5; i++)
            {
                DragDropItem2 mDge = CommonUtils.GetComponent<DragDropItem2>(mUI2DBase, string.Format(mEMPos, i));
                mDge.enabled = true;
            }
        }

        /// <summary>
        /// Variant for moving a seated hero between two slots. All cards and side cards are locked,
        /// only slots specialEmPos1 and specialEmPos2 keep DragDropItem2 enabled, and only
        /// specialEmPos2 is accepted as a drop target. mSpecialCardPos is left unchanged.
        /// </summary>
        public void EnetrBuZhenState2(int specialEmPos1, int specialEmPos2)
        {
            mNonPersistenLogicMember.mSpecialEmPos = specialEmPos2;

            CommonUtils.GetComponent<UIScrollView>(mUI2DBase, mWJCardScrollView).enabled = false;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().SetZhuDang(true);

            GameObject mWrap = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapName).gameObject;
            List<Transform> mChildCardItem = new List<Transform>();
            for (int i = 0; i < mWrap.transform.childCount; i++)
            {
                mChildCardItem.Add(mWrap.transform.GetChild(i));
            }

            for (int i = 0; i < mChildCardItem.Count; i++)
            {
                mChildCardItem[i].GetComponent<DragDropItem2>().enabled = false;
            }

            for (int i = 0; i < 3; i++)
            {
                GameObject go1 = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardLeftItem, i + 1));
                go1.GetComponent<DragDropItem2>().enabled = false;
                GameObject go2 = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardRightItem, i + 1));
                go2.GetComponent<DragDropItem2>().enabled = false;
            }

            for (int i = 1; i <= 5; i++)
            {
                DragDropItem2 mDge = CommonUtils.GetComponent<DragDropItem2>(mUI2DBase, string.Format(mEMPos, i));
                mDge.enabled = i == specialEmPos1 || i == specialEmPos2;
            }


        }
        /// <summary>
        /// countLimit caps seated heroes: only -1 turns the cap off everywhere, because slot
        /// locking checks &gt; 0 while the drop check and RefreshTiShi compare against -1. WJCards
        /// replaces the player's hero list as the card source when given.
        /// </summary>
        public void Open(NetProto.eFormationType embattleType, int countLimit = -1, List<WuJiangInfo> WJCards = null)
        {
            // A second Open while open is ignored; to switch formations, callers such as
            // KaZuFangAnOnClick and the EN_UPDATEKENGWEI handler must Close first.
            if (mState == UIModulesState.open)
            {
                return;
            }

            GetNewHeroUI.GetSixHeroTiShi = false;
            // PlayState.CurZhenRong is read later by CloseOnClick and ExChangeTianFu, so it must
            // match the formation shown here.
            PlayState.CurZhenRong = embattleType;
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // mCurEmBattle is the element stored in the player's EmBattles array (a reference
            // type, given the null check in Destory), so slot edits on this screen change the
            // player's data directly.
            mNonPersistenLogicMember.mCurEmBattle = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)embattleType];
            mNonPersistenLogicMember.mBuZhenProperty = Singleton<BuZhenPropertyMgr>.GetSingleton().GetBuZhenProperty(embattleType);
            mNonPersistenLogicMember.mCountLimit = countLimit;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            //开放状态检测
            for (int i = 2; i <= 5; i++)
            {
                // Slot 1 is never locked here because mZhenXingOpened starts all true; slots 2 to
                // 5 read the GlobalSetup arrays at i - 1. The first failing rule wins and sets the
                // lock text: stage, then level, then arena stage, then the count cap. Stage
                // example: mGk 1020031 gives mGk % 10 = 1, which selects string 100083, with
                // arguments 102 (mGk / 10 / 1000) and 3 (mGk / 10 % 1000).
                int mGk = Singleton<GlobalSetup>.GetSingleton().HsOpenGK[i - 1];
                int mLv = Singleton<GlobalSetup>.GetSingleton().HsOpenL[i - 1];
                int mDio = Singleton<GlobalSetup>.GetSingleton().HsOpenD[i - 1];

                if (mGk != 0 && !ChapterGuanKaCommonInfo.GuanKaHasPassed(mGk))
                {
                    mNonPersistenLogicMember.mZhenXingOpened[i] = false;
                    mNonPersistenLogicMember.mZhenXingLockDes[i] = string.Format(StrTable.getStr(100365), mGk % 10 == 1 ? StrTable.getStr(100083) : StrTable.getStr(100102), mGk / 10 / 1000, mGk / 10 % 1000);
                }
                else if (mLv != 0 && PlayState.mainPlayer.Attribute.mLevel < mLv)
                {
                    mNonPersistenLogicMember.mZhenXingOpened[i] = false;
                    mNonPersistenLogicMember.mZhenXingLockDes[i] = string.Format(StrTable.getStr(100366), mLv);
                }
                else if (mDio != 0 && PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage < mDio - 1)
                {
                    mNonPersistenLogicMember.mZhenXingOpened[i] = false;
                    mNonPersistenLogicMember.mZhenXingLockDes[i] = string.Format(StrTable.getStr(100367), Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageName(mDio));
                }
                else if (mNonPersistenLogicMember.mCountLimit > 0 && i > mNonPersistenLogicMember.mCountLimit)
                {
                    // Cap example: with mCountLimit 3, slots 4 and 5 lock here; a cap of -1 or 0
                    // locks nothing in this step.
                    mNonPersistenLogicMember.mZhenXingOpened[i] = false;
                    mNonPersistenLogicMember.mZhenXingLockDes[i] = "玩法限制";
                }

                if (mNonPersistenLogicMember.mZhenXingOpened[i])
                {
                    // ZRJS holds the digits of slots whose unlock effect has already played. A
                    // slot that is open but not yet listed is appended, kept locked for now and
                    // time-stamped, and its particle plays; Update unlocks it about 0.85 s later.
                    // Contains works because slot numbers are single digits.
                    string strOpenV = PlayState.mainPlayer.GetPlayerVaris("ZRJS");
                    if (!strOpenV.Contains(i.ToString()))
                    {
                        PlayState.mainPlayer.SetPlayerVaris("ZRJS", strOpenV + i.ToString());

                        mNonPersistenLogicMember.mZhenXingOpened[i] = false;
                        mNonPersistenLogicMember.mZhenXingOpenedDelay = Time.realtimeSinceStartup;

                        CommonUtils.GetComponent<NGUIParticle>(mUI2DBase, string.Format(mUnLockParticle, i)).HandleDelayCreate(NGUIParticle.InstanceTypeInFirstLoad.BIG, "eff_ui_hx_jjc_rukou_01", Vector3.zero, Vector3.zero, Vector3.one);
                    }
                }
            }

            for (int i = 1; i <= 5; i++)
            {
                // Clicking a seated slot opens ChangeWuJiangUI through WuJiangPosOnClick.
                UIEventListener.Get(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mEMPos, i)).gameObject).onClick = WuJiangPosOnClick;
            }

            for (int i = 0; i < 5; i++)
            {
                // The five talent triggers are bound through UIButtonDelayMgr rather than onClick,
                // and all of them call ExChangeTianFu.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mTriggerSprite, i + 1)).gameObject, 0, new UIEventListener.VoidDelegate[] { ExChangeTianFu });
            }

            // The accessory/rune entry is hidden for team dungeon, ZHAOCHA, PAOKU and DAZHUANG
            // formations or when condition 9 is not met; condition 10 only chooses which label
            // string it shows.
            if (CommonUtils.ReachCondition(9) && PlayState.CurZhenRong != NetProto.eFormationType.FORMATION_TYPE_TEAM_FB 
                && PlayState.CurZhenRong != NetProto.eFormationType.FORMATION_TYPE_ZHAOCHA
                && PlayState.CurZhenRong != NetProto.eFormationType.FORMATION_TYPE_PAOKU
                && PlayState.CurZhenRong != NetProto.eFormationType.FORMATION_TYPE_DAZHUANG)
            {
                Transform mPyxAndFuWenEnter = mUI2DBase.FindChild(mPyxAndFuWen);
                UIEventListener.Get(mPyxAndFuWenEnter.gameObject).onClick = OnClickPyxAndFuWen;
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPyxEnter>().RegisterGameObject(mUI2DBase.FindChild(mPyxAndFuWenTiShi).gameObject);
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPyxEnter>().ChangeState(EEventName.EN_NONE);

                if (!CommonUtils.ReachCondition(10,true))
                {
                    mPyxAndFuWenEnter.FindChild("Label").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100368);
                }
                else
                {
                    mPyxAndFuWenEnter.FindChild("Label").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100369);
                }
            }
            else
            {
                mUI2DBase.FindChild(mPyxAndFuWen).gameObject.SetActive(false);
            }

            //满巡局显制
            CommonUtils.GetGameObject(mUI2DBase, mManXun).SetActive(mNonPersistenLogicMember.mCurEmBattle.mType == NetProto.eFormationType.FORMATION_TYPE_TEAM_FB);

            //天赋之页
            UIEventListener.Get(mUI2DBase.FindChild(mExchangeBtn).gameObject).onClick = OnOpenTianFuPanel;

            // Paired with RestoreHideAll in Close.
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);
            if (WJCards != null)
            {
                // The caller's list is stored by reference, so the sort and reordering below
                // change the caller's list in place.
                mNonPersistenLogicMember.mWJCards = WJCards;
            }
            else
            {
                for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; i++)
                {
                    mNonPersistenLogicMember.mWJCards.Add(PlayState.mainPlayer.mCompleteMember.WuJiangData[i]);
                }
            }
            // Order: heroes usable in this formation before ones flagged invalid; then heroes
            // already seated, ordered by formation job ascending; then the rest by quality
            // descending, stars descending and name ascending. Example: two usable, unseated
            // heroes of equal quality with 5 and 3 stars sort the 5-star hero first.
            mNonPersistenLogicMember.mWJCards.Sort((WuJiangInfo a, WuJiangInfo b) =>
            {
                EmBattleInfo mEm = PlayState.mainPlayer.GetEmBattle(mNonPersistenLogicMember.mCurEmBattle.mType);
                int mCanAShangZhen = mEm.ContainWuJiang(a.Index) ? 1 : 0;
                int mCanBShangZheng = mEm.ContainWuJiang(b.Index) ? 1 : 0;
                int mAinvalid = mNonPersistenLogicMember.mBuZhenProperty.WJInValid(a.Index) ? 0 : 1;
                int mBinvalid = mNonPersistenLogicMember.mBuZhenProperty.WJInValid(b.Index) ? 0 : 1;

                if (mAinvalid > mBinvalid)
                {
                    return -1;
                }
                else if (mAinvalid == mBinvalid)
                {
                    if (mCanAShangZhen > mCanBShangZheng)
                    {
                        return -1;
                    }
                    else if (mCanAShangZhen == mCanBShangZheng)
                    {
                        if (mCanAShangZhen == 1)
                        {
                            int job1 = (int)mEm.GetWuJiangJobByIndex(a.Index);
                            int job2 = (int)mEm.GetWuJiangJobByIndex(b.Index);
                            return job1 - job2;
                        }
                        else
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

            // Walking mSpecifiedWuJiangID backwards and inserting each match at index 0 leaves
            // those heroes at the front in list order, ahead of the sort. IDs [X, Y] give X, Y,
            // then the rest. IDs with no matching card are skipped.
            for (int i = mPersistenLogicMember.mSpecifiedWuJiangID.Count - 1; i >= 0; i--)
            {
                WuJiangInfo tmp = mNonPersistenLogicMember.mWJCards.Find(x => x.WuJiangCfg.uId == mPersistenLogicMember.mSpecifiedWuJiangID[i]);
                if (tmp != null)
                {
                    mNonPersistenLogicMember.mWJCards.Remove(tmp);
                    mNonPersistenLogicMember.mWJCards.Insert(0, tmp);
                }
            }

            // Example: with ScreenRadio 1.5, scale ≈ 0.844, so the card root and floor shrink to
            // that and move down by about 0.156 × rootScaleValue. With ScreenRadio 1.777 the scale
            // is 1 and nothing moves.
            float scale = ScreenAdapterSystem.ScreenRadio / 1.777f;

            CommonUtils.GetTransform(mUI2DBase, mWJCardRoot).transform.localScale = new Vector3(scale, scale, 1);
            CommonUtils.GetTransform(mUI2DBase, mWJCardRoot).transform.localPosition = new Vector3(0, -(1 - scale) * Singleton<UIManager>.GetSingleton().rootScaleValue, 0);
            CommonUtils.GetTransform(mUI2DBase, mDiBan).transform.localScale = new Vector3(scale, scale, 1);
            CommonUtils.GetTransform(mUI2DBase, mDiBan).transform.localPosition = new Vector3(0, -(1 - scale) * Singleton<UIManager>.GetSingleton().rootScaleValue, 0);

            //卡牌容器设置
            mNonPersistenLogicMember.mSpringPanel = CommonUtils.GetGameObject(mUI2DBase, mWJCardScrollView).GetComponentsInChildren<SpringPanel>(true);
            // Needs at least two SpringPanels under the scroll view. The first rests the strip at
            // its start; the second moves 143 units further for each card beyond seven. Example:
            // 10 cards gives x = -144.8518 - 143 × 3 = -573.8518. onScrollFinishe turns each one
            // on only when the matching side strip is empty.
            mNonPersistenLogicMember.mSpringPanel[0].target = new Vector3(-143, 6, 0);
            mNonPersistenLogicMember.mSpringPanel[1].target = new Vector3(-144.8518f - 143 * (mNonPersistenLogicMember.mWJCards.Count - 7), 6, 0);

            GameObject Wrap = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapName).gameObject;
            UIWrapContent mWrapContent = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, mWrapName);
            mWrapContent.minIndex = 0;
            // With an empty card list maxIndex is -1 and no card widgets are made below.
            mWrapContent.maxIndex = mNonPersistenLogicMember.mWJCards.Count - 1;
            mWrapContent.onInitializeItem = WrapCallBack;

            // At most six card widgets are instantiated. UIWrapContent reuses them for the whole
            // list through WrapCallBack, and scrolling is enabled only when there are more than
            // six cards.
            int mMaxCnt = mNonPersistenLogicMember.mWJCards.Count > 6 ? 6 : mNonPersistenLogicMember.mWJCards.Count;
            GameObject mPrefabTmp = ResourceControl.ResourceManager.LoadPrefabCareLocal(mWJItem);
            for (int i = 0; i < mMaxCnt; i++)
            {
                GameObject go = GameObject.Instantiate<GameObject>(mPrefabTmp);
                CommonUtils.AddChild(Wrap, go);
            }
            UIScrollView mScroll = CommonUtils.GetComponent<UIScrollView>(mUI2DBase, mWJCardScrollView);
            mScroll.onDragStarted = onScrollStarte;
            mScroll.onDragFinished = onScrollFinishe;
            // Both the end of a drag and the scroll coming to rest run onScrollFinishe, so the end
            // springs can take over either way.
            mScroll.onStoppedMoving = onScrollFinishe;
            mScroll.enabled = mNonPersistenLogicMember.mWJCards.Count > 6;

            // These handlers are static on DragDropItem2 and shared by every instance, which is
            // why Close sets them back to null.
            DragDropItem2.OnDragDropStartHandle = DragDropStart;
            DragDropItem2.OnDragDropMoveHandle = OnDragDropMove;
            DragDropItem2.OnDragDropReleaseHandle = DragDropRelease;

            for (int i = 0; i < 3; i++)
            {
                // Side cards sit outside the scroll view, so their drags are forwarded to scroll
                // the strip. These handlers are added with +=, while the drag widget below assigns
                // with =.
                GameObject leftwjitem = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardLeftItem, i + 1));
                UIEventListener.Get(leftwjitem).onDragStart += HelpOnScrollStar;
                UIEventListener.Get(leftwjitem).onDrag += HelpOnScroll;
                UIEventListener.Get(leftwjitem).onDragEnd += HelpOnScrollEnd;
                GameObject rightwjitem = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardRightItem, i + 1));
                UIEventListener.Get(rightwjitem).onDragStart += HelpOnScrollStar;
                UIEventListener.Get(rightwjitem).onDrag += HelpOnScroll;
                UIEventListener.Get(rightwjitem).onDragEnd += HelpOnScrollEnd;
            }
            UIEventListener.Get(CommonUtils.GetGameObject(mUI2DBase, mWJCardDragWeight)).onDragStart = HelpOnScrollStar;
            UIEventListener.Get(CommonUtils.GetGameObject(mUI2DBase, mWJCardDragWeight)).onDrag = HelpOnScroll;
            UIEventListener.Get(CommonUtils.GetGameObject(mUI2DBase, mWJCardDragWeight)).onDragEnd = HelpOnScrollEnd;

            mUI2DBase.Show();       

            //主摄像机背景调整
            mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(0, 1.25f, -7.44f) + new Vector3(5000, -5000, 7000), Quaternion.Euler(new Vector3(5, 0, 0)), 30.0f);
            // The camera is placed from the same (5000, -5000, 7000) offset that CreateScene1
            // gives the unparented scene root, at 1.25 up and 7.44 back from it and pitched 5
            // degrees. Close undoes this with ResumeCamera.
            mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();

            //渲染环境变化
            mNonPersistenLogicMember.mRenderSettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.BuZhen);
            // Undone by ResumeRenderSetting in Close.
            mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();

            //全武将天赋开启检测
            OpeningCondition mTianF = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(19);
            // The talent node is shown and filled only when opening condition 19 is met.
            if (CommonUtils.ReachCondition(mTianF.gKCondition, mTianF.levelCondition, mTianF.arenaStage, mTianF.victoryCount))
            {
                CommonUtils.GetTransform(mUI2DBase.GameObject, mTianFuNode).gameObject.SetActive(true);
                RefreshTianFuInfo();
            }
            else
            {
                CommonUtils.GetTransform(mUI2DBase.GameObject, mTianFuNode).gameObject.SetActive(false);
            }
            // Fight power, average energy, cap label and deck selector all read mCurEmBattle and
            // mCountLimit, which are set above.
            RefreshFightPower();

            FeiValue();

            RefreshXianZhiRenShu();
            RefreshKaZuFangAn();

            //下面的场景初始化应该时序加载

             CreateScene1();

            // CreateScene1, called just above, must run before the queue starts because every
            // queued step parents objects under mSceneRoot. The queue then runs CreateScene2 ahead
            // of the models that need its role root.
            StartInitQueue(InitQueueType.BuZhenUI);

            ForceExecuteInitQueue(InitQueueType.BuZhenUI);

            mState = UIModulesState.open;

            // Update and the session events are registered only after the session state, scene and
            // UI exist, and Close unregisters them before clearing that state.
            RegistUpdate();
            RegistNonPersistenEvent();

            // The back button goes through CloseOnClick, which can refuse to close; Close itself
            // does no such checks.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseOnClick, StrTable.getStr(100370));
            OpenPost();
        }

        /// <summary>
        /// Order: update and init queue stop, the scene is destroyed, camera and render settings
        /// are restored, events and static drag handlers are cleared, and the session object then
        /// uploads and refreshes the formation before being dropped. The 2D UI is destroyed last
        /// and EN_UI_BuZhen_Close is posted. Steps before mNonPersistenLogicMember = null read that
        /// object, so it is cleared only after them.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {

                mPersistenLogicMember.mSpecifiedWuJiangID.Clear();
                // CheckEmBallteWuJiangTypeChange returns true, so every Close unloads the
                // preloaded sounds and sets PreLoadManager.mClearAll.
                if (CheckEmBallteWuJiangTypeChange())
                {
                    Singleton<SoundPreLoadManager>.GetSingleton().UnloadMyPreSound();
                    Singleton<PreLoadManager>.GetSingleton().mClearAll = true;
                }

                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsForPyxEnter>().UnRegisterGameObject();

                UnRegistUpdate();

                StopInitQueue(InitQueueType.BuZhenUI);
                DestoryScene();
                mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();
                mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();
                UnRegistNonPersistenEvent();

                DragDropItem2.OnDragDropStartHandle = null;
                DragDropItem2.OnDragDropMoveHandle = null;
                DragDropItem2.OnDragDropReleaseHandle = null;

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UI_BuZhen_Close));
                ClosePost("");
            }
        }      


      
        private void OnChuZhanClick(GameObject go)
        {

        }

        /// <summary>
        /// Returns false for every event it handles.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_BuZhen_WJCard_DropFinish:
                    {
                        // Index is the target slot number and WJData the dragged hero, both posted
                        // by DragDropRelease.
                        int mIndex = (int)evt.GetParam("Index");
                        int mOldIndex = 0;
                        WuJiangInfo mWJData = (WuJiangInfo)evt.GetParam("WJData");
                        // Finds the slot the dragged hero held before this drop; this must run
                        // before RefreshEmBattle rewrites the slots. mOldIndex stays 0 when the
                        // hero was not seated, and if the hero appeared twice the last slot found
                        // wins.
                        for (int i = 1; i < mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang.Length; i++)
                        {
                            if (mWJData == mNonPersistenLogicMember.GetWuJiangDataByID(mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[i]))
                            {
                                mOldIndex = i;
                            }
                        }

                        // needCome is true, so rebuilt models play "Come" instead of "Idle".
                        RefreshEmBattle(mIndex, mWJData, true);
                        FeiValue();
                        // The formation is refreshed and uploaded on every drop, not only when the
                        // screen closes.
                        mNonPersistenLogicMember.mCurEmBattle.Refresh(mNonPersistenLogicMember.mCurEmBattle);
                        mNonPersistenLogicMember.mCurEmBattle.UpdateToServer();

                        // RefreshCard is false when the drag started from a slot. For strip drags,
                        // the source card and the card that showed the displaced hero are redrawn
                        // so their seated markers and mCurCardObj entries match the new slots.
                        if (Convert.ToBoolean(evt.GetParam("RefreshCard")))
                        {
                            RefreshWJCard((GameObject)evt.GetParam("CopyFrom"), (WuJiangInfo)evt.GetParam("WJData"));
                            GameObject mCardBeTouch = (GameObject)evt.GetParam("CardBeTouch");
                            if (null != mCardBeTouch)
                            {
                                RefreshWJCard(mCardBeTouch, (WuJiangInfo)evt.GetParam("WjInfoBeTouch"));
                            }
                        }

                        //换将登场特效
                        if (null == mNonPersistenLogicMember.mChangeWJBoomEffect[mIndex])
                        {
                            // Created on first use for each slot, parented to the scene root at
                            // that slot's effect position and reused afterwards; DestoryScene
                            // drops the reference and the root's destruction removes the object.
                            mNonPersistenLogicMember.mChangeWJBoomEffect[mIndex] = GameObject.Instantiate<GameObject>(ResourceControl.ResourceManager.LoadPrefab("eff_scenes_hx_buzhen_hero_dengchang"));
                            mNonPersistenLogicMember.mChangeWJBoomEffect[mIndex].transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
                            mNonPersistenLogicMember.mChangeWJBoomEffect[mIndex].transform.localPosition = mGuanZhuDizuoEffectPos[mIndex];
                            mNonPersistenLogicMember.mChangeWJBoomEffect[mIndex].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                            mNonPersistenLogicMember.mChangeWJBoomEffect[mIndex].transform.localScale = new Vector3(1, 1, 1);
                        }
                        // Turning it off and then on restarts the effect even when it is already
                        // active.
                        mNonPersistenLogicMember.mChangeWJBoomEffect[mIndex].SetActive(false);
                        mNonPersistenLogicMember.mChangeWJBoomEffect[mIndex].SetActive(true);

                        // The old slot only gets the effect when a hero was swapped into it. If
                        // the dragged hero moved into an empty slot, the old slot now holds 0 and
                        // gets none.
                        if (mOldIndex != 0 && mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[mOldIndex] > 0)
                        {
                            if (null == mNonPersistenLogicMember.mChangeWJBoomEffect[mOldIndex])
                            {
                                mNonPersistenLogicMember.mChangeWJBoomEffect[mOldIndex] = GameObject.Instantiate<GameObject>(ResourceControl.ResourceManager.LoadPrefab("eff_scenes_hx_buzhen_hero_dengchang"));
                                mNonPersistenLogicMember.mChangeWJBoomEffect[mOldIndex].transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
                                mNonPersistenLogicMember.mChangeWJBoomEffect[mOldIndex].transform.localPosition = mGuanZhuDizuoEffectPos[mOldIndex];
                                mNonPersistenLogicMember.mChangeWJBoomEffect[mOldIndex].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                                mNonPersistenLogicMember.mChangeWJBoomEffect[mOldIndex].transform.localScale = new Vector3(1, 1, 1);
                            }
                            mNonPersistenLogicMember.mChangeWJBoomEffect[mOldIndex].SetActive(false);
                            mNonPersistenLogicMember.mChangeWJBoomEffect[mOldIndex].SetActive(true);
                        }

                        // Any completed drop ends the restricted mode set by EnetrBuZhenState or
                        // EnetrBuZhenState2.
                        ExitBuZhenState();
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_018", UISoundManager.UISoundType._force);
                        break;
                    }
                case EEventName.EN_UPDATEKENGWEI:
                    // Ignored while JinjieLevelUpUI is open. Otherwise the screen closes and
                    // reopens with the NORMAL formation and the player's own hero list, whatever
                    // formation and list were open before.
                    if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JinjieLevelUpUI>().mState == UIModulesState.open)
                    {
                        return false;
                    }
                    Close();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(NetProto.eFormationType.FORMATION_TYPE_NORMAL);
                    break;
                case EEventName.EN_FORMATION_UPDATE:
                    RefreshTiShi();
                    break;
                case EEventName.BATTLEPOWCHANGE:
                    RefreshFightPower();
                    break;
                case EEventName.EN_TIANFU_EXCANGE_OF_FORMAT:
                    {
                        Event evtMsg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evtMsg.AddParam("MSG", StrTable.getStr(100371));
                        Singleton<EventManager>.GetSingleton().PostEvent(evtMsg);
                        RefreshTianFuInfo();
                        // Setting the toggle to true matches OnOpenTianFuPanel's rule, where the
                        // panel shows only while the toggle is false, and the panel is hidden to
                        // agree with it.
                        mUI2DBase.FindChild(mExchangeBtn).GetComponent<UIToggle>().value = true;
                        CommonUtils.GetTransform(mUI2DBase.GameObject, mTianFuPanel).gameObject.SetActive(false);
                        break;
                    }
            }
            return false;
        }

        /// <summary>
        /// Only runs between RegistUpdate in Open and UnRegistUpdate in Close, so
        /// mNonPersistenLogicMember is always set here.
        /// </summary>
        public override void Update(float deltaTime)
        {
            //延迟解锁阵位
            if (mNonPersistenLogicMember.mZhenXingOpenedDelay > 0 && Time.realtimeSinceStartup - mNonPersistenLogicMember.mZhenXingOpenedDelay > 0.85f)
            {
                // Runs once, after more than 0.85 s have passed since Open set
                // mZhenXingOpenedDelay, which is then reset to 0. It re-runs the stage, level and
                // arena checks for slots 2 to 5, unlocks each slot that passes, hides its lock and
                // refreshes the hints.
                for (int i = 2; i <= 5; i++)
                {
                    int mGk = Singleton<GlobalSetup>.GetSingleton().HsOpenGK[i - 1];
                    int mLv = Singleton<GlobalSetup>.GetSingleton().HsOpenL[i - 1];
                    int mDio = Singleton<GlobalSetup>.GetSingleton().HsOpenD[i - 1];

                    bool mOpened = true;
                    if (mGk != 0 && !ChapterGuanKaCommonInfo.GuanKaHasPassed(mGk))
                    {
                        mOpened = false;
                    }
                    else if (mLv != 0 && PlayState.mainPlayer.Attribute.mLevel < mLv)
                    {
                        mOpened = false;
                    }
                    else if (mDio != 0 && PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurStage < mDio - 1)
                    {
                        mOpened = false;
                    }

                    if (mOpened)
                    {
                        mNonPersistenLogicMember.mZhenXingOpened[i] = true;
                        CommonUtils.GetGameObject(mUI2DBase, string.Format(mLocl, i)).SetActive(false);
                    }
                }
                RefreshTiShi();
                mNonPersistenLogicMember.mZhenXingOpenedDelay = 0;
            }

            // When the first touch ends and either side strip has no active card, the view is at
            // an end of the list, so onScrollFinishe runs to let that end's spring settle it.
            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    bool mLeftEmpty = true;
                    bool mRightEmpty = true;
                    for (int i = 0; i < 3; i++)
                    {
                        GameObject left = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardLeftItem, i + 1));
                        GameObject right = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardRightItem, i + 1));
                        if (left.activeSelf)
                        {
                            mLeftEmpty = false;
                        }
                        if (right.activeSelf)
                        {
                            mRightEmpty = false;
                        }
                    }
                    if (mLeftEmpty || mRightEmpty)
                    {
                        onScrollFinishe();
                    }
                }
            }
        }


        private void RefreshFightPower()
        {
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mFightPowerLabel).text = CommonUtils.GetTotalBattleEfftByType(mNonPersistenLogicMember.mCurEmBattle.mType).ToString();
        }
        /// <summary>
        /// Shows the cap text only when a cap was given; -1 leaves the label empty.
        /// </summary>
        private void RefreshXianZhiRenShu()
        {
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mXianZhiRenShu).text = mNonPersistenLogicMember.mCountLimit != -1 ? string.Format(StrTable.getStr(100372), mNonPersistenLogicMember.mCountLimit) : "";
        }

        /// <summary>
        /// The deck selector appears only when this formation is the one GetFormationType currently
        /// maps ARENA_1 to. ARENA_1, 2 and 3 give deck 1, 2 and 3, and that deck's sprite is
        /// reskinned and resized to mark it as current. Decks 2 and 3 are shown only when opening
        /// conditions 33 and 34 are met.
        /// </summary>
        private void RefreshKaZuFangAn()
        {
            if (mNonPersistenLogicMember.mCurEmBattle.mType == PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1))
            {
                CommonUtils.GetGameObject(mUI2DBase, mKaZuFangAn).SetActive(true);
                int mKazuID = 1;
                if (NetProto.eFormationType.FORMATION_TYPE_ARENA_1 == mNonPersistenLogicMember.mCurEmBattle.mType)
                {
                    mKazuID = 1;
                }
                else if (NetProto.eFormationType.FORMATION_TYPE_ARENA_2 == mNonPersistenLogicMember.mCurEmBattle.mType)
                {
                    mKazuID = 2;
                }
                else if (NetProto.eFormationType.FORMATION_TYPE_ARENA_3 == mNonPersistenLogicMember.mCurEmBattle.mType)
                {
                    mKazuID = 3;
                }

                UISprite mSPForKazu = CommonUtils.GetComponent<UISprite>(mUI2DBase, string.Format(mKaZuFangAnIndex, mKazuID));
                CommonUtils.SetIcon(mSPForKazu,"JiChuTuBiao5","KZFA");
                mSPForKazu.width = 54;
                mSPForKazu.height = 56;
                //按钮监听注册
                for (int i = 1; i <= 3; i++)
                {
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, string.Format(mKaZuFangAnIndex, i)), 0, new UIEventListener.VoidDelegate[] { KaZuFangAnOnClick });
                }

                //开放检测
                CommonUtils.GetGameObject(mUI2DBase, string.Format(mKaZuFangAnIndex, 2)).SetActive(CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(33)));
                CommonUtils.GetGameObject(mUI2DBase, string.Format(mKaZuFangAnIndex, 3)).SetActive(CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(34)));
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mKaZuFangAn).SetActive(false);
            }
        }
        /// <summary>
        /// Average energy of the seated heroes' selected named-general skill. Example: two heroes
        /// with energy 4 and 5 show "4.5"; no heroes with a skill show "0.0". Slots whose hero is
        /// missing from mWJCards or whose skill id is 0 are left out of both sum and count.
        /// </summary>
        private void FeiValue()
        {
            float mTotalFei = 0;
            int count = 0;
            for (int i = 1; i <= 5; i++)
            {
                if (mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[i] != 0)
                {
                    WuJiangInfo mWuJiangInfo = mNonPersistenLogicMember.GetWuJiangDataByID(mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[i]);
                    if (mWuJiangInfo != null)
                    {
                        WuJiangPropertyCfg mCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[i]);
                        // skillMingJiangIndex -1 means no choice, so entry 0 is used.
                        int mSkillIndex = mWuJiangInfo.skillMingJiangIndex != -1 ? mWuJiangInfo.skillMingJiangIndex : 0;
                        SkillPropertyCfg mSkill = mCfg.mMingJiang[mSkillIndex] != 0 ? Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mCfg.mMingJiang[mSkillIndex]) : null;
                        if (mSkill != null)
                        {
                            mTotalFei += mSkill.uEnergyValue;
                            count++;
                        }
                    }
                }
            }

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mFeiValue).text = count > 0 ? (mTotalFei / count).ToString("F1") : "0.0";
         }
        /// <summary>
        /// mWuJiangCount is the number of seats still free: the cap (or 5) minus the occupied
        /// slots. Each slot from 1 to 5 that is open and flagged by RedPointCommon shows its hint
        /// only while free seats remain, using one up. Example: cap 3 with 2 seated leaves 1, so
        /// only the first flagged slot shows a hint.
        /// </summary>
        private void RefreshTiShi()
        {
            int mWuJiangCount = mNonPersistenLogicMember.mCountLimit == -1 ? 5 : mNonPersistenLogicMember.mCountLimit;
            for (int i = 1; i < mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang.Length; i++)
            {
                if (mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[i] > 0)
                {
                   mWuJiangCount --;
                }
            }
            for (int i = 1; i <= 5; i++)
            {
                bool mShow = RedPointCommon.GetBuZhenTiShi(mNonPersistenLogicMember.mCurEmBattle.mType, i) && mNonPersistenLogicMember.mZhenXingOpened[i];
                CommonUtils.GetGameObject(mUI2DBase, string.Format(mTiShi, i)).SetActive(mShow && mWuJiangCount>0);
                if (mShow && mWuJiangCount>0)
                {
                    mWuJiangCount--;
                }
            }
        }
        /// <summary>
        /// Creates the unparented scene root at (5000, -5000, 7000), the same offset the camera
        /// uses, and the backdrop plane. Every later scene object is parented under this root so
        /// DestoryScene can remove it all with one DestroyImmediate.
        /// </summary>
        private void CreateScene1()
        {
            mNonPersistenLogicMember.mSceneRoot = new GameObject("BuZhenScene");
            mNonPersistenLogicMember.mSceneRoot.transform.localPosition = new Vector3(5000, -5000, 7000);

            mNonPersistenLogicMember.mScene_Buzheng_plane = GameObject.Instantiate<GameObject>(ResourceControl.ResourceManager.LoadPrefab("Scene_Buzheng_plane"));
            mNonPersistenLogicMember.mScene_Buzheng_plane.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_Buzheng_plane.transform.localPosition = new Vector3(-0.16f, -0.93f, 19.5f);
            mNonPersistenLogicMember.mScene_Buzheng_plane.transform.localRotation = Quaternion.Euler(new Vector3(5, 0, 0));
            mNonPersistenLogicMember.mScene_Buzheng_plane.transform.localScale = new Vector3(1.7f, 1.65f, 1.68f);       
        }
        
        /// <summary>
        /// Floor, props and role root are all turned 180 degrees on Y. Models placed under the role
        /// root therefore land mirrored in x and z relative to the scene root, which is why
        /// mGuanZhuDizuoEffectPos mirrors mWuJiangModelPos. Lock labels are then filled for locked
        /// slots, open slots have their lock hidden, and the hints are refreshed.
        /// </summary>
        private void CreateScene2(object userData)
        {
            mNonPersistenLogicMember.mScene_Buzheng_di = GameObject.Instantiate<GameObject>(ResourceControl.ResourceManager.LoadPrefab("Scene_Buzheng_di"));
            mNonPersistenLogicMember.mScene_Buzheng_di.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_Buzheng_di.transform.localPosition = new Vector3(0, 0, 0);
            mNonPersistenLogicMember.mScene_Buzheng_di.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            mNonPersistenLogicMember.mScene_Buzheng_di.transform.localScale = new Vector3(1, 1, 1);

            mNonPersistenLogicMember.mScene_Buzheng_li = GameObject.Instantiate<GameObject>(ResourceControl.ResourceManager.LoadPrefab("Scene_Buzheng_li"));
            mNonPersistenLogicMember.mScene_Buzheng_li.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_Buzheng_li.transform.localPosition = new Vector3(0, 0, 0);
            mNonPersistenLogicMember.mScene_Buzheng_li.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            mNonPersistenLogicMember.mScene_Buzheng_li.transform.localScale = new Vector3(1, 1, 1);

            mNonPersistenLogicMember.mScene_Buzheng_roleRoot = new GameObject("Scene_Buzheng_role");
            mNonPersistenLogicMember.mScene_Buzheng_roleRoot.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_Buzheng_roleRoot.transform.localPosition = new Vector3(0, 0, 0);
            mNonPersistenLogicMember.mScene_Buzheng_roleRoot.transform.localRotation = Quaternion.Euler(new Vector3(0, 180, 0));
            mNonPersistenLogicMember.mScene_Buzheng_roleRoot.transform.localScale = new Vector3(1, 1, 1);

            for (int i = 1; i <= 5; i++)
            {
                if (mNonPersistenLogicMember.mZhenXingOpened[i] == false)
                {
                    CommonUtils.GetComponent<UILabel>(mUI2DBase, string.Format(mLockLevel, i)).text = mNonPersistenLogicMember.mZhenXingLockDes[i];
                }
                else
                {
                    CommonUtils.GetGameObject(mUI2DBase, string.Format(mLocl, i)).SetActive(false);
                }
            }
            RefreshTiShi();
        }

        /// <summary>
        /// References to objects under mSceneRoot are only set to null, because destroying the root
        /// removes those children. Prompt UIs are destroyed one by one, and the role models are
        /// released through their own Destory because UIRoleModelMoudle is not a GameObject.
        /// </summary>
        private void DestoryScene()
        {
            mNonPersistenLogicMember.mScene_Buzheng_plane = null;
            mNonPersistenLogicMember.mScene_Buzheng_di = null;
            mNonPersistenLogicMember.mScene_Buzheng_li = null;
            mNonPersistenLogicMember.mScene_Buzheng_roleRoot = null;
            mNonPersistenLogicMember.mScene_Buzheng_GuanZhuObj = null;
            for (int i = 0; i < mNonPersistenLogicMember.mHunShiObj.Length; i++)
            {
                mNonPersistenLogicMember.mHunShiObj[i] = null;
            }
            for (int i = 0; i < mNonPersistenLogicMember.mHunShiEffectObj.Length; i++)
            {
                mNonPersistenLogicMember.mHunShiEffectObj[i] = null;
            }
            for (int i = 1; i < mNonPersistenLogicMember.mBuZhenChangePromptUI.Length; i++)
            {
                if (null != mNonPersistenLogicMember.mBuZhenChangePromptUI[i])
                {
                    GameObject.DestroyImmediate(mNonPersistenLogicMember.mBuZhenChangePromptUI[i]);
                    mNonPersistenLogicMember.mBuZhenChangePromptUI[i] = null;
                }
            }
            for (int i = 0; i < mNonPersistenLogicMember.mWuJiangObj.Length; i++)
            {
                if (mNonPersistenLogicMember.mWuJiangObj[i] != null)
                {
                    mNonPersistenLogicMember.mWuJiangObj[i].Destory();
                    mNonPersistenLogicMember.mWuJiangObj[i] = null;
                }
            }
            for (int i = 0; i < mNonPersistenLogicMember.mChangeWJBoomEffect.Length; i++)
            {
                mNonPersistenLogicMember.mChangeWJBoomEffect[i] = null;
            }

            GameObject.DestroyImmediate(mNonPersistenLogicMember.mSceneRoot);
            mNonPersistenLogicMember.mSceneRoot = null;
        }
        /// <summary>
        /// Init-queue entry point; userData is the boxed slot number given in Init.
        /// </summary>
        private void CreateWuJiang(object userData)
        {
            CreateWuJiang(Convert.ToInt32(userData));
        }
        /// <summary>
        /// Does nothing for an empty or locked slot. Model scale is the base scale times the hero's
        /// mModelScale, and the height offset is scaled with it. Example: mModelScale 1.2 and
        /// mModelYOffset 0.5 raise the slot position by 0.6.
        /// </summary>
        private void CreateWuJiang(int index, bool needCome = false)
        {
            if (mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[index] == 0 || !mNonPersistenLogicMember.mZhenXingOpened[index])
            {
                return;
            }
            // Expects the seated hero to be in mWJCards; GetWuJiangDataByID returns null
            // otherwise.
            WuJiangInfo mAutoJobWuJiangData = mNonPersistenLogicMember.GetWuJiangDataByID(mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[index]);

            Vector3 modelscale = mWuJiangModelScale * mAutoJobWuJiangData.WuJiangCfg.mModelScale;

            Vector3 worldPos = mWuJiangModelPos[index];
            worldPos.y += mAutoJobWuJiangData.WuJiangCfg.mModelYOffset * modelscale.y;
            mNonPersistenLogicMember.mWuJiangObj[index] = new UIRoleModelMoudle(mAutoJobWuJiangData.WuJiangCfg.strModel, mNonPersistenLogicMember.mScene_Buzheng_roleRoot, worldPos, Vector3.zero, modelscale);

            if (needCome)
            {
                mNonPersistenLogicMember.mWuJiangObj[index].PlaySkill("Come", false);
                //特效提前一帧渲染，避免出BUG
                FxSkillManager.Instance().Update(0.0f);
            }
            else
            {
                mNonPersistenLogicMember.mWuJiangObj[index].PlaySkill("Idle", false);
            }
            Vector3 mSelfPos = mNonPersistenLogicMember.mWuJiangObj[index].mFxDynamicModel.GetGameObject().transform.position;
            Vector3 mCamPos = Singleton<CameraManager>.GetSingleton().Camera.transform.position - mSelfPos;
            // Yaw is (camera minus model).x / .z × 45 degrees, so models to the side turn toward
            // the camera. Example: an offset with x 1.7 and z -8.3 gives a ratio of about -0.205
            // and a yaw of about -9.2 degrees.
            mNonPersistenLogicMember.mWuJiangObj[index].mFxDynamicModel.GetGameObject().transform.localRotation = Quaternion.Euler(0, (mCamPos.x / mCamPos.z) * 45f, 0);
            if (4 == index || 5 == index)
            {
                //第四和五个位置的角色模型缩小一点
                Vector3 worldScale = mNonPersistenLogicMember.mWuJiangObj[index].mFxDynamicModel.GetGameObject().transform.localScale;
                mNonPersistenLogicMember.mWuJiangObj[index].mFxDynamicModel.GetGameObject().transform.localScale = new Vector3(worldScale.x * 0.9f, worldScale.y * 1, worldScale.z * 0.9f);
            }

            // The prompt is first parented to the model so its local position is measured from the
            // model, at collider height size.y + center.y × 0.75 (size.y 2 and center.y 1 give
            // 2.75). It is then moved under the scene root, which in Unity keeps its world
            // position, and hidden until OnDragDropMove shows it.
            mNonPersistenLogicMember.mBuZhenChangePromptUI[index] = GameObject.Instantiate<GameObject>(ResourceControl.ResourceManager.LoadPrefabCareLocal("BuZhenChangePromptUI"));
            mNonPersistenLogicMember.mBuZhenChangePromptUI[index].transform.parent = mNonPersistenLogicMember.mWuJiangObj[index].mFxDynamicModel.GetGameObject().transform;
            GameObject PickColliderObj = CommonUtils.GetGameObject(mNonPersistenLogicMember.mWuJiangObj[index].mFxDynamicModel.GetGameObject(), "PickCollider");
            if (null != PickColliderObj)
            {
                BoxCollider boxCollider = PickColliderObj.GetComponent<BoxCollider>();
                mNonPersistenLogicMember.mBuZhenChangePromptUI[index].transform.localPosition = new Vector3(0, boxCollider.size.y + boxCollider.center.y * 0.75f, 0);
            }
            mNonPersistenLogicMember.mBuZhenChangePromptUI[index].transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            mNonPersistenLogicMember.mBuZhenChangePromptUI[index].transform.localScale = new Vector3(1, 1, 1);
            mNonPersistenLogicMember.mBuZhenChangePromptUI[index].transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mBuZhenChangePromptUI[index].SetActive(false);
        }

        /// <summary>
        /// The prompt is only destroyed together with an existing model; a slot without a model is
        /// left as it is.
        /// </summary>
        private void DeleteWuJiang(int index)
        {
            if (mNonPersistenLogicMember.mWuJiangObj[index] != null)
            {
                if (null != mNonPersistenLogicMember.mBuZhenChangePromptUI[index])
                {
                    GameObject.DestroyImmediate(mNonPersistenLogicMember.mBuZhenChangePromptUI[index]);
                    mNonPersistenLogicMember.mBuZhenChangePromptUI[index] = null;
                }
                mNonPersistenLogicMember.mWuJiangObj[index].Destory();
                mNonPersistenLogicMember.mWuJiangObj[index] = null;
            }
        }
        private void CreateDiZuo(object userData)
        {
            CreateDiZuo(Convert.ToInt32(userData));
        }

        /// <summary>
        /// Adds the base effect for an open slot only. It is not tracked and is removed when
        /// DestoryScene destroys the scene root. Positions come from mGuanZhuDizuoEffectPos, which
        /// is relative to the unrotated scene root rather than the role root.
        /// </summary>
        private void CreateDiZuo(int index)
        {
            if (mNonPersistenLogicMember.mZhenXingOpened[index])
            {
                GameObject DiZuoObj = GameObject.Instantiate<GameObject>(ResourceControl.ResourceManager.LoadPrefab("eff_scenes_hx_buzhen_dizuo_01"));
                DiZuoObj.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
                DiZuoObj.transform.localPosition = mGuanZhuDizuoEffectPos[index];
                DiZuoObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                DiZuoObj.transform.localScale = new Vector3(1, 1, 1);
            }
        }
        /// <summary>
        /// Seats a hero and keeps each hero in at most one slot. If the hero already sits in
        /// another slot, that slot receives whatever was in the target slot and is rebuilt.
        /// Example: slots [A, B] with B dropped on slot 1 give slot 2 = A and slot 1 = B; with an
        /// empty target, slot 2 becomes 0 and CreateWuJiang leaves it without a model. The slot
        /// stores the hero's WuJiangCfg.uId.
        /// </summary>
        private void RefreshEmBattle(object userData, WuJiangInfo wujiang, bool needCome = true)
        {
            if (mState == UIModulesState.open)
            {
                int index = (int)userData;
                int wjidx = (int)wujiang.WuJiangCfg.uId;

                for (int i = 1; i < mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang.Length; i++)
                {
                    if (i != index && mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[i] == wjidx)
                    {
                        mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[i] = mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[index];
                        DeleteWuJiang(i);
                        CreateWuJiang(i, needCome);
                        break;
                    }
                }

                DeleteWuJiang(index);

                mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[index] = wjidx;
                CreateWuJiang(index, needCome);
            }
        }
        /// <summary>
        /// DAZHUANG and ZHAOCHA formations need at least three heroes according to GetWuJiangCount,
        /// and every formation needs at least one seated hero. Otherwise a message box is shown and
        /// the screen stays open.
        /// </summary>
        private void CloseOnClick(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (PlayState.CurZhenRong == NetProto.eFormationType.FORMATION_TYPE_DAZHUANG || PlayState.CurZhenRong == NetProto.eFormationType.FORMATION_TYPE_ZHAOCHA)
            {
                if (PlayState.mainPlayer.GetWuJiangCount(PlayState.CurZhenRong) < 3)
                {
                    Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026), StrTable.getStr(100373), "", StrTable.getStr(100028),
                    delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    });
                    return;
                }
            }
            bool zhenrongWuJiangIsNull = true;
            for (int i = 1; i < mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang.Length; i++)
            {
                if (mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[i] != 0)
                {
                    zhenrongWuJiangIsNull = false;
                    break;
                }
            }
            if (zhenrongWuJiangIsNull)
            {
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026), StrTable.getStr(100374), "", StrTable.getStr(100028), delegate (UI2DBase self) { Singleton<MsgBox>.GetSingleton().Hide(self); }, delegate (UI2DBase self) { Singleton<MsgBox>.GetSingleton().Hide(self); });
                return;
            }
          
            Close();
        }

        private bool CheckEmBallteWuJiangTypeChange()
        {
            return true;
        }


        /// <summary>
        /// The current deck comes from the formation type, 1 by default. Picking a different deck
        /// remaps ARENA_1 to the chosen type, then closes and reopens the screen with the new
        /// mapping; Close must come first because Open returns at once while open.
        /// </summary>
        private void KaZuFangAnOnClick(GameObject obj)
        {
            int mKazuID = 1;
            if (NetProto.eFormationType.FORMATION_TYPE_ARENA_1 == mNonPersistenLogicMember.mCurEmBattle.mType)
            {
                mKazuID = 1;
            }
            else if (NetProto.eFormationType.FORMATION_TYPE_ARENA_2 == mNonPersistenLogicMember.mCurEmBattle.mType)
            {
                mKazuID = 2;
            }
            else if (NetProto.eFormationType.FORMATION_TYPE_ARENA_3 == mNonPersistenLogicMember.mCurEmBattle.mType)
            {
                mKazuID = 3;
            }

            int mOnClick = System.Convert.ToInt32(obj.name);
            if (mOnClick != mKazuID)
            {
                switch (mOnClick)
                {
                    case 1:
                        PlayState.mainPlayer.mCompleteMember.SetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1, NetProto.eFormationType.FORMATION_TYPE_ARENA_1);
                        break;
                    case 2:
                        PlayState.mainPlayer.mCompleteMember.SetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1, NetProto.eFormationType.FORMATION_TYPE_ARENA_2);
                        break;
                    case 3:
                        PlayState.mainPlayer.mCompleteMember.SetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1, NetProto.eFormationType.FORMATION_TYPE_ARENA_3);
                        break;
                }
                Close();
                Open(PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_1));
            }
        }

        /// <summary>
        /// Ignored during the restricted mode. Otherwise it opens ChangeWuJiangUI for the clicked
        /// slot, but only when that slot has a model, which means it is open and occupied.
        /// </summary>
        private void WuJiangPosOnClick(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            if (mNonPersistenLogicMember.mSpecialEmPos > 0)
            {
                return;
            }

            int mKengWei = Convert.ToInt32(obj.name.Replace("EmPos_", ""));
            if (mNonPersistenLogicMember.mWuJiangObj[mKengWei] != null)
            {
                KengWeiInfo mInfo = PlayState.mainPlayer.GetKengWeiInfoByJob((NetProto.eFormationJob)mKengWei);
                PlayState.CurKengwei = (NetProto.eFormationJob)mKengWei;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeWuJiangUI>().Open(mNonPersistenLogicMember.mCurEmBattle.mType, (NetProto.eFormationJob)mKengWei, mNonPersistenLogicMember.GetWuJiangDataByID(mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[mKengWei]), ChangeWuJiangUI.TabType.PeiZhi, mInfo);
            }
        }

        private void OnClickPyxAndFuWen(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PyxAndFuWenConfigUI>().Open(mNonPersistenLogicMember.mCurEmBattle.mType, mNonPersistenLogicMember.mCountLimit,PyxAndFuWenConfigUI.ConfigName.Pyx);
        }

        private void WuJiangPosOnDragStar(GameObject obj)
        {
            if (mNonPersistenLogicMember.mSpecialEmPos > 0)
            {
                return;
            }

            int mKengWei = Convert.ToInt32(obj.name.Replace("EmPos_", ""));
            if (mNonPersistenLogicMember.mWuJiangObj[mKengWei] != null)
            {
                mNonPersistenLogicMember.mWuJiangObj[mKengWei].mFxDynamicModel.SetActive(false);
            }
        }

        /// <summary>
        /// mCurViewCardIndex keeps the real indices of at most six visible cards. Once it holds
        /// six, a new index beyond either end extends the window to it and trims the other end.
        /// Example: [0..5] with realIndex 7 adds 6 and 7 and drops 0 and 1, giving [2..7]. With
        /// fewer than six, indices are just appended. Side cards are redrawn whenever a full window
        /// changes.
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            if (realIndex < mNonPersistenLogicMember.mWJCards.Count)
            {
                WuJiangInfo mWJInfo = mNonPersistenLogicMember.mWJCards[realIndex];

                RefreshWJCard(go, mWJInfo);

                if (-1 == mNonPersistenLogicMember.mCurViewCardIndex.FindIndex((int a) => { return a == realIndex; }))
                {
                    if(mNonPersistenLogicMember.mCurViewCardIndex.Count == 6)
                    {
                        if (realIndex > mNonPersistenLogicMember.mCurViewCardIndex[5])
                        {
                            for (int i = mNonPersistenLogicMember.mCurViewCardIndex[5]+1; i <= realIndex; i++)
                            {
                                mNonPersistenLogicMember.mCurViewCardIndex.Add(i);
                            }
                            while (mNonPersistenLogicMember.mCurViewCardIndex.Count > 6)
                            {
                                mNonPersistenLogicMember.mCurViewCardIndex.RemoveAt(0);
                            }
                        }
                        else if (realIndex < mNonPersistenLogicMember.mCurViewCardIndex[0])
                        {
                            for (int i = mNonPersistenLogicMember.mCurViewCardIndex[0]-1; i >= realIndex; i--)
                            {
                                mNonPersistenLogicMember.mCurViewCardIndex.Insert(0,i);
                            }
                            while (mNonPersistenLogicMember.mCurViewCardIndex.Count > 6)
                            {
                                mNonPersistenLogicMember.mCurViewCardIndex.RemoveAt(mNonPersistenLogicMember.mCurViewCardIndex.Count-1);
                            }
                        }                        

                    }
                    else
                    {
                        mNonPersistenLogicMember.mCurViewCardIndex.Add(realIndex);
                    }
                    

                    if (mNonPersistenLogicMember.mCurViewCardIndex.Count == 6)
                    {
                        RefreshLeftRightButtonCard();
                    }
                }
            }
         
        }

        /// <summary>
        /// Fills a card widget from the hero's config. The energy label uses the first
        /// named-general skill, not the selected index FeiValue uses. sycCurCard records which hero
        /// the widget shows in mCurCardObj, which the drag handlers depend on; DragDropStart passes
        /// false when filling the dragged copy.
        /// </summary>
        void RefreshWJCard(GameObject obj, WuJiangInfo wujinginfo, bool sycCurCard = true)
        {
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, CommonUtils.GetComponent<UITexture>(obj, mWJCardItemPingZhi), wujinginfo.WuJiangCfg.NewGetHeroPinzhiKuang(), "KP_di_TY_Alpha", 2);
            UITexture mIcon = CommonUtils.GetComponent<UITexture>(obj, mWJCardItemIcon);
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, mIcon, wujinginfo.WuJiangCfg.NewGetHeroTexTure(),null, 2);
            CommonUtils.GetComponent<UILabel>(obj, mWJCardItemLeiXing).text = wujinginfo.WuJiangCfg.NewGetHeroDingWei();
            CommonUtils.LabelColorGradient(CommonUtils.GetComponent<UILabel>(obj, mWJCardItemLeiXing), wujinginfo.WuJiangCfg.mPinZhi);
            CommonUtils.GetComponent<UILabel>(obj, mWJCardItemName).text = wujinginfo.WuJiangCfg.strName;
            CommonUtils.LabelColorOutLine(CommonUtils.GetComponent<UILabel>(obj, mWJCardItemName), wujinginfo.WuJiangCfg.mPinZhi);

            SkillPropertyCfg mSkill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(wujinginfo.WuJiangCfg.mMingJiang[0]);
            CommonUtils.GetComponent<UILabel>(obj, mWJCardItemFeiValue).text = ((int)mSkill.uEnergyValue).ToString();
            CommonUtils.GetComponent<UILabel>(obj, mWJCardItemLevelValue).text = wujinginfo.Stars.ToString();
            
            CommonUtils.GetGameObject(obj, mWJCardItemYiShangZheng).SetActive(mNonPersistenLogicMember.mCurEmBattle.ContainWuJiang(wujinginfo.Index));            

            switch (mNonPersistenLogicMember.mCurEmBattle.mType)
            {
                // The XianMian marker is set only for team dungeon formations; for other types it
                // keeps its current state.
                case NetProto.eFormationType.FORMATION_TYPE_TEAM_FB:
                    CommonUtils.GetGameObject(obj, mWJCardItemXianMian).SetActive(wujinginfo.mIsLocal);
                    break;
                default:
                    break;
            }

            bool invalid = mNonPersistenLogicMember.mBuZhenProperty.WJInValid(wujinginfo.Index);
            CommonUtils.GetGameObject(obj, mWJCardItemJingYong).SetActive(invalid);

            CommonUtils.BrightGreyTexture(mIcon, !invalid);

            DragDropItem2 mDge = obj.GetComponent<DragDropItem2>();
            mDge.enabled = !invalid;

            if (sycCurCard)
            {
                mNonPersistenLogicMember.mCurCardObj[obj] = wujinginfo;
            }
        }

        /// <summary>
        /// Requires a full six-entry window. Left items show indices first-1, first-2 and first-3,
        /// and right items last+1 to last+3; items outside the list are hidden and removed from
        /// mCurCardObj. Example: window [2..7] of 9 cards shows 1 and 0 on the left with left item
        /// 3 hidden, and 8 on the right. The sound plays for each shown card, except on the first
        /// call of the session.
        /// </summary>
        private void RefreshLeftRightButtonCard()
        {
            int cntLeft = mNonPersistenLogicMember.mCurViewCardIndex[0];
            int cntRight = mNonPersistenLogicMember.mCurViewCardIndex[5];

            int[] tmpLeftInfoIndex = new int[] { cntLeft - 1, cntLeft - 2, cntLeft - 3 };
            for (int i = 0; i < 3; i++)
            {
                GameObject item = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardLeftItem, i + 1));
                if (tmpLeftInfoIndex[i] >= 0)
                {
                    item.SetActive(true);
                    RefreshWJCard(item, mNonPersistenLogicMember.mWJCards[tmpLeftInfoIndex[i]]);
                    if (!mNonPersistenLogicMember.mFirstRefreshLeftRightButtonCard)
                    {
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_017", UISoundManager.UISoundType._force);
                    }
                }
                else
                {
                    item.SetActive(false);
                    mNonPersistenLogicMember.mCurCardObj.Remove(item);
                }
            }


            int[] tmpRightInfoIndex = new int[] { cntRight + 1, cntRight + 2, cntRight + 3 };
            for (int i = 0; i < 3; i++)
            {
                GameObject item = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardRightItem, i + 1));
                if (tmpRightInfoIndex[i] < mNonPersistenLogicMember.mWJCards.Count)
                {
                    item.SetActive(true);
                    RefreshWJCard(item, mNonPersistenLogicMember.mWJCards[tmpRightInfoIndex[i]]);
                    if (!mNonPersistenLogicMember.mFirstRefreshLeftRightButtonCard)
                    {
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_017", UISoundManager.UISoundType._force);
                    }
                }
                else
                {
                    item.SetActive(false);
                    mNonPersistenLogicMember.mCurCardObj.Remove(item);
                }
            }

            mNonPersistenLogicMember.mFirstRefreshLeftRightButtonCard = false;
        }
        /// <summary>
        /// Turns off both end springs so they do not pull the strip back during a drag;
        /// onScrollFinishe turns them on again only at the ends.
        /// </summary>
        void onScrollStarte()
        {
            mNonPersistenLogicMember.mSpringPanel[0].enabled = false;
            mNonPersistenLogicMember.mSpringPanel[1].enabled = false;
        }

        /// <summary>
        /// Acts only once the visible window is full. A spring is turned back on only if it is off
        /// and its side strip has no active card, meaning the window touches that end of the list.
        /// </summary>
        void onScrollFinishe()
        {
            if (mNonPersistenLogicMember.mCurViewCardIndex.Count == 6)
            {
                if (false == mNonPersistenLogicMember.mSpringPanel[0].enabled)
                {
                    bool tmpJobHasDrag = true;
                    for (int i = 0; i < 3; i++)
                    {
                        GameObject item = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardLeftItem, i + 1));
                        if (item.activeSelf)
                        {
                            tmpJobHasDrag = false;
                            break;
                        }
                    }
                    if (tmpJobHasDrag)
                    {
                        mNonPersistenLogicMember.mSpringPanel[0].enabled = true;
                    }
                }

                if (false == mNonPersistenLogicMember.mSpringPanel[1].enabled)
                {
                    bool tmpJobHasDrag = true;
                    for (int i = 0; i < 3; i++)
                    {
                        GameObject item = CommonUtils.GetGameObject(mUI2DBase, string.Format(mWJCardRightItem, i + 1));
                        if (item.activeSelf)
                        {
                            tmpJobHasDrag = false;
                            break;
                        }
                    }
                    if (tmpJobHasDrag)
                    {
                        mNonPersistenLogicMember.mSpringPanel[1].enabled = true;
                    }
                }
            }
        }

        void HelpOnScrollStar(GameObject go)
        {
            onScrollStarte();
        }

        /// <summary>
        /// Converts a side-card drag into scroll movement; a drag of 100 units to the right gives
        /// Scroll(-1.5).
        /// </summary>
        void HelpOnScroll(GameObject go, Vector2 delta)
        {
            CommonUtils.GetComponent<UIScrollView>(mUI2DBase, mWJCardScrollView).Scroll(-delta.x * 0.015f);
        }
        void HelpOnScrollEnd(GameObject go)
        {
            onScrollFinishe();
        }

        /// <summary>
        /// For a drag from a slot, a hero there is recorded as that slot widget's entry in
        /// mCurCardObj, drawn on the dragged copy, and every card currently showing that hero is
        /// hidden. An empty slot starts nothing. A drag from the strip only hides the source card.
        /// DragDropRelease restores what is hidden here.
        /// </summary>
        void DragDropStart(GameObject self, GameObject copyFrom)
        {
            if (copyFrom.transform.parent.name.Equals("EmPos"))
            {
                int mKengWei = Convert.ToInt32(copyFrom.name.Replace("EmPos_", ""));
                int mWuJiangId = mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[mKengWei];
                if (mWuJiangId > 0)
                {
                    WuJiangInfo mWuJiangInfo = mNonPersistenLogicMember.GetWuJiangDataByID(mWuJiangId);
                    mNonPersistenLogicMember.mCurCardObj[copyFrom] = mWuJiangInfo;
                    RefreshWJCard(self, mWuJiangInfo, false);

                    foreach (KeyValuePair<GameObject, WuJiangInfo> pair in mNonPersistenLogicMember.mCurCardObj)
                    {
                        if (pair.Value == mWuJiangInfo)
                        {
                            pair.Key.SetActive(false);
                        }
                    }
                }
                else
                {
                    return;
                }
            }
            else
            {
                copyFrom.SetActive(false);
            }
        }

        /// <summary>
        /// Preview only, with no data changed. When the pointer is over a slot widget (names with
        /// "(Clone)", which Unity gives instantiated copies, are skipped) that the current
        /// restrictions allow, is unlocked and holds a different hero, it shows the light beam
        /// there, fades the dragged copy to half alpha and shows prompts above other seated heroes.
        /// In any other case everything is reset.
        /// </summary>
        void OnDragDropMove(GameObject self, GameObject copyFrom)
        {
            if (copyFrom.transform.parent.name.Equals("EmPos"))
            {
                int mKengWei = Convert.ToInt32(copyFrom.name.Replace("EmPos_", ""));
                int mWuJiangId = mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[mKengWei];
                if (mWuJiangId == 0)
                {
                    return;
                }
                    
            }

            string a = UICamera.hoveredObject ? UICamera.hoveredObject.name : null;
            if (null != a && !a.Contains("(Clone)") && a.Contains("EmPos_") && mNonPersistenLogicMember.mCurCardObj.ContainsKey(copyFrom))
            {
                int mDroped = Convert.ToInt32(a.Replace("EmPos_", ""));
                if (mNonPersistenLogicMember.mSpecialEmPos > 0 && mNonPersistenLogicMember.mSpecialEmPos != mDroped)
                {
                    return;
                }

                if (mNonPersistenLogicMember.mZhenXingOpened[mDroped])
                {
                    int mWuJiangId = mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[mDroped];
                    WuJiangInfo mWuJiangInfo = null;
                    GameObject mWjInfo = null;
                    if (mWuJiangId != 0)
                    {
                        mWuJiangInfo = mNonPersistenLogicMember.GetWuJiangDataByID(mWuJiangId);
                        if (mWuJiangInfo != null)
                        {

                            foreach (KeyValuePair<GameObject, WuJiangInfo> pair in mNonPersistenLogicMember.mCurCardObj)
                            {
                                if (pair.Value == mWuJiangInfo)
                                {
                                    mWjInfo = pair.Key;
                                    break;
                                }
                            }
                        }
                    }

                    if (mWuJiangInfo != mNonPersistenLogicMember.mCurCardObj[copyFrom])
                    {
                        if (null == mNonPersistenLogicMember.mScene_Buzheng_GuanZhuObj)
                        {
                            mNonPersistenLogicMember.mScene_Buzheng_GuanZhuObj = GameObject.Instantiate<GameObject>(ResourceControl.ResourceManager.LoadPrefab("eff_scenes_hx_buzhen_guangshu_01"));
                            mNonPersistenLogicMember.mScene_Buzheng_GuanZhuObj.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
                            mNonPersistenLogicMember.mScene_Buzheng_GuanZhuObj.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                            mNonPersistenLogicMember.mScene_Buzheng_GuanZhuObj.transform.localScale = new Vector3(1, 1, 1);
                        }
                        mNonPersistenLogicMember.mScene_Buzheng_GuanZhuObj.transform.localPosition = mGuanZhuDizuoEffectPos[mDroped];
                        mNonPersistenLogicMember.mScene_Buzheng_GuanZhuObj.SetActive(true);

                        self.GetComponent<UIWidget>().alpha = .5f;

                        for (int i = 1; i < mNonPersistenLogicMember.mBuZhenChangePromptUI.Length; i++)
                        {
                            // No prompt appears over the dragged hero's own model; in restricted
                            // mode only the special slot gets one.
                            if (null != mNonPersistenLogicMember.mBuZhenChangePromptUI[i] && mNonPersistenLogicMember.GetWuJiangDataByID(mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[i]) != mNonPersistenLogicMember.mCurCardObj[copyFrom])
                            {
                                if (mNonPersistenLogicMember.mSpecialEmPos > 0)
                                {
                                    if (mNonPersistenLogicMember.mSpecialEmPos == i)
                                    {
                                        mNonPersistenLogicMember.mBuZhenChangePromptUI[i].SetActive(true);
                                    }
                                    else
                                    {
                                        mNonPersistenLogicMember.mBuZhenChangePromptUI[i].SetActive(false);
                                    }
                                }
                                else
                                {
                                    mNonPersistenLogicMember.mBuZhenChangePromptUI[i].SetActive(true);
                                }

                            }
                        }
                        return;
                    }
                }
            }

            self.GetComponent<UIWidget>().alpha = 1;
            if (null != mNonPersistenLogicMember.mScene_Buzheng_GuanZhuObj)
            {
                mNonPersistenLogicMember.mScene_Buzheng_GuanZhuObj.SetActive(false);
            }
            for (int i = 1; i < mNonPersistenLogicMember.mBuZhenChangePromptUI.Length; i++)
            {
                if (null != mNonPersistenLogicMember.mBuZhenChangePromptUI[i])
                {
                    mNonPersistenLogicMember.mBuZhenChangePromptUI[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// First restores what DragDropStart hid, then repeats the hover test from OnDragDropMove.
        /// A drop into an empty slot by an unseated hero is refused with a message once the seated
        /// count reaches the cap. Example: cap 3 with 3 seated gives message 100375. Otherwise it
        /// posts DropFinish, and OnEvent does the real update.
        /// </summary>
        void DragDropRelease(GameObject self, GameObject copyFrom)
        {
            if (copyFrom.transform.parent.name.Equals("EmPos"))
            {
                int mKengWei = Convert.ToInt32(copyFrom.name.Replace("EmPos_", ""));
                int mWuJiangId = mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[mKengWei];
                if (mWuJiangId == 0)
                {
                    return;
                }
                    
            }


            if (copyFrom.transform.parent.name.Equals("EmPos"))
            {
                int mKengWei = Convert.ToInt32(copyFrom.name.Replace("EmPos_", ""));
                int mWuJiangId = mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[mKengWei];
                if (mWuJiangId > 0)
                {
                    WuJiangInfo mWuJiangInfo = mNonPersistenLogicMember.GetWuJiangDataByID(mWuJiangId);
                    foreach (KeyValuePair<GameObject, WuJiangInfo> pair in mNonPersistenLogicMember.mCurCardObj)
                    {
                        if (pair.Value == mWuJiangInfo)
                        {
                            pair.Key.SetActive(true);
                        }
                    }
                }
            }
            else
            {
                copyFrom.SetActive(true);
            }

            string a = UICamera.hoveredObject ? UICamera.hoveredObject.name : null;
            if (null != a && !a.Contains("(Clone)") && a.Contains("EmPos_") && mNonPersistenLogicMember.mCurCardObj.ContainsKey(copyFrom))
            {
                int mDroped = Convert.ToInt32(a.Replace("EmPos_", ""));
                if (mNonPersistenLogicMember.mSpecialEmPos > 0 && mNonPersistenLogicMember.mSpecialEmPos != mDroped)
                {
                    return;
                }

                if (mNonPersistenLogicMember.mZhenXingOpened[mDroped])
                {
                    int mWuJiangId = mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[mDroped];
                    WuJiangInfo mWuJiangInfo = null;
                    GameObject mWjInfo = null;
                    if (mWuJiangId != 0)
                    {
                        mWuJiangInfo = mNonPersistenLogicMember.GetWuJiangDataByID(mWuJiangId);
                        if (mWuJiangInfo != null)
                        {
                            foreach (KeyValuePair<GameObject, WuJiangInfo> pair in mNonPersistenLogicMember.mCurCardObj)
                            {
                                if (pair.Value == mWuJiangInfo)
                                {
                                    mWjInfo = pair.Key;
                                    break;
                                }
                            }
                        }
                    }

                    if (mWuJiangInfo != mNonPersistenLogicMember.mCurCardObj[copyFrom])
                    {
                        bool cantReset = false;
                        if (mNonPersistenLogicMember.mCountLimit != -1 && mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[mDroped] == 0)
                        {
                            bool tmpHasInBuZhen = false;
                            int tmpWJID = mNonPersistenLogicMember.mCurCardObj[copyFrom].Index;
                            for (int i = 1; i < mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang.Length; i++)
                            {
                                if (mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[i] == tmpWJID)
                                {
                                    tmpHasInBuZhen = true;
                                    break;
                                }
                            }
                            if (!tmpHasInBuZhen)
                            {
                                int cnt = 0;
                                for (int i = 1; i < mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang.Length; i++)
                                {
                                    if (mNonPersistenLogicMember.mCurEmBattle.mEmWuJiang[i] > 0)
                                    {
                                        cnt++;
                                    }
                                }
                                if (cnt >= mNonPersistenLogicMember.mCountLimit)
                                {
                                    Event evt3 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                    evt3.AddParam("MSG", string.Format(StrTable.getStr(100375), mNonPersistenLogicMember.mCountLimit));
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt3);
                                    cantReset = true;
                                }
                            }
                        }
                        if (!cantReset)
                        {
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BuZhen_WJCard_DropFinish);
                            evt.AddParam("CopyFrom", copyFrom);
                            evt.AddParam("CardBeTouch", mWjInfo);
                            evt.AddParam("WjInfoBeTouch", mWuJiangInfo);
                            evt.AddParam("Index", mDroped);
                            evt.AddParam("WJData", mNonPersistenLogicMember.mCurCardObj[copyFrom]);
                            // RefreshCard is false for slot-to-slot moves, because strip cards do
                            // not change then.
                            evt.AddParam("RefreshCard", !copyFrom.transform.parent.name.Equals("EmPos"));
                            Singleton<EventManager>.GetSingleton().PostEvent(evt);
                            if (copyFrom.transform.parent.name.Equals("EmPos"))
                            {
                                // For a slot-to-slot move, the two slot widgets swap their entries
                                // in mCurCardObj so that later drags from them find the right
                                // heroes; an empty target maps the source slot to null.
                                mNonPersistenLogicMember.mCurCardObj[UICamera.hoveredObject] = mNonPersistenLogicMember.mCurCardObj[copyFrom];
                                mNonPersistenLogicMember.mCurCardObj[copyFrom] = mWuJiangInfo;
                            }
                        }
                    }
                }
            }

            // The preview state is reset on every release, whether the drop was accepted or not.
            self.GetComponent<UIWidget>().alpha = 1;
            if (null != mNonPersistenLogicMember.mScene_Buzheng_GuanZhuObj)
            {
                mNonPersistenLogicMember.mScene_Buzheng_GuanZhuObj.SetActive(false);
            }
            for (int i = 1; i < mNonPersistenLogicMember.mBuZhenChangePromptUI.Length; i++)
            {
                if (null != mNonPersistenLogicMember.mBuZhenChangePromptUI[i])
                {
                    mNonPersistenLogicMember.mBuZhenChangePromptUI[i].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Each talent entry shows its name, or a numbered default when the name is empty, and its
        /// four attribute values. The entry matching mCurEmBattle.mTianFuIndex is marked, copied to
        /// the current-talent label and passed to WuJiang.SetTianFuJiaChengAttr. The table is told
        /// to lay out again because entries are switched on here.
        /// </summary>
        private void RefreshTianFuInfo()
        {
            for (int i = 0; i < PlayState.mainPlayer.Attribute.mMsgStarList.Count; i++)
            {
                string CurexchangeType = PlayState.mainPlayer.Attribute.mMsgStarList[i].name == "" ? (StrTable.getStr(100376) + (i + 1) + ":") : PlayState.mainPlayer.Attribute.mMsgStarList[i].name;
                CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mTianFuJieDianName, i + 1)).GetComponent<UILabel>().text = CurexchangeType;
                CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mTianFuAttr, i + 1)).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100377),
                    PlayState.mainPlayer.Attribute.mMsgStarList[i].inborn_add_hero_attr.man_li,
                    PlayState.mainPlayer.Attribute.mMsgStarList[i].inborn_add_hero_attr.min_rui,
                    PlayState.mainPlayer.Attribute.mMsgStarList[i].inborn_add_hero_attr.jian_ren,
                    PlayState.mainPlayer.Attribute.mMsgStarList[i].inborn_add_hero_attr.ling_wu);
                CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mTianFuJieDianName, i + 1)).gameObject.SetActive(true);
                if (mNonPersistenLogicMember.mCurEmBattle.mTianFuIndex == i)
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, mNowTianFuName).GetComponent<UILabel>().text = CurexchangeType;
                    CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mXuanZhong, i + 1)).gameObject.SetActive(true);
                    WuJiang.SetTianFuJiaChengAttr(PlayState.mainPlayer.Attribute.mMsgStarList[i].inborn_add_hero_attr);
                }
                else
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mXuanZhong, i + 1)).gameObject.SetActive(false);
                }
            }
            CommonUtils.GetTransform(mUI2DBase.GameObject, mTianFuTable).GetComponent<UITable>().repositionNow = true;
        }
        private void ExChangeTianFu(GameObject go)
        {
            // The trigger's parent name is the 1-based entry number, and the request sends it as a
            // 0-based idx for PlayState.CurZhenRong. Example: parent "2" sends idx 1.
            int choiceName = Convert.ToInt32(go.transform.parent.name);
            NetProto.MsgInbornSelect request = new NetProto.MsgInbornSelect();
            request.formation = PlayState.CurZhenRong;
            request.idx = choiceName - 1;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgInbornSelect, request, ENetSession.ENS_C2S);
        }
        /// <summary>
        /// The panel is visible exactly while the toggle is false.
        /// </summary>
        private void OnOpenTianFuPanel(GameObject go)
        {
            bool mFlags = false;
            mFlags = go.transform.GetComponent<UIToggle>().value;
            CommonUtils.GetTransform(mUI2DBase.GameObject, mTianFuPanel).gameObject.SetActive(!mFlags);
        }




        /// <summary>
        /// State for one open session, created in Open and released in Close after Destory. Arrays
        /// of length 6 are indexed by slot number 1 to 5, and slot-based loops start at 1.
        /// </summary>
        public class NonPersistenLogicMember
        {

            public BuZhenWuJiangContainerUI.TabType mTableType = BuZhenWuJiangContainerUI.TabType.All;

            public CameraChangeMoudle mCameraChangeMoudle;
            public RenderSettingChangeModule mRenderSettingChangeModule;
            public GameObject mSceneRoot;

            public GameObject mScene_Buzheng_plane;
            public GameObject mScene_Buzheng_di;
            public GameObject mScene_Buzheng_li;
            public GameObject mScene_Buzheng_roleRoot;
            public GameObject mScene_Buzheng_GuanZhuObj;
            public GameObject[] mHunShiObj = new GameObject[6];
            public GameObject[] mHunShiEffectObj = new GameObject[6];
            /// <summary>
            /// Role models per slot; null means no model, which WuJiangPosOnClick also reads as an
            /// empty or locked slot.
            /// </summary>
            public UIRoleModelMoudle[] mWuJiangObj = new UIRoleModelMoudle[6];
            public GameObject[] mChangeWJBoomEffect = new GameObject[6];
            public GameObject[] mBuZhenChangePromptUI = new GameObject[6];

            public EmBattleInfo mCurEmBattle;
            public BuZhenProperty mBuZhenProperty;

            public int mCountLimit = -1;//人数限制
            /// <summary>
            /// Open and Update write only slots 2 to 5, so slot 1 stays open.
            /// </summary>
            public bool[] mZhenXingOpened = new bool[6]{true,true,true, true, true, true };//备战阵型开启状态
            public string[] mZhenXingLockDes = new string[6] { "", "", "", "", "", "" };//阵型未开锁锁定名称

            /// <summary>
            /// Time stamp from Time.realtimeSinceStartup while a delayed unlock is pending; 0 means
            /// none.
            /// </summary>
            public float mZhenXingOpenedDelay = 0;

            public List<WuJiangInfo> mWJCards = new List<WuJiangInfo>();
            /// <summary>
            /// Maps each card widget, side card and slot widget to the hero it currently shows. The
            /// drag handlers use it to find the dragged hero and the cards to hide or show.
            /// </summary>
            public Dictionary<GameObject, WuJiangInfo> mCurCardObj = new Dictionary<GameObject, WuJiangInfo>();
            /// <summary>
            /// Real indices of the visible wrap cards, at most six, kept in order by WrapCallBack.
            /// </summary>
            public List<int> mCurViewCardIndex = new List<int>();
            public SpringPanel[] mSpringPanel;
            public bool mFirstRefreshLeftRightButtonCard = true;

            /// <summary>
            /// 0 means no restriction; otherwise the slot number 1 to 5 that the drag handlers
            /// accept as a drop target.
            /// </summary>
            public int mSpecialEmPos = 0;//特殊阵形坐标
            /// <summary>
            /// 1-based position among the wrap's cards in on-screen order; 0 locks every card while
            /// the restricted mode is on.
            /// </summary>
            public int mSpecialCardPos = 0;//特殊作用下的卡牌随意拖动坐标

            /// <summary>
            /// Linear search of mWJCards by Index; returns the first match, or null when the id is
            /// absent, including 0 for an empty slot.
            /// </summary>
            public WuJiangInfo GetWuJiangDataByID(int index)
            {
                for (int i = 0; i < mWJCards.Count; i++)
                {
                    if (mWJCards[i].Index == index)
                    {
                        return mWJCards[i];
                    }
                }
                return null;
            }

            /// <summary>
            /// Uploads the formation and refreshes the player's stored copy before the session is
            /// dropped, so edits are sent again at close even though each drop already uploaded.
            /// </summary>
            public void Destory()
            {
                if (null != mCurEmBattle)
                {
                    mCurEmBattle.UpdateToServer();
                    PlayState.mainPlayer.mCompleteMember.EmBattles[(int)mCurEmBattle.mType].Refresh(mCurEmBattle);
                }
                mCameraChangeMoudle = null;
                mRenderSettingChangeModule = null;
            }
        }

        /// <summary>
        /// Data that outlives a single session.
        /// </summary>
        public class PersistenLogicMember
        {
            //遗赠一下武将请UI保留
            public List<uint> mSpecifiedWuJiangID = new List<uint>();
        }
    }
}
