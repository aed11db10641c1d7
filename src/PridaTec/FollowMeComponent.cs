using System.Collections.Generic;
using System;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// Tracks which players have an active rally and how long each has run; an entry sits in
    /// mIsFollow and mFollowTime together, or in neither.
    /// </summary>
    public class FollowMeComponent : IComponent
    {
        private BaseController mController;

        /// <summary>
        /// Player ids with a rally running; one id is never listed twice, since Follow checks
        /// before adding.
        /// </summary>
        public List<int>                mIsFollow;
        // 持续时间
        public Dictionary<int, float>   mFollowTime;

        public FollowMeComponent(BaseController controller)
        {
            mController = controller;
            mIsFollow = new List<int>();
            mFollowTime = new Dictionary<int, float>();
        }

        /// <summary>
        /// Return codes: 1 already rallying, 2 request accepted or sent, 3 not enough energy, 4
        /// lead hero missing or dead, or no AI opponent for another player's id.
        /// </summary>
        public int Request(int playerId)
        {
            if (mIsFollow.Contains(playerId))
            {
                return 1;
            }
            else if (playerId == PlayState.mainPlayer.Attribute.mGuid)
            {
                // 战斗是否结束
                if (mController.myWuJiang[mController.MainCommandIndex] == null || 
                    mController.myWuJiang[mController.MainCommandIndex].IsInDead)
                {
                    // A missing or dead lead hero is taken as the fight being over, so no rally is
                    // started.
                    return 4;
                }
                // This energy check comes before the PVP branch, so a networked request is never
                // sent without enough energy.
                if (PlayState.mainPlayer.Attribute.mCurEnergy < Singleton<FightCfg>.GetSingleton().mFollowCostFei)
                {
                    // 怒气值不足
                    return 3;
                }


                // PVP多人对战
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    // In server PVP no energy is spent and no local Follow runs here; the server
                    // is expected to answer, and this path still returns 2.
                    MsgFollow req = new MsgFollow();
                    req.who = (uint)playerId;

                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgFollow, req, ENetSession.ENS_C2S);
                }
                else if (PlayState.mainPlayer.Attribute.mCurEnergy < Singleton<FightCfg>.GetSingleton().mFollowCostFei)
                {
                    //如果没能量返回琴值不足
                    return 3;
                }
                else
                {
                    // 扣除怒气值
                    PlayState.mainPlayer.ModifyEnergy(-Singleton<FightCfg>.GetSingleton().mFollowCostFei, false);

                    // Energy is taken before the rally starts, so a repeat call in the same frame
                    // sees the lower value and can return 3.
                    Follow(playerId);
                }

                // The line is shown over the lead hero even in PVP, where only a request has gone
                // out.
                mController.myWuJiang[mController.MainCommandIndex].CreateTalkUI("Follow Me!", 2f);
                return 2;

            }
            else
            {
                // PVP单挑
                PVPBattleAI ai = mController.GetComponent<PVPBattleAI>();
                // Any id other than the local player's counts as the AI opponent's; with no
                // PVPBattleAI present the call falls through and returns 4.
                if (ai != null)
                {
                    // AI为主机，本机为客户机，发一个请求给主机，即可

                    //如果AI没能量返回琴值不足
                    if (ai.mRobotPlayer.Attribute.mCurEnergy < Singleton<FightCfg>.GetSingleton().mFollowCostFei)
                    {
                        // The energy checked here is the robot's, and this path never deducts it
                        // locally.
                        return 3;
                    }

                    MsgFollow req = new MsgFollow();
                    req.who = (uint)playerId;

                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgFollow, req, ENetSession.ENS_C2S);
                    return 2;
                }
            }

            return 4;
        }

        /// <summary>
        /// Starts a rally for one player at time zero. A second call for the same id does nothing
        /// and does not reset the timer.
        /// </summary>
        public void Follow(int playerId)
        {
            if (!mIsFollow.Contains(playerId))
            {
                // Add throws on a duplicate key, which the Contains check above rules out as long
                // as both collections stay in step.
                mFollowTime.Add(playerId, 0f);
                mIsFollow.Add(playerId);

                // Only the local player's id buffs its own heroes; every other id is treated as
                // the AI opponent's.
                if (playerId == PlayState.mainPlayer.Attribute.mGuid)
                {
                    // 我方
                    for (int loop = 0; loop < 3; ++loop)
                    {
                        // The team always has exactly three hero slots; empty or dead slots get
                        // neither the event nor the buff.
                        if (mController.myWuJiang[loop] != null && !mController.myWuJiang[loop].IsInDead)
                        {
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WARN_SKILLSTART);
                            Singleton<EventManager>.GetSingleton().SendEvent(evt, mController.myWuJiang[loop].eventReceiver);

                            // PVE添加BUFF
                            if (!GameManager.GetSingleton().IsServerRealPVP)
                            {
                                // The buff is only added outside server PVP; in server PVP only
                                // the start event is sent.
                                mController.myWuJiang[loop].AddBuff((uint)Singleton<FightCfg>.GetSingleton().mFollowBuffId, 0, mController.myWuJiang[loop].Attribute.mLevel, mController.myWuJiang[loop]);
                            }
                        }
                    }
                }
                else
                {
                    // 敌方
                    PVPBattleAI ai = mController.GetComponent<PVPBattleAI>();
                    if (ai != null)
                    {
                        for (int loop = 0; loop < 3; ++loop)
                        {
                            if (ai.mController.matchWuJiang[loop] != null && !ai.mController.matchWuJiang[loop].IsInDead)
                            {
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WARN_SKILLSTART);
                                Singleton<EventManager>.GetSingleton().SendEvent(evt, ai.mController.matchWuJiang[loop].eventReceiver);

                                // PVE添加BUFF
                                if (!GameManager.GetSingleton().IsServerRealPVP)
                                {
                                    ai.mController.matchWuJiang[loop].AddBuff((uint)Singleton<FightCfg>.GetSingleton().mFollowBuffId, 0, ai.mController.matchWuJiang[loop].Attribute.mLevel, ai.mController.matchWuJiang[loop]);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Advances every rally by the frame time and ends any that reach mFollowTimeLong. Example:
        /// with a limit of 10 and 0.5 per frame, a rally ends after 20 frames.
        /// </summary>
        public void Update(float fDeltTime)
        {
            // Walks backwards so that RemoveAt does not skip the next entry.
            for (int loop = mIsFollow.Count - 1; loop >= 0; loop--)
            {
                if (mFollowTime.ContainsKey(mIsFollow[loop]))
                {
                    mFollowTime[mIsFollow[loop]] += fDeltTime;
                }
                // This reads the dictionary without a guard, so a listed id missing from
                // mFollowTime would throw here.
                if (mFollowTime[mIsFollow[loop]] >= Singleton<FightCfg>.GetSingleton().mFollowTimeLong)
                {
                    // 通知强战士
                    if (mIsFollow[loop] == PlayState.mainPlayer.Attribute.mGuid)
                    {
                        // 我方
                        for (int inLoop = 0; inLoop < 3; ++inLoop)
                        {
                            if (mController.myWuJiang[inLoop] != null && !mController.myWuJiang[inLoop].IsInDead)
                            {
                                // End events only reach heroes alive now; the buff added at the
                                // start is not removed here.
                                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WARN_SKILLEND);
                                Singleton<EventManager>.GetSingleton().SendEvent(evt, mController.myWuJiang[inLoop].eventReceiver);
                            }
                        }
                    }
                    else
                    {
                        // 敌方
                        PVPBattleAI ai = mController.GetComponent<PVPBattleAI>();
                        if (ai != null)
                        {
                            for (int inLoop = 0; inLoop < 3; ++inLoop)
                            {
                                if (ai.mController.matchWuJiang[inLoop] != null && !ai.mController.matchWuJiang[inLoop].IsInDead)
                                {
                                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WARN_SKILLEND);
                                    Singleton<EventManager>.GetSingleton().SendEvent(evt, ai.mController.matchWuJiang[inLoop].eventReceiver);
                                }
                            }
                        }
                    }

                    // 时间到，回收内存
                    mFollowTime.Remove(mIsFollow[loop]);
                    // The index is still valid because the walk runs from the end toward the
                    // start.
                    mIsFollow.RemoveAt(loop);
                }
            }
        }
    }
}
