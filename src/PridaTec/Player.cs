/*
 * Defines the player-controlled unit built on Unit. It owns a StateMachine<Player> seeded with the
 * player states, registers combat and movement events on the unit's event receiver at construction
 * and unregisters them in Destory, and drives FSM, knock-back, drag, movement and rotation every
 * Update. PlaySkill is the central path: it resolves the matching SkillCD, decides whether to
 * auto-pick a nearest target from region, AI and joystick settings, turns toward the target and
 * plays the effect through FxSkillManager. In server real-PVP it then returns early, while offline
 * it applies buffs, passive triggers and summons. ChangeStateFromServer maps server fighter states
 * onto local FSM states, and the nested SkillCD tracks per-slot cooldown, energy cost, buff
 * prerequisites and temporary skill swaps.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    [System.Serializable]
    public class Player : Unit
    {
        /// <summary>
        /// The single member reuses the EPlayerState.Attack value, so it can be compared directly
        /// with the integer state types the FSM reports.
        /// </summary>
        public enum PlayerStateType
        {
            PST_AUTOATTACK = (int)EPlayerState.Attack,
        }

        /// <summary>
        /// Created in the constructor and set to null in Dispose; Update, GetFSM, ChangeState and
        /// ResetToIdle all go through it.
        /// </summary>
        protected StateMachine<Player> stateMachine;
        
        /// <summary>
        /// pvp同步组件
        /// </summary>
        protected RealPVPSynchronousComponent realPVPsyncComponent;
        public RealPVPSynchronousComponent RealPVPsyncComponent
        {
            get { return realPVPsyncComponent; }
        }


        /// <summary>
        /// A unit with no sync component counts as a sender; with a component, it counts only if
        /// the component has an mSender. PlaySkill uses this so that only sending units turn toward
        /// their target.
        /// </summary>
        public bool IsRealPVPSender()
        {
            if (realPVPsyncComponent != null)
            {
                if (realPVPsyncComponent.mSender != null)
                {
                    return true;
                }
                else
                    return false;
            }
            return true;
        }

        public float mfProgressForBreak = -1f;

        #region 技能
        /// <summary>
        /// 伤害技能
        /// </summary>
        public List<ISkillCD> mDamageSkills = new List<ISkillCD>();
        /// <summary>
        /// 治疗技能
        /// </summary>
        public List<ISkillCD> mHealSkills = new List<ISkillCD>();
        protected RaycastHit uu;
        protected Vector3 ut = Vector3.zero;
        /// <summary>
        /// 技能CD
        /// </summary>
        protected SkillCD[] mSkillCDs;
        #endregion

        #region 属性

        /// <summary>
        /// The as-cast yields null if mAttribute holds some other attribute type; InitAttribute
        /// stores a PlayerAttribute, so after it runs the cast succeeds.
        /// </summary>
        public PlayerAttribute Attribute
        {
            get{return mAttribute as PlayerAttribute;}
        }
        #endregion
        /// <summary>
        /// Returns the SkillCD array itself rather than a copy, so callers see later timer changes;
        /// ClearAllSkillCD walks it by EUNIT_SKILL_INDEX values, and it is null after ClearSkillCD
        /// or Dispose.
        /// </summary>
        public ISkillCD[] AllSkills
        {
            get
            {
                return mSkillCDs;
            }
        }
        /// <summary>
        /// Drops the whole array, unlike ClearAllSkillCD which only zeroes timers; with no array,
        /// PlaySkill skips the cooldown lookup, target search and turning and only plays the
        /// effect.
        /// </summary>
        public void ClearSkillCD()
        {
            mSkillCDs = null;
        }

        /// <summary>
        /// Zeroes the remaining time of each existing slot from the NORMAL index up to MAX,
        /// stopping early when the array is shorter than MAX and skipping empty slots; energy
        /// modifiers and swapped skills are left as they are.
        /// </summary>
        public void ClearAllSkillCD()
        {
            for (int i = (int)EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL; i < (int)EUNIT_SKILL_INDEX.EUNIT_SKILL_MAX; ++i)
            {
                if (i >= mSkillCDs.Length)
                {
                    break;
                }
                if (mSkillCDs[i] == null)
                {
                    continue;
                }
                mSkillCDs[i].ClearCD();
            }
        }

        /// <summary>
        /// Cached by SkillCollection and stays null when GetSkill finds nothing in that slot.
        /// </summary>
        public ISkillCD mMinJiangSkill = null;
        public ISkillCD mNormalSkill = null;
        /// <summary>
        /// Rebuilds the cached skill lists from the current slots. Both lists are cleared first so
        /// repeated calls, such as the one SkillCD.ChangeSkill makes after a swap, do not duplicate
        /// entries. Only slots A and B are sorted: a skill whose first type is HEAL_SKILL goes to
        /// mHealSkills and any other type to mDamageSkills, while MINJIANG and NORMAL are only
        /// cached in their own fields.
        /// </summary>
        public void SkillCollection()
        {
            mHealSkills.Clear();
            mDamageSkills.Clear();
            mMinJiangSkill = GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
            mNormalSkill = GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
            ISkillCD skill = GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA);
            if (skill != null)
            {
                if (skill.Skill.fSkillType_1 == SKILL_TYPE.HEAL_SKILL)
                {
                    mHealSkills.Add(skill);
                }
                else
                {
                    mDamageSkills.Add(skill);
                }
            }
            skill = GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB);
            if (skill != null)
            {
                if (skill.Skill.fSkillType_1 == SKILL_TYPE.HEAL_SKILL)
                {
                    mHealSkills.Add(skill);
                }
                else
                {
                    mDamageSkills.Add(skill);
                }
            }
        }

        /// <summary>
        /// Builds the FSM and its states before entering Idle; the flag given to SetCurrentState is
        /// the inverse of createFromPvPServer, so units created from PVP server data enter Idle
        /// with it false. Every event registered below has a matching UnregisterEvent in Destory,
        /// so the two lists must be changed together.
        /// </summary>
        public Player(int id, FxDynamicModel model, uint resId, bool createFromPvPServer = false)
            : base(id, model, resId)
        {
            stateMachine = new StateMachine<Player>(this);
            PlayerStates.CreatePlayerStates(stateMachine);
            stateMachine.SetCurrentState((int)EPlayerState.Idle, !createFromPvPServer);
            eventReceiver.RegisterEvent(EEventName.EN_MOVE_CMD);                            
            eventReceiver.RegisterEvent(EEventName.EN_STOP_MOVE_CMD);                       
            eventReceiver.RegisterEvent(EEventName.EN_ATTACK_CMD);                       
            eventReceiver.RegisterEvent(EEventName.EN_BEAT_BACK);                       
            eventReceiver.RegisterEvent(EEventName.EN_SkillCollisionTarget);                       
            eventReceiver.RegisterEvent(EEventName.EN_SkillEND_CMD);                       
            eventReceiver.RegisterEvent(EEventName.EN_Skill_ENABLEBREAK);                       
            eventReceiver.RegisterEvent(EEventName.EN_Skill_BEBREAK);                       
            eventReceiver.RegisterEvent(EEventName.EN_UNIT_DISPOSE);                       
            eventReceiver.RegisterEvent(EEventName.EN_SPEEDTO_ATTACK);                       
            eventReceiver.RegisterEvent(EEventName.EN_WARN_SKILLSTART);                       
            eventReceiver.RegisterEvent(EEventName.EN_WARN_SKILLEND);                       
            this.IsDelete = true;
        }

        ~Player()
        {
        }

        /// <summary>
        /// Spawns spc.uSummonWujiangCount WuJiang when the config names a summon ID, where 0 means
        /// none. Outside server real-PVP the units are created, configured and placed locally. In
        /// server real-PVP no unit is created: if the caster is a WuJiang acting locally, a
        /// position per summon is collected into one CCMsgSummonWJ that is sent after the loop, and
        /// otherwise positions are computed but nothing is sent.
        /// </summary>
        public override void SummonWujiang(SkillPropertyCfg spc, int skillGuid, bool local)
        {
            if(spc.iSummonWujiangID != 0)
            {
                NetProto.CCMsgSummonWJ p = null; 
                WuJiang me = this as WuJiang;
                // Only a WuJiang caster acting locally in server real-PVP builds a message; p
                // stays null in every other case, and that later selects passive-skill
                // initialisation instead of queuing a position.
                if(GameManager.GetSingleton().IsServerRealPVP && me != null && local)
                {
                    p = new NetProto.CCMsgSummonWJ(); 
                    p.source = Skill.FillMessageData(me);
                    p.is_wj = true;
                    p.skill = new NetProto.CCMsgSkillInfo();
                    p.skill.skill_id = (int)spc.uId;
                    p.skill.skill_guid = skillGuid;
                    p.main_player_guid = PlayState.mainPlayer.Attribute.mGuid;
                }
                
                for (int i = 0; i < spc.uSummonWujiangCount; ++i)
                {
                    WuJiang wj = null;
                    if(GameManager.GetSingleton().IsServerRealPVP == false)
                    {
                        // The summon flag on UnitManager is raised only for the duration of this
                        // one CreateUnit call and lowered immediately after it.
                        Singleton<UnitManager>.GetSingleton().thisCreateUnitIsSummon = true;
                        wj = Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                            UnitType.UT_WuJiang,
                            (uint)spc.iSummonWujiangID,
                            GetDynamicModel().GetTransform().position,
                            GetDynamicModel().GetTransform().rotation,
                            0,
                            NetProto.eFormationJob.EFJ_NONE, true, Attribute.mLevel, true, 0, false) as WuJiang;
                        Singleton<UnitManager>.GetSingleton().thisCreateUnitIsSummon = false;
                        wj.mIsSummon = true;
                        wj.SetHeadbarScale(0.5f);
                        wj.AlwalysShowHeadPanel = false;
                        wj.mIsSpecialSummon = spc.mIsSpecialSummon;
                        // A summon cast by a summon inherits the root summoner and its skill slot,
                        // so a chain of summons keeps pointing at the original caster rather than
                        // at each other.
                        if (mIsSummon)
                        {
                            wj.mSummonParent = mSummonParent;
                            wj.mSummonSkillIndex = mSummonSkillIndex;
                        }
                        else
                        {
                            wj.mSummonParent = this;
                            wj.mSummonSkillIndex = GetSkillType(spc);
                        }
                        wj.GetDynamicModel().mHasDiedEffect = false;
                        Singleton<TeamManager>.GetSingleton().AddToTeam(this.mTeam, wj);

                        // Only a WuJiang caster passes on its ParentPlayerGUID; SkillCD compares
                        // this GUID with the main player's to decide whose energy pool pays for
                        // the summon's skills.
                        WuJiang me2 = this as WuJiang;
                        if (me2 != null)
                        {
                            wj.ParentPlayerGUID = me2.ParentPlayerGUID;
                        }
                        // The AI type comes straight from config as an int cast to EAiType, and
                        // Build is skipped if ChangeAI returns null.
                        AiBase ai = wj.ChangeAI((EAiType)spc.iSummonWujiangAI);
                        if (ai != null)
                        {
                            ai.Build(spc, this, spc.mAttackPowerInc_1);
                        }
                    }
                    
                    // The placement centre is the new unit's position when one was created,
                    // otherwise the caster's position, which is always the case on the server
                    // real-PVP path; pos starts at the new unit's position or zero and is passed
                    // by ref to GetAroundRandomPos for the chosen point.
                    Vector3 propos = Vector3.zero;
                    if (wj != null) propos = wj.GetPosition(); else propos = GetDynamicModel().GetTransform().position;
                    Vector3 pos = Vector3.zero;
                    if (wj == null) pos = Vector3.zero; else pos = wj.GetPosition();
                    CommonUtils.GetAroundRandomPos(propos, propos, ref pos, spc.fSummonPosRadiuIn, spc.fSummonPosRadiuOut, 0.6f, GetDynamicModel().GetTransform().forward, spc.fSummonPosRadiuRadio);
                    if(wj != null) wj.SetPosition(pos);
                    // With a message pending, the chosen point is queued as one MsgSummonWJInfo
                    // per summon; otherwise the locally created unit gets its passive skills
                    // initialised here, after it has been placed.
                    if(p != null)
                    {
                        NetProto.MsgSummonWJInfo info = new MsgSummonWJInfo();
                        info.pos = new CCMsgVector3();
                        info.pos.x = pos.x;
                        info.pos.y = pos.y;
                        info.pos.z = pos.z;

                        p.wj_list.Add(info);
                    }
                    else
                    {
                        if(wj != null) wj.InitSkillBeiDong();
                    }
                }
                // All summon positions travel in a single message, sent once after the loop rather
                // than once per summon.
                if(p != null)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSummonWuJiang, p, ENetSession.ENS_C2S);
                }
            }
        }

        public override void Init()
        {
            base.Init();
        }

        /// <summary>
        /// Mirrors the constructor's registrations one for one before the base teardown; Dispose
        /// separately drops the FSM, the sync component and the cooldown array.
        /// </summary>
        public override void Destory( )
        {
            eventReceiver.UnregisterEvent(EEventName.EN_MOVE_CMD);                            
            eventReceiver.UnregisterEvent(EEventName.EN_STOP_MOVE_CMD);                       
            eventReceiver.UnregisterEvent(EEventName.EN_ATTACK_CMD);                       
            eventReceiver.UnregisterEvent(EEventName.EN_BEAT_BACK);                       
            eventReceiver.UnregisterEvent(EEventName.EN_SkillCollisionTarget);                       
            eventReceiver.UnregisterEvent(EEventName.EN_SkillEND_CMD);                       
            eventReceiver.UnregisterEvent(EEventName.EN_Skill_ENABLEBREAK);                       
            eventReceiver.UnregisterEvent(EEventName.EN_Skill_BEBREAK);                       
            eventReceiver.UnregisterEvent(EEventName.EN_UNIT_DISPOSE);                       
            eventReceiver.UnregisterEvent(EEventName.EN_SPEEDTO_ATTACK);
            eventReceiver.UnregisterEvent(EEventName.EN_WARN_SKILLSTART);
            eventReceiver.UnregisterEvent(EEventName.EN_WARN_SKILLEND);
            base.Destory();
        }
        /// <summary>
        /// References are cleared before the base Dispose runs; afterwards GetFSM and AllSkills
        /// return null.
        /// </summary>
        public override void Dispose()
        {
            stateMachine = null;
            realPVPsyncComponent = null;
            mSkillCDs = null;
            base.Dispose();
        }

        /// <summary>
        /// Replaces mAttribute with a fresh PlayerAttribute, so the Attribute property's cast
        /// succeeds, and then computes its values through CalculateAttr.
        /// </summary>
        public override void InitAttribute()
        {
            mAttribute = new PlayerAttribute();
            // 直接使用等级所对应的属性条
            this.CalculateAttr(false, false, true);
        }

        public StateMachine<Player> GetFSM()
        {
            return stateMachine;
        }

        public void MoveDisplace(Vector3 displace)
        {
            controller.MoveByDisplace(displace);
        }

        /// <summary>
        /// The base update and the FSM run every frame, but displacement, movement and rotation are
        /// applied only while mActive. Knock-back and drag-to-front displacements are both fed to
        /// the controller before MoveUpdate, so they join the same frame's move. Rotation is
        /// skipped while mNoRotate or mNoRotateAI is set, but ResetRotateUp still runs.
        /// </summary>
        public override void Update(float fDeltaTime)
        {
            base.Update(fDeltaTime);

            stateMachine.Update(fDeltaTime);

            if (mActive)
            {
                // Each interpolator advances by the frame time, and its displacement is applied
                // only until it reports finished.
                if (beatBackIntpl != null && !beatBackIntpl.isFinished)
                {
                    beatBackIntpl.Interpolate(fDeltaTime);
                    controller.MoveByDisplace(beatBackIntpl.Displace);
                }
                
                if (dragToFrontIntpl != null && !dragToFrontIntpl.isFinished)
                {
                    dragToFrontIntpl.Interpolate(fDeltaTime);
                    controller.MoveByDisplace(dragToFrontIntpl.Displace);
                }

                controller.MoveUpdate(fDeltaTime);
                if (!mNoRotate && !mNoRotateAI)
                {
                    controller.RotateUpdate(fDeltaTime);
                }
                controller.ResetRotateUp();
            }

        }

        /// <summary>
        /// Plays a skill by resource name and returns the FxSkill, or null when FxSkillManager
        /// returns none. Cooldown lookup, target search and turning happen only when mSkillCDs
        /// exists. The cooldown is _skillCD when given, otherwise the first slot whose skill
        /// resource name equals skillName. The effect is played and EN_PLAYER_PLAY_SKILL is posted
        /// on every path, whether or not a cooldown matched.
        /// </summary>
        public FxSkill PlaySkill(string skillName, int level, SkillPhaseType phase, uint skillId, SkillCD _skillCD, bool userAction = false, bool fromRemote = false, int skillGuid = 0)
        {
            SkillPropertyCfg spc = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId);
            bool bFindNormalSkill = false;
            SkillCD skillCD = null;
           
            if (mSkillCDs != null)
            {
                //先找出对应的技能CD
                if (_skillCD != null)
                {
                    skillCD = _skillCD;
                }
                else
                {
                    int count = mSkillCDs.Length;
                    for (int i = 0; i < count; i++)
                    {
                        if (mSkillCDs[i] != null && mSkillCDs[i].Skill.strSkillResName == skillName)
                        {
                            skillCD = mSkillCDs[i];
                            break;
                        }
                    }
                }

                // When no slot matched but the config's skill type is NORMAL, bFindNormalSkill
                // selects the separate normal-attack target search further down.
                if (skillCD == null)
                {
                    if (GetSkillType(spc) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                    {
                        bFindNormalSkill = true;
                    }
                }

                // autoSearchTarget is decided in layers, with later blocks overriding earlier
                // ones: region and team rules first, then the no-joystick rule, then fromRemote,
                // which always disables it.
                bool autoSearchTarget = true;
                // In outdoor, team battle, DuoQi and XIAGU modes the current target is kept unless
                // it is missing, dead or farther than normalSkillAutoDistance, in which case it is
                // cleared and a new search allowed. Example: with a distance of 5, a target 6
                // units away gives 36 > 25 and is dropped.
                if (Region.getCurRegionType() == PublicEnum.ERegionType.ETR_OUTDOOR ||
                    (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController.IsTeam ||
                    Region.getCurRegionType() == PublicEnum.ERegionType.ETR_DuoQi ||
                    Region.getCurRegionType() == PublicEnum.ERegionType.ETR_XIAGU)
                {
                    autoSearchTarget = false;
                    float normalAutoDistance = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance;
                    if (this.Target == null || this.Target.IsDie || (this.GetDynamicModel().GetTransform().position - this.Target.GetDynamicModel().GetTransform().position).sqrMagnitude > normalAutoDistance * normalAutoDistance)
                    {
                        autoSearchTarget = true;
                        this.Target = null;
                    }
                }
                else
                {
                    // Elsewhere, AI-driven or pioneer units keep a live target, but a commander's
                    // own button press still forces a fresh search.
                    if (mAI.Enable || mIsPionner)
                    {
                        if (this.Target != null && !this.Target.IsDie)
                        {
                            autoSearchTarget = false;
                            if (userAction && mIsCommander)
                            {
                                autoSearchTarget = true;
                            }
                        }
                    }
                }

                // Without joystick control the search is forced on, except that an existing target
                // is kept: with AI enabled only while it is alive, and with AI disabled even if it
                // is dead.
                if (!Region.UseYaoGan)
                {
                    autoSearchTarget = true;
                    if (mAI.Enable)
                    {
                        if (this.Target != null && !this.Target.IsDie)
                        {
                            autoSearchTarget = false;
                        }
                    }
                    else
                    {
                        if (this.Target != null)
                        {
                            autoSearchTarget = false;
                        }
                    }
                }

                // 远程模拟释放技能方向无需校正
                if (fromRemote)
                {
                    autoSearchTarget = false;
                }

                // StartCD returns without charging energy or setting the timer when the skill is
                // not ready, yet the skill is still played below.
                if (skillCD != null)
                {
                    skillCD.StartCD();

                    #region 头顶汉化提示
                    // The roll is out of 10000: a hanHuaRatio of 2500 shows the line for rolls 0
                    // to 2499, about 25% of casts.
                    if (spc.strHanhua != null && UnityEngine.Random.Range(0, 10000) < spc.hanHuaRatio)
                    {
                        this.CreateTalkUI(spc.strHanhua, 1.0f);
                    }
                    #endregion

                    // Auto-aim for a matched skill needs bAutoRotation and a permitted search. The
                    // cone is 180 degrees for pioneers, mingJiangSkillAutoAngle for MINJIANG and
                    // WUSHUANG slots and normalSkillAutoAngle otherwise. If nothing lies in the
                    // cone, the search repeats over 360 degrees at the same range, which is passed
                    // squared; an empty result leaves Target unchanged.
                    if (!bFindNormalSkill && skillCD.Skill.bAutoRotation && autoSearchTarget)
                    {
                        float skillAutoAngle = 0;
                        if (mIsPionner)
                        {
                            skillAutoAngle = 180;
                        }
                        else
                        {
                            EUNIT_SKILL_INDEX index = skillCD.SkillIndex;
                            if (index == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG || index == EUNIT_SKILL_INDEX.EUNIT_SKILL_WUSHUANG)
                            {
                                skillAutoAngle = Singleton<GlobalSetup>.GetSingleton().mingJiangSkillAutoAngle;
                            }
                            else
                            {
                                skillAutoAngle = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoAngle;
                            }
                        }
                        float skillAutoDistance = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance;

                        Unit closeObj = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(this, skillAutoAngle, Mathf.Pow(skillAutoDistance, 2), userAction);
                        if (closeObj == null)
                        {
                            closeObj = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(this, 360, Mathf.Pow(skillAutoDistance, 2), userAction);
                        }
                        if (closeObj != null)
                        {
                            this.Target = closeObj;
                        }
                    }
                }

                // 找不到技能用普通攻击
                if (bFindNormalSkill && autoSearchTarget)
                {
                    float skillAutoAngle = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoAngle;
                    float skillAutoDistance = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance;
                    Unit closeObj = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(this, skillAutoAngle, Mathf.Pow(skillAutoDistance, 2), userAction);
                    if (closeObj == null)
                    {
                        closeObj = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(this, 360, Mathf.Pow(skillAutoDistance, 2), userAction);
                    }
                    if (closeObj != null)
                    {
                        this.Target = closeObj;
                    }
                }

                #region 技能转向
                // Only a sending unit turns here, so a receiving real-PVP copy keeps its current
                // facing; a zero offset is skipped because LookRotation needs a non-zero
                // direction.
                if (Target != null && IsRealPVPSender())
                {
                    Vector3 targetPos = Target.GetPosition() - GetPosition();
                    if (targetPos != Vector3.zero)
                    {
                        // In the restricted modes a normal attack always faces the target, while
                        // other skills turn only if the target lies within spc.mSkillAngle degrees
                        // of the current forward. Example: with mSkillAngle 60, a target 45
                        // degrees off causes a turn and one 90 degrees off does not. In all other
                        // modes the unit always faces the target.
                        if (Region.getCurRegionType() == PublicEnum.ERegionType.ETR_OUTDOOR ||
                            (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController.IsTeam ||
                            Region.getCurRegionType() == PublicEnum.ERegionType.ETR_DuoQi ||
                            Region.getCurRegionType() == PublicEnum.ERegionType.ETR_XIAGU)
                        {
                            float angle = Vector3.Angle(GetDynamicModel().GetTransform().forward, targetPos);
                            if (skillCD != null && skillCD.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                            {
                                Quaternion q2 = Quaternion.LookRotation(targetPos);
                                SetRotation(q2);
                            }
                            else if (angle < spc.mSkillAngle)
                            {
                                Quaternion q2 = Quaternion.LookRotation(targetPos);
                                SetRotation(q2);
                            }
                        }
                        else
                        {
                            Quaternion q = Quaternion.LookRotation(targetPos);
                            SetRotation(q);
                        }
                    }
                }
                #endregion
            }

            // Runs even when mSkillCDs is null, and only for the main commander: when TeamManager
            // reports IsJiHuo and AutoChangeTarget for this unit and its JiHuoTarget differs from
            // Target, the team's JiHuo target is set to Target.
            PlayState curPlayState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
            if (curPlayState != null && curPlayState.BattleController != null)
            {
                if (this == curPlayState.BattleController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander))
                {
                    if (Singleton<TeamManager>.GetSingleton().IsJiHuo(this) && Target != null)
                    {
                        //按下技能键，蓄力技能不切换集火目标
                        if (Singleton<TeamManager>.GetSingleton().AutoChangeTarget(this) && Singleton<TeamManager>.GetSingleton().JiHuoTarget(this) != Target)
                        {
                            Singleton<TeamManager>.GetSingleton().SetJiHuoTarget(curPlayState.BattleController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).mTeam, Target);
                        }

                    }
                }
            }

            //如果已经没有需要播放的动作，不用转身
            bool isNeedRotate = true;
            if (Target != null)
            {
                if (Target.GetType() == UnitType.UT_WuJiang || (Target.GetType() == UnitType.UT_Monster && (Target as Monster).Attribute.mMonsterProperty.mBossType > 0))
                {
                    // Against WuJiang or boss monsters, a normal attack that is already close
                    // enough to hit plays without turning. A missing cooldown entry is not treated
                    // as a normal attack.
                    if (skillCD != null && skillCD.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                    {
                        if (ClosedToHitUnit(Target))
                        {
                            isNeedRotate = false;
                        }
                    }
                }
            }

            // Playback speed is GetSkillSpeed() only for a cooldown in the NORMAL slot, and 1
            // otherwise, including when no cooldown matched; isNeedRotate is passed through so a
            // close normal attack plays without turning.
            FxSkill skill = FxSkillManager.Instance().PlaySkill(skillName, 
                1, 
                phase, 
                GetDynamicModel(), 
                null, 
                skillId, 
                skillCD != null && skillCD.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL ? GetSkillSpeed() : 1,
                isNeedRotate);

            if (skill != null)
            {
                // EN_PLAYER_PLAY_SKILL_INFO, carrying the skill ID and this unit, is posted only
                // while the static Unit.mTriggerMark is positive.
                if (Unit.mTriggerMark > 0)
                {
                    Event d = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PLAYER_PLAY_SKILL_INFO);
                    d.AddParam("SkillID", skillId);
                    d.AddParam("Unit", this);
                    Singleton<EventManager>.GetSingleton().PostEvent(d);
                }
                // In server real-PVP the method ends here. The remote flag and GUID are stored on
                // the effect, only casts not from remote may summon, and the no-collision buff and
                // passive triggers below are not applied.
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    skill.fromRemote = fromRemote;
                    skill.mSkillGuid = skillGuid;
                    if(!spc.bSummonByEvent && !fromRemote)
                    {
                        SummonWujiang(spc, skillGuid, !fromRemote);
                    }
                    Event a = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PLAYER_PLAY_SKILL);
                    Singleton<EventManager>.GetSingleton().PostEvent(a);
                    return skill;
                }

                // Offline path: apply the config's no-collision buff, then notify every unit of
                // CREATE_BEGIN_PLAYSKILL with this skill's slot type, then summon unless the
                // config leaves summoning to an event.
                AddNoCollisionBUFF(spc);

                foreach (Unit i in Singleton<UnitManager>.GetSingleton().GetAllUnits().Values)
                {
                    i.OnTrigger(this, null, BEIDONG_CREATE_TYPE.CREATE_BEGIN_PLAYSKILL, GetSkillType(spc));
                }

                if (!spc.bSummonByEvent)
                {
                    SummonWujiang(spc, skillGuid, !fromRemote);
                }
            }
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PLAYER_PLAY_SKILL);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
            return skill;
        }

        /// <summary>
        /// Creates one summon at a server-given position as a receiving copy: its AI is
        /// EAI_REMOTE_SUMMON, its sync component is EST_RECEIVE, and it is registered with
        /// UnitManager under the server's summonWJID. Unlike SummonWujiang it sets no summon
        /// parent, headbar scale or passive skills, and it passes true instead of false as the last
        /// CreateUnit flag.
        /// </summary>
        public void SummonWujiangFromPvPServer(SkillPropertyCfg spc, Vector3 bornPos, int summonWJID)
        {
            if(spc.iSummonWujiangID != 0)
            {
                WuJiang wj = Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(), UnitType.UT_WuJiang, (uint)spc.iSummonWujiangID, bornPos,GetDynamicModel().GetTransform().rotation, 0, NetProto.eFormationJob.EFJ_NONE, true, Attribute.mLevel, true, 0, true) as WuJiang;
                wj.mIsSummon = true;
                wj.GetDynamicModel().mHasDiedEffect = false;
                Singleton<TeamManager>.GetSingleton().AddToTeam(this.mTeam, wj);
                wj.ChangeAI(EAiType.EAI_REMOTE_SUMMON);
                wj.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);

                WuJiang summoner = this as WuJiang;
                if (summoner != null)
                {
                    wj.ParentPlayerGUID = summoner.ParentPlayerGUID;
                }

                Singleton<UnitManager>.GetSingleton().AddSummonedRemoteUnit(summonWJID, wj);
            }
        }

        /// <summary>
        /// Velocity is dir times move speed, or zero when mMoveAble is false, so the length of dir
        /// scales the speed. Rotation follows dir at mRotSpeed, or at speed 0 when mRotAble is
        /// false, and is skipped entirely when canRotate is false or mNoRotate or mNoRotateAI is
        /// set.
        /// </summary>
        public virtual void Move(Vector3 dir, bool canRotate = true)
        {
            if (this.Attribute.mMoveAble)
            {
                controller.MoveByVelocity(dir * (GetMoveSpeed()));
            }
            else
            {
                controller.MoveByVelocity(dir * (0.0f));
            }

            if (!mNoRotate && canRotate && !mNoRotateAI)
            {
                if (Attribute.mRotAble)
                {
                    controller.RotateByDirection(dir, Attribute.mRotSpeed);
                }
                else
                {
                    controller.RotateByDirection(dir, 0.0f);
                }

            }
        }
        public Vector3 MoveForecast(Vector3 displace)
        {
          return controller.MoveForecast(displace);
        }
        /// <summary>
        /// Maps a server fighter state onto the local FSM. Most cases wrap the change in a
        /// temporary EN_REMOTE_STATE_SYN event, pass local as false and hand the event back with
        /// RetreiveEvent right after. Attack runs SkillPlayProcess and only logs any exception
        /// instead of letting it propagate out of this handler. Navigation, Victory and SpeedTo are
        /// ignored.
        /// </summary>
        public override void ChangeStateFromServer(NetProto.CCMsgChangeState data)
        {
            NetProto.E_FIGHTER_STATE type = (NetProto.E_FIGHTER_STATE)data.state_type;
            Event evt = null;
            switch (type)
            {
                case E_FIGHTER_STATE.E_FS_Attack:
                    try
                    {
                        SkillPlayProcess((UInt32)data.skill_info.skill_id);
                    }
                    catch (Exception ex)
                    {
                        Debug.Log(ex.ToString());
                    }
                    break;
                case E_FIGHTER_STATE.E_FS_Idle:
                    // 想释放技能停不下来，屏蔽idle状态接收
                    int curStateType = GetFSM().CurrentState().StateType();
                    if (curStateType == (int)EPlayerState.Skill
                        || curStateType == (int)EPlayerState.SkillMingJiang)
                    {
                        break;
                    }
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                    ChangeState((int)EPlayerState.Idle, evt, false);
                    Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                    break;
                case E_FIGHTER_STATE.E_FS_MingJiang:
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                    ChangeState((int)EPlayerState.SkillMingJiang, evt, false);
                    Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                    break;
                case E_FIGHTER_STATE.E_FS_BeHit:
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                    ChangeState((int)EPlayerState.Hit, evt, false);
                    Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                    break;
                // Posts EN_ABNORMAL_CMD to this unit's own receiver with a SkillName chosen from
                // the action type; an unknown action type posts nothing.
                case E_FIGHTER_STATE.E_FS_Abnormal:
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ABNORMAL_CMD);
                    switch (data.skill_action_type)
                    { 
                        case NetProto.E_SKILL_ACTION_TYPE.E_SAT_Down:
                            evt.AddParam("SkillName", "Down");
                            Singleton<EventManager>.GetSingleton().PostEvent(evt,this.eventReceiver);
                            break;
                        case NetProto.E_SKILL_ACTION_TYPE.E_SAT_Fly:
                            evt.AddParam("SkillName", "Fly");
                            Singleton<EventManager>.GetSingleton().PostEvent(evt,this.eventReceiver);
                            break;
                        case NetProto.E_SKILL_ACTION_TYPE.E_SAT_BeHit:
                            evt.AddParam("SkillName", "BeHit");
                            Singleton<EventManager>.GetSingleton().PostEvent(evt,this.eventReceiver);
                            break;
                        case NetProto.E_SKILL_ACTION_TYPE.E_SAT_Vertigo:
                            evt.AddParam("SkillName", "Vertigo");
                            Singleton<EventManager>.GetSingleton().PostEvent(evt, this.eventReceiver);
                            break;
                        default:
                            break;
                     }
                    break;
                // Vertigo plays the animation directly, without changing the FSM state.
                case E_FIGHTER_STATE.E_FS_Abnormal_Vertigo:
                    this.PlayAction(SKILL_ACTION_TYPE.Vertigo, 1.0f,true);
                    break;
                case E_FIGHTER_STATE.E_FS_BingDong:
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                    ChangeState((int)EPlayerState.BingDong, evt, false);
                    Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                    break;
                case E_FIGHTER_STATE.E_FS_Move:
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                    ChangeState((int)EPlayerState.MoveTo, evt, false);
                    Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                    break;
                // Death is applied only once: HP is forced to 0 and the state is changed only if
                // the FSM is not already Dead.
                case E_FIGHTER_STATE.E_FS_Dead:
                    if (stateMachine.CurrentState().StateType() != (int)EPlayerState.Dead)
                    {
                        evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                        Attribute.mCurHp = 0;
                        ChangeState((int)EPlayerState.Dead, evt, false);
                        Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                    }
                    break;
                // Born is the only case that adds data to the event, passing the server's
                // skill_action_type as skillActionType.
                case E_FIGHTER_STATE.E_FS_Born:
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                    evt.AddParam("skillActionType", data.skill_action_type);
                    ChangeState((int)EPlayerState.Born, evt, false);
                    Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                    break;
                case E_FIGHTER_STATE.E_FS_Fear:
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                    ChangeState((int)EPlayerState.Fear, evt, false);
                    Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                    break;
                case E_FIGHTER_STATE.E_FS_Use:
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                    ChangeState((int)EPlayerState.Use, evt, false);
                    Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                    break;
                case E_FIGHTER_STATE.E_FS_Navigation:
                    break;
                case E_FIGHTER_STATE.E_FS_Victory:
                    break;
                case E_FIGHTER_STATE.E_FS_SpeedTo:
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Every state change, whether local or from the server, goes through the FSM; local
        /// defaults to true for callers on this client.
        /// </summary>
        public override void ChangeState(int stateType, Event evt, bool local = true)
        {
            GetFSM().ChangeState(stateType, evt, local);
        }

        public override void SetActive(bool active)
        {
            base.SetActive(active);
        }

        /// <summary>
        /// Leaves Dead and Idle alone; any other state is moved to Idle with no event.
        /// </summary>
        public override void ResetToIdle()
        {
            EPlayerState curState = (EPlayerState)(GetFSM().CurrentState().StateType());
            if (curState != EPlayerState.Dead
                && curState != EPlayerState.Idle)
            {
                stateMachine.ChangeState((int)EPlayerState.Idle, null);
            }
        }

        /// <summary>
        /// Activates the camera controller of the given type, points it at this unit's transform
        /// and then resets the camera setup; nothing happens if ActiveCtrl returns null.
        /// </summary>
        public void Track(ECameraControlType type = ECameraControlType.ECCT_SMOOTHTRACK)
        {
            CameraController ctrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(type);
            if (ctrl != null)
            {
                ctrl.Init(Singleton<CameraManager>.GetSingleton(), GetDynamicModel().GetTransform());
                Singleton<CameraManager>.GetSingleton().ResetCameraSetup();
            }
        }

        /// <summary>
        /// Initialises the activated controller as a CameraSmoothTrackCtrl with an explicit
        /// position and offset; unlike the other overload it does not reset the camera setup.
        /// </summary>
        public void Track(Vector3 curPos, Vector3 curOffset, ECameraControlType type = ECameraControlType.ECCT_SMOOTHTRACK)
        {
            CameraController ctrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(type);
            if (ctrl != null)
            {
                (ctrl as CameraSmoothTrackCtrl).Init(Singleton<CameraManager>.GetSingleton(), GetDynamicModel().GetTransform(), curPos, curOffset);
            }
        }

        /// <summary>
        /// Always returns a new PlayerHeadImg; when no WuJiang config exists for resID, its fields
        /// keep their default values.
        /// </summary>
        public static PlayerHeadImg GetHeadImg(uint resID)
        {
            PlayerHeadImg ret = new PlayerHeadImg();
            WuJiangPropertyCfg propertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(resID);
            if (propertyCfg != null)
            {
                ret.headImgAltas = propertyCfg.uBigHeadAtalsName;
                ret.headImg = propertyCfg.uBigHeadSpriteName;
            }
            return ret;
        }

        /// <summary>
        /// Same lookup as GetHeadImg, but reads the small-head atlas and sprite names.
        /// </summary>
        public static PlayerHeadImg GetSmallHeadImg(uint resID)
        {
            PlayerHeadImg ret = new PlayerHeadImg();
            WuJiangPropertyCfg propertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(resID);
            if (propertyCfg != null)
            {
                ret.headImgAltas = propertyCfg.uSmallHeadAtalsName;
                ret.headImg = propertyCfg.uSmallHeadSpriteName;
            }
            return ret;
        }

        /// <summary>
        /// The instance forms look up by this unit's ResId.
        /// </summary>
        public PlayerHeadImg GetHeadImg()
        {
            return Player.GetHeadImg(ResId);
        }

        public PlayerHeadImg GetSmallHeadImg()
        {
            return Player.GetSmallHeadImg(ResId);
        }

        public static string GetModelName(uint resID)
        {
            return Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(resID).strModel; ;
        }

        public virtual void RefreshEquipEffect()
        {
        }

        /// <summary>
        /// Returns true once the unit is destroyed or disposed and false otherwise; it reacts to no
        /// event itself.
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            if (mIsDestory || mIsDisposed)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Disposes any existing component before replacing it, so the unit holds at most one. The
        /// new component is always created with UnitType.UT_WuJiang, whatever this unit's type.
        /// </summary>
        public void SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType synType)
        {
            if (this.realPVPsyncComponent != null)
            {
                this.realPVPsyncComponent.Dispose();
            }
            this.realPVPsyncComponent = new RealPVPSynchronousComponent(this,synType,UnitType.UT_WuJiang);

        }

        /// <summary>
        /// IsInAlert reports true for any positive count; the counter starts at 0.
        /// </summary>
        protected int mAlertCount = 0;
        public bool IsInAlert()
        {
            return mAlertCount > 0;
        }


        /// <summary>
        /// Holds one skill slot's runtime state for a WuJiang: the current config, the original it
        /// reverts to, remaining cooldown in the units of Update's deltaTime, a learned flag and an
        /// energy modifier added to the config's cost. Energy checks and charges go to the main
        /// player when the WuJiang's ParentPlayerGUID equals the main player's GUID, and to a
        /// matching MatchPlayer otherwise.
        /// </summary>
        public class SkillCD : ISkillCD
        {
            private SkillPropertyCfg skill;
            private SkillPropertyCfg skillOrignal;
            private WuJiang mWujiang;
            private float timeCD = 0.0f;                        //特定技能的cd时间
            private bool isLearned = false;                     //特定技能的是够学习,防止用来重新处理学习技能
            private bool isChangedSkill = false;                //防止技能变化，而出现动作播放错误
            private bool isChanging = false;
            private EUNIT_SKILL_INDEX skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL;          //当前技能类型

            public static int mUserData = -1;

            Dictionary<int, float> AddedEnergySkillGUID = new Dictionary<int, float>();
            List<int> AddedEnergySkillGUIDList = new List<int>();
            public bool mKillSkillEnergy = false;
            /// <summary>
            /// Added to the config's energy cost by SkillEnergyValue; ModifySkillEnergy either sets
            /// or accumulates it.
            /// </summary>
            public float mEnergyModifyValue = 0.0f;

            /// <summary>
            /// The current and original configs both start as the given skill; isOpen decides
            /// whether the slot counts as learned.
            /// </summary>
            public SkillCD(SkillPropertyCfg skill, WuJiang wujiang, EUNIT_SKILL_INDEX skillindex, bool isOpen = true)
            {
                this.skill = skill;
                this.skillOrignal = skill;
                this.mWujiang = wujiang;
                this.skillIndex = skillindex;
                this.isLearned = isOpen;
            }

            /// <summary>
            /// Swaps to another config by ID while keeping the original for RevertSkill. Raises the
            /// one-shot IsChangedSkill flag, sends EN_CHANGESKILL, then has the owner rebuild its
            /// heal and damage lists, since the new skill may belong to the other list.
            /// </summary>
            public void ChangeSkill(uint skillid)
            {
                skill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillid);
                isChangedSkill = true;
                isChanging = true;

                //技能能量修改事件
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHANGESKILL);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);

                mWujiang.SkillCollection();
            }

            /// <summary>
            /// Restores the original config, raises IsChangedSkill and sends EN_CHANGESKILL; unlike
            /// ChangeSkill it does not call SkillCollection.
            /// </summary>
            public void RevertSkill()
            {
                skill = skillOrignal;
                isChangedSkill = true;
                isChanging = false;

                //技能能量修改事件
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHANGESKILL);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
            }

            /// <summary>
            /// Falls back to the original config whenever the current one is null, for example if
            /// ChangeSkill stored a null lookup result.
            /// </summary>
            public SkillPropertyCfg Skill
            {
                get 
                {
                    if (skill != null)
                    {
                        return skill; 
                    }
                    else
                    {
                        return skillOrignal;
                    }
                }
            }

            public SkillPropertyCfg SkillOrignal
            {
                get { return skillOrignal; }
            }

            public EUNIT_SKILL_INDEX SkillIndex
            {
                get { return skillIndex; }
            }

            /// <summary>
            /// The config cost cast to int, plus the modifier, floored at 0. Example: a cost of 30
            /// with modifier -40 gives 0; with modifier 5.5 it gives 35.5, which StartCD rounds up
            /// to 36 when charging.
            /// </summary>
            public float SkillEnergyValue
            {
                get
                {
                    float value = (int)skill.uEnergyValue + mEnergyModifyValue;
                    if (value < 0)
                    {
                        value = 0;
                    }
                    return value;
                }
            }
            #region 是否可以释放bool

            /// <summary>
            /// Requires the slot to be learned, a current config, a finished cooldown and enough
            /// energy in the owner's pool: the main player when ParentPlayerGUID matches it,
            /// otherwise any MatchPlayer whose TargetGuid equals that GUID. IsChenMo blocks every
            /// slot except NORMAL, death blocks all slots, and the buff prerequisites from
            /// IsNeedBuffIDReady must also hold.
            /// </summary>
            public bool IsReady
            {
                get
                {
                    bool ret = false;
                    if (isLearned && skill != null)
                    {
                        if (mWujiang.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)
                        {
                            if (PlayState.mainPlayer.Attribute.mCurEnergy >= SkillEnergyValue && timeCD <= 0.0f)
                            {
                                ret = true;
                            }
                        }
                        else
                        {
                            for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; ++i)
                            {
                                MatchPlayer mp = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i];
                                if (mp.TargetGuid == mWujiang.ParentPlayerGUID)
                                {

                                    if (mp.Attribute.mCurEnergy >= SkillEnergyValue && timeCD <= 0.0f)
                                    {
                                        ret = true;
                                    }
                                }
                            }
                        }
                    }
                    if (mWujiang.IsChenMo && skillIndex != EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                    {
                        ret = false;
                    }
                    else if (mWujiang.IsDie)
                    {
                        ret = false;
                    }

                    ret &= IsNeedBuffIDReady();

                    return ret;
                }
            }
            /// <summary>
            /// Each mNeedBuffId entry maps a buff ID to a minimum stack level, and every entry
            /// needs at least one matching buff at or above it. Server real-PVP checks the
            /// server-synced buff status, otherwise local Buff objects. An empty map passes and a
            /// null current skill fails. Example: an entry of 101 to 3 passes with any instance of
            /// buff 101 at stack 3 or more and fails with only stack 2 or none.
            /// </summary>
            public bool IsNeedBuffIDReady()
            {
                bool ret = true;
                if (skill == null)
                {
                    return false;
                }
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    foreach (KeyValuePair<int, int> need in skill.mNeedBuffId)
                    {
                        List<NetProto.MsgSyncBuffStatus> ls = mWujiang.GetServerBuffStatus(need.Key);
                        if (ls.Count > 0)
                        {
                            bool ret2 = false;
                            foreach (NetProto.MsgSyncBuffStatus buff in ls)
                            {
                                if (buff.buff_stack_level >= need.Value)
                                {
                                    ret2 = true;
                                }
                            }
                            if (!ret2)
                            {
                                ret = false;
                            }
                        }
                        else
                        {
                            ret = false;
                        }
                    }
                }
                else
                {
                    foreach (KeyValuePair<int, int> need in skill.mNeedBuffId)
                    {
                        List<Buff> ls = mWujiang.GetBuffByResID(need.Key);
                        if (ls.Count > 0)
                        {
                            bool ret2 = false;
                            foreach (Buff buff in ls)
                            {
                                if (buff.mCurrentStack >= need.Value)
                                {
                                    ret2 = true;
                                }
                            }
                            if (!ret2)
                            {
                                ret = false;
                            }
                        }
                        else
                        {
                            ret = false;
                        }
                    }
                }
                return ret;
            }

            public float GetLeftTimeCD
            {
                get { return timeCD; }
            }

            public bool Learned
            {
                set { this.isLearned = value; }
                get { return this.isLearned; }
            }

            /// <summary>
            /// Reading resets the flag, so only the first reader after a change or revert sees
            /// true.
            /// </summary>
            public bool IsChangedSkill
            {
                get
                {
                    bool temp = this.isChangedSkill;
                    this.isChangedSkill = false;  // temp 一次性的.
                    return temp;
                }
            }
            #endregion

            /// <summary>
            /// With the default of -1 it does nothing unless IsReady; otherwise it charges the
            /// rounded-up energy cost, skipped when the cost is 0, and sets the cooldown. A value
            /// of 0 or more skips both the readiness check and the charge and then sets the
            /// cooldown to exactly that value. Any other negative value also skips the check and
            /// the charge but keeps the computed cooldown.
            /// </summary>
            public void StartCD(float value = -1.0f)
            {
                if (!IsReady && value == -1)
                {
                    return;
                }
                if (value == -1 && this.SkillEnergyValue != 0)
                {
                    if (mWujiang == null || mWujiang.ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)
                    {
                        PlayState.mainPlayer.ModifyEnergy(-(float)Math.Ceiling(this.SkillEnergyValue));
                    }
                    else
                    {
                        Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(mWujiang.ParentPlayerGUID).ModifyEnergy(-(float)Math.Ceiling(this.SkillEnergyValue));
                    }
                }

                // Normal attacks scale with attack speed: fCoolDown 1.2 at speed 1.5 gives 0.8; a
                // speed of 0 is treated as 1 so the division stays finite.
                if (skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                {
                    float speed = mWujiang.GetSkillSpeed();
                    if (speed == 0) speed = 1;
                    timeCD = skill.fCoolDown / speed;
                }
                else
                {
                    // Other slots use their own CD modifier. A positive value divides, e.g. 10 /
                    // (1 + 0.25) = 8; zero or a negative value multiplies by (1 - value), e.g.
                    // -0.2 gives 10 * 1.2 = 12. Slots not listed, such as WUSHUANG, keep a
                    // modifier of 0 and the base cooldown.
                    float cdReduce = 0f;
                    switch (skillIndex)
                    {
                        case EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA:
                            cdReduce = mWujiang.GetSkillACDSpeed();
                            break;
                        case EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB:
                            cdReduce = mWujiang.GetSkillBCDSpeed();
                            break;
                        case EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG:
                            cdReduce = mWujiang.GetSkillMINJIANGCDSpeed();
                            break;
                    }
                    if (cdReduce > 0)
                    {
                        timeCD = skill.fCoolDown / (1 + cdReduce);
                    }
                    else
                    {
                        timeCD = skill.fCoolDown * (1 - cdReduce);
                    }
                }
                if (value >= 0)
                {
                    timeCD = value;
                }
            }

            public void ClearCD()
            {
                timeCD = 0;
            }
            /// <summary>
            /// A positive squared maximum range requires a target within it, while zero or less
            /// means unlimited. Example: fMaxCanCastRangeSqr 100 allows targets up to 10 units
            /// away. A missing target fails only when a range is set.
            /// </summary>
            public bool IsCanCastByMaxRange
            {
                get
                {
                    if (skill.fMaxCanCastRangeSqr > 0)
                    {
                        if (mWujiang.Target == null || (mWujiang.GetPosition() - mWujiang.Target.GetPosition()).sqrMagnitude > skill.fMaxCanCastRangeSqr)
                        {
                            // 如果距离大于配置距离不可释放
                            return false;
                        }
                        return true;
                    }
                    return true;
                }
            }

            /// <summary>
            /// Counts the cooldown down by deltaTime and clamps it at 0; while
            /// BaseController.mPauseEnergyDeltaTime is positive the timer does not move.
            /// </summary>
            public void Update(float deltaTime)
            {
                //暂停
                if (BaseController.mPauseEnergyDeltaTime > 0)
                {
                    deltaTime = 0;
                }

                if (timeCD > 0)
                {
                    timeCD -= deltaTime;
                    if (timeCD <= 0)
                    {
                        this.timeCD = 0;
                    }
                }
            }

            /// <summary>
            /// Adds only to a running cooldown, so a finished cooldown is not restarted; the result
            /// is clamped at 0, so a large negative modify simply ends it.
            /// </summary>
            public void ModifySkillCD(float modify)
            {
                if (timeCD > 0)
                {
                    timeCD += modify;
                }
                timeCD = Math.Max(timeCD, 0);
            }

            /// <summary>
            /// set replaces the modifier and otherwise the value accumulates; either way
            /// EN_Battle_MingJiangEnergyModify is posted, whatever this slot's index.
            /// </summary>
            public void ModifySkillEnergy(float modify, bool set = false)
            {
                if (set)
                {
                    mEnergyModifyValue = modify;
                }
                else
                {
                    mEnergyModifyValue += modify;
                }

                //技能能量修改事件
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_MingJiangEnergyModify);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }
    }
}
