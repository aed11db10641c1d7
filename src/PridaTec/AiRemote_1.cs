/*
 * Scripts a remote player's wandering. A list of random waypoints, each with its own idle delay,
 * is built once and walked one node at a time. While the FSM is in Idle, Update counts unscaled
 * time on the current node and, once the delay passes, posts one navigation command to its
 * destination. OnEvent moves to the next node when navigation ends. The last node heads for the
 * PVE or PVP destination. A region trigger hit or HandleToDead can remove the player.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class AiRemote_1
    {
        /// <summary>
        /// mDeltaTime also works as a flag: it is non-negative while waiting and -1 once the node's
        /// navigation command has gone out.
        /// </summary>
        class AINode
        {
            public float mIdleTime = 0f;
            public Vector3 mDesPos = Vector3.zero;

            public float mDeltaTime = 0f;

            public AINode(bool final)
            {
                mIdleTime = Random.Range(3f, 8f);
                if (!final)
                {
                    mDesPos = Singleton<RemotePlayerDataMgr>.GetSingleton().RandomRemotePlayerValidPos();
                }
                else
                {
                    // Integer Random.Range leaves out the upper bound, so this is a coin flip
                    // between the PVE and PVP destinations.
                    if (Random.Range(0, 2) == 0)
                    {
                        mDesPos = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVEDestination();
                    }
                    else
                    {
                        mDesPos = ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as DaTingController).GetPVPDestination();
                    }
                }
                mDeltaTime = 0f;
            }
        }

        /// <summary>
        /// Lets HandleToDead act only on its first call.
        /// </summary>
        bool mHandleDeading = false;
        public bool mEnable = true;

        EventReceiver mEventReceiver = null;
        RemotePlayer mPlayer = null;

        List<AINode> mLiveAINode = new List<AINode>();
        int mCurLiveAINode = 0;

        public AiRemote_1(RemotePlayer player)
        {
            mPlayer = player;

            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_REGIONTRIGGER_ENTER);

            // The integer upper bound is left out, so 10 to 14 waypoints are made, and with the
            // final node the list holds 11 to 15 entries.
            int mnNum = Random.Range(10, 15);
            for (int i = 0; i < mnNum; ++i)
            {
                mLiveAINode.Add(new AINode(false));
            }
            mLiveAINode.Add(new AINode(true));
        }

        public void HandleToDead()
        {
            if (!mHandleDeading)
            {
                mHandleDeading = true;
                // Half the time the player goes straight to a fresh final node; otherwise its AI
                // is disabled and the unit destroyed.
                if (Random.Range(0, 2) == 0)
                {
                    mLiveAINode.Clear();
                    mLiveAINode.Add(new AINode(true));
                    mCurLiveAINode = 0;
                }
                else
                {
                    mEnable = false;
                    Singleton<UnitManager>.GetSingleton().DestoryUnit(mPlayer.Id);
                }
            }
        }

        public void Destory()
        {
            mEnable = false;
            mEventReceiver.UnregisterEvent(EEventName.EN_REGIONTRIGGER_ENTER);
            mEventReceiver = null;
        }

        public void Update()
        {
            if (!mEnable)
                return;
            EMonsterState state = (EMonsterState)mPlayer.GetFSM().CurrentState().StateType();

            switch (state)
            {
                case EMonsterState.Idle:
                    // Once the index passes the last node, Idle does nothing more.
                    if (mLiveAINode.Count > 0 && mCurLiveAINode < mLiveAINode.Count)
                    {
                        AINode node = mLiveAINode[mCurLiveAINode];
                        if (node.mDeltaTime >= 0f)
                        {
                            node.mDeltaTime += Time.unscaledDeltaTime;
                            if (node.mDeltaTime > node.mIdleTime)
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NAVIGATION_CMD);
                                evt.AddParam("Destination", mLiveAINode[mCurLiveAINode].mDesPos);
                                evt.AddParam("StopDist", 1f);
                                Singleton<EventManager>.GetSingleton().PostEvent(evt, mPlayer.eventReceiver);
                                // Marks the node as sent so the command is not repeated on later
                                // Idle frames.
                                node.mDeltaTime = -1f;
                            }
                        }
                    }
                    break;
            }
        }

        public bool OnEvent(Event evt)
        {
            // Returns false when disabled and true otherwise.
            if (!mEnable)
            {
                return false;
            }
            switch (evt.GetName())
            {
                case EEventName.EN_REGIONTRIGGER_ENTER:
                    {
                        Unit triggeredUnit = evt.GetParam("TriggeredUnit") as Unit;
                        // Acts only when the unit that hit the trigger is this player.
                        if (mPlayer == triggeredUnit)
                        {
                            Singleton<UnitManager>.GetSingleton().DestoryUnit(triggeredUnit.Id);
                        }
                        break;
                    }
                case EEventName.EN_NAVIGATION_END:
                    {
                        // Moves on only when the current node's command has already gone out, so a
                        // navigation end that arrives before it does not skip the node.
                        if (mCurLiveAINode < mLiveAINode.Count && mLiveAINode[mCurLiveAINode].mDeltaTime < 0f)
                        {
                            mCurLiveAINode++;
                        }
                    }
                    break;
            }
            return true;
        }

    }
}
