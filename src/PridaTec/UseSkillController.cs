using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// What the fight's placement code needs of the stage once the battle has begun.
    /// </summary>
    public static class UseSkillController
    {
        /// <summary>
        /// The stage's birth point, taken when the fight begins; heroes that come in later are set
        /// down towards it.
        /// </summary>
        public static Vector3 mBornBos = Vector3.zero;

        /// <summary>
        /// Called by BattleController when the fight begins.
        /// </summary>
        public static void enter()
        {
            PlayState state = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            if (null != state && null != state.Region)
            {
                mBornBos = state.Region.mBornBos;
            }
        }
    }
}
