/*
 * Turns timed skill events into actions on the caster's dynamic model and on scene-wide managers
 * such as the gray effect, time control, camera shake, tint and summoning. Each action element
 * sits under a skill phase (its parent), which sits under a skill. On the first event or reset the
 * element walks up that chain, takes the skill's sourceActorId and asks FxDyanmcModelManager for
 * the model, caching model, phase and skill. OnEvent picks a branch by the event's name and reads
 * colon-separated fields from its param text, setting flags on the phase that record which effects
 * are on. Reset applies some unfired effect events, drops the cached model and then rewinds timing
 * through the base class.
 */
namespace PridaTec
{
    using System;
    using System.Xml.Serialization;
    using UnityEngine;

    public class FxSkillActionElement : FxSkillElement
    {
        /// <summary>
        /// Serialized as an XML attribute, default true. BuildRelation copies it onto the parent
        /// phase, and playAnim pushes it onto the model when it differs from the model's current
        /// value.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public bool beblocked = true;
        /// <summary>
        /// Serialized as an XML attribute and carried over by CloneTo.
        /// </summary>
        [XmlAttribute]
        public bool loop;
        /// <summary>
        /// Cached model of the skill's source actor. It stays null until OnEvent or Reset resolves
        /// it, and Reset sets it back to null so the next use looks it up again.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private FxDynamicModel dynamicModel;
        /// <summary>
        /// Cached parent phase, set together with dynamicModel.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private FxSkillPhase skillPhase;
        /// <summary>
        /// Cached grandparent skill, the phase's parent, set together with dynamicModel.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        private FxSkill skill;
        /// <summary>
        /// For an action this is the animation name that playAnim hands to PlayAnimation, not a
        /// display label.
        /// </summary>
        [System.Xml.Serialization.XmlAttribute]
        public string name = "";

        /// <summary>
        /// Links this element into its tree after loading. The parent links are XmlIgnore'd and so
        /// are not restored from XML. parent must already be set, or the first line throws.
        /// </summary>
        public void BuildRelation()
        {
            this.parent.beblocked = this.beblocked;
            foreach (FxSkillEvent skillEvent in this.eventList)
            {
                skillEvent.parent = this;
            }
            // Orders events by ascending triggerTime, so events 0.5 and 0.2 become 0.2 then 0.5.
            // Update scans in list order, so this decides which events fire first within a frame
            // and which ones the per-frame cap holds back.
            this.eventList.Sort(new FxSkillEventCompare());
        }

        /// <summary>
        /// Copies type, name, loop and beblocked, and appends a fresh copy of each event to elem's
        /// existing list. elem must be non-null because only its fields are written. Runtime fields
        /// such as currentTime, lifeTime and the parent link are not copied.
        /// </summary>
        public void CloneTo(ref FxSkillActionElement elem)
        {
            elem.type = this.type;
            elem.name = this.name;
            elem.loop = this.loop;
            elem.beblocked = this.beblocked;
            foreach (FxSkillEvent skillEvent in this.eventList)
            {
                FxSkillEvent item = new FxSkillEvent();
                skillEvent.CloneTo(ref item);
                elem.eventList.Add(item);
                // Re-sorting after each add keeps the copied list ordered by triggerTime.
                elem.eventList.Sort(this.eventCompare);
            }
        }

        public override void Draw(float width, float height)
        {
        }

        /// <summary>
        /// Type "action" matters in Update: only "effect" elements are held back when the skill's
        /// doEffectEvent is off, so action events always reach OnEvent.
        /// </summary>
        public FxSkillActionElement()
        {
            base.type = "action";
        }

        public override void AddEvent(FxSkillEvent evnt)
        {
            base.AddEvent(evnt);
        }

        /// <summary>
        /// Runs one due event, called from the inherited Update once currentTime reaches the
        /// event's triggerTime.
        /// </summary>
        public override void OnEvent(FxSkillEvent evnt)
        {
            // The lazy lookup needs parent and parent.parent to be set. If GetDynamicModel returns
            // null the event does nothing, and the lookup is tried again on the next call.
            if (this.dynamicModel == null)
            {
                this.skillPhase = this.parent;
                this.skill = this.skillPhase.parent;
                this.dynamicModel = FxDyanmcModelManager.Instance().GetDynamicModel(this.skill.sourceActorId);
            }
            if (this.dynamicModel != null)
            {
                // Dispatch is by exact event name. A null or unknown name does nothing, and the
                // event is still marked handled by Update.
                string name = evnt.name;
                if (name != null)
                {
                    if (name == "playAnim")
                    {
                        // Plays this element's named animation at the skill's speed, using the
                        // skill's root-motion choice. The model's current blockable flag is stored
                        // on the phase as originBlock before this element's beblocked replaces it.
                        this.dynamicModel.PlayAnimation(this.name, this.skill.mSpeed, this.skill.mUseDefaultRootMotion);
                        this.skillPhase.originBlock = this.dynamicModel.GetCanBeBlocked();
                        if (this.beblocked != this.skillPhase.originBlock)
                        {
                            this.dynamicModel.SetCanBeBlocked(this.beblocked);
                        }
                    }
                    else if (name == "enableGrayEffect")
                    {
                        // Gate for the gray effect, true by default. It turns false only when a
                        // play state with a battle controller exists and either GameCfg's
                        // MingJiangBlackAndTimeControl is off during an arena battle (any of the
                        // three arena types) or SceneEffectManager.mEnableBlankAndTimeControl is
                        // off. Example: BTTYPE_ARENA_L with the config flag false gives false.
                        // With no play state the static switch is not checked.
                        bool enableBlack = true;
                        PlayState state = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
                        if ((state != null) && (state.BattleController != null))
                        {
                            if ((!Singleton<GameCfg>.GetSingleton().MingJiangBlackAndTimeControl && ((state.BattleController.GetType() == BattleType.BTTYPE_ARENA) || (state.BattleController.GetType() == BattleType.BTTYPE_ARENA_L) || (state.BattleController.GetType() == BattleType.BTTYPE_ARENA_O))) || !SceneEffectManager.mEnableBlankAndTimeControl)
                            {
                                enableBlack = false;
                            }
                        }
                        // The effect also needs the player running, no movie playing, and a skill
                        // with hasSpecialEvent. The phase flag records that gray is on.
                        if (((enableBlack && Application.isPlaying) && !MovieManager.mIsPlaing) && this.parent.parent.hasSpecialEvent)
                        {
                            this.skillPhase.enableGrayEffect = true;
                            Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(true, this.dynamicModel.GetGameObject());
                        }
                    }
                    else if (name == "disableGrayEffect")
                    {
                        // Same gate as enableGrayEffect, so a disable applies under exactly the
                        // conditions an enable would.
                        bool enableBlack = true;
                        PlayState state = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
                        if ((state != null) && (state.BattleController != null))
                        {
                            if ((!Singleton<GameCfg>.GetSingleton().MingJiangBlackAndTimeControl && ((state.BattleController.GetType() == BattleType.BTTYPE_ARENA) || (state.BattleController.GetType() == BattleType.BTTYPE_ARENA_L) || (state.BattleController.GetType() == BattleType.BTTYPE_ARENA_O))) || !SceneEffectManager.mEnableBlankAndTimeControl)
                            {
                                enableBlack = false;
                            }
                        }
                        if (((enableBlack && Application.isPlaying) && !MovieManager.mIsPlaing) && this.parent.parent.hasSpecialEvent)
                        {
                            Singleton<SceneEffectManager>.GetSingleton().EnableGrayEffect(false, this.dynamicModel.GetGameObject());
                            this.skillPhase.enableGrayEffect = false;
                            // After clearing the effect, broadcasts
                            // EN_SKILL_DISABLE_GRAYEFFECT_CMD carrying the unit and the owning
                            // skill as "Unit" and "Skill".
                            EventManager eventManager = Singleton<EventManager>.GetSingleton();
                            object[] args = new object[] { EEventName.EN_SKILL_DISABLE_GRAYEFFECT_CMD };
                            Event disableEvent = eventManager.CreateEvent(args);
                            disableEvent.AddParam("Unit", this.dynamicModel.mUnit);
                            disableEvent.AddParam("Skill", this.parent.parent);
                            Singleton<EventManager>.GetSingleton().SendEvent(disableEvent);
                        }
                    }
                    else if (name == "enableHidden")
                    {
                        // Param is "show:forceChildren", and an empty field counts as "true".
                        // Example: "false:" gives show false and forceChildren true. Any other
                        // field count leaves both true. Convert.ToBoolean throws FormatException
                        // on text other than true/false. The model is hidden in every case; show
                        // only sets the phase's enableResetHidden.
                        bool show = true;
                        bool forceChildren = true;
                        string[] parts = evnt.param.Split(new char[] { ':' });
                        if (parts.Length == 1)
                        {
                            show = Convert.ToBoolean((parts[0] == "") ? "true" : parts[0]);
                        }
                        else if (parts.Length == 2)
                        {
                            show = Convert.ToBoolean((parts[0] == "") ? "true" : parts[0]);
                            forceChildren = Convert.ToBoolean((parts[1] == "") ? "true" : parts[1]);
                        }
                        this.skillPhase.enableResetHidden = show;
                        this.dynamicModel.setHidden(true, forceChildren);
                    }
                    else if (name == "disableHidden")
                    {
                        // Unhides the model, always forcing children.
                        this.dynamicModel.setHidden(false, true);
                    }
                    else if (name == "resetTarget")
                    {
                        // Only locally started skills retarget. Param is "x:radius[:noDead]",
                        // where field 0 is not read. Example: "r:5:true" gives radius 5 and noDead
                        // true. With fewer than two fields, parts[1] throws
                        // IndexOutOfRangeException.
                        if (!this.parent.parent.fromRemote)
                        {
                            string[] parts = evnt.param.Split(new char[] { ':' });
                            float resetRadius = Convert.ToSingle(parts[1]);
                            bool noDead = false;
                            if (parts.Length > 2)
                            {
                                noDead = Convert.ToBoolean(parts[2]);
                            }
                            Unit target = this.dynamicModel.ResetTarget(resetRadius, noDead);
                            // The skill's begin target is replaced only when it already had one
                            // and the reset found a new one. A null result keeps the old target.
                            if ((this.parent.parent.mSkillBeginTarget != null) && (target != null))
                            {
                                this.parent.parent.mSkillBeginTarget = target;
                            }
                        }
                    }
                    else if (name == "summon")
                    {
                        // Summons only outside movies, for skills with hasSpecialEvent, and when
                        // the unit has a current skill. The config is looked up by that current
                        // skill's id, and a missing config skips the summon. The guid and a
                        // locally-started flag go along with it.
                        if ((!MovieManager.mIsPlaing && this.parent.parent.hasSpecialEvent) && ((this.dynamicModel.mUnit != null) && (this.dynamicModel.mCurSkill != null)))
                        {
                            SkillPropertyCfg propertyCfg = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(this.dynamicModel.mCurSkill.skillId);
                            if (propertyCfg != null)
                            {
                                this.dynamicModel.mUnit.SummonWujiang(propertyCfg, this.skill.mSkillGuid, !this.skill.fromRemote);
                            }
                        }
                    }
                    else if (name == "enableTimeControl")
                    {
                        // Monster units never get time control. A model with no unit is allowed.
                        // The arena gate is the same one used for the gray effect.
                        if (((Application.isPlaying && !MovieManager.mIsPlaing) && this.parent.parent.hasSpecialEvent) && ((this.dynamicModel.mUnit == null) || (this.dynamicModel.mUnit.GetType() != UnitType.UT_Monster)))
                        {
                            bool enableTime = true;
                            PlayState state = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
                            if ((state != null) && (state.BattleController != null))
                            {
                                if ((!Singleton<GameCfg>.GetSingleton().MingJiangBlackAndTimeControl && ((state.BattleController.GetType() == BattleType.BTTYPE_ARENA) || (state.BattleController.GetType() == BattleType.BTTYPE_ARENA_L) || (state.BattleController.GetType() == BattleType.BTTYPE_ARENA_O))) || !SceneEffectManager.mEnableBlankAndTimeControl)
                                {
                                    enableTime = false;
                                }
                            }
                            if (enableTime)
                            {
                                this.skillPhase.enableTimeControl = true;
                                // Field 1 holds the time scale and field 3 the except flag, which
                                // is read when there are more than two fields. Example:
                                // "s:0.3:e:true" gives scale 0.3 and except true. float.Parse
                                // throws on bad text.
                                string[] parts = evnt.param.Split(new char[] { ':' });
                                float timeScale = float.Parse(parts[1]);
                                bool except = false;
                                if (parts.Length > 2)
                                {
                                    except = bool.Parse(parts[3]);
                                }
                                Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, this.dynamicModel.GetGameObject(), timeScale, except, false);
                            }
                        }
                    }
                    else if (name == "disableTimeControl")
                    {
                        if (((Application.isPlaying && !MovieManager.mIsPlaing) && this.parent.parent.hasSpecialEvent) && ((this.dynamicModel.mUnit == null) || (this.dynamicModel.mUnit.GetType() != UnitType.UT_Monster)))
                        {
                            bool enableTime = true;
                            PlayState state = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
                            if ((state != null) && (state.BattleController != null))
                            {
                                if ((!Singleton<GameCfg>.GetSingleton().MingJiangBlackAndTimeControl && ((state.BattleController.GetType() == BattleType.BTTYPE_ARENA) || (state.BattleController.GetType() == BattleType.BTTYPE_ARENA_L) || (state.BattleController.GetType() == BattleType.BTTYPE_ARENA_O))) || !SceneEffectManager.mEnableBlankAndTimeControl)
                                {
                                    enableTime = false;
                                }
                            }
                            if (enableTime)
                            {
                                // Disabling restores a time scale of 1 with except false.
                                Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, this.dynamicModel.GetGameObject(), 1f, false, false);
                                this.skillPhase.enableTimeControl = false;
                            }
                        }
                    }
                    else if (name == "changeTintColor")
                    {
                        // Fields 1 to 4 are RGBA floats and field 6 is the duration. Fields 0 and
                        // 5 are not read. Example: "c:1:0:0:1:t:0.5" tints red for 0.5. This
                        // element is passed along as the tint's owner.
                        string[] parts = evnt.param.Split(new char[] { ':' });
                        Color color = new Color(float.Parse(parts[1]), float.Parse(parts[2]), float.Parse(parts[3]), float.Parse(parts[4]));
                        float time = float.Parse(parts[6]);
                        Singleton<SceneEffectManager>.GetSingleton().ChangeTintColor(this.dynamicModel.GetGameObject(), color, time, this, true, false);
                    }
                    else if (name == "shadowModel")
                    {
                        // Same field layout as changeTintColor: RGBA in 1 to 4 and duration in 6.
                        // The shadow gets a trailing 0 argument.
                        string[] parts = evnt.param.Split(new char[] { ':' });
                        Color shadowColor = new Color(float.Parse(parts[1]), float.Parse(parts[2]), float.Parse(parts[3]), float.Parse(parts[4]));
                        float duration = float.Parse(parts[6]);
                        Singleton<SceneEffectManager>.GetSingleton().CreateShadowModel(this.dynamicModel, duration, shadowColor, 0f);
                    }
                    else if (name == "shakeCamera")
                    {
                        // isArena is true for any of the three arena battle types.
                        bool isArena = false;
                        PlayState state = Singleton<GameStateManager>.GetSingleton().getState(GameStateType.GS_Play) as PlayState;
                        if ((state != null) && (state.BattleController != null))
                        {
                            if (state.BattleController.GetType() == BattleType.BTTYPE_ARENA)
                            {
                                isArena = true;
                            }
                            else if ((state.BattleController.GetType() == BattleType.BTTYPE_ARENA_L) || (state.BattleController.GetType() == BattleType.BTTYPE_ARENA_O))
                            {
                                isArena = true;
                            }
                        }
                        // Shakes only while playing, outside movies, for hasSpecialEvent skills,
                        // and when the unit is null, the battle is an arena, the unit is the main
                        // commander, or the unit is a monster. Other units' skills do not shake
                        // the camera.
                        if ((Application.isPlaying && !MovieManager.mIsPlaing) && (this.parent.parent.hasSpecialEvent && ((((this.dynamicModel.mUnit == null) || isArena) || (this.dynamicModel.mUnit == Singleton<UnitManager>.GetSingleton().GetMainCommander())) || (this.dynamicModel.mUnit.GetType() == UnitType.UT_Monster))))
                        {
                            if ((this.dynamicModel.mUnit != null) && (this.dynamicModel.mUnit.GetType() == UnitType.UT_Monster))
                            {
                                Monster monster = this.dynamicModel.mUnit as Monster;
                                // A monster whose property has CanShakeCamera off stops here,
                                // before the phase flag is set.
                                if ((monster != null) && !monster.Attribute.mMonsterProperty.CanShakeCamera)
                                {
                                    return;
                                }
                            }
                            // Values sit at odd fields: 1 direction, 3 strength, 5 speed, 7
                            // duration, 9 times. Example: "d:vertical:s:2:v:10:t:0.5:n:3" gives
                            // vertical, 2, 10, 0.5, 3. Any direction other than "vertical" stays
                            // horizontal.
                            string[] parts = evnt.param.Split(new char[] { ':' });
                            EShakeType shakeType = EShakeType.EST_HORIZONTAL;
                            if (parts[1] == "horizontal")
                            {
                                shakeType = EShakeType.EST_HORIZONTAL;
                            }
                            else if (parts[1] == "vertical")
                            {
                                shakeType = EShakeType.EST_VERTICAL;
                            }
                            float strength = float.Parse(parts[3]);
                            float speed = float.Parse(parts[5]);
                            float duration = float.Parse(parts[7]);
                            int times = int.Parse(parts[9]);
                            Singleton<CameraManager>.GetSingleton().ShakeEffect(shakeType, strength, speed, duration, times);
                            this.skillPhase.enableShakeCamera = true;
                        }
                    }
                    else if (name == "enableGhostShader")
                    {
                        string[] parts = evnt.param.Split(new char[] { ':' });
                        // The ghost color is read from fields 1 to 4 as RGBA, and the phase
                        // records that the ghost shader is on.
                        Color ghostColor = new Color(float.Parse(parts[1]), float.Parse(parts[2]), float.Parse(parts[3]), float.Parse(parts[4]));
                        this.dynamicModel.ChangeToGhostShader(ghostColor);
                        this.skillPhase.enableGhostShader = true;
                    }
                    else if (name == "disableGhostShader")
                    {
                        // When MovieManager.mIsEditor is set, the ghost material is left in place
                        // and the phase flag stays true.
                        if (!MovieManager.mIsEditor)
                        {
                            this.dynamicModel.RestoreOldMaterial();
                            this.skillPhase.enableGhostShader = false;
                        }
                    }
                    else if (name == "canMove")
                    {
                        if (this.dynamicModel.mUnit != null)
                        {
                            // Movement is turned on outright. Rotation follows the param, parsed
                            // as a boolean, so "false" allows moving without turning.
                            this.dynamicModel.mUnit.mCanMoveInSkill = true;
                            this.dynamicModel.mUnit.mCanRotateInSkill = Convert.ToBoolean(evnt.param);
                            this.skillPhase.canMove = true;
                        }
                    }
                    else if (name == "stopMove")
                    {
                        // With no unit nothing changes, including the phase flag.
                        if (this.dynamicModel.mUnit != null)
                        {
                            this.dynamicModel.mUnit.mCanMoveInSkill = false;
                            this.dynamicModel.mUnit.mCanRotateInSkill = false;
                            this.skillPhase.canMove = false;
                            // A WuJiang unit is also given a zero move, which halts it rather than
                            // only blocking new moves.
                            if (this.dynamicModel.mUnit.GetType() == UnitType.UT_WuJiang)
                            {
                                (this.dynamicModel.mUnit as WuJiang).Move(Vector3.zero, true);
                            }
                        }
                    }
                    else if (name == "enableJueSeEffect")
                    {
                        // Field 0 is the effect id, and field 1 must parse as a boolean or this
                        // throws. In the editor the pre-game object is fetched from the pool
                        // manager by the model's GameObject; otherwise the model's mPreGameObj is
                        // used.
                        string[] parts = evnt.param.Split(new char[] { ':' });
                        int effectID = Convert.ToInt32(parts[0]);
                        bool.Parse(parts[1]);
                        if (Application.isEditor)
                        {
                            Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(this.dynamicModel.GetGameObject()).enableJueSeEffects(effectID, true);
                        }
                        else
                        {
                            this.dynamicModel.mPreGameObj.enableJueSeEffects(effectID, true);
                        }
                    }
                    else if (name == "disableJueSeEffect")
                    {
                        // Mirror of enableJueSeEffect: it reads the same id and flag fields and
                        // turns the effect off.
                        string[] parts = evnt.param.Split(new char[] { ':' });
                        int id = Convert.ToInt32(parts[0]);
                        bool.Parse(parts[1]);
                        if (Application.isEditor)
                        {
                            Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(this.dynamicModel.GetGameObject()).enableJueSeEffects(id, false);
                        }
                        else
                        {
                            this.dynamicModel.mPreGameObj.enableJueSeEffects(id, false);
                        }
                    }
                    else if (name == "shanXian")
                    {
                        // Runs outside movies, for hasSpecialEvent skills with a unit. Fields 0 to
                        // 2 are enum member names for Enum.Parse, which throws on an unknown name.
                        // A fourth field such as "2.5" replaces the default lifetime of 50; any
                        // other field count keeps 50.
                        if ((!MovieManager.mIsPlaing && this.parent.parent.hasSpecialEvent) && (this.dynamicModel.mUnit != null))
                        {
                            string[] parts = evnt.param.Split(new char[] { ':' });
                            ShanXianTarget target = (ShanXianTarget) Enum.Parse(typeof(ShanXianTarget), parts[0]);
                            ShanXianFilter filter = (ShanXianFilter) Enum.Parse(typeof(ShanXianFilter), parts[1]);
                            ShanXianPos pos = (ShanXianPos) Enum.Parse(typeof(ShanXianPos), parts[2]);
                            float lifeTime = 50f;
                            if (parts.Length == 4)
                            {
                                lifeTime = Convert.ToSingle(parts[3]);
                            }
                            this.dynamicModel.mUnit.ShanXian(target, filter, pos, lifeTime, this.parent.parent.mSkillGuid, !this.parent.parent.fromRemote);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// If no model can be resolved, nothing is reset, including the base clock, isDead and the
        /// handled flags.
        /// </summary>
        public override void Reset()
        {
            if (this.dynamicModel == null)
            {
                this.skillPhase = this.parent;
                this.skill = this.skillPhase.parent;
                this.dynamicModel = FxDyanmcModelManager.Instance().GetDynamicModel(this.skill.sourceActorId);
            }
            if (this.dynamicModel != null)
            {
                foreach (FxSkillEvent skillEvent in this.eventList)
                {
                    // Only events that never fired are looked at. Their field 1 decides whether to
                    // apply them anyway. An unfired "7:false" enableJueSeEffect turns effect 7 on,
                    // and an unfired "7:true" disableJueSeEffect turns it off. Other unfired
                    // events are skipped.
                    if (!skillEvent.isHandled)
                    {
                        if (skillEvent.name == "enableJueSeEffect")
                        {
                            string[] parts = skillEvent.param.Split(new char[] { ':' });
                            int effectId = Convert.ToInt32(parts[0]);
                            if (!bool.Parse(parts[1]))
                            {
                                if (Application.isEditor)
                                {
                                    Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(this.dynamicModel.GetGameObject()).enableJueSeEffects(effectId, true);
                                }
                                else
                                {
                                    this.dynamicModel.mPreGameObj.enableJueSeEffects(effectId, true);
                                }
                            }
                        }
                        else if (skillEvent.name == "disableJueSeEffect")
                        {
                            string[] parts = skillEvent.param.Split(new char[] { ':' });
                            int effectId = Convert.ToInt32(parts[0]);
                            if (bool.Parse(parts[1]))
                            {
                                if (Application.isEditor)
                                {
                                    Singleton<DynamicGameModelPoolManager>.GetSingleton().getPreDynamicGameModel(this.dynamicModel.GetGameObject()).enableJueSeEffects(effectId, false);
                                }
                                else
                                {
                                    this.dynamicModel.mPreGameObj.enableJueSeEffects(effectId, false);
                                }
                            }
                        }
                    }
                }
                // The cache is dropped so the next OnEvent or Reset resolves the model again.
                // base.Reset must come after the loop, because it clears the isHandled flags the
                // loop reads.
                this.dynamicModel = null;
                base.Reset();
            }
        }

        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
        }
    }
}
