/*
 * Manages the visual effects attached to units and to the scene, and the scene areas that give
 * buffs. BuffEffectManager is the single entry point: create calls store effects in per-unit
 * BuffEffect groups, in trigger areas keyed by nothing, or in line and particle effects keyed by a
 * caller-supplied id. Its Update must be called every frame to drive all of them. That call
 * rotates each unit's mTiHuanList effects, counts down trigger-area lifetimes, and moves
 * particles. Each object flags or empties itself when finished, and the manager drops it after its
 * iteration loop so no collection changes while it is being enumerated.
 */
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
namespace PridaTec
{
    /// <summary>
    /// Holds every effect attached to one unit, in two groups: mBingCunList effects stay visible
    /// together, while mTiHuanList effects are shown one at a time and cycled by Update.
    /// </summary>
    class BuffEffect
    {
        public Unit mUnit = null;
        /// <summary>
        /// Index into mTiHuanList of the effect that was last made visible by ChangeTiHuanEffect.
        /// </summary>
        private int mCurrentTiHuanId = 0;
        /// <summary>
        /// Seconds accumulated since the last rotation; reset whenever the visible effect changes
        /// or an effect is added or removed.
        /// </summary>
        private float mCurrentChangeTime = 0f;
        public List<FxEffect> mTiHuanList = new List<FxEffect>();
        public List<FxEffect> mBingCunList = new List<FxEffect>();
        /// <summary>
        /// Rotation period in seconds; Update rotates on the first frame after the accumulated time
        /// exceeds this value.
        /// </summary>
        float mChangeTiHuanCD = 1f;
        public BuffEffect(Unit unit)
        {
            this.mUnit = unit;
        }
        /// <summary>
        /// Creates the effect on the unit's model and files it into one group; the returned
        /// FxEffect is the same object stored in the list, so callers can later remove it by its
        /// mID or mRemoteID.
        /// </summary>
        public FxEffect CreateBuffEffect(string effectPrefabName, bool tiHuan = true, bool onFoot = false)
        {
            // Placed at the model origin when onFoot, otherwise 1.5 units above the unit's local
            // head height, e.g. HeadheightLocal 2.0 gives a local offset of (0, 3.5, 0).
            FxEffect fxEffect = FxEffectManager.Instance().CreateEffectToModel(effectPrefabName, this.mUnit.GetDynamicModel().GetGameObject(), onFoot ? Vector3.zero : new Vector3(0, this.mUnit.HeadheightLocal + 1.5f, 0), Quaternion.identity, Vector3.one, true);
            // Adding to the rotating group hides every existing member, so only the new effect is
            // visible until the next rotation.
            if (tiHuan)
            {
                for (int i = 0, length = this.mTiHuanList.Count; i < length; i++)
                {
                    mTiHuanList[i].GetEffectObj().SetActive(false);
                }
                // Restarting the timer gives the new effect a full rotation period before Update
                // switches away from it.
                mCurrentChangeTime = 0;
                this.mTiHuanList.Add(fxEffect);
            }
            else
            {
                this.mBingCunList.Add(fxEffect);
            }
            return fxEffect;
        }
        /// <summary>
        /// Removes an effect by its local mID, looking in mBingCunList first and then in
        /// mTiHuanList; an id that is in neither list destroys nothing.
        /// </summary>
        public void RemoveSceneEffect(int fxEffectID)
        { 
            FxEffect fx=this.mBingCunList.Find(x => x.mID == fxEffectID);
            if (fx != null)
            {
                FxEffectManager.Instance().DestroyEffect(fx);
                this.mBingCunList.Remove(fx);
                // Removing from mBingCunList returns early, so the rotating group and its timer
                // are left untouched.
                return;
            }
            else
            {
                fx = this.mTiHuanList.Find(x => x.mID == fxEffectID);
                if (fx != null)
                {
                    FxEffectManager.Instance().DestroyEffect(fx);
                    this.mTiHuanList.Remove(fx);
                }
            }
            // Reached after a mTiHuanList removal or when nothing matched, so the visible rotating
            // effect advances and the timer restarts even if no effect was found.
            ChangeTiHuanEffect();
            mCurrentChangeTime = 0;
        }
        /// <summary>
        /// Looks up by mRemoteID rather than mID, checking mBingCunList before mTiHuanList; returns
        /// null when neither list has a match.
        /// </summary>
        public FxEffect GetBuffEffect(int buffEffectID)
        {
            FxEffect fx = null;
            fx = this.mBingCunList.Find(x => x.mRemoteID == buffEffectID);
            if(fx==null)
            {
                fx = this.mTiHuanList.Find(x => x.mRemoteID == buffEffectID);
            }
            return fx;
        }
        /// <summary>
        /// Same flow as RemoveSceneEffect, but matching on mRemoteID.
        /// </summary>
        public void RemoveSceneEffectByRemote(int fxEffectID)
        {
            FxEffect fx = this.mBingCunList.Find(x => x.mRemoteID == fxEffectID);
            if (fx != null)
            {
                FxEffectManager.Instance().DestroyEffect(fx);
                this.mBingCunList.Remove(fx);
                return;
            }
            else
            {
                fx = this.mTiHuanList.Find(x => x.mRemoteID == fxEffectID);
                if (fx != null)
                {
                    FxEffectManager.Instance().DestroyEffect(fx);
                    this.mTiHuanList.Remove(fx);
                }
            }
            ChangeTiHuanEffect();
            mCurrentChangeTime = 0;
        }
        //切换替换形特效
        private void ChangeTiHuanEffect()
        {
            // With two or more effects the index advances and wraps, e.g. with 3 effects index 2
            // becomes 0. Only that effect is activated and every other one is hidden; entries
            // whose object is null are skipped. A lone effect is simply re-shown if it had been
            // hidden when another was added.
            int TiHuanNums = this.mTiHuanList.Count;
            if (TiHuanNums > 1)
            {
                if (mCurrentTiHuanId < TiHuanNums - 1)
                {
                    mCurrentTiHuanId++;
                }
                else
                {
                    mCurrentTiHuanId = 0;
                }
                for (int i = 0; i < TiHuanNums; i++)
                {
                    if (this.mTiHuanList[i].GetEffectObj() != null)
                    {
                        if (i == mCurrentTiHuanId)
                        {
                            this.mTiHuanList[i].GetEffectObj().SetActive(true);
                        }
                        else
                        {
                            this.mTiHuanList[i].GetEffectObj().SetActive(false);
                        }
                    }
                }
            }
            else if(TiHuanNums==1)
            {
                if (this.mTiHuanList[0].GetEffectObj()!= null && this.mTiHuanList[0].GetEffectObj().activeSelf==false)
                {
                    this.mTiHuanList[0].GetEffectObj().SetActive(true);

                }
            }
        }
        public void Update(float deltaTime)
        {
            //更新替代性特效
            if (mTiHuanList.Count > 1)
            {
                // With 0 or 1 rotating effects the timer is not advanced at all, so nothing
                // rotates.
                if (mCurrentChangeTime > mChangeTiHuanCD)
                {
                    ChangeTiHuanEffect();
                    mCurrentChangeTime = 0;
                }
                else
                {
                    mCurrentChangeTime += deltaTime;
                }
            }
        }
        /// <summary>
        /// Destroys every effect in both groups and clears mUnit; BuffEffectManager.RemoveAllEffect
        /// relies on the null mUnit to find disposed groups.
        /// </summary>
        public void Dispose()
        {
            for (int i = 0; i < this.mBingCunList.Count; i++)
            {
                FxEffectManager.Instance().DestroyEffect(this.mBingCunList[i]);
            }
            this.mBingCunList.Clear();
            for (int i = 0; i < this.mTiHuanList.Count; i++)
            {
                FxEffectManager.Instance().DestroyEffect(this.mTiHuanList[i]);
            }
            this.mTiHuanList.Clear();
            this.mUnit = null;
        }
    }
    /// <summary>
    /// A scene area built from an effect prefab whose collider events apply buffs to units that
    /// enter it. mLastTime is counted down and checked by BuffEffectManager, which destroys the
    /// area once it reaches zero.
    /// </summary>
    class SceneTriggerBuff
    {
        /// <summary>
        /// Remaining lifetime in seconds; decremented and checked by BuffEffectManager.Update, and
        /// set to 0 when the area is consumed on trigger.
        /// </summary>
        public FxEffect mFxEffect;
        public float mLastTime;
        /// <summary>
        /// Level passed with every id in mBuffIds; the pairs in mBuffs carry their own level
        /// instead.
        /// </summary>
        private int mLevel = 1;
        private bool mDelOnTrigger;
        private Unit mSrcUnit;
        private UNIT_TEAM mSrcTeam;
        private List<uint> mBuffIds = new List<uint>();
        private List<KeyValuePair<int, int>> mBuffs = new List<KeyValuePair<int, int>>();
        /// <summary>
        /// 0 means no camp filter; 1 excludes the main-player team; any other value admits only the
        /// main-player team.
        /// </summary>
        private int mCamp;

        /// <summary>
        /// Units currently inside the area that passed the filters; Update reapplies the buffs to
        /// them.
        /// </summary>
        List<Unit> mUnits = new List<Unit>();
        /// <summary>
        /// Countdown to the next periodic reapplication in Update, refilled by 0.5 seconds each
        /// time.
        /// </summary>
        private float mRefreshTime = 0.5f;
        CollisionScript mCollisionScript;
        /// <summary>
        /// Team-filtered variant: units on the source unit's team are ignored. The prefab's root
        /// object must carry a Collider, which is enabled here.
        /// </summary>
        public SceneTriggerBuff(string prefabName, int level, Vector3 position, float lastTime, List<uint> buffIds,
            bool delOnTrigger = true, Unit srcUnit = null)
        {
            FxEffect fx = FxEffectManager.Instance().CreateEffectToScene(prefabName,
                null,
                position, Quaternion.identity, Vector3.one);
            this.mFxEffect = fx;
            this.mLevel = level;
            this.mLastTime = lastTime;
            this.mSrcUnit = srcUnit;
            // Without a source unit, mSrcTeam keeps its default enum value, and OnTriggerEnter
            // then ignores units on that team.
            this.mSrcTeam = mSrcUnit != null ? mSrcUnit.mTeam : this.mSrcTeam;
            this.mFxEffect.GetEffectObj().GetComponent<Collider>().enabled = true;
            mCollisionScript = this.mFxEffect.GetEffectObj().GetComponent<CollisionScript>();
            if (mCollisionScript == null)
            {
                mCollisionScript = this.mFxEffect.GetEffectObj().AddComponent<CollisionScript>();
            }
            // The handlers stay subscribed until Destory removes them.
            this.mCollisionScript.TriggerEnterEvent += this.OnTriggerEnter;
            this.mCollisionScript.TriggerExitEvnet += this.OnTriggerLeave;
            this.mBuffIds.AddRange(buffIds);
            this.mDelOnTrigger = delOnTrigger;
        }
        /// <summary>
        /// Camp-filtered variant rotated by yaw around the vertical axis; it applies (buff id,
        /// level) pairs and tolerates a prefab without a Collider.
        /// </summary>
        public SceneTriggerBuff(string prefabName, Vector3 position, float yaw, float lastTime, List<KeyValuePair<int, int>> buffs,
           bool delOnTrigger = true, int camp = 0)
        {
            FxEffect fx = FxEffectManager.Instance().CreateEffectToScene(prefabName,
                null,
                position, Quaternion.Euler(0, yaw, 0), Vector3.one);
            this.mFxEffect = fx;
            this.mLastTime = lastTime;
            this.mCamp = camp;
            if (this.mFxEffect.GetEffectObj().GetComponent<Collider>() != null)
            {
                this.mFxEffect.GetEffectObj().GetComponent<Collider>().enabled = true;
            }
            mCollisionScript = this.mFxEffect.GetEffectObj().GetComponent<CollisionScript>();
            if (mCollisionScript == null)
            {
                mCollisionScript = this.mFxEffect.GetEffectObj().AddComponent<CollisionScript>();
            }
            this.mCollisionScript.TriggerEnterEvent += this.OnTriggerEnter;
            this.mCollisionScript.TriggerExitEvnet += this.OnTriggerLeave;
            this.mBuffs.AddRange(buffs);
            this.mDelOnTrigger = delOnTrigger;
        }
        /// <summary>
        /// Filters the entering collider down to a living Unit reached through its
        /// GameObjectHolder. It then applies the team and camp rules, records the unit, and applies
        /// every configured buff once, straight away.
        /// </summary>
        protected void OnTriggerEnter(Collider collider)
        {
            if (!collider.gameObject.activeSelf)
                return;
            GameObjectHolder holder = collider.gameObject.GetComponent<GameObjectHolder>();
            if (holder == null)
                return;
            if (holder.model == null)
                return;
            Unit unit = holder.model.mUnit;
            if (unit == null)
                return;
            if (unit.IsDie)
                return;
            // This team check also runs for the camp-filtered constructor, where mSrcUnit is null,
            // so units on the default team value are skipped there too.
            if (mSrcUnit != null)
            {
                if (unit.mTeam == mSrcUnit.mTeam)
                    return;
            }
            else
            {
                if (unit.mTeam == this.mSrcTeam)
                    return;
            }
            if (mCamp != 0)
            {
                if (this.mCamp == 1)
                {
                    if (unit.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                    {
                        return;
                    }
                }
                else
                {
                    if (unit.mTeam != UNIT_TEAM.MAINPLAYER_TEAM)
                    {
                        return;
                    }
                }

            }
            // The same unit can be added more than once if it enters again before leaving; each
            // OnTriggerLeave removes one entry.
            mUnits.Add(unit);
            for (int i = 0; i < this.mBuffIds.Count; i++)
            {
                // The receiving unit is passed as the buff's source as well as its target.
                unit.AddBuff(this.mBuffIds[i], 0, this.mLevel, unit, null);
            }
            for (int i = 0; i < this.mBuffs.Count; i++)
            {
                // Key is the buff id, cast to uint; Value is the level.
                unit.AddBuff((uint)mBuffs[i].Key, 0, mBuffs[i].Value, unit, null);
            }
            // A consuming area takes effect on the first unit that passes the filters. Zeroing
            // mLastTime makes BuffEffectManager remove it on its next Update.
            if (this.mDelOnTrigger)
            {
                this.mLastTime = 0;
                this.Destory();
            }
        }
        /// <summary>
        /// Reapplies all buffs to every unit still recorded as inside, about every 0.5 seconds;
        /// dead or null entries are skipped but stay in the list.
        /// </summary>
        public void Update(float deltaTime)
        {
            this.mRefreshTime -= deltaTime;
            if (this.mRefreshTime <= 0)
            {
                // Adding rather than resetting keeps the cadence, e.g. 0.5 − 0.6 = −0.1 is
                // refilled to 0.4.
                this.mRefreshTime += 0.5f;
                for (int j = 0; j < this.mUnits.Count; j++)
                {
                    Unit unit = this.mUnits[j];
                    if (unit != null && !unit.IsDie)
                    {
                        for (int i = 0; i < this.mBuffIds.Count; i++)
                        {
                            unit.AddBuff(this.mBuffIds[i], 0, this.mLevel, unit, null);
                        }
                        for (int i = 0; i < this.mBuffs.Count; i++)
                        {
                            unit.AddBuff((uint)mBuffs[i].Key, 0, mBuffs[i].Value, unit, null);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Uses the same checks as OnTriggerEnter, so a unit that dies while inside is never
        /// removed from mUnits here.
        /// </summary>
        protected void OnTriggerLeave(Collider collider)
        {
            if (!collider.gameObject.activeSelf)
                return;
            GameObjectHolder holder = collider.gameObject.GetComponent<GameObjectHolder>();
            if (holder == null)
                return;
            if (holder.model == null)
                return;
            Unit unit = holder.model.mUnit;
            if (unit == null)
                return;
            if (unit.IsDie)
                return;
            this.mUnits.Remove(unit);
        }
        /// <summary>
        /// Unsubscribes from the collision events before destroying the effect, so this object
        /// receives no more trigger callbacks.
        /// </summary>
        public void Destory()
        {
            this.mCollisionScript.TriggerEnterEvent -= this.OnTriggerEnter;
            this.mCollisionScript.TriggerExitEvnet -= this.OnTriggerLeave;
            FxEffectManager.Instance().DestroyEffect(mFxEffect);
        }
    }
    /// <summary>
    /// A line drawn every frame from a source unit, or one of its bones, to the target's center.
    /// Every LineRenderer under the instantiated prefab draws the same line.
    /// </summary>
    public class LineRenderEffect
    {
        private GameObject mLineRenderGO;
        private List<LineRenderer> mLineRenders = new List<LineRenderer>();
        private Transform mBoneTransform;
        private Unit mSrcUnit;
        private Unit mTargetUnit;
        public bool mIsDestory = false;
        /// <summary>
        /// Instantiates the prefab, collects every LineRenderer in its hierarchy and gives each one
        /// two vertices. The bone name "0" means no bone, so the line starts at the source's
        /// center.
        /// </summary>
        public LineRenderEffect(Unit src, Unit target, string linePrefabName, string lineBoneName)
        {
            this.mSrcUnit = src;
            this.mTargetUnit = target;

            GameObject lineRendererGO = ResourceManager.LoadPrefab(linePrefabName);
            this.mLineRenderGO = UnityEngine.Object.Instantiate(lineRendererGO) as GameObject;

            this.mLineRenders.AddRange(this.mLineRenderGO.GetComponentsInChildren<LineRenderer>());
            foreach (LineRenderer l in mLineRenders)
            {
                l.SetVertexCount(2);
            }
            if (lineBoneName != "0")
            {
                this.mBoneTransform = Singleton<DynamicGameModelPoolManager>.GetSingleton().GetBoneTransform(src.GetDynamicModel().mGameObject, lineBoneName);
            }
        }
        public void Destory()
        {
            UnityEngine.Object.DestroyImmediate(mLineRenderGO);
            mLineRenders.Clear();
            mBoneTransform = null;
            mIsDestory = true;
        }
        /// <summary>
        /// Does nothing once the object has been destroyed, since a destroyed Unity object compares
        /// equal to null.
        /// </summary>
        public void Update()
        {
            if (this.mLineRenderGO != null)
            {
                if (mSrcUnit != null && mTargetUnit != null && !mSrcUnit.IsDie && !mTargetUnit.IsDie)
                {
                    //被击飞
                    if (mSrcUnit.mIsBackUp || mTargetUnit.mIsBackUp)
                    {
                        // The object is hidden and the endpoints are left unchanged while either
                        // unit has mIsBackUp set.
                        this.mLineRenderGO.SetActive(false);
                        return;
                    }
                    foreach (LineRenderer l in mLineRenders)
                    {
                        l.SetPosition(0, this.mBoneTransform == null ? mSrcUnit.GetCenterPosition() : mBoneTransform.position);
                        l.SetPosition(1, mTargetUnit.GetCenterPosition());
                    }
                }
                else
                {
                    // A missing or dead unit ends the effect; mIsDestory lets BuffEffectManager
                    // drop its entry.
                    this.Destory();
                }
            }
        }

    }
    /// <summary>
    /// Launches MoveParticle objects between two units at a fixed interval, up to an optional
    /// count, and advances and prunes them each frame.
    /// </summary>
    public class MoveParticleEffect
    {
        private Transform mBoneTransform;
        private Unit mSrcUnit;
        private Unit mTargetUnit;
        public bool mIsDestory;
        GameObject mMoveParticlePrefab;
        float mAcc = 0.1f, mCurSpeed, mCurTime;
        bool mRightDir = true;
        float mDeltaTriggetTime;
        uint mMoveParticleLimitCount, mCurCount;
        List<MoveParticle> moveParticles = new List<MoveParticle>();
        List<MoveParticle> deadMovePS = new List<MoveParticle>();
        /// <summary>
        /// Only the prefab is loaded here; each MoveParticle instantiates its own copy. The bone
        /// name "0" means particles use the source's center instead of a bone.
        /// </summary>
        public MoveParticleEffect(Unit src, Unit target, string MoveParticleName, string MoveParticleBoneName, float speed, float acc, float deltaTriggetTime, uint moveParticleLimitCount, bool rightDir)
        {
            this.mSrcUnit = src;
            this.mTargetUnit = target;
            this.mMoveParticlePrefab = ResourceManager.LoadPrefab(MoveParticleName);
            if (MoveParticleBoneName != "0")
            {
                this.mBoneTransform = Singleton<DynamicGameModelPoolManager>.GetSingleton().GetBoneTransform(src.GetDynamicModel().mGameObject, MoveParticleBoneName);
            }
            this.mCurSpeed = speed;
            this.mAcc = acc;
            this.mRightDir = rightDir;
            mDeltaTriggetTime = deltaTriggetTime;
            mMoveParticleLimitCount = moveParticleLimitCount;
        }

        public void Destory()
        {
            foreach (var l in moveParticles)
            {
                l.Destory();
            }
            moveParticles.Clear();
            mBoneTransform = null;
            mIsDestory = true;
        }
        /// <summary>
        /// While both units live, spawns when the timer has passed the interval and then updates
        /// all particles; otherwise it destroys every particle and flags itself.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (mSrcUnit != null && !mSrcUnit.IsDie && !mTargetUnit.IsDie)
            {
                //出发新的MoveParticle
                if (mCurTime > mDeltaTriggetTime)
                {
                    // A limit of zero means unlimited; once mCurCount reaches a nonzero limit, the
                    // timer stays past the interval and no more particles spawn.
                    if (mMoveParticleLimitCount <= 0 || mCurCount < mMoveParticleLimitCount)
                    {
                        mCurTime = 0;
                        moveParticles.Add(new MoveParticle(this.mSrcUnit, this.mTargetUnit, this.mMoveParticlePrefab, this.mBoneTransform, this.mCurSpeed, this.mAcc, this.mRightDir));
                        mCurCount++;
                    }
                }
                else
                {
                    // The spawn frame does not advance the timer. E.g. an interval of 0.2 at 60
                    // fps crosses 0.2 after 13 frames and spawns on the 14th.
                    mCurTime += Time.deltaTime;
                }
                // Finished particles are collected first and removed after the loop, because
                // removing inside foreach would invalidate the enumerator.
                deadMovePS.Clear();
                foreach (var l in moveParticles)
                {
                    l.Update(deltaTime);
                    if (l.mIsDestory)
                    {
                        deadMovePS.Add(l);
                    }
                }
                foreach (var l in deadMovePS)
                {
                    moveParticles.Remove(l);
                }
            }
            else
            {
                this.Destory();
            }
        }
    }
    /// <summary>
    /// ///这是一个轨迹飞动的子弹，会产生路径特效
    /// </summary>
    class MoveParticle
    {
        /// <summary>
        /// Instance of the prefab that this particle moves; destroyed immediately by Destory.
        /// </summary>
        private GameObject mGo;
        private Transform mBoneTransform;
        private Unit mSrcUnit;
        private Unit mTargetUnit;
        public bool mIsDestory = false;
        float mAcc = 0.1f, mCurSpeed;
        bool mRightDir = true;
        /// <summary>
        /// Starts at the target's center and flies to the source when rightDir is true. Otherwise
        /// it starts at the source bone or center and flies to the target.
        /// </summary>
        public MoveParticle(Unit src, Unit target, GameObject MoveParticlePrefab, Transform MoveParticleBoneTransform, float speed, float acc, bool rightDir)
        {
            this.mSrcUnit = src;
            this.mTargetUnit = target;

            this.mGo = UnityEngine.Object.Instantiate(MoveParticlePrefab) as GameObject;
            this.mBoneTransform = MoveParticleBoneTransform;
            this.mCurSpeed = speed;
            this.mAcc = acc;
            this.mRightDir = rightDir;
            if (this.mRightDir)
            {
                mGo.transform.position = target.GetCenterPosition();
            }
            else
            {
                Vector3 srcPosition = this.mBoneTransform == null ? mSrcUnit.GetCenterPosition() : mBoneTransform.position;
                mGo.transform.position = srcPosition;
            }

        }
        public void Destory()
        {
            UnityEngine.Object.DestroyImmediate(mGo);
            mBoneTransform = null;
            mIsDestory = true;
        }
        /// <summary>
        /// Homes on the current position of the moving end each frame. The particle destroys itself
        /// when either unit dies or the source is null.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (this.mGo != null)
            {
                if (mSrcUnit != null && !mSrcUnit.IsDie && !mTargetUnit.IsDie)
                {
                    Vector3 srcPosition = this.mBoneTransform == null ? mSrcUnit.GetCenterPosition() : mBoneTransform.position;
                    Vector3 targetPosition = mTargetUnit.GetCenterPosition();
                    // Distance is measured before this frame's move, toward whichever end the
                    // particle flies to.
                    float distance = mRightDir ? (mGo.transform.position - srcPosition).magnitude : (mGo.transform.position - targetPosition).magnitude;
                    // Speed grows linearly by mAcc per second, and a negative mAcc slows the
                    // particle.
                    mCurSpeed += mAcc * deltaTime;
                    float moveStep = deltaTime * mCurSpeed;
                    // A Lerp fraction of step/distance moves exactly moveStep toward the end, e.g.
                    // distance 10, speed 5, dt 0.1 gives step 0.5 and t 0.05. Lerp clamps t to 1,
                    // so a larger step lands on the end point.
                    mGo.transform.position = mRightDir ? Vector3.Lerp(mGo.transform.position, srcPosition, moveStep / distance) : Vector3.Lerp(mGo.transform.position, targetPosition, moveStep / distance);
                    // The check uses the pre-move distance, so the particle is removed on the
                    // frame after it gets within 0.5 units.
                    if (distance < 0.5f)
                    {
                        Destory();
                    }
                }
                else
                {
                    this.Destory();
                }
            }
        }
    }
    /// <summary>
    /// Singleton that owns all unit effect groups, trigger areas, line effects and particle
    /// effects; its Update drives every one of them.
    /// </summary>
    class BuffEffectManager : Singleton<BuffEffectManager>
    {
        /// <summary>
        /// At most one BuffEffect per unit, found by a linear search on mUnit.
        /// </summary>
        private List<BuffEffect> mBuffEffects = new List<BuffEffect>();
        private List<BuffEffect> mBuffDeadEffects = new List<BuffEffect>();
        private List<SceneTriggerBuff> mSceneTriggerBuffs = new List<SceneTriggerBuff>();
        private List<SceneTriggerBuff> mRemovedSceneTriggerBuffs = new List<SceneTriggerBuff>();
        private Dictionary<int, LineRenderEffect> mLineRenderEffects = new Dictionary<int, LineRenderEffect>();
        /// <summary>
        /// Keys gathered during Update's dictionary loop and removed after it, since a Dictionary
        /// cannot be modified while it is enumerated.
        /// </summary>
        private List<int> mLineRenderEffectsReDestoryID = new List<int>();

        private Dictionary<int, MoveParticleEffect> mMoveParticleEffects = new Dictionary<int, MoveParticleEffect>();
        private List<int> mMoveParticleEffectsReDestoryID = new List<int>();
        /// <summary>
        /// Finds or creates the unit's group and adds the effect to it; tiHuan picks the rotating
        /// group.
        /// </summary>
        public FxEffect CreateEffect(string effectPrefabName, Unit unit, bool tiHuan = true, bool onFoot = false)
        {
            var buffEffect = this.mBuffEffects.Find(x => x.mUnit == unit);
            if (buffEffect == null)
            {
                buffEffect = new BuffEffect(unit);
                this.mBuffEffects.Add(buffEffect);
            }
            return buffEffect.CreateBuffEffect(effectPrefabName, tiHuan, onFoot);
        }
        /// <summary>
        /// 创建领导和角色之间的特效
        /// </summary>
        /// <param name="srcUnit"></param>
        /// <param name="targetUnit"></param>
        /// <param name="linePrefabName"></param>
        /// <param name="boneName"></param>
        public void CreateLineRenderEffect(int selfID, Unit srcUnit, Unit targetUnit, string linePrefabName, string boneName)
        {
            // A selfID that already exists is ignored, so a repeated create keeps the first effect
            // and its units.
            if (!mLineRenderEffects.ContainsKey(selfID))
            {
                LineRenderEffect le = new LineRenderEffect(srcUnit, targetUnit, linePrefabName, boneName);
                mLineRenderEffects.Add(selfID, le);
            }
        }
        public void RemoveLineRenderEffect(int id)
        {
            LineRenderEffect le;
            if (mLineRenderEffects.TryGetValue(id, out le))
            {
                le.Destory();
            }
            // Runs even when the id is absent, which Dictionary.Remove treats as a no-op.
            mLineRenderEffects.Remove(id);
        }
        /// <summary>
        /// 创建攻击自身单位之间的连线特效
        /// </summary>
        /// <param name="srcUnit"></param>
        /// <param name="targetUnit"></param>
        /// <param name="linePrefabName"></param>
        /// <param name="boneName"></param>
        public void CreateMoveParticleEffect(int selfID, Unit srcUnit, Unit targetUnit, string linePrefabName, string boneName, float speed, float acc, float deltaTriggetTime, uint moveParticleLimitCount, bool rightDir)
        {
            // A duplicate selfID is ignored, as with line effects.
            if (!mMoveParticleEffects.ContainsKey(selfID))
            {
                MoveParticleEffect le = new MoveParticleEffect(srcUnit, targetUnit, linePrefabName, boneName, speed, acc, deltaTriggetTime, moveParticleLimitCount, rightDir);
                mMoveParticleEffects.Add(selfID, le);
            }

        }
        public void RemoveMoveParticleEffect(int id)
        {
            MoveParticleEffect pe;
            if (mMoveParticleEffects.TryGetValue(id, out pe))
            {
                pe.Destory();
            }
            mMoveParticleEffects.Remove(id);
        }
        /// <summary>
        /// Returns the first effect across all units whose mRemoteID matches, in the order units
        /// were added, or null.
        /// </summary>
        public FxEffect GetBuffEffect(int buffEffectID)
        {
            FxEffect fx = null;
            for (int i = 0, length = this.mBuffEffects.Count; i < length; i++)
            {
                fx = this.mBuffEffects[i].GetBuffEffect(buffEffectID);
                if (fx != null)
                {
                    return fx;
                }
            }
            return fx;
        }
        /// <summary>
        /// Disposing sets mUnit to null, which is what the RemoveAll below matches. Groups already
        /// disposed with a null unit are swept up by the same call.
        /// </summary>
        public void RemoveAllEffect(Unit unit)
        {
            for (int i = 0; i < this.mBuffEffects.Count; i++)
            {
                if (this.mBuffEffects[i].mUnit == unit)
                {
                    this.mBuffEffects[i].Dispose();
                }
            }
            this.mBuffEffects.RemoveAll(x => x.mUnit == null);
        }
        /// <summary>
        /// Removes by local mID from one unit's group, or from every group when unit is null.
        /// </summary>
        public void RemoveEffect(int fxEffectID, Unit unit = null)
        {
            // Every group's RemoveSceneEffect runs here, so each unit whose effect is not in
            // mBingCunList advances its rotation and restarts its timer, even without a match.
            if (unit == null)
            {
                //没有指定单位的话就查询所有单位
                for (int i = 0, length = this.mBuffEffects.Count; i < length; i++)
                {
                    this.mBuffEffects[i].RemoveSceneEffect(fxEffectID);
                }
            }
            else
            {
                var buffeffect = this.mBuffEffects.Find(x => x.mUnit == unit);
                if (buffeffect != null)
                {
                    buffeffect.RemoveSceneEffect(fxEffectID);
                }
            }
        }
        public void RemoveEffectByRemote(int fxEffectID, Unit unit = null)
        {
            if (unit == null)
            {
                //没有指定单位的话就查询所有单位
                for (int i = 0, length = this.mBuffEffects.Count; i < length; i++)
                {
                    this.mBuffEffects[i].RemoveSceneEffectByRemote(fxEffectID);
                }
            }
            else
            {
                var buffeffect = this.mBuffEffects.Find(x => x.mUnit == unit);
                if (buffeffect != null)
                {
                    buffeffect.RemoveSceneEffectByRemote(fxEffectID);
                }
            }
        }
        /// <summary>
        /// 创建有触发产生效果的范围buff光圈,技能
        /// </summary>
        /// <param name="prefabName"></param>
        /// <param name="position"></param>
        /// <param name="lastTime"></param>
        public void CreateSceneTriggerBuff(string prefabName, int level, Vector3 position, float lastTime, List<uint> buffIds,
            bool delOnTrigger = true, Unit srcUnit = null)
        {
            // The area is owned by the manager, which counts down its lifetime and destroys it.
            this.mSceneTriggerBuffs.Add(new SceneTriggerBuff(prefabName, level, position, lastTime, buffIds, delOnTrigger, srcUnit));
        }
        public void CreateSceneTriggerBuff(string prefabName, Vector3 position, float yaw, float lastTime, List<KeyValuePair<int, int>> buffs,
            bool delOnTrigger = true, int camp = 0)
        {
            this.mSceneTriggerBuffs.Add(new SceneTriggerBuff(prefabName, position, yaw, lastTime, buffs, delOnTrigger, camp));
        }
        /// <summary>
        /// Runs in a fixed order: unit groups, trigger-area lifetimes, line effects, then particle
        /// effects. Each section collects finished items first and removes them after its loop.
        /// </summary>
        public void Update(float deltaTime)
        {
            int buffEffectNums = this.mBuffEffects.Count;
            for (int i = 0; i < buffEffectNums; i++)
            {
                this.mBuffEffects[i].Update(deltaTime);
                // A group whose lists are both empty, whether removed effect by effect or never
                // filled, is disposed and dropped this frame.
                if (mBuffEffects[i].mBingCunList.Count == 0 && mBuffEffects[i].mTiHuanList.Count == 0)
                {
                    mBuffDeadEffects.Add(mBuffEffects[i]);
                }
            }
            // Removal happens after the loop, so the indices used above stay valid.
            buffEffectNums = this.mBuffDeadEffects.Count;
            for (int i = 0; i < buffEffectNums; i++)
            {
                mBuffDeadEffects[i].Dispose();
                mBuffEffects.Remove(mBuffDeadEffects[i]);
            }
            mBuffDeadEffects.Clear();
            //范围触发buff
            int count = this.mSceneTriggerBuffs.Count;
            for (int i = 0; i < count; i++)
            {
                // An area is removed on the Update after its time reaches zero, e.g. lastTime 1.0
                // with steps of 0.4 goes 0.6, 0.2, −0.2 and is destroyed on the fourth call.
                if (this.mSceneTriggerBuffs[i].mLastTime > 0f)
                {
                    this.mSceneTriggerBuffs[i].mLastTime -= deltaTime;
                }
                else
                {
                    this.mRemovedSceneTriggerBuffs.Add(mSceneTriggerBuffs[i]);
                }
            }
            count = this.mRemovedSceneTriggerBuffs.Count;
            for (int i = 0; i < count; i++)
            {
                mRemovedSceneTriggerBuffs[i].Destory();
                mSceneTriggerBuffs.Remove(mRemovedSceneTriggerBuffs[i]);
            }
            mRemovedSceneTriggerBuffs.Clear();
            //连线特效处理（单人BOSS）
            mLineRenderEffectsReDestoryID.Clear();
            // A line effect flags itself during its own Update when a unit dies, so it is dropped
            // in the same frame.
            foreach (var l in mLineRenderEffects)
            {
                l.Value.Update();
                if (l.Value.mIsDestory)
                {
                    mLineRenderEffectsReDestoryID.Add(l.Key);
                }
            }
            foreach (var l in mLineRenderEffectsReDestoryID)
            {
                mLineRenderEffects.Remove(l);
            }
            //轨迹特效处理(多人boss)
            mMoveParticleEffectsReDestoryID.Clear();
            // Particle effects receive the frame delta, and each one destroys its remaining
            // particles before it is flagged.
            foreach (var l in mMoveParticleEffects)
            {
                l.Value.Update(deltaTime);
                if (l.Value.mIsDestory)
                {
                    mMoveParticleEffectsReDestoryID.Add(l.Key);
                }
            }
            foreach (var l in mMoveParticleEffectsReDestoryID)
            {
                mMoveParticleEffects.Remove(l);
            }

        }
    }
}
