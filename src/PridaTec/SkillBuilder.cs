/*
 * Turns one skill's configuration, read from XML attributes, into a live Skill. It also supplies
 * the pieces that move the skill and decide whom it strikes. Build rejects a non-positive LifeTime
 * and creates the Skill with this builder's numbers. It hands over the motion, response and strike
 * builders and registers the result with SkillManager under the effect's id. SetMotionType and
 * SetResponseType swap a sub-builder to match an enum value, and Clone copies the settings and
 * clones each sub-builder. Of the nested types, the motion moves the skill each frame and
 * SkillStrike picks which contacts become hits in each period.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using NetProto;
using ProtoBuf;
namespace PridaTec
{
    //Skill构造器类
    public partial class SkillBuilder
    {
        /// <summary>
        /// 技能生存时间
        /// </summary>
        [XmlAttribute]
        public float LifeTime;

        /// <summary>
        /// 碰撞到环境后是否销毁
        /// </summary>
        [XmlAttribute]
        public bool CollideEnvirDead;

        /// <summary>
        /// 伤害比例
        /// </summary>
        [XmlAttribute]
        public float DamageProportion = 1;

        /// <summary>
        /// 连击时使用的伤害比例
        /// </summary>
        [XmlAttribute]
        public float DamageProportionReduce;

        /// <summary>
        /// 连击使用的伤害比例
        /// </summary>
        [XmlAttribute]
        public float DamageProportionFollowUp = 1;

        /// <summary>
        /// 是否创建Buff
        /// </summary>
        [XmlAttribute]
        public bool  CreateBuff = true;

        /// <summary>
        /// 连击范围
        /// </summary>
        [XmlAttribute]
        public float FollowUpDamageRange;

        /// <summary>
        /// Marked XmlIgnore, so it is never read from XML; whatever value it holds is passed into
        /// the Skill by Build and copied by Clone.
        /// </summary>
        [XmlIgnore]
        public int mID;

        /// <summary>
        /// Build treats 0 as "no follow-up skill" when deciding whether to turn the effect's
        /// collider off.
        /// </summary>
        [XmlAttribute]
        public int FollowUpSkillId;

        /// <summary>
        /// 技能动作构造器
        /// </summary>
        public SkillMotionBuilder MotionBuilder;

        /// <summary>
        /// 技能响应构造器,不同的效果请求不同的响应构造器
        /// </summary>
        public SkillResponseDefaultBuilder ResponseBuilder = new SkillResponseDefaultBuilder();

        /// <summary>
        /// 技能伤害构造器
        /// </summary>
        public SkillStrikeBuilder StrikeBuilder = new SkillStrikeBuilder();

        /// <summary>
        /// Returns early when nothing would change: there is no builder and UNKNOWN is requested,
        /// or the current builder already has this type. Otherwise UNKNOWN clears the builder and
        /// RECTLINER puts in a fresh one with default settings, so earlier speed and direction
        /// values are lost. Any other enum value leaves the builder as it is.
        /// </summary>
        public void SetMotionType(ESKILL_MOTION_TYPE type)
        {
            if (MotionBuilder == null && type == ESKILL_MOTION_TYPE.ESKILL_MOTION_UNKNOWN)
                return;

            if (MotionBuilder != null && MotionBuilder.Type == type)
                return;

            switch (type)
            {
                case ESKILL_MOTION_TYPE.ESKILL_MOTION_UNKNOWN:
                    MotionBuilder = null;
                    break;
                case ESKILL_MOTION_TYPE.ESKILL_MOTION_RECTLINER:
                    MotionBuilder = new SkillRectlinerMotionBuilder();
                    break;
            }
        }

        /// <summary>
        /// Same pattern as SetMotionType, but with no UNKNOWN case, because a response builder is
        /// present by default. A real type change replaces the builder with a new default instance,
        /// so the old builder's settings, including CalcByUser and NormalBeatback, are not carried
        /// over.
        /// </summary>
        public void SetResponseType(ESKILL_RESPONSE_TYPE type)
        {
            if (ResponseBuilder != null && ResponseBuilder.Type == type)
                return;

            switch (type)
            {
                case ESKILL_RESPONSE_TYPE.ESKILL_RESPONSE_DEFAULT:
                    ResponseBuilder = new SkillResponseDefaultBuilder();
                    break;
                case ESKILL_RESPONSE_TYPE.ESKILL_RESPONSE_BEATBACK:
                    ResponseBuilder = new SkillBeatBackResponseBuilder();
                    break;
                case ESKILL_RESPONSE_TYPE.ESKILL_RESPONSE_ABNORMAL:
                    ResponseBuilder = new SkillAbnormalResponseBuilder();
                    break;
                case ESKILL_RESPONSE_TYPE.ESKILL_RESPONSE_DRAGTOFRONT:
                    ResponseBuilder = new SkillDragToFrontResponseBuilder();
                    break;
                case ESKILL_RESPONSE_TYPE.ESKILL_RESPONSE_DRAGTOCOLLIDERFRONT:
                    ResponseBuilder = new SkillDragToColliderFrontResponseBuilder();
                    break;
            }
        }

        /// <summary>
        /// Returns null after logging when LifeTime is not positive; in that case nothing is
        /// registered and the effect's collider is left alone.
        /// </summary>
        public Skill Build(FxEffect effect, FxDynamicModel userFxModel, bool hasCollide, int skillGuid)
        {
            if (LifeTime <= 0)
            {
                Debug.LogException(new ArgumentException("Skill LifeTime is lower than or equal to zero"));
                return null;
            }

            Skill skill = new Skill(effect, userFxModel, LifeTime, CollideEnvirDead, DamageProportion, DamageProportionReduce,
                FollowUpDamageRange, DamageProportionFollowUp, mID, FollowUpSkillId, hasCollide, CreateBuff);
            // The guid is stored on the skill before the builders are handed over by
            // InitComponent.
            skill.mSkillGuid = skillGuid;
            skill.InitComponent(MotionBuilder, ResponseBuilder, StrikeBuilder);

            // A skill with zero damage, no follow-up range, no follow-up skill, the default
            // response and no buff can have no effect on contact. Its effect collider is therefore
            // disabled. Example: DamageProportion 0 with CreateBuff false and the default response
            // keeps the collider on only if FollowUpDamageRange or FollowUpSkillId is non-zero.
            if (DamageProportion == 0 && FollowUpDamageRange == 0 && FollowUpSkillId == 0
                && ResponseBuilder.Type == ESKILL_RESPONSE_TYPE.ESKILL_RESPONSE_DEFAULT && !CreateBuff)
            {
                Collider collider = effect.GetEffectObj().GetComponent<Collider>();
                if (collider != null)
                    collider.enabled = false;
            }

            // Registration happens only on the success path, keyed by the effect's mID rather than
            // by skillGuid.
            Singleton<SkillManager>.GetSingleton().Add(effect.mID, skill);
            return skill;
        }

        /// <summary>
        /// MotionBuilder may be null and is cloned only when present. ResponseBuilder and
        /// StrikeBuilder are cloned unconditionally, so both must be non-null here.
        /// </summary>
        public SkillBuilder Clone()
        {
            SkillBuilder builder = new SkillBuilder();
            builder.LifeTime = LifeTime;
            builder.CollideEnvirDead = CollideEnvirDead;
            builder.DamageProportion = DamageProportion;
            builder.DamageProportionReduce = DamageProportionReduce;
            builder.DamageProportionFollowUp = DamageProportionFollowUp;
            builder.CreateBuff = CreateBuff;
            builder.FollowUpDamageRange = FollowUpDamageRange;
            builder.FollowUpSkillId = FollowUpSkillId;
            builder.mID = mID;
            if (MotionBuilder != null)
                builder.MotionBuilder = MotionBuilder.Clone();
            builder.ResponseBuilder = ResponseBuilder.Clone();
            builder.StrikeBuilder = StrikeBuilder.Clone();
            return builder;
        }


        /// <summary>
        /// XmlInclude lets the XML serializer read and write the concrete rectilinear builder
        /// through the abstract MotionBuilder field.
        /// </summary>
        [XmlInclude(typeof(SkillRectlinerMotionBuilder))]
        public abstract class SkillMotionBuilder
        {
            public abstract SkillMotionBuilder Clone();
            /// <summary>
            /// 动作类型
            /// </summary>
            public virtual ESKILL_MOTION_TYPE Type { get { return ESKILL_MOTION_TYPE.ESKILL_MOTION_UNKNOWN; } }

            /// <summary>
            /// Implementations return null, after logging, when their settings are invalid.
            /// </summary>
            public abstract SkillMotion Build(ISkill skill, FxDynamicModel userFxModel);
        }

        /// <summary>
        /// Base for runtime motions. Update receives the frame's elapsed time and moves the ISkill
        /// given to the constructor.
        /// </summary>
        public abstract class SkillMotion
        {
            protected ISkill skill;

            public abstract void Update(float deltaTime);

            public SkillMotion(ISkill skill)
            {
                this.skill = skill;
            }
        }

        /// <summary>
        /// Configures straight-line travel from a direction, a start speed and an acceleration.
        /// </summary>
        public class SkillRectlinerMotionBuilder : SkillMotionBuilder
        {
            /// <summary>
            /// The serialized form of the direction; Dir reads and writes these three slots as x, y
            /// and z.
            /// </summary>
            [XmlAttribute]
            public float[] Direction = new float[3];

            [XmlAttribute]
            public float Speed;

            [XmlAttribute]
            public float Acc;

            [XmlAttribute]
            public bool DirectionToTarget;

            /// <summary>
            /// The getter builds a new Vector3 from the array. The setter writes into the existing
            /// array, which must therefore already hold at least three elements.
            /// </summary>
            [XmlIgnore]
            public Vector3 Dir
            {
                get { return new Vector3(Direction[0], Direction[1], Direction[2]); }
                set
                {
                    Direction[0] = value.x;
                    Direction[1] = value.y;
                    Direction[2] = value.z;
                }
            }

            public override ESKILL_MOTION_TYPE Type { get { return ESKILL_MOTION_TYPE.ESKILL_MOTION_RECTLINER; } }

            public override SkillMotionBuilder Clone()
            {
                // Dir is set through its setter, which writes into the new instance's own array,
                // so the clone does not share the Direction array with the source.
                return new SkillRectlinerMotionBuilder
                {
                    Speed = this.Speed,
                    Acc = this.Acc,
                    DirectionToTarget = this.DirectionToTarget,
                    Dir = this.Dir
                };
            }

            public override SkillMotion Build(ISkill skill, FxDynamicModel userFxModel)
            {
                // A zero direction gives no heading, so the builder logs and returns null.
                if (Dir == Vector3.zero)
                {
                    Debug.LogException(new ArgumentException("The direction of RectlinerSkill is zero"));
                    return null;
                }

                // With both speed and acceleration at zero the skill would never move, so that
                // case is rejected. A negative value on its own is accepted.
                if (Speed == 0 && Acc == 0)
                {
                    Debug.LogException(new ArgumentException("The Speed and Acc of RectlinerSkill are both zero"));
                    return null;
                }

                Vector3 dir = Dir;

                // Without a user model, Dir is used unchanged as a world-space direction.
                if (userFxModel != null)
                {
                    // Aims at the user's current target. The heading runs from the skill's own
                    // position to the target, with the vertical part dropped. The skill transform
                    // is also turned to face along it.
                    if(DirectionToTarget &&userFxModel.mUnit!=null&&userFxModel.mUnit.Target!=null)
                    {
                        dir = (userFxModel.mUnit.Target.GetPosition() - skill.SelfTrans.position).normalized;
                        dir.y = 0;
                        skill.SelfTrans.rotation = Quaternion.LookRotation(dir);
                    }
                    else
                    {
                        // Otherwise Dir is read in the user's local frame. Example: Dir (0,0,1)
                        // with the user turned 90° about y gives a world heading of (1,0,0).
                        dir = userFxModel.GetGameObject().transform.rotation * Dir;
                    }
                }

                return new SkillRectlinerMotion(skill, Speed, Acc, dir);
            }

            /// <summary>
            /// Each frame advances the interpolator by deltaTime and adds its Displace to the
            /// skill's position, so the path is the sum of the per-frame steps.
            /// </summary>
            private class SkillRectlinerMotion : SkillMotion
            {
                private RectlinerMotionIntpl displaceIntpl;

                public SkillRectlinerMotion
                (ISkill skill, float speed, float acc, Vector3 dir) :
                    base(skill)
                {
                    this.displaceIntpl = new RectlinerMotionIntpl(speed, acc, dir);
                }

                public override void Update(float deltaTime)
                {
                    this.displaceIntpl.Interpolate(deltaTime);
                    this.skill.SelfTrans.position += displaceIntpl.Displace;
                }
            }
        }

        /// <summary>
        /// 技能伤害构造器
        /// </summary>
        public class SkillStrikeBuilder
        {
            /// <summary>
            /// 伤害产生间隔
            /// </summary>
            [XmlAttribute]
            public float Period;

            /// <summary>
            /// Copies both the interval and the hit budget.
            /// </summary>
            public SkillStrikeBuilder Clone()
            {
                return new SkillStrikeBuilder
                {
                    Period = this.Period,
                    HitDeadCnt = this.HitDeadCnt
                };
            }

            /// <summary>
            /// Period must be zero or more and HitDeadCnt must be at least 1 or equal int.MaxValue
            /// (unlimited). Otherwise it logs and returns null.
            /// </summary>
            public SkillStrike Build(ISkill skill)
            {
                if (Period < 0)
                {
                    Debug.LogException(new ArgumentException("Strike Period must be greater than or equal to zero"));
                    return null;
                }

                if (HitDeadCnt != int.MaxValue && HitDeadCnt < 1)
                {
                    Debug.LogException(new ArgumentException("Strike HitDeadCnt must be greater than or equal to 1 or equal to InfinityHit"));
                    return null;
                }

                return new SkillStrike(skill, Period, HitDeadCnt);
            }

            /// <summary>
            /// 伤害产生次数
            /// </summary>
            [XmlAttribute]
            public int HitDeadCnt = int.MaxValue;
        }

        /// <summary>
        /// 技能伤害类
        /// </summary>
        public class SkillStrike
        {
            /// <summary>
            /// 伤害产生间隔
            /// </summary>
            public float period;

            /// <summary>
            /// 无限伤害产生
            /// </summary>
            public const int InfinityHit = int.MaxValue;

            /// <summary>
            /// Becomes true once the hit budget in hitDeadCnt has been used up; Update does nothing
            /// from then on.
            /// </summary>
            public bool IsDead { get { return hitDeadCnt == 0; } }

            /// <summary>
            /// Time gathered toward the next period. The remainder is kept after each reset.
            /// </summary>
            protected float time;

            /// <summary>
            /// Whether contacts are checked this frame. With a positive period it closes after a
            /// frame that had contacts and reopens when the period elapses.
            /// </summary>
            public bool canStrike;

            /// <summary>
            /// Hits left. InfinityHit means the count is never decreased.
            /// </summary>
            private int hitDeadCnt = InfinityHit;

			protected ISkill skill;

            /// <summary>
            /// Units already hit in the current period, so one contact is not struck twice; the
            /// list is cleared at each period boundary.
            /// </summary>
            private List<Unit> excludes = new List<Unit>();

            /// <summary>
            /// 是否能继续伤害
            /// </summary>
            private bool continueHit
            {
                get
                {
                    // Reading this property uses up one hit. Example: with hitDeadCnt 2, the first
                    // read returns true and leaves 1, the second returns true and leaves 0, and
                    // the third returns false. InfinityHit always returns true without changing
                    // the count.
                    if (hitDeadCnt == InfinityHit) return true;
                    else if (hitDeadCnt == 0) return false;
                    else return hitDeadCnt-- != 0;
                }
            }

            public SkillStrike(ISkill skill, float period, int hitDeadCnt)
            {
                this.period = period;
                this.hitDeadCnt = hitDeadCnt;
                this.canStrike = true;
				this.skill = skill;
            }

            public void Update(float deltaTime)
            {
                if (IsDead)
                    return;

                if (canStrike)
                {
                    // Only a positive period closes the window. With period 0, canStrike stays
                    // true and excludes is never cleared, so each unit can be hit at most once for
                    // the whole life of the strike.
                    if (skill.Contacts.Count > 0 && period > 0)
                        canStrike = false;

                    foreach (var item in skill.Contacts)
                    {
                        // Skips units hit earlier in this period and units that are dead or dying;
                        // only these checks come before using up budget.
                        if (!excludes.Contains(item) && !item.IsDie && !item.IsInDead)
                        {
                            // Reaching the budget stops the loop, leaving later contacts unhit,
                            // and IsDead then holds.
                            if (!continueHit)
                                break;

                            // The unit counts as struck even when HasCollide is false. It uses up
                            // budget and is excluded, but is added to Hits only when HasCollide is
                            // true.
                            excludes.Add(item);
                            if (skill.HasCollide)
                                skill.Hits.Add(item);
                        }
                    }
                }

                // The timer runs every frame, with or without contacts. Example: period 0.5 and
                // frames of 0.3 give 0.3, then 0.6, which resets to 0.1, reopens striking, clears
                // excludes and raises PeriodCount.
                if (period > 0)
                {
                    time += deltaTime;
                    if (time >= period)
                    {
                        time -= period;
                        canStrike = true;
                        excludes.Clear();
						skill.PeriodCount++;
                    }
                }
            }
        }

        /// <summary>
        /// Used by the beat-back response. Front pushes along the source's forward, Vertical pushes
        /// to the source's right or left, and Relative keeps the source-to-target offset.
        /// </summary>
        public enum BeatBackTypeEM
        {
            Front = 1,
            Relative = 2,
            Vertical = 3,
        }

        /// <summary>
        /// SetMotionType handles exactly these two values.
        /// </summary>
        public enum ESKILL_MOTION_TYPE
        {
            ESKILL_MOTION_UNKNOWN = 0,
            ESKILL_MOTION_RECTLINER = 1,
        }

        /// <summary>
        /// SetResponseType maps each of these values to one response builder class.
        /// </summary>
        public enum ESKILL_RESPONSE_TYPE
        {
            ESKILL_RESPONSE_DEFAULT = 0,
            ESKILL_RESPONSE_BEATBACK = 1,
            ESKILL_RESPONSE_ABNORMAL = 2,
            ESKILL_RESPONSE_DRAGTOFRONT = 3,
            ESKILL_RESPONSE_DRAGTOCOLLIDERFRONT = 4,
        }

    }
}
