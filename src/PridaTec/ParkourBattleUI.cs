/*
 * Runs the HUD for a timed parkour run driven by the first WuJiang: pause button, countdown,
 * attack and two skill buttons, one WuJiang panel and a 3-2-1 intro. Open builds the per-open
 * NonPersistenLogicMember from the given array and registers for update and four events; Close
 * destroys it again. Update drives every child widget. It adds unscaled time to usetime while
 * BeginFight(true) holds and no pause is flagged, and it blinks the model while the DiaoXia tween
 * plays. playDiaoXia adds maddtime seconds to that time. The EN_NIER_CNTOUI event sends the total,
 * in milliseconds, to the server as a daily-activity result.
 */
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class ParkourBattleUI : BaseUI
    {
        /// <summary>
        /// Everything created per Open. Close calls Destory and drops the reference, so nothing
        /// survives into the next Open.
        /// </summary>
        public class NonPersistenLogicMember
        {
            /// <summary>
            /// Fixed at one slot. Open fills slot i from wjs[i], so wjs must hold at least that
            /// many entries.
            /// </summary>
            public BattleWuJiangUI[] mBattleWuJiangUI = new BattleWuJiangUI[1];
            public bool pause;
            /// <summary>
            /// Run time in seconds shown on the UseTime label, including the maddtime added by each
            /// playDiaoXia.
            /// </summary>
            public float usetime;
            /// <summary>
            /// Copy of usetime taken when the result is reported.
            /// </summary>
            public float shijitime;
            public bool isBgin;
            //武将
            public WuJiang[] wjs;
            /// <summary>
            /// Read from DailyShopMgr once, when Open constructs this object.
            /// </summary>
            public float maddtime = Singleton<DailyShopMgr>.GetSingleton().PaoKuAddTime;
            public BattleCountDownUI mCountDownUI;
            public WillDeadPrompt mWillDeadPrompt;
            public PauseBtn mPauseBtn;
            public ThreeTwoOneFightUI m321FightUI;
            public NormalAttackUI mNormalAttackUI;
            public SkillButtonUI mSkillAButtonUI;
            public SkillButtonUI mSkillBButtonUI;

            public TweenScale mDiaoXiaScale;
            public bool isDiaoXia;
            /// <summary>
            /// Blink counter: Update adds 0.1 per call and toggles MoXing once it passes 0.5, then
            /// starts again from 0.
            /// </summary>
            public float diaoxiacontrol;

            /// <summary>
            /// Child of the lead model found by Open; it is the object hidden and shown during the
            /// blink.
            /// </summary>
            public GameObject MoXing;

            /// <summary>
            /// Each widget is destroyed only if it was created, then set to null, so a partly built
            /// member can still be torn down.
            /// </summary>
            public void Destory()
            {
                if(mPauseBtn != null)
                {
                    mPauseBtn.Destory();
                    mPauseBtn = null;
                }

                if (mCountDownUI != null)
                {
                    mCountDownUI.Destory();
                    mCountDownUI = null;
                }

                if (mWillDeadPrompt != null)
                {
                    mWillDeadPrompt.Destory();
                    mWillDeadPrompt = null;
                }

                if (mNormalAttackUI != null)
                {
                    mNormalAttackUI.Destory();
                    mNormalAttackUI = null;
                }

                if(mSkillAButtonUI != null)
                {
                    mSkillAButtonUI.Destory();
                    mSkillAButtonUI = null;
                }

                if(mSkillBButtonUI != null)
                {
                    mSkillBButtonUI.Destory();
                    mSkillBButtonUI = null;
                }
                //wj必须销毁后不能使用

                for (int i = 0; i < mBattleWuJiangUI.Length; i++ )
                {
                    if(mBattleWuJiangUI[i] != null)
                    {
                        mBattleWuJiangUI[i].Destory();
                        mBattleWuJiangUI[i] = null;
                    }
                }

                wjs = null;
            }

            /// <summary>
            /// Unlike Destory, this calls each widget without a null check, so it relies on Open
            /// having created all of them; only the WuJiang slots are checked.
            /// </summary>
            public void Update(float deltaTime)
            {
                mCountDownUI.Update(true);

                mWillDeadPrompt.Update();

                mNormalAttackUI.Update();

                mSkillAButtonUI.Update();

                mSkillBButtonUI.Update();

                for(int i = 0; i <mBattleWuJiangUI.Length; i++)
                {
                    if(mBattleWuJiangUI[i] != null)
                    {
                        mBattleWuJiangUI[i].Update();
                    }
                }

                m321FightUI.Update(deltaTime);
            }
        }



        public NonPersistenLogicMember mNonPersistenLogicMember;
        EventReceiver mEventReceiver;
        string mUIName = "ParkourBattleUI";        
        private string mPause = "LeftUp/PauseBtn";
        private string mCountDown = "CountDown";
        private string mNormalAttack = "Right/RightDown/NormalAttack";
        private string mSkillA = "Right/RightDown/SkillA";
        private string mSkillB = "Right/RightDown/SkillB";

        /// <summary>
        /// Format pattern: slot index i selects the child named by that number.
        /// </summary>
        private string mWuJiangUI = "Right/RightCenter/WuJiang/{0}";
        private string mRightCenter = "Right/RightCenter";

        private string mUseTime = "UseTime/Value";
        private string mJiNengXiangXiBtn = "JiNengXiangXiBtn/JiNengXiangXiBtn";
        private string mDiaoXiaTiShi = "Label";


        private string m321FightName = "321Fight";

        /// <summary>
        /// Registered only after Open has built the member, and removed in Close before it is
        /// destroyed, because OnEvent dereferences it.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_NIER_CNTOUI);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_Result);
            mEventReceiver.RegisterEvent (EEventName.EN_SkillEND_CMD_ALL);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_NIER_CNTOUI);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Result);
            mEventReceiver.UnregisterEvent (EEventName.EN_SkillEND_CMD_ALL);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Creates the receiver that Open's registrations use; the persistent registration adds
        /// nothing.
        /// </summary>
        public override void Init()
        {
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
        /// Ignored unless open. true starts the usetime count and the countdown and lets each
        /// WuJiang panel show energy particles. false pauses the countdown and the timer but leaves
        /// the particle flag set.
        /// </summary>
        public void BeginFight(bool begin)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            if (begin)
            {
                mNonPersistenLogicMember.isBgin = true;
                mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Normal;

                for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++ )
                {
                    mNonPersistenLogicMember.mBattleWuJiangUI[i].mIsCanShowEnergyParticle = true;
                }

            }
            else
            {
                mNonPersistenLogicMember.isBgin = false;
                mNonPersistenLogicMember.mCountDownUI.State = BattleCountDownUI.CountDownState.Pause;
            }
        }

        private void JiNengXiangXiBtnOnClick(GameObject obj)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<JiNengXiangXiUI>().Open(mNonPersistenLogicMember.wjs);
        }

        /// <summary>
        /// Needs a non-empty wjs: the prompt, the attack and skill buttons, and WuJiang slot 0 all
        /// take wjs[0].
        /// </summary>
        public void Open(WuJiang[] wjs)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            this.mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.InValid);
            
            mNonPersistenLogicMember.wjs = wjs;

            mNonPersistenLogicMember.mPauseBtn = new PauseBtn(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPause).gameObject, false);

            mNonPersistenLogicMember.mCountDownUI = new BattleCountDownUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCountDown).gameObject, BattleCountDownUI.CountDownState.Pause, Singleton<DailyShopMgr>.GetSingleton().paokustarttime);

            mNonPersistenLogicMember.mWillDeadPrompt = new WillDeadPrompt(this, null, mNonPersistenLogicMember.wjs[0]);

            // The DiaoXia prompt shows a table string followed by maddtime and "s".
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mDiaoXiaTiShi).text = StrTable.getStr(100906) + this.mNonPersistenLogicMember.maddtime + "s";
            
            mNonPersistenLogicMember.mDiaoXiaScale = mUI2DBase.GetComponent<TweenScale>(mUI2DBase.GameObject.transform, mDiaoXiaTiShi);

            // The loop has no break, so the last child whose name contains "Roles_" wins.
            for (int i = 0; i < wjs[0].GetDynamicModel().mGameObject.transform.childCount; i++)
            {
                if (wjs[0].GetDynamicModel().mGameObject.transform.GetChild(i).name.Contains("Roles_"))
                {
                    mNonPersistenLogicMember.MoXing = wjs[0].GetDynamicModel().mGameObject.transform.GetChild(i).gameObject;
                }
            }

            mNonPersistenLogicMember.m321FightUI = new ThreeTwoOneFightUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, m321FightName).gameObject);

            // When the tween ends, it sends EN_PAOKUDIAOXIAOVER, hides the prompt and stops the
            // blink. It then makes sure the model is visible, since the blink may have stopped
            // while hidden.
            mNonPersistenLogicMember.mDiaoXiaScale.SetOnFinished(delegate()
            {
                Event Lastevent = EventManager.GetSingleton().CreateEvent(EEventName.EN_PAOKUDIAOXIAOVER);
                EventManager.GetSingleton().SendEvent(Lastevent);
                mNonPersistenLogicMember.mDiaoXiaScale.gameObject.SetActive(false);
                mNonPersistenLogicMember.isDiaoXia = false;
                if(!mNonPersistenLogicMember.MoXing.activeSelf)
                    mNonPersistenLogicMember.MoXing.SetActive(true);
            });

            mNonPersistenLogicMember.mNormalAttackUI = new NormalAttackUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNormalAttack).gameObject, mNonPersistenLogicMember.wjs[0]);

            mNonPersistenLogicMember.mSkillAButtonUI = new SkillButtonUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSkillA).gameObject, mNonPersistenLogicMember.wjs[0], EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA, null);

            mNonPersistenLogicMember.mSkillBButtonUI = new SkillButtonUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSkillB).gameObject, mNonPersistenLogicMember.wjs[0], EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB, null);

			//BattleWuJiangUI斗将UI
            for (int i = 0; i < mNonPersistenLogicMember.mBattleWuJiangUI.Length; i++)
            {
                mNonPersistenLogicMember.mBattleWuJiangUI[i] = new BattleWuJiangUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mWuJiangUI, i)).gameObject, mNonPersistenLogicMember.wjs[i], i + 1, false, null, BattleType.BTTYPE_NONE);
                // Each panel is given the shared array it belongs to.
                mNonPersistenLogicMember.mBattleWuJiangUI[i].mParentArray = mNonPersistenLogicMember.mBattleWuJiangUI;
            }

            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mCountDown).VisableIconByAlpha(false);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetGameObject(mUI2DBase, mJiNengXiangXiBtn), (int)UIDelayCommand.EDELAYTYPE.UIEVENTCLICK_DEFAULT, new UIEventListener.VoidDelegate(JiNengXiangXiBtnOnClick));
            
            // The state becomes open, and update and events are registered, only after every
            // widget exists, since Update and OnEvent use them without null checks.
            mUI2DBase.Show("");

            mState = UIModulesState.open;

            RegistUpdate();
            RegistNonPersistenEvent();
        }

        /// <summary>
        /// Ignored unless open; restarts the intro with a duration argument of 4.0.
        /// </summary>
        public void Play321()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (mNonPersistenLogicMember.m321FightUI != null)
            {
                mNonPersistenLogicMember.m321FightUI.ResetAndPlay(4.0f);
            }
        }

        /// <summary>
        /// Adds maddtime to the run time at once, e.g. 12.5 s with a maddtime of 3 becomes 15.5 s.
        /// It then replays the prompt tween from its start, and Update blinks the model until the
        /// tween's finish handler clears isDiaoXia.
        /// </summary>
        public void playDiaoXia()
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.isDiaoXia = true;
                mNonPersistenLogicMember.usetime += mNonPersistenLogicMember.maddtime;
                mNonPersistenLogicMember.mDiaoXiaScale.gameObject.SetActive(true);
                mNonPersistenLogicMember.mDiaoXiaScale.ResetToBeginning();
                mNonPersistenLogicMember.mDiaoXiaScale.PlayForward();
            }
        }

        /// <summary>
        /// Update and events are unregistered before the member is destroyed and nulled, so neither
        /// path reaches a null member.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Every event is reported as not handled.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();

            switch (eventName)
            {
                // Reports the run. usetime is rounded to three decimals through its text form and
                // scaled to milliseconds, e.g. 12.3456 s gives "12.346", then 12346, which is sent
                // as ExParam with result 1.
                case EEventName.EN_NIER_CNTOUI:
                    {
                        this.mNonPersistenLogicMember.shijitime = this.mNonPersistenLogicMember.usetime;

                        CCMsgResultDailyAct msg = new CCMsgResultDailyAct();
                        
                        msg.type = NetProto.DailyActivityType.E_DAT_PAOKU;

                        msg.result = 1;

                        msg.ExParam = (int)(float.Parse(this.mNonPersistenLogicMember.shijitime.ToString("f3")) * 1000);

                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgResultDailyActRegion, msg, ENetSession.ENS_C2S);
                    }

                    break;
                case EEventName.EN_Battle_Pause:
                    {
                        // Sets the flag that stops Update adding to usetime.
                        mNonPersistenLogicMember.pause = Convert.ToBoolean(evt.GetParam("Pause"));
                        
                        break;
                    }
                case EEventName.EN_Battle_Result:
                    {
                        // Hides the container of the WuJiang panels once a result arrives.
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRightCenter).gameObject.SetActive(false);
                        break;
                    }
                case EEventName.EN_SkillEND_CMD_ALL:
                    {
						var cmdName = evt.GetParam("SkillName") as string;
						if(cmdName == "Victory")
						{

						}
                        break;
                    }
                default:
                    break;
            }

            return false;
        }

        /// <summary>
        /// Order per call: blink step, child widget updates, then time accumulation and the label
        /// refresh.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mNonPersistenLogicMember.isDiaoXia)
            {
                // Counts calls, not time, so the blink speed follows the frame rate rather than
                // deltaTime.
                mNonPersistenLogicMember.diaoxiacontrol  += 0.1f;
                if (mNonPersistenLogicMember.diaoxiacontrol > 0.5)
                {
                    mNonPersistenLogicMember.MoXing.SetActive(!mNonPersistenLogicMember.MoXing.activeSelf);
                    mNonPersistenLogicMember.diaoxiacontrol = 0;
                }
            }

            mNonPersistenLogicMember.Update(deltaTime);

            //时间没有暂停的情况下走
            if (mNonPersistenLogicMember.isBgin && !mNonPersistenLogicMember.pause)
            {
                // Unscaled time keeps the timer independent of Time.timeScale.
                this.mNonPersistenLogicMember.usetime +=  Time.unscaledDeltaTime;
            }

            System.Math.Round(mNonPersistenLogicMember.usetime, 1).ToString();

            // Shown with two decimals, e.g. 15.5 displays as 15.50.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mUseTime).text = mNonPersistenLogicMember.usetime.ToString("f2");
        }

        

    }
}
