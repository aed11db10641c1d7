/*
 * Defines the XML-loaded parts of a skill timeline and the runtime work they trigger. Effect and
 * sound elements each hold a list of events with trigger times. When an event fires, OnEvent turns
 * it into work on the dynamic model found through the owning skill's sourceActorId: spawning,
 * detaching or destroying a particle effect, building its collision unit, or playing and stopping
 * a sound. Elements reach their skill through parent (the phase) and parent.parent (the skill), so
 * those links and BuildRelation must be in place before events fire. FxSkillLevels groups skills
 * by level and gathers the effect and sound resources they need. PreFxSkill wraps a skill for
 * reuse behind a used flag.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    /// <summary>
    /// An effect track: the XML attributes name the effect to spawn and say where and how to attach
    /// it, while the XmlIgnore fields hold the effect created at run time and its detach state.
    /// </summary>
    public class FxSkillEffectElement : FxSkillElement
    {
        [XmlAttribute]
        public string name = "";

        /// <summary>
        /// When true, Reset destroys a still-live effect that has no mSkill attached;
        /// mHasCreateSkillBuilderEvent forces the same even when this is false.
        /// </summary>
        [XmlAttribute]
        public bool resetEffect = true;

        //- 特效播放起始时间
        [XmlAttribute]
        public float beginTime = 0.0f;
        /// <summary>
        /// When false, the spawned effect's speed follows skill.mSpeed in play mode; when true, its
        /// speed is left as the effect manager created it.
        /// </summary>
        [XmlAttribute]
        public bool hasPhysics = false;    //- 特效参与物理碰撞
        /// <summary>
        /// Read only by the model attach branch, where it is passed to CreateEffectToModel.
        /// </summary>
        [XmlAttribute]
        public bool inheritRotate = true;

        //- 特效挂接类型
        [XmlAttribute]
        public EffectAttachType attachType = EffectAttachType.model;

        /// <summary>
        /// Parsed by ConverStr through CommonUtils.StringToVector3 into mOffPos; spawning reads
        /// only the parsed field, never this string.
        /// </summary>
        [XmlAttribute]
        public string offPos = "0.0,0.0,0.0";    //- 挂接位置偏移
        /// <summary>
        /// Parsed position offset; it keeps its zero default until ConverStr runs, and CloneTo
        /// copies it directly so a clone needs no re-parse.
        /// </summary>
        public Vector3 mOffPos = Vector3.zero;
        [XmlAttribute]
        public string offRot = "0.0,0.0,0.0,1.0";    //- 挂接旋转偏移
        public Quaternion mOffRot = Quaternion.identity;
        [XmlAttribute]
        public string offScale = "1.0,1.0,1.0";   //- 挂接缩放偏移
        public Vector3 mOffScale = Vector3.one;
        [XmlAttribute]
        public string boneName = "";     //- 挂接骨骼名称

        /// <summary>
        /// Set only when attachEffect succeeds, and cleared at the end of Reset.
        /// </summary>
        [XmlIgnore]
        public FxEffect effect = null;    //- 运行时产生的特效

        /// <summary>
        /// In OnEvent this limits the effect to casters on the main player's team; it is also
        /// skipped during a movie or when the model has no unit.
        /// </summary>
        [XmlAttribute]
        public bool alarmEffectSelf = false;     //- 对自己施放的特效

        /// <summary>
        /// The mirror of alarmEffectSelf: the effect is kept only for casters not on the main
        /// player's team.
        /// </summary>
        [XmlAttribute]
        public bool alarmEffectEnemy = false;    //- 施放给敌方的特效

        [XmlIgnore]
        public bool showPhysicsRender = true;

        /// <summary>
        /// When set, a createSkillBuilder event hands it to effect.CreatSkillUnit; CloneTo gives
        /// each clone its own copy through Clone.
        /// </summary>
        public SkillBuilder SkillBuilder;
        [XmlIgnore]
        public bool mHasCreateSkillBuilderEvent = false;
        /// <summary>
        /// Stops DetachEffectToScene from reparenting the same effect twice; Reset clears it for
        /// the next spawn.
        /// </summary>
        private bool isDetached = false;

        public FxSkillEffectElement()
        {
            // The type tag that tells effect elements apart from sound elements, which use
            // "sound".
            type = "effect";
        }

        /// <summary>
        /// 字符串转换成vector和quaternion
        /// </summary>
        public void ConverStr()
        {
            // Must run after deserialization, or after editing the strings, because OnEvent only
            // reads the mOff fields; if it is skipped, effects spawn with zero offset, identity
            // rotation and unit scale.
            this.mOffPos = CommonUtils.StringToVector3(this.offPos);
            this.mOffRot = CommonUtils.StringToQuaternion(this.offRot);
            this.mOffScale = CommonUtils.StringToVector3(this.offScale);
        }

        public override void Reset()
        {
            // A live effect is destroyed in any one of four cases, tested in order: the source
            // unit is dead or missing from a found model, the element is one of the two named
            // collision shapes, the effect has no mSkill while resetEffect or
            // mHasCreateSkillBuilderEvent is set, or the owning skill has isDestoryEffect.
            // Otherwise it keeps playing and only loses this reference.
            if (this.effect != null && !this.effect.mIsDisposed)
            {
                //修复技能编辑器下死亡不销毁的bug
                FxDynamicModel dym = FxDyanmcModelManager.Instance().GetDynamicModel(parent.parent.sourceActorId);
                if ((dym != null && dym.mUnit != null && dym.mUnit.IsDie) || (dym != null && dym.mUnit == null))
                {
                    FxEffectManager.Instance().DestroyEffect(this.effect);
                }
                else if (name == "effect_skill_sphere" || name == "effect_skill_box")
                {
                    FxEffectManager.Instance().DestroyEffect(this.effect);
                }
                else if (null == this.effect.mSkill && (this.resetEffect || mHasCreateSkillBuilderEvent))
                {
                    FxEffectManager.Instance().DestroyEffect(this.effect);
                }
                else if (this.parent != null && null != this.parent.parent && true == this.parent.parent.isDestoryEffect)
                {
                    FxEffectManager.Instance().DestroyEffect(this.effect);
                }
            }

            // Pending detachEffect or destroyEffect events run now so an interrupted skill still
            // detaches or destroys its effect. Every such event is then marked handled, including
            // those skipped because the effect is already gone or disposed.
            for (int i = 0; i < this.eventList.Count; i++)
            {
                if (this.eventList[i].name == "detachEffect" || this.eventList[i].name == "destroyEffect")
                {
                    if (false == this.eventList[i].isHandled && this.effect != null && !this.effect.mIsDisposed)
                    {
                        this.OnEvent(this.eventList[i]);
                    }
                    this.eventList[i].isHandled = true;
                }
            }

            base.Reset();
            // Dropped only after the pending events above have used it; the next attachEffect
            // creates a fresh effect.
            this.effect = null;
            this.isDetached = false;
        }

        public override void dispose()
        {
            // Reset comes first so the live effect and any pending detach or destroy events are
            // handled before the events are disposed.
            Reset();
            SkillBuilder = null;
            foreach (var evt in this.eventList)
            {
                evt.dispose();
            }
            base.dispose();
        }

        public override void AddEvent(FxSkillEvent evnt)
        {
            base.AddEvent(evnt);
        }

        /// <summary>
        /// Moves the effect from its attach parent to the effect scene node while keeping its world
        /// size: lossyScale is read before reparenting and then written as localScale. For example,
        /// an effect at local scale 1 under a model scaled 2 has lossyScale 2, so it gets
        /// localScale 2 under a scene node that has no scale.
        /// </summary>
        public void DetachEffectToScene()
        {
            if (false == this.isDetached && null != this.effect)
            {
                Vector3 scale = Vector3.one;
                scale = this.effect.GetEffectObj().transform.lossyScale;
                this.effect.GetEffectObj().transform.parent = FxEffectManager.Instance().EffectSceneNode;
                this.effect.GetEffectObj().transform.localScale = scale;
                this.isDetached = true;
            }

            // In play mode the speed returns to 1 on every call, so a detached effect no longer
            // follows the skill.mSpeed it was given at attach time.
            if (null != this.effect && Application.isPlaying)
            {
                this.effect.SetSpeed(1f);
            }
        }

        public override void OnEvent(FxSkillEvent evnt)
        {
            // The phase and skill come from the parent links, so BuildRelation and the phase's own
            // links must be set before any event fires.
            FxSkillPhase skillPhase = this.parent;
            FxSkill skill = skillPhase.parent;

            FxDynamicModel dynamicModel = FxDyanmcModelManager.Instance().GetDynamicModel(skill.sourceActorId);

            if (dynamicModel == null)
            {
                return;
            }

            // Alarm effects depend on the caster's team, so they need a real unit and are
            // suppressed while a movie plays.
            if (this.alarmEffectSelf || this.alarmEffectEnemy)
            {
                if (MovieManager.mIsPlaing)
                {
                    return;
                }

                if (dynamicModel.mUnit == null)
                {
                    return;
                }

                bool isMainPlayerTeam = dynamicModel.mUnit.mTeam == UNIT_TEAM.MAINPLAYER_TEAM;
                if (this.alarmEffectSelf && !isMainPlayerTeam || this.alarmEffectEnemy && isMainPlayerTeam)
                {
                    return;
                }
            }

            switch (evnt.name)
            {
                case "attachEffect":
                    FxEffect effect = null;

                    if (this.attachType == EffectAttachType.scene)
                    {
                        // For follow-up skills the param is read as "onNewQuiver:backToStandard",
                        // for example "true:false". bool.TryParse leaves false on text it cannot
                        // read, and an empty param still yields one empty entry. For other skills
                        // the param is ignored.
                        var paramArr = evnt.param.Split(':');
                        bool onNewQuiver = false;
                        bool backToStandard = false;

                        if (skill.followUpSkill)
                        {
                            bool.TryParse(paramArr[0], out onNewQuiver);
                            if (paramArr.Length > 1)
                            {
                                bool.TryParse(paramArr[1], out backToStandard);
                            }
                        }
                        Vector3 pos = this.mOffPos;
                        Quaternion rot = this.mOffRot;
                        Vector3 scale = this.mOffScale;

                        // A follow-up skill anchors on its destination model unless backToStandard
                        // sends it back to the caster.
                        GameObject parentGo = (skill.followUpSkill && !backToStandard) ? skill.desFxDynamicModel.GetGameObject() : dynamicModel.GetGameObject();

                        effect = FxEffectManager.Instance().CreateEffectToScene(this.name, parentGo, pos, rot, scale, false, skill, onNewQuiver, backToStandard);
                    }
                    else if (this.attachType == EffectAttachType.model)
                    {
                        // For follow-up skills both the destination model and the caster must
                        // still be alive, because the caster's model is used again below.
                        if ((skill.followUpSkill && skill.desFxDynamicModel.mIsDispose) || dynamicModel.mIsDispose)
                        {
                            return;
                        }

                        // Unlike the scene branch, follow-up skills here always anchor on the
                        // destination model; backToStandard is not read.
                        GameObject parentGo = (skill.followUpSkill) ? skill.desFxDynamicModel.GetGameObject() : dynamicModel.GetGameObject();

                        Vector3 pos = this.mOffPos;
                        Quaternion rot = this.mOffRot;
                        Vector3 scale = this.mOffScale;

                        if (Application.isPlaying)
                        {
                            // In play mode, hit-phase effects have skill.mHitEffectQuaternion
                            // composed onto their rotation offset; in the editor outside play mode
                            // the raw offsets are used.
                            if (skillPhase.name == SkillPhaseType.hit) // 命中的特效反方向
                            {
                                rot = rot * skill.mHitEffectQuaternion;
                                Unit parentUnit = skill.followUpSkill ? skill.desFxDynamicModel.mUnit : dynamicModel.mUnit;
                                if (parentUnit != null)
                                {
                                    float factor = this.mOffPos.y / parentUnit.HeadheightLocal;
                                    factor = factor * parentUnit.HeadheightLocal;
                                    pos.y = factor;
                                }
                            }
                        }

                        effect = FxEffectManager.Instance().CreateEffectToModel(this.name, parentGo, pos, rot, scale, this.inheritRotate, skill);
                        // After the effect is created, a model with an NGUI particle parent has
                        // its GameObject matched through HandleMatche, and then its local
                        // transform is overwritten with the stored match values.
                        if (UnityEngine.Application.isPlaying && null != dynamicModel.mNGUIParticleParent)
                        {
                            dynamicModel.mNGUIParticleParent.HandleMatche(parentGo, false);
                            parentGo.transform.localPosition = dynamicModel.mNGUIParticleMatchPos;
                            parentGo.transform.localRotation = dynamicModel.mNGUIParticleMatchRot;
                            parentGo.transform.localScale = dynamicModel.mNGUIParticleMatchScale;
                        }
                    }
                    else if (this.attachType == EffectAttachType.bone)
                    {
                        if ((skill.followUpSkill && skill.desFxDynamicModel.mIsDispose) || dynamicModel.mIsDispose)
                        {
                            return;
                        }
                        Vector3 pos = this.mOffPos;
                        Quaternion rot = this.mOffRot;
                        Vector3 scale = this.mOffScale;

                        GameObject parentGo = (skill.followUpSkill) ? skill.desFxDynamicModel.GetGameObject() : dynamicModel.GetGameObject();

                        effect = FxEffectManager.Instance().CreateEffectToBone(this.name, parentGo, this.boneName, pos, rot, scale, skill);
                        if (UnityEngine.Application.isPlaying && null != dynamicModel.mNGUIParticleParent)
                        {
                            dynamicModel.mNGUIParticleParent.HandleMatche(parentGo, false);
                            parentGo.transform.localPosition = dynamicModel.mNGUIParticleMatchPos;
                            parentGo.transform.localRotation = dynamicModel.mNGUIParticleMatchRot;
                            parentGo.transform.localScale = dynamicModel.mNGUIParticleMatchScale;
                        }
                    }

                    // Only a successful creation replaces this.effect; a failed one leaves the
                    // previous reference in place.
                    if (effect != null)
                    {
                        this.effect = effect;
                        this.effect.mHasCreateSkillBuilderEvent = this.mHasCreateSkillBuilderEvent;

                        if (Application.isPlaying)
                        {
                            if (this.hasPhysics == false)
                            {
                                this.effect.SetSpeed(skill.mSpeed);
                            }
                        }

                        // Movie skills without an NGUI particle parent move the effect to the
                        // Default layer.
                        if (skill.isMovieSkill && null == dynamicModel.mNGUIParticleParent)
                        {
                            this.effect.SetLayer(LayerMask.NameToLayer("Default"));
                        }

                        this.effect.mSourceModel = dynamicModel;
                        this.effect.mBeginTime = this.beginTime;
                        this.effect.mSkillName = skill.skillName;
                        this.effect.mSource = dynamicModel;

                        //设置技能的碰撞目标类型
                        this.effect.mSkillId = skill.skillId;
                        this.effect.mSkillGUID = skill.mID;
                        // ENEMY_TEAM is the default; a non-zero skillId replaces it and the skill
                        // type with values from the skill property config.
                        this.effect.mSkillCollisionTargetType = Skill.SkillCollisionTargetType.ENEMY_TEAM;
                        if (skill.skillId != 0)
                        {
                            SkillPropertyCfg stcSkillPropertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skill.skillId);
                            this.effect.mSkillCollisionTargetType = stcSkillPropertyCfg.uCollisionTargetType;
                            this.effect.mSkillType = stcSkillPropertyCfg.fSkillType_1;
                        }
                    }

                    break;
                case "detachEffect":
                    this.DetachEffectToScene();
                    break;
                case "destroyEffect":
                    // The reference is kept after destruction; Reset checks mIsDisposed before
                    // acting on it again.
                    FxEffectManager.Instance().DestroyEffect(this.effect);
                    break;
                case "createSkillBuilder":
                    // Runs only if attachEffect has already produced an effect, so in trigger
                    // order it must come after attachEffect.
                    if (null != this.effect)
                    {
                        // A param of exactly two parts such as "true:3.5" re-picks the target
                        // within radius 3.5 through ResetTarget. Convert.ToBoolean and
                        // Convert.ToSingle throw on text they cannot parse, unlike TryParse above.
                        var paramArr = evnt.param.Split(':');
                        if (2 == paramArr.Length && true == Convert.ToBoolean(paramArr[0]))
                        {
                            float skillRadius = Convert.ToSingle(paramArr[1]);
                            Unit newUnit = dynamicModel.ResetTarget(skillRadius, true);

                            // The new unit replaces the begin target only when the skill already
                            // had one.
                            if (null != skillPhase.parent.mSkillBeginTarget && null != newUnit)
                            {
                                skillPhase.parent.mSkillBeginTarget = newUnit;
                            }
                        }

                        // Collision is enabled only for skills started locally (fromRemote false);
                        // the skill guid and current time are passed on for the unit being built.
                        this.CreateSkillBuilder(this.effect, dynamicModel, !skillPhase.parent.fromRemote, skillPhase.parent.mSkillGuid, skillPhase.parent.mCurTime);

                        //暂时不知道为什么Unity5 的碰撞体有延时，先用这种方式渲染碰撞体
                        if (false == Application.isPlaying && true == this.showPhysicsRender && false == MovieManager.mIsEditor)
                        {
                            this.effect.CreateColliderDebugRender();
                        }
                        // Copied after any retargeting above, so the effect sees the updated begin
                        // target.
                        this.effect.mSkillBeginTarget = skillPhase.parent.mSkillBeginTarget;
                    }
                    break;
            }
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
        }

        /// <summary>
        /// Copies serialized settings and parsed offsets, but not the runtime effect, the detach
        /// state, showPhysicsRender or lifeTime. Events are cloned fresh and without a parent, so
        /// BuildRelation has to run on the clone.
        /// </summary>
        public void CloneTo(ref FxSkillEffectElement elem)
        {
            elem.type = this.type;
            elem.name = this.name;

            if (FxEffectManager.mIsOptimizaParticle && FxEffectManager.OptimizaParticles.ContainsKey(this.name.GetHashCode()))
            {
                // The suffix is added only when particle optimization is on and the name's hash is
                // a key in OptimizaParticles.
                elem.name += "_jh";
            }

            elem.beginTime = this.beginTime;
            elem.hasPhysics = this.hasPhysics;

            elem.resetEffect = this.resetEffect;
            elem.alarmEffectSelf = this.alarmEffectSelf;
            elem.alarmEffectEnemy = this.alarmEffectEnemy;

            elem.inheritRotate = this.inheritRotate;
            elem.attachType = this.attachType;
            elem.offPos = this.offPos;
            elem.offRot = this.offRot;
            elem.offScale = this.offScale;
            elem.boneName = this.boneName;

            elem.mOffPos = this.mOffPos;
            elem.mOffRot = this.mOffRot;
            elem.mOffScale = this.mOffScale;
            elem.mHasCreateSkillBuilderEvent = this.mHasCreateSkillBuilderEvent;

            if (this.SkillBuilder != null)
                elem.SkillBuilder = this.SkillBuilder.Clone();

            foreach (var evt in this.eventList)
            {
                FxSkillEvent _evt = new FxSkillEvent();
                evt.CloneTo(ref _evt);
                elem.eventList.Add(_evt);
                // Sorting after each add leaves the same final order as sorting once at the end.
                elem.eventList.Sort(eventCompare);
            }
        }

        /// <summary>
        /// Points every event back to this element and raises lifeTime to the latest trigger time;
        /// it only ever raises it. For example, triggers at 0.2, 1.5 and 0.8 with lifeTime 1.0 give
        /// 1.5.
        /// </summary>
        public void BuildRelation()
        {
            foreach (var evt in this.eventList)
            {
                evt.parent = this;

                if (this.lifeTime < evt.triggerTime)
                {
                    this.lifeTime = evt.triggerTime;
                }
            }
        }

        /// <summary>
        /// Does nothing unless both a builder and an effect exist. A builder with a MotionBuilder
        /// first detaches the effect to the scene, so it is no longer parented to the model when
        /// the unit starts. A missing collision script is only logged, and CreatSkillUnit is still
        /// called.
        /// </summary>
        public void CreateSkillBuilder(FxEffect effect, FxDynamicModel dynamicModel, bool hasCollide = true, int skillGuid = 0, float curTime = -1.0f)
        {
            if (null != this.SkillBuilder && null != effect)
            {
                if (null != this.SkillBuilder.MotionBuilder)
                {
                    this.DetachEffectToScene();
                }

                // Check for null reference colliders
                if(effect.mCollisionScript == null)
                {
                    Debug.LogError("Can no tfind collision script in effect" + effect.mName);
                }

                effect.CreatSkillUnit(dynamicModel, this.SkillBuilder, hasCollide, skillGuid, curTime);
            }
        }

        public override void Draw(float width, float height)
        {

        }
    }

    /// <summary>
    /// A sound track: it plays or stops the named sound on the caster's model when its events fire.
    /// </summary>
    public class FxSkillSoundElement : FxSkillElement
    {
        [XmlAttribute]
        public string name = "";

        [XmlAttribute]
        public float volume = 1.0f;

        [XmlAttribute]
        public bool loop = false;

        public FxSkillSoundElement()
        {
            type = "sound";
        }

        public override void AddEvent(FxSkillEvent evnt)
        {
            base.AddEvent(evnt);
        }

        /// <summary>
        /// Movie skills stay silent unless isMovieEnableSoundEffect is set; an empty name, a
        /// missing model or any other event name does nothing.
        /// </summary>
        public override void OnEvent(FxSkillEvent evnt)
        {
            FxSkillPhase skillPhase = this.parent;
            FxSkill skill = skillPhase.parent;
            if (null != skill)
            {
                if (true == skill.isMovieSkill && false == skill.isMovieEnableSoundEffect)
                {
                    return;
                }
            }


            FxDynamicModel dynamicModel = FxDyanmcModelManager.Instance().GetDynamicModel(skill.sourceActorId);

            if (dynamicModel == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(this.name))
            {
                return;
            }

            switch (evnt.name)
            {
                case "playSound":
                    {
                        Singleton<SkillSoundEffectMgr>.GetSingleton().PlaySoundEffect(this.name, skillPhase, dynamicModel, this.volume, this.loop);
                        break;
                    }
                case "stopSound":
                    {
                        Singleton<SkillSoundEffectMgr>.GetSingleton().StopSound(this.name, dynamicModel);
                        break;
                    }
            }
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
        }

        /// <summary>
        /// Only looping sounds are stopped explicitly, through SoundManager on the model's
        /// GameObject; a missing model skips the stop.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            if (this.loop)
            {
                FxSkill skill = this.parent.parent;
                FxDynamicModel dynamicModel = FxDyanmcModelManager.Instance().GetDynamicModel(skill.sourceActorId);
                if (dynamicModel == null)
                {
                    return;
                }
                Singleton<SoundManager>.GetSingleton().StopSound(this.name, dynamicModel.GetGameObject());
            }
        }

        /// <summary>
        /// Copies the four settings and fresh event copies; the clone needs BuildRelation to link
        /// its events.
        /// </summary>
        public void CloneTo(ref FxSkillSoundElement elem)
        {
            elem.name = this.name;
            elem.type = this.type;
            elem.volume = this.volume;
            elem.loop = this.loop;

            foreach (var evt in this.eventList)
            {
                FxSkillEvent _evt = new FxSkillEvent();
                evt.CloneTo(ref _evt);
                elem.eventList.Add(_evt);
                elem.eventList.Sort(eventCompare);
            }
        }

        /// <summary>
        /// Same linking as the effect element: sets each event's parent and raises lifeTime to the
        /// latest trigger time.
        /// </summary>
        public void BuildRelation()
        {
            foreach (var evt in this.eventList)
            {
                evt.parent = this;

                if (this.lifeTime < evt.triggerTime)
                {
                    this.lifeTime = evt.triggerTime;
                }
            }
        }

        public override void Draw(float width, float height)
        {

        }
    }

    /// <summary>
    /// One timed trigger. Its name selects the OnEvent case, param holds colon-separated arguments
    /// read by some cases, and triggerTime sets its place on the timeline.
    /// </summary>
    public class FxSkillEvent : FxSkillBase
    {
        [XmlAttribute]
        public string name = "";
        [XmlAttribute]
        public string param = "";

        [XmlAttribute]
        public float triggerTime = 0.0f;

        [NonSerialized]
        private FxSkillElement mParent = null;

        [NonSerialized]
        private FxSkillEventDrawData m_drawData = null;

        /// <summary>
        /// Set by the element's BuildRelation and kept out of XML, since it points back to the
        /// element whose eventList already holds this event.
        /// </summary>
        [XmlIgnore]
        public FxSkillElement parent {
            get {
                return mParent;
            }
            set {
                mParent = value;
            }
        }

        /// <summary>
        /// Set by Reset so a pending detach or destroy event is not run twice.
        /// </summary>
        [XmlIgnore]
        public bool isHandled = false;

        [XmlIgnore]
        public FxSkillEventDrawData mDrawData {
            get {
                return this.m_drawData;
            }
            set {
                this.m_drawData = value;
            }
        }

        public FxSkillEvent()
        {

        }

        /// <summary>
        /// Copies only the three serialized fields; parent, isHandled and draw data stay at their
        /// defaults.
        /// </summary>
        public void CloneTo(ref FxSkillEvent evnt)
        {
            evnt.name = this.name;
            evnt.triggerTime = this.triggerTime;
            evnt.param = this.param;
        }

        /// <summary>
        /// Clears only the back-link to the owning element.
        /// </summary>
        public void Dispose()
        {
            mParent = null;
        }

        public override void Draw(float width, float height)
        {

        }
    }

    /// <summary>
    /// The levels of one skill: every contained FxSkill takes this skillName and this object as its
    /// parent.
    /// </summary>
    public class FxSkillLevels : FxSkillBase
    {
        public string skillName;
        public int skillNum;
        [NonSerialized]
        private FxSkillLevelsDrawData m_drawData = null;

        public List<FxSkill> skillList { get; set; }

        [XmlIgnore]
        public FxSkillLevelsDrawData mDrawData {
            get {
                return this.m_drawData;
            }
            set {
                this.m_drawData = value;
            }
        }

        public FxSkillLevels()
        {
            this.skillName = "";
            this.skillNum = 0;
            this.skillList = new List<FxSkill>();
        }

        /// <summary>
        /// A null skill is ignored. A skill added twice appears twice, and skillNum is set to the
        /// list count after each add.
        /// </summary>
        public void AddSkill(FxSkill skill)
        {
            if (skill != null)
            {
                skill.skillName = this.skillName;
                skill.parent = this;
                this.skillList.Add(skill);
                this.skillNum = this.skillList.Count;
            }
        }

        /// <summary>
        /// Removes the first matching entry; null is ignored.
        /// </summary>
        public void DeleteSkill(FxSkill skill)
        {
            if (skill != null)
            {
                this.skillList.Remove(skill);
            }
        }

        /// <summary>
        /// Linear search that returns the first skill whose level matches, or null when none does.
        /// </summary>
        public FxSkill GetSkill(int level)
        {
            var it = this.skillList.GetEnumerator();
            while (it.MoveNext())
            {
                if (it.Current.level == level)
                {
                    return it.Current;
                }
            }

            return null;
        }

        public void SortEvent()
        {
            var it = this.skillList.GetEnumerator();
            while (it.MoveNext())
            {
                it.Current.SortEvent();
            }
        }

        /// <summary>
        /// Creates new draw data on every call and links each skill's draw data to it before that
        /// skill builds its own.
        /// </summary>
        public void BuildDrawData()
        {
            this.mDrawData = new FxSkillLevelsDrawData();

            var it = this.skillList.GetEnumerator();
            while (it.MoveNext())
            {
                it.Current.mDrawData = new FxSkillDrawData();
                it.Current.mDrawData.mParent = this.mDrawData;

                it.Current.BuildDrawData();
            }
        }

        /// <summary>
        /// Restores the parent and name links on deserialized skills, then lets each skill link its
        /// own phases.
        /// </summary>
        public void BuildRelation()
        {
            var it = this.skillList.GetEnumerator();
            while (it.MoveNext())
            {
                it.Current.parent = this;
                it.Current.skillName = this.skillName;
                it.Current.BuildRelation();
            }
        }

        /// <summary>
        /// 技能中所需特效资源
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, int> GetAllParticlePrefab()
        {
            // Counts effect elements per effect name across every skill and phase. For example, a
            // name used in two phases of level 1 and one phase of level 2 maps to 3.
            Dictionary<string, int> prefab = new Dictionary<string, int>();
            using (var it = this.skillList.GetEnumerator())
            {
                while (it.MoveNext())
                {
                    var skillPhaseList = it.Current.skillPhaseList;

                    for (int i = 0, phaseListCount = skillPhaseList.Count; i < phaseListCount; i++)
                    {
                        var effectElemList = skillPhaseList[i].effectElemList;
                        for (int j = 0, effCount = effectElemList.Count; j < effCount; j++)
                        {
                            if (false == prefab.ContainsKey(effectElemList[j].name))
                            {
                                prefab.Add(effectElemList[j].name, 1);
                            }
                            else
                            {
                                prefab[effectElemList[j].name]++;
                            }
                        }
                    }
                }
            }
            return prefab;
        }

        /// <summary>
        /// 技能中所需声音资源
        /// </summary>
        /// <returns></returns>
        public List<string> GetAllSoundName()
        {
            // Distinct sound names in first-seen order; duplicates are found with a linear
            // List.Contains.
            List<string> soundName = new List<string>();
            using (var it = this.skillList.GetEnumerator())
            {
                while (it.MoveNext())
                {
                    var skillPhaseList = it.Current.skillPhaseList;

                    for (int i = 0, phaseListCount = skillPhaseList.Count; i < phaseListCount; i++)
                    {
                        FxSkillPhase scp = skillPhaseList[i];
                        for(int j = 0;j < scp.soundElemList.Count;j++)
                        {
                            if(!soundName.Contains(scp.soundElemList[j].name))
                            {
                                soundName.Add(scp.soundElemList[j].name);
                            }
                        }
                    }
                }
            }
            return soundName;
        }

        public override void Draw(float width, float height)
        {

        }
    }
	
	 /// <summary>
	 /// A typed payload for skills; its only kind, sceneEffectPos, carries a boxed Vector3.
	 /// </summary>
	 public class SkillParams
     {
         public SkillParams(Type type, object obj)
         {
             this.type = type;
             this.obj = obj;
         }
         public enum Type
         {
             /// <summary>
             /// Vector3 目标位置
             /// </summary>
             sceneEffectPos,
         }

         public Type type;
         public object obj;
         public static SkillParams ScenePos(Vector3 pos)
         {
             return new SkillParams(Type.sceneEffectPos, pos);
         }
     }
	
	/// <summary>
	/// Pool entry for a prepared skill: used marks whether the wrapped skill is taken.
	/// </summary>
	public class PreFxSkill
	{
		public PreFxSkill(FxSkill skill)
		{
			fxskill 	= skill;
			used 		= false;
		}
		
		/// <summary>
		/// Resets the wrapped skill and marks it free for reuse; Dispose also clears used after
		/// disposing the skill.
		/// </summary>
		public void Retrieve()
		{
			fxskill.Reset();
			used = false;
		}
		
		public void Dispose()
		{
			fxskill.dispose();
			used = false;
		}
		
		public FxSkill 	fxskill;
		public bool 	used;
		
		/// <summary>
		/// Defaults to true and is not read anywhere in this class.
		/// </summary>
		public bool  	mIsMonster = true;
	}
}
