/*
 * A timed phase of a skill, loaded from XML, that owns action, effect and sound elements and
 * drives them each frame. Update adds deltaTime to currentTime, enables skill breaking for a
 * perform phase once breakTime is reached, and ends the parent FxSkill with events at lifeTime. It
 * then ticks every element and marks the parent inactive once all of them are dead. Reset undoes
 * the scene effects recorded in the enable flags and resets the elements. Update, Reset and
 * BuildRelation read the parent skill, so it must be set first; CloneTo leaves the copied elements
 * without a parent until BuildRelation runs.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace PridaTec
{
    public class FxSkillPhase : FxSkillBase
    {
        [XmlAttribute] //技能阶段名称
        public SkillPhaseType name { get; set; }

        [XmlAttribute]
        public float lifeTime { get; set; }   //生命周期

        [XmlAttribute]
        public float breakTime { get; set; }  //活动时间,在该时间以后的技能输入将会被接受

        /// <summary>
        /// AddActionElement overwrites this with the added element's own value, and CloneTo copies
        /// it.
        /// </summary>
        public bool beblocked = true;

		/// <summary>
		/// Passed to SetCanBeBlocked when a perform phase reaches lifeTime; CloneTo does not copy
		/// it.
		/// </summary>
		public bool originBlock=true;

        /// <summary>
        /// Not serialized. It is set through parent and nulled by dispose, and Update, Reset and
        /// BuildRelation dereference it.
        /// </summary>
        [XmlIgnoreAttribute]
        [System.NonSerialized]
        private FxSkill mParent;
        [XmlIgnoreAttribute]
        public FxSkill parent
        {
            set { mParent = value; }
            get { return mParent; }
        }

        /// <summary>
        /// Grows by deltaTime in each Update and is set back to zero by Reset; it is compared
        /// against breakTime and lifeTime.
        /// </summary>
        [XmlIgnoreAttribute]
        public float currentTime;  //当前时间

        [XmlIgnoreAttribute]
        [System.NonSerialized]
        private FxSkillPhaseDrawData m_drawData;

        [XmlIgnoreAttribute]
        public FxSkillPhaseDrawData mDrawData
        {
            get { return m_drawData; }
            set { m_drawData = value; }
        }
        //在actionElemList之中的所有元素都死亡后并且技能生命周期结束则认为该技能死亡

        [XmlIgnoreAttribute]
        public bool enableGrayEffect = false;
        /// <summary>
        /// Reset reads this flag and its neighbours to undo the matching effect on the source
        /// model, then clears it; enableResetHidden and canMove are cleared only when that model is
        /// found.
        /// </summary>
        [XmlIgnoreAttribute]
        public bool enableTimeControl = false;
        [XmlIgnoreAttribute]
        public bool enableShakeCamera = false;
        [XmlIgnoreAttribute]
        public bool enableGhostShader = false;
        [XmlIgnoreAttribute]
        public bool enableResetHidden = false;
        [XmlIgnoreAttribute]
        public bool canMove = false;

        /// <summary>
        /// These public lists have no XmlIgnore, so they are serialized with the phase; the Add
        /// methods and BuildRelation give their elements this phase as parent.
        /// </summary>
        public List<FxSkillActionElement> actionElemList;
        public List<FxSkillEffectElement> effectElemList;
        public List<FxSkillSoundElement> soundElemList;

        /// <summary>
        /// Scratch count reused by every loop in the class; it is instance state rather than a
        /// local, so two loops over this phase must not interleave.
        /// </summary>
        private int elemCount;

        /// <summary>
        /// The lists start empty and non-null, so the Add methods and loops work on a new phase.
        /// </summary>
        public FxSkillPhase()
        {
            name = SkillPhaseType.none;
            lifeTime = 0.0f;
            breakTime = 0.0f;
            actionElemList = new List<FxSkillActionElement>();
            effectElemList = new List<FxSkillEffectElement>();
            soundElemList = new List<FxSkillSoundElement>();
        }

        /// <summary>
        /// The first action element is kept, and later calls return silently while the list holds
        /// one. The element copies this phase's current lifeTime, so a later change to lifeTime
        /// reaches it only through BuildRelation.
        /// </summary>
        public void AddActionElement(FxSkillActionElement elem)
        {
            //技能只处理一个动作
            if (actionElemList.Count == 1)
            {
                return;
            }

            if (elem != null)
            {
                elem.parent = this;
                elem.lifeTime = this.lifeTime;
                beblocked = elem.beblocked;
                actionElemList.Add(elem);
            }
        }

        /// <summary>
        /// Removing an element that is not in the list does nothing; the removed element is neither
        /// disposed nor unlinked from this phase.
        /// </summary>
        public void DeleteActionElement(FxSkillActionElement elem)
        {
            if (elem != null)
            {
                actionElemList.Remove(elem);
            }
        }

        /// <summary>
        /// Unlike actions, any number of effect elements may be added.
        /// </summary>
        public void AddEffectElement(FxSkillEffectElement elem)
        {
            if (elem != null)
            {
                elem.parent = this;
                elem.lifeTime = this.lifeTime;
                effectElemList.Add(elem);
            }
        }

        public void DeleteEffectElement(FxSkillEffectElement elem)
        {
            if (elem != null)
            {
                effectElemList.Remove(elem);
            }
        }

        public void AddSoundElement(FxSkillSoundElement elem)
        {
            if (elem != null)
            {
                elem.parent = this;
                elem.lifeTime = this.lifeTime;
                soundElemList.Add(elem);
            }
        }

        public void DeleteSoundElement(FxSkillSoundElement elem)
        {
            if (elem != null)
            {
                soundElemList.Remove(elem);
            }
        }

        /// <summary>
        /// Empties the list without calling dispose on the sound elements.
        /// </summary>
        public void DeleteAllSoundElement()
        {
            soundElemList.Clear();
        }

        /// <summary>
        /// Example with breakTime 0.5, lifeTime 2 and deltaTime 0.25: the second call reaches 0.5
        /// and enables breaking, and the eighth reaches 2.0 and ends the skill. Elements are still
        /// ticked on every call.
        /// </summary>
        public void Update(float deltaTime)
        {
            bool actListDead = true;
            bool effListDead = true;
            bool soundListDead = true;
            FxSkill parentSkill = parent;
            // May be null; every later use of sourceDynamicModel in Update checks for that first.
            FxDynamicModel sourceDynamicModel = FxDyanmcModelManager.Instance().GetDynamicModel(parentSkill.sourceActorId);
            currentTime += deltaTime;

            //时间点超过了活动时间则使技能输入生效
            if (currentTime >= breakTime 
                && name == SkillPhaseType.perform
                && !parent.enableBreak 
                && sourceDynamicModel != null 
                && sourceDynamicModel.mUnit != null 
                && sourceDynamicModel.mUnit.eventReceiver != null)
            {
                parent.enableBreak = true;
                Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Skill_ENABLEBREAK);
                e.AddParam("SkillName", parentSkill.skillName);
                e.AddParam("SkillId", parentSkill.skillId);
                Singleton<EventManager>.GetSingleton().SendEvent(e, sourceDynamicModel.mUnit.eventReceiver);
            }

            // A lifeTime of -1 turns off the timed end. Nothing here marks the end as done, so
            // each later Update with currentTime at or past lifeTime runs this block and sends the
            // end events again.
            if (currentTime >= lifeTime
                && lifeTime != -1.0f
                && name == SkillPhaseType.perform)
            {
                parentSkill.SkillENDed = true;
                parent.activePhaseEnd = true;
                if (!parent.enableBreak 
                    && sourceDynamicModel != null 
                    && sourceDynamicModel.mUnit != null
                    && sourceDynamicModel.mUnit.eventReceiver != null)
                {
                    parent.enableBreak = true;
                    Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Skill_ENABLEBREAK);
                    e.AddParam("SkillName", parentSkill.skillName);
                    e.AddParam("SkillId", parentSkill.skillId);
                    Singleton<EventManager>.GetSingleton().SendEvent(e, sourceDynamicModel.mUnit.eventReceiver);
                }

                // A model with a unit gets the end command at its receiver. If the skill name
                // contains "Victory", the command is also broadcast to every listener. A UI model
                // with no unit gets only a broadcast.
                if (sourceDynamicModel != null && sourceDynamicModel.mUnit != null)
                {
                    Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SkillEND_CMD);
                    e.AddParam("SkillName", parentSkill.skillName);
                    e.AddParam("unit", sourceDynamicModel.mUnit);
                    Singleton<EventManager>.GetSingleton().SendEvent(e, sourceDynamicModel.mUnit.eventReceiver);

                    if (parentSkill.skillName.Contains("Victory"))
                    {
                        Event e2 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SkillEND_CMD_ALL);
                        e2.AddParam("SkillName", parentSkill.skillName);
                        e2.AddParam("unit", sourceDynamicModel.mUnit);
                        Singleton<EventManager>.GetSingleton().SendEvent(e2);
                    }
                }
                else if (sourceDynamicModel != null && sourceDynamicModel.mIsUIDynamicModel)
                {
                    Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SkillEND_CMD);
                    e.AddParam("SkillName", parentSkill.skillName);
                    Singleton<EventManager>.GetSingleton().SendEvent(e);
                }

                //动态模型才会播放技能
                if (sourceDynamicModel != null && (MovieManager.mIsPlaing || sourceDynamicModel.mIsUIDynamicModel))
                {
                    Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVIE_SkillEND_CMD);
                    e.AddParam("SkillName", parentSkill.skillName);
                    e.AddParam("dynamicModel", sourceDynamicModel);
                    Singleton<EventManager>.GetSingleton().SendEvent(e);
                }

                // Blocking goes back to originBlock unless the unit is in its dead state; a model
                // with no unit is always restored.
                if (sourceDynamicModel != null)
                {
                    if (sourceDynamicModel.mUnit != null)
                    {
                        if (!sourceDynamicModel.mUnit.IsInDead)
                        {
                            sourceDynamicModel.SetCanBeBlocked(originBlock);
                        }
                    }
                    else
                    {
                        sourceDynamicModel.SetCanBeBlocked(originBlock);
                    }
                }
            }

            //Action
            elemCount = actionElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                actionElemList[i].Update(deltaTime);
                if (actionElemList[i].isDead == false)
                {
                    actListDead = false;
                }
            }
            //Effect
            elemCount = effectElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                effectElemList[i].Update(deltaTime);
                if (effectElemList[i].isDead == false)
                {
                    effListDead = false;
                }
            }
            //Sound
            elemCount = soundElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                soundElemList[i].Update(deltaTime);
                if (soundElemList[i].isDead == false)
                {
                    soundListDead = false;
                }
            }
            // Also true when all three lists are empty. The parent becomes inactive in any case
            // but is marked dead only for a finite lifeTime that has been reached, so a lifeTime
            // of -1 never sets isDead here.
            if (actListDead && effListDead && soundListDead)
            {
                //更新技能状态及阶段状态
                if (lifeTime != -1.0f)
                {
                    if (currentTime >= lifeTime)
                    {
                        parent.isDead = true;
                    }
                }
                parent.setActive = false;
            }
        }

        /// <summary>
        /// Zeroes the clock and undoes, through the source model, each effect whose flag is set.
        /// </summary>
        public void Reset()
        {
            currentTime = 0.0f;

            FxDynamicModel sourceDyanmicModel = FxDyanmcModelManager.Instance().GetDynamicModel(parent.sourceActorId);
            if(sourceDyanmicModel != null)
            {
                if (enableGrayEffect)
                {
                    Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(false, sourceDyanmicModel.GetGameObject());
                    enableGrayEffect = false;
                }
                if (enableTimeControl)
                {
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, sourceDyanmicModel.GetGameObject(), 1.0f, false, false);
                    enableTimeControl = false;
                }
                if (enableShakeCamera)
                {
                    Singleton<CameraManager>.GetSingleton().StopShake();
                    enableShakeCamera = false;
                }
                if (enableGhostShader)
                {
                    sourceDyanmicModel.RestoreOldMaterial();
                    enableGhostShader = false;
                }
                if (enableResetHidden)
                {
                    sourceDyanmicModel.setHidden(false);
                    enableResetHidden = false;
                }
                // Turns off moving and rotating during the skill; a WuJiang unit is also sent a
                // zero-vector Move.
                if (canMove)
                {
                    sourceDyanmicModel.mUnit.mCanMoveInSkill = false;
                    sourceDyanmicModel.mUnit.mCanRotateInSkill = false;
                    if(sourceDyanmicModel.mUnit.GetType() == UnitType.UT_WuJiang)
                    {
                        //将停止一次，后续则无用
                        WuJiang targetUnit = sourceDyanmicModel.mUnit as WuJiang;
                        targetUnit.Move(Vector3.zero, true);
                    }
                    canMove = false;
                }
            }
            else
            {
                // With no source model nothing can be undone directly, so SceneEffectManager is
                // asked to check its objects when a scene effect was active.
                if(enableGrayEffect || enableTimeControl || enableGhostShader)
                {
                    Singleton<SceneEffectManager>.GetSingleton().CheckAnyGameObjectDead();
                }
            }
            // These four flags are cleared even when no source model was found.
            enableGrayEffect = false;
            enableTimeControl = false;
            enableShakeCamera = false;
            enableGhostShader = false;

            elemCount = actionElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                actionElemList[i].Reset();
            }

            elemCount = effectElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                effectElemList[i].Reset();
            }

            elemCount = soundElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                soundElemList[i].Reset();
            }

            // A perform phase with breakTime 0 is breakable straight away instead of waiting for
            // the first Update; BuildRelation does the same.
            if(breakTime == 0.0f &&name == SkillPhaseType.perform)
            {
                mParent.enableBreak = true ;
            }
        }

        /// <summary>
        /// Reset runs first because it needs mParent and the elements; the parent link is dropped
        /// only at the end.
        /// </summary>
        public override void dispose()
        {
            Reset();

            elemCount = actionElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                actionElemList[i].dispose();
            }
            actionElemList.Clear();

            elemCount = effectElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                effectElemList[i].dispose();
            }
            effectElemList.Clear();

            elemCount = soundElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                soundElemList[i].dispose();
            }
            soundElemList.Clear();

            mParent = null;
        }

        /// <summary>
        /// Passes the sort down to every element of all three lists.
        /// </summary>
        public void SortEvent()
        {
            elemCount = actionElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                actionElemList[i].SortEvent();
            }

            elemCount = effectElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                effectElemList[i].SortEvent();
            }

            elemCount = soundElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                soundElemList[i].SortEvent();
            }
        }

        /// <summary>
        /// Copies name, lifeTime, breakTime and beblocked, but not originBlock, the flags,
        /// currentTime, the parent or draw data. Clones are appended to the target's lists,
        /// bypassing AddActionElement's one-action limit, and stay without a parent until
        /// BuildRelation runs on the target. The ref parameter is mutated, never reassigned.
        /// </summary>
        public void CloneTo(ref FxSkillPhase skillPhase)
        {
            skillPhase.name = name;
            skillPhase.lifeTime = lifeTime;
            skillPhase.breakTime = breakTime;
            skillPhase.beblocked = beblocked;

            elemCount = actionElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                FxSkillActionElement elem = new FxSkillActionElement();
                actionElemList[i].CloneTo(ref elem);
                skillPhase.actionElemList.Add(elem);
            }

            elemCount = effectElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                FxSkillEffectElement elem = new FxSkillEffectElement();
                effectElemList[i].CloneTo(ref elem);
                skillPhase.effectElemList.Add(elem);
            }

            elemCount = soundElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                FxSkillSoundElement elem = new FxSkillSoundElement();
                soundElemList[i].CloneTo(ref elem);
                skillPhase.soundElemList.Add(elem);
            }
        }

        /// <summary>
        /// Relinks every element to this phase and pushes the current lifeTime down before each
        /// element builds its own relations; mParent must already be set for the breakTime check at
        /// the end.
        /// </summary>
        public void BuildRelation()
        {
            elemCount = actionElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                actionElemList[i].parent = this;
                actionElemList[i].lifeTime = this.lifeTime;
                actionElemList[i].BuildRelation();
            }

            elemCount = effectElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                effectElemList[i].parent = this;
                effectElemList[i].lifeTime = this.lifeTime;
                effectElemList[i].BuildRelation();
            }

            elemCount = soundElemList.Count;
            for (int i = 0; i < elemCount; ++i)
            {
                soundElemList[i].parent = this;
                soundElemList[i].lifeTime = this.lifeTime;
                soundElemList[i].BuildRelation();
            }

            if (breakTime == 0.0f && name == SkillPhaseType.perform)
            {
                mParent.enableBreak = true;
            }
        }

        /// <summary>
        /// Gives each element a new draw record, blue for actions, reddish for effects and green
        /// for sounds, all at 0.75 alpha. Each record is parented to whatever mDrawData holds at
        /// that moment, so set mDrawData first.
        /// </summary>
        public void BuildDrawData()
        {
            foreach (FxSkillActionElement actionElem in actionElemList)
            {
                actionElem.mDrawData = new FxSkillElemDrawData();
                actionElem.mDrawData.mColor = new Color(0.0f, 0.0f, 1.0f, 0.75f); 
                actionElem.mDrawData.mParent = this.mDrawData;
                actionElem.BuildDrawData();
            }

            foreach (FxSkillEffectElement effectElem in effectElemList)
            {
                effectElem.mDrawData = new FxSkillElemDrawData();
                effectElem.mDrawData.mColor = new Color(0.945f, 0.37f, 0.31f, 0.75f);
                effectElem.mDrawData.mParent = this.mDrawData;
                effectElem.BuildDrawData();
            }

            foreach (FxSkillSoundElement soundElem in soundElemList)
            {
                soundElem.mDrawData = new FxSkillElemDrawData();
                soundElem.mDrawData.mColor = new Color(0.0f, 1.0f, 0.0f, 0.75f);
                soundElem.mDrawData.mParent = this.mDrawData;
                soundElem.BuildDrawData();
            }
        }

        /// <summary>
        /// Overrides the base Draw with an empty body.
        /// </summary>
        public override void Draw(float width, float height)
        {
        }
    }
}
