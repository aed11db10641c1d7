/*
 * Places scene trigger buffs near a chosen position: once in Enter when the interval is 0, and
 * repeatedly from Update when it is positive. The constructor splits randomBuffStr on '|' into
 * numeric buff ids and a prefab name. Each spawn passes the id list, mLastTime and the source unit
 * to BuffEffectManager.CreateSceneTriggerBuff. The spawn centre is the local main commander if
 * alive, otherwise the source unit's living target, otherwise the source unit itself, and
 * GetAroundRandomPos picks the point around it using 4 and 6.
 */
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    class RandomBuffElement : BuffElement
    {
        private int[] mBuffs;
        /// <summary>
        /// Kept so that Clone can parse the same id list and prefab name again.
        /// </summary>
        private string mRandomBuffStr;
        /// <summary>
        /// Ids in the order they appear in the string; every spawn receives the same list.
        /// </summary>
        private List<uint> mBuffIds = new List<uint>();
        /// <summary>
        /// Only the main commander branch uses this name; the other two branches pass a fixed
        /// effect name.
        /// </summary>
        private string mBuffPrefabName;
        /// <summary>
        /// Passed unchanged to every CreateSceneTriggerBuff call.
        /// </summary>
        private float mLastTime;
        private float mIntervalTime;
        /// <summary>
        /// Time built up since the last spawn; only Update advances it.
        /// </summary>
        private float mCurrentTime;
        public RandomBuffElement(Buff parent, Buff_Enum buffType, string randomBuffStr, float lastTime, float intervalTime) : base(parent, buffType, 0)
        {
            mRandomBuffStr = randomBuffStr;
            string[] tempStrings = randomBuffStr.Split('|');
            for(int i = 0; i < tempStrings.Length; ++i)
            {
                int t = -1;
                // Tokens that parse as int become ids, and any other token becomes the prefab
                // name; when there are several, the last one wins. Example: "101|102|fx" gives ids
                // 101 and 102 and the prefab fx.
                if(int.TryParse(tempStrings[i],out t))
                {
                    mBuffIds.Add(Convert.ToUInt32(tempStrings[i]));
                }
                else
                {
                    mBuffPrefabName = tempStrings[i];
                }
            }
            mBuffs = new int[mBuffIds.Count];
            for (int i = 0; i < mBuffIds.Count; ++i)
            {
                mBuffs[i] = mBuffIds.Count;
            }
            mLastTime = lastTime;
            mIntervalTime = intervalTime;
            // A zero interval only logs an error; it also selects the single spawn in Enter.
            if (intervalTime == 0.0f)
            {
                Debug.LogError("Why RandomBUFF interval is 0!!");
            }
        }
        public override BuffElement Clone()
        {
            // The clone parses the original string again and gets no parent.
            return new RandomBuffElement(null, mBuffType, mRandomBuffStr,mLastTime,mIntervalTime);
        }

        public override void SetLevel(int level)
        {
            mLevel = level;
        }

        public override bool Enter()
        {
            mCurState = BuffElementState.RUNING;
            // With a zero interval there is one spawn at entry; Update then does nothing, because
            // it needs a positive interval.
            if(mIntervalTime == 0.0f)
            {
                // Reads the GS_Play state as a PlayState; the commander branch needs a
                // BattleController and a living main commander.
                PlayState tempState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
                if (tempState.BattleController != null && !tempState.BattleController.GetMyWuJiang(eFormationJob.EFJ_MainCommander).IsDie)
                {
                    UnityEngine.Vector3 outPos = UnityEngine.Vector3.zero;
                    UnityEngine.Vector3 targetPos = tempState.BattleController.GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetPosition();
                    // The centre is passed twice along with 4 and 6, and the chosen point is
                    // written into outPos.
                    CommonUtils.GetAroundRandomPos(targetPos, targetPos, ref outPos, 4, 6);
                    Singleton<BuffEffectManager>.GetSingleton().CreateSceneTriggerBuff(mBuffPrefabName, 1, outPos, mLastTime, mBuffIds, true, mParent.mSrcUnit);
                }
                else if (mParent.mSrcUnit.Target != null && !mParent.mSrcUnit.Target.IsDie)
                {
                    UnityEngine.Vector3 outPos = UnityEngine.Vector3.zero;
                    UnityEngine.Vector3 targetPos = mParent.mSrcUnit.Target.GetPosition();
                    CommonUtils.GetAroundRandomPos(targetPos, targetPos, ref outPos, 4, 6);
                    Singleton<BuffEffectManager>.GetSingleton().CreateSceneTriggerBuff("eff_csz_BuffTrigger", 1, outPos, mLastTime, mBuffIds, true, mParent.mSrcUnit);
                }
                else
                {
                    UnityEngine.Vector3 outPos = UnityEngine.Vector3.zero;
                    UnityEngine.Vector3 targetPos = mParent.mSrcUnit.GetPosition();
                    CommonUtils.GetAroundRandomPos(targetPos, targetPos, ref outPos, 4, 6);
                    Singleton<BuffEffectManager>.GetSingleton().CreateSceneTriggerBuff("eff_csz_BuffTrigger", 1, outPos, mLastTime, mBuffIds, true, mParent.mSrcUnit);
                }
            }
            return true;
        }

        public override void Update(float deltaTime)
        {
            // Only the RUNING state does anything; in other states the timer does not advance.
            switch(mCurState)
            {
                case BuffElementState.RUNING:
                {
                        if(mIntervalTime > 0.0f)
                        {
                            // The timer starts at 0 and is checked before deltaTime is added. With
                            // an interval of 2 and 0.5 per frame, the first spawn happens on the
                            // fifth Update.
                            if (mCurrentTime >= mIntervalTime)
                            {
                                PlayState tempState = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
                                if (tempState.BattleController != null && !tempState.BattleController.GetMyWuJiang(eFormationJob.EFJ_MainCommander).IsDie)
                                {
                                    UnityEngine.Vector3 outPos = UnityEngine.Vector3.zero;
                                    UnityEngine.Vector3 targetPos = tempState.BattleController.GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetPosition();
                                    CommonUtils.GetAroundRandomPos(targetPos, targetPos, ref outPos, 4, 6);
                                    Singleton<BuffEffectManager>.GetSingleton().CreateSceneTriggerBuff(mBuffPrefabName, 1, outPos, mLastTime, mBuffIds, true, mParent.mSrcUnit);
                                }
                                else if (mParent.mSrcUnit.Target != null && !mParent.mSrcUnit.Target.IsDie)
                                {
                                    UnityEngine.Vector3 outPos = UnityEngine.Vector3.zero;
                                    UnityEngine.Vector3 targetPos = mParent.mSrcUnit.Target.GetPosition();
                                    CommonUtils.GetAroundRandomPos(targetPos, targetPos, ref outPos, 4, 6);
                                    Singleton<BuffEffectManager>.GetSingleton().CreateSceneTriggerBuff("eff_csz_BuffTrigger", 1, outPos, mLastTime, mBuffIds, true, mParent.mSrcUnit);
                                }
                                else
                                {
                                    UnityEngine.Vector3 outPos = UnityEngine.Vector3.zero;
                                    UnityEngine.Vector3 targetPos = mParent.mSrcUnit.GetPosition();
                                    CommonUtils.GetAroundRandomPos(targetPos, targetPos, ref outPos, 4, 6);
                                    Singleton<BuffEffectManager>.GetSingleton().CreateSceneTriggerBuff("eff_csz_BuffTrigger", 1, outPos, mLastTime, mBuffIds, true, mParent.mSrcUnit);
                                }
                                // Subtracting rather than resetting keeps the overshoot, so spawns
                                // stay on the interval's rhythm; even after a long frame there is
                                // at most one spawn per Update.
                                mCurrentTime -= mIntervalTime;
                            }
                            // Added after the check, so this frame's time counts toward the next
                            // spawn.
                            mCurrentTime += deltaTime;
                        }
                    }
                    break;
            }
        }
    }
}
