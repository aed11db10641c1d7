/*
 * Extends the boss-arrival trigger so that, when it fires, the resumed Lua coroutine also learns
 * whether any EN_USE_MINGJIANGSKILL event arrived while it was waiting. OnEvent sets the flag and
 * Triggered reads it once.
 */
using System.Collections.Generic;
namespace PridaTec
{
    public class BossCome_AoYiTrigger : BossComeTrigger
    {
        bool mHasUseAoYi = false;
        public BossCome_AoYiTrigger(TriggerStateType triggerStateType, int luaID)
            : base(triggerStateType, luaID)
        {
            // This event is registered on the receiver inherited from the base, on top of whatever
            // the base registers.
            mEventReceiver.RegisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
        }
        protected override void Triggered()
        {
            Dictionary<string, System.Object> funParam = new Dictionary<string, System.Object>();
            funParam["HasUseAoYi"] = mHasUseAoYi;

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            evt.AddParam("funParam", funParam);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);

            Destory();
        }

        protected override bool OnEvent(Event evt)
        {
            // The base handling runs first for every event, so the base's own behaviour is kept.
            base.OnEvent(evt);
            EEventName evtName = evt.GetName();
            switch (evtName)
            {
                case EEventName.EN_USE_MINGJIANGSKILL:
                    mHasUseAoYi = true;
                    break;
                default:
                    break;
            }
            return true;
        }
        protected override void Destory()
        {
            // The extra registration made in the constructor is undone first, and the base
            // teardown runs after it.
            mEventReceiver.UnregisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            base.Destory();
        }
    }
}
