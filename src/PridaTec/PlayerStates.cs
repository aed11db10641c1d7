/*
 * Builds the full set of player states for a state machine. Each factory in the array is called
 * once, and the state it creates is added under its array index.
 */
using UnityEngine;
namespace PridaTec
{
    public static class PlayerStates
    {
        delegate State<Player> CreatePlayerState();
        /// <summary>
        /// The array index is the key passed to AddState. Reordering or inserting entries changes
        /// which state each id reaches.
        /// </summary>
        static CreatePlayerState[] createPlayerStates = new CreatePlayerState[]
        {
            () => { return (State<Player>)new PlayerBornState();},
		    () => { return (State<Player>)new PlayerIdleState();},
		    () => { return (State<Player>)new PlayerMoveState();},
		    () => { return (State<Player>)new PlayerAttackState();},
            () => { return (State<Player>)new PlayerBeHitState();},
		    () => { return (State<Player>)new PlayerMingJiangState();},
            () => { return (State<Player>)new PlayerAbnormalState();},
            () => { return (State<Player>)new PlayerNavigationState();},
            () => { return (State<Player>)new PlayerDeadState();},
            () => { return (State<Player>)new PlayerVictoryState();},
            () => { return (State<Player>)new PlayerSpeedToState(); },
            () => { return (State<Player>)new PlayerBingDongState(); },
            () => { return (State<Player>)new PlayerFearState(); },
            () => { return (State<Player>)new PlayerUseState(); },
        };
        public static void CreatePlayerStates(StateMachine<Player> sm)
        {
            for (int i = 0; i < createPlayerStates.Length; ++i)
            {
                // A new state object is created on each call, so every machine gets its own
                // instances with their own fields.
                sm.AddState(i, createPlayerStates[i]());
            }
        }
    }
}
