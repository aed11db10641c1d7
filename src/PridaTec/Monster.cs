/*
 * Runs one monster unit on top of Unit: it reacts to game events, tracks its skills and picks
 * targets for its AI. The constructor registers the event names the monster listens to, builds a
 * StateMachine<Monster> and adds the monster to MONSTER_TEAM_1. InitAttribute fills Attribute and
 * the ten-slot mSkillCDs array from config, and Init builds the AI; Init, the AI helpers and
 * SkillCD all read Attribute.mMonsterProperty, which InitAttribute creates. OnEvent passes each
 * event through a chain of filters, resolves skill hits into damage, heals and buffs, and hands
 * whatever is left to the state machine. Update ticks the base unit, the state machine,
 * displacement, cooldowns, ground snapping and the PVP sync component. ChangeStateFromServer turns
 * server state messages into non-local state changes.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

using PublicEnum;

namespace PridaTec
{
    /// <summary>
    /// The mSkillCDs array is indexed by EUNIT_SKILL_INDEX cast to int and sized 10. GetSkill
    /// returns null for any index of 10 or more, so adding a slot value at or above 10 needs both
    /// to change.
    /// </summary>
    [System.Serializable]
    public class Monster : Unit
    {
        /// <summary>
        /// Created in the constructor and filled by MonsterStates.CreateMonsterStates. Dispose sets
        /// it to null, so GetFSM returns null after Dispose.
        /// </summary>
        protected StateMachine<Monster> stateMachine;            // the finite state machine

        /// <summary>
        /// Threshold used by AiAttackDist: a ChaseDist at or below 0.0001 counts as zero.
        /// </summary>
        private static float FLT_EPSILON = 0.0001f;

        /// <summary>
        /// Grows only through AiNeedTime. Only the DeathLastTime setter puts it back, so any reset
        /// has to go through that property.
        /// </summary>
        private float m_DeathLastTime; // 
        /// <summary>
        /// Set to Time.time whenever PlayBeHitEffect sends an EN_BEHIT event.
        /// </summary>
        private float m_BehitTime;
        /// <summary>
        /// Zero means no hit has been taken yet. PlayBeHitEffect stamps Time.time here on the first
        /// hit, and the BeHitLastTime window is measured from that moment.
        /// </summary>
        public float mCanBehitBeginTime;
        /// <summary>
        /// Stays -1 unless the constructor receives a server id.
        /// </summary>
        public int mSycServerID = -1;

        /// <summary>
        /// A null entry means no skill is configured for that slot. InitAttribute fills the slots,
        /// and Update ticks every non-null entry.
        /// </summary>
        public SkillCD[] mSkillCDs;                      // 技能CD列表
        /// <summary>
        /// Chosen by AiRandomSkill or AiSpecialSkill and cleared by UseSkill. PlaySkill starts this
        /// entry's cooldown when the played skill id matches it.
        /// </summary>
        public SkillCD mCurSkill = null;                    // 当前技能

        /// <summary>
        /// Starts at -1, so a new monster counts as not attacking. Only the AttackInterval property
        /// reads or writes it here.
        /// </summary>
        private float m_AttackInterval = -1;            // 攻击间隔时间  表示正在攻击，小于0表示不在攻击

        /// <summary>
        /// Reused as the raycast output by the ground snap in Update, so no value survives between
        /// frames.
        /// </summary>
        private RaycastHit mHit;

        public bool mSelfExplode;

        /// <summary>
        /// Created in Init only when IsTouMu is set. Destory returns it to ParticlePoolManager.
        /// </summary>
        public PreParticleGameObject mTouMuEffect = null;

        public bool mSendNavigationToPosDis = false;

        public System.Collections.Generic.Dictionary<BuffElement, float> mBuffAddEnergyRatio = new System.Collections.Generic.Dictionary<BuffElement, float>();

        private List<Buff> tempBuffs = new List<Buff>();

        public float mfProgressForBreak = -1;

        /// <summary>
        /// Counts ground-snap failures in outdoor battles. A successful snap does not clear it, so
        /// failures add up until the count passes 50 and it is set back to 0.
        /// </summary>
        private int mTieDiOutNumber = 0;

        /// <summary>
        /// Position stored at the last successful ground snap. Update only probes the ground once
        /// the monster is more than 1 unit from it (sqrMagnitude &gt; 1).
        /// </summary>
        private Vector3 mLastPos = Vector3.zero;

        /// <summary>
        /// Compared with the exclusion list in FindTarget and with the id in
        /// FindSpeicalMonsterTarget. In XIAGU battles, the values 100 and 200 enable the branch
        /// that targets by skill hit range.
        /// </summary>
        public int mGKGlobalID = -1;

        protected SynchronousComponent syncComponent = null;

        /// <summary>
        /// Built by SetPVPSyncComponent, ticked at the end of Update unless isInChangeRegion is
        /// set, and set to null in Dispose.
        /// </summary>
        protected RealPVPSynchronousComponent realPVPsyncComponent = null;

        /// <summary>
        /// The base Unit is constructed first, so eventReceiver and the model exist before the
        /// registrations and the state machine below. Every monster joins MONSTER_TEAM_1 here,
        /// including summons, which SummonWujiang then adds to the summoner's team as well.
        /// </summary>
        public Monster(int id, FxDynamicModel model, uint resId, int sycServerID = -1)
            : base(id, model, resId)
        {
            // These eight names must stay identical to the eight UnregisterEvent calls in Destory.
            // A name registered here but missing there would stay registered after the monster is
            // destroyed.
            eventReceiver.RegisterEvent(EEventName.EN_MOVE_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_ATTACK_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_STOP_MOVE_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_BEAT_BACK);
            eventReceiver.RegisterEvent(EEventName.EN_SkillEND_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_SkillCollisionTarget);
            eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.RegisterEvent(EEventName.EN_MONSTER_DIED);

            // The machine must exist before CreateMonsterStates adds the monster states to it.
            stateMachine = new StateMachine<Monster>(this);
            MonsterStates.CreateMonsterStates(stateMachine);

            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MONSTER_TEAM_1, this, true);

            mAIFactory = new AiMonsterFactroy();
            // The spawn position is captured from the model transform at construction, before any
            // movement.
            mOrignalPosition = model.GetTransform().position;

            mSycServerID = sycServerID;
        }

        ~Monster()
        {

        }

        #region Unit Overrides
        /// <summary>
        /// Reports only the MINJIANG slot's energy. It returns 0 when that slot is empty or
        /// mSkillCDs has not been allocated, because GetSkill then returns null.
        /// </summary>
        public override float GetEnergy()
        {
            SkillCD minjiangSkill = GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as SkillCD;
            if (minjiangSkill != null)
            {
                return minjiangSkill.GetEnergy();
            }
            return 0;
        }

        /////////////////////////////////////
        // 初始化支持
        public override void Init()
        {
            // base.Init runs before AiBuild, and AiBuild reads Attribute.mMonsterProperty.mAIType,
            // so Attribute must already be set when Init is called.
            base.Init();

            AiBuild();    // 构造ai

            if (Attribute.mMonsterProperty.IsTouMu)
            {
                mTouMuEffect = FxEffectManager.Instance().CreateTouMuEffectToGameObj(GetDynamicModel().GetGameObject());
            }

            // When mIsBeAttackByWJ is set, the monster is made untargetable, so FindTarget and
            // FindSpeicalMonsterTarget skip it.
            if(Attribute.mMonsterProperty.mIsBeAttackByWJ)
            {
                mCanBeTarget = false;
            }
        }

        /// <summary>
        /// Releases the pooled effect and unregisters events before base.Destory, so this monster's
        /// cleanup finishes while the base unit is still intact.
        /// </summary>
        public override void Destory()
        {
            if(mTouMuEffect != null)
            {
                // The reference is set to null right after the effect goes back to the pool, so a
                // second Destory does not return the same particle object twice.
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mTouMuEffect.ParticleGO, false);
                mTouMuEffect = null;
            }

            eventReceiver.UnregisterEvent(EEventName.EN_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_ATTACK_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_STOP_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_BEAT_BACK);
            eventReceiver.UnregisterEvent(EEventName.EN_SkillEND_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_SkillCollisionTarget);
            eventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.UnregisterEvent(EEventName.EN_MONSTER_DIED);

            tempBuffs.Clear();

            base.Destory();
        }

        public override void Dispose()
        {
            // Drops this monster's references before base.Dispose. After Dispose, GetFSM and
            // GetSkill return null, and OnEvent refuses events once mIsDisposed is set.
            mParentRegionMonster = null;
            stateMachine = null;
            realPVPsyncComponent = null;
            mSkillCDs = null;
            mCurSkill = null;
            base.Dispose();
        }

        #endregion

        /////////////////////////////////////
        // 初始化属性
        public override void InitAttribute()
        {
            // The attribute is built from the config entry keyed by ResId. This override of
            // CalculateAttr ignores its three flags, copies the base stats and sets current HP to
            // max HP.
            mAttribute = new MonsterAttribute(Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(ResId));
            CalculateAttr(false, false, true);

            // The array is allocated only once. Calling InitAttribute again overwrites the slots
            // that are configured and leaves any other slots as they were.
            if (mSkillCDs == null)
            {
                mSkillCDs = new SkillCD[10];
            }

            SkillPropertyCfg skillCfg = null;
            // A skill id of 0 means the slot has no skill. A non-zero id with no config entry also
            // leaves the slot empty, because skillCfg stays null. The same pattern repeats for
            // each slot below.
            skillCfg = (Attribute.mMonsterProperty.uLianxuSkill != 0) ? Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Attribute.mMonsterProperty.uLianxuSkill) : null;
            if (skillCfg != null)
            {
                mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL] = new SkillCD(skillCfg, this, EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL);
            }

            skillCfg = (Attribute.mMonsterProperty.uSpellSkill1 != 0) ? Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Attribute.mMonsterProperty.uSpellSkill1) : null;
            if (skillCfg != null)
            {
                mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA] = new SkillCD(skillCfg, this, EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA);
            }

            skillCfg = (Attribute.mMonsterProperty.uSpellSkill2 != 0) ? Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Attribute.mMonsterProperty.uSpellSkill2) : null;
            if (skillCfg != null)
            {
                mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB] = new SkillCD(skillCfg, this, EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB);
            }

            skillCfg = (Attribute.mMonsterProperty.uSkillMingJiang != 0) ? Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Attribute.mMonsterProperty.uSkillMingJiang) : null;
            if (skillCfg != null)
            {
                mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG] = new SkillCD(skillCfg, this, EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
                // The MINJIANG slot starts with StartEnergy. Both ratio fields get EnergyIncRatio,
                // so mOriEnergyIncRatio keeps the config value while UpdateEnergyIncRatio later
                // changes only mEnergyIncRatio.
                mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG].mCurSkillEnergy = Attribute.mMonsterProperty.StartEnergy;
                (mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG] as SkillCD).mEnergyIncRatio = 
                    (mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG] as SkillCD).mOriEnergyIncRatio = Attribute.mMonsterProperty.EnergyIncRatio;
            }

            skillCfg = (Attribute.mMonsterProperty.mDeadSkill != 0) ? Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Attribute.mMonsterProperty.mDeadSkill) : null;
            if (skillCfg != null)
            {
                mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL] = new SkillCD(skillCfg, this, EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL);
            }

            skillCfg = (Attribute.mMonsterProperty.uComeSkill != 0) ? Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Attribute.mMonsterProperty.uComeSkill) : null;
            if (skillCfg != null)
            {
                mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_COMESKILL] = new SkillCD(skillCfg, this, EUNIT_SKILL_INDEX.EUNIT_SKILL_COMESKILL);
            }

            // InitSkillBeiDong runs here only while mIsReadyController is false. Otherwise the
            // BeiDong skills are created only by a separate call of the public InitSkillBeiDong.
            if(!GameManager.GetSingleton().mIsReadyController)
            {
                InitSkillBeiDong();
            }
        }

        /// <summary>
        /// Does nothing in server real PVP. Otherwise it creates the two monster-level BeiDong
        /// skills under the BEIDONG index, then, for each filled slot, the BeiDong skills listed on
        /// that slot's skill under the slot's own index. It reads mSkillCDs.Length, so the array
        /// must already be allocated by InitAttribute.
        /// </summary>
        public override void InitSkillBeiDong()
        {
            if(!GameManager.GetSingleton().IsServerRealPVP)
            {
                if (Attribute.mMonsterProperty.uSkillBeiDong1 != 0)
                {
                    CreateBeiDong(Attribute.mMonsterProperty.uSkillBeiDong1, EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG);
                }
                if (Attribute.mMonsterProperty.uSkillBeiDong2 != 0)
                {
                    CreateBeiDong(Attribute.mMonsterProperty.uSkillBeiDong2, EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG);
                }

                for (int i = 0; i < mSkillCDs.Length; ++i)
                {
                    // Null slots are skipped before Skill is read; ids of 0 in the list are
                    // skipped below.
                    if (mSkillCDs[i] == null || mSkillCDs[i].Skill.uSkillBeiDongSkillIDs.Count == 0)
                    {
                        continue;
                    }
                    foreach (uint beidongSkillID in mSkillCDs[i].Skill.uSkillBeiDongSkillIDs)
                    {
                        if (beidongSkillID == 0)
                        {
                            continue;
                        }
                        CreateBeiDong(beidongSkillID, mSkillCDs[i].SkillIndex);
                    }
                }
            }
        }

        /////////////////////////////////////
        // 状态机
        public StateMachine<Monster> GetFSM()  
        {
            return stateMachine;
        }
        /// <summary>
        /// Maps the server state onto a state machine change with local set to false. Most cases
        /// create a pooled EN_REMOTE_STATE_SYN event, pass it to ChangeState and hand it back
        /// through RetreiveEvent right after, so states should use it only during the transition.
        /// </summary>
        public override void ChangeStateFromServer(NetProto.CCMsgChangeState data)
        {
            NetProto.E_MONSTER_STATE monsterState = (NetProto.E_MONSTER_STATE)data.state_type;
            
            Event evt = null;

            switch (monsterState)
            {
            case NetProto.E_MONSTER_STATE.E_MS_Idle:
                // A remote Idle is dropped while the monster is in Attack, so an attack in
                // progress is not cut short by it.
                if (GetFSM().CurrentState().StateType() == (int)EMonsterState.Attack)
                {
                    return;
                }
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                ChangeState((int)EMonsterState.Idle, evt, false);
                Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                break;
            case NetProto.E_MONSTER_STATE.E_MS_Attack:
                // If the skill config or its slot lookup throws, for example because GetSkillType
                // dereferences a null config, the exception is logged and the state does not
                // change.
                try
                {
                    SkillPropertyCfg spc = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)data.skill_info.skill_id);
                    ISkillCD skillCD = GetSkill(GetSkillType(spc));
                    
                    evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                    evt.AddParam("SkillPropertyCfg", spc);
                    evt.AddParam("UserAction", true);
                    evt.AddParam("SkillCD", skillCD);
                    ChangeState((int)EMonsterState.Attack, evt, false);
                    Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                }
                catch (Exception e)
                {
                    Debug.Log(e.ToString());
                }
               
                break;
            case NetProto.E_MONSTER_STATE.E_MS_BeHit:
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                ChangeState((int)EMonsterState.BeHit, evt, false);
                Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                break;
            case NetProto.E_MONSTER_STATE.E_MS_Dead:
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                // The attacker parameter is added only when the unit is known. HP is forced to 0
                // before entering Dead, so the dead state sees the monster with no HP.
                Unit attacker = PlayState.GetUnit(data.attacker);
                if (attacker != null)
                {
                    evt.AddParam("attacker", attacker);
                }
                Attribute.mCurHp = 0;
                ChangeState((int)EMonsterState.Dead, evt, false);
                Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                break;
            case NetProto.E_MONSTER_STATE.E_MS_KnockDown:
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                ChangeState((int)EMonsterState.KnockDown, evt, false);
                Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                break;
            case NetProto.E_MONSTER_STATE.E_MS_Move:                
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                evt.AddParam("skillName", data.skill_action_type);
                ChangeState((int)EMonsterState.Move, evt, false);
                Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                break;
            // Chase and NavigationToPos from the server cause no local change.
            case NetProto.E_MONSTER_STATE.E_MS_Chase:
            case NetProto.E_MONSTER_STATE.E_MS_NavigationToPos:
                break;
            // Posts EN_ABNORMAL_CMD to this monster's own receiver, with SkillName chosen from the
            // action type. For the four listed action types the event is posted; for any other
            // type it is created and not posted.
            case NetProto.E_MONSTER_STATE.E_MS_Abnormal:
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ABNORMAL_CMD);
                switch (data.skill_action_type)
                {
                    case NetProto.E_SKILL_ACTION_TYPE.E_SAT_Down:
                        evt.AddParam("SkillName", "Down");
                        Singleton<EventManager>.GetSingleton().PostEvent(evt, eventReceiver);
                        break;
                    case NetProto.E_SKILL_ACTION_TYPE.E_SAT_Fly:
                        evt.AddParam("SkillName", "Fly");
                        Singleton<EventManager>.GetSingleton().PostEvent(evt, eventReceiver);
                        break;
                    case NetProto.E_SKILL_ACTION_TYPE.E_SAT_BeHit:
                        evt.AddParam("SkillName", "BeHit");
                        Singleton<EventManager>.GetSingleton().PostEvent(evt, eventReceiver);
                        break;
                    case NetProto.E_SKILL_ACTION_TYPE.E_SAT_Vertigo:
                        evt.AddParam("SkillName", "Vertigo");
                        Singleton<EventManager>.GetSingleton().PostEvent(evt, eventReceiver);
                        break;
                }
                break;
            case NetProto.E_MONSTER_STATE.E_MS_Abnormal_Vertigo:
                // Vertigo plays the action directly for 1 second without a state change.
                PlayAction(SKILL_ACTION_TYPE.Vertigo, 1f);
                break;
            case NetProto.E_MONSTER_STATE.E_MS_WuDi:
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                ChangeState((int)EMonsterState.WuDi, evt, false);
                Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                break;
            case NetProto.E_MONSTER_STATE.E_MS_Fear:
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                ChangeState((int)EMonsterState.Fear, evt, false);
                Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                break;
            case NetProto.E_MONSTER_STATE.E_MS_Come:
                // E_MS_Come only logs an error and changes nothing.
                Debug.LogError("NetProto.E_MONSTER_STATE.E_MS_Come");
                break;
            case NetProto.E_MONSTER_STATE.E_MS_BingDong:
                evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
                ChangeState((int)EMonsterState.BingDong, evt, false);
                Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
                break;
            }
        }

        /// <summary>
        /// Returns when the skill has no summon (spc is null or sSummonMonsterID is "0") or when
        /// the monster config is missing. Outside real PVP it creates uSummonWujiangCount units
        /// locally. In real PVP with local set, it creates none and sends one summon message
        /// listing a position per summon. In real PVP without local, it only works out positions.
        /// </summary>
        public override void SummonWujiang(SkillPropertyCfg spc, int skillGuid, bool local)
        {
            if (spc == null || "0" == spc.sSummonMonsterID)
                return;

            MonsterPropertyCfg mpc = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(spc.sSummonMonsterID, true);
            if (mpc == null)
            {
                return;
            }

            NetProto.CCMsgSummonWJ summonMsg = null;
            if (GameManager.GetSingleton().IsServerRealPVP && local)
            {
                summonMsg = new NetProto.CCMsgSummonWJ();
                summonMsg.source = Skill.FillMessageData(this);
                summonMsg.is_wj = false;
                summonMsg.skill = new NetProto.CCMsgSkillInfo();
                summonMsg.skill.skill_id = (int)spc.uId;
                summonMsg.skill.skill_guid = skillGuid;
                summonMsg.main_player_guid = PlayState.mainPlayer.Attribute.mGuid;
            }
            List<Vector3> summonPos = new List<Vector3>();
            for (int i = 0; i < spc.uSummonWujiangCount; ++i)
            {
                Monster summonMonster = null;

                if(!GameManager.GetSingleton().IsServerRealPVP)
                {
                    // The summon flag is raised only around this one CreateUnit call and lowered
                    // right after, so later unit creation is not marked as a summon.
                    Singleton<UnitManager>.GetSingleton().thisCreateUnitIsSummon = true;
                    summonMonster =
                        Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(), UnitType.UT_Monster, mpc.ID,
                            GetDynamicModel().GetTransform().position, GetDynamicModel().GetTransform().rotation, 0, NetProto.eFormationJob.EFJ_NONE,
                            true, Attribute.mLevel, true) as Monster;
                    Singleton<UnitManager>.GetSingleton().thisCreateUnitIsSummon = false;
                    // Summons get a half-size head bar, a link back to this monster and the slot
                    // index of the summoning skill, and their model skips the died effect.
                    summonMonster.mIsSummon = true;
                    summonMonster.SetHeadbarScale(0.5f);

                    summonMonster.mSummonParent = this;
                    summonMonster.mSummonSkillIndex = GetSkillType(spc);
                    summonMonster.mIsSpecialSummon = spc.mIsSpecialSummon;
                    summonMonster.GetDynamicModel().mHasDiedEffect = false;

                    // Adds the summon to this monster's team on top of the MONSTER_TEAM_1
                    // membership from its own constructor.
                    Singleton<TeamManager>.GetSingleton().AddToTeam(mTeam, summonMonster, false);
                    AiBase summonMonsterAI = summonMonster.GetAI();
                    if (summonMonsterAI != null)
                    {
                        summonMonsterAI.Build(spc, this, spc.mAttackPowerInc_1);
                    }
                    // Summons are registered with the parent wave only when this monster belongs
                    // to a region monster.
                    if (mParentRegionMonster != null)
                    {
                        mParentRegionMonster.mParentMonsterWave.AddSummonMonster(summonMonster);
                    }
                }

                // Without a local unit (real PVP), positions are taken around the summoner.
                // Otherwise they are taken around the freshly created summon.
                Vector3 source = (summonMonster == null ? this.GetDynamicModel().GetTransform().position : summonMonster.GetPosition());

                Vector3 bornPos = (summonMonster == null ? new Vector3() : summonMonster.GetPosition());
                // Fills bornPos with a random point around source, using the skill's inner and
                // outer radius and ratio, relative to this monster's forward direction.
                CommonUtils.GetAroundRandomPos(source, source, ref bornPos,
                    spc.fSummonPosRadiuIn, spc.fSummonPosRadiuOut, 0.6f, GetDynamicModel().GetTransform().forward, spc.fSummonPosRadiuRadio);
                // Up to ten tries to space summons apart. A candidate is accepted when ANY
                // recorded position is more than √2 away (sqrMagnitude > 2), not all of them. With
                // an empty list the candidate is recorded without a break, so the next pass
                // compares bornPos with itself, rerolls, and the first summon ends at a later
                // candidate. After ten rejections, the last reroll is used as is and not recorded.
                for (int loop = 0; loop < 10; ++loop)
                {
                    if (summonPos.Count > 0)
                    {
                        // Example: with recorded points (0,0,0) and (3,0,0), the candidate (1,0,0)
                        // has squared distances 1 and 4; the second is above 2, so it is accepted.
                        if (summonPos.Exists(x => (x - bornPos).sqrMagnitude > 2))
                        {
                            summonPos.Add(bornPos);
                            break;
                        }
                        else
                        {
                            CommonUtils.GetAroundRandomPos(source, source, ref bornPos,
                            spc.fSummonPosRadiuIn, spc.fSummonPosRadiuOut, 0.6f, GetDynamicModel().GetTransform().forward, spc.fSummonPosRadiuRadio);
                        }
                    }
                    else
                    {
                        summonPos.Add(bornPos);
                    }
                }

                if(summonMonster != null)
                {
                    // Only locally created units are moved. In real PVP the position goes into the
                    // message instead.
                    summonMonster.SetPosition(bornPos);
                }

                if(summonMsg != null)
                {
                    NetProto.MsgSummonWJInfo summonInfo = new NetProto.MsgSummonWJInfo();
                    summonInfo.pos = new NetProto.CCMsgVector3();
                    summonInfo.pos.x = bornPos.x;
                    summonInfo.pos.y = bornPos.y;
                    summonInfo.pos.z = bornPos.z;
                    summonMsg.wj_list.Add(summonInfo);
                }
            }

            if(summonMsg != null)
            {
                // A single message carries all summon positions and is sent after the loop.
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSummonWuJiang, summonMsg, ENetSession.ENS_C2S);
            }
        }

        /// <summary>
        /// local defaults to true. The server-driven paths pass false so the state machine can tell
        /// remote transitions apart.
        /// </summary>
        public override void ChangeState(int stateType, Event evt, bool local = true)
        {
            GetFSM().ChangeState(stateType, evt, local);
        }

        /// <summary>
        /// Does nothing in Abnormal or Idle. Otherwise it forces Idle locally, with no event.
        /// </summary>
        public override void ResetToIdle()
        {
            EMonsterState s = (EMonsterState)(GetFSM().CurrentState().StateType());
            if (s != EMonsterState.Abnormal && s != EMonsterState.Idle)
            {
                stateMachine.ChangeState((int)EMonsterState.Idle, null, true);
            }
        }

        /// <summary>
        /// Checks run in a fixed order: destroyed or disposed, buff all-event on collisions, events
        /// for another unit, AI veto, death broadcasts, buff pre-event, beat-back, buff clearing,
        /// drag, then the WuDi and MianYiShouKong gates, collision resolution, buff post-event, and
        /// finally the state machine. A gate that blocks the event returns false; every other early
        /// exit returns true. Moving a check changes which events reach the later steps.
        /// </summary>
        public override bool OnEvent(Event evt)
        {
            if (mIsDestory || mIsDisposed)
            {
                return true;
            }
            // On a skill collision, BuffManager can consume the event before anything else runs,
            // even before the check that the event targets this unit.
            if (evt.GetName() == EEventName.EN_SkillCollisionTarget && Singleton<BuffManager>.GetSingleton().BuffAllEvent(evt, this))// 某些BUFF回根据一些条件来终止技能位置移动
            {
                return true;
            }

            // Events that carry a "unit" parameter for a different unit are treated as handled and
            // ignored.
            if (evt.HasParam("unit") && evt.GetParam("unit") != this)
            {
                return true;
            }

            // The AI can veto any event by returning false from its own OnEvent.
            if (mAI != null)
            {
                if (!mAI.OnEvent(evt))
                {
                    return true;
                }
            }

            // The death of any unit triggers this monster's CREATE_AT_Death BeiDong skills, with
            // the dead unit as target. The event does not reach the state machine.
            if (evt.GetName() == EEventName.EN_WUJIANG_DIED
                    || evt.GetName() == EEventName.EN_MONSTER_DIED)
            {
                Unit deathUnit = evt.GetParam("DeathUnit") as Unit;
                OnTrigger(this, deathUnit, BEIDONG_CREATE_TYPE.CREATE_AT_Death, EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE);
                return true;
            }

            if (evt.GetName() == EEventName.EN_SkillCollisionTarget
               && BuffPreEvent(evt))
            {
                return true;
            }



            // Beat-back is ignored while InWuDi but is still reported as handled.
            if (evt.GetName() == EEventName.EN_BEAT_BACK)
            {
                if (!InWuDi)
                {
                    this.onBeatBack(evt);
                }
                return true;
            }

            if (evt.GetName() == EEventName.EN_CLEAR_BUFF_CMD)
            {
                RemoveAllBuff();
                return true;
            }


            if (evt.GetName() == EEventName.EN_DRAG_TO_FRONT)
            {
                this.onDragToFront(evt);
                return true;
            }

            // EN_DEAD_CMD cancels the beat-back and drag interpolators, then continues so the
            // state machine still receives it.
            if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                beatBackIntpl = null;
                dragToFrontIntpl = null;
            }

            // Heal collisions are found before the gates so that the first two gates can let heals
            // through.
            bool isHeal = false;
            if (evt.GetName() == EEventName.EN_SkillCollisionTarget)//判断技能类型
            {
                this.mCollisionSkill = (Skill)evt.GetParam("Skill");
                if (this.mCollisionSkill != null && this.mCollisionSkill.skillType == SKILL_TYPE.HEAL_SKILL)
                {
                    isHeal = true;
                }
            }

            // First WuDi gate. While the current skill's mInSkillWuDi or the unit's InWuDi is set,
            // non-heal events are blocked unless they are dead, skill-end, attack, MINGJIANG-enter
            // or break-related.
            if ((GetDynamicModel().mCurSkill != null && GetDynamicModel().mCurSkill.mInSkillWuDi || InWuDi)
                && !isHeal
                && evt.GetName() != EEventName.EN_DEAD_CMD
                && evt.GetName() != EEventName.EN_SkillEND_CMD
                && evt.GetName() != EEventName.EN_ATTACK_CMD
                && evt.GetName() != EEventName.EN_ENTER_MINGJIANG
                && evt.GetName() != EEventName.EN_Skill_BEBREAK
                && evt.GetName() != EEventName.EN_Skill_ENABLEBREAK)
            {
                return false;
            }

            // MianYiShouKong gate. It has the same shape as the WuDi gate, but it also lets idle
            // commands and skill collisions through, so hits still resolve below.
            if ((GetDynamicModel().mCurSkill != null && GetDynamicModel().mCurSkill.mInMianYiShouKong || InMianYiShouKong != 0)
                && !isHeal
                && evt.GetName() != EEventName.EN_DEAD_CMD
                && evt.GetName() != EEventName.EN_SkillEND_CMD
                && evt.GetName() != EEventName.EN_IDLE_CMD
                && evt.GetName() != EEventName.EN_SkillCollisionTarget
                && evt.GetName() != EEventName.EN_ATTACK_CMD
                && evt.GetName() != EEventName.EN_ENTER_MINGJIANG
                && evt.GetName() != EEventName.EN_Skill_BEBREAK
                && evt.GetName() != EEventName.EN_Skill_ENABLEBREAK)
            {
                return false;
            }

            // Second WuDi gate. While the unit itself is InWuDi, everything except dead, skill-end
            // and attack is blocked, heals included. Only a skill-level WuDi without unit InWuDi
            // lets heals and break events through.
            if(InWuDi
                && evt.GetName() != EEventName.EN_DEAD_CMD
                && evt.GetName() != EEventName.EN_SkillEND_CMD && evt.GetName() != EEventName.EN_ATTACK_CMD)
            {
                return false;
            }

            // On a PVP client, a collision only retargets toward a non-heal attacker, and not at
            // all for EAI_14 AI. No damage is applied here.
            if (evt.GetName() == EEventName.EN_SkillCollisionTargetForPVPClient)
            {
                this.mCollisionSkill = (Skill)evt.GetParam("Skill");
                Unit srcUnit = mCollisionSkill.User;
                if (srcUnit != null
                    && this.mCollisionSkill.skillType != SKILL_TYPE.HEAL_SKILL
                    && this.GetAI().Type() != EAiType.EAI_14)
                {
                    changeTarget(srcUnit);
                }
            }
            else if (evt.GetName() == EEventName.EN_SkillCollisionTarget)
            {
                this.mCollisionSkill = (Skill)evt.GetParam("Skill");
                Quaternion hitQuaternion = (Quaternion)evt.GetParam("hitQuaternion");
                uint skillId = this.mCollisionSkill.effect.mSkillId;
                String skillName= this.mCollisionSkill.effect.mSkillName;
                int skillGUID = this.mCollisionSkill.effect.mSkillGUID;
                int targetType = (int)this.mCollisionSkill.skillCollisionTargetType;
                bool followUpDamage = (bool)evt.GetParam("FollowUpDamage");
                float damageProportion = this.mCollisionSkill.GetDamageProportion(followUpDamage);
                Unit srcUnit = this.mCollisionSkill.User;
                Unit targetUnit = (Unit)evt.GetParam("unit");
                int instanceID = this.mCollisionSkill.mSelfInstanceId;
                int mID = mCollisionSkill.mId;

                SkillPropertyCfg spc = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId);
                if (spc != null)
                {
                    // Delay from collision creation to now. Example: mCurTime 1.2 with
                    // mUseColCreateTime and mColCreateTime 0.5 gives 0.7. Without the flag the
                    // whole 1.2 is used. Negative values are passed on as 0.
                    float overDelayTime = this.mCollisionSkill.mCurTime - (spc.mUseColCreateTime ? mCollisionSkill.mColCreateTime : 0f);
                    if(srcUnit != null)
                    {
                        EUNIT_SKILL_INDEX skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;
                        switch (spc.fSkillType_1)
                        {
                            case SKILL_TYPE.PHY_SKILL:
                            case SKILL_TYPE.MAG_SKILL:
                            case SKILL_TYPE.POJI_SKILL:
                                this.changeTarget(srcUnit);
                                // mCreatedBuffs is a shared list that is cleared and refilled. It
                                // collects the attacker's CREATE_AT_HIT and the target's
                                // CREATE_AT_BEHIT BeiDong results, and each one gets OnAllEvent
                                // and OnPreEvent before Hurt is called.
                                mCreatedBuffs.Clear();
                                skillIndex = srcUnit != null ? srcUnit.GetSkillType(spc) : EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;
                                mCreatedBuffs.AddRange(srcUnit.OnTrigger(srcUnit, targetUnit, BEIDONG_CREATE_TYPE.CREATE_AT_HIT, skillIndex));
                                mCreatedBuffs.AddRange(targetUnit.OnTrigger(srcUnit, targetUnit, BEIDONG_CREATE_TYPE.CREATE_AT_BEHIT, skillIndex));
                                int mcNum = mCreatedBuffs.Count;
                                for (int i = 0; i < mcNum; ++i)
                                {
                                    mCreatedBuffs[i].OnAllEvent(evt, targetUnit);
                                    mCreatedBuffs[i].OnPreEvent(evt);
                                }
                                if (srcUnit != null && targetUnit != null)
                                    targetUnit.Hurt(srcUnit, skillId, damageProportion, mID, skillIndex, false, "", WAVEHPTYPE.NONE, DAMAGE_TYPE.NONE, false, overDelayTime < 0f ? 0f : overDelayTime);

                                // The static Damage.xixueValue is added to the attacker's HP and
                                // set back to 0 only when the hit came from the NORMAL slot.
                                if(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL == skillIndex && Damage.xixueValue > 0)
                                {
                                    srcUnit.AddHp((int)Damage.xixueValue, srcUnit,EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE,null,true);
                                    Damage.xixueValue = 0;
                                }
                                // Rebound damage is split over the target's rebound buffs in
                                // proportion to each buff's mReboundDamage. Example: buffs of 10
                                // and 20 (total 30) with a rebound of 90 credit 30 and 60. A
                                // summon's share goes to its parent's summon slot. The attacker
                                // then takes the full rebound, and the static value is set to 0.
                                if(Damage.reboundDamageValue > 0)
                                {
                                    float allRebountDamage = targetUnit.Attribute.BuffsReboundDamage;
                                    foreach(UnitAttribute.BuffElement_FightAttri tona in targetUnit.Attribute.BuffsReboundDamageBuffAttrs)
                                    {
                                        float addValue = tona.attri.mReboundDamage/allRebountDamage*Damage.reboundDamageValue;
                                        if (targetUnit != null)
                                        {
                                            if (targetUnit.mIsSummon && targetUnit.mSummonParent != null)
                                            {
                                                targetUnit.mSummonParent.Attribute.AddSkillDamage(targetUnit.mSummonSkillIndex, addValue);
                                            }
                                            else
                                            {
                                                targetUnit.Attribute.AddSkillDamage(tona.element.mParent.mSkillIndex,addValue);
                                            }
                                        }
                                    }
                                    Event buffAddEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
                                    buffAddEvent.AddParam("ATTACKER",targetUnit);
                                    Singleton<EventManager>.GetSingleton().SendEvent(buffAddEvent);
                                    srcUnit.Hurt((int)Damage.reboundDamageValue,targetUnit,EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE,WAVEHPTYPE.NORMALHIT_MAIN, "", true);
                                    Damage.reboundDamageValue = 0;
                                }
                                // On a crit, the attacker's CREATE_AT_CritDamage BeiDong results
                                // are run. If any of them returns false, OnEvent returns at once,
                                // which skips the animation pause, the be-hit effect and the
                                // collision post-event.
                                if (Damage.crited)
                                {
                                    mCreatedBuffs.Clear();
                                    mCreatedBuffs.AddRange(srcUnit.OnTrigger(srcUnit, targetUnit, BEIDONG_CREATE_TYPE.CREATE_AT_CritDamage, skillIndex));
                                    int mcCount = mCreatedBuffs.Count;
                                    for (int i = 0; i < mcCount; ++i)
                                    {
                                        if (!mCreatedBuffs[i].OnAllEvent(evt, targetUnit))
                                        {
                                            return true;
                                        }
                                        if (!mCreatedBuffs[i].OnPreEvent(evt))
                                        {
                                            return true;
                                        }
                                    }
                                }

                                // The hit pause applies only when the skill sets bPauseTime and
                                // the attacker is the main commander. It pauses the attacker's own
                                // animation for commanderPauseTime.
                                if (srcUnit != null && spc.bPauseTime && srcUnit == Singleton<UnitManager>.GetSingleton().GetMainCommander())
                                {
                                    srcUnit.GetDynamicModel().PauseAnimation(Singleton<FightCfg>.GetSingleton().commanderPauseTime);
                                }

                                this.PlayBeHitEffect(skillName, srcUnit, hitQuaternion, skillIndex, followUpDamage);
                                break;
                            case SKILL_TYPE.HEAL_SKILL:
                                if (targetUnit != null && srcUnit != null)
                                {
                                    // Heals go through BeCure, with the slot index taken from the
                                    // healer's own skill mapping.
                                    targetUnit.BeCure(srcUnit, skillId, damageProportion, mID, srcUnit.GetSkillType(spc), overDelayTime < 0f ? 0f : overDelayTime);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }

                // Runs for every locally resolved collision, whatever the skill type, except when
                // the crit branch above returned early.
                this.BuffSkillCollisionTargetPostEvent(evt);
                return true;
            }

            // A buff post-event can consume the event; otherwise the state machine gets the final
            // say.
            if (this.BuffPostEvent(evt))
            {
                return true;
            }

            return stateMachine.HandleEvent(evt);
        }

        /// <summary>
        /// Only monsters whose job type casts to 0 switch targets here. Attackers of the same team,
        /// or that are already the target, are ignored. In Chase, an existing target is replaced
        /// but a null target is never filled. In other states, the target switches only to an
        /// E_HERO attacker, and only when the current target is not E_HERO.
        /// </summary>
        private void changeTarget(Unit srcUnit)
        {
            if((int)GetJobType() != 0)
            {
                return;
            }
            if (srcUnit != null && srcUnit.mTeam != mTeam && this.Target != srcUnit)
            {
                if ((EMonsterState)GetFSM().CurrentState().StateType() == EMonsterState.Chase)
                {
                    if (this.Target != null)
                    {
                        this.Target = srcUnit;
                    }
                }
                else
                {
                    if (this.Target != null && srcUnit.GetWuJiangType() == (uint)NetProto.E_WJ_TYPE.E_HERO && this.Target.GetWuJiangType() != (uint)NetProto.E_WJ_TYPE.E_HERO)
                    {
                        this.Target = srcUnit;
                    }
                }
            }
        }

        /// <summary>
        /// When the current slot's skill id matches, its cooldown starts first, which also spends
        /// energy if the slot is ready. The FX then plays at level 1, with unit skill speed only
        /// for NORMAL-slot skills and 1.0 for everything else.
        /// </summary>
        public FxSkill PlaySkill(string skillName, int level, SkillPhaseType phase, uint skillId, int skillGuid = 0, bool fromRemote = false)
        {
            FxSkill res = null;

            SkillPropertyCfg spc = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId);

            if (mCurSkill != null && mCurSkill.Skill.uId == skillId)
            {
                mCurSkill.StartCD();
                // Random.Range with int bounds returns 0 to 9999. A hanHuaRatio of 2500 therefore
                // shows strHanhua about a quarter of the time, for 1 second.
                if (spc.strHanhua != null && UnityEngine.Random.Range(0, 10000) < spc.hanHuaRatio)
                {
                    CreateTalkUI(spc.strHanhua, 1f);
                }
            }

            res = FxSkillManager.Instance().PlaySkill(skillName, 1, phase, GetDynamicModel(),
                null, skillId, GetSkillType(spc) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL ? GetSkillSpeed() : 1.0f, true, false, true);

            if (res != null)
            {
                // Unit.mTriggerMark above 0 makes every successful cast post an
                // EN_MONSTER_PLAY_SKILL_INFO event.
                if (Unit.mTriggerMark > 0)
                {
                    Event signalEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MONSTER_PLAY_SKILL_INFO);
                    signalEvent.AddParam("MonsterOriName", Attribute.mMonsterProperty.OriName);
                    signalEvent.AddParam("SkillID", skillId);
                    signalEvent.AddParam("Unit", this);
                    Singleton<EventManager>.GetSingleton().PostEvent(signalEvent);
                }

                res.mSkillGuid = skillGuid;
                res.skillIndex = GetSkillType(spc);
                // In real PVP, the cast records fromRemote, summons (as local only when the cast
                // is not remote) unless summoning is event-driven, and returns before the
                // no-collision buff and the begin-play triggers.
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    res.fromRemote = fromRemote;
                    if(!spc.bSummonByEvent)
                    {
                        SummonWujiang(spc, skillGuid, !fromRemote);
                    }
                    return res;
                }
                else
                {
                    AddNoCollisionBUFF(spc);
                }

                BEIDONG_CREATE_TYPE bct = BEIDONG_CREATE_TYPE.CREATE_BEGIN_PLAYSKILL;

                // Every unit known to UnitManager, allies included, gets a CREATE_BEGIN_PLAYSKILL
                // trigger with this monster as source and no target.
                foreach (Unit mTarget in Singleton<UnitManager>.GetSingleton().GetAllUnits().Values)
                {
                    mTarget.OnTrigger(this, null, bct, GetSkillType(spc));
                }

                if (!spc.bSummonByEvent)
                {
                    SummonWujiang(spc, skillGuid, !fromRemote);
                }
            }

            return res;
        }

        /// <summary>
        /// Does nothing when IsMianYiShouShang is non-zero or the unit is InWuDi. Otherwise it may
        /// send a be-hit reaction and then always plays the hit effect phase.
        /// </summary>
        public override void PlayBeHitEffect(String skillName, Unit srcUnit, Quaternion hitQuaternion, EUNIT_SKILL_INDEX skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, bool followUpDamage = false, bool OnlyHitEffect = false, bool fromClient = false)
        {
            if (IsMianYiShouShang != 0 || InWuDi)
            {
                return;
            }

            if(mCanBehitBeginTime == 0)
            {
                mCanBehitBeginTime = Time.time;
            }

            // A reaction needs the BeHitLastTime window to still be open and a roll below
            // BeHitRate out of 10000. Example: BeHitLastTime 5, skill speed 1, first hit at t=10:
            // hits before t=15 can react, and later ones only play the effect.
            if (Attribute.mMonsterProperty.BeHitLastTime > (Time.time-mCanBehitBeginTime)* GetSkillSpeed()
                && UnityEngine.Random.Range(0, 10000) < Attribute.mMonsterProperty.BeHitRate
                && !OnlyHitEffect)
            {   // 被击效果几率随机
                // Attacks interrupt only through the NORMAL slot: while in Attack, a reaction
                // happens only when the running skill is NORMAL.
                if (GetFSM().CurrentState().StateType() != (int)EMonsterState.Attack
                    || (GetDynamicModel().mCurSkill != null && GetDynamicModel().mCurSkill.skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL))
                {
                    m_BehitTime = Time.time;

                    Event beHitEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BEHIT);
                    Singleton<EventManager>.GetSingleton().SendEvent(beHitEvent, eventReceiver);
                }
            }

            // Follow-up damage uses the fsBehit2 phase, and everything else uses fsBehit_2. The
            // attacker's model is passed when there is an attacker.
            FxSkill res = FxSkillManager.Instance().PlaySkill(skillName, 1,
                (followUpDamage ? SkillPhaseType.fsBehit2 : SkillPhaseType.fsBehit_2), GetDynamicModel(),
                srcUnit != null ? srcUnit.GetDynamicModel() : null, 0, 1.0f, true, false, true);
            if (res != null)
            {
                res.mHitEffectQuaternion = hitQuaternion;
                res.skillIndex = skillIndex;
            }

        }

        /////////////////////////////////////////
        // 类别获取
        public override UnitType GetType()
        {
            return UnitType.UT_Monster;
        }

        public override HeroJob GetJobType()
        {
            // Job type comes straight from the monster config, and changeTarget and FindTarget
            // branch on it.
            return Attribute.mMonsterProperty.mJob;
        }

        ///////////////////////////////////////
        // 动作相关
        public void MoveDisplace(Vector3 displace)
        {
            controller.MoveByDisplace(displace);
        }

        /////////////////////////////////////
        // tick
        public override void Update(float fDeltaTime)
        {
            // Order: base update, then the state machine, then, only while active, displacement,
            // movement, rotation, cooldowns and ground snapping. PVP sync runs last, even while
            // inactive.
            base.Update(fDeltaTime);
            stateMachine.Update(fDeltaTime);

            if (mActive)
            {
                // Beat-back and drag each add their own displacement, so both can move the monster
                // in the same frame.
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
                // Rotation is skipped when either mNoRotate or mNoRotateAI is set.
                if (!mNoRotate && !mNoRotateAI)
                {
                    controller.RotateUpdate(fDeltaTime);
                }

                // Cooldowns and energy only advance while the monster is active.
                if (mSkillCDs != null)
                {
                    for (int i = 0; i < mSkillCDs.Length; ++i)
                    {
                        if (mSkillCDs[i] != null)
                        {
                            mSkillCDs[i].Update(fDeltaTime);
                        }
                    }
                }
                // The ground check runs when the monster is alive, more than 1 unit from mLastPos,
                // and a 30-unit downward ray from touchV0 misses GroundColl. A second 3000-unit
                // ray from touchV1 then looks for ground. mLastPos changes only on a snap, so
                // while the short ray keeps hitting, this check repeats every frame.
                if((mLastPos - GetPosition()).sqrMagnitude>1f && !IsInDead && !Physics.Raycast(GetPosition() + touchV0, Vector3.down, out mHit, 30, LayerMask.GetMask("GroundColl")))
                {
                    if (Physics.Raycast(GetPosition() + touchV1, Vector3.down, out mHit, 3000, LayerMask.GetMask("GroundColl")))
                    {

                        mLastPos = GetPosition();
                        // Snaps the monster to 0.2 above the hit point, so the controller starts
                        // just over the ground.
                        mLastPos.y = mHit.point.y + 0.2f;
                        SetPosition(mLastPos);
                        // Passing false re-enables collision between the character controller and
                        // that ground collider.
                        Physics.IgnoreCollision(GetDynamicModel().mPreGameObj.CharacterController, mHit.collider, false);
                    }
                    else
                    {
                        Debug.LogError("Touch floor fail!!! " + GetDynamicModel().mPreGameObj.GameObj.name + " Pos: "+ (GetPosition() + touchV1).ToString());
                        // Assumes the current game state is a PlayState. Only outdoor battles
                        // count failures, and the 51st asks for a reset to the initial position by
                        // server GUID.
                        BattleType battleT = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController.GetType();
                        if (battleT == BattleType.BTTYPE_OUTDOOR)
                        {
                            mTieDiOutNumber++;
                            if(mTieDiOutNumber > 50)
                            {
                                Event reSetEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RESET_TO_INITPOS);
                                reSetEvt.AddParam("GUID", this.GuidFromServer);
                                Singleton<EventManager>.GetSingleton().SendEvent(reSetEvt);
                                mTieDiOutNumber = 0;
                            }
                        }
                    }
                }
            }

            // Sync is paused while the monster is changing region.
            if(!isInChangeRegion && realPVPsyncComponent != null)
            {
                realPVPsyncComponent.Update(fDeltaTime);
            }
        }

        public virtual void Move(Vector3 dir)
        {

        }

        ///////////////////////////////////////
        // 逻辑、表现处理
        //预测移动后位置
        public Vector3 MoveForecast(Vector3 displace)
        {
            return controller.MoveForecast(displace);
        }

        ////////////////////////////////////////
        // AI处理
        
        //构建ai
        private void AiBuild() 
        { 
            // The factory picks the AI from mAIType. AiMonster_2 and AiMonster_3 also take
            // mAIParams after Init; other AI types use Init alone.
            mAI = mAIFactory.CreateAi(Attribute.mMonsterProperty.mAIType);
            mAI.Init(this);
            AiMonster_2 aiBuild2 = mAI as AiMonster_2;
            if (aiBuild2 != null)
            {
                aiBuild2.Build(Attribute.mMonsterProperty.mAIParams);
            }

            AiMonster_3 aiBuild3 = mAI as AiMonster_3;
            if(aiBuild3 != null)
            {
                aiBuild3.Build(Attribute.mMonsterProperty.mAIParams);
            }
        }

        public void AiRotate()
        {
            if (Target != null)
            {
                // The y component is zeroed, so the monster only turns about the vertical axis
                // toward its target.
                Vector3 dir = Target.GetDynamicModel().GetTransform().position - this.GetDynamicModel().GetTransform().position;
                dir.y = 0.0f;
                SetRotation(Quaternion.LookRotation(dir));
            }
        }

        /// <summary>
        /// Adds the frame time and returns true once the total strictly exceeds fTime. Example:
        /// fTime 2 and dt 0.5 give false at 0.5, 1, 1.5 and 2.0, then true at 2.5. It stays true
        /// until DeathLastTime is reset.
        /// </summary>
        public bool AiNeedTime(float fTime, float fDeltaTime)
        {
            m_DeathLastTime += fDeltaTime;
            if (m_DeathLastTime > fTime)
            {
                return true;
            }

            return false;
        }

        public bool AiDistanceThan(float fDist)
        {
            // Compares squared values to avoid a square root: fDist 3 is checked against 9. It
            // returns false when there is no target.
            float sqrDist = fDist * fDist;
            if (Target != null)
            {
                if ((GetDynamicModel().GetTransform().position - Target.GetDynamicModel().GetTransform().position).sqrMagnitude > sqrDist)
                {
                    return true;
                }
            }

            return false;
        }

        //寻找目标
        public void FindTarget(List<int> excludeMonsterGID = null)//参数为空， 即目标不为GK层副本中另一波出生的怪物
        {
            // One pass over nearby units records, by squared distance, the nearest unit overall,
            // the nearest monster and wujiang, and the nearest of each job Fang, FU, Gong and
            // Sang. Candidates must be active, on another team, alive, targetable and within chase
            // distance. The rules below then choose among them.
            Dictionary<int,Unit> aroundUnits = Singleton<UnitManager>.GetSingleton().GetAroundUnit();
            PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;

            float minDistance = float.MaxValue;
            Unit nearestUnit = null;

            float minFangDistance = float.MaxValue;
            float minFuDistance = float.MaxValue;
            float minGongDistance = float.MaxValue;
            float minSangDistance = float.MaxValue;
            Unit fangUnit = null;
            Unit fuUnit = null;
            Unit gongUnit = null;
            Unit sangUnit = null;

            float minMonsterDistance = float.MaxValue;
            float minWujiangDistance = float.MaxValue;
            Unit monsterUnit = null;
            Unit wujiangUnit = null;

            foreach (KeyValuePair<int, Unit> it in aroundUnits)
            {
                if (it.Value.GetActive() && it.Value.mTeam != this.mTeam)
                {
                    if (!it.Value.IsDie && it.Value.mCanBeTarget)
                    {
                        // In XIAGU battles, EAI_14 monsters only consider other monsters.
                        if (playState.BattleController.GetType() == BattleType.BTTYPE_XIAGU && this.GetAI().Type() == EAiType.EAI_14 && it.Value.GetType() != UnitType.UT_Monster)
                        {
                            continue;
                        }

                        // Monsters whose mGKGlobalID is in the exclusion list are skipped. An
                        // empty or null list excludes nothing.
                        if(excludeMonsterGID != null && excludeMonsterGID.Count > 0 && it.Value.GetType() == UnitType.UT_Monster)
                        {
                            bool exclude = false;
                            for (int index = 0; index < excludeMonsterGID.Count; ++index)
                            {
                                if (excludeMonsterGID[index] == (it.Value as Monster).mGKGlobalID)
                                {
                                    exclude = true;
                                    break;
                                }
                            }
                            if (exclude)
                            {
                                continue;
                            }
                        }

                        if (MeetDistanceToChaseUnit(it.Value))
                        {
                            float distance = (it.Value.GetDynamicModel().GetTransform().position - this.GetDynamicModel().GetTransform().position).sqrMagnitude;
                            if (it.Value.GetType() == UnitType.UT_Monster && minMonsterDistance > distance)
                            {
                                minMonsterDistance = distance;
                                monsterUnit = it.Value;
                            }
                            if (it.Value.GetType() == UnitType.UT_WuJiang && minWujiangDistance > distance)
                            {
                                minWujiangDistance = distance;
                                wujiangUnit = it.Value;
                            }
                            if (minDistance > distance)
                            {
                                minDistance = distance;
                                nearestUnit = it.Value;
                            }
                            switch (it.Value.GetJobType())
                            {
                                case HeroJob.HJ_Fang:
                                    if (distance < minFangDistance)
                                    {
                                        fangUnit = it.Value;
                                        minFangDistance = distance;
                                    }
                                    break;
                                case HeroJob.HJ_FU:
                                    if (distance < minFuDistance)
                                    {
                                        fuUnit = it.Value;
                                        minFuDistance = distance;
                                    }
                                    break;
                                case HeroJob.HJ_Gong:
                                    if (distance < minGongDistance)
                                    {
                                        minGongDistance = distance;
                                        gongUnit = it.Value;
                                    }
                                    break;
                                case HeroJob.HJ_Sang:
                                    if (distance < minSangDistance)
                                    {
                                        minSangDistance = distance;
                                        sangUnit = it.Value;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }

            // XIAGU with EAI_14: take the nearest monster if there is one, otherwise keep the
            // current target, and skip the job rules.
            if (playState.BattleController.GetType() == BattleType.BTTYPE_XIAGU && this.GetAI().Type() == EAiType.EAI_14)
            {
                if (monsterUnit != null && monsterUnit.GetActive() && !monsterUnit.IsDie && monsterUnit.mTeam != this.mTeam)
                {
                    this.Target = monsterUnit;
                }
                return;
            }
            else if (playState.BattleController.GetType() == BattleType.BTTYPE_XIAGU)
            {
                // In XIAGU, GK ids 100 and 200 first try the nearest monster, then the nearest
                // wujiang, within the current skill's hit range. This needs mCurSkill; if neither
                // fits, the job rules apply.
                if (mGKGlobalID == 100 || mGKGlobalID == 200)
                {
                    if (monsterUnit != null && mCurSkill != null && this.MeetDistanceToHitUnit(monsterUnit, mCurSkill.Skill) && monsterUnit != null && monsterUnit.GetActive() && !monsterUnit.IsDie && monsterUnit.mTeam != this.mTeam)
                    {
                        this.Target = monsterUnit;
                        return;
                    }

                    if (wujiangUnit != null && mCurSkill != null && this.MeetDistanceToHitUnit(wujiangUnit, mCurSkill.Skill) && wujiangUnit != null && wujiangUnit.GetActive() && !wujiangUnit.IsDie && wujiangUnit.mTeam != this.mTeam)
                    {
                        this.Target = wujiangUnit;
                        return;
                    }
                }
            }

            // A target is valid when it is non-null, active, alive and on another team. HJ_None
            // keeps a valid target and otherwise takes the nearest unit, which may be null. Jobs
            // not listed leave Target unchanged.
            switch (GetJobType())
            {
                case HeroJob.HJ_None:
                    {
                        if (this.Target == null || !this.Target.GetActive() || this.Target.IsDie || this.Target.mTeam == this.mTeam)
                        {
                            this.Target = nearestUnit;
                        }
                    }
                    break;
                // Fang and Gong keep a valid Fang target. Otherwise they take the nearest Fang,
                // then keep any valid target, then fall back to the nearest unit. Example: a Gong
                // monster aiming at a valid FU unit switches as soon as a Fang unit is in range.
                case HeroJob.HJ_Fang:
                    if (this.Target != null && this.Target.GetActive() && !this.Target.IsDie && this.Target.mTeam != this.mTeam && this.Target.GetJobType() == HeroJob.HJ_Fang)
                    {
                    }
                    else
                    {
                        if (fangUnit != null)
                        {
                            this.Target = fangUnit;
                        }
                        else if (this.Target != null && this.Target.GetActive() && !this.Target.IsDie && this.Target.mTeam != this.mTeam)
                        {
                        }
                        else
                        {
                            this.Target = nearestUnit;
                        }
                    }
                    break;
                // FU keeps any valid target and otherwise takes the nearest unit.
                case HeroJob.HJ_FU:
                    if (this.Target != null && this.Target.GetActive() && !this.Target.IsDie && this.Target.mTeam != this.mTeam)
                    {
                    }
                    else
                    {
                        this.Target = nearestUnit;
                    }
                    break;
                case HeroJob.HJ_Gong:
                    if (this.Target != null && this.Target.GetActive() && !this.Target.IsDie && this.Target.mTeam != this.mTeam && this.Target.GetJobType() == HeroJob.HJ_Fang)
                    {
                    }
                    else
                    {
                        if (fangUnit != null)
                        {
                            this.Target = fangUnit;
                        }
                        else if (this.Target != null && this.Target.GetActive() && !this.Target.IsDie && this.Target.mTeam != this.mTeam)
                        {
                        }
                        else
                        {
                            this.Target = nearestUnit;
                        }
                    }
                    break;
                // Sang mirrors the Fang rule but prefers FU targets: keep a valid FU target, else
                // take the nearest FU, else keep any valid target, else take the nearest unit.
                case HeroJob.HJ_Sang:
                    if (this.Target != null && this.Target.GetActive() && !this.Target.IsDie && this.Target.mTeam != this.mTeam && this.Target.GetJobType() == HeroJob.HJ_FU)
                    {
                    }
                    else
                    {
                        if (fuUnit != null)
                        {
                            this.Target = fuUnit;
                        }
                        else if (this.Target != null && this.Target.GetActive() && !this.Target.IsDie && this.Target.mTeam != this.mTeam)
                        {
                        }
                        else
                        {
                            this.Target = nearestUnit;
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Ignores chase distance. Every active, alive, targetable enemy monster with this GK id is
        /// assigned in turn, so the last match in dictionary order wins. Target is left alone when
        /// none matches.
        /// </summary>
        public void FindSpeicalMonsterTarget(int GKID)
        {
            Dictionary<int,Unit> aroundUnits = Singleton<UnitManager>.GetSingleton().GetAroundUnit();
            IGameState playState = Singleton<GameStateManager>.GetSingleton().CurrentState;

            foreach (KeyValuePair<int, Unit> it in aroundUnits)
            {
                if (it.Value.GetActive() && it.Value.mTeam != this.mTeam)
                {
                    if (!it.Value.IsDie)
                    {
                        if(it.Value.GetType() == UnitType.UT_Monster && it.Value.mCanBeTarget)
                        {
                            if((it.Value as Monster).mGKGlobalID == GKID)
                            {
                                this.Target = it.Value;
                            }
                        }              
                    }
                }
            }
        }
        
        /// <summary>
        /// Keeps mCurSkill while it is still ready. Otherwise the priority is MINJIANG if ready,
        /// with no range check; then a random pick between SKILLA and SKILLB that needs
        /// IsCanCastByMaxRange, then the other of the two; then NORMAL if ready. It returns null
        /// when nothing qualifies.
        /// </summary>
        public SkillCD AiRandomSkill()
        {
            if (mCurSkill == null || !mCurSkill.IsReady)
            {
                mCurSkill = null;
                //优先放有能量的技能
                SkillCD skillCD_Energy = mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG];
                if (skillCD_Energy != null && skillCD_Energy.IsReady)
                {
                    mCurSkill = skillCD_Energy;
                }
                else
                {
                    //要么放技能1 要么放技能2
                    int randomKey = UnityEngine.Random.Range((int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA, (int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB + 1);

                    int skillCDsLength = mSkillCDs.Length;
                    if (mSkillCDs[randomKey] != null && mSkillCDs[randomKey].IsReady && mSkillCDs[randomKey].IsCanCastByMaxRange)
                    {
                        mCurSkill = mSkillCDs[randomKey];
                    }
                    if (mCurSkill == null)
                    {
                        if (randomKey == (int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA)
                        {
                            if (mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB] != null &&
                                mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB].IsReady && mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB].IsCanCastByMaxRange)
                            {
                                mCurSkill = mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB];
                            }
                        }
                        else if (randomKey == (int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB)
                        {
                            if (mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA] != null &&
                                mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA].IsReady && mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA].IsCanCastByMaxRange)
                            {
                                mCurSkill = mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA];
                            }
                        }
                    }
                    //均不满足则使用普攻
                    if (mCurSkill == null || !mCurSkill.IsReady)
                    {
                        if (mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL] != null &&
                            mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL].IsReady)
                        {
                            mCurSkill = mSkillCDs[(int)EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL];
                        }
                    }
                }
            }

            return mCurSkill;
        }

        /// <summary>
        /// Checks only the requested slot, with no range check, and keeps any still-ready current
        /// skill even from another slot. EUNIT_SKILL_NONE falls back to the random choice.
        /// </summary>
        public SkillCD AiSpecialSkill(EUNIT_SKILL_INDEX skillIndex) 
        {
            if (skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE)
            {
                return AiRandomSkill();
            }
            if (mCurSkill == null || !mCurSkill.IsReady)
            {
                mCurSkill = null;
                SkillCD skillCD = mSkillCDs[(int)skillIndex];
                if (skillCD != null && skillCD.IsReady)
                {
                    mCurSkill = skillCD;
                }
            }
            return mCurSkill;
        }

        /// <summary>
        /// True as soon as any slot holds a skill. It reads mSkillCDs.Length, so the array must be
        /// allocated.
        /// </summary>
        public bool HasSkill()
        {
            int skillCDsLength = mSkillCDs.Length;
            for (int i = 0; i < skillCDsLength; ++i)
            {
                if (mSkillCDs[i] != null)
                {
                    return true;
                }
            }
            return false;
        }

        public float AiChaseDist()
        {
            return Attribute.mMonsterProperty.ChaseDist;
        }

        public float AiAttackDist()
        {
            // The result is cast range times mBuffModifyScale, for example 4 × 1.5 = 6. With a
            // ChaseDist near zero and no target it is 0. Both other paths read mCurSkill, so a
            // skill must be chosen first.
            if (Attribute.mMonsterProperty.ChaseDist <= FLT_EPSILON)
            {
                if (Target != null)
                {
                    return mCurSkill.Skill.uCaseRange * mBuffModifyScale;
                }
                return 0;
            }
            return mCurSkill.Skill.uCaseRange * mBuffModifyScale;
        }

        public bool MeetDistanceToChaseUnit(Unit target)
        {
            if (target != null)
            {
                // With mUseRadius, both body radii are added. Example: ChaseDist 10 with radii 0.5
                // and 1 gives 11.5, compared against 132.25 squared and inclusive.
                float dist = mUseRadius ? Attribute.mMonsterProperty.ChaseDist + target.GetBodyRadius() + GetBodyRadius() : Attribute.mMonsterProperty.ChaseDist;
                if ((GetPosition() - target.GetPosition()).sqrMagnitude <= dist*dist)
                {
                    return true;
                }
            }

            return false;
        }
        //计算属性
        public override void CalculateAttr(bool IsBuff = true, bool IsPrivateSkill = true, bool IsItem = true)
        {
            // The three flags are ignored: every call copies the config stats. CritDamage is fixed
            // at 5000. Both max and current HP are set to the config HP, so a call mid-fight
            // restores full health.
            Attribute.mFightAttr.AttackPower = Attribute.mMonsterProperty.AttackPower;
            Attribute.mFightAttr.MagicPower = Attribute.mMonsterProperty.MagicPower;
            Attribute.mFightAttr.Defense = Attribute.mMonsterProperty.Defense;
            Attribute.mFightAttr.MagicDefense = Attribute.mMonsterProperty.MagicDefense;
            Attribute.mFightAttr.CritRatio = Attribute.mMonsterProperty.CritRatio;
            Attribute.mFightAttr.CritDamage = 5000;
            Attribute.mFightAttr.DeCritRatio = Attribute.mMonsterProperty.DeCritRatio;
            Attribute.mFightAttr.ParryRatio = Attribute.mMonsterProperty.ParryRatio;
            Attribute.mFightAttr.ParryValue = Attribute.mMonsterProperty.ParryValue;
            Attribute.mFightAttr.DodgeRatio = Attribute.mMonsterProperty.DodgeRatio;
            Attribute.mMaxHp = (int)Attribute.mMonsterProperty.HP;
            Attribute.mCurHp = (int)Attribute.mMonsterProperty.HP;
            Attribute.mMoveSpeed = Attribute.mMonsterProperty.RunSpeed;
        }

        #region Skill Relevant
        /// <summary>
        /// Active skill config is checked first; an id found only in the BeiDong config maps to
        /// BEIDONG, and anything else to NONE.
        /// </summary>
        public override EUNIT_SKILL_INDEX GetSkillType(uint skillId)
        {
            EUNIT_SKILL_INDEX skillType = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;

            SkillPropertyCfg spc = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId);
            if(spc != null)
            {
                skillType = this.GetSkillType(spc);
            }
            else if(Singleton<SkillBeiDongPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId) != null)
            {
                skillType = EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG;
            }
            return skillType;
        }

        public override EUNIT_SKILL_INDEX GetSkillType(SkillPropertyCfg skillProperty)
        {
            EUNIT_SKILL_INDEX skillType = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;

            // Looks the monster config up again by ResId instead of using Attribute. A NORMAL
            // match is either uLianxuSkill itself or, for combo groups with more than one entry,
            // the group's first id. Example: group [501, 502] with uLianxuSkill 501 makes skill
            // 502 NORMAL. COMESKILL and BEIDONG are never returned here.
            MonsterPropertyCfg mpc = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(ResId);
            if (mpc.uLianxuSkill == skillProperty.uId ||
                (skillProperty.listComboSkillGroup.Count > 1 ? mpc.uLianxuSkill == skillProperty.listComboSkillGroup[0] : false))
            {
                skillType = EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL;
            }
            else if (mpc.uSkillMingJiang == skillProperty.uId)
            {
                skillType = EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG;
            }
            else if (mpc.uSpellSkill1 == skillProperty.uId)
            {
                skillType = EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA;
            }
            else if (mpc.uSpellSkill2 == skillProperty.uId)
            {
                skillType = EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB;
            }
            else if (mpc.mDeadSkill == skillProperty.uId)
            {
                skillType = EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL;
            }

            return skillType;
        }

        public override ISkillCD GetSkill(EUNIT_SKILL_INDEX skillIndex)
        {
            // 10 matches the array size allocated in InitAttribute.
            if ((int)skillIndex >= 10) return null;

            if(mSkillCDs == null)
            {
                return null;
            }

            return mSkillCDs[(int)skillIndex];
        }

        /// <summary>
        /// Sends EN_ATTACK_CMD to this monster's own receiver and clears mCurSkill, then reports
        /// whether the state machine ended up in Attack. Dead, unready, IsJiaoXie with a NORMAL
        /// skill, or a running skill without enableBreak all stop it first. MINJIANG is the one
        /// slot that breaks the running skill instead.
        /// </summary>
        public bool UseSkill()
        {
            if(mSkillCDs == null)
            {
                return false;
            }

            if(IsDie)
            {
                return false;
            }

            if (mCurSkill == null || !mCurSkill.IsReady)
            {
                return false;
            }

            if (IsJiaoXie && mCurSkill.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
            {
                return false;
            }

            if (GetDynamicModel().mCurSkill != null && !GetDynamicModel().mCurSkill.enableBreak)
            {
                if(mCurSkill.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG)  // 出现在命将技能有破坏性时可以强制打断当前技能
                {
                    GetDynamicModel().BreakCurSkill(false);
                }
                else
                {
                    return false;
                }
            }

            Event useSkillEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ATTACK_CMD);
            Singleton<EventManager>.GetSingleton().SendEvent(useSkillEvent, eventReceiver);
            // Cleared whether or not the attack state was entered, so the AI has to choose again
            // before the next call.
            mCurSkill = null;
            if ((EMonsterState)GetFSM().CurrentState().StateType() == EMonsterState.Attack)
            {
                return true;
            }

            return false;
        }

        #endregion

        /// <summary>
        /// Only the live ratio changes; mOriEnergyIncRatio still holds the config value.
        /// </summary>
        public override void UpdateEnergyIncRatio(float energyIncRatio)
        {
            SkillCD minjiangSkill = GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as SkillCD;
            if(minjiangSkill != null)
            {
                minjiangSkill.mEnergyIncRatio = energyIncRatio;
            }
        }

        public override void UpdataEnergyBySever(float energy, float energyLimit)
        {
            SkillCD minjiangSkill = GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as SkillCD;
            if(minjiangSkill != null)
            {
                // The server value is absolute, so the difference is added. Example: local 3 and
                // server 7 adds 4. The GUID -1 skips duplicate tracking, and the 10 cap still
                // applies.
                minjiangSkill.AddEnergy(energy - minjiangSkill.mCurSkillEnergy, -1);
            }
        }

        public RealPVPSynchronousComponent RealPVPsyncComponent
        {
            get { return realPVPsyncComponent; }
        }

        /// <summary>
        /// Any previous component is disposed before the new one replaces it.
        /// </summary>
        public void SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType synType)
        {
            if (realPVPsyncComponent != null)
            {
                realPVPsyncComponent.Dispose();
            }
            realPVPsyncComponent = new RealPVPSynchronousComponent(this, synType, UnitType.UT_Monster);
        }

        public MonsterAttribute Attribute
        {
            // Null until InitAttribute sets mAttribute, or when mAttribute holds another attribute
            // type.
            get { return mAttribute as MonsterAttribute; }
        }

        public float DeathLastTime
        {
            get { return m_DeathLastTime; }
            set { m_DeathLastTime = value; }
        }

        public float AttackInterval
        {
            get { return m_AttackInterval; }
            set { m_AttackInterval = value; }
        }

        /// <summary>
        /// Set from outside this class. SummonWujiang uses it to register summons with the wave,
        /// and Dispose clears it.
        /// </summary>
        public RegionMonster mParentRegionMonster = null;

        /// <summary>
        /// In real PVP, the first change from 0 to a non-zero GUID sends a client-monster-create
        /// message. Later changes do not send one, but setting 0 again re-arms it.
        /// </summary>
        public override int mGuidFromServer
        {
            get { return _GuidFromServer; }
            set
            {
                bool isInit = (this._GuidFromServer == 0);
                this._GuidFromServer = value;
                if (this._GuidFromServer != 0 && isInit)
                {
                    if(GameManager.GetSingleton().IsServerRealPVP)
                    {
                        NetProto.CCMsgFightWJ monsterMsg = Skill.FillMessageData(this);
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgClientMonsterCreate, monsterMsg, ENetSession.ENS_C2S);
                    }
                }
            }
        }

        //技能
        public class SkillCD : ISkillCD
        {
            /// <summary>
            /// Binds one skill config to one monster slot. It tracks energy, capped at 10, and the
            /// remaining cooldown. IsReady combines them with buff requirements, IsChenMo and
            /// death.
            /// </summary>
            SkillPropertyCfg skill;
            Monster mMonster = null;
            public float mCurSkillEnergy; //当前能量
            public float mEnergyIncRatio;   // 能量产生速度
            public float mOriEnergyIncRatio;   //能量产生速度, 备份
            public float SkillEnergyValue
            {
                get
                {
                    // The cost is the config energy plus the modifier, never below zero. Example:
                    // 5 with a modifier of -7 gives 0.
                    float energyValue = (float)skill.uEnergyValue + mEnergyModifyValue;
                    if(energyValue < 0)
                    {
                        energyValue = 0;
                    }
                    return energyValue;
                }
            }

            public bool IsCanCastByMaxRange
            {
                get
                {
                    // A non-positive squared range means no limit. Otherwise the monster needs a
                    // target within it. Example: 25 allows up to 5 units.
                    if (skill.fMaxCanCastRangeSqr > 0)
                    {
                        if (mMonster.Target == null || ((mMonster.GetPosition() - mMonster.Target.GetPosition()).sqrMagnitude >
                            skill.fMaxCanCastRangeSqr))
                        {
                            return false;
                        }
                        return true;
                    }
                    return true;
                }
            }

            private float timeCD;
            private EUNIT_SKILL_INDEX skillIndex;
            public float mEnergyModifyValue;
            /// <summary>
            /// A GUID dictionary plus a FIFO list that drops duplicate energy grants. When the
            /// count reaches 50 the oldest GUID is removed, so at most 49 stay after each add.
            /// </summary>
            private Dictionary<int, float> AddedEnergySkillGUID = new Dictionary<int, float>();
            private List<int> AddedEnergySkillGUIDList = new List<int>();

            public bool IsReady
            {
                get
                {
                    bool isReady = false;
                    // EnergyReduce from the monster config lowers the energy needed. Example:
                    // energy 3, EnergyReduce 2, cost 5 and timeCD 0 make the slot ready.
                    if (mCurSkillEnergy + mMonster.Attribute.mMonsterProperty.EnergyReduce >= SkillEnergyValue && timeCD <= 0)
                    {
                        isReady = true;
                    }
                    isReady &= IsNeedBuffIDReady();
                    // IsChenMo blocks every slot but NORMAL, and death blocks all of them,
                    // whatever the energy and cooldown.
                    if(mMonster.IsChenMo && skillIndex != EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                    {
                        isReady = false;
                    }
                    else if(mMonster.IsDie)
                    {
                        isReady = false;
                    }

                    return isReady;
                }
            }

            /// <summary>
            /// Every required buff id must be satisfied; an empty requirement map returns true.
            /// Real PVP checks server buff statuses for an exact stack level, while local play
            /// accepts any buff with at least that many stacks. Example: need 3 stacks with stacks
            /// 2 and 4 present passes locally and fails in real PVP.
            /// </summary>
            public bool IsNeedBuffIDReady()
            {
                bool isNeedBuffIDReady = true;
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    foreach(KeyValuePair<int,int> pair in skill.mNeedBuffId)
                    {
                        List<NetProto.MsgSyncBuffStatus> needBuffs = mMonster.GetServerBuffStatus(pair.Key);
                        if(needBuffs.Count > 0)
                        {
                            bool bufflevel = false;
                            foreach(NetProto.MsgSyncBuffStatus eachNeedBuff in needBuffs)
                            {
                                if(eachNeedBuff.buff_stack_level == pair.Value)
                                {
                                    bufflevel = true;
                                }
                            }
                            if(!bufflevel)
                            {
                                isNeedBuffIDReady = false;
                            }
                        }
                        else
                        {
                            isNeedBuffIDReady = false;
                        }
                    }

                }
                else
                {
                    foreach(KeyValuePair<int,int> pair in skill.mNeedBuffId)
                    {
                        List<Buff> needBuffs = mMonster.GetBuffByResID(pair.Key);
                        if(needBuffs.Count > 0)
                        {
                            bool bufflevel = false;
                            foreach(Buff eachNeedBuff in needBuffs)
                            {
                                if(eachNeedBuff.mCurrentStack >= pair.Value)
                                {
                                    bufflevel = true;
                                }
                            }
                            if(!bufflevel)
                            {
                                isNeedBuffIDReady = false;
                            }
                        }
                        else
                        {
                            isNeedBuffIDReady = false;
                        }
                    }
                }
                return isNeedBuffIDReady;
            }

            /// <summary>
            /// Monster skills never change: SkillOrignal returns the same config as Skill, and
            /// Learned is always true with a setter that does nothing.
            /// </summary>
            public bool IsChangedSkill
            {
                get { return false; }
            }

            public float GetLeftTimeCD { get { return this.timeCD; } }

            public SkillPropertyCfg Skill
            {
                get { return skill; }
            }

            public SkillPropertyCfg SkillOrignal
            {
                get { return skill; }
            }

            public bool Learned
            {
                get { return true; }
                set { }
            }

            public EUNIT_SKILL_INDEX SkillIndex
            {
                get { return skillIndex; }
            }

            /// <summary>
            /// Energy and cooldown both start at 0. InitAttribute sets the MINJIANG start energy
            /// afterwards.
            /// </summary>
            public SkillCD(SkillPropertyCfg skill, Monster monster, EUNIT_SKILL_INDEX skillindex)
            {
                this.skill = skill;
                mMonster = monster;
                skillIndex = skillindex;
            }

            /// <summary>
            /// Does nothing unless the slot is ready, so it never charges energy or starts a
            /// cooldown for a slot that is not ready. The cost is deducted and clamped at 0, which
            /// matters when EnergyReduce made the slot ready with less energy than the cost.
            /// </summary>
            public void StartCD(float value = -1)
            {
                if (this.IsReady)
                {
                    if (SkillEnergyValue != 0)
                    {
                        mCurSkillEnergy -= this.SkillEnergyValue;
                        if(mCurSkillEnergy < 0)
                        {
                            mCurSkillEnergy = 0;
                        }
                    }

                    // Only SKILLA, SKILLB and MINJIANG have a CD speed; other slots use the plain
                    // fCoolDown.
                    float cdSpeed = 0;
                    switch (this.skillIndex)
                    {
                        case EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA:
                            cdSpeed = mMonster.GetSkillACDSpeed();
                            break;
                        case EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB:
                            cdSpeed = mMonster.GetSkillBCDSpeed();
                            break;
                        case EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG:
                            cdSpeed = mMonster.GetSkillMINJIANGCDSpeed();
                            break;
                    }

                    // A positive speed divides and a non-positive one multiplies. Example:
                    // fCoolDown 10 gives 8 at speed 0.25 and 15 at speed -0.5. A value of 0 or
                    // more passed by the caller overrides both.
                    if (cdSpeed > 0)
                    {
                        timeCD = skill.fCoolDown / (1 + cdSpeed);
                    }
                    else
                    {
                        timeCD = skill.fCoolDown * (1 - cdSpeed);
                    }

                    if (value >= 0)
                        timeCD = value;
                }
            }

            public void AddEnergy(float energy, int skillGUID)
            {
                //技能ID < 0 能量不进行幂等性检查 > 0 则在检查时 

                if (skillGUID >= 0)
                {
                    // Any GUID of 0 or more is checked, so the same GUID adds energy only once
                    // while it is still in the window.
                    if (AddedEnergySkillGUID.ContainsKey(skillGUID))
                    {
                        return;
                    }
                    else
                    {
                        AddedEnergySkillGUID.Add(skillGUID, energy);
                        AddedEnergySkillGUIDList.Add(skillGUID);
                        if (AddedEnergySkillGUID.Count >= 50)
                        {
                            AddedEnergySkillGUID.Remove(AddedEnergySkillGUIDList[0]);
                            AddedEnergySkillGUIDList.RemoveAt(0);
                        }

                    }
                }
                // Only an upper cap applies: 8.5 + 3 ends at 10, and a negative amount lowers
                // energy with no floor.
                mCurSkillEnergy += energy;

                if (mCurSkillEnergy >= 10.0f)
                    mCurSkillEnergy = 10.0f;
            }

            public float GetEnergy()
            {
                return mCurSkillEnergy;
            }

            public void Update(float deltaTime)
            {
                // Regeneration needs a positive ratio and both global pause settings clear.
                // Example: ratio 0.5 and dt 0.2 add 0.1.
                if (!GameManager.GetSingleton().IsServerRealPVP)
                {
                    if (mEnergyIncRatio > 0 && !BaseController.mIsPauseEnergy && BaseController.mPauseEnergyDeltaTime <= 0)
                    {
                        //怪物不再服务器自动计算能量而是客户端计算,技能消耗的时候会同步校正
                        AddEnergy(mEnergyIncRatio*deltaTime, -1);
                    }
                }

                // While energy is paused, the cooldown also freezes for the frame.
                if (BaseController.mPauseEnergyDeltaTime > 0)
                {
                    deltaTime = 0;
                }

                if (timeCD > 0)
                {
                    timeCD -= deltaTime;
                    if (timeCD <= 0)
                        timeCD = 0;
                }
            }

            /// <summary>
            /// Only changes a running cooldown. A negative change can leave timeCD below 0, which
            /// IsReady still treats as ready.
            /// </summary>
            public void ModifySkillCD(float modify)
            {
                if(timeCD > 0)
                {
                    timeCD += modify;
                }
            }

            public void ClearCD()
            {
                timeCD = 0;
            }

            /// <summary>
            /// With set, the modifier is replaced; otherwise it is added to. SkillEnergyValue reads
            /// it immediately.
            /// </summary>
            public void ModifySkillEnergy(float modify, bool set = false)
            {
                if (set)
                {
                    mEnergyModifyValue = modify;
                    return;
                }
                mEnergyModifyValue += modify;
            }
        }
    }
}
