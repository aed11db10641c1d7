/*
 * Shows timed minimap tips as pooled NGUI particles, in answer to EN_MAP_TIP events. OnEvent looks
 * up the tip data by ID, builds a Tips that either follows a map unit or sits at a fixed world
 * point, and keeps it only if setup succeeds. Update drives every tip, which follows its unit when
 * asked and returns its particle to the static pool once its time runs out. Destory unregisters
 * the event and returns the particles of all tips still running.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class MapTipMgr
    {
        MapUI mParent = null;
        EventReceiver mEventReceiver = null;
        List<Tips> mAllTips = new List<Tips>();
        /// <summary>
        /// A fixed set of existing particles found under a parent; it never grows, so tips are
        /// dropped when it is empty.
        /// </summary>
        private static Queue<NGUIParticle> mAllUnUsedParticles = new Queue<NGUIParticle>();

        public static void ClearParticlePool()
        {
            mAllUnUsedParticles.Clear();
        }
        public static void InCreaseUIParticlePool(GameObject parent, int count)
        {
            // Looks up children named Particle1 through ParticleN; with count 3 it takes
            // Particle1, Particle2 and Particle3.
            for (int i = 1; i <= count; ++i)
            {
                mAllUnUsedParticles.Enqueue(CommonUtils.GetComponent<NGUIParticle>(parent, String.Format("Particle{0}", i)));
            }
        }
        public static NGUIParticle CreateParticle()
        {
            if (mAllUnUsedParticles.Count > 0)
            { 
                return mAllUnUsedParticles.Dequeue();
            }
            // Callers must handle null; Tips.Init treats it as failure.
            return null;
        }
        public static void DestoryParticle(NGUIParticle particle)
        {
            // Releases the created effect before the particle becomes available again.
            particle.HandleDelete();
            mAllUnUsedParticles.Enqueue(particle);
        }

        public MapTipMgr(MapUI parent)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_MAP_TIP);
            mParent = parent;
        }
        public void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAP_TIP);
            mEventReceiver = null;
            for (int i = 0; i < mAllTips.Count; ++i)
            {
                mAllTips[i].Destory();
            }
            mAllTips.Clear();
            mParent = null;
        }
        bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_MAP_TIP:
                    // Tips are skipped only when the non-persistent logic member exists and its
                    // mCloseToggleTemp is set.
                    if (mParent.mNonPersistenLogicMember == null || !mParent.mNonPersistenLogicMember.mCloseToggleTemp)
                    {
                        int ID = Convert.ToInt32(evt.GetParam("ID"));
                        MapTips mapTips = Singleton<MapDataMgr>.GetSingleton().GetMapTip(ID);
                        if (mapTips != null)
                        {
                            // Without MapUnitKey the key is -1, meaning no unit to follow; without
                            // SpecialPos the point is zero, meaning no fixed point.
                            int mapUnitKey = evt.HasParam("MapUnitKey") ? Convert.ToInt32(evt.GetParam("MapUnitKey")) : -1;
                            Vector3 specialPos = evt.HasParam("SpecialPos") ? CommonUtils.StringToVector3(Convert.ToString(evt.GetParam("SpecialPos"))) : Vector3.zero;
                            Tips tip = new Tips();
                            // A tip that fails to set up, for lack of a free particle or of any
                            // anchor, is discarded here.
                            if (tip.Init(mapTips, mapUnitKey, specialPos))
                            {
                                mAllTips.Add(tip);
                            }
                        }
                        else
                        {
                            Debug.LogError(String.Format("找不到提示：{0}", ID));
                        }
                    }
                    break;
            }
            return true;
        }
        public void Update()
        {
            // Expired tips stay in the list with mDestoryed set and return at once; the list is
            // emptied only by Destory.
            for (int i = 0; i < mAllTips.Count; ++i)
            {
                mAllTips[i].Update();
            }
        }
        class Tips
        {
            public bool mDestoryed = false;
            public MapTips mTipData = null;
            /// <summary>
            /// Taken from realtimeSinceStartup, so tip lifetime ignores Time.timeScale.
            /// </summary>
            public float mBeginTime = 0;
            public MapBaseUnit mFollowMapUnit = null;
            public NGUIParticle mParticle = null;
            
            public bool Init(MapTips mapTips, int mapUnitKey, Vector3 specialPos)
            {
                mParticle = CreateParticle();
                if (null == mParticle)
                {
                    return false;
                }
                if (-1 != mapUnitKey)
                {
                    mFollowMapUnit = MapUI.GetInstance().GetMapUnit(mapUnitKey);
                }
                // A specialPos of exactly zero counts as no point, so a tip anchored at the world
                // origin is refused. The particle taken above is returned to the pool here.
                if (null == mFollowMapUnit && Vector3.zero == specialPos)
                {
                    // Enqueued directly without HandleDelete, since HandleCreate has not been
                    // called on it yet.
                    mAllUnUsedParticles.Enqueue(mParticle);
                    mParticle = null;
                    return false;
                }
                mParticle.HandleCreate(mapTips.mEffectName);
                // A fixed scale applied to every tip effect.
                mParticle.mInstance.transform.localScale = new Vector3(320f, 320f, 320f);
                mTipData = mapTips;
                mBeginTime = Time.realtimeSinceStartup;
                if (null == mFollowMapUnit)
                {
                    // A fixed-point tip is placed once and never moved again.
                    mParticle.mInstance.transform.localPosition = MapUI.GetInstance().GetMapPos(specialPos);
                }
                else
                {
                    this.SycPos();
                }
                // An audio name of "0" means no sound is played.
                if (!mTipData.mAudioName.Equals("0"))
                {
                    Singleton<UISoundManager>.GetSingleton().PlayUISound(mTipData.mAudioName, UISoundManager.UISoundType._force);
                }
                return true;
            }
            void SycPos()
            {
                // Once the followed unit is destroyed the particle stays where it last was.
                if (null != mFollowMapUnit && !mFollowMapUnit.mDestoryed)
                {
                    mParticle.mInstance.transform.localPosition = mFollowMapUnit.mLastMapPos;
                }
            }
            public void Update()
            {
                if (mDestoryed)
                {
                    return;
                }
                // Tips with mFollow false keep their first position even when bound to a unit.
                if (mTipData.mFollow)
                {
                    this.SycPos();
                }
                // Expires on the first Update after mTime seconds have passed: begun at 10.0 with
                // mTime 3, it is destroyed on the first call after 13.0.
                if (Time.realtimeSinceStartup - mBeginTime > mTipData.mTime)
                {
                    this.Destory();
                }
            }
            public void Destory()
            {
                // Guarded so a tip expired in Update and then destroyed again by MapTipMgr.Destory
                // returns its particle only once.
                if (!mDestoryed)
                {
                    DestoryParticle(mParticle);
                    mParticle = null;
                    mTipData = null;
                    mFollowMapUnit = null;
                    mDestoryed = true;
                }
            }
        }
    }
}
