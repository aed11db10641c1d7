/*
 * Drives the battle widget for one WuJiang slot. The constructor finds its child objects,
 * registers the events that OnEvent handles and binds click, press and drag input unless the
 * battle is BTTYPE_ARENA_O. RefreshWJ must run before Update, because Update reads
 * mMingJiangSkillCD, which only RefreshWJ fills. Every frame, Update repaints the cooldown mask,
 * the HP bar, the skill-ready highlight, the energy particle and the state icon from the WuJiang.
 * A vertical drag is tracked in OnDrag, and only a finished downward drag in OnDragEnd posts the
 * switch request. Destory returns the pooled particles and unregisters the same event list.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// Each instance is bound to one root GameObject, and RefreshWJ can rebind it to another
    /// WuJiang. Most visual state is recomputed each frame, so external code mostly changes
    /// behaviour by toggling the public flags or posting events.
    /// </summary>
    public class BattleWuJiangUI : SubBaseUI
    {
        /// <summary>
        /// These are child names resolved under mRoot, through FindChild or mUI2DBase lookups, each
        /// time they are needed.
        /// </summary>
        private static string mHeadIcon = "TouXiang";
        private static string mHP = "HP";

        private static string mFeiIcon = "Fei" ;
        private static string mFeiValue = "Fei/Label";
        private static string mParticle = "Particle";
        private static string mCoolTishi = "CoolTishi";
        private static string mWillDead = "WillDead" ;

        private static string mStateTiShi = "StateTiShi";

        private static string mMainTiShi = "MainTiShi";

        /// <summary>
        /// Element 0 and element 1 are passed in that order to CommonUtils.SetIcon.
        /// UpdateStatePrompt compares only element 1 with the current spriteName, to skip redundant
        /// SetIcon calls.
        /// </summary>
        private static string[] mYinKongSprite = new string[] { "JiChuTuBiao3", "ZDXX_03" };

        private static string[] mChenMoSprite = new string[] { "JiChuTuBiao3", "ZDXX_02" };

        private static string[] mJiHuoSprite = new string[] { "JiChuTuBiao3", "ZDXX_01" };

        private static string[] mStopChangeSprite = new string[] { "JiChuTuBiao5", "ZDXX_04" };

        private static string mChangWJPrompt = "ChangeWJPrompt";

        private static string mMJPrompt = "MJPrompt"; 

        private static string mSwitchMainPrompt = "SwitchMainPrompt";
        
        private static string mMove = "Move";

        private static string mQieHuanTiShi = "QieHuanTiShi";

        /// <summary>
        /// UP and DOWN mark a drag committed in that direction. _UP and _DOWN mark a committed drag
        /// that reversed by more than 10 units. While in those states, OnDrag discards the
        /// accumulated offset on each call, so only a single delta of more than 1 unit back in the
        /// original direction restores UP or DOWN.
        /// </summary>
        private enum DragType
        { 
            _UP=0,
            UP,
            _DOWN,
            DOWN,
            NONE,
        }

        /// <summary>
        /// Routes every registered event to OnEvent. Destory unregisters exactly the list
        /// registered in the constructor, so the two lists must be edited together.
        /// </summary>
        EventReceiver mEventReceiver;

        public WuJiang mWuJiang;
        /// <summary>
        /// Assigned by RefreshWJ and dereferenced without null checks in Update and OnClickUI, so
        /// these paths require a non-null WuJiang whose EUNIT_SKILL_MINJIANG skill is a
        /// Player.SkillCD.
        /// </summary>
        public Player.SkillCD mMingJiangSkillCD;
        /// <summary>
        /// Sent as the "minjiang" parameter of EN_USE_MINGJIANGSKILL.
        /// </summary>
        private int mMingJiangIndex;
        NGUIParticle mEnergyParticle;
        public TweenScale mCoolTiShiAni;
        public UILabel mCoolTiShiLabel;
        /// <summary>
        /// Starts false. Within this class it is cleared when a drag prompt particle is shown, and
        /// set only when a shown drag prompt is hidden. Update hides the energy particle whenever
        /// it is false.
        /// </summary>
        public bool mIsCanShowEnergyParticle;

        /// <summary>
        /// Toggled by the RefBlinkUI setter and by the EN_MOVIE_STOP_BLINK and
        /// EN_MOVIE_RESUMSE_BLINK events.
        /// </summary>
        public bool mIsStopFlash;
        /// <summary>
        /// When true, it blocks drag-down switching and the switch hint. It is set from the
        /// constructor's condition and the backup and change events.
        /// </summary>
        public bool mIsStopSwitch;
        /// <summary>
        /// When true, OnClickUI ignores taps. It is driven by EN_MOVIE_STOP_MJ and
        /// EN_MOVIE_RESUMSE_MJ.
        /// </summary>
        public bool mIsStopMJ;
        /// <summary>
        /// OnDragEnd sets this with a 0.2 second wait after posting a switch request. Update counts
        /// the wait down in unscaled time, and until it ends, drag prompts and further requests are
        /// suppressed.
        /// </summary>
        public bool mIsSwitchWaitDelta;
        public float mSwitchWaitDeltaTime;
        private NGUIParticle mParticleChangeWJ;
        private NGUIParticle mParticleMJ;
        private Transform mTransSwitchMain;
        private DragType mDragType = DragType.NONE;
        /// <summary>
        /// Total drag movement since OnDragStart, or since the last reset when the gesture is
        /// cancelled or re-locked.
        /// </summary>
        private Vector2 mDragMoveOffset = Vector2.zero;
        /// <summary>
        /// Runs of consecutive deltas with the same vertical sign. Each run is zeroed as soon as a
        /// delta of the opposite sign arrives, so only an uninterrupted reversal of more than 10
        /// units cancels a committed direction.
        /// </summary>
        private Vector2 mDragUnbrokenUp = Vector2.zero;
        private Vector2 mDragUnbrokenDown = Vector2.zero;
        private UISprite mStateSprite;
        private UISprite mHeadMask;
        /// <summary>
        /// Fetched only outside BTTYPE_ARENA_O, so in that mode the switch hint logic in Update
        /// never runs.
        /// </summary>
        private GameObject mQieHuanTisHiObj = null;
        /// <summary>
        /// Gates MingJiangButtonOnClick. It is flipped by the EN_BATTLEWJUI_ENABLE and
        /// EN_BATTLEWJUI_DISABLE events.
        /// </summary>
        private bool mEnable = true;

        public BattleWuJiangUI[] mParentArray;

        /// <summary>
        /// Stores the value in both cases. ReachCondition(102, true) only decides whether
        /// mIsStopFlash starts cleared (condition met) or set.
        /// </summary>
        public BlinkUI RefBlinkUI
        {
            set
            {
                if (CommonUtils.ReachCondition(102, true))
                {
                    mBlinkUI = value;
                    mIsStopFlash = false;
                }
                else
                {
                    mBlinkUI = value;
                    mIsStopFlash = true;
                }
            }
        }
        public BlinkUI mBlinkUI;

        /// <summary>
        /// Assigned from outside. Only its mWuJiang slots 3 and 4 are read. Update dereferences it
        /// whenever mQieHuanTisHiObj exists and switching is allowed, so it must be set before that
        /// point.
        /// </summary>
        public WuJiangBackupQueue mWuJiangBackupQueue;

        public bool mIsRightShow;


        private BattleType mBattleType;

        /// <summary>
        /// Edge detector for the skill-ready highlight. The brighten, particle and sound fire once
        /// on the transition to ready, and the greying fires once on leaving ready.
        /// </summary>
        private bool mMingJiangActivityFlag;

        /// <summary>
        /// Makes the death greying in Update run once per binding. RefreshWJ clears it.
        /// </summary>
        private bool mDeadFlag;

        /// <summary>
        /// Accumulates unscaled time while the skill button is held. Once it passes 0.8 seconds,
        /// Update refreshes the skill tips.
        /// </summary>
        private float mSkillPressedTime;

        private bool mIsSkillPressed;

        private SkillTipsUI mSkillTipsUI; 

        /// <summary>
        /// Set on EN_Battle_Finsh. After that, Update returns immediately.
        /// </summary>
        private bool mFinish;

        public BattleWuJiangUI(BaseUI baseUI, GameObject root, WuJiang wujiang, int mingJiangIndex, bool isChangeWJ=true, SkillTipsUI skillTipsUI= null, BattleType battleType = BattleType.BTTYPE_NONE)
            :base(baseUI, root)
        {
            // Registration happens before mWuJiang is assigned. OnEvent returns early while
            // mWuJiang is null, so an event arriving in between is ignored.
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_MingJiangEnergyModify);
            mEventReceiver.RegisterEvent(EEventName.EN_BATTLEWJUI_HIDE);
            mEventReceiver.RegisterEvent(EEventName.EN_BATTLEWJUI_SHOW);
            mEventReceiver.RegisterEvent(EEventName.EN_BATTLEWJUI_ENABLE);
            mEventReceiver.RegisterEvent(EEventName.EN_BATTLEWJUI_DISABLE);
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_REBORN_NEXT);
            mEventReceiver.RegisterEvent(EEventName.EN_Show_Energy_Consume_MSG);
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_STOP_BLINK);
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_RESUMSE_BLINK);
            mEventReceiver.RegisterEvent(EEventName.EN_SHOW_BACKUP);
            mEventReceiver.RegisterEvent(EEventName.EN_HIDE_BACKUP);
            mEventReceiver.RegisterEvent(EEventName.EN_ENABLE_CHANGE);
            mEventReceiver.RegisterEvent(EEventName.EN_DISABLE_CHANGE);
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_STOP_MJ);
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_RESUMSE_MJ);
            mEventReceiver.RegisterEvent(EEventName.EN_SHOW_SWITCH_CMD);
            mEventReceiver.RegisterEvent(EEventName.EN_HIDE_SWITCH_CMD);
            mIsSwitchWaitDelta = false;
            mSwitchWaitDeltaTime = 0f;
            mWuJiang = wujiang;
            mMingJiangIndex = mingJiangIndex;
           
            // The energy particle is optional. ShowEnergyPrompt and Destory both tolerate its
            // absence.
            if (mRoot.transform.FindChild(mParticle) != null)
            {
                mEnergyParticle = mBaseUI.mUI2DBase.GetComponent<NGUIParticle>(mRoot.transform, mParticle);
            }

            // Both components are read only if the CoolTishi child exists. OnClickUI's ChenMo
            // branch and OnDragEnd still dereference them unguarded.
            Transform cool = mRoot.transform.FindChild(mCoolTishi);
            if (cool != null)
            {
                mCoolTiShiAni = cool.gameObject.GetComponent<TweenScale>();
                mCoolTiShiLabel = cool.gameObject.GetComponent<UILabel>();
            }

            mBattleType = battleType;

            // In BTTYPE_ARENA_O no click, press or drag input is bound to the root.
            if (battleType != BattleType.BTTYPE_ARENA_O)
            {
                // Binds the click and press handlers, then passes a callback that receives the
                // bound object and attaches the three drag handlers to its UIEventListener, if it
                // has one.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, mRoot, 0,
                    new UIEventListener.VoidDelegate[] { OnClickUI },
                    new UIEventListener.BoolDelegate[] { ButtonOnPressed },
                    new UIEventListener.VoidDelegate((GameObject go) =>
                    {
                        UIEventListener listeners = go.GetComponent<UIEventListener>();
                        if (listeners != null)
                        {
                            listeners.onDragStart = OnDragStart;
                            listeners.onDrag = OnDrag;
                            listeners.onDragEnd = OnDragEnd;
                        }
                    }), false);
            }

          
            // These children are required. FindChild results are dereferenced directly, and
            // Destory assumes both particles exist.
            mParticleChangeWJ = root.transform.FindChild(mChangWJPrompt).gameObject.GetComponent<NGUIParticle>();
            mParticleMJ = root.transform.FindChild(mMJPrompt).gameObject.GetComponent<NGUIParticle>();
            mTransSwitchMain = root.transform.FindChild(mSwitchMainPrompt);
            UIEventListener.Get(mTransSwitchMain.gameObject).onClick = OnClickSwitchMain;
            mStateSprite = root.transform.FindChild(mStateTiShi).gameObject.GetComponent<UISprite>();
            mHeadMask = root.transform.FindChild("Mask").gameObject.GetComponent<UISprite>();

            // Reuses the local for the Move child. Its drag handlers mirror the root's. On press
            // and release it sets BlinkModule.IsKickSence, and sets JiHuoModule.IsKickSence only
            // when BlinkModule.mBlinkWuJiang is null.
            cool = mRoot.transform.FindChild(mMove);
            if (cool != null && battleType != BattleType.BTTYPE_ARENA_O)
            {
                UIEventListener listerner = UIEventListener.Get(cool.gameObject);
                listerner.onDragStart = OnDragStart;
                listerner.onDrag = OnDrag;
                listerner.onDragEnd = OnDragEnd;
                listerner.onPress = (GameObject go, bool state) =>
                    {
                        BlinkModule.IsKickSence = state;
                        if (BlinkModule.mBlinkWuJiang == null)
                        {
                            JiHuoModule.IsKickSence = state;
                        }
                    };
            }

            // 判断条件是否达到
            if (isChangeWJ == true && CommonUtils.ReachCondition(101))
            {
                // Switching is allowed only when the caller permits it and ReachCondition(101)
                // holds. Later, backup and change events can override this.
                mIsStopSwitch = false;
            }
            else
            {
                // 条件未达到,不允许切换武将
                mIsStopSwitch = true;
            }

            
            // Assigns mWuJiang again and fills mMingJiangSkillCD. This call is what makes the
            // object ready for Update.
            RefreshWJ(mWuJiang);

            mSkillTipsUI = skillTipsUI;

            if (battleType != BattleType.BTTYPE_ARENA_O)
            {
                // The switch hint object. Update shows it when the HP ratio is under 0.2.
                mQieHuanTisHiObj = CommonUtils.GetGameObject(mRoot, mQieHuanTiShi);
            }
        }

        /// <summary>
        /// Does nothing unless the current game state is a PlayState whose BattleController carries
        /// a SwitchMainCommanderComponent. Otherwise it asks that component to switch to this
        /// slot's WuJiang.
        /// </summary>
        public void OnClickSwitchMain(GameObject go)
        {
            if (mWuJiang == null || mWuJiang.IsInDead)
            {
                return;
            }
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            if (playState != null && playState.BattleController != null)
            {
                SwitchMainCommanderComponent comp = playState.BattleController.GetComponent<SwitchMainCommanderComponent>();
                if (comp != null)
                {
                    comp.SwitchTo(mWuJiang);
                }
            }
        }

        /// <summary>
        /// Returns early when the root has no MainTiShi child. The main slot is drawn at full scale
        /// and the others at 0.8 scale, and the HP sprite atlas is swapped to match. This method
        /// dereferences mWuJiang, so it needs a bound WuJiang.
        /// </summary>
        public void ShowMainTiShi(bool show)
        {
            if (mRoot.transform.FindChild(mMainTiShi) == null)
            {
                return;
            }
            mRoot.transform.FindChild(mMainTiShi).gameObject.SetActive(show);
            mWuJiang._headHp.ShowMainCommanderIcon(show);

            if (show)
            {
                mRoot.transform.localScale = Vector3.one;
                CommonUtils.SetIcon(mRoot.transform.FindChild(mHP).gameObject.GetComponent<UISprite>(), "JiChuTuBiao", "ZDJM_touxiangxuecao");
                return;
            }
            mRoot.transform.localScale = 0.8f*Vector3.one;
            CommonUtils.SetIcon(mRoot.transform.FindChild(mHP).gameObject.GetComponent<UISprite>(), "JiChuTuBiao6", "ZDJM_touxiangxuecao");
        }

         /// <summary>
         /// Checks run in this order: the YingKong tip, then the ChenMo tip, then firing the skill.
         /// Each tip appears only when the skill is ready, because a not-ready skill falls through
         /// to the final check, which also fails. For example, ChenMo with a ready skill shows
         /// string 101250 and returns. With a cooling skill, nothing happens.
         /// </summary>
         public virtual void OnClickUI(GameObject go)
         {
            if (mWuJiang == null)
            {
                return;
            }
            // Taps are ignored while a WuJiang change is pending or while a movie blocks the
            // skill.
            if (mWuJiang.mIsChangeWJWait || mIsStopMJ)
            {
                return;
            }
            // A tap cancels any drag prompt still showing.
            ShowDragUPPrompt(false);
            ShowDragDownPrompt(false);


            if (mWuJiang.IsInYingKong() && mWuJiang.IsInDead == false)
            {
                if (mMingJiangSkillCD.IsReady == true)
                {
                    if (mCoolTiShiAni != null)
                    {
                        mCoolTiShiAni.ResetToBeginning();
                        mCoolTiShiAni.PlayForward();
                    }
                    if (mCoolTiShiLabel != null)
                    {
                        mCoolTiShiLabel.text = StrTable.getStr(101249, "Code.txt");
                    }
                    return;
                }
            }

            if (mWuJiang.IsChenMo && mWuJiang.IsInDead == false)
            {
                if (mMingJiangSkillCD.IsReady == true)
                {
                    mCoolTiShiAni.ResetToBeginning();
                    mCoolTiShiAni.PlayForward();
                    mCoolTiShiLabel.text = StrTable.getStr(101250, "Code.txt");
                    return;
                }
            }
            

            // MingJiangButtonOnClick repeats its own guards (mEnable, FSM state), so reaching it
            // does not guarantee that the skill fires.
            if (mWuJiang.IsInDead == false && mMingJiangSkillCD.IsReady == true)
            {
                MingJiangButtonOnClick();
            }
        }

         /// <summary>
         /// While the guide UI is open, drag phases unlock in stages. mDragHelpMark must reach 1 to
         /// start a drag, 2 to move it and 3 to end it. A gated phase keeps the previous gesture's
         /// accumulators.
         /// </summary>
         public virtual void OnDragStart(GameObject go)
         {
             if (GuideUI.Instance().mState == UIModulesState.open && GuideUI.Instance().mNonPersistenLogicMember.mDragHelpMark < 1)
             {
                 return;
             }
             if (mWuJiang != null)
             {
                 mDragMoveOffset = Vector2.zero;
                 mDragUnbrokenUp = Vector2.zero;
                 mDragUnbrokenDown = Vector2.zero;
                 mDragType = DragType.NONE;
             }
         }
         /// <summary>
         /// Classifies the vertical drag. For example, delta y=+3 makes the offset 3, which is over
         /// 1, so the type becomes UP. Then y=-6 leaves the type unchanged and starts a downward
         /// run at -6. Then y=-5 brings the run to -11, which is under -10, so the type becomes
         /// _UP, the accumulators reset and the up prompt hides.
         /// </summary>
         public virtual void OnDrag(GameObject go, Vector2 delta)
         {
             if (GuideUI.Instance().mState == UIModulesState.open && GuideUI.Instance().mNonPersistenLogicMember.mDragHelpMark < 2)
             {
                 return;
             }
             if(mWuJiang != null)
             {
                 mDragMoveOffset += delta;

                 // Commitment uses the total offset, but cancellation below uses only the
                 // uninterrupted run. Small jitter therefore neither flips the direction nor
                 // cancels it.
                 if (mDragMoveOffset.y > 1 && (mDragType == DragType.NONE || mDragType == DragType._UP))
                 {
                     mDragType = DragType.UP;
                 }
                 else if (mDragMoveOffset.y < -1 && (mDragType == DragType.NONE || mDragType == DragType._DOWN))
                 {
                     mDragType = DragType.DOWN;
                 }
                 else if (mDragType == DragType._UP || mDragType == DragType._DOWN)
                 {
                     mDragMoveOffset = Vector2.zero;
                     return;
                 }
                 
                 if(delta.y > 0)
                 {
                     mDragUnbrokenUp += delta;
                     mDragUnbrokenDown = Vector2.zero;
                     if (mDragType == DragType.DOWN && mDragUnbrokenUp.y > 10)
                     {
                         mDragType = DragType._DOWN;
                         mDragUnbrokenUp = Vector2.zero;
                         mDragMoveOffset = Vector2.zero;
                         ShowDragDownPrompt(false);
                     }
                 }
                 else if (delta.y < 0)
                 {                   
                     mDragUnbrokenUp = Vector2.zero;
                     mDragUnbrokenDown += delta;
                     if (mDragType == DragType.UP && mDragUnbrokenDown.y < -10)
                     {
                         mDragType = DragType._UP;
                         mDragUnbrokenDown = Vector2.zero;
                         mDragMoveOffset = Vector2.zero;
                         ShowDragUPPrompt(false);
                     }
                 }
                 // Together with the inner test, this means only a DOWN drag outside the
                 // post-request wait shows the switch prompt. Every switch precondition must hold,
                 // including a non-empty, ready backup queue and a WuJiang that can change.
                 if (mDragType != DragType.UP && !mIsSwitchWaitDelta)
                 {
                     if (mWuJiangBackupQueue != null && mDragType == DragType.DOWN)
                     {
                         if (!mIsStopSwitch && !mWuJiangBackupQueue.IsEmpty() && !mWuJiang.mIsChangeWJWait && mWuJiangBackupQueue.IsReady(mWuJiang)
                             && !mWuJiang.IsInYingKong() && mWuJiang.mCanChangeWJ)
                         {
                             ShowDragDownPrompt(true);
                         }
                     }
                 }
             }
         }

         /// <summary>
         /// Only a DOWN gesture acts, and each branch is tried in order. A dead backup in slot 3
         /// shows tip 101251. A ready switch posts EN_INPUT_CHANGE_PIONEER and starts the 0.2
         /// second wait. YingKong shows tip 101249. Otherwise, a non-empty queue shows the energy
         /// cost. An empty queue that is not ready does nothing.
         /// </summary>
         public virtual void OnDragEnd(GameObject go)
         {
             if (GuideUI.Instance().mState == UIModulesState.open && GuideUI.Instance().mNonPersistenLogicMember.mDragHelpMark < 3)
             {
                 return;
             }
             if (mWuJiang != null)
             {
                 if (mDragType != DragType.UP && !mIsSwitchWaitDelta)
                 {

                     if (mWuJiangBackupQueue != null && mDragType == DragType.DOWN)
                     {
                         if (!mIsStopSwitch && !mWuJiang.mIsChangeWJWait)
                         {
                             if (mWuJiangBackupQueue.mWuJiang[3] != null && mWuJiangBackupQueue.mWuJiang[3].IsInDead == true)
                             {
                                 mCoolTiShiAni.ResetToBeginning();
                                 mCoolTiShiAni.PlayForward();
                                 mCoolTiShiLabel.text = StrTable.getStr(101251, "Code.txt");

                             }
                             else if (mWuJiangBackupQueue.IsReady(mWuJiang) && !mWuJiang.IsInYingKong() && mWuJiang.mCanChangeWJ)
                             {

                                 Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
                                 evt.AddParam("WJGuid", mWuJiang.GuidFromServer);
                                 Singleton<EventManager>.GetSingleton().PostEvent(evt);
                                 // Starts the wait window that OnDrag, OnDragEnd and Update all
                                 // honour, so that one gesture cannot post several switch
                                 // requests.
                                 mIsSwitchWaitDelta = true;
                                 mSwitchWaitDeltaTime = 0.2f;
                             }
                             else if (mWuJiang.IsInYingKong())
                             {
                                 mCoolTiShiAni.ResetToBeginning();
                                 mCoolTiShiAni.PlayForward();
                                 mCoolTiShiLabel.text = StrTable.getStr(101249, "Code.txt");
                                 ShowDragDownPrompt(false);
                             }
                             else if (!mWuJiangBackupQueue.IsEmpty())
                             {
                                 mCoolTiShiAni.ResetToBeginning();
                                 mCoolTiShiAni.PlayForward();
                                 // The cost is computed from the slot 3 backup and the current
                                 // WuJiang. The same count is formatted into both the cooldown
                                 // label and the lobby short prompt.
                                 int count = PlayState.mainPlayer.ChangeWJEnergyConsume(mWuJiangBackupQueue.mWuJiang[3], mWuJiang);
                                 mCoolTiShiLabel.text = string.Format(StrTable.getStr(101252, "Code.txt"), count);
                                 Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(string.Format(StrTable.getStr(101253, "Code.txt"), count));
                             }
                         }
                     }
                 }
             }
         }


        /// <summary>
        /// Runs once per frame. It stops completely after battle finish, and stops after hiding the
        /// switch hint when no WuJiang is bound.
        /// </summary>
        public void Update()
        {
            if (mFinish == true)
            {
                return;
            }
            if (null != mQieHuanTisHiObj && null == mWuJiang)
            {
                mQieHuanTisHiObj.SetActive(false);
            }

            if (mWuJiang == null)
            {
                return;
            }

            // Timing uses unscaled time, so it works while the game time scale is 0. Past 0.8
            // seconds, Refresh is called again on every frame the button stays held, and only for
            // a learned skill.
            if (mIsSkillPressed && mMingJiangSkillCD.Learned && mSkillTipsUI != null)
            {
                mSkillPressedTime += Time.unscaledDeltaTime;
                if (mSkillPressedTime > 0.8f)
                {
                    mSkillTipsUI.Refresh(mMingJiangSkillCD, mWuJiang.WuJiangInfo.WuJiangCfg);
                }
            }
            // Counts the wait down. At 60 frames per second, 0.2 seconds clears after about 12
            // frames.
            if (mIsSwitchWaitDelta)
            {
                mSwitchWaitDeltaTime -= Time.unscaledDeltaTime;
                if (mSwitchWaitDeltaTime <= 0)
                {
                    mIsSwitchWaitDelta = false;
                }
            }

            // The skill cooldown takes priority over the change wait. For example, 3 seconds left
            // of a 10 second cooldown fills 0.3 of the mask, inverted. With no cooldown, a change
            // wait time of 0.75 fills 0.75 / 1.5 = 0.5, not inverted. Otherwise the mask is
            // cleared.
            if (mWuJiang.IsInDead == false && mMingJiangSkillCD.GetLeftTimeCD > 0)
            {
                mHeadMask.invert = true;
                mHeadMask.fillAmount = mMingJiangSkillCD.GetLeftTimeCD / mMingJiangSkillCD.Skill.fCoolDown;
            }
            else if (mWuJiang.IsInDead == false && mWuJiang.mIsChangeWJWait)
            {
                mHeadMask.invert = false;
                mHeadMask.fillAmount = mWuJiang.mChangeWJWaitTime / 1.5f;
            }
            else
            {
                mHeadMask.fillAmount = 0;
            }


            //更新血条
            float hpPercent = (float)mWuJiang.Attribute.mCurHp/(float)mWuJiang.Attribute.mMaxHp;
            // The HP ratio drives the bar fill directly. For example, 150 of 1000 gives a fill of
            // 0.15, and the WillDead marker shows because 0.15 is in the range (0, 0.2]. At
            // exactly 0 HP the marker hides.
            mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mHP).fillAmount = hpPercent;

            mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mWillDead).gameObject.SetActive((hpPercent <= 0.2f && hpPercent > 0f));



            // The highlight turns on when the skill is ready and the WuJiang is not already
            // casting. Thanks to mMingJiangActivityFlag, the icon, particle and sound fire only on
            // the frame the condition first becomes true. The sound plays only if the root is
            // active.
            if (mMingJiangSkillCD.IsReady == true && mWuJiang.GetFSM().CurrentState().StateType() != UnitState.WUJIANG_SKILL)
            {
                if (mMingJiangActivityFlag == false)
                {
                    CommonUtils.BrightGreyIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mFeiIcon), true);
                    mWuJiang._headHp.ShowParticle(true);
                    if (mRoot.activeSelf)
                    {
                        Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_39", UISoundManager.UISoundType._force, 0f);
                    }
                    mMingJiangActivityFlag = true;
                }
            }
            else
            {
                if (mMingJiangActivityFlag == true)
                {
                    mMingJiangActivityFlag = false;
                    CommonUtils.BrightGreyIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mFeiIcon), false);
                    ShowEnergyPrompt(false);
                    mWuJiang._headHp.ShowParticle(false);
                }
            }

            // Greys the head, the energy icon and the root sprite once per binding. RefreshWJ
            // clears mDeadFlag so that a rebinding can grey again.
            if (mWuJiang.IsInDead && mDeadFlag == false)
            {
                mWuJiang._headHp.ShowParticle(false);
                CommonUtils.BrightGreyIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mHeadIcon), false);
                CommonUtils.BrightGreyIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mFeiIcon), false);

                CommonUtils.BrightGreyIcon(mRoot.GetComponent<UISprite>(), false);
                mDeadFlag = true;
            }

            // Re-evaluated every frame, so the energy particle disappears on the first frame any
            // condition fails: a pending change, a cast, ChenMo, YingKong, a playing movie, an
            // interact chat, or a shown drag prompt.
            if (mIsCanShowEnergyParticle && mWuJiang.IsInDead == false && mMingJiangSkillCD.IsReady == true && !mWuJiang.mIsChangeWJWait
                 && mWuJiang.GetFSM().CurrentState().StateType() != UnitState.WUJIANG_SKILL && !mWuJiang.IsChenMo && !mWuJiang.IsInYingKong()
                 && (!MovieManager.mIsPlaing) && !InteractChatSystem.mIsPlaying)
            {
                ShowEnergyPrompt(true);
            }
            else
            {
                ShowEnergyPrompt(false);
            }


            UpdateStatePrompt();

            // The hint uses a strict < 0.2, while WillDead uses <= 0.2. At exactly 0.2, WillDead
            // is shown and the hint is not. The hint is forced off when both backup slots 3 and 4
            // are empty or dead.
            if (null != mQieHuanTisHiObj && !mIsStopSwitch)
            {
                mQieHuanTisHiObj.SetActive(hpPercent < 0.2f);
                if (mWuJiangBackupQueue.mWuJiang[3] == null || (mWuJiangBackupQueue.mWuJiang[3] != null && mWuJiangBackupQueue.mWuJiang[3].IsInDead))
                {
                    if (mWuJiangBackupQueue.mWuJiang[4] == null || (mWuJiangBackupQueue.mWuJiang[4] != null && mWuJiangBackupQueue.mWuJiang[4].IsInDead))
                    {
                        mQieHuanTisHiObj.SetActive(false);
                    }
                }
            }
        }


        /// <summary>
        /// States are checked in priority order: YingKong, cannot change, ChenMo, JiHuo target,
        /// then none. Each active state shows its sprite and dims the head to 0.8 grey. The none
        /// case hides the sprite and restores white for a living WuJiang. The 0.9 red threshold
        /// stops the colour being reassigned every frame.
        /// </summary>
        private void UpdateStatePrompt()
        {
            if (mWuJiang == null)
            {
                return;
            }

            // Unlike the later branches, this one does not exclude a dead WuJiang. It also hides
            // the up prompt.
            if (mWuJiang.IsInYingKong())
            {
                if (!CommonUtils.GetGameObjectFakeActive(mStateSprite.gameObject))
                {
                    CommonUtils.SetGameObjectFakeActive(mStateSprite.gameObject, true);
                }
                if (!mStateSprite.spriteName.Equals(mYinKongSprite[1]))
                {
                    CommonUtils.SetIcon(mStateSprite, mYinKongSprite[0], mYinKongSprite[1]);
                }
                UISprite head = mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mHeadIcon);
                if (head.color.r >= 0.9f)
                {
                    head.color = new Color(0.8f, 0.8f, 0.8f, head.color.a);
                }
                ShowDragUPPrompt(false);
                return;
            }

            // A WuJiang that cannot change hides the down (switch) prompt rather than the up one.
            if (!mWuJiang.mCanChangeWJ && !mWuJiang.IsInDead)
            {
                if (!CommonUtils.GetGameObjectFakeActive(mStateSprite.gameObject))
                {
                    CommonUtils.SetGameObjectFakeActive(mStateSprite.gameObject, true);
                }
                if (!mStateSprite.spriteName.Equals(mStopChangeSprite[1]))
                {
                    CommonUtils.SetIcon(mStateSprite, mStopChangeSprite[0], mStopChangeSprite[1]);
                }
                UISprite head = mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mHeadIcon);
                if (head.color.r >= 0.9f)
                {
                    head.color = new Color(0.8f, 0.8f, 0.8f, head.color.a);
                }
                ShowDragDownPrompt(false);
                return;
            }

            if (mWuJiang.IsChenMo && !mWuJiang.IsInDead)
            {
                if (!CommonUtils.GetGameObjectFakeActive(mStateSprite.gameObject))
                {
                    CommonUtils.SetGameObjectFakeActive(mStateSprite.gameObject, true);
                }
                if (!mStateSprite.spriteName.Equals(mChenMoSprite[1]))
                {
                    CommonUtils.SetIcon(mStateSprite, mChenMoSprite[0], mChenMoSprite[1]);
                }
                UISprite head = mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mHeadIcon);
                if (head.color.r >= 0.9f)
                {
                    head.color = new Color(0.8f, 0.8f, 0.8f, head.color.a);
                }
                ShowDragUPPrompt(false);
                return;
            }

            // The JiHuo state compares against the JiHuoTarget of WUJIANG_TEAM_1 only.
            Team playerTeam = Singleton<TeamManager>.GetSingleton().GetTeam(UNIT_TEAM.WUJIANG_TEAM_1);
            if (playerTeam != null && playerTeam.JiHuoTarget == mWuJiang && !mWuJiang.IsInDead)
            {
                if (!CommonUtils.GetGameObjectFakeActive(mStateSprite.gameObject))
                {
                    CommonUtils.SetGameObjectFakeActive(mStateSprite.gameObject, true);
                }
                if (!mStateSprite.spriteName.Equals(mJiHuoSprite[1]))
                {
                    CommonUtils.SetIcon(mStateSprite, mJiHuoSprite[0], mJiHuoSprite[1]);
                }
                UISprite head = mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mHeadIcon);
                if (head.color.r >= 0.9f)
                {
                    head.color = new Color(0.8f, 0.8f, 0.8f, head.color.a);
                }
                return;
            }
            if (CommonUtils.GetGameObjectFakeActive(mStateSprite.gameObject))
            {
                CommonUtils.SetGameObjectFakeActive(mStateSprite.gameObject, false);
            }
            // Reached when no state applies. A dead WuJiang keeps whatever tint it has.
            UISprite sprite = mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mHeadIcon);
            if (sprite.color.r < 0.9f && !mWuJiang.IsInDead)
            {
                sprite.color = new Color(1.0f, 1.0f, 1.0f, sprite.color.a);
            }
        }

        /// <summary>
        /// Each pooled particle instance goes back to ParticlePoolManager and is detached before
        /// the root is hidden. mEnergyParticle may be absent, but the two prompt particles are
        /// assumed present. References are cleared before base.Destory, so that later events and
        /// Update calls see no WuJiang.
        /// </summary>
        public override void Destory()
        {
            if (mEnergyParticle != null)
            {
                if (mEnergyParticle.mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEnergyParticle.mInstance, false);
                    mEnergyParticle.UnHandleMatche();
                }
            }

            if (mParticleChangeWJ.mInstance != null)
            {
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticleChangeWJ.mInstance, false);
                mParticleChangeWJ.UnHandleMatche();
            }

            if (mParticleMJ.mInstance != null)
            {
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticleMJ.mInstance, false);
                mParticleMJ.UnHandleMatche();
            }

            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Finsh);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_MingJiangEnergyModify);
            mEventReceiver.UnregisterEvent(EEventName.EN_BATTLEWJUI_HIDE);
            mEventReceiver.UnregisterEvent(EEventName.EN_BATTLEWJUI_SHOW);
            mEventReceiver.UnregisterEvent(EEventName.EN_BATTLEWJUI_ENABLE);
            mEventReceiver.UnregisterEvent(EEventName.EN_BATTLEWJUI_DISABLE);
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_REBORN_NEXT);
            mEventReceiver.UnregisterEvent(EEventName.EN_Show_Energy_Consume_MSG);
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_STOP_BLINK);
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_RESUMSE_BLINK);
            mEventReceiver.UnregisterEvent(EEventName.EN_SHOW_BACKUP);
            mEventReceiver.UnregisterEvent(EEventName.EN_HIDE_BACKUP);
            mEventReceiver.UnregisterEvent(EEventName.EN_ENABLE_CHANGE);
            mEventReceiver.UnregisterEvent(EEventName.EN_DISABLE_CHANGE);
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_STOP_MJ);
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_RESUMSE_MJ);
            mEventReceiver.UnregisterEvent(EEventName.EN_SHOW_SWITCH_CMD);
            mEventReceiver.UnregisterEvent(EEventName.EN_HIDE_SWITCH_CMD);
            mEventReceiver = null;

            mRoot.SetActive(false);
            mWuJiang = null;
            mMingJiangSkillCD = null;
            base.Destory();
        }

        /// <summary>
        /// Returns false at the first failing guard: disabled, unbound, dead, not ready, or in the
        /// WUJIANG_SCORE, WUJIANG_YINGKONG or WUJIANG_SKILL state. Otherwise it sends the skill
        /// event, posts the guide and success events, and returns true.
        /// </summary>
        public bool MingJiangButtonOnClick()
        {
            if (mEnable == false)
            {
                return false;
            }
            if (mWuJiang == null)
            {
                return false;
            }

            if (mWuJiang.IsInDead)
            {
                return false;
            }
            if (mMingJiangSkillCD.IsReady == false)
            {
                return false;
            }
            if (mWuJiang.GetFSM().CurrentState().StateType() == UnitState.WUJIANG_SCORE ||
                    mWuJiang.GetFSM().CurrentState().StateType() == UnitState.WUJIANG_YINGKONG ||
                    mWuJiang.GetFSM().CurrentState().StateType() == UnitState.WUJIANG_SKILL)
            {
                return false;
            }
            ISkillCD isk = mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
            if (isk != null)
            {
                // Pops a negative rounded energy cost. For example, 29.6 + 0.5 = 30.1 truncates to
                // 30, so -30 is shown.
                PopEnergyPrompt(-(int)(isk.SkillEnergyValue + 0.5f));
            }
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_USE_MINGJIANGSKILL);
            evt.AddParam("minjiang", mMingJiangIndex);

            // If the WuJiang is already in the skill state once this send returns, the highlight
            // is cleared at once. Otherwise Update's edge detector clears it on a later frame.
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUIDE_BTN_FINISH);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
            if (mWuJiang.GetFSM().CurrentState().StateType() == UnitState.WUJIANG_SKILL)
            {
                mMingJiangActivityFlag = false;
                CommonUtils.BrightGreyIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mFeiIcon), false);
                ShowEnergyPrompt(false);
                mWuJiang._headHp.ShowParticle(false); 
            }
            Event eventAoYiSuccess = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_AOYI_SUCCESS);
            Singleton<EventManager>.GetSingleton().PostEvent(eventAoYiSuccess);
            return true;
        }

        /// <summary>
        /// A press only starts the hold timer. A release stops it, resets the elapsed time and
        /// hides the tips, so every new press starts from 0.
        /// </summary>
        private void ButtonOnPressed(GameObject obj, bool state)
        {
            if (state)
            {
                mIsSkillPressed = true;
                return;
            }
            mIsSkillPressed = false;
            mSkillPressedTime = 0f;
            if (mSkillTipsUI != null)
            {
                mSkillTipsUI.State(false);
            }
        }

        /// <summary>
        /// Rebinds the slot. It resets the edge flags so that Update re-detects readiness and
        /// death, and it greys the energy icon. A null WuJiang hides the root and the WillDead
        /// marker and clears mMingJiangSkillCD. A non-null one repaints the head, the energy label
        /// and the job icon.
        /// </summary>
        public void RefreshWJ(WuJiang wujiang)
        {
            mWuJiang = wujiang;
            mMingJiangActivityFlag = false;
            mDeadFlag = false;
            CommonUtils.BrightGreyIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mFeiIcon), false);
            if (mWuJiang != null)
            {
                CommonUtils.VisableByRot(mRoot, true);
                UISprite headIcon = mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mHeadIcon);
                if (mWuJiang.IsInDead)
                {
                    CommonUtils.NewGreyIcon(headIcon);
                    CommonUtils.NewGreyIcon(mRoot.GetComponent<UISprite>());
                    mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mWillDead).gameObject.SetActive(false);
                }
                else
                {
                    CommonUtils.NewBrightIcon(headIcon);
                    CommonUtils.NewBrightIcon(mRoot.GetComponent<UISprite>());
                }

                WuJiangPropertyCfg wuJiangPropertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mWuJiang.WuJiangInfo.Index);
                // The head icon is set through the delayed asset manager, so it can appear after
                // this call returns.
                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayIcon(mBaseUI, headIcon, wuJiangPropertyCfg.uBigHeadAtalsName, wuJiangPropertyCfg.uBigHeadSpriteName, 
                    7);

                mMingJiangSkillCD = mWuJiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                // Shows the energy cost rounded to nearest. For example, 12.5 + 0.5 = 13. This
                // requires the skill to exist and to be a Player.SkillCD.
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mFeiValue).text = ((int)(mMingJiangSkillCD.SkillEnergyValue+0.5f)).ToString();

                // The Job child must exist. The null check covers only a missing UISprite
                // component.
                UISprite uiSpriteJob = mRoot.transform.FindChild("Job").gameObject.GetComponent<UISprite>();
                if (uiSpriteJob != null)
                {
                    string[] jobIcon = Singleton<PublicIconPropertyCfg>.GetSingleton().GetWuJiangJobIcon(mWuJiang.WuJiangInfo.WuJiangCfg.mJob);
                    CommonUtils.SetIcon(uiSpriteJob, jobIcon[0], jobIcon[1]);
                }
            }
            else
            {
                mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mWillDead).gameObject.SetActive(false);
                CommonUtils.VisableByRot(mRoot, false);
                mMingJiangSkillCD = null;
            }
        }

        /// <summary>
        /// An idempotent toggle keyed on the fake-active state. Update calls it every frame, and
        /// repeated calls neither request nor release particles. On show, any leftover instance is
        /// returned to the pool before a fresh one is bound, so at most one instance is held.
        /// </summary>
        public void ShowEnergyPrompt(bool show)
        {
            if (mEnergyParticle == null)
            {
                return;
            }
            if (show && !CommonUtils.GetGameObjectFakeActive(mEnergyParticle.gameObject))
            {
                CommonUtils.SetGameObjectFakeActive(mEnergyParticle.gameObject, true);
                if (mEnergyParticle.mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEnergyParticle.mInstance, false);
                    mEnergyParticle.UnHandleMatche();
                }
                mEnergyParticle.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_juesedazhao_009").ParticleGO, true);
            }
            else if (!show && CommonUtils.GetGameObjectFakeActive(mEnergyParticle.gameObject))
            {
                CommonUtils.SetGameObjectFakeActive(mEnergyParticle.gameObject, false);
                if (mEnergyParticle.mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mEnergyParticle.mInstance, false);
                    mEnergyParticle.UnHandleMatche();
                }
            }
        }

        /// <summary>
        /// Uses the same toggle pattern for the switch prompt particle, and also posts the guide
        /// close-effect event. On hide, that event is posted only if an instance was bound. Showing
        /// clears mIsCanShowEnergyParticle and hiding sets it, so the energy particle never
        /// overlaps this prompt.
        /// </summary>
        public void ShowDragDownPrompt(bool show)
        {

            if (show && !CommonUtils.GetGameObjectFakeActive(mParticleChangeWJ.gameObject))
            {
                CommonUtils.SetGameObjectFakeActive(mParticleChangeWJ.gameObject, true);
                if (mParticleChangeWJ.mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticleChangeWJ.mInstance, false);
                    mParticleChangeWJ.UnHandleMatche();
                }
                mParticleChangeWJ.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_qiehuan").ParticleGO, true);
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUIDEUI_QIEHUAN_CLOENEFFECT);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                mIsCanShowEnergyParticle = false;
            }
            else if (!show && CommonUtils.GetGameObjectFakeActive(mParticleChangeWJ.gameObject))
            {
                CommonUtils.SetGameObjectFakeActive(mParticleChangeWJ.gameObject, false);
                if (mParticleChangeWJ.mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticleChangeWJ.mInstance, false);
                    mParticleChangeWJ.UnHandleMatche();
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUIDEUI_QIEHUAN_CLOENEFFECT);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
                mIsCanShowEnergyParticle = true;
            }

        }

        /// <summary>
        /// Uses the same toggle pattern for the skill prompt particle and the
        /// EN_GUIDEUI_AOYI_CLOENEFFECT event, and also gates mIsCanShowEnergyParticle.
        /// </summary>
        public void ShowDragUPPrompt(bool show)
        {
            if (show && !CommonUtils.GetGameObjectFakeActive(mParticleMJ.gameObject))
            {
                CommonUtils.SetGameObjectFakeActive(mParticleMJ.gameObject, true);
                if (mParticleChangeWJ.mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticleChangeWJ.mInstance, false);
                    mParticleChangeWJ.UnHandleMatche();
                }
                mParticleMJ.HandleMatche(Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_shanxian").ParticleGO, true);
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUIDEUI_AOYI_CLOENEFFECT);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                mIsCanShowEnergyParticle = false;

            }
            else if (!show && CommonUtils.GetGameObjectFakeActive(mParticleMJ.gameObject))
            {
                CommonUtils.SetGameObjectFakeActive(mParticleMJ.gameObject, false);
                if (mParticleMJ.mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mParticleMJ.mInstance, false);
                    mParticleMJ.UnHandleMatche();
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUIDEUI_AOYI_CLOENEFFECT);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
                mIsCanShowEnergyParticle = true;
            }
        }

        /// <summary>
        /// Does nothing in BTTYPE_ARENA_O. Unlike the particle prompts, it toggles real activation
        /// and not fake-active state.
        /// </summary>
        public void ShowSwitchMainPrompt(bool show)
        {
            if (mBattleType == BattleType.BTTYPE_ARENA_O)
            {
                return;
            }

            if (show && !mTransSwitchMain.gameObject.activeSelf)
            {
                mTransSwitchMain.gameObject.SetActive(true);
            }
            else if (!show && mTransSwitchMain.gameObject.activeSelf)
            {
                mTransSwitchMain.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// The popup position is the sum of the local positions of the root, its parent and its
        /// grandparent, with no rotation or scale applied. For example, (10,0), (100,0) and (0,-50)
        /// give (110,-50). Both ancestors must exist.
        /// </summary>
        public void PopEnergyPrompt(float count)
        { 
            Singleton<EnergyConsumePrompt>.GetSingleton().PopEnergyPrompt(count, mRoot.transform.localPosition + mRoot.transform.parent.localPosition +mRoot.transform.parent.parent.localPosition);
        }

        /// <summary>
        /// Once mWuJiang is null (after battle finish or a null rebind), every event is ignored.
        /// The handler returns true in all cases.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (mWuJiang == null)
            {
                return true;
            }
            switch (evt.GetName())
            {
                //战斗结束
                case EEventName.EN_Battle_Finsh:
                    // Clearing the WuJiang also ends event handling, because later events hit the
                    // null guard. The collider is disabled so that the widget stops taking input.
                    mWuJiang = null;
                    BoxCollider collider = mBaseUI.mUI2DBase.GetComponent<BoxCollider>(mRoot.transform, null);
                    if (null != collider)
                    {
                        collider.enabled = false;
                    }
                    mFinish = true;
                    break;
                //明将能量改变
                case EEventName.EN_Battle_MingJiangEnergyModify:
                    // A full RefreshWJ re-reads the energy label, and it also resets the ready and
                    // death edge flags.
                    RefreshWJ(mWuJiang);
                    break;
                //隐藏BattleWuJiangUI
                case EEventName.EN_BATTLEWJUI_HIDE:
                    mRoot.SetActive(false);
                    break;
                //显示BattleWuJiangUI
                case EEventName.EN_BATTLEWJUI_SHOW:
                    mRoot.SetActive(true);
                    break;
                case EEventName.EN_BATTLEWJUI_ENABLE:
                    mEnable = true;
                    break;
                case EEventName.EN_BATTLEWJUI_DISABLE:
                    mEnable = false;
                    break;
                // Only the death of this slot's WuJiang, matched by server GUID, hides every
                // prompt.
                case EEventName.EN_WUJIANG_DIED:
                    if (mWuJiang != null)
                    {
                        WuJiang diedWuJiang = evt.GetParam("DeathUnit") as WuJiang;
                        if (diedWuJiang != null)
                        {
                            if (diedWuJiang.GuidFromServer == mWuJiang.GuidFromServer)
                            {
                                ShowSwitchMainPrompt(false);
                                ShowDragDownPrompt(false);
                                ShowEnergyPrompt(false);
                                ShowDragUPPrompt(false);
                            }
                        }
                    }
                    break;
                case EEventName.EN_WUJIANG_REBORN_NEXT:
                    // Expects the "info" parameter to be a NetProto.MsgReBorn. A matching fighter
                    // GUID re-brightens the head icon.
                    if ((evt.GetParam("info") as NetProto.MsgReBorn).wj.fighter_guid == mWuJiang.GuidFromServer)
                    {
                        CommonUtils.BrightGreyIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mHeadIcon), true);
                    }
                    break;
                case EEventName.EN_Show_Energy_Consume_MSG:
                    // The GUID parameter is unboxed as an int, so it must be posted as a boxed
                    // int. The count goes through Convert.ToSingle and accepts any numeric type.
                    if ((int)evt.GetParam("WJGuid") == mWuJiang.GuidFromServer)
                    {
                        PopEnergyPrompt(System.Convert.ToSingle(evt.GetParam("Count")));
                    }
                    break;
                case EEventName.EN_MOVIE_STOP_BLINK:
                    mIsStopFlash = true;
                    break;
                case EEventName.EN_MOVIE_RESUMSE_BLINK:
                    mIsStopFlash = false;
                    break;
                // Showing the backup and enabling change both allow switching. Hiding the backup
                // and disabling change both forbid it.
                case EEventName.EN_SHOW_BACKUP:
                case EEventName.EN_ENABLE_CHANGE:
                    mIsStopSwitch = false;
                    break;
                case EEventName.EN_HIDE_BACKUP:
                case EEventName.EN_DISABLE_CHANGE:
                    mIsStopSwitch = true;
                    break;
                case EEventName.EN_MOVIE_STOP_MJ:
                    mIsStopMJ = true;
                    break;
                case EEventName.EN_MOVIE_RESUMSE_MJ:
                    mIsStopMJ = false;
                    break;
                case EEventName.EN_SHOW_SWITCH_CMD:
                    // The switch command prompt is shown only for a living WuJiang.
                    if(mWuJiang != null && !mWuJiang.IsInDead)
                    {
                        ShowSwitchMainPrompt(true);
                    }
                    break;
                case EEventName.EN_HIDE_SWITCH_CMD:
                    ShowSwitchMainPrompt(false);
                    break;
            }
            return true;
        }
       
    }
}
