/*
 * Resumes a waiting Lua coroutine the first time an EN_CAN_FIGHT event arrives. Only that event
 * drives it, because Update does nothing.
 */
namespace PridaTec
{
    public class CanFightTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;
        public CanFightTrigger(TriggerStateType triggerStateType, int luaID)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
        }

        public override void Update()
        {
 
        }
        protected override void Triggered()
        {
            // This is set before the resume event goes out, so the trigger reads as fired from
            // that point on.
            mTriggered = true;
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }
        protected bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();
            switch (evtName)
            {
                case EEventName.EN_CAN_FIGHT:
                   {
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
            // Unregistering stops further EN_CAN_FIGHT events from reaching OnEvent, and the
            // receiver is then dropped.
            mEventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            mEventReceiver = null;
        }
    }
}
