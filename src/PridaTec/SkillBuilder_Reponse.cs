/*
 * Defines how a unit reacts when a skill hits it. Each builder class corresponds to one
 * ESKILL_RESPONSE_TYPE value and, from its XML-read settings, builds a SkillDefaultResponse or a
 * subclass. Builders with invalid settings log an exception and return null. The skill then calls
 * Response with the hit unit. The response checks the unit's invincibility and immunity flags,
 * then works out a direction and distance. It posts a beat-back, abnormal-state or drag event to
 * the unit's eventReceiver. In real-time server PVP the abnormal response instead sends a sync
 * message through NetworkManager.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using NetProto;
using ProtoBuf;
namespace PridaTec
{
    public partial class SkillBuilder
    {
        /// <summary>
        /// 技能响应默认构造器
        /// </summary>
        [XmlInclude(typeof(SkillBeatBackResponseBuilder))]
        [XmlInclude(typeof(SkillAbnormalResponseBuilder))]
        [XmlInclude(typeof(SkillDragToFrontResponseBuilder))]
        [XmlInclude(typeof(SkillDragToColliderFrontResponseBuilder))]
        public class SkillResponseDefaultBuilder
        {
            /// <summary>
            /// CalcByUser picks the origin used for the push direction: true measures from the
            /// skill's user, false from the skill's own transform. NormalBeatback set to false
            /// turns the default response into a no-op.
            /// </summary>
            [XmlAttribute]
            public bool CalcByUser = true;
            [XmlAttribute]
            public bool NormalBeatback = true;

            /// <summary>
            /// SetResponseType compares this value to decide whether to replace the builder; each
            /// subclass overrides it with its own enum value.
            /// </summary>
            public virtual ESKILL_RESPONSE_TYPE Type
            {
                get { return ESKILL_RESPONSE_TYPE.ESKILL_RESPONSE_DEFAULT; }
            }

            public virtual SkillResponseDefaultBuilder Clone()
            {
                // Copies both flags into a new default builder.
                return new SkillResponseDefaultBuilder { CalcByUser = CalcByUser, NormalBeatback = NormalBeatback };
            }

            /// <summary>
            /// Never validates and never returns null.
            /// </summary>
            public virtual SkillDefaultResponse Build(ISkill skill)
            {
                return new SkillDefaultResponse(skill, CalcByUser, NormalBeatback);
            }

        }

        /// <summary>
        /// 技能响应类
        /// </summary>
        public class SkillDefaultResponse
        {
            protected ISkill skill;
            protected bool calcByUser;
            protected bool normalBeatback;

            public SkillDefaultResponse(ISkill skill, bool calcByUser = true,bool normalBeatback = true)
            {
                this.skill = skill;
                this.calcByUser = calcByUser;
                this.normalBeatback = normalBeatback;
            }

            /// <summary>
            /// Default knockback. The distance comes from the unit's type, while src, fxSkillid and
            /// skillColId are not used here.
            /// </summary>
            public virtual void Response(Unit hiter,Unit src = null,uint fxSkillid = 0,int skillColId = 0 )
            {
                if (!normalBeatback)
                    return;

                float dist = 0f;

                // Monsters use their own BeatBackDist and are skipped when invincible, immune to
                // knockback or when mIsLuoKong is set. WuJiang units use the global distance from
                // FightCfg. Any other unit type leaves dist at 0 and gets no event.
                if (hiter.GetType() == UnitType.UT_Monster)
                {
                    dist = ((Monster)hiter).Attribute.mMonsterProperty.BeatBackDist;

                    if (hiter.InWuDi || hiter.IsMianYiJiTui != 0||hiter.mIsLuoKong)
                        return;
                }
                else if (hiter.GetType() == UnitType.UT_WuJiang)
                {
                    if (hiter.InMianYiShouKong != 0 || hiter.IsMianYiJiTui != 0||hiter.mIsLuoKong)
                        return;

                    dist = Singleton<FightCfg>.GetSingleton().mBeatBackDist;
                }

                // A non-positive distance means no knockback at all, so no event is created.
                if (dist <= 0f)
                    return;

                Event beatback = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BEAT_BACK);
                UnityEngine.Transform targetT = hiter.GetDynamicModel().GetGameObject().transform;

                Vector3 dir;
                // Starts from the offset from the source to the target. If that offset lies within
                // globalBeatBackAngle of the source's forward, the push snaps to straight forward.
                // Example: a threshold of 30 turns a 10° offset into forward, while a 45° offset
                // keeps its own heading.
                if (calcByUser)
                {
                    dir = targetT.position - skill.UserTrans.position;
                    if (Vector3.Angle(dir, skill.UserTrans.forward) < Singleton<FightCfg>.GetSingleton().globalBeatBackAngle)
                        dir = skill.UserTrans.forward;
                }
                else
                {
                    dir = targetT.position - skill.SelfTrans.position;
                    if (Vector3.Angle(dir, skill.SelfTrans.forward) < Singleton<FightCfg>.GetSingleton().globalBeatBackAngle)
                        dir = skill.SelfTrans.forward;
                }
                // The push is kept horizontal. If the target stands straight above or on the
                // source, Normalize yields the zero vector, and the fallback pushes the target
                // backward along its own facing.
                dir.y = 0;
                dir.Normalize();
                if (dir == Vector3.zero)
                    dir = -targetT.forward;

                beatback.AddParam("Direction", dir);
                beatback.AddParam("Distance", dist);
                // Unlike the distance, the duration always comes from the global FightCfg setting.
                beatback.AddParam("Time", Singleton<FightCfg>.GetSingleton().globalBeatBackTime);
                beatback.AddParam("src", skill.User);
                beatback.AddParam("SkillName", "BeHit");
                // Receivers read the guid under the lower-case key skillGuid here; the drag events
                // below use SkillGuid.
                beatback.AddParam("skillGuid", skill.SkillGuid);

                Singleton<EventManager>.GetSingleton().PostEvent(beatback, hiter.eventReceiver);
            }
        }

        /// <summary>
        /// 技能被击退构造器
        /// </summary>
        public class SkillBeatBackResponseBuilder : SkillResponseDefaultBuilder
        {
            /// <summary>
            /// 击退距离
            /// </summary>
            [XmlAttribute]
            public float Distance;

            /// <summary>
            /// 击退时间
            /// </summary>
            [XmlAttribute]
            public float Time;            

            /// <summary>
            /// Defaults to Front, pushing along the source's forward no matter where the target
            /// stands.
            /// </summary>
            [XmlAttribute]
            public BeatBackTypeEM BeatBackType = BeatBackTypeEM.Front;

            public override ESKILL_RESPONSE_TYPE Type
            {
                get { return ESKILL_RESPONSE_TYPE.ESKILL_RESPONSE_BEATBACK; }
            }

            public override SkillResponseDefaultBuilder Clone()
            {
                // Copies the distance, duration and beat-back type.
                return new SkillBeatBackResponseBuilder
                {
                    Distance = this.Distance,
                    Time = this.Time,
                    BeatBackType = this.BeatBackType
                };
            }

            /// <summary>
            /// Zero Distance or zero Time is rejected with a logged exception and null; negative
            /// values pass. Only CalcByUser of the two base flags is passed on.
            /// </summary>
            public override SkillDefaultResponse Build(ISkill skill)
            {
                if (Distance == 0)
                {
                    Debug.LogException(new ArgumentException("BeatBack Distance is zero"));
                    return null;
                }

                if (Time == 0)
                {
                    Debug.LogException(new ArgumentException("BeatBack Time is zero"));
                    return null;
                }

                return new SkillBeatBackResponse(skill, CalcByUser, Distance, Time, BeatBackType);
            }

            private class SkillBeatBackResponse : SkillDefaultResponse
            {
                private float distance;
                private float time;
                private BeatBackTypeEM beatBackType;

                public SkillBeatBackResponse(ISkill skill, bool calcByUser, float distance, float time, BeatBackTypeEM beatBackType)
                    : base(skill, calcByUser)
                {
                    this.distance = distance;
                    this.time = time;
                    this.beatBackType = beatBackType;
                }

                /// <summary>
                /// Ignores NormalBeatback and the unit-type distances; every unit gets the
                /// configured distance and time. Knockback immunity, invincibility, control
                /// immunity or mIsLuoKong each block the push.
                /// </summary>
                public override void Response(Unit hiter, Unit src = null, uint fxSkillid = 0, int skillColId = 0)
                {
                    if (hiter.IsMianYiJiTui == 0 && !hiter.InWuDi && hiter.InMianYiShouKong == 0&&!hiter.mIsLuoKong)
                    {
                        UnityEngine.Transform targetT = hiter.GetDynamicModel().GetGameObject().transform;

                        Vector3 dir;
                        if (calcByUser)
                        {
                            // Offset from the user to the target; Relative keeps it, while Front
                            // and Vertical replace it.
                            dir = targetT.position - skill.UserTrans.position;
                            switch (beatBackType)
                            {
                                case BeatBackTypeEM.Front:
                                    dir = skill.UserTrans.forward;
                                    break;
                                // Chooses the side of the user the target is on. Example: a target
                                // on the user's left gives a negative dot product and a push along
                                // -right. A target exactly ahead or behind gives a dot of 0 and is
                                // also pushed to the left.
                                case BeatBackTypeEM.Vertical:
                                    Vector3 right = skill.UserTrans.right;
                                    if (Vector3.Dot(right, dir) > 0)
                                        dir = right;
                                    else
                                        dir = -right;
                                    break;
                            }
                        }
                        else
                        {
                            // In this branch the offset and axes are measured from the effect
                            // object.
                            dir = targetT.position - skill.SelfTrans.position;
                            // Same choice of direction, measured from the skill's own transform.
                            switch (beatBackType)
                            {
                                case BeatBackTypeEM.Front:
                                    dir = skill.SelfTrans.forward;
                                    break;
                                case BeatBackTypeEM.Vertical:
                                    Vector3 right = skill.SelfTrans.right;
                                    if (Vector3.Dot(right, dir) > 0)
                                        dir = right;
                                    else
                                        dir = -right;
                                    break;
                            }
                        }
                        // Flattened and normalized as in the default response, with the same
                        // backward fallback when the result is zero.
                        dir.y = 0;
                        dir.Normalize();
                        if (dir == Vector3.zero)
                            dir = -targetT.forward;

                        Event beatback = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BEAT_BACK);
                        beatback.AddParam("Direction", dir);
                        beatback.AddParam("Distance", distance);
                        beatback.AddParam("Time", time);
                        beatback.AddParam("SkillName", "BeHit");
                        // This event carries NoCD="1", which the default beat-back event does not
                        // add.
                        beatback.AddParam("NoCD","1");
                        // Only the source and guid parameters depend on skill being non-null.
                        if (skill != null)
                        {
                            beatback.AddParam("src", skill.User);
                            beatback.AddParam("skillGuid", skill.SkillGuid);
                        }

                        Singleton<EventManager>.GetSingleton().PostEvent(beatback, hiter.eventReceiver);
                        return;
                    }
                }


            }
        }

        /// <summary>
        /// 技能异常状态构造器
        /// </summary>
        public class SkillAbnormalResponseBuilder : SkillResponseDefaultBuilder
        {
            /// <summary>
            /// Defaults to KNOCKDOWN, the enum's value 0.
            /// </summary>
            [XmlAttribute]
            public ESKILLRESP_ABNORMAL_TYPE AbnormalType;

            /// <summary>
            /// Lets the response get past immunity level 1, but never level 2.
            /// </summary>
            [XmlAttribute]
            public bool AvoidMianYi;

            public enum ESKILLRESP_ABNORMAL_TYPE
            {
                ESKILLRESP_ABNORMAL_KNOCKDOWN = 0,	//击倒  E_SAT_Down
                ESKILLRESP_ABNORMAL_BEATFLY,		//击飞  E_SAT_Fly
                ESKILLRESP_ABNORMAL_YINGZHI,		//硬直  E_SAT_BeHit
            }

            public override ESKILL_RESPONSE_TYPE Type
            {
                get { return ESKILL_RESPONSE_TYPE.ESKILL_RESPONSE_ABNORMAL; }
            }

            public override SkillResponseDefaultBuilder Clone()
            {
                return new SkillAbnormalResponseBuilder
                {
                    AbnormalType = this.AbnormalType,
                    AvoidMianYi = this.AvoidMianYi
                };
            }

            /// <summary>
            /// No validation. CalcByUser is passed on but not read by the abnormal response.
            /// </summary>
            public override SkillDefaultResponse Build(ISkill skill)
            {
                return new SkillAbnormalResponse(skill, CalcByUser, AbnormalType, AvoidMianYi);
            }

            /// <summary>
            /// Needs an exact, case-sensitive match of an enum member's name; any other string
            /// leaves AbnormalType unchanged.
            /// </summary>
            public void SetAbnormalType(string type)
            {
                if (type == "ESKILLRESP_ABNORMAL_KNOCKDOWN")
                    this.AbnormalType = ESKILLRESP_ABNORMAL_TYPE.ESKILLRESP_ABNORMAL_KNOCKDOWN;
                else if (type == "ESKILLRESP_ABNORMAL_BEATFLY")
                    this.AbnormalType = ESKILLRESP_ABNORMAL_TYPE.ESKILLRESP_ABNORMAL_BEATFLY;
                else if (type == "ESKILLRESP_ABNORMAL_YINGZHI")
                    this.AbnormalType = ESKILLRESP_ABNORMAL_TYPE.ESKILLRESP_ABNORMAL_YINGZHI;
            }

            private class SkillAbnormalResponse : SkillDefaultResponse
            {
                ESKILLRESP_ABNORMAL_TYPE abnormalType;
                bool avoidMianYi;
                public SkillAbnormalResponse(ISkill skill, bool calcByUser, ESKILLRESP_ABNORMAL_TYPE abnormalType, bool avoidMianYi)
                    : base(skill, calcByUser)
                {
                    this.abnormalType = abnormalType;
                    this.avoidMianYi = avoidMianYi;
                }

                /// <summary>
                /// mIsLuoKong blocks every abnormal state. Each case then reads the immunity level
                /// for its own state: 2 always blocks, 1 blocks unless avoidMianYi is set, and 0
                /// lets it through.
                /// </summary>
                public override void Response(Unit hiter, Unit src, uint fxSkillid, int skillColId)
                {
                    if (hiter.mIsLuoKong)
                        return;

                    switch (this.abnormalType)
                    {
                        case ESKILLRESP_ABNORMAL_TYPE.ESKILLRESP_ABNORMAL_KNOCKDOWN:
                            {
                                if (hiter.IsMianYiJiDao == 2 || (hiter.IsMianYiJiDao == 1 && !avoidMianYi))
                                    return;

                                // In real-time server PVP the state is not applied locally. A
                                // CCMsgSyncEvent naming the target, the source, the action type,
                                // the skill id and the collider id is sent to the server instead.
                                if (GameManager.GetSingleton().IsServerRealPVP)
                                {
                                    CCMsgSyncEvent msgSyncEvent = new CCMsgSyncEvent();
                                    msgSyncEvent.sync_wj = Skill.FillMessageData(hiter);
                                    msgSyncEvent.event_type = (int)EEventName.EN_ABNORMAL_CMD;
                                    msgSyncEvent.skill_action_type = E_SKILL_ACTION_TYPE.E_SAT_Down;
                                    msgSyncEvent.sync_source = Skill.FillMessageData(src);
                                    msgSyncEvent.skill_info = new CCMsgSkillInfo();
                                    // fxSkillid is cast from uint to int for the message field.
                                    msgSyncEvent.skill_info.skill_id = (int)fxSkillid;
                                    msgSyncEvent.skill_col_id = skillColId;

                                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSyncEvent,
                                            msgSyncEvent, ENetSession.ENS_C2S);
                                }
                                else
                                {
                                    // Outside server PVP the state is applied at once by posting
                                    // an abnormal command to the hit unit with the action name
                                    // Down.
                                    Event isHiting = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ABNORMAL_CMD);
                                    isHiting.AddParam("SkillName", "Down");

                                    Singleton<EventManager>.GetSingleton().PostEvent(isHiting, hiter.eventReceiver);
                                }
                            }
                            break;
                        case ESKILLRESP_ABNORMAL_TYPE.ESKILLRESP_ABNORMAL_BEATFLY:
                            {
                                // Same immunity rule as knockdown, read from the launch immunity
                                // level.
                                if (hiter.IsMianYiJiFei == 2 || (hiter.IsMianYiJiFei == 1 && !avoidMianYi))
                                    return;

                                if (GameManager.GetSingleton().IsServerRealPVP)
                                {
                                    CCMsgSyncEvent msgSyncEvent = new CCMsgSyncEvent();
                                    msgSyncEvent.sync_wj = Skill.FillMessageData(hiter);
                                    msgSyncEvent.event_type = (int)EEventName.EN_ABNORMAL_CMD;
                                    msgSyncEvent.skill_action_type = E_SKILL_ACTION_TYPE.E_SAT_Fly;
                                    msgSyncEvent.sync_source = Skill.FillMessageData(src);
                                    msgSyncEvent.skill_info = new CCMsgSkillInfo();
                                    msgSyncEvent.skill_info.skill_id = (int)fxSkillid;
                                    msgSyncEvent.skill_col_id = skillColId;

                                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSyncEvent,
                                            msgSyncEvent, ENetSession.ENS_C2S);
                                }
                                else
                                {
                                    Event isHiting = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ABNORMAL_CMD);
                                    isHiting.AddParam("SkillName", "Fly");

                                    Singleton<EventManager>.GetSingleton().PostEvent(isHiting, hiter.eventReceiver);
                                }
                            }
                            break;
                        case ESKILLRESP_ABNORMAL_TYPE.ESKILLRESP_ABNORMAL_YINGZHI:
                            {
                                // Same immunity rule again, read from the stagger immunity level;
                                // the local action name is BeHit.
                                if (hiter.IsMianYiYingZhi == 2 || (hiter.IsMianYiYingZhi == 1 && !avoidMianYi))
                                    return;

                                if (GameManager.GetSingleton().IsServerRealPVP)
                                {
                                    CCMsgSyncEvent msgSyncEvent = new CCMsgSyncEvent();
                                    msgSyncEvent.sync_wj = Skill.FillMessageData(hiter);
                                    msgSyncEvent.event_type = (int)EEventName.EN_ABNORMAL_CMD;
                                    msgSyncEvent.skill_action_type = E_SKILL_ACTION_TYPE.E_SAT_BeHit;
                                    msgSyncEvent.sync_source = Skill.FillMessageData(src);
                                    msgSyncEvent.skill_info = new CCMsgSkillInfo();
                                    msgSyncEvent.skill_info.skill_id = (int)fxSkillid;
                                    msgSyncEvent.skill_col_id = skillColId;

                                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSyncEvent,
                                            msgSyncEvent, ENetSession.ENS_C2S);
                                }
                                else
                                {
                                    Event isHiting = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ABNORMAL_CMD);
                                    isHiting.AddParam("SkillName", "BeHit");

                                    Singleton<EventManager>.GetSingleton().PostEvent(isHiting, hiter.eventReceiver);
                                }
                            }
                            break;
                    }
                }
            }

        }

        /// <summary>
        /// 技能拖拉到身前响应构造器,技能释放者站在响应者的身前
        /// </summary>
        public class SkillDragToFrontResponseBuilder : SkillResponseDefaultBuilder
        {
            /// <summary>
            /// Duration of the drag. Build rejects 0.
            /// </summary>
            [XmlAttribute]
            public float Time;

            /// <summary>
            /// Lets the drag get past knockback immunity level 1, but not level 2.
            /// </summary>
            [XmlAttribute]
            public bool AvoidMianYi;

            public override ESKILL_RESPONSE_TYPE Type
            {
                get { return ESKILL_RESPONSE_TYPE.ESKILL_RESPONSE_DRAGTOFRONT; }
            }

            public override SkillResponseDefaultBuilder Clone()
            {
                // Copies the duration and the immunity bypass flag.
                return new SkillDragToFrontResponseBuilder { Time = this.Time, AvoidMianYi = AvoidMianYi };
            }

            /// <summary>
            /// Only a zero Time is rejected; the base flags are not passed on, so the base
            /// constructor defaults apply.
            /// </summary>
            public override SkillDefaultResponse Build(ISkill skill)
            {
                if (this.Time == 0)
                {
                    Debug.LogException(new ArgumentException("BeatBack Time is zero"));
                    return null;
                }

                return new SkillDragToFrontResponse(skill, this.Time, AvoidMianYi);
            }

            private class SkillDragToFrontResponse : SkillDefaultResponse
            {
                private float time;
                private bool avoidMianYi;

                public SkillDragToFrontResponse(ISkill skill, float time, bool avoidMianYi)
                    : base(skill)
                {
                    this.time = time;
                    this.avoidMianYi = avoidMianYi;
                }

                /// <summary>
                /// Pulls the hit unit to the skill user. Invincibility or mIsLuoKong always block
                /// it, and knockback immunity blocks it by the same level rule as the abnormal
                /// states.
                /// </summary>
                public override void Response(Unit hiter, Unit src = null, uint fxSkillid = 0, int skillColId = 0)
                {
                    if (hiter.InWuDi || hiter.mIsLuoKong)
                        return;

                    if (hiter.IsMianYiJiTui == 2 || (hiter.IsMianYiJiTui == 1 && !avoidMianYi))
                        return;

                    UnityEngine.Transform targetT = hiter.GetDynamicModel().GetGameObject().transform;
                    // Points from the target toward the user, flattened, and Distance is the whole
                    // horizontal gap. Example: user at (0,0,0) and target at (3,2,4) give dist 5
                    // and a direction of (-0.6,0,-0.8). A target already level with the user gets
                    // distance 0 and a zero direction.
                    Vector3 dir = skill.UserTrans.position - targetT.position;
                    dir.y = 0;
                    float dist = dir.magnitude;
                    dir.Normalize();

                    Event beatback = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DRAG_TO_FRONT);
                    beatback.AddParam("Direction", dir);
                    beatback.AddParam("Distance", dist);
                    beatback.AddParam("src", skill.User);
                    beatback.AddParam("Time", time);
                    // Here the guid goes under the key SkillGuid and there is no NoCD parameter.
                    beatback.AddParam("SkillGuid", skill.SkillGuid);

                    Singleton<EventManager>.GetSingleton().PostEvent(beatback, hiter.eventReceiver);
                }
            }
        }

        /// <summary>
        /// 技能拖拉到技能碰撞体位置响应构造器
        /// </summary>
        public class SkillDragToColliderFrontResponseBuilder : SkillResponseDefaultBuilder
        {
            [XmlAttribute]
            public float Time;

            [XmlAttribute]
            public bool AvoidMianYi;

            public override ESKILL_RESPONSE_TYPE Type
            {
                get { return ESKILL_RESPONSE_TYPE.ESKILL_RESPONSE_DRAGTOCOLLIDERFRONT; }
            }

            public override SkillResponseDefaultBuilder Clone()
            {
                // Copies the duration and the immunity bypass flag.
                return new SkillDragToColliderFrontResponseBuilder { Time = this.Time, AvoidMianYi = AvoidMianYi };
            }

            /// <summary>
            /// Same check as the drag-to-user builder: only a zero Time is rejected.
            /// </summary>
            public override SkillDefaultResponse Build(ISkill skill)
            {
                if (this.Time == 0)
                {
                    Debug.LogException(new ArgumentException("BeatBack Time is zero"));
                    return null;
                }

                return new SkillDragToColliderFrontResponse(skill, this.Time, this.AvoidMianYi);
            }

            private class SkillDragToColliderFrontResponse : SkillDefaultResponse
            {
                private float time;
                private bool avoidMianYi;

                public SkillDragToColliderFrontResponse(ISkill skill, float time, bool avoidMianYi)
                    : base(skill)
                {
                    this.time = time;
                    this.avoidMianYi = avoidMianYi;
                }

                /// <summary>
                /// Same immunity rules as the drag-to-user response; only the destination differs.
                /// </summary>
                public override void Response(Unit hiter, Unit src = null, uint fxSkillid = 0, int skillColId = 0)
                {
                    if (hiter.InWuDi || hiter.mIsLuoKong)
                        return;

                    if (hiter.IsMianYiJiTui == 2 || (hiter.IsMianYiJiTui == 1 && !avoidMianYi))
                        return;

                    Transform targetT = hiter.GetDynamicModel().GetGameObject().transform;
                    // The pull targets the skill's own transform, such as a moving effect, rather
                    // than the user. Distance is the horizontal gap to it.
                    Vector3 dir = skill.SelfTrans.position - targetT.position;
                    dir.y = 0;
                    float dist = dir.magnitude;
                    dir.Normalize();

                    Event beatback = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DRAG_TO_FRONT);
                    beatback.AddParam("Direction", dir);
                    beatback.AddParam("Distance", dist);
                    beatback.AddParam("Time", time);

                    // Carries the same parameter keys as the drag-to-user event, so one
                    // EN_DRAG_TO_FRONT handler serves both.
                    beatback.AddParam("src", skill.User);
                    beatback.AddParam("SkillGuid", skill.SkillGuid);

                    Singleton<EventManager>.GetSingleton().PostEvent(beatback, hiter.eventReceiver);
                }
            }
        }
    }
}
