/*
 * Registers one new instance of each monster state with a state machine, using its position in the
 * factory array as the state id. Idle at index 1 and chase at index 2 match the values their
 * StateType methods return, so reordering the array changes every id.
 */
namespace PridaTec
{
    public static class MonsterStates
    {
        private static CreateMonsterState[] createMonsterStates = new CreateMonsterState[] { (() => new MonsterComeState()), (() => new MonsterIdleState()), (() => new MonsterChaseState()), (() => new MonsterAttackState()), (() => new MonsterDeadState()), (() => new MonsterBehitState()), (() => new MonsterKnockDownState()), (() => new MonsterAbnormalState()), (() => new MonsterWuDiState()), (() => new MonsterBingDongState()), (() => new MonsterNavigationToPosState()), (() => new MonsterFearState()), (() => new MonsterMoveState())};

        public static void CreateMonsterStates(StateMachine<Monster> sm)
        {
            for (int i = 0; i < createMonsterStates.Length; i++)
            {
                // Each factory call builds a new object, so separate machines never share state
                // fields.
                sm.AddState(i, createMonsterStates[i]());
            }
        }

        private delegate State<Monster> CreateMonsterState();
    }
}
