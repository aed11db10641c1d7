/*
 * Models a hero unit in battle. Init builds a disabled AI; InitAttribute computes stats through
 * static Calculate helpers, which add the owner's formation-slot values (found by ParentPlayerGUID
 * in GetKengWeiInfo) to star-scaled config stats and a shared talent bonus, then fills the skill
 * slot array and creates passives. UseSkill checks a slot and turns the request into a dash,
 * MingJiang or attack event for the unit's own receiver. OnEvent filters events, resolves skill
 * hits (dodge, triggered buffs, damage, lifesteal, rebound, crit triggers, effects) and hands the
 * rest to the state machine. Update ticks cooldowns and timers, snaps to ground and drives
 * real-time PVP sync.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using PublicEnum;
using NetProto;
using Debug = UnityEngine.Debug;

namespace PridaTec
{
    /// <summary>
    /// Hero unit whose owner is identified by ParentPlayerGUID. Energy, slot info and several
    /// attributes are not stored here but looked up through that owner: the local main player when
    /// the guid matches its mGuid, otherwise the MatchPlayer whose TargetGuid matches.
    /// </summary>
    public class WuJiang : Player
    {
        /// <summary>
        /// Its single value is cast from EPlayerState.Born, so it compares directly with the
        /// integer codes returned by the state machine's StateType().
        /// </summary>
        public enum STATE
        {
            STATE_BORN = (int)EPlayerState.Born,
        }

		/// <summary>
		/// Owner guid. It is compared against PlayState.mainPlayer.Attribute.mGuid in
		/// GetKengWeiInfo, MaxEnergy and GetEnergy to choose between the local player and a
		/// MatchPlayer, and it is what GetFighterPlayerGuid reports.
		/// </summary>
		private int mParentPlayerGUID;
        private int mParentServerID;
        /// <summary>
        /// Per-hero data that supplies the skill level indices, job config and star values.
        /// InitAttribute reads WuJiangInfo.skillAIndex and the other indices, so it must be
        /// assigned before InitAttribute runs; Dispose sets it to null, after which GetJobType and
        /// GetSkillType cannot be used.
        /// </summary>
        private WuJiangInfo mWuJiangInfo;
		private eFormationType mFuwenType;
        /// <summary>
        /// Time.time when the last be-hit reaction event was sent; PlayBeHitEffect waits
        /// fCoolDownBeHit seconds past it before another reaction may fire.
        /// </summary>
        private float fLastBeHitTime = 0f;

        public bool mAutoBattleEnable = false;
		/// <summary>
		/// Formation job used as the key when fetching this hero's slot info from its owner in
		/// GetKengWeiInfo.
		/// </summary>
		private eFormationJob mKengWeiIndex;
        float mLastCareCdEnergyIncTime = 0f;

        /// <summary>
        /// When true, GetKengWeiInfo ignores the owner and always returns the main player's
        /// EFJ_MainCommander slot.
        /// </summary>
        public bool mIsAssetWuJiang = false;
		public bool mIsRobotWuJiang = false;


        /// <summary>
        /// Seconds left on a blink attack; set to 3 when IsBlinkAttack is enabled and counted down
        /// in Update until the flag clears.
        /// </summary>
        private float mBlinkAttackTime;
        private bool mIsBlinkAttack;

        /// <summary>
        /// Together with mChangeWJWaitTime this drives delayed appearance: while set, Update counts
        /// the wait down even though the unit is inactive and activates it at zero.
        /// </summary>
        public bool mIsChangeWJWait = false;
        /// <summary>
        /// One-shot flag so the come-out effect plays once per appearance, when the remaining wait
        /// first drops below one second.
        /// </summary>
        private bool mIsNeedPlayComeEffect = false;

        /// <summary>
        /// Counts ground-snap failures in outdoor battles. It grows on every failure and is not
        /// cleared by a successful snap, so it is a running total; on the 51st failure a
        /// reset-position event is sent and it returns to zero.
        /// </summary>
        private int mTieDiOutNumber;

        /// <summary>
        /// Reports the owning player's guid rather than this unit's own id, so fighter lookups
        /// resolve to the player who fielded the hero.
        /// </summary>
        public override int GetFighterPlayerGuid()
        {
            return mParentPlayerGUID;
        }

        public int ParentPlayerGUID
        {
            get
            {
                return mParentPlayerGUID;
            }
            set
            {
                mParentPlayerGUID = value;
            }
        }

        public int ParentServerID
        {
            get
            {
                return mParentServerID;
            }
            set
            {
                mParentServerID = value;
            }
        }

        public WuJiangInfo WuJiangInfo
        {
            get
            {
                return mWuJiangInfo;
            }
            set
            {
                mWuJiangInfo = value;
            }
        }

        /// <summary>
        /// Hides the base Attribute with a typed view. The `as` cast yields null when mAttribute is
        /// not a WuJiangAttribute, for example before InitAttribute has created it.
        /// </summary>
        public new WuJiangAttribute Attribute
        {
            get
            {
                return mAttribute as WuJiangAttribute;
            }
        }

        public eFormationJob KengWeiIndex
        {
            get
            {
                return mKengWeiIndex;
            }
            set
            {
                mKengWeiIndex = value;
            }
        }

        /// <summary>
        /// Blink attack lasts three seconds and is counted down in Update; SetActive(false) also
        /// clears the flag.
        /// </summary>
        public bool IsBlinkAttack
        {
            get
            {
                return mIsBlinkAttack;
            }
            set
            {
                // Enabling only takes effect when the unit is not IsChaoFeng and
                // TeamManager.IsJiHuo reports false for it; in every other case, including a true
                // value that fails these checks, the flag and timer are cleared.
                if (value == true && !IsChaoFeng && !Singleton<TeamManager>.GetSingleton().IsJiHuo(this))
                {
                    mIsBlinkAttack = value;
                    mBlinkAttackTime = 3.0f;
                    // Reach is judged with the normal attack's skill config, so the current target
                    // is kept only while that skill can still hit it.
                    Player.SkillCD skillCD = GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL) as Player.SkillCD;
                    if (Target == null || !MeetDistanceToHitUnit(Target, skillCD.Skill))
                    {
                        // Retargets to the nearest attackable unit ignoring job, passing 10000f as
                        // the range argument, which may leave Target null if nothing qualifies.
                        Target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectIgnoreJob(this, 10000f);

                    }
                }
                else
                {
                    mIsBlinkAttack = false;
                    mBlinkAttackTime = 0f;
                }
            }
			
        }

		// 获取上阵武将信息
		public KengWeiInfo GetKengWeiInfo()
        {
            // Resolution order: an asset hero takes the main player's main commander slot; a hero
            // owned by the main player takes its slot at mKengWeiIndex; otherwise the first
            // matching MatchPlayer is asked. A null result makes CalculateAttr return without
            // changes and skips slot passives in InitSkillBeiDong.
            if (mIsAssetWuJiang)
            {
				return PlayState.mainPlayer.GetKengWeiInfoByJob(eFormationJob.EFJ_MainCommander);
            }

            if (ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)
            {
				return PlayState.mainPlayer.GetKengWeiInfoByJob(mKengWeiIndex);
            }
            else
            {
				// List.Find returns the first MatchPlayer whose TargetGuid equals the owner guid,
				// or null when none does, which falls through to the null return.
				MatchPlayer matchPlayer = Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Find((MatchPlayer xxx) => { return xxx.TargetGuid == ParentPlayerGUID; });
                if (matchPlayer != null)
					return matchPlayer.GetKengWeiInfoByJob(mKengWeiIndex);
            }

            return null;
        }

        public int GetPlayerLevel()
        {
            return 0;
        }

        private List<Buff> tempBuffs = new List<Buff>();

        public Vector3 LastTrackPosition = Vector3.zero;

        /// <summary>
        /// Seconds remaining before a called-in hero becomes active; PlayChangeWJCome sets it to
        /// 1.5 on arrival and 0 on cancel.
        /// </summary>
        public float mChangeWJWaitTime = 1.5f;

        public WuJiang(int id, FxDynamicModel model, uint resId, bool createFromPvPServer = false)
            : base(id, model, resId, createFromPvPServer)
        {
            // These three registrations let victory and death notices reach OnEvent; Destory
            // removes the same three, so the two lists must stay in step. OnEvent lets both death
            // events through even while the unit is inactive.
            eventReceiver.RegisterEvent(EEventName.EN_VICTORY_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.RegisterEvent(EEventName.EN_MONSTER_DIED);
            // The factory is stored here and only used later, when Init calls AiBuild.
            mAIFactory = new AiWuJiangFactroy();
            IsDelete = true;
        }

        /// <summary>
        /// Builds a new WuJiangInfo from ResId, replacing any info assigned earlier.
        /// </summary>
        public void CreateWuJiangInfoFromLevel(uint level)
        {
            mWuJiangInfo = new WuJiangInfo(ResId);
        }

        /// <summary>
        /// The AI is built after base initialisation and starts disabled, so it does not act until
        /// something sets Enable.
        /// </summary>
        public override void Init()
        {
            base.Init();
            AiBuild();
        }

        private AiBase AiBuild()
        {
            // Creates an EAI_1 AI bound to this unit; OnEvent later gives this AI a veto over each
            // event that passes the early filters.
            mAI = mAIFactory.CreateAi(EAiType.EAI_1);
            mAI.Init(this);
            mAI.Enable = false;
            return mAI;
        }

        public override void SetActive(bool active)
        {
            // Deactivating also cancels a blink attack. The timer is left as is, and since Update
            // returns early for inactive units it is not counted while hidden.
            base.SetActive(active);
            if (active == false)
                 mIsBlinkAttack = false;
        }

        public override void Destory()
        {
            // Unregistering before base teardown mirrors the constructor, so no victory or death
            // notices are routed to a unit being destroyed.
            eventReceiver.UnregisterEvent(EEventName.EN_VICTORY_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.UnregisterEvent(EEventName.EN_MONSTER_DIED);
            base.Destory();
        }

        public override void Dispose()
        {
            // References are dropped before base disposal; the typed getters that read
            // mWuJiangInfo cannot be used afterwards.
            mWuJiangInfo = null;
            tempBuffs = null;
            base.Dispose();
        }

        /// <summary>
        /// Order matters: the attribute object must exist before CalculateAttr writes into it,
        /// attack range comes from the same config, and skill slots are filled before
        /// InitSkillBeiDong scans them. Slots used here are 1 normal, 3 skill A, 4 skill B, 6 dead
        /// skill and 7 MingJiang.
        /// </summary>
        public override void InitAttribute()
        {
            mAttribute = new WuJiangAttribute(Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(ResId));

            // Skips the private skill pass but still runs the item pass, because IsItem keeps its
            // default of true.
            CalculateAttr(false, false);

            // This range class is what UseSkill checks to decide whether a user's normal attack
            // may dash toward a target.
            AttackRange = Attribute.mWuJiangPropertyCfg.mAttackRange;

            if (null == mSkillCDs)
            {
                // Created only when missing, so a second call reuses the array and overwrites the
                // slots that are recomputed below, leaving other slots as they were.
                mSkillCDs = new Player.SkillCD[10];
            }

            // Tracks whether the dead skill is unlocked. mDeadSkillUnlockBySkill encodes the
            // condition: 0 unlocks via the normal skill, and otherwise skill A needs level ≥
            // value−1, skill B ≥ value−4, MingJiang ≥ value−7, and the passive unlocks at exactly
            // 9. Example: value 3 with skillAIndex 2 gives 2 ≥ 2, unlocked.
            bool bHaveUnlock = false;

            SkillPropertyCfg skillProperty = null;

            SkillPropertyCfg normalSkill = null;

            // A zero normal skill id means no normal attack config is loaded and slot 1 is left
            // untouched.
            if (Attribute.mWuJiangPropertyCfg.uNormalSkillIndex != 0)
            {
                normalSkill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Attribute.mWuJiangPropertyCfg.uNormalSkillIndex);
            }
            skillProperty = normalSkill;

            if (null != normalSkill)
            {
                if (0 == Attribute.mWuJiangPropertyCfg.mDeadSkillUnlockBySkill)
                {
                    bHaveUnlock = true;
                }
                // The normal attack's SkillCD is always created with true as its last argument,
                // unlike the other skills whose flag depends on their level index.
                mSkillCDs[1] = new Player.SkillCD(skillProperty, this, EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL, true);
            }

            int skillIndexA = WuJiangInfo.skillAIndex;
            // A level index of −1 is read as entry 0, so the skill still loads from mSkillA[0];
            // the last SkillCD argument then becomes false because the index is −1.
            int nDeadSkillLevelA = skillIndexA == -1 ? 0 : skillIndexA;
            SkillPropertyCfg skillAProperty = null;
            if (0 != Attribute.mWuJiangPropertyCfg.mSkillA[nDeadSkillLevelA])
            {
                skillAProperty = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Attribute.mWuJiangPropertyCfg.mSkillA[nDeadSkillLevelA]);
            }
            skillProperty = skillAProperty;

            if (null != skillAProperty)
            {
                // Same clamped level as the lookup. Example: mDeadSkillUnlockBySkill 5 and
                // skillAIndex 3 give 3 ≥ 4, false; skillAIndex 4 unlocks.
                int nDeadSkillLevel = skillIndexA == -1 ? 0 : skillIndexA;
                if (nDeadSkillLevel >= Attribute.mWuJiangPropertyCfg.mDeadSkillUnlockBySkill - 1)
                {
                    bHaveUnlock = true;
                }
                mSkillCDs[3] = new Player.SkillCD(skillProperty, this, EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA, skillIndexA!=-1 ? true : false);
            }

            int skillIndexB = WuJiangInfo.skillBIndex;
            // Skill B follows the same clamp as skill A, reading mSkillB[0] when the index is −1.
            int nDeadSkillLevelB = skillIndexB == -1 ? 0 : skillIndexB;
            SkillPropertyCfg skillBProperty = null;
            if (0 != Attribute.mWuJiangPropertyCfg.mSkillB[nDeadSkillLevelB])
            {
                skillBProperty = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Attribute.mWuJiangPropertyCfg.mSkillB[nDeadSkillLevelB]);
            }
            skillProperty = skillBProperty;

            if (null != skillBProperty)
            {
                int nDeadSkillLevel = skillIndexB == -1 ? 0 : skillIndexB;
                // Skill B's threshold is offset by four. Example: value 6 needs skillBIndex ≥ 2;
                // any value up to 4 makes every loaded B level qualify, since the clamped level is
                // never negative.
                if (nDeadSkillLevel >= Attribute.mWuJiangPropertyCfg.mDeadSkillUnlockBySkill - 4)
                {
                    bHaveUnlock = true;
                }
                mSkillCDs[4] = new Player.SkillCD(skillProperty, this, EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB, skillIndexB!=-1 ? true : false);
            }

            int skillIndexR = WuJiangInfo.skillMingJiangIndex;
            // MingJiang level uses the same −1 to 0 clamp when indexing mMingJiang.
            int nDeadSkillLevelR = (skillIndexR == -1 ? 0 : skillIndexR);
            SkillPropertyCfg skillRProperty = null;
            if (0 != Attribute.mWuJiangPropertyCfg.mMingJiang[nDeadSkillLevelR])
            {
                skillRProperty = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Attribute.mWuJiangPropertyCfg.mMingJiang[(skillIndexR == -1 ? 0 : skillIndexR)]);
            }
            skillProperty = skillRProperty;

            if (null != skillRProperty)
            {
                int nDeadSkillLevel = skillIndexR == -1 ? 0 : skillIndexR;
				// MingJiang threshold is offset by seven. Example: value 9 needs a clamped level
				// of at least 2.
				if (nDeadSkillLevel >= Attribute.mWuJiangPropertyCfg.mDeadSkillUnlockBySkill - 7)
                {
                    bHaveUnlock = true;
                }
                mSkillCDs[7] = new Player.SkillCD(skillProperty, this, EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG, skillIndexR != -1 ? true : false);
            }
            

            // The passive skill unlocks the dead skill only when its index is set and the unlock
            // code equals exactly 9.
            if (WuJiangInfo.skillBeiDongIndex!=-1 && Attribute.mWuJiangPropertyCfg.mDeadSkillUnlockBySkill==8+1)
            {
                bHaveUnlock = true;
            }

            SkillPropertyCfg deadSkill = null;
            
            // The dead skill needs an unlock, a nonzero mDeadSkill id and a found config; its
            // SkillCD's last argument follows the MingJiang index rather than its own.
            if (bHaveUnlock)
            {
                if (Attribute.mWuJiangPropertyCfg.mDeadSkill != 0)
                {
                    deadSkill = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Attribute.mWuJiangPropertyCfg.mDeadSkill);
                }
                skillProperty = deadSkill;

                if (skillProperty != null)
                {
                    mSkillCDs[6] = new Player.SkillCD(skillProperty, this, EUNIT_SKILL_INDEX.EUNIT_SKILL_DEADSKILL, skillIndexR!=-1 ? true : false);
                }
            }

			// Passive creation is skipped while the controller is not ready or while the unit
			// being created is a summon, so in those cases no passives exist after InitAttribute.
			if( !GameManager.GetSingleton().mIsReadyController && !Singleton<UnitManager>.GetSingleton().thisCreateUnitIsSummon )
			{
             	InitSkillBeiDong();
			}
        }

	    public override void InitSkillBeiDong()
        {
			// In server real-time PVP nothing is created here. Otherwise passives come from three
			// sources: the hero config's mBeiDongs, each filled slot's skill-linked ids, and the
			// formation slot's list.
			if(!GameManager.GetSingleton().IsServerRealPVP)
			{
			 
		     // Config passives are added only when a passive level index is set, tagged with the
		     // BEIDONG skill index.
		     if (WuJiangInfo.skillBeiDongIndex != -1)
		     {
			     foreach (uint d in Attribute.mWuJiangPropertyCfg.mBeiDongs)
			     {
				      CreateBeiDong(d, EUNIT_SKILL_INDEX.EUNIT_SKILL_BEIDONG);
			     }
		     }

            // Scans every slot filled by InitAttribute; each linked passive is tagged with the
            // index of the skill that carries it, and zero ids are skipped.
            foreach (Player.SkillCD skillCD1 in mSkillCDs)
            {
                if (skillCD1 != null && skillCD1.Skill.uSkillBeiDongSkillIDs.Count > 0)
                {
                    foreach (uint bd in skillCD1.Skill.uSkillBeiDongSkillIDs)
                    {
                        if (bd != 0)
                            CreateBeiDong(bd, skillCD1.SkillIndex);
                    }
                }
            }

			// Formation slot passives are skipped in these four formation types; elsewhere they
			// are added with no skill index when slot info is found.
			if( PlayState.CurZhenRong != eFormationType.FORMATION_TYPE_TEAM_FB &&
				PlayState.CurZhenRong != eFormationType.FORMATION_TYPE_ZHAOCHA &&
				PlayState.CurZhenRong != eFormationType.FORMATION_TYPE_PAOKU && 
				PlayState.CurZhenRong != eFormationType.FORMATION_TYPE_DAZHUANG)
            {
                KengWeiInfo kw = GetKengWeiInfo();
                if (kw != null)
                {
                    // Entries are ints converted to uint ids; zero entries are skipped.
                    for (int i = 0; i < kw.ListBeidDongSkill.Count; ++i)
                    {
                        if (kw.ListBeidDongSkill[i] != 0)
                            CreateBeiDong((uint)kw.ListBeidDongSkill[i], EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE);
                    }
                }
            }

			}
        }

        public override UnitType GetType()
        {
            return UnitType.UT_WuJiang;
        }

        public override HeroJob GetJobType()
        {
            // Reads the job from the hero's config, so mWuJiangInfo must be set.
            return mWuJiangInfo.WuJiangCfg.mJob;
        }
        public override ISkillCD GetSkill(EUNIT_SKILL_INDEX skillIndex)
        {
            // Indices at or beyond EUNIT_MAX and a missing slot array both yield null, as does an
            // empty slot.
            if (skillIndex >= EUNIT_SKILL_INDEX.EUNIT_MAX)
                return null;

            if (null == mSkillCDs)
                return null;

            return mSkillCDs[((int)skillIndex)];
        }

        public void MaxEnergy()
        {
            // Fills the owner's energy. For the local player ModifyEnergy is called only when
            // below the maximum; a MatchPlayer found by guid is always called with its maximum.
            if (ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)
            {
                if (PlayState.mainPlayer.Attribute.mCurEnergy < PlayState.mainPlayer.Attribute.mMaxEnergy)
                    PlayState.mainPlayer.ModifyEnergy(PlayState.mainPlayer.Attribute.mMaxEnergy);
            }
            else
            {
                MatchPlayer p = Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(ParentPlayerGUID);
                p.ModifyEnergy(p.Attribute.mMaxEnergy);
            }
        }

        /// <summary>
        /// Returns true whenever the skill cannot be used now: no slot array, an empty slot or a
        /// slot that is not ready all count as cooling down.
        /// </summary>
        public bool IsSkillCD(EUNIT_SKILL_INDEX skillIndex)
        {
            if (null == mSkillCDs)
                return true;

            ISkillCD skillCD = mSkillCDs[((int)skillIndex)];
            if (null == skillCD || skillCD.IsReady == false)
                return true;

            return false;
        }

        public bool MeetNoSkillDistanceToHitUnit(Unit target, ISkillCD skill)
        {
            // Only applies in the JiaoXie state to a normal attack; every other case returns true.
            // Reach is mNoSkillCloseToRange plus both body radii, compared squared to avoid a
            // square root. Example: range 1 and radii 0.5 each give reach 2; a distance of 2.5
            // (6.25 > 4) returns false.
            if (IsJiaoXie && target != null && skill != null && skill.SkillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
            {
                float bodyRadius = WuJiangInfo.WuJiangCfg.mNoSkillCloseToRange + target.GetBodyRadius() + GetBodyRadius();
                if ((GetPosition() - target.GetPosition()).sqrMagnitude > bodyRadius * bodyRadius)
                    return false;
                else
                {
                    // Once within reach, a walking unit is sent an idle command so it stops at the
                    // edge instead of walking on.
                    if(GetFSM().CurrentState().StateType() == (int)EPlayerState.Walk)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt, eventReceiver);
                    }
                }
            }

            return true;
        }

        public void ReBorn()
        {
            // Only a dead unit is revived. In server real-time PVP a revive request carrying this
            // unit's data is sent and the method returns without touching IsDie or HP.
            if (IsDie)
            {
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    NetProto.MsgReBorn msg = new NetProto.MsgReBorn();
                    msg.wj = Skill.FillMessageData(this);
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgReBorn, msg, ENetSession.ENS_C2S);
                    return;
                }

                // IsDie is cleared and HP refilled before the event is posted, so listeners see a
                // living unit at full HP.
                IsDie = false;
                Attribute.mCurHp = Attribute.mMaxHp;

                // 发送复活统一事件，复花的 模块可以侦听到该事件
                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_WUJIANG_REBORN);
                Singleton<EventManager>.GetSingleton().PostEvent(eve, eventReceiver);         
                // Cooldowns are cleared after the event, so the revived hero starts with every
                // skill ready.
                ClearAllSkillCD();
            }
        }

        public void PlayChangeWJCome(bool come)
        {
            // Arrival arms a 1.5 second hidden wait with the effect pending; Update activates the
            // unit at zero. Cancelling clears both flags and resets to idle without calling
            // SetActive.
            if (come)
            {
                mIsChangeWJWait = true;
                mIsNeedPlayComeEffect = true;
                mChangeWJWaitTime = 1.5f;
            }
            else
            {
                mIsChangeWJWait = false;
                mIsNeedPlayComeEffect = false;
                mChangeWJWaitTime = 0.0f;
                ResetToIdle();
            }
        }

        public bool UseSkill(EUNIT_SKILL_INDEX skillIndex, bool userAction = false)
        {
            // Gates run in order: slot array present, unit alive, index below EUNIT_MAX, normal
            // attacks blocked under JiaoXie, slot present and ready. A true return means an event
            // was issued, not that the skill landed.
            if (null == mSkillCDs)
                return false;

            if (IsDie)
            {
                return false;
            }

            if (skillIndex >= EUNIT_SKILL_INDEX.EUNIT_MAX)
                return false;

            if (IsJiaoXie && skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
            {
                return false;
            }

            Player.SkillCD skillCD = mSkillCDs[((int)skillIndex)];
            if (null == skillCD || skillCD.IsReady == false)
            {
                return false;
            }

			// A non-breakable current skill is interrupted only by MingJiang, or by skill A or B
			// when the current skill is a normal attack; every other request is refused while it
			// runs.
			if(GetDynamicModel().mCurSkill!=null && !GetDynamicModel().mCurSkill.enableBreak)
			{
				if(skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG)
				{
					GetDynamicModel().BreakCurSkill( false );
				}
				else if(skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA || skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB )
				{
					// The running skill is classified through its config so a normal attack can be
					// told apart from other skills.
					SkillPropertyCfg curSkillProperty	= Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg( GetDynamicModel().mCurSkill.skillId );
					if( GetDynamicModel().mUnit.GetSkillType( curSkillProperty ) == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL )
					{
						GetDynamicModel().BreakCurSkill( false );
					}
					else
					{
						return false;
					}
				}else
				{
					return false;
				}
			}
			// True outside server real-time PVP, and inside it only in an FB region that is not a
			// real-time team. Example: server PVP in an FB region with IsRealTimeTeam false gives
			// true; any other server PVP region gives false.
			bool isPVPorPK = false;
			ERegionType regiontype = Region.getRegionType (PlayState.regionResId);

			if (!GameManager.GetSingleton ().IsServerRealPVP || 
				(GameManager.GetSingleton ().IsServerRealPVP && regiontype == ERegionType.ERT_FB && !Region.IsRealTimeTeam))
				isPVPorPK = true;
			
			// The dash path needs all four: a normal attack, a HAR_JinChen attack range, a user
			// action and the mode check above.
			if((skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL && AttackRange == HeroAttackRange.HAR_JinChen) && userAction && isPVPorPK)
            {

                float angle = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoAngle;
                float distance = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance;
                // The range is passed squared; a normalSkillAutoDistance of 5 is passed as 25. The
                // cone search runs first so a target ahead is preferred.
                Unit target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(this, angle, Mathf.Pow(distance, 2.0f), userAction);

				if(target == null)
				{
					// With nothing in the cone, the same search repeats over the full 360 degrees.
					target = Singleton<UnitManager>.GetSingleton().NearestCanAttackObjectInAngle(this, 360, Mathf.Pow(distance, 2.0f),userAction);
				}
				
                if (target != null)
                {

                    Vector3 dir = target.GetPosition() - GetPosition();
                    // Gap between body surfaces: centre distance minus both radii. Example:
                    // centres 6 apart with radii 0.5 each give a gap of 5.
                    float attackDistance = dir.magnitude - this.GetBodyRadius() - target.GetBodyRadius();
                  // Both slash bounds are inclusive; a gap outside them skips the dash and the
                  // normal attack event is sent instead.
                  if (attackDistance >= Singleton<FightCfg>.GetSingleton().mSlashMinDistance && attackDistance <= Singleton<FightCfg>.GetSingleton().mSlashMaxDistance)
                  
                    {
    					Event dashEvt = Singleton<EventManager>.GetSingleton().CreateEvent( EEventName.EN_SPEEDTO_ATTACK );
                        // Moving by the gap along the direction leaves the centres exactly the
                        // radii sum apart; with the example above the unit moves 5 and ends 1
                        // away, which matches StopDist.
                        dashEvt.AddParam("Destination", this.GetPosition() + attackDistance * dir.normalized);
                        dashEvt.AddParam("StopDist",this.GetBodyRadius() + target.GetBodyRadius());
                        dashEvt.AddParam("SkillPropertyCfg", skillCD.Skill);
                        dashEvt.AddParam("SkillCD", skillCD);
                        Singleton<EventManager>.GetSingleton().PostEvent(dashEvt, eventReceiver);
                        return true;
                    }
                    
                }
            }
            
            // 末将技能走另一个流程，在末将逻辑里面要对技能过程进行有效的检查
            if ( skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG || skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_WUSHUANG)
            {
                // No SkillCD or config is attached to this event; the enter-MingJiang handling
                // reads what it needs itself.
                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENTER_MINGJIANG);
                Singleton<EventManager>.GetSingleton().PostEvent(evt1, eventReceiver);
                return true;
            }
            // The attack command carries the skill config, the user-action flag and the SkillCD so
            // the handling state can consume the cooldown.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ATTACK_CMD);
            evt.AddParam("SkillPropertyCfg", skillCD.Skill);
            evt.AddParam("UserAction", userAction);
            evt.AddParam("SkillCD", skillCD);
            if (Singleton<InputManager>.GetSingleton().mMoveDir != Vector3.zero && mIsPionner == false && mIsSummon == false)
            {
                Quaternion targetRot = Quaternion.LookRotation(Singleton<InputManager>.GetSingleton().mMoveDir);
            }

            Singleton<EventManager>.GetSingleton().SendEvent(evt, eventReceiver);

            return true;
        }

        public override void Update(float fDeltaTime)
        {
            // The change-hero countdown runs before the active check, since the unit stays
            // inactive for the whole wait.
            if (mIsChangeWJWait)
            {
                mChangeWJWaitTime -= fDeltaTime;
                // At zero the unit is shown, the wait ends, its NavMesh obstacle is switched off
                // and it resets to idle.
                if (mChangeWJWaitTime <= 0.0f)
                {
                    SetActive(true);
                    mIsChangeWJWait = false;
					SetNavMeshObstacle(false);
                    ResetToIdle();
                }
                else if (mIsNeedPlayComeEffect && mChangeWJWaitTime < 1.0f)
                {
                    mIsNeedPlayComeEffect = false;
                    if (mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                    {
                        BaseController.PlayWuJiangComeOutEffect(this, 0);
                    }
                    else
                    {
                        BaseController.PlayWuJiangComeOutEffect(this, 1);
                    }
                }
                    
            }

            // Cooldowns tick even while the unit is inactive, so skills keep recovering while
            // hidden or waiting.
            if (null != mSkillCDs)
            {
                for (int i = 0; i < mSkillCDs.Length; ++i)
                {
                    if (null == mSkillCDs[i])
                        continue;
                    mSkillCDs[i].Update(fDeltaTime);
                }
            }

            // Everything below, including base update, ground snapping, PVP sync and the blink
            // timer, is skipped for inactive units.
            if (!GetActive())
            {
                return;
            }

            base.Update(fDeltaTime);

            if (!GameManager.GetSingleton().IsInLoadingUnityScene)
            {
                // Snapping runs only after the unit has moved more than one unit (squared distance
                // above 1) from the last snapped point ut, and never in a PAOKU region.
                if ((ut - GetPosition()).sqrMagnitude > 1f && Region.getCurRegionType() != ERegionType.ERT_PAOKU)
                {
                    // A short 30-unit ray down from touchV0 against the "GroundColl" layer; a hit
                    // means ground is close below and nothing changes.
                    if (!Physics.Raycast(GetPosition() + touchV0, Vector3.down, out uu, 30f, LayerMask.GetMask(new string[] { "GroundColl" })))
                    {
                        // On a miss, a 3000-unit ray from touchV1 searches for ground. A hit
                        // places the unit 0.2 above it, records that point in ut and re-enables
                        // collision between the character controller and that collider.
                        if (Physics.Raycast(GetPosition() + touchV1, Vector3.down, out uu, 3000f, LayerMask.GetMask(new string[] { "GroundColl" })))
                        {

                            ut = GetPosition();
                            ut.y = uu.point.y + 0.2f;
                            SetPosition(ut);

							Physics.IgnoreCollision (GetDynamicModel ().mPreGameObj.CharacterController, uu.collider, false);
                        }
						else if (((PlayState)Singleton<GameStateManager>.GetSingleton().CurrentState).BattleController.GetType () == BattleType.BTTYPE_OUTDOOR) 
						{
							// Outdoor battles log and count a failure except when the position is
							// exactly (0, 9999, 0).
							if (GetPosition () != new Vector3 (0f, 9999f, 0f)) 
							{
								Debug.LogError ("Touch floor fail!!! " + ((UnityEngine.Object)GetDynamicModel ().mPreGameObj.GameObj).name + " Pos: " + (GetPosition () + touchV1).ToString ());
								mTieDiOutNumber++;
							
								// The reset event is sent on the 51st counted failure, identified
								// by GuidFromServer, and the count returns to zero.
								if (mTieDiOutNumber > 50) 
								{
									
									Event evtResetInitPos = Singleton<EventManager>.GetSingleton ().CreateEvent (EEventName.EN_RESET_TO_INITPOS);
									evtResetInitPos.AddParam ("GUID", GuidFromServer );
									Singleton<EventManager>.GetSingleton ().SendEvent (evtResetInitPos); 
									mTieDiOutNumber=0;
								}
							}
						}
                        else
                            Debug.LogError("Touch floor fail!!! " + ((UnityEngine.Object)GetDynamicModel().mPreGameObj.GameObj).name + " Pos: " + (GetPosition() + touchV1).ToString());
                    }
                }
            }

            // PVP sync is paused while the unit is changing region.
            if (!isInChangeRegion && null != realPVPsyncComponent)
            {
                realPVPsyncComponent.Update(fDeltaTime);
            }

            // 解决纯客户端测试时由于同步组件未初始化的bug
            if (GameManager.GetSingleton().IsServerRealPVP && realPVPsyncComponent == null)
                SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);

            // Blink attack ends when its timer reaches zero or below.
            if (mIsBlinkAttack)
            {
                mBlinkAttackTime -= fDeltaTime;
                if (mBlinkAttackTime <= 0.0f)
                    mIsBlinkAttack = false;
            }
        }

        public override bool OnEvent(Event evt)
        {
            // Destroyed or disposed units swallow every event. The return value matters to
            // callers: true ends processing, false is returned when an invulnerability filter
            // rejects the event.
            if (mIsDestory || mIsDisposed)
            {
                return true;
            }
            // 阵亡的unit收到消息时，直接返回。
            if (GetActive() == false && evt.GetName() != EEventName.EN_ENTER_MINGJIANG && evt.GetName() != EEventName.EN_MONSTER_DIED && evt.GetName() != EEventName.EN_WUJIANG_DIED)
            {
                return true;
            }

            // BuffManager gets first look at collision events and can consume them before any
            // other handling.
            if (evt.GetName() == EEventName.EN_SkillCollisionTarget && Singleton<BuffManager>.GetSingleton().BuffAllEvent(evt, this))
                return true;

            // Events carrying a "unit" param addressed to another unit are swallowed, so only the
            // unit named in a collision event resolves that hit.
            if (evt.HasParam("unit") && evt.GetParam("unit") != this)
            {
                return true;
            }

            if (evt.GetName() == EEventName.EN_WARN_SKILLSTART)
            {
                // Warning start and end adjust mAlertCount; the decrement stops at zero so an
                // unmatched end cannot make it negative.
                ++mAlertCount;
            }
            else if(evt.GetName() == EEventName.EN_WARN_SKILLEND)
            {
                if (mAlertCount > 0)
                    --mAlertCount;
            }

            // The AI sees every event that got past the early filters and can stop further
            // handling by returning false.
            if (null != mAI)
            {
                // AI Handle event
                if (!mAI.OnEvent(evt))
                    return true;
            }

			// A death of any hero or monster triggers this unit's on-death passives with the dead
			// unit as target; the event is consumed here.
			if(evt.GetName() == EEventName.EN_WUJIANG_DIED || 
				evt.GetName() == EEventName.EN_MONSTER_DIED )
            {
                Unit deathunit = evt.GetParam("DeathUnit") as Unit;
                OnTrigger(this, deathunit, BEIDONG_CREATE_TYPE.CREATE_AT_Death, EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE);

                return true;
            }
           
            if (evt.GetName() == EEventName.EN_VICTORY_CMD)
            {
                // Victory goes straight to the state machine, ahead of the invulnerability filters
                // below.
                return stateMachine.HandleEvent(evt);
            }


            if (evt.GetName() == EEventName.EN_CLEAR_BUFF_CMD)
            {
                RemoveAllBuff();

                return true;
            }

            if (evt.GetName() == EEventName.EN_SkillCollisionTarget && BuffPreEvent(evt))
            {
                return true;
            }

            if (evt.GetName() == EEventName.EN_BEAT_BACK)
            {
                // Knockback is ignored while InWuDi, but the event is still consumed either way.
                if (!InWuDi)
                    onBeatBack(evt);
                return true;
            }

            if (evt.GetName() == EEventName.EN_DRAG_TO_FRONT)
            {
                onDragToFront(evt);
                return true;
            }

            if (evt.GetName() == EEventName.EN_DEAD_CMD)
            {
                // Death cancels pending knockback and drag interpolations, then empties the HP
                // bar. The delayed bar's speed is its current value divided by 0.33, so 0.66 gives
                // speed 2. Death then falls through to the state machine.
                beatBackIntpl = null;
                dragToFrontIntpl = null;

                #region 血条归0
                if (null != _headHp.HeadHpSilder)
                {
                    _headHp.HeadHpSilder.value = 0.0f;
                    _headHp.fSpeed = _headHp._headDelayHpSilder.value / 0.33f;
                }

                if (null != _headHp.HeadBallHp)
                {
                    _headHp.HeadBallHp.fillAmount = 0.0f;                    
                }
                #endregion
            }
            // Reset on every event so a skill from an earlier collision is not carried over.
            mCollisionSkill = null;

            bool isHealSkill = false;
            if (evt.GetName() == EEventName.EN_SkillCollisionTarget)
            {
                mCollisionSkill = evt.GetParam("Skill") as Skill;

                if (mCollisionSkill != null && mCollisionSkill.skillType == SKILL_TYPE.HEAL_SKILL)
                {
                    isHealSkill = true;
                }
            }

            // Under skill or unit invulnerability only the listed commands pass, unless the event
            // is a heal; a non-heal collision is not in the list and is rejected with false.
            if ((null != GetDynamicModel().mCurSkill && GetDynamicModel().mCurSkill.mInSkillWuDi || InWuDi) && !isHealSkill)
            {
                if (evt.GetName() != EEventName.EN_DEAD_CMD &&
                    evt.GetName() != EEventName.EN_SkillEND_CMD &&
                    evt.GetName() != EEventName.EN_ATTACK_CMD &&
                    evt.GetName() != EEventName.EN_ENTER_MINGJIANG &&
                    evt.GetName() != EEventName.EN_Skill_BEBREAK &&
                    evt.GetName() != EEventName.EN_Skill_ENABLEBREAK &&
					evt.GetName() != EEventName.EN_MOVE_CMD &&
					evt.GetName() !=EEventName.EN_STOP_MOVE_CMD)
                {
                    return false;
                }
            }

            // Under MianYiShouKong the allowed list is wider: idle commands and collision events
            // also pass, so hits still land while control effects are blocked.
            if ((null != GetDynamicModel().mCurSkill && GetDynamicModel().mCurSkill.mInMianYiShouKong || InMianYiShouKong != 0))
            {
                if (!isHealSkill &&
                    evt.GetName() != EEventName.EN_DEAD_CMD &&
                    evt.GetName() != EEventName.EN_SkillEND_CMD &&
                    evt.GetName() != EEventName.EN_IDLE_CMD &&
                    evt.GetName() != EEventName.EN_SkillCollisionTarget &&
                    evt.GetName() != EEventName.EN_ATTACK_CMD &&
                    evt.GetName() != EEventName.EN_ENTER_MINGJIANG &&
                    evt.GetName() != EEventName.EN_Skill_BEBREAK &&
                    evt.GetName() != EEventName.EN_Skill_ENABLEBREAK &&
                    evt.GetName() != EEventName.EN_MOVE_CMD &&
                    evt.GetName() !=EEventName.EN_STOP_MOVE_CMD)
                {
                    return false;
                }
            }

            if (evt.GetName() == EEventName.EN_SkillCollisionTarget)
            {
                // Hits on a dead unit are consumed without effect.
                if (IsDie)
                    return true;

                mCollisionSkill = evt.GetParam("Skill") as Skill;
                Quaternion hitQuaternion = (Quaternion)evt.GetParam("hitQuaternion");
                uint skillId = mCollisionSkill.effect.mSkillId;
                string hitEffectName = mCollisionSkill.effect.mSkillName;

                int myInstanceId = (int)mCollisionSkill.skillCollisionTargetType;
                bool followUpDamage =(bool)evt.GetParam("FollowUpDamage");
                float damageProportion = mCollisionSkill.GetDamageProportion(followUpDamage);
                int sourceId = mCollisionSkill.mSelfInstanceId;

                int skillEvtId = mCollisionSkill.mId;

                Unit srcUnit = mCollisionSkill.User;
                Unit targetUnit = evt.GetParam("unit") as Unit;

                SkillPropertyCfg skillProperty = Singleton<SkillPropertyCfgMgr>.GetSingleton().GetPropertyCfg(skillId);
                // Elapsed time counts from collider creation when mUseColCreateTime is set,
                // otherwise from skill start, clamped at zero. Example: mCurTime 1.2 and
                // mColCreateTime 0.5 give 0.7; mCurTime 0.3 would give −0.2, stored as 0.
                float curTime = mCollisionSkill.mCurTime - (skillProperty.mUseColCreateTime ? mCollisionSkill.mColCreateTime : 0.0f);
                float diffTime = curTime < 0.0f ? 0.0f : curTime;
                if (null != skillProperty)
                {
                    SKILL_TYPE skillType = skillProperty.fSkillType_1;
                    switch (skillType)
                    {
                        // Heals go to BeCure on the target with the healer's skill slot type; no
                        // dodge, buffs or damage apply.
                        case SKILL_TYPE.HEAL_SKILL:
                            {
                                if (null != targetUnit && null != srcUnit)
                                {
                                    targetUnit.BeCure(srcUnit, skillId, damageProportion, skillEvtId, srcUnit.GetSkillType(skillProperty), diffTime);
                                }
                            }
                            break;
                        case SKILL_TYPE.PHY_SKILL:
                        case SKILL_TYPE.POJI_SKILL:
                        case SKILL_TYPE.MAG_SKILL:
                            {
                                bool dodgeSuccess = false;

                                if (null != srcUnit)
                                {
                                    EUNIT_SKILL_INDEX skillIndex = srcUnit.GetSkillType(skillProperty); 
                                    // Marked events take a display-only path: dodge roll, fake
                                    // damage, commander pause and hit effect, then break without
                                    // triggering buffs or real damage.
                                    if (evt.HasParam("RealPvPClientMainCommander"))
                                    {
                                        if (skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                                        {
                                            // Only normal attacks can be dodged. The roll is a
                                            // float in 1 to 10000; a dodge happens when (dodge −
                                            // hit) × 10000 reaches it. Example: dodge 0.3 and hit
                                            // 0.1 give 2000, so a roll of 1500 dodges and 2500
                                            // does not; with hit ≥ dodge no roll succeeds.
                                            float hitValue = UnityEngine.Random.Range(1f, 10000f);
                                            if ((targetUnit.GetDodgeRatio() - srcUnit.GetHitRatio()) * 10000f >= hitValue)
                                            {
                                                dodgeSuccess = true;
                                                targetUnit.CreateWaveHp(StrTable.getStr(100020), WAVEHPTYPE.LanSe);
                                            }
                                        }
                                        // 为了战斗显示一致，客户端按本地假伤判断
                                        if (!dodgeSuccess && srcUnit != null && targetUnit != null)
                                            targetUnit.HurtFake(srcUnit, skillId, damageProportion, skillEvtId, skillIndex);
                                        if (dodgeSuccess)
                                            break;

                                        if (srcUnit != null && skillProperty.bPauseTime)
                                        {
                                            // 自己是主角 暂停
                                            if (srcUnit == Singleton<UnitManager>.GetSingleton().GetMainCommander())
                                            {
                                                srcUnit.GetDynamicModel().PauseAnimation(Singleton<FightCfg>.GetSingleton().commanderPauseTime);
                                            }
                                        }

                                        PlayBeHitEffect(hitEffectName, srcUnit, hitQuaternion, skillIndex, followUpDamage, true, false);

                                        break;
                                    }

                                    {
                                        if (skillIndex == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                                        {
                                            // Same dodge roll as the display path, for the real
                                            // damage path below.
                                            float hitValue = UnityEngine.Random.Range(1f, 10000f);
                                            if ((targetUnit.GetDodgeRatio() - srcUnit.GetHitRatio()) * 10000f >= hitValue)
                                            {
                                                dodgeSuccess = true;
                                                targetUnit.CreateWaveHp(StrTable.getStr(100020), WAVEHPTYPE.LanSe);
                                            }
                                        }
                                    }

                                    if(dodgeSuccess)
                                        break;
                                
                                    // The shared buff list is refilled with buffs from the
                                    // attacker's on-hit and the target's on-be-hit passives. Each
                                    // buff's OnAllEvent then OnPreEvent may cancel the hit,
                                    // returning true before damage and before
                                    // BuffSkillCollisionTargetPostEvent.
                                    mCreatedBuffs.Clear();
                                    EUNIT_SKILL_INDEX attackSkillType = srcUnit != null ? srcUnit.GetSkillType(skillProperty) : EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;

                                    mCreatedBuffs.AddRange(srcUnit.OnTrigger(srcUnit, targetUnit, BEIDONG_CREATE_TYPE.CREATE_AT_HIT, attackSkillType));
                                    mCreatedBuffs.AddRange(targetUnit.OnTrigger(srcUnit, targetUnit, BEIDONG_CREATE_TYPE.CREATE_AT_BEHIT, attackSkillType));

                                    for (int i = 0; i < mCreatedBuffs.Count; ++i)
                                    {
                                        if (!mCreatedBuffs[i].OnAllEvent(evt, targetUnit))
                                            return true;

                                        if (!mCreatedBuffs[i].OnPreEvent(evt))
                                            return true;
                                    }

                                    // Real damage uses the elapsed time worked out above.
                                    if (srcUnit != null && targetUnit != null) targetUnit.Hurt(srcUnit, skillId, damageProportion, skillEvtId, attackSkillType, false, "", WAVEHPTYPE.NONE, DAMAGE_TYPE.NONE, false, diffTime);

                                    // Lifesteal applies only to normal attacks; the static Damage
                                    // value is read after Hurt and zeroed so the next hit starts
                                    // from nothing.
                                    if (EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL == attackSkillType && Damage.xixueValue > 0.0f)
                                    {
                                        srcUnit.AddHp((int)Damage.xixueValue, targetUnit, attackSkillType);
                                        Damage.xixueValue = 0.0f;
                                    }

                                    // Rebound is split across the target's rebound buffs by their
                                    // share of the total. Example: buffs of 10 and 20 (total 30)
                                    // with 90 rebound credit 30 and 60. Credit goes to the summon
                                    // parent for summons, otherwise to each buff's skill slot.
                                    if (Damage.reboundDamageValue > 0.0f)
                                    {
                                        float totalReboundDamage = targetUnit.Attribute.BuffsReboundDamage;
                                        foreach (UnitAttribute.BuffElement_FightAttri b in targetUnit.Attribute.BuffsReboundDamageBuffAttrs)
                                        {
                                            float damage = b.attri.mReboundDamage / totalReboundDamage * Damage.reboundDamageValue;
                                            if (null != targetUnit)
                                            {
                                                if (targetUnit.mIsSummon && targetUnit.mSummonParent != null)
                                                {
                                                    targetUnit.mSummonParent.Attribute.AddSkillDamage(targetUnit.mSummonSkillIndex, damage);
                                                }
                                                else
                                                {
                                                    targetUnit.Attribute.AddSkillDamage(b.element.mParent.mSkillIndex, damage);
                                                }
                                            }
                                        }

                                        Event updateEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
                                        updateEvt.AddParam("ATTACKER", targetUnit);
                                        Singleton<EventManager>.GetSingleton().SendEvent(updateEvt);

                                        // The attacker then takes the whole rebound as damage,
                                        // truncated to int, and the static value is zeroed.
                                        srcUnit.Hurt((int)Damage.reboundDamageValue, targetUnit, EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, WAVEHPTYPE.NORMALHIT_MAIN, "", true);

                                        Damage.reboundDamageValue = 0.0f;
                                    }

                                    // A crit triggers the attacker's crit passives on a fresh
                                    // list, with the same cancel rules as the on-hit buffs.
                                    if (Damage.crited)
                                    {
                                        mCreatedBuffs.Clear();

                                        mCreatedBuffs.AddRange(srcUnit.OnTrigger(srcUnit, targetUnit, BEIDONG_CREATE_TYPE.CREATE_AT_CritDamage, attackSkillType));

                                        for (int i = 0; i < mCreatedBuffs.Count; ++i)
                                        {
                                            if (!mCreatedBuffs[i].OnAllEvent(evt, targetUnit))
                                                return true;

                                            if (!mCreatedBuffs[i].OnPreEvent(evt))
                                                return true;
                                        }
                                    }

                                    // Only the main commander's animation pauses on a hit with
                                    // bPauseTime set.
                                    if (srcUnit != null && skillProperty.bPauseTime)
                                    {
                                        // 自己是主角 暂停
                                        if (srcUnit == Singleton<UnitManager>.GetSingleton().GetMainCommander())
                                        {
                                            srcUnit.GetDynamicModel().PauseAnimation(Singleton<FightCfg>.GetSingleton().commanderPauseTime);
                                        }
                                    }

                                    PlayBeHitEffect(hitEffectName, srcUnit, hitQuaternion, attackSkillType, followUpDamage);
                                }
                            }
                            break;
                    }
                }

                // Post-hit buff handling runs after a hit that was not cancelled, and the
                // collision is then consumed.
                BuffSkillCollisionTargetPostEvent(evt);
                return true;
            }
            else if (evt.GetName() == EEventName.EN_SkillCollisionTarget && BuffPostEvent(evt))
                return true;

            // Everything not consumed above goes to the state machine, whose result is returned.
            return stateMachine.HandleEvent(evt);
        }

		public override void PlayBeHitEffect(string skillName, Unit srcUnit, Quaternion hitQuaternion, EUNIT_SKILL_INDEX skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, bool followUpDamage = false, bool OnlyHitEffect = false, bool fromClient = false)
        {
            // Units with MianYiShouShang or InWuDi show neither reaction nor effect.
            if (IsMianYiShouShang!= 0 || InWuDi)
                return;

            // A reaction needs the cooldown to have elapsed and an integer roll in 0 to 9999 at or
            // below uProbBeHit. Example: uProbBeHit 2999 gives a 30% chance. OnlyHitEffect skips
            // the reaction but still plays the effect.
            if (fLastBeHitTime + Singleton<FightCfg>.GetSingleton().fCoolDownBeHit <= Time.time
                && UnityEngine.Random.Range(0, 10000) <= Singleton<FightCfg>.GetSingleton().uProbBeHit
                && !OnlyHitEffect) 
            {
                EPlayerState state = (EPlayerState)GetFSM().CurrentState().StateType();
                switch (state)
                {
                    // Attacking and MingJiang states never react, and the cooldown timer is not
                    // refreshed for them.
                    case EPlayerState.Attack:
                    case EPlayerState.MingJiang:
                        break;
                    default:
                        fLastBeHitTime = Time.time;
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BEHIT);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt, eventReceiver);
                        break;
                }
            }           
            
            // Follow-up damage plays the effect in its own phase; the hit rotation and slot index
            // are stored on the returned effect when one is created.
            FxSkill fxskill = FxSkillManager.Instance().PlaySkill(skillName, (int)HIT_EFFECT_POSITION.HIT_POSITION_NODE, followUpDamage ? SkillPhaseType.SP_FOLLOW_UP_DAMAGE : SkillPhaseType.SP_SKILL_DAMAGE, GetDynamicModel(), srcUnit != null ? srcUnit.GetDynamicModel() : null, 0, 1.0f, true, false, true);
            if (null != fxskill)
            {
                fxskill.mHitEffectQuaternion = hitQuaternion;
                fxskill.skillIndex= skillIndex;
            }
        }

        public override uint GetWuJiangType()
        {
            // Same job value as GetJobType, returned as a uint.
            return (uint)mWuJiangInfo.WuJiangCfg.mJob;
        }

        // 重新改变属性
        public override void CalculateAttr(bool IsBuff=true, bool IsPrivateSkill=true, bool IsItem=true)
        {
            // Without slot info the attributes are left exactly as they were. Only mFightAttr is
            // cleared; the const fields are overwritten one by one below. Each stat pairs a slot
            // part with a const part, and the slot's mJinJieLevel is passed where the helpers take
            // a level.
            KengWeiInfo kengWeiInfo = GetKengWeiInfo();
            if (kengWeiInfo == null)
                return;

            Attribute.mFightAttr.Clear();

            if (IsPrivateSkill)
            {
                CalculatePrivateSkill();
            }

            if (IsItem)
            {
                CalculateItemAttr();
            }

            int jinjieLevel = kengWeiInfo.mJinJieLevel;

			Attribute.mFightAttr.AttackPower		= CalculateAttackPower(false, mWuJiangInfo, kengWeiInfo, jinjieLevel);
			Attribute.mFightAttrConst.AttackPower	= CalculateAttackPower(true, mWuJiangInfo, kengWeiInfo, jinjieLevel);

			Attribute.mFightAttr.MagicPower			= CalculateMagicPower(false, mWuJiangInfo, kengWeiInfo, jinjieLevel);
			Attribute.mFightAttrConst.MagicPower	= CalculateMagicPower(true, mWuJiangInfo, kengWeiInfo, jinjieLevel);

			Attribute.mFightAttr.Defense			= CalculateDefense(false, mWuJiangInfo, kengWeiInfo, jinjieLevel);
			Attribute.mFightAttrConst.Defense		= CalculateDefense(true, mWuJiangInfo, kengWeiInfo, jinjieLevel);

			Attribute.mFightAttr.MagicDefense		= CalculateMagicDefense(false, mWuJiangInfo, kengWeiInfo, jinjieLevel);
			Attribute.mFightAttrConst.MagicDefense	= CalculateMagicDefense(true, mWuJiangInfo, kengWeiInfo, jinjieLevel);

			// HP is scaled by the ratio in ten-thousandths. Example: HP 1000 and ratio 500 give
			// 1000 × 1.05 = 1050.
			Attribute.mFightAttr.HP					= CalculateHP(mWuJiangInfo, false, kengWeiInfo, jinjieLevel) * (1+CalculateHPIncRatio(mWuJiangInfo, kengWeiInfo) / 10000f);
			Attribute.mFightAttrConst.HP			= CalculateHP(mWuJiangInfo, true, kengWeiInfo, jinjieLevel);

			Attribute.mFightAttr.MagicPenetrate		= CalculateMagicPenetrate(false, mWuJiangInfo, kengWeiInfo);
			Attribute.mFightAttrConst.MagicPenetrate= CalculateMagicPenetrate(true, mWuJiangInfo, kengWeiInfo);

			Attribute.mFightAttr.DefensePenetrate	= CalculateDefensePenetrate(false, mWuJiangInfo, kengWeiInfo);
			Attribute.mFightAttrConst.DefensePenetrate = CalculateDefensePenetrate(true, mWuJiangInfo, kengWeiInfo);

			Attribute.mFightAttr.CDDec				= CalculateCDDec(mWuJiangInfo, kengWeiInfo, false);
			Attribute.mFightAttr.AttackInc			= CalculateAttackInc(mWuJiangInfo, kengWeiInfo);

			Attribute.mFightAttr.CritRatio			= CalculateCritRatio(WuJiangInfo, kengWeiInfo, false);

			Attribute.mFightAttr.DeCritRatio		= CalculateDeCritRatio(WuJiangInfo, kengWeiInfo, false);

			Attribute.mFightAttr.CritDamage			= CalculateCritDamage(mWuJiangInfo, false, kengWeiInfo);

			Attribute.mFightAttr.CritCure			= CalculateCritCure(WuJiangInfo, kengWeiInfo, false);

			Attribute.mFightAttr.DodgeRatio			= CalculateDodgeRatio(mWuJiangInfo, false, kengWeiInfo);

			Attribute.mFightAttr.HitRatio			= CalculateHitRatio(WuJiangInfo, kengWeiInfo, false);

			Attribute.mFightAttr.ParryRatio			= CalculateParryRatio(WuJiangInfo, kengWeiInfo, false);

			Attribute.mFightAttr.ParryValue			= CalculateParryValue(false, WuJiangInfo, kengWeiInfo);
			Attribute.mFightAttrConst.ParryValue	= CalculateParryValue(true, WuJiangInfo, kengWeiInfo);

			Attribute.mFightAttr.HPRestoreRatio		= CalculateHPRestoreRatio(WuJiangInfo, kengWeiInfo, false);

			Attribute.mFightAttr.DefensePenetrateIncRatio = CalculateDefensePenetrateIncRatio(mWuJiangInfo, kengWeiInfo, false);

			Attribute.mFightAttr.MagicPenetrateIncRatio = CalculateMagicPenetrateIncRatio(mWuJiangInfo, kengWeiInfo, false);

			Attribute.mFightAttr.HPRestoreValue		= CalculateHPRestoreValue(false, WuJiangInfo, kengWeiInfo);
			Attribute.mFightAttrConst.HPRestoreValue= CalculateHPRestoreValue(true, WuJiangInfo, kengWeiInfo);

			Attribute.mFightAttr.MoveSpeed			= CalculateMoveSpeed(WuJiangInfo, kengWeiInfo, false);

			Attribute.mFightAttr.MoveSpeedIncRatio	= CalculateMoveSpeedIncRatio(WuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.AttackIncRatio		= CalculateAttackIncRatio(mWuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.MagicIncRatio		= CalculateMagicIncRatio(mWuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.DefenseIncRatio	= CalculateDefenseIncRatio(mWuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.MagicDefIncRatio	= CalculateMagicDefIncRatio(mWuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.HPIncRatio			= CalculateHPIncRatio(mWuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.CritDamageDecRatio	= CalculateCritDamageDecRatio(WuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.PhyDamageIncRatio	= CalculatePhyDamageIncRatio(WuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.PhyDamageDecRatio	= CalculatePhyDamageDecRatio(WuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.MagicDamageIncRatio= CalculateMagicDamageIncRatio(WuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.MagicDamageDecRatio= CalculateMagicDamageDecRatio(WuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.CureIncRatio		= CalculateCureIncRatio(WuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.BeCureIncRatio		= CalculateBeCureIncRatio(WuJiangInfo, kengWeiInfo);
			Attribute.mFightAttr.HPAbsorb			= CalculateHPAbsorb(WuJiangInfo, kengWeiInfo);

            // Each HP part is truncated before adding; with 1050 and 200.7 the max is 1250.
            // Current HP is also set to the max, so recalculating mid-battle refills health.
            Attribute.mMaxHp	= (int)Attribute.mFightAttr.HP+(int)Attribute.mFightAttrConst.HP;
			Attribute.mCurHp	= (int)Attribute.mFightAttr.HP+(int)Attribute.mFightAttrConst.HP;
			// Move speed is the config run speed plus the computed bonus.
			Attribute.mMoveSpeed= Attribute.mWuJiangPropertyCfg.mRunSpeed+Attribute.mFightAttr.MoveSpeed;
        }

		EmBattleInfo GetEmBattleInfo()
		{
			// FB regions use the first EmBattle; the real-time QIE_CUO region uses the arena
			// formation's entry; any other region returns null.
			EmBattleInfo battleInfo = null;
			ERegionType regiontype = Region.getRegionType (PlayState.regionResId);

			if (regiontype == ERegionType.ERT_FB ||
				regiontype == ERegionType.ERT_FB_2 ||
				regiontype == ERegionType.ERT_FB_3 ||
				regiontype == ERegionType.ERT_FB_4 ||
				regiontype == ERegionType.ERT_FB_5 ||
				regiontype == ERegionType.ERT_FB_6) 
			{
				battleInfo = PlayState.mainPlayer.mCompleteMember.EmBattles [0];
			} 
			else if (regiontype == ERegionType.ERT_RealTime_QIE_CUO) 
			{
				battleInfo = PlayState.mainPlayer.mCompleteMember.EmBattles [(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)];
			}
		
			return battleInfo;
		}

        public static float CalculateManLi(WuJiangInfo wujiang)
        {
            float first = 0;

            // Stat = base + grow × (stars − default stars for the hero's quality) + talent bonus.
            // The talent bonus applies only to heroes owned by the main player or with TargetGuid
            // 0. Example: base 50, grow 4, 5 stars against a default of 3 and bonus 10 give 68;
            // stars below the default lower the stat.
            if (wujiang.TargetGuid == PlayState.mainPlayer.Attribute.mGuid || wujiang.TargetGuid == 0)
            {
                first = mTianFuJiaCheng.man_li;
            }
            else
			{
				MatchPlayer k =Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(wujiang.TargetGuid);
            }

            int starDefault = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarbyPinzhi((int)wujiang.WuJiangCfg.mPinZhi);
            return wujiang.WuJiangCfg.fManLi + wujiang.WuJiangCfg.fManLiGrow * (wujiang.Stars - starDefault) + first;
        }

        public static float CalculateLingWu(WuJiangInfo wujiang)
        {
            float first = 0;

            // Same formula as CalculateManLi with the LingWu fields and talent bonus.
            if (wujiang.TargetGuid == PlayState.mainPlayer.Attribute.mGuid || wujiang.TargetGuid == 0)
            {
                first = mTianFuJiaCheng.ling_wu;
            }
            else
			{
				MatchPlayer k =Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(wujiang.TargetGuid);
            }

            int starDefault = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarbyPinzhi((int)wujiang.WuJiangCfg.mPinZhi);
            return wujiang.WuJiangCfg.fLingWu + wujiang.WuJiangCfg.fLingWuGrow * (wujiang.Stars - starDefault) + first;
        }

        public static float CalculateJianRen(WuJiangInfo wujiang)
        {
            float first = 0;

            // Same formula as CalculateManLi with the JianRen fields and talent bonus.
            if (wujiang.TargetGuid == PlayState.mainPlayer.Attribute.mGuid || wujiang.TargetGuid == 0)
            {
                first = mTianFuJiaCheng.jian_ren;
            }
            else
			{
				MatchPlayer k =Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(wujiang.TargetGuid);
            }

            int starDefault = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarbyPinzhi((int)wujiang.WuJiangCfg.mPinZhi);
            return wujiang.WuJiangCfg.fJianRen + wujiang.WuJiangCfg.fJianRenGrow * (wujiang.Stars - starDefault) + first;
        }

        public static float CalculateMinRui(WuJiangInfo wujiang)
        {
            float first = 0;

			// Same formula as CalculateManLi with the MinRui fields and talent bonus.
			if (wujiang.TargetGuid == PlayState.mainPlayer.Attribute.mGuid || wujiang.TargetGuid == 0)
            {
                first = mTianFuJiaCheng.min_rui;
            }
            else
			{
				MatchPlayer k =Singleton<MatchPlayerManager>.GetSingleton().GetMatchPlayerByGuid(wujiang.TargetGuid);
            }

            int starDefault = Singleton<HeroStarCfgMgr>.GetSingleton().GetHeroStarbyPinzhi((int)wujiang.WuJiangCfg.mPinZhi);
            return wujiang.WuJiangCfg.fMinRui + wujiang.WuJiangCfg.fMinRuiGrow * (wujiang.Stars - starDefault) + first;
        }

        public static float CalculateAttackPower(bool IsConst, WuJiangInfo mwujianginfo, KengWeiInfo kengwei=null, int playerLevel=1)
        {
			float val = 0;
            // The const result always includes ManLi × mManLiForCostAttack, with the slot's const
            // part added only when the main player's FuWenPowStartTime check passes and a slot is
            // given. Example: ManLi 68 and a factor of 2 add 136. The non-const result is the
            // slot's part, or 0 without a slot.
            if (IsConst)
            {
				if(PlayState.mainPlayer.Attribute.FuWenPowStartTime!="")
					if(kengwei!=null)
						val = KengWei.CalculateAttackPower(kengwei,playerLevel, IsConst);

                return val + CalculateManLi(mwujianginfo) * Singleton<FightCfg>.GetSingleton().mManLiForCostAttack;
            }
            else
            {
				if(kengwei!=null)
					val = KengWei.CalculateAttackPower(kengwei,playerLevel, IsConst);
            }

            return val;
        }

        public static float CalculateMagicPower(bool IsConst, WuJiangInfo mwujianginfo, KengWeiInfo kengwei=null, int playerLevel=1)
        {
			float val = 0;
            // Same shape as CalculateAttackPower, with LingWu × mLingWuForCostMagic as the stat
            // term.
            if (IsConst)
            {
				if(PlayState.mainPlayer.Attribute.FuWenPowStartTime!="")
					if(kengwei!=null)
						val = KengWei.CalculateMagicPower(kengwei,playerLevel, IsConst);
                return val + CalculateLingWu(mwujianginfo) * Singleton<FightCfg>.GetSingleton().mLingWuForCostMagic;
            }
            else
            {
				if(kengwei!=null)
					val = KengWei.CalculateMagicPower(kengwei,playerLevel, IsConst);
            }

            return val;
        }

        public static float CalculateHP(WuJiangInfo wujiang, bool IsConst, KengWeiInfo kengwei=null, int playerLevel=1)
        {
			float val = 0;
            // Same shape as CalculateAttackPower, with JianRen × mJianRenForCostHp as the stat
            // term.
            if (IsConst)
            {
				if(PlayState.mainPlayer.Attribute.FuWenPowStartTime!="")
					if(kengwei!=null)
						val = KengWei.CalculateHP(kengwei,playerLevel, IsConst);


                return val + CalculateJianRen(wujiang) * Singleton<FightCfg>.GetSingleton().mJianRenForCostHp;
            }
            else
            {
				if(kengwei!=null)
					val = KengWei.CalculateHP(kengwei,playerLevel, IsConst);
            }

            return val;
        }

        public static float CalculateDefense(bool IsConst, WuJiangInfo mwujianginfo, KengWeiInfo kengwei=null, int playerLevel=1)
        {
			float val = 0;
            // Same shape as CalculateAttackPower, with MinRui × mMinRuiForCostDefense as the stat
            // term.
            if (IsConst)
            {
				if(PlayState.mainPlayer.Attribute.FuWenPowStartTime!="")
					if(kengwei!=null)
						val = KengWei.CalculateDefense(kengwei,playerLevel, IsConst);

                return val + CalculateMinRui(mwujianginfo) * Singleton<FightCfg>.GetSingleton().mMinRuiForCostDefense;
            }
            else
            {
				if(kengwei!=null)
					val = KengWei.CalculateDefense(kengwei,playerLevel, IsConst);
            }

            return val;
        }

        public static float CalculateMagicDefense(bool IsConst, WuJiangInfo mwujianginfo, KengWeiInfo kengwei=null, int playerLevel=1)
        {
			float val = 0;
            // Same shape as CalculateDefense, with mMinRuiForCostMagDefense as the factor.
            if (IsConst)
            {
				if(PlayState.mainPlayer.Attribute.FuWenPowStartTime!="")
					if(kengwei!=null)
						val = KengWei.CalculateMagicDefense(kengwei,playerLevel, IsConst);

                return val + CalculateMinRui(mwujianginfo) * Singleton<FightCfg>.GetSingleton().mMinRuiForCostMagDefense;
            }
            else
            {
				if(kengwei!=null)
					val = KengWei.CalculateMagicDefense(kengwei,playerLevel, IsConst);
            }

            return val;
        }

        public static float CalculateMagicPenetrate(bool IsConst, WuJiangInfo mwujianginfo, KengWeiInfo kengwei=null)
        {
			float val = 0;
            // No stat term: the const value is the gated slot part, the non-const value the slot
            // part, each 0 without a slot.
            if (IsConst)
            {
				if(PlayState.mainPlayer.Attribute.FuWenPowStartTime!="")
					if(kengwei!=null)
						val = KengWei.CalculateMagicPenetrate(kengwei, IsConst);

                return val;
            }
            else{
				if(kengwei!=null)
					 val = KengWei.CalculateMagicPenetrate(kengwei, IsConst);
            }

            return val;
        }

        public static float CalculateDefensePenetrate(bool IsConst, WuJiangInfo mwujianginfo, KengWeiInfo kengwei=null)
        {
			float val = 0;
            if (IsConst)
            {
				if(PlayState.mainPlayer.Attribute.FuWenPowStartTime!="")
					if(kengwei!=null)
						val = KengWei.CalculateDefensePenetrate(kengwei, IsConst);
                return val;
            }
            else
            {
				if(kengwei!=null)
					val = KengWei.CalculateDefensePenetrate(kengwei, IsConst);
            }

            return val;
        }

        public static float CalculateCDDec(WuJiangInfo mwujianginfo, KengWeiInfo kengwei, bool IsConst)
        {
			// IsConst does not change the result; both slot parts are summed, and a missing slot
			// gives 0.
			if(kengwei==null)
				return 0;
            
			return KengWei.CalculateCDDec(kengwei, true) +
				KengWei.CalculateCDDec(kengwei, false);
        }

		public static float CalculateCritRatio(WuJiangInfo mwujianginfo, KengWeiInfo kengwei, bool IsConst)
        {
			if(kengwei==null)
				return 0;

			return KengWei.CalculateCritRatio(kengwei, true)+KengWei.CalculateCritRatio(kengwei, false);
        }

        public static float CalculateDeCritRatio(WuJiangInfo mwujianginfo, KengWeiInfo kengwei, bool IsConst)
        {
			if(kengwei==null)
				return 0;

			return KengWei.CalculateDeCritRatio(kengwei, true)+KengWei.CalculateDeCritRatio(kengwei, false);
        }

        public static float CalculateCritDamage(WuJiangInfo wujiang, bool IsConst, KengWeiInfo kengwei= null)
        {
            // The MinRui term is added even without a slot; the slot's two parts are added when
            // one is given.
            float t = Singleton<FightCfg>.GetSingleton().mAddCritDamageByMinRui * CalculateMinRui(wujiang);

			if(kengwei!=null)
				t+= KengWei.CalculateCritDamage(kengwei, true)+KengWei.CalculateCritDamage(kengwei, false); 

			return t;
        }

		public static float CalculateCritCure(WuJiangInfo mwujianginfo, KengWeiInfo kengwei, bool IsConst)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculateCritCure(kengwei, true)+KengWei.CalculateCritCure(kengwei, false);
        }

        public static float CalculateDodgeRatio(WuJiangInfo wujiang, bool IsConst, KengWeiInfo kengwei= null)
        {
            // Dodge works like CalculateCritDamage, with the mAddDodgeRatioByMinRui factor as the
            // stat term.
            float t = Singleton<FightCfg>.GetSingleton().mAddDodgeRatioByMinRui * CalculateMinRui(wujiang);
			if(kengwei!=null)
				t+=KengWei.CalculateDodgeRatio(kengwei, true)+KengWei.CalculateDodgeRatio(kengwei, false);
			return t;
        }

        public static float CalculateHitRatio(WuJiangInfo mwujianginfo, KengWeiInfo kengwei, bool IsConst)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculateHitRatio(kengwei, true)+KengWei.CalculateHitRatio(kengwei, false);
        }

        public static float CalculateParryRatio(WuJiangInfo mwujianginfo, KengWeiInfo kengwei,bool IsConst)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculateParryRatio(kengwei, true)+KengWei.CalculateParryRatio(kengwei, false);
        }

        public static float CalculateParryValue(bool IsConst, WuJiangInfo mwujianginfo, KengWeiInfo kengwei)
        {
         	float val = 0;
            // The const value uses the same gate as the power helpers; the non-const value is the
            // slot part or 0.
            if (IsConst)
           	{
				if(PlayState.mainPlayer.Attribute.FuWenPowStartTime!="")
					if(kengwei!=null)
						val = KengWei.CalculateParryValue(kengwei, IsConst);
                return val;
            }
            else
           	{
				if(kengwei==null)
					return 0;
				return KengWei.CalculateParryValue(kengwei, IsConst);
            }
        }

        public static float CalculateHPRestoreRatio(WuJiangInfo wujianginfo, KengWeiInfo kengwei, bool IsConst)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculateHPRestoreRatio(kengwei, true)+KengWei.CalculateHPRestoreRatio(kengwei, false);
        }

        public static float CalculateDefensePenetrateIncRatio(WuJiangInfo wujiang, KengWeiInfo kengwei, bool IsConst)
        {
			if(kengwei==null)
				return 0;
			// Adds ManLi × mAddDefensePenetrateByManLi between the two slot parts, without the ×
			// 10000 used in the IncRatio helpers below.
			return  KengWei.CalculateDefensePenetrateIncRatio(kengwei, true) +
            			Singleton<FightCfg>.GetSingleton().mAddDefensePenetrateByManLi * CalculateManLi(wujiang)+
						KengWei.CalculateDefensePenetrateIncRatio(kengwei, false);
        }
        public static float CalculateMagicPenetrateIncRatio(WuJiangInfo wujiang, KengWeiInfo kengwei, bool IsConst)
        {
			if(kengwei==null)
				return 0;
			// Adds LingWu × mAddMagicByLingWu between the two slot parts, unscaled.
			return KengWei.CalculateMagicPenetrateIncRatio(kengwei, true) +
            			Singleton<FightCfg>.GetSingleton().mAddMagicByLingWu * CalculateLingWu(wujiang)+
						KengWei.CalculateMagicPenetrateIncRatio(kengwei, false);
        }

        public static float CalculateMoveSpeed(WuJiangInfo mwujianginfo, KengWeiInfo kengwei, bool IsConst)
        {
            // Const speed is always 0; the bonus is the sum of both slot parts.
            if (IsConst)
                return 0;

			if(kengwei==null)
				return 0;

			return KengWei.CalculateMoveSpeed(kengwei, true) + KengWei.CalculateMoveSpeed(kengwei, false);
        }

		public static float CalculateMoveSpeedIncRatio(WuJiangInfo mwujianginfo, KengWeiInfo kengwei)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculateMoveSpeedIncRatio(kengwei, true) + KengWei.CalculateMoveSpeedIncRatio(kengwei, false);
        }

		public static float CalculateAttackIncRatio(WuJiangInfo wujiang, KengWeiInfo kengwei)
		{
			if(kengwei==null)
				return 0;
			// The stat term is scaled by 10000 into the same units as the slot parts.
			return KengWei.CalculateAttackIncRatio(kengwei, true) + 
			Singleton<FightCfg>.GetSingleton().mAddDefensePenetrateByManLi * CalculateManLi(wujiang) * 10000f +
				KengWei.CalculateAttackIncRatio(kengwei, false);
		}

		public static float CalculateMagicIncRatio(WuJiangInfo wujiang, KengWeiInfo kengwei)
		{
			if(kengwei==null)
				return 0;
			return KengWei.CalculateMagicIncRatio(kengwei, true) + 
			Singleton<FightCfg>.GetSingleton().mAddMagicByLingWu * CalculateLingWu(wujiang) * 10000f +
				KengWei.CalculateMagicIncRatio(kengwei, false);
		}

		public static float CalculateDefenseIncRatio(WuJiangInfo wujiang, KengWeiInfo kengwei)
		{
			if(kengwei==null)
				return 0;
			// Defense and magic defense ratios share the mAddDefenseOrMagicDefByJianRen factor.
			return KengWei.CalculateDefenseIncRatio(kengwei, true) + 
			Singleton<FightCfg>.GetSingleton().mAddDefenseOrMagicDefByJianRen * CalculateJianRen(wujiang) * 10000f +
				KengWei.CalculateDefenseIncRatio(kengwei, false);
		}

		public static float CalculateMagicDefIncRatio(WuJiangInfo wujiang, KengWeiInfo kengwei)
		{
			if(kengwei==null)
				return 0;
			return KengWei.CalculateMagicDefIncRatio(kengwei, true) + 
			Singleton<FightCfg>.GetSingleton().mAddDefenseOrMagicDefByJianRen * CalculateJianRen(wujiang) * 10000f +
				KengWei.CalculateMagicDefIncRatio(kengwei, false);
		}

		public static float CalculateHPIncRatio(WuJiangInfo wujiang, KengWeiInfo kengwei)
		{
			if(kengwei==null)
				return 0;
			// Result is in ten-thousandths, divided by 10000 in CalculateAttr. Example: factor
			// 0.001 and JianRen 50 give 0.05 × 10000 = 500, a 5% HP increase.
			return KengWei.CalculateHPIncRatio(kengwei, true) + 
			Singleton<FightCfg>.GetSingleton().mAddHPByJianRen * CalculateJianRen(wujiang) * 10000f +
				KengWei.CalculateHPIncRatio(kengwei, false);
		}

        public static float CalculateAttackInc(WuJiangInfo wujiang, KengWeiInfo kengwei)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculateAttackInc(kengwei, true) + KengWei.CalculateAttackInc(kengwei, false);
        }
        public static float CalculateCritDamageDecRatio(WuJiangInfo wujianginfo, KengWeiInfo kengwei)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculateCritDamageDecRatio(kengwei, true)+KengWei.CalculateCritDamageDecRatio(kengwei, false);
        }
        public static float CalculatePhyDamageIncRatio(WuJiangInfo wujianginfo, KengWeiInfo kengwei)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculatePhyDamageIncRatio(kengwei, true)+KengWei.CalculatePhyDamageIncRatio(kengwei, false);
        }
        public static float CalculatePhyDamageDecRatio(WuJiangInfo wujianginfo, KengWeiInfo kengwei)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculatePhyDamageDecRatio(kengwei, true)+KengWei.CalculatePhyDamageDecRatio(kengwei, false);
        }
        public static float CalculateMagicDamageIncRatio(WuJiangInfo wujianginfo, KengWeiInfo kengwei)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculateMagicDamageIncRatio(kengwei, true)+KengWei.CalculateMagicDamageIncRatio(kengwei, false);
        }
        public static float CalculateMagicDamageDecRatio(WuJiangInfo wujianginfo, KengWeiInfo kengwei)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculateMagicDamageDecRatio(kengwei, true)+KengWei.CalculateMagicDamageDecRatio(kengwei, false);
        }
        public static float CalculateCureIncRatio(WuJiangInfo wujianginfo, KengWeiInfo kengwei)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculateCureIncRatio(kengwei, true)+KengWei.CalculateCureIncRatio(kengwei, false);
        }
        public static float CalculateBeCureIncRatio(WuJiangInfo wujianginfo, KengWeiInfo kengwei)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculateBeCureIncRatio(kengwei, true)+KengWei.CalculateBeCureIncRatio(kengwei, false);
        }
        public static float CalculateHPAbsorb(WuJiangInfo wujianginfo, KengWeiInfo kengwei)
        {
			if(kengwei==null)
				return 0;
			return KengWei.CalculateHPAbsorb(kengwei, true)+KengWei.CalculateHPAbsorb(kengwei, false);
        }

		public static float CalculateHPRestoreValue(bool isConst, WuJiangInfo wujianginfo, KengWeiInfo kengwei)
        {
			float val=0;
            // Const value uses the same gate as the power helpers; the non-const value is the slot
            // part or 0.
            if (isConst)
            {
				if(PlayState.mainPlayer.Attribute.FuWenPowStartTime!="")
					if(kengwei!=null)
						val = KengWei.CalculateHPRestoreValue(kengwei, isConst);
                return val;
            }
            else
            {
				if(kengwei==null)
					return 0;
				return KengWei.CalculateHPRestoreValue(kengwei, isConst);
            }
        }

        public static float CalculateDamagePlusValue(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculateCommomDefenceAddValue(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculateDamagePlusRateValue(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculateDamageReduceRateValue(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculateTotalCritRatio(float BaseCritRatio, WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return BaseCritRatio;
        }

        public static float CalculateIgnorDefence(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculateAtkAddEnergy(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculateBackupEnergyAdd(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculateAddCureRate(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculateWeaponAtkAddRate(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculatePeiJianDefAddRate(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculateShiPinMaxHpAddRate(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculateWeaponEffectParam1AddValue(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculateWeaponEffectParam2AddValue(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculatePeiJianEffectParam1AddValue(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float CalculatePeiJianEffectParam2AddValue(WuJiangPropertyCfg property, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public static float DoggeValToRate(float doggeValue)
        {
            return doggeValue / doggeValue;
        }

        public static float CalculateDoggeValue(float baseDoggeValue, WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return baseDoggeValue;
        }

        public static float CalculateBeAttackEneryAdd(WuJiangInfo wujiang, bool nextJieDuan = false)
        {
            return 1f;
        }

        public override EUNIT_SKILL_INDEX GetSkillType(SkillPropertyCfg skillProperty)
        {
            // Maps a skill config to its slot index through WuJiangInfo; OnEvent relies on this
            // for dodge eligibility, lifesteal and crit triggers.
            return mWuJiangInfo.GetSkillType(skillProperty);
        }  
        public override EUNIT_SKILL_INDEX GetSkillType(uint skillId)
        {
            return mWuJiangInfo.GetSkillType(skillId);
        }
        
        //获取绕该单位旋转90度且离它最近的两个位置
        public Vector3[] GetTwoFixedNearPos()
        {
            // Each point is one unit from the unit, halfway between forward and right or left.
            // Example: facing +z with right +x gives offsets of about (0.707, 0, 0.707) and
            // (−0.707, 0, 0.707), 90 degrees apart.
            Vector3 position = GetPosition();
            Vector3 dir = GetDynamicModel().GetTransform().forward;
            Vector3 rightNorm = GetDynamicModel().GetTransform().right;
            Vector3 leftNorm = -rightNorm;
            Vector3[] nearPoss = {position + (dir + rightNorm).normalized, position + (dir + leftNorm).normalized};
            return nearPoss;
        }
        
        //召唤冥将后开始统计cd能量非自然回复时间
        public void CareCdEnergyIncStart()
        {
            // realtimeSinceStartup is not affected by Time.timeScale, so the start time holds even
            // when game time is paused or scaled.
            mLastCareCdEnergyIncTime = Time.realtimeSinceStartup;
        }
        
        public bool CareCdEnergyIncCoolDownEnd()
        {
			return false;
        }
        
        public void SetBeEnviromentRole()
        {
            // Replaces whatever tag the model's GameObject had.
            GetDynamicModel().GetGameObject().tag = "EnviromentPlayer";
        }

        public override float GetEnergy()
        {
            // Returns the owner's current energy; match players are scanned in order, and 0 comes
            // back when no owner is found.
            if (ParentPlayerGUID == PlayState.mainPlayer.Attribute.mGuid)
            {
                return PlayState.mainPlayer.Attribute.mCurEnergy;
            }
            else
            {
                for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; ++i)
                {
                    MatchPlayer p = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i];
                    if (p.TargetGuid == ParentPlayerGUID)
                        return p.Attribute.mCurEnergy;
                }
            }

            return 0;
        }

        public static void SetTianFuJiaChengAttr(NetProto.MsgInbornSyncAddHeroAttr msg)
        {
            // Replaces the talent bonus shared by every hero; attributes already computed keep the
            // old bonus until CalculateAttr runs again.
            mTianFuJiaCheng = msg;
        }

        public bool IsInYingKong()
        {
            // True in the Abnormal, BingDong and Fear states and false in every other state.
            EPlayerState state = (EPlayerState)stateMachine.CurrentState().StateType();
            switch (state)
            {
                case EPlayerState.Abnormal:
                case EPlayerState.BingDong:
                case EPlayerState.Fear:
                    return true;
            }

            return false;

        }

        public bool IsInChenMo()
        {
            return IsChenMo;
        }

		public void AddNavAgentAndObstacle()
		{
			// The agent and obstacle are cached after the model adds them, and the obstacle's
			// squared radius is stored so later checks can compare squared distances.
			GetDynamicModel ().mPreGameObj.AddNavAgentAndObstacle ();
			navMeshAgent = GetDynamicModel ().mPreGameObj.NavMeshAgent;
			navMeshObstacle = GetDynamicModel ().mPreGameObj.NavMeshObstacle;
            mNavMeshObstacleRadiusSqr = navMeshObstacle.radius * navMeshObstacle.radius;
		}

		public void RemoveNavAgentAndObstacle()
		{
			// Cached references are cleared after removal; the stored squared radius is left as it
			// was.
			GetDynamicModel ().mPreGameObj.RemoveNavAgentAndObstacle ();
			navMeshAgent = null;
			navMeshObstacle = null;
		}

        /// <summary>
        /// Static and shared by all heroes. It starts as a newly constructed message, so the talent
        /// helpers read its initial field values until SetTianFuJiaChengAttr replaces it.
        /// </summary>
        static NetProto.MsgInbornSyncAddHeroAttr mTianFuJiaCheng = new NetProto.MsgInbornSyncAddHeroAttr();

    }
}
