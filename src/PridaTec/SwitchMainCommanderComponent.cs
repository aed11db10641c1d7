/*
 * Manages which of the three slots holds the main commander and how many switches remain. SwitchTo
 * idles the old main and, if SwitchCount allows, spends one switch and moves MainCommandIndex. The
 * new main gets AI type EAI_1 and formation job 0, plus camera, wall and collision setup in PVE
 * and team battles. The other living units become EAI_3 units built around it. When the main
 * commander dies, OnEvent picks the first living slot and tops up the count so the switch can go
 * through. Switch only toggles mUIShowState.
 */
using System;

namespace PridaTec
{
    public class SwitchMainCommanderComponent : IComponent
    {
        private BaseController mController;
        private bool mUIShowState;
        private bool mMustAutoBattle;
        /// <summary>
        /// Switches left; SwitchTo needs at least 1 to change the main commander.
        /// </summary>
        private int mSwitchCount;
        private EventReceiver mEventReceiver;

        public int SwitchCount
        {
            get { return mSwitchCount; }
            // The setter caps the count at mMaxSwitchMainCommanderNum but sets no lower limit. The
            // constructor writes the field directly, so the initial count skips this cap.
            set { mSwitchCount = Math.Min(value, Singleton<FightCfg>.GetSingleton().mMaxSwitchMainCommanderNum); }
        }

        /// <summary>
        /// When mustAutoBattle is true, the new main commander's AI is enabled whatever the
        /// player's auto-battle setting.
        /// </summary>
        public SwitchMainCommanderComponent(BaseController controller, bool mustAutoBattle = false)
        {
            mController = controller;
            mMustAutoBattle = mustAutoBattle;
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);

            mSwitchCount = Singleton<FightCfg>.GetSingleton().mInitSwitchMainCommanderNum;
        }

        public void Destroy()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
        }

        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if (name == EEventName.EN_WUJIANG_DIED)
            { 
                WuJiang wujiang = evt.GetParam("DeathUnit") as WuJiang;
                // Only the death of the current main commander triggers a switch.
                if (wujiang != null && wujiang == mController.myWuJiang[mController.MainCommandIndex])
                {
                    int i = 0;
                    for (; i < 3; ++i)
                    {
                        if (mController.myWuJiang[i] != null && mController.myWuJiang[i].IsInDead == false)
                        {
                            // A count of 0 is raised to 1, so the forced switch passes the
                            // SwitchCount check in SwitchTo, which then spends it again.
                            if (mSwitchCount <= 0)
                            {
                                mSwitchCount++;
                            }
                            SwitchTo(mController.myWuJiang[i]);
                            break;
                        }
                    }

                    // If no slot is alive, slot 0 is passed anyway, and SwitchTo still spends a
                    // switch and makes it main.
                    if (i == 3)
                    {
                        if (mSwitchCount <= 0)
                        {
                            mSwitchCount++;
                        }
                        SwitchTo(mController.myWuJiang[0]);
                    }
                }
            }

            return true;
        }


        public void Switch()
        {
            // The toggle happens only while at least one switch remains; with 0 the state stays as
            // it is.
            if (SwitchCount >= 1 && mUIShowState == false)
            {
                mUIShowState = true;
            }
            else if (SwitchCount >= 1 && mUIShowState == true)
            {
                mUIShowState = false;
            }    
        }


        /// <summary>
        /// With SwitchCount 0, only the UI reset, the control UI update and the idle command run;
        /// MainCommandIndex is left unchanged.
        /// </summary>
        public void SwitchTo(WuJiang target)
        {
            mUIShowState = false;
            
            BattleWuJiangControlUI control = mController.mBattleUI.GetComponent<BattleWuJiangControlUI>();
            if (control != null)
            {
                control.SetMainCommander(target);
            }
            
            // 切换时原强战将进入idle状态
			if (mController.myWuJiang[mController.MainCommandIndex] != null && mController.myWuJiang[mController.MainCommandIndex].IsInDead == false)
			{
                // The old main is sent idle before MainCommandIndex moves, and only if it is
                // alive, so a dead main coming from OnEvent is skipped.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                Singleton<EventManager>.GetSingleton().SendEvent(evt, mController.myWuJiang[mController.MainCommandIndex].eventReceiver);
			}
            
            if (SwitchCount >= 1)
            {
                // The decrement goes through the setter, so the result is also clamped to the
                // maximum.
                --SwitchCount;
                // The other units get formation jobs in slot order starting at 1. For example,
                // with the target in slot 1, slot 0 gets job 1 and slot 2 gets job 2, dead units
                // included.
                int jobIndex = 1;
                Region sceneRegion = (GameStateManager.GetSingleton().CurrentState as PlayState).Region;
                for (int loop = 0; loop < 3; ++loop)
                {
                    if (mController.myWuJiang[loop] != null)
                    {
                        UISprite mSprite = mController.myWuJiang[loop]._headHp.HeadHpSilder.foregroundWidget as UISprite;
                        if (target == mController.myWuJiang[loop])
                        {
                            mController.MainCommandIndex = loop;
                            mController.myWuJiang[loop].ChangeAI(EAiType.EAI_1);
                            mController.myWuJiang[loop].GetAI().Enable = (PlayState.mainPlayer.mCompleteMember.AutoBattleEnable || mMustAutoBattle);
                            mSprite.spriteName = "ZDJM_xuetiao_lv";
                            mController.myWuJiang[loop].setFormationJobOnBattle(0);

                            FxEffectManager.Instance().AttachCommanderEffectToGameObj(mController.myWuJiang[loop].GetDynamicModel().GetGameObject());

                            // idle状态强制执行一次进入状态回调
                            if (mController.myWuJiang[loop].GetFSM().CurrentState().StateType() == EActiveStateType.EAST_FSM_IDLE)
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt, mController.myWuJiang[loop].eventReceiver);
                            }
                            
                            AttackControlUI attackControlUI = mController.mBattleUI.GetComponent<AttackControlUI>();
                            if (attackControlUI != null)
                            {
                                attackControlUI.Refresh(mController.myWuJiang[loop]);
                            }

                            if (mController.GetType() == BattleType.BTTYPE_PVE || mController.GetType() == BattleType.BTTYPE_TEAM)
                            {
                                CameraSmoothTrackCtrl camera = CameraManager.GetSingleton().CurController as CameraSmoothTrackCtrl;
                                if (camera != null)
                                {
                                    // The smooth-track camera's current look-at point and offset
                                    // are passed on, so tracking continues from where the camera
                                    // already is.
                                    mController.SetTrackWJ(mController.myWuJiang[loop], camera.CurLookatPos, camera.CurOffset);
                                }
                                else
                                {
                                    mController.SetTrackWJ(mController.myWuJiang[loop]);
                                }
                                mController.myWuJiang[loop].GetAI().SetParam("AutoCastSpell", PlayState.mainPlayer.mCompleteMember.AutoCastSpellEnable);                 
                                mController.myWuJiang[loop].SetBeEnviromentRole();
                                TeamManager.GetSingleton().SetCollisionWithTeam(mController.myWuJiang[loop], false);

                                sceneRegion.ValidDynamicWall(mController.myWuJiang[loop].GetDynamicModel().GetGameObject().GetComponent<UnityEngine.Collider>());
                            }
                        }
                        else
                        {
                            mSprite.spriteName = "ZDJM_xuetiao_lan";
                            mController.myWuJiang[loop].setFormationJobOnBattle(jobIndex++);

                            if (mController.GetType() == BattleType.BTTYPE_PVE || mController.GetType() == BattleType.BTTYPE_TEAM)
                            {
                                // Each non-main unit's collider goes to InvalidDynamicWall, while
                                // the new main's collider went to ValidDynamicWall above.
                                sceneRegion.InvalidDynamicWall(mController.myWuJiang[loop].GetDynamicModel().GetGameObject().GetComponent<UnityEngine.Collider>());
                            }
                        }
                    }                    
                }

                // This loop runs after the first one, so MainCommandIndex already names the
                // target. Each living non-main unit gets an EAI_3 AI built around the new main.
                for (int loop = 0; loop < 3; ++loop)
                {
                    if (mController.myWuJiang[loop] != null && mController.myWuJiang[loop].IsInDead == false && target != mController.myWuJiang[loop])
                    {
                        (mController.myWuJiang[loop].ChangeAI(EAiType.EAI_3) as AiWuJiang_3).Build(mController.myWuJiang[mController.MainCommandIndex]);
                    }
                }
            }
        }
    }
}
