/*
 * Waits for an EN_JIHUO_TARGET_SUCCESS event and takes the WuJiang it names as the target. It then
 * resumes the Lua coroutine with that WuJiang's formation job minus one under the funParam key
 * Target.
 */
using NetProto;
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    public class TargetJiHuoTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;

        UI2DBase mUI2DBase;

        eFormationJob mTargetJob;
        public TargetJiHuoTrigger(TriggerStateType triggerStateType, int luaID)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_JIHUO_TARGET_SUCCESS);
            
        }

        public override void Update()
        {
            if (mUI2DBase != null)
            {
                var particles = mUI2DBase.GameObject.GetComponentsInChildren<ParticleSystem>();
                foreach (var ps in particles)
                {
                    // Particles advance on unscaled time without restarting, so they keep playing
                    // whatever the game's time scale.
                    ps.Simulate(Time.unscaledDeltaTime, false, false);
                }
            }
        }
        protected override void Triggered()
        {
            mTriggered = true;
            Dictionary<string, System.Object> funParam = new Dictionary<string, System.Object>();
            // For a target in formation job 3, the value passed is 2.
            funParam["Target"] = (int)mTargetJob - 1;

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            evt.AddParam("funParam", funParam);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            Destory();
        }
        protected bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();
            switch (evtName)
            {
                case EEventName.EN_JIHUO_TARGET_SUCCESS:
                   {
                       // The Target parameter is read as a WuJiang, and its mFormationJobOnBattle
                       // is stored before Triggered reads it.
                       WuJiang wj = evt.GetParam("Target") as WuJiang;
                       mTargetJob = wj.mFormationJobOnBattle;
                       Triggered();
                   }
                    break;
                default:
                    break;
            }
            return true;
        }
        protected override void Destory()
        {
            // Unregistering first stops further target events from reaching OnEvent once the
            // trigger has fired.
            mEventReceiver.UnregisterEvent(EEventName.EN_JIHUO_TARGET_SUCCESS);
            mEventReceiver = null;
            // The overlay is hidden before it is handed to Destory2DUI. The field is then cleared
            // so that a later call does nothing with it.
            if (mUI2DBase != null)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
            }
        }
    }
}
