/*
 * Celebration state: Enter turns the unit to face (0, 0, -1), plays the Victory action when the
 * model has one and clears buffs; in server real PVP, a WuJiang whose sync component has a sender
 * also reports the event.
 */
namespace PridaTec
{
    public class PlayerVictoryState : State<Player>
    {
        public override int StateType()
        {
            return (int)UnitStateType.PlayerVictory;
        }
        public override void Enter(Player player, Event evt, bool local = true)
        {
            player.SetRotation(new UnityEngine.Vector3(0, 0, -1));

            if (FxSkillManager.Instance().HasSkill(SKILL_ACTION_TYPE.Victory.ToString(), player.GetDynamicModel()))
                player.PlayAction(SKILL_ACTION_TYPE.Victory);

            player.RemoveAllBuff();
            if (GameManager.GetSingleton().IsServerRealPVP && player.RealPVPsyncComponent != null && player.RealPVPsyncComponent.mSender != null)
            {
                WuJiang wj = player as WuJiang;
                if (wj != null)
                {
                    NetProto.CCMsgSyncEvent syncEvent = new NetProto.CCMsgSyncEvent();
                    syncEvent.sync_wj = Skill.FillMessageData(wj);
                    // The event type is the triggering event's name as an int, or 15 when the
                    // state is entered without an event.
                    syncEvent.event_type = evt != null ? (int)(evt.GetName()) : 15;

                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncEvent, syncEvent);
                }
            }
            mCurEPState = EPState.EnterOver;
        }

        public override void Execute(Player player, float fDeltaTime)
        {
        }
        public override void Exit(Player player)
        {
            mCurEPState = EPState.EnterBegin;
        }

        public override bool OnEvent(Player player, Event evt)
        {
            // After Enter, no event is handled here, so every event falls through to the global
            // state.
            if (mCurEPState == EPState.EnterBegin)
                return true;

            return false;
        }
    }
}
