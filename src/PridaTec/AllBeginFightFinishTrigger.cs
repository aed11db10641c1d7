/*
 * Waits until the current play state's battle controller reports that its opening fight sequence
 * has ended, then resumes the Lua coroutine with this trigger's id. The controller is read once at
 * construction and then checked on each Update.
 */
namespace PridaTec
{
    public class AllBeginFightFinishTrigger : BaseStateTrigger
    {
        EventReceiver mEventReceiver;
        BattleController controller;
        public AllBeginFightFinishTrigger(TriggerStateType triggerStateType, int luaID)
            : base(triggerStateType, luaID)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            PlayState state = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState);
            // If the controller is not a BattleController, the as-cast gives null, and Update then
            // fires on its first call.
            controller = state.BattleController as BattleController;
        }

        public override void Update()
        {
            if(mTriggered == false)
            {
                if (controller == null || controller.mEndBeginFight == true)
                {
                    mTriggered = true;
                    Triggered();
                }
            }
        }
        protected override void Triggered()
        {
            // The resume event carries only funID, the Lua id given at construction.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_COROUTINE_RESTOR);
            evt.AddParam("funID", mLuaId);
            Singleton<EventManager>.GetSingleton().SendEvent(evt);
            Destory();
        }
        protected bool OnEvent(Event evt)
        {
            return true;
        }
        protected override void Destory()
        {
            mEventReceiver = null;
        }
    }
}
