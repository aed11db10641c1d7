/*
 * Turns raw move input into camera-relative move commands for the main commander. The constructor
 * registers for move and stop-move input. OnEvent rotates the input vector by the camera yaw and
 * posts EN_MOVE_CMD to the main commander's receiver. Stop input posts EN_STOP_MOVE_CMD and may
 * drop a target that is out of reach. Destory unregisters both events.
 */
using System;
namespace PridaTec
{
    public class MoveMainCommanderComponent : IComponent
    {
        private BaseController mController;
        private EventReceiver mEventReceiver;
        /// <summary>
        /// When true, both rotated components are negated, so movement runs opposite to the plain
        /// rotated direction.
        /// </summary>
        public bool IsRotateCamera { get; set; }

        public MoveMainCommanderComponent(BaseController controller)
        {
            mController = controller;
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            mEventReceiver.RegisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            IsRotateCamera = false; 
        }

        public void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            mEventReceiver.UnregisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
        }

        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_INPUT_MOVE_CMD:
                    {
                        //不是冲锋状态状态才可以移动
                        if (mController.myWuJiang[mController.MainCommandIndex].IsChaoFeng == true)
                        {
                            return true;
                        }

                        Event moveCmd = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVE_CMD);
                        // The parameters arrive as objects and are converted with Convert.ToSingle
                        // before the rotation.
                        float rightMove = Convert.ToSingle(evt.GetParam("rightMove"));
                        float forwardMove = Convert.ToSingle(evt.GetParam("forwardMove"));
                        // The vector is rotated by the angle whose cosine and sine are mCosYaw and
                        // mSinYaw. With cos 0 and sin 1, input right 1 forward 0 becomes right 0
                        // forward 1, or right 0 forward -1 when IsRotateCamera is set.
                        if (IsRotateCamera)
                        { 
                            moveCmd.AddParam("rightMove", (float)-(rightMove * CameraManager.GetSingleton().mCosYaw - forwardMove * CameraManager.GetSingleton().mSinYaw));
                            moveCmd.AddParam("forwardMove", (float)-(rightMove * CameraManager.GetSingleton().mSinYaw + forwardMove * CameraManager.GetSingleton().mCosYaw));                        
                        }
                        else
                        {
                            moveCmd.AddParam("rightMove", (float)(rightMove * CameraManager.GetSingleton().mCosYaw - forwardMove * CameraManager.GetSingleton().mSinYaw));
                            moveCmd.AddParam("forwardMove", (float)(rightMove * CameraManager.GetSingleton().mSinYaw + forwardMove * CameraManager.GetSingleton().mCosYaw));
                        }
                        Singleton<EventManager>.GetSingleton().PostEvent(moveCmd, mController.myWuJiang[mController.MainCommandIndex].eventReceiver);
                    }
                    break;
                case EEventName.EN_INPUT_STOP_MOVE_CMD:
                    {
                        Event stopMoveCmd = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MOVE_CMD);
                        Singleton<EventManager>.GetSingleton().PostEvent(stopMoveCmd, mController.myWuJiang[mController.MainCommandIndex].eventReceiver);
                        // After stopping, the target is cleared only when the commander has the
                        // HAR_JinChen attack range, is not IsChaoFeng, and cannot reach the target
                        // with its normal skill.
                        if (mController.myWuJiang[mController.MainCommandIndex].Target != null
                            && mController.myWuJiang[mController.MainCommandIndex].WuJiangInfo.WuJiangCfg.mAttackRange == PublicEnum.HeroAttackRange.HAR_JinChen
                            && mController.myWuJiang[mController.MainCommandIndex].IsChaoFeng == false)
                        {
                            ISkillCD skill = mController.myWuJiang[mController.MainCommandIndex].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
                            if (mController.myWuJiang[mController.MainCommandIndex].MeetDistanceToHitUnit(mController.myWuJiang[mController.MainCommandIndex].Target, skill.Skill) == false)
                            {
                                mController.myWuJiang[mController.MainCommandIndex].Target = null;
                            }
                        }
                    }
                    break;
            }

            // The handler returns true for both registered names and for any other name.
            return true;
        }
    }
}
