/*
 * Applies scene buffs when a region trigger fires, with a configured chance and optional repeats.
 * Init activates the trigger. enter rolls the probability and, on success, spawns every buff
 * effect configuration and turns on periodic reapplication through update.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class Trap
    {
        /// <summary>
        /// These values are passed unchanged to CreateSceneTriggerBuff.
        /// </summary>
        public class BuffEffectCfg
        {
            public string mEffectPrefabName;
            public Vector3 mPos = Vector3.zero;
            public float mDuration;
            public float mYaw;
            public List<KeyValuePair<int, int>> mBuffs = new List<KeyValuePair<int, int>>();
            public bool mDelOnTrigger;
            public int mCamp;
        }

        public int mID;
        public int mTriggerId;
        public float mProbability;
        public bool mOnce;
        public bool mEnable;
        /// <summary>
        /// A negative interval, which is the default, turns off repeats in update.
        /// </summary>
        public float mExcuteInterval = -1.0f;
        public List<BuffEffectCfg> mBuffEffectCfgs = new List<BuffEffectCfg>();
        private float mCurTick;
        private Region mRegion;


        public Trap(Region region)
        {
            mRegion = region;
        }

        public void Init()
        {
            mRegion.InitRegionTrigger(mTriggerId);
        }

        public void UnInit()
        {
            mRegion = null;

            mBuffEffectCfgs.Clear();
        }

        public void dispose()
        {
            UnInit();
        }

        public void enter()
        {
            // Range returns an integer from 0 to 99, so mProbability 0.3 gives a threshold of 30
            // and 31 of the 100 values pass.
            if (UnityEngine.Random.Range(0, 100) <= (mProbability * 100))
            {
                mEnable = true;

                if (mOnce)
                {
                    // With mOnce, the trigger is released after the first successful roll.
                    mRegion.UninitRegionTrigger(mTriggerId);
                }

                for (int i = 0; i < mBuffEffectCfgs.Count; ++i)
                {
                    BuffEffectCfg cfg = mBuffEffectCfgs[i];
                    BuffEffectManager.GetSingleton().CreateSceneTriggerBuff(cfg.mEffectPrefabName, cfg.mPos, cfg.mYaw, cfg.mDuration, cfg.mBuffs, cfg.mDelOnTrigger, cfg.mCamp);
                }
            }
        }

        public void update(float deltaTime)
        {
            if (mEnable && mExcuteInterval >= 0.0f)
            {
                mCurTick += deltaTime;
                if (mCurTick >= mExcuteInterval)
                {
                    // Subtracting keeps the remainder: with interval 2, an accumulated 2.5 s fires
                    // once and leaves 0.5. At most one firing happens per update call.
                    mCurTick -= mExcuteInterval;
                    for (int i = 0; i < mBuffEffectCfgs.Count; ++i)
                    {
                        BuffEffectCfg cfg = mBuffEffectCfgs[i];
                        BuffEffectManager.GetSingleton().CreateSceneTriggerBuff(cfg.mEffectPrefabName, cfg.mPos, cfg.mYaw, cfg.mDuration, cfg.mBuffs, cfg.mDelOnTrigger, cfg.mCamp);
                    }
                }
            }
        }

        public void exist()
        {

        }

        private bool OnEvent(Event evt)
        {
            return true;
        }
    }
}
