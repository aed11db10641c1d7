/*
 * Runs one collision-based skill effect. It hooks the trigger events of the effect object's
 * CollisionScript and sorts touching colliders into allowed units or environment. On each live
 * Update it advances lifetime and the strike component, then turns the pending hits list into
 * damage events, follow-up splash and skills, and collision buffs. The constructor wires the
 * effect object and collision callbacks, and InitComponent then attaches the optional motion,
 * response and strike parts that FixedUpdate and Update drive. In real-PVP mode per-target data is
 * gathered into one network message sent with the buff targets; otherwise local events are posted
 * and buffs are applied directly. Dispose flushes any pending hits and unregisters the callbacks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    // 单个技能攻击的Filter
    public class Skill : ISkill
    {
        /// <summary>
        /// Base multiplier reported for direct (non-follow-up) hits; GetDamageProportion lowers it
        /// in place when damageProportionReduce is nonzero.
        /// </summary>
        private float damageProportion = 1f;
        /// <summary>
        /// Amount subtracted from damageProportion on every non-follow-up GetDamageProportion call;
        /// 0 leaves the proportion fixed.
        /// </summary>
        public float damageProportionReduce = 0f;
        /// <summary>
        /// Multiplier returned for follow-up (splash) hits; unlike damageProportion it is never
        /// reduced.
        /// </summary>
        private float damageProportionFollowUp = 1f;
        /// <summary>
        /// Radius around each struck unit in which that unit's own teammates also receive follow-up
        /// collision events; 0 or less disables the splash.
        /// </summary>
        protected float followUpDamageRange = 0;
        /// <summary>
        /// When false, CreateCollisionBuff skips the local buff step; the real-PVP message is still
        /// sent because that branch returns before this flag is read.
        /// </summary>
        public bool createBuff = true;
        /// <summary>
        /// Skill played on each struck unit through the user's PlayFollowUpSkill; 0 means no
        /// follow-up skill.
        /// </summary>
        private uint followUpSkillId = 0;
        /// <summary>
        /// Overwritten in the constructor from effect.mSkillType; sent as skill_col_type in
        /// real-PVP collision data.
        /// </summary>
        public SKILL_TYPE skillType = SKILL_TYPE.PHY_SKILL;

        /// <summary>
        /// Casting unit, taken from userFxModel.mUnit; a dead or disposed user makes IsDead true.
        /// </summary>
        protected Unit user;
        // user的Transform
        private Transform userTrans;
        /// <summary>
        /// Model of the caster; also handed to the motion builder in InitComponent.
        /// </summary>
        protected FxDynamicModel userFxModel;

        public Transform UserTrans
        {
            get { return userTrans; }
        }

        // self的Transform
        private Transform selfTrans;
        public Transform SelfTrans
        {
            get { return selfTrans; }
        }

        public Unit User
        {
            get{ return user; }
        }

        /// <summary>
        /// Copied from the effect in the constructor and read by filtrate to decide which units a
        /// trigger may count as contacts.
        /// </summary>
        public Skill.SkillCollisionTargetType skillCollisionTargetType;

        // 维护当前碰撞对象
        private CollisionScript collScript;

        /// <summary>
        /// Units currently overlapping this skill's trigger that passed filtrate; OnTriggerEnter
        /// keeps it free of duplicates and OnTriggerExit shrinks it.
        /// </summary>
        private List<Unit> contacts = new List<Unit>();
        // 这个要清空
        private List<Unit> hits = new List<Unit>();

        //每帧调用顺序  执行伤害水平  当有高帧率时需调整此值  优化客户端
        private int processCountOneFrame = 2;

        //临时变量 反复使用
        private List<Unit> filteredHits = new List<Unit>();
        /// <summary>
        /// Scratch list of buff candidates, refilled separately for each of the two collision buff
        /// groups.
        /// </summary>
        private List<Unit> filteredTempHits = new List<Unit>();
        /// <summary>
        /// Scratch list of the final buff recipients after the buff target filter is applied.
        /// </summary>
        private List<Unit> filteredBuffHits = new List<Unit>();

        /// <summary>
        /// Running clock that Update advances by the scaled, lifetime-clamped delta, but only once
        /// something sets it above -1.
        /// </summary>
        public float mCurTime = -1;

        /// <summary>
        /// Set from the constructor's hasCollide argument and exposed through HasCollide.
        /// </summary>
        private bool mHasColide = true;

        public bool HasCollide
        {
            get { return mHasColide; }
        }

        //用途赋值 0，1编辑器里是寸，为了节约内存用int标记 痛苦 省事
        public enum SkillCollisionTargetType
        {
            ENEMY_TEAM = 0,
            MY_TEAM = 1,
            /// <summary>
            /// filtrate has no case for ALL, so any live unit with a holder and model passes.
            /// </summary>
            ALL = 2,
            SELF = 3,
            TARGET = 4,
            MY_TEAM_EXCEPT_SELF = 5,
            ALL_EXCEPT_SELF = 6,
            MY_TEAM_EXCEPT_SUMMON = 7,
            ENEMY_TEAM_EXCEPT_SUMMON = 8,
            /// <summary>
            /// The hit unit must be a summon whose summon parent is the user.
            /// </summary>
            SUMMON_FROM_ME = 9,
            /// <summary>
            /// The reverse case: the user must be a summon and the hit unit its summon parent.
            /// </summary>
            SUMMON_PARENT = 10,
        }

        public int mId; // 技能SCH行ID
        /// <summary>
        /// Static counter shared by all skills; the constructor post-increments it, so the first
        /// skill gets instance id 0, the next 1, and so on.
        /// </summary>
        public static int mInstaceId = 0; // 当前新技能的ID
        /// <summary>
        /// Sent as skill_self_ins in real-PVP collision data.
        /// </summary>
        public int mSelfInstanceId = 0; // 自己的ID
        public int mSkillGuid; // judge下使用的技能Guid

        public int SkillGuid
        {
            get { return mSkillGuid; }
        }

        /// <summary>
        /// The effect whose GameObject carries this skill's collider, rigidbody and
        /// CollisionScript; it also supplies skill id, speed, targeting and begin target.
        /// </summary>
        public FxEffect effect; // 绑定回Effect
        /// <summary>
        /// Plain accessor for periodCount, which starts at 1.
        /// </summary>
        public int PeriodCount
        {
            get { return periodCount; }
            set { periodCount = value;}
        }
        /// <summary>
        /// Returns damageProportionFollowUp for follow-up hits. For direct hits each call first
        /// lowers damageProportion by damageProportionReduce, clamped to [0, current], so the value
        /// drops call by call: with 1.0 and a reduce of 0.2 the calls return 0.8, 0.6, 0.4, 0.2, 0,
        /// 0. Calling it only to read the value therefore still consumes a step.
        /// </summary>
        public float GetDamageProportion(bool followDamage)
        {
            if (followDamage)
            {
                return damageProportionFollowUp;
            }
            else
            {
                if (damageProportionReduce != 0)
                {
                    // The clamp's upper bound is the current value, so a negative reduce cannot
                    // raise the proportion.
                    damageProportion = Mathf.Clamp(damageProportion - damageProportionReduce, 0, damageProportion);
                }
                return damageProportion;
            }
        }

        // 我的刚体
        public Rigidbody SelfRigid
        {
            get
            {
                // Looked up with GetComponent on every access rather than cached.
                return effect.GetEffectObj().GetComponent<Rigidbody>();
            }
        }
        public float mColCreateTime;
        /// <summary>
        /// Returns the live list itself, not a copy.
        /// </summary>
        public List<Unit> Contacts
        {
            get { return contacts; }
        }

        /// <summary>
        /// Returns the live list, so units added through it are what Update and Dispose pass to
        /// HitsUpdate, which clears it after processing.
        /// </summary>
        public List<Unit> Hits
        {
            get { return hits; }
        }

        public CollisionScript CollScript
        {
            get { return collScript; }
        }

        /// <summary>
        /// True once lifetime is exactly 0, the strike component reports dead, or the user has died
        /// or been disposed; trigger callbacks, FixedUpdate and Update all stop doing work then.
        /// </summary>
        public bool IsDead
        {
            get { return lifeTime == 0 || 
                    ((strike != null && strike.IsDead) 
                    || (user != null && (user.IsDie || user.mIsDisposed))); 
                }
        }

        /// <summary>
        /// Requires a non-null effect, otherwise it throws, and a userFxModel whose unit and
        /// GameObject are read at once. Binds to the effect object's collider and CollisionScript,
        /// copies targeting and skill type from the effect, and stores lifetime and damage
        /// settings; motion, response and strike stay null until InitComponent.
        /// </summary>
        public Skill(FxEffect effect, FxDynamicModel userFxModel, 
            float lifeTime, bool collideEnvirDead, 
            float damageProportion, float DamageProportionReduce,
            float followUpDamageRange, float damageProportionFollowUp, int id,
            int followUpSkillId = 0, bool hasCollide = true,bool createBuff = true)
        {
            if (effect == null)
            {
                throw new System.ArgumentNullException("SkillUnit Constructor: self is null");
            }
            
            this.mId = id;
            // Post-increment: this skill takes the current counter value and the next skill gets
            // one more.
            this.mSelfInstanceId = mInstaceId++;

            this.effect = effect;
            this.userFxModel = userFxModel;
            this.user = userFxModel.mUnit;
            this.selfTrans = effect.GetEffectObj().transform;
            this.userTrans = userFxModel.GetGameObject().transform;
            this.skillCollisionTargetType = effect.mSkillCollisionTargetType;
            this.skillType = effect.mSkillType;
            this.followUpSkillId = (uint)followUpSkillId;

            mHasColide = hasCollide;

            GameObject selfObj = this.effect.GetEffectObj();

            // The effect object must carry a CollisionScript; its enter and exit events feed
            // contacts and the environment flag.
            collScript = selfObj.GetComponent<CollisionScript>();
            // 注册碰撞事件
            collScript.TriggerEnterEvent += OnTriggerEnter;
            collScript.TriggerExitEvnet += OnTriggerExit;

            // 激活碰撞器
            Collider selfCollider = selfObj.GetComponent<Collider>();
            // The collider is switched on here so triggers can fire from the first physics step.
            selfCollider.enabled = true;
            //防止出现瞬发 纯碰撞的技能 不能瞬发 加此条件改为在持续几帧内会与场景和其他对象发生碰撞 而不极易瞬间创建后脱离
            if (collScript.isPureCollsionObject)
            {
                selfObj.SetActive(false);
                selfObj.SetActive(true);
            }

            // A lifetime of InfinityLife is never decremented by updateLifeTime; a finite value
            // counts down in Update.
            this.lifeTime = lifeTime;
            this.collideEnvirDead = collideEnvirDead;
            this.damageProportion = damageProportion;
            this.damageProportionReduce = DamageProportionReduce;
            this.damageProportionFollowUp = damageProportionFollowUp;
            this.followUpDamageRange = followUpDamageRange;
            this.createBuff = createBuff;
        }

        /// <summary>
        /// Pending hits are flushed through HitsUpdate before the callbacks are removed, so queued
        /// hits still produce their events and buffs when the skill ends.
        /// </summary>
        public void Dispose()
        {
            if (hits.Count > 0)
            {
                processCountOneFrame = 30;
                HitsUpdate();
            }
            if (collScript != null)
            {
                // 移除碰撞器事件
                collScript.TriggerEnterEvent -= OnTriggerEnter;
                collScript.TriggerExitEvnet -= OnTriggerExit;
            }
        }

        /// <summary>
        /// Toggles Unity physics collision between this skill's collider and the unit's model
        /// collider; enable true clears the ignore flag, false sets it.
        /// </summary>
        public void SetCollidableWith(Unit obj, bool enable)
        {
            Physics.IgnoreCollision(effect.GetEffectObj().GetComponent<Collider>(),
                obj.GetDynamicModel().GetGameObject().GetComponent<Collider>(), !enable);
        }

		// 更新存活时间
		protected float updateLifeTime(float deltaTime)
		{
			// Clamps the frame delta to the remaining lifetime and counts it down: with 0.05 left
			// and a delta of 0.1 it returns 0.05 and sets lifetime to 0, so IsDead becomes true. A
			// lifetime at or below zero yields 0, and InfinityLife passes the delta unchanged.
			if (lifeTime <= 0)
			{
				return 0;
			}
			if (lifeTime != InfinityLife)
			{
				if (lifeTime > deltaTime)
				{
					lifeTime -= deltaTime;
				}
				else
				{
					deltaTime = lifeTime;
					lifeTime = 0;
				}
			}
			return deltaTime;
		}

        // 过滤碰撞者
        protected Unit filtrate(Collider collider, bool judgeDead = true)
        {
            // 激活状态
            if (!collider.gameObject.activeSelf)
            {
                return null;
            }

            // Beyond an active object, a unit is returned only if the skill has a user, the
            // collider carries a GameObjectHolder with a model and unit, and, when judgeDead is
            // true, that unit is alive; otherwise the result is null.
            if (user == null)
            {
                return null;
            }

            GameObjectHolder ghHit = collider.gameObject.GetComponent<GameObjectHolder>();
            if (ghHit == null || ghHit.model == null)
            {
                return null;
            }

            Unit owner = ghHit.model.mUnit;
            if (owner == null || (judgeDead && owner.IsDie == true))
            {
                return null;
            }

            UNIT_TEAM hitTeam = owner.mTeam;
            UNIT_TEAM srcTeam = user.mTeam;
            // Team and relation rules per target type; for TARGET the unit must be the effect's
            // mSkillBeginTarget, and types without a case return the unit unchanged.
            switch (skillCollisionTargetType)
            {
                case SkillCollisionTargetType.ENEMY_TEAM:
                    if (hitTeam == srcTeam)
                    {
                        return null;
                    }
                    break;
                case SkillCollisionTargetType.MY_TEAM:
                    if (hitTeam != srcTeam)
                    {
                        return null;
                    }
                    break;
                case SkillCollisionTargetType.SELF:
                    if (owner != user)
                    {
                        return null;
                    }
                    break;
                case SkillCollisionTargetType.TARGET:
                    if (effect.mSkillBeginTarget != owner)
                    {
                        return null;
                    }
                    break;
                case SkillCollisionTargetType.MY_TEAM_EXCEPT_SELF:
                    if (hitTeam != srcTeam || user == owner)
                    {
                        return null;
                    }
                    break;
                case SkillCollisionTargetType.ALL_EXCEPT_SELF:
                    if (user == owner)
                    {
                        return null;
                    }
                    break;
                case SkillCollisionTargetType.MY_TEAM_EXCEPT_SUMMON:
                    if (hitTeam != srcTeam || owner.mIsSummon)
                    {
                        return null;
                    }
                    break;
                case SkillCollisionTargetType.ENEMY_TEAM_EXCEPT_SUMMON:
                    if (hitTeam == srcTeam || owner.mIsSummon)
                    {
                        return null;
                    }
                    break;
                case SkillCollisionTargetType.SUMMON_FROM_ME:
                    if (!owner.mIsSummon || owner.mSummonParent != user)
                    {
                        return null;
                    }
                    break;
                case SkillCollisionTargetType.SUMMON_PARENT:
                    if (!user.mIsSummon || user.mSummonParent != owner)
                    {
                        return null;
                    }
                    break;
            }

            return owner;
        }

        /// <summary>
        /// Units passing filtrate are added to contacts once each. Any rejected collider, whether
        /// scenery, an inactive object or a unit excluded by the target type, sets collideEnvir,
        /// which ends the skill in Update when collideEnvirDead is set and stops motion in
        /// FixedUpdate.
        /// </summary>
        protected void OnTriggerEnter(Collider collider)
        {
            if (IsDead)
            {
                return;
            }

            Unit hitted = filtrate(collider);
            if (hitted != null)
            {
                if (!contacts.Contains(hitted))
                {
                    contacts.Add(hitted);
                }
            }
            else
            {
                collideEnvir = true;
            }
        }

        protected void OnTriggerExit(Collider collider)
        {
            if (IsDead)
            {
                return;
            }

            // judgeDead is false here so a unit that died while overlapping still matches and is
            // removed from contacts.
            Unit hitted = filtrate(collider, false);
            if (hitted != null)
            {
                contacts.Remove(hitted);
            }
        }

		/// <summary>
		/// Advances only the motion component, with the delta adjusted by SceneEffectManager for
		/// the user's object when there is a user and scaled by the effect's speed; lifetime is not
		/// counted here. Motion stops once the skill has touched the environment and
		/// collideEnvirDead is set.
		/// </summary>
		public virtual void FixedUpdate(float deltaTime)
		{
            if (IsDead)
            {
                return;
            }

            if (user != null)
            {
                deltaTime = SceneEffectManager.GetSingleton().adjustedFixedDeltaTime(deltaTime,
                user.GetDynamicModel().GetGameObject());
            }

            deltaTime *= effect.mSpeed;

            if (motion != null)
            {
                if (!collideEnvirDead || !collideEnvir)
                {
                    motion.Update(deltaTime);
                }
            }
        }

		/// <summary>
		/// Per-frame driver: returns early when dead or without a user, then scales the delta like
		/// FixedUpdate, clamps it to the remaining lifetime, runs the strike and processes queued
		/// hits. Hits are only processed here while a strike exists; without one they wait until
		/// Dispose.
		/// </summary>
		public virtual void Update(float deltaTime)
		{
            if (IsDead)
            {
                return;
            }
            
            if (user == null)
            {
                return;
            }

            deltaTime = SceneEffectManager.GetSingleton().adjustedDeltaTime(deltaTime,
                user.GetDynamicModel().GetGameObject());

            deltaTime *= effect.mSpeed;

            // From here on deltaTime is at most the remaining lifetime, so the strike and mCurTime
            // never advance past the skill's end.
            deltaTime = updateLifeTime(deltaTime);

            if (strike != null)
            {
                strike.Update(deltaTime);
                // HitsUpdate needs a non-empty list, since its random and lowest-HP picks index
                // into it directly.
                if (hits.Count > 0)
                {
                    HitsUpdate();
                }
            }

            // Lifetime is zeroed after the strike has run this frame, so IsDead takes effect from
            // the next call.
            if (collideEnvirDead && collideEnvir)
            {
                lifeTime = 0;
            }
            
            if (mCurTime > -1)
            {
                mCurTime += deltaTime;
            }
        }

        /// <summary>
        /// Turns queued hits into effects using the skill's property config: it narrows them by
        /// uCollisionTargetFilter into filteredHits, then for each live, non-LuoKong target posts a
        /// collision event, optional splash and follow-up skill, and finally passes the shared
        /// message and filteredHits to CreateCollisionBuff and clears hits.
        /// </summary>
        private void HitsUpdate()
        {
            // One message is shared by every CreateCollisionEvent call in this pass, so in real
            // PVP all per-target entries travel in the single send made by CreateCollisionBuff.
            CCMsgOnCollisionEventData msgData = new CCMsgOnCollisionEventData();
            SkillPropertyCfg skillPropertyCfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(effect.mSkillId);

            filteredHits.Clear();
            if (skillPropertyCfg != null)
            {
                uint collUnitFilter = skillPropertyCfg.uCollisionTargetFilter;
                switch (collUnitFilter)
                {
                    case (uint)CollisionTarget_Filter.ALL:
                        filteredHits.AddRange(hits);
                        break;
                    case (uint)CollisionTarget_Filter.RANDOM_ACTIVE:
                        int unitCount = hits.Count;
                        // Random.Range with int bounds excludes the upper bound, so the index lies
                        // in 0..Count-1; with three hits it is 0, 1 or 2.
                        int randomIndex = UnityEngine.Random.Range(0, unitCount);
                        Unit targetUnitRand = hits[randomIndex];
                        if (targetUnitRand != null)
                        {
                            //auto rotation
                            Vector3 direction = targetUnitRand.GetPosition() - user.GetPosition();
                            // The y component is zeroed after normalizing so the user turns only
                            // horizontally; a target straight above or at the user's position
                            // leaves a zero vector and the rotation is skipped.
                            direction.Normalize(); direction.y = 0;
                            if (direction != UnityEngine.Vector3.zero)
                                user.SetRotation(direction);
                            filteredHits.Add(targetUnitRand);
                        }
                        break;
                    case (uint)CollisionTarget_Filter.LOWEST_HP_PER_ACTIVE:
                    {
                        // Picks the smallest current-to-max HP ratio, and ties keep the earlier
                        // unit. For 50/100 and 30/120 the ratios are 0.5 and 0.25, so the second
                        // unit is chosen.
                        Unit lowestHpUnit = hits[0];
                        foreach (Unit unit in hits)
                        {
                            if ((((float)lowestHpUnit.Attribute.mCurHp) / ((float)lowestHpUnit.Attribute.mMaxHp)) >
                                (((float)unit.Attribute.mCurHp) / ((float)unit.Attribute.mMaxHp)))
                            {
                                lowestHpUnit = unit;
                            }
                        }

                        if (lowestHpUnit != null)
                        {
                            //auto rotation
                            Vector3 direction = lowestHpUnit.GetPosition() - user.GetPosition();
                            direction.Normalize(); direction.y = 0;
                            if (direction != UnityEngine.Vector3.zero)
                                user.SetRotation(direction);
                            filteredHits.Add(lowestHpUnit);
                        }
                        break;
                    }
                }
                // Filter values other than the three handled cases leave filteredHits empty and
                // log this error; the rest then runs with no targets.
                if (filteredHits.Count == 0) Debug.LogError("filteredHits.Count == 0! 技能碰撞配置逻辑问题");
                //techcode begin 技能响应优化（解决前端伤害打到同一个目标造成此方法调用太多）
                bool worked = false;

                foreach (Unit unit in filteredHits)
                {
                    // Disposed units and units flagged mIsLuoKong get no response, event, splash
                    // or follow-up.
                    if (!unit.mIsDisposed && !unit.mIsLuoKong)
                    {
                        // Heal skills skip the response component but still create the collision
                        // event.
                        if (skillPropertyCfg.fSkillType_1 != SKILL_TYPE.HEAL_SKILL)
                            if (response != null)
                                response.Response(unit, user, effect.mSkillId, mId);
                        CreateCollisionEvent(unit, user, false, msgData);
                        worked = true;
                        if (this.followUpDamageRange > 0)
                        {
                            // Splash targets are the struck unit's own teammates within
                            // followUpDamageRange, sent as follow-up events; the struck unit is
                            // skipped so it is not hit twice.
                            List<Unit> allUnits = UnitManager.GetSingleton().GetAroundSameTeamUnits(unit, this.followUpDamageRange);
                            int allCount = allUnits.Count;
                            for (int i = 0; i < allCount; i++)
                            {
                                if (unit != allUnits[i])
                                {
                                    if (skillPropertyCfg.fSkillType_1 != SKILL_TYPE.HEAL_SKILL)
                                        if (response != null)
                                            response.Response(allUnits[i], user, effect.mSkillId, mId);
                                    CreateCollisionEvent(allUnits[i], user, true, msgData);
                                }
                            }
                        }
                        if (followUpSkillId != 0)
                        {
                            // Runs once per struck unit, so a multi-target hit starts one
                            // follow-up per target.
                            user.PlayFollowUpSkill(unit, effect.mSkillId, followUpSkillId, mSkillGuid);
                            // For UT_WuJiang users with AIBlinkType 2, an EN_ENTER_FollowUpSkill
                            // event also reports the source, the target and the previous skill id.
                            if (user.GetType() == UnitType.UT_WuJiang && skillPropertyCfg.AIBlinkType == 2)
                            {
                                Event enterFollowUpSKill = EventManager.GetSingleton().CreateEvent(EEventName.EN_ENTER_FollowUpSkill);
                                enterFollowUpSKill.AddParam("scrUnit", user);
                                enterFollowUpSKill.AddParam("targetUnit", unit);
                                enterFollowUpSKill.AddParam("preSkillId", effect.mSkillId);
                                EventManager.GetSingleton().PostEvent(enterFollowUpSKill);
                            }
                        }
                    }
                }

                if (worked)
                {
                    // For a one-shot strike (period 0) with target filter value 1 or 2, striking
                    // is switched off after a pass that hit something.
                    if (strike != null && strike.period == 0.0f)
                    {
                        if (skillPropertyCfg.uCollisionTargetFilter == 1 || skillPropertyCfg.uCollisionTargetFilter == 2)
                            strike.canStrike = false;
                    }
                }

                //techcode end

                CreateCollisionBuff(skillPropertyCfg, msgData);
                // Cleared last, after CreateCollisionBuff has used filteredHits, so the next pass
                // starts from an empty queue.
                hits.Clear();
            }
        }

        /// <summary>
        /// In real PVP it only fills and sends the network message with the source, the begin
        /// target, skill id and guid, and the non-LuoKong collision targets. Otherwise, when
        /// createBuff is set, it runs the same selection once per buff group: roll a chance, gather
        /// candidates by target type, narrow them by filter, and add buffs to each chosen unit.
        /// </summary>
        private void CreateCollisionBuff(SkillPropertyCfg skillPropertyCfg, CCMsgOnCollisionEventData msgData)
        {
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                msgData.buff_info = new CCMsgOnCollisionCreateBuffEventData();
                CCMsgOnCollisionCreateBuffEventData createBuff = msgData.buff_info;

                createBuff.source = FillMessageData(user);
                // Null when the effect has no FxSkill or that skill has no begin target.
                createBuff.skill_begin_targets = effect.mFxSkill != null && effect.mFxSkill.mSkillBeginTarget != null ? FillMessageData(effect.mFxSkill.mSkillBeginTarget) : null;
                createBuff.skill_id = effect.mSkillId;
                createBuff.skill_guid = mSkillGuid;
                createBuff.targets.Clear();
                foreach (Unit unit in filteredHits)
                {
                    if (!unit.mIsLuoKong)
                    {
                        createBuff.targets.Add(FillMessageData(unit));
                    }
                }
                if (createBuff.targets.Count > 0)
                {
                    // msgData also carries the coll_info entries added by CreateCollisionEvent, so
                    // those are sent only together with at least one buff target.
                    NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgOnCollisionEvent, msgData, ENetSession.ENS_C2S);
                }
                return;
            }

            //只在服务器执行创建buff
            if (createBuff == false)
            {
                return;
            }

            if (skillPropertyCfg.uCollisionBuff1.Count > 0)
            {
                filteredTempHits.Clear();

                /// 概率生成buff
                if (UnityEngine.Random.Range(1, 10001) <= skillPropertyCfg.iCollisionBuff1Ratio)
                {
                    switch (skillPropertyCfg.uCollisionBuff1TargetType)
                    {
                        case CollisionBuff_TargetType.ENEMY_ACTIVE:
                            // Shared gate for the target types: a one-shot strike (period 0)
                            // gathers candidates only until this group has been applied once, a
                            // periodic strike gathers them on every pass, and with no strike
                            // nothing is gathered. Collision_Units is the one type without this
                            // gate.
                            if ((strike != null && strike.period == 0.0f && !collBuff1Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.AddRange(
                                    UnitManager.GetSingleton().GetAroundEnemies(user, skillPropertyCfg.uCollisionBuff1TargetRange));
                            }
                            break;
                        case CollisionBuff_TargetType.ENEMY_ALL:
                            if ((strike != null && strike.period == 0.0f && !collBuff1Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.AddRange(
                                    UnitManager.GetSingleton().GetAroundEnemies(user));
                            }
                            break;
                        case CollisionBuff_TargetType.MYTEAM_ACTIVE:
                            if ((strike != null && strike.period == 0.0f && !collBuff1Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.AddRange(
                                    UnitManager.GetSingleton().GetAroundSameTeamUnits(user, skillPropertyCfg.uCollisionBuff1TargetRange));
                            }
                            break;
                        case CollisionBuff_TargetType.MYTEAM_ALL:
                            if ((strike != null && strike.period == 0.0f && !collBuff1Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.AddRange(
                                    UnitManager.GetSingleton().GetAroundSameTeamUnits(user));
                            }
                            break;
                        case CollisionBuff_TargetType.ALL_ACTIVE:
                            if ((strike != null && strike.period == 0.0f && !collBuff1Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.AddRange(
                                    UnitManager.GetSingleton().GetAroundAll(user, skillPropertyCfg.uCollisionBuff1TargetRange));
                            }
                            break;
                        case CollisionBuff_TargetType.ALL:
                            if ((strike != null && strike.period == 0.0f && !collBuff1Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.AddRange(
                                    UnitManager.GetSingleton().GetAroundAll(user));
                            }
                            break;
                        case CollisionBuff_TargetType.SELF:
                            if ((strike != null && strike.period == 0.0f && !collBuff1Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.Add(user);
                            }
                            break;
                        case CollisionBuff_TargetType.TARGET:
                            if ((strike != null && strike.period == 0.0f && !collBuff1Process) || (strike != null && strike.period > 0.0f))
                            {
                                // Prefers the skill's begin target and falls back to the user's
                                // current target.
                                if (effect.mFxSkill != null && effect.mFxSkill.mSkillBeginTarget != null)
                                    filteredTempHits.Add(effect.mFxSkill.mSkillBeginTarget);
                                else if (user.Target != null)
                                    filteredTempHits.Add(user.Target);
                            }
                            break;
                        case CollisionBuff_TargetType.Collision_Units:
                            filteredTempHits.AddRange(filteredHits);
                            break;
                        case CollisionBuff_TargetType.COLLBUFF_SUMMON_FROM_ME:
                            if ((strike != null && strike.period == 0.0f && !collBuff1Process) || (strike != null && strike.period > 0.0f))
                            {
                                foreach (Unit unit in filteredHits)
                                {
                                    if (unit.mIsSummon && unit.mSummonParent == user)
                                    {
                                        filteredTempHits.Add(unit);
                                    }
                                }
                            }
                            break;
                        case CollisionBuff_TargetType.COLLBUFF_SUMMON_PARENT:
                            if ((strike != null && strike.period == 0.0f && !collBuff1Process) || (strike != null && strike.period > 0.0f))
                            {
                                foreach (Unit unit in filteredHits)
                                {
                                    if (user.mIsSummon && user.mSummonParent == unit)
                                    {
                                        filteredTempHits.Add(unit);
                                    }
                                }
                            }
                            break;
                        case CollisionBuff_TargetType.COLLBUFF_OTHER_PLAYER_IN_SAME_TEAM:
                            if ((strike != null && strike.period == 0.0f && !collBuff1Process) || (strike != null && strike.period > 0.0f))
                            {
                                // Keeps teammates around the user whose fighter player guid
                                // differs from the user's.
                                List<Unit> myTeamUnits = new List<Unit>();
                                myTeamUnits.AddRange(UnitManager.GetSingleton().GetAroundSameTeamUnits(user));
                                foreach (Unit unit in myTeamUnits)
                                {
                                    if (user.GetFighterPlayerGuid() != unit.GetFighterPlayerGuid())
                                        filteredTempHits.Add(unit);
                                }
                            }
                            break;
                    }

                    filteredBuffHits.Clear();
                    if (filteredTempHits.Count > 0)
                    {
                        // ALL keeps every candidate, RANDOM_ACTIVE one random candidate and
                        // LOWEST_HP_PER_ACTIVE the lowest HP ratio; the two team filters apply
                        // only when the skill hits ALL or ALL_EXCEPT_SELF and the candidates are
                        // the collision units.
                        switch (skillPropertyCfg.uCollisionBuff1TargetFilter)
                        {
                            case (uint)CollisionBuff_Filter.ALL:
                                filteredBuffHits.AddRange(filteredTempHits);
                                break;
                            case (uint)CollisionBuff_Filter.RANDOM_ACTIVE:
                                int unitCount = filteredTempHits.Count;
                                int randomIndex = UnityEngine.Random.Range(0, unitCount);
                                Unit targetUnitRand = filteredTempHits[randomIndex];
                                if (targetUnitRand != null)
                                {
                                    filteredBuffHits.Add(targetUnitRand);
                                }
                                break;
                            case (uint)CollisionBuff_Filter.LOWEST_HP_PER_ACTIVE:
                                // Same lowest-ratio pick as in HitsUpdate, with ties keeping the
                                // earlier unit.
                                Unit lowestHpUnit = filteredTempHits[0];
                                foreach (Unit unit in filteredTempHits)
                                {
                                    if ((((float)lowestHpUnit.Attribute.mCurHp) / ((float)lowestHpUnit.Attribute.mMaxHp)) >
                                        (((float)unit.Attribute.mCurHp) / ((float)unit.Attribute.mMaxHp)))
                                    {
                                        lowestHpUnit = unit;
                                    }
                                }

                                if (lowestHpUnit != null)
                                {
                                    filteredBuffHits.Add(lowestHpUnit);
                                }
                                break;
                            // Keeps collided units on a team other than the user's; any other
                            // configuration leaves no recipients.
                            case (uint)CollisionBuff_Filter.REVERSE_TEAM:
                                if (skillPropertyCfg.uCollisionTargetType == Skill.SkillCollisionTargetType.ALL ||
    skillPropertyCfg.uCollisionTargetType == Skill.SkillCollisionTargetType.ALL_EXCEPT_SELF)
                                {
                                    if (skillPropertyCfg.uCollisionBuff1TargetType == CollisionBuff_TargetType.Collision_Units)
                                    {
                                        foreach (Unit unit in filteredTempHits)
                                        {
                                            if (unit.mTeam != user.mTeam)
                                                filteredBuffHits.Add(unit);
                                        }
                                    }
                                }
                                break;
                            case (uint)CollisionBuff_Filter.SAME_TEAM:
                                if (skillPropertyCfg.uCollisionTargetType == Skill.SkillCollisionTargetType.ALL ||
                                   skillPropertyCfg.uCollisionTargetType == Skill.SkillCollisionTargetType.ALL_EXCEPT_SELF)
                                {
                                    if (skillPropertyCfg.uCollisionBuff1TargetType == CollisionBuff_TargetType.Collision_Units)
                                    {
                                        foreach (Unit unit in filteredTempHits)
                                        {
                                            if (unit.mTeam == user.mTeam)
                                                filteredBuffHits.Add(unit);
                                        }
                                    }
                                }
                                break;
                        }
                    }

                    foreach (var buff in filteredBuffHits)
                    {
                        // Buff group 1 of the skill is added with the user as source; the flag set
                        // here is what stops a one-shot strike from applying this group again.
                        buff.AddBuffs(effect.mSkillId, 1, user);
                        collBuff1Process = true;
                    }
                }
            }

            // Same steps as the first group, using the second group's ratio, target type, range
            // and filter, its own once-only flag, and buff index 2.
            if (skillPropertyCfg.uCollisionBuff2.Count > 0)
            {
                filteredTempHits.Clear();

                /// 概率生成buff
                if (UnityEngine.Random.Range(1, 10001) <= skillPropertyCfg.iCollisionBuff2Ratio)
                {
                    switch (skillPropertyCfg.uCollisionBuff2TargetType)
                    {
                        case CollisionBuff_TargetType.ENEMY_ACTIVE:
                            if ((strike != null && strike.period == 0.0f && !collBuff2Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.AddRange(
                                    UnitManager.GetSingleton().GetAroundEnemies(user, skillPropertyCfg.uCollisionBuff2TargetRange));
                            }
                            break;
                        case CollisionBuff_TargetType.ENEMY_ALL:
                            if ((strike != null && strike.period == 0.0f && !collBuff2Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.AddRange(
                                    UnitManager.GetSingleton().GetAroundEnemies(user));
                            }
                            break;
                        case CollisionBuff_TargetType.MYTEAM_ACTIVE:
                            if ((strike != null && strike.period == 0.0f && !collBuff2Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.AddRange(
                                    UnitManager.GetSingleton().GetAroundSameTeamUnits(user, skillPropertyCfg.uCollisionBuff2TargetRange));
                            }
                            break;
                        case CollisionBuff_TargetType.MYTEAM_ALL:
                            if ((strike != null && strike.period == 0.0f && !collBuff2Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.AddRange(
                                    UnitManager.GetSingleton().GetAroundSameTeamUnits(user));
                            }
                            break;
                        case CollisionBuff_TargetType.ALL_ACTIVE:
                            if ((strike != null && strike.period == 0.0f && !collBuff2Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.AddRange(
                                    UnitManager.GetSingleton().GetAroundAll(user, skillPropertyCfg.uCollisionBuff2TargetRange));
                            }
                            break;
                        case CollisionBuff_TargetType.ALL:
                            if ((strike != null && strike.period == 0.0f && !collBuff2Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.AddRange(
                                    UnitManager.GetSingleton().GetAroundAll(user));
                            }
                            break;
                        case CollisionBuff_TargetType.SELF:
                            if ((strike != null && strike.period == 0.0f && !collBuff2Process) || (strike != null && strike.period > 0.0f))
                            {
                                filteredTempHits.Add(user);
                            }
                            break;
                        case CollisionBuff_TargetType.TARGET:
                            if ((strike != null && strike.period == 0.0f && !collBuff2Process) || (strike != null && strike.period > 0.0f))
                            {
                                if (effect.mFxSkill != null && effect.mFxSkill.mSkillBeginTarget != null)
                                    filteredTempHits.Add(effect.mFxSkill.mSkillBeginTarget);
                                else if (user.Target != null)
                                    filteredTempHits.Add(user.Target);
                            }
                            break;
                        case CollisionBuff_TargetType.Collision_Units:
                            filteredTempHits.AddRange(filteredHits);
                            break;
                        case CollisionBuff_TargetType.COLLBUFF_SUMMON_FROM_ME:
                            if ((strike != null && strike.period == 0.0f && !collBuff2Process) || (strike != null && strike.period > 0.0f))
                            {
                                foreach (Unit unit in filteredHits)
                                {
                                    if (unit.mIsSummon && unit.mSummonParent == user)
                                    {
                                        filteredTempHits.Add(unit);
                                    }
                                }
                            }
                            break;
                        case CollisionBuff_TargetType.COLLBUFF_SUMMON_PARENT:
                            if ((strike != null && strike.period == 0.0f && !collBuff2Process) || (strike != null && strike.period > 0.0f))
                            {
                                foreach (Unit unit in filteredHits)
                                {
                                    if (user.mIsSummon && user.mSummonParent == unit)
                                    {
                                        filteredTempHits.Add(unit);
                                    }
                                }
                            }
                            break;
                        case CollisionBuff_TargetType.COLLBUFF_OTHER_PLAYER_IN_SAME_TEAM:
                            if ((strike != null && strike.period == 0.0f && !collBuff2Process) || (strike != null && strike.period > 0.0f))
                            {
                                List<Unit> myTeamUnits = new List<Unit>();
                                myTeamUnits.AddRange(UnitManager.GetSingleton().GetAroundSameTeamUnits(user));
                                foreach (Unit unit in myTeamUnits)
                                {
                                    if (user.GetFighterPlayerGuid() != unit.GetFighterPlayerGuid())
                                        filteredTempHits.Add(unit);
                                }
                            }
                            break;
                    }

                    filteredBuffHits.Clear();
                    if (filteredTempHits.Count > 0)
                    {
                        switch (skillPropertyCfg.uCollisionBuff2TargetFilter)
                        {
                            case (uint)CollisionBuff_Filter.ALL:
                                filteredBuffHits.AddRange(filteredTempHits);
                                break;
                            case (uint)CollisionBuff_Filter.RANDOM_ACTIVE:
                                int unitCount = filteredTempHits.Count;
                                int randomIndex = UnityEngine.Random.Range(0, unitCount);
                                Unit targetUnitRand = filteredTempHits[randomIndex];
                                if (targetUnitRand != null)
                                {
                                    filteredBuffHits.Add(targetUnitRand);
                                }
                                break;
                            case (uint)CollisionBuff_Filter.LOWEST_HP_PER_ACTIVE:
                                Unit lowestHpUnit = filteredTempHits[0];
                                foreach (Unit unit in filteredTempHits)
                                {
                                    if ((((float)lowestHpUnit.Attribute.mCurHp) / ((float)lowestHpUnit.Attribute.mMaxHp)) >
                                        (((float)unit.Attribute.mCurHp) / ((float)unit.Attribute.mMaxHp)))
                                    {
                                        lowestHpUnit = unit;
                                    }
                                }

                                if (lowestHpUnit != null)
                                {
                                    filteredBuffHits.Add(lowestHpUnit);
                                }
                                break;
                            case (uint)CollisionBuff_Filter.REVERSE_TEAM:
                                if (skillPropertyCfg.uCollisionTargetType == Skill.SkillCollisionTargetType.ALL ||
    skillPropertyCfg.uCollisionTargetType == Skill.SkillCollisionTargetType.ALL_EXCEPT_SELF)
                                {
                                    if (skillPropertyCfg.uCollisionBuff2TargetType == CollisionBuff_TargetType.Collision_Units)
                                    {
                                        foreach (Unit unit in filteredTempHits)
                                        {
                                            if (unit.mTeam != user.mTeam)
                                                filteredBuffHits.Add(unit);
                                        }
                                    }
                                }
                                break;
                            case (uint)CollisionBuff_Filter.SAME_TEAM:
                                if (skillPropertyCfg.uCollisionTargetType == Skill.SkillCollisionTargetType.ALL ||
                                   skillPropertyCfg.uCollisionTargetType == Skill.SkillCollisionTargetType.ALL_EXCEPT_SELF)
                                {
                                    if (skillPropertyCfg.uCollisionBuff2TargetType == CollisionBuff_TargetType.Collision_Units)
                                    {
                                        foreach (Unit unit in filteredTempHits)
                                        {
                                            if (unit.mTeam == user.mTeam)
                                                filteredBuffHits.Add(unit);
                                        }
                                    }
                                }
                                break;
                        }
                    }

                    foreach (var buff in filteredBuffHits)
                    {
                        buff.AddBuffs(effect.mSkillId, 2, user);
                        collBuff2Process = true;
                    }
                }
            }
        }

        /// <summary>
        /// Wraps only the unit's server guid, the form in which both collision and buff messages
        /// identify units.
        /// </summary>
        public static CCMsgFightWJ FillMessageData(Unit fighter)
        {
            CCMsgFightWJ data = new CCMsgFightWJ();
            data.fighter_guid = fighter.GuidFromServer;
            return data;
        }

        /// <summary>
        /// Builds one hit on target: the rotation from the target's horizontal facing to the
        /// horizontal direction toward the user, a boss-blood event for boss monsters, and then
        /// either a PVP client event plus a network entry, or a local collision event.
        /// </summary>
        private void CreateCollisionEvent(Unit target, Unit source, bool followUp, CCMsgOnCollisionEventData msgData)
        {
            Vector3 opDirection = userTrans.position - target.GetPosition(); opDirection.y = 0;
            Vector3 targetForward = target.GetDynamicModel().GetTransform().forward; targetForward.y = 0;
            // A target facing straight at the user gives the identity rotation (0, 0, 0, 1).
            Quaternion hitLocAngle = Quaternion.FromToRotation(targetForward, opDirection);
            
            // 添加boss受击特效事件
            if (target.GetType() == UnitType.UT_Monster && ((Monster)target).Attribute.mMonsterProperty.mBossBloodLayer > 0)
            {
                // Only monsters whose property has mBossBloodLayer above 0 reach this, and the
                // event carries the monster and the source.
                Event bossBloodChange = EventManager.GetSingleton().CreateEvent(EEventName.EN_CHANGE_BOSS_BLOOD);
                bossBloodChange.AddParam("Monster", target);
                bossBloodChange.AddParam("srcUnit", source);
                EventManager.GetSingleton().PostEvent(bossBloodChange);
            }

            if(GameManager.GetSingleton().IsServerRealPVP)
            {
                Event collisionClientEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SkillCollisionTargetForPVPClient);
                collisionClientEvent.AddParam("unit", target);
                collisionClientEvent.AddParam("Source", source);
                collisionClientEvent.AddParam("FollowUpDamage", followUp);
                collisionClientEvent.AddParam("Skill", this);
                // In real PVP the local event goes only to the target's receiver and carries no
                // hit rotation; the damage data goes to the server in the entry built below.
                EventManager.GetSingleton().PostEvent(collisionClientEvent, target.eventReceiver);

                CCMsgOnCollisionEventDataInfo eventDataInfo = new CCMsgOnCollisionEventDataInfo();
                eventDataInfo.source = FillMessageData(source);
                eventDataInfo.target = FillMessageData(target);
                eventDataInfo.skill_id = effect.mSkillId;
                eventDataInfo.skill_guid = mSkillGuid;
                // Calling GetDamageProportion here steps a reducing proportion down once per
                // direct target, so the second target of one pass already gets the lower value.
                eventDataInfo.skill_dmg_pro = GetDamageProportion(followUp);
                eventDataInfo.skill_col_type = (NetProto.SKILL_TYPE)skillType;
                eventDataInfo.skill_self_ins = mSelfInstanceId;
                eventDataInfo.skill_col_id = mId;
                eventDataInfo.skill_follow_up = followUp;
                CCMsgVector4 coll_dir = new CCMsgVector4();
                // Quaternion components are scaled by 100 and truncated to int: 0.7071 becomes 70,
                // -0.7071 becomes -70.
                coll_dir.x = (int)(hitLocAngle.x * 100.0);
                coll_dir.y = (int)(hitLocAngle.y * 100.0);
                coll_dir.z = (int)(hitLocAngle.z * 100.0);
                coll_dir.w = (int)(hitLocAngle.w * 100.0);
                eventDataInfo.skill_hit_Quaternion = coll_dir;

                if (msgData == null)
                    msgData = new CCMsgOnCollisionEventData();
                msgData.coll_info.Add(eventDataInfo);
            }
            else
            {
                // 创建碰撞Event
                Event collisionEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SkillCollisionTarget);
                collisionEvent.AddParam("unit", target);
                collisionEvent.AddParam("Source", source);
                collisionEvent.AddParam("FollowUpDamage", followUp);
                collisionEvent.AddParam("Skill", this);
                collisionEvent.AddParam("hitQuaternion", hitLocAngle);

                // With the static flag set the event is broadcast instead of going only to the
                // target's receiver.
                if (!mNeedPostEN_SkillCollisionTargetForAllTarget)
                    EventManager.GetSingleton().PostEvent(collisionEvent, target.eventReceiver);
                else
                    EventManager.GetSingleton().PostEvent(collisionEvent);
			}
        }

        /// <summary>
        /// Starts at InfinityLife, so nothing counts down until the constructor stores a finite
        /// value.
        /// </summary>
        protected float lifeTime = Skill.InfinityLife;
        protected bool collideEnvirDead = false;
        protected bool collideEnvir = false;

        /// <summary>
        /// Moves the effect; built in InitComponent and advanced from FixedUpdate.
        /// </summary>
        protected SkillBuilder.SkillMotion motion = null;
        /// <summary>
        /// Called for each non-heal target in HitsUpdate, including splash targets.
        /// </summary>
        protected SkillBuilder.SkillDefaultResponse response = null;
        /// <summary>
        /// Drives the strike timing: Update only processes hits while it exists, its IsDead ends
        /// the skill, and its period decides whether collision buffs repeat.
        /// </summary>
        protected SkillBuilder.SkillStrike strike = null;
        private int processingPeriodCount = 0;
        /// <summary>
        /// Once-only flags for one-shot strikes, set when a buff group reaches at least one unit.
        /// </summary>
        private bool collBuff1Process = false;
        private bool collBuff2Process = false;

        public int periodCount = 1;

        /// <summary>
        /// Static, so it changes how every skill posts its local collision event.
        /// </summary>
        public static bool mNeedPostEN_SkillCollisionTargetForAllTarget;

        /// <summary>
        /// Sentinel lifetime that updateLifeTime leaves untouched.
        /// </summary>
        public const float InfinityLife = float.MaxValue;

        /// <summary>
        /// Builds the optional components after construction; a null builder leaves that component
        /// null, and the motion builder also receives the caster's model.
        /// </summary>
        public void InitComponent(SkillBuilder.SkillMotionBuilder skillMotion,
            SkillBuilder.SkillResponseDefaultBuilder skillResponse,
            SkillBuilder.SkillStrikeBuilder skillStrike)
        {
            if(skillMotion != null)
            {
                motion = skillMotion.Build(this, userFxModel);
            }

            if(skillResponse != null)
            {
                response = skillResponse.Build(this);
            }

            if(skillStrike != null)
            {
                strike = skillStrike.Build(this);
            }
        }
    }
}
