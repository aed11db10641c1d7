/*
 * Models one battle unit. It binds a FxDynamicModel, owns the pooled head HP panel, the buff list,
 * passive skills grouped by trigger type, immunity counters, the target and the AI, and turns stat
 * fields into combat numbers. The constructor binds the model and fetches the head panel, and
 * InitAttribute must run before anything reads Attribute. Each frame, Update throttles the AI and
 * refreshes the panel every other frame, and LateUpdate projects the panel and talk UI into screen
 * space. Damage runs through Hurt, GetDamage, the HP floors and then HPModifyProcess for death
 * events; in server real PVP many steps send messages instead. Teardown is Destory, which queues
 * the unit, followed later by Dispose.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using PublicEnum;
using NetProto;
using ProtoBuf;

namespace PridaTec
{
    /// <summary>
    /// Destory releases pooled, managed and scene resources and passes the unit to
    /// DisposeManager.addDispose. Dispose only nulls references and sets mIsDisposed, which Hurt,
    /// HurtFake and ReduceHp check before they touch HP.
    /// </summary>
    public class Unit : IDisposeClass
    {
        /// <summary>
        /// Holds the last value passed to SetActive. GetActive does not read it and asks the bound
        /// model instead, so the two can differ if the model is toggled by other code.
        /// </summary>
        public bool mActive = true;
        /// <summary>
        /// Stays null until InitAttribute runs, because the constructor does not create it. While
        /// it is null the Target setter skips its network message and passive trigger, but nearly
        /// every stat getter and damage path dereferences it.
        /// </summary>
        protected UnitAttribute mAttribute;

        /// <summary>
        /// ChangeAI builds each new AI through this factory, so the factory has to be assigned
        /// before ChangeAI is called.
        /// </summary>
        protected AiFactory mAIFactory;
        /// <summary>
        /// Driven from AIUpdate with a batched delta. Destory and ChangeAI call its Destory before
        /// they drop it.
        /// </summary>
        public AiBase mAI;

        public readonly int Id;             // 单位唯一编号
        public readonly uint ResId;

        /// <summary>
        /// Set by Bind, which also stores this unit in the model's mUnit, so model and unit refer
        /// to each other.
        /// </summary>
        protected FxDynamicModel model;
        /// <summary>
        /// SetNavMeshObstacle leaves at most one of the obstacle and the agent enabled, and
        /// CloseObstacleAndAgent turns both off.
        /// </summary>
        protected NavMeshObstacle navMeshObstacle;
        protected NavMeshAgent navMeshAgent;
        /// <summary>
        /// Cache for SetNavMeshObstacle. setOnce forces the first call through, setCurNavState
        /// remembers the last requested state so that repeats return early, and needStopNavAgent
        /// asks Update to stop the agent once the agent is on the nav mesh.
        /// </summary>
        bool setOnce = false, setCurNavState = false, needStopNavAgent = false;
        public float mNavMeshObstacleRadiusSqr;

        /// <summary>
        /// Created in the constructor and cleared in Destory; nothing else in this class reads it.
        /// </summary>
        protected Dictionary<string, object> properties;
        /// <summary>
        /// Routes events to OnEvent. It registers EN_CLEAR_BUFF_CMD at construction and unregisters
        /// it in Destory, and the death commands from Hurt and HPModifyProcess are addressed to it.
        /// </summary>
        public EventReceiver eventReceiver;

        /// <summary>
        /// Wraps the CharacterController found among the model's children. SetRotation rotates
        /// through it and GetBodyRadius reads its radius. Destory disposes it and sets it to null,
        /// so those calls must not run after Destory.
        /// </summary>
        protected HeroCharacterController controller;

        //受击位移
        protected RectlinerDisplaceIntpl beatBackIntpl;
        /// <summary>
        /// Each displacement interpolator is created on the first push or pull and reused after
        /// that. isRectlinerDisplaceFinished treats one that was never created as finished.
        /// </summary>
        protected RectlinerDisplaceIntpl dragToFrontIntpl;

        /// <summary>
        /// Hurt and ReduceHp pick the main or enemy damage text colour from this field. Hurt(int)
        /// records damage only between different teams, and the isMySon branches compare the
        /// hitting unit's team with MAINPLAYER_TEAM.
        /// </summary>
        public UNIT_TEAM mTeam;

        // 角色相关
        protected List<Buff> mBuffs = new List<Buff>();
        /// <summary>
        /// Scratch list for RemoveBuff. Matching buffs are collected first, so the
        /// BuffManager.RemoveBuff calls run only after the enumeration of mBuffs has finished.
        /// </summary>
        protected List<Buff> mTempBuffs = new List<Buff>();

        /// <summary>
        /// Cleared in Destory and set to null by Dispose.
        /// </summary>
        public List<CreateOnecBeiDongBuff> mAllCreateOnecBeiDongBuffIds = new List<CreateOnecBeiDongBuff>();

        private Unit m_Target;               // 攻击目标
        /// <summary>
        /// False from CreateTalkUI until mTalkIntervalTime seconds of real time have passed since
        /// mTalkUITTalkedOverTime, as checked at the end of LateUpdate.
        /// </summary>
        public bool mIsTalkOverIntervalTime = true;
        /// <summary>
        /// Measured against Time.realtimeSinceStartup, so the time scale does not stretch the wait.
        /// </summary>
        public float mTalkIntervalTime = 10.0f;
        /// <summary>
        /// Set to false when a talk starts and to true once LateUpdate starts the fade. The
        /// interval check runs only after that.
        /// </summary>
        bool mTalkOver = true;

        public bool mResetTargetOnce = false;

        /// <summary>
        /// Taken from the model in the constructor. SetPosition, GetPosition, GetRotation and
        /// GetForward all go through it.
        /// </summary>
        private Transform mTransform;
        protected Vector3 mOrignalPosition;
        protected Vector3 mInitPosition;

        public bool mCanBlink = true;
        public bool mCanChangeWJ = true;
        public List<uint> mFirstAttack = new List<uint>();//本局所有一刀秒的武将

        /// <summary>
        /// Base factor for GetSkillSpeed; nothing in this class changes it from 1.
        /// </summary>
        private float mSkillSpeed = 1;                    // 技能攻速
        /// <summary>
        /// When false, the Target setter refuses this unit and the Target getter hides it from
        /// units that already hold it. ShanXian also skips such candidates.
        /// </summary>
        public bool mCanBeTarget = true;
    
        public uint lastEnableBreakSkillid;
        public float lastSkillEnableBreakTime;

        public bool mIsRegionMonster = true;
        /// <summary>
        /// Chooses whether MeetDistanceToHitUnit adds both body radii to the cast range.
        /// </summary>
        public bool mUseRadius = true;
        /// <summary>
        /// Multiplies the cast range in MeetDistanceToHitUnit. The float fighter flag
        /// E_FFT_BuffModifyScale sets it and rescales the transform to match.
        /// </summary>
        public float mBuffModifyScale = 1.0f;

        /// <summary>
        /// Caches the last state given to EnableFakeShadow, so repeated calls with the same value
        /// do not reach the model.
        /// </summary>
        private bool mEnableAllFakeShadow = false;

        /// <summary>
        /// Holds at most one status per buff_guid, because ReplaceServerBuffStatus removes the old
        /// entry before it adds a new one. Ended statuses are dropped.
        /// </summary>
        private List<MsgSyncBuffStatus> mBuffStatusList = new List<MsgSyncBuffStatus>();

        /// <summary>
        /// One talk bubble shared by all talks. CreateTalkUI instantiates it once and then reuses
        /// it, and Destory destroys it.
        /// </summary>
        public GameObject mTalkUI;
        /// <summary>
        /// Height offset above the pivot. CreateTalkUI sets it to the world head height plus 0.5,
        /// and LateUpdate reapplies it every frame.
        /// </summary>
        Vector3 mTalkUIOffsetPos;
        /// <summary>
        /// Seconds left before the fade starts; LateUpdate subtracts each frame's delta.
        /// </summary>
        public float mTalkUILastTime;
        /// <summary>
        /// Real-time stamp of the most recent frame on which LateUpdate enabled the fade.
        /// </summary>
        public float mTalkUITTalkedOverTime;

        /// <summary>
        /// Set through setFormationJobOnBattle. The three role properties below compare it with
        /// specific enum members.
        /// </summary>
        public eFormationJob mFormationJobOnBattle;

        public bool mIsCommander
        {
            get { return mFormationJobOnBattle == eFormationJob.EFJ_MainCommander; }
        }
        public bool mIsPionner
        { 
            get { return mFormationJobOnBattle == eFormationJob.EFJ_PioneerCommander_1 || mFormationJobOnBattle == eFormationJob.EFJ_PioneerCommander_2; }
        }
        public bool mIsBackUp
        {
            get { return mFormationJobOnBattle == eFormationJob.EFJ_BackUp_1 || mFormationJobOnBattle == eFormationJob.EFJ_BackUp_2; }
        }

        /// <summary>
        /// Shifts by one: index 0 becomes enum value 1, index 1 becomes 2, and so on, so callers
        /// pass a zero-based slot.
        /// </summary>
        public void setFormationJobOnBattle(int index)
        {
            mFormationJobOnBattle = (eFormationJob)(index + 1);
        }

        /// <summary>
        /// Virtual, so a subclass can keep the server guid elsewhere. The base class stores it in
        /// _GuidFromServer, which starts at 0.
        /// </summary>
        public virtual int mGuidFromServer
        {
            get { return _GuidFromServer; }
            set { _GuidFromServer = value; }
        }

        /// <summary>
        /// Returns the server guid when one is set and the local Id otherwise. A server guid of 0
        /// counts as unset, so a unit with server guid 0 and Id 17 reports 17.
        /// </summary>
        public int GuidFromServer
        {
            get
            {
                if (mGuidFromServer != 0)
                {
                    return mGuidFromServer;
                }
                return Id;
            }
        }

        /// <summary>
        /// A base unit belongs to no fighter player and reports 0.
        /// </summary>
        public virtual int GetFighterPlayerGuid()
        {
            return 0;
        }

        /// <summary>
        /// Keeps the latest live status for each buff_guid. An earlier entry with the same guid is
        /// dropped, and the new one is kept only when is_end is false. A null status changes
        /// nothing.
        /// </summary>
        public void ReplaceServerBuffStatus(MsgSyncBuffStatus status)
        {
            if (status == null)
            {
                return;
            }
            MsgSyncBuffStatus old = mBuffStatusList.Find(x => { return x.buff_guid == status.buff_guid; });
            if (old != null)
            {
                mBuffStatusList.Remove(old);
            }
            if (!status.is_end)
            {
                mBuffStatusList.Add(status);
            }
        }

        /// <summary>
        /// Several guids can share one buff_id, so every matching status is returned in a new list.
        /// An unknown id gives an empty list.
        /// </summary>
        public List<MsgSyncBuffStatus> GetServerBuffStatus(int buffID)
        {
            return mBuffStatusList.FindAll(x => { return x.buff_id == buffID; });
        }

        /// <summary>
        /// The getter returns null for a stored target that can no longer be targeted or is dead.
        /// m_Target itself keeps the reference until it is replaced.
        /// </summary>
        public Unit Target
        {
            get
            {
                if (m_Target != null && m_Target.mCanBeTarget && !m_Target.IsDie)
                {
                    return m_Target;
                }
                return null;
            }
            set
            {
                // Because && binds before ||, this rejects a non-null target whose mCanBeTarget is
                // false and ignores a reassignment of the current target, null to null included. A
                // repeated assignment therefore sends no message and fires no trigger.
                if (value != null && !value.mCanBeTarget || value == m_Target)
                {
                    return;
                }
                m_Target = value;
                if (m_Target != null)
                {
                    // The unit now being chased has its nav mesh obstacle switched off and its
                    // agent switched on.
                    m_Target.SetNavMeshObstacle(false);
                }
                // Before InitAttribute there is no Attribute, so the target changes without a
                // message or trigger.
                if (Attribute != null)
                {
                    // In server real PVP the choice is sent as MsgSetTarget and the method
                    // returns, so the passive triggers for a target change do not fire locally.
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        MsgSetTarget msgSetTarget = new MsgSetTarget();
                        msgSetTarget.src = Skill.FillMessageData(this);
                        if (m_Target != null)
                        {
                            msgSetTarget.target = Skill.FillMessageData(m_Target);
                        }
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgSetTarget, msgSetTarget, ENetSession.ENS_C2S);
                        return;
                    }
                    // Fires the passives registered for CREATE_AT_CHANGETRAGET, with this unit as
                    // both owner and source. It also runs when the target is cleared, with a null
                    // target unit.
                    OnTrigger(this, m_Target, BEIDONG_CREATE_TYPE.CREATE_AT_CHANGETRAGET, EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE);
                }
            }
        }

        /// <summary>
        /// Stores the target directly. It skips the setter's mCanBeTarget check, the obstacle
        /// change, the network message and the passive trigger.
        /// </summary>
        public void ServerSetTarget(Unit target)
        {
            m_Target = target;
        }

        private GameObject mSceneVoiceUI;//玩家听到的模糊对话
        /// <summary>
        /// Offset above the pivot for the voice bubble. CreateSceneVoiceUI sets it to the world
        /// head height plus 0.5.
        /// </summary>
        Vector3 mSceneVoiceUIOffsetPos;

        /// <summary>
        /// When set, Update turns the unit to face its Target each frame, subject to the checks
        /// there.
        /// </summary>
        bool mRotateFollowTarget = false;
        /// <summary>
        /// Either flag makes both SetRotation overloads return without rotating. mNoRotate can also
        /// arrive as a server fighter flag.
        /// </summary>
        public bool mNoRotate = false;
        public bool mNoRotateAI = false;

        // ------------数据类------------
        List<Unit> mOptUnits = new List<Unit>();
        /// <summary>
        /// Scratch lists shared by ShanXian, AddNoCollisionBUFF and AddSkillEndBUFF. Each method
        /// clears them at the start, so their contents hold only until the next of these calls.
        /// </summary>
        List<Unit> mTempAddUnits = new List<Unit>();
        List<Unit> mTempAddFilteredUnits = new List<Unit>();

        public Transform Transform
        {
            set { mTransform = value; }
            get { return mTransform; }
        }

        /// <summary>
        /// Set by the float fighter flag E_FFT_BuffAddedSkillSpeed.
        /// </summary>
        public float mBuffAddedSkillSpeed = 0;

        /// <summary>
        /// A summon with a non-null mSummonParent has its damage and healing totals credited to
        /// that parent in Hurt(int) and AddHp. Damage is recorded under mSummonSkillIndex.
        /// </summary>
        public bool mIsSummon = false;
        public Unit mSummonParent;
        public EUNIT_SKILL_INDEX mSummonSkillIndex;
        /// <summary>
        /// When above 0, a GetBeDamageDec call that passes a source adds the front or back
        /// reduction, depending on where that source stands.
        /// </summary>
        public int mHasBeDamageDecByFrontBack = 0;

        private PublicEnum.HeroAttackRange mAttackRange = HeroAttackRange.HAR_JinChen; // 武将的攻击范围类型

        public List<Buff> mCreatedBuffs = new List<Buff>();

        protected Vector3 touchV0 = new Vector3(0, 1, 0);
        protected Vector3 touchV1 = new Vector3(0, 3000, 0);

        protected Skill mCollisionSkill;

        /// <summary>
        /// Passive skills grouped by the create type in their config. CreateBeiDongBase adds to the
        /// matching list, and OnTrigger, OnKillTrigger and OnChangeWJTrigger each read one list.
        /// </summary>
        protected Dictionary<BEIDONG_CREATE_TYPE, List<SkillBeiDong>> mSkillBeiDongs = new Dictionary<BEIDONG_CREATE_TYPE, List<SkillBeiDong>>();
        /// <summary>
        /// Returned by OnTrigger, OnKillTrigger, OnChangeWJTrigger and AddBuffs, which all clear it
        /// on entry. A caller must copy the result before calling any of them again.
        /// </summary>
        List<Buff> mTempCreateBuff = new List<Buff>();
        /// <summary>
        /// Snapshot of one create-type list taken by OnTrigger, so passives added or removed during
        /// triggering do not change the list being iterated.
        /// </summary>
        List<SkillBeiDong> mTempSkillBeiDong = new List<SkillBeiDong>();
        public List<uint> listOwnedSkillIndex = new List<uint>();

        public bool mCanMoveInSkill;
        public bool mCanRotateInSkill;

        /// <summary>
        /// Action replacement ids that PlayAction appends to animation names. The Old fields keep
        /// the previous set, so ChangeAction can revert by one level.
        /// </summary>
        public uint mActionTiHuanID;
        public uint mActionIdleTiHuanID;
        public uint mActionRunTiHuanID;
        public uint mActionOldTiHuanID;
        public uint mActionOldIdleTiHuanID;
        public uint mActionOldRunTiHuanID;

        protected int _GuidFromServer;

        // 受击之后生命值上线百分比（当前英雄不会被打到此血量之下）
        public float mHurtMaxHpRatio = 1.0f;
        public bool mUseDeadEffect = true;
        bool mHasDeadSkill = true;
        /// <summary>
        /// When true, a hit whose HP loss a no-die floor cancelled still shows its number in Hurt
        /// and HurtFake.
        /// </summary>
        public bool mMianShangHasWaveHp = true;
        /// <summary>
        /// Exposed as CreateWaveHpEnable. When false, CreateWaveHp shows only heal numbers.
        /// </summary>
        bool mCreateWaveHp = true;
        public bool mPlayCome = true;

        /// <summary>
        /// Seconds left for the head icon. A value of 0 or below means no countdown is running, and
        /// -1 is used when no icon is shown.
        /// </summary>
        float mHeadIconShowTime = -1.0F;

        int _lastCreateWaveTime = Environment.TickCount;

        bool AItwoFrameUpdate = false;
        float AItwoFrameDeltaTime = 0;
        /// <summary>
        /// Delta time gathered by AIUpdate until it reaches 0.07 seconds.
        /// </summary>
        float AllowUpdateTime = 0f;

        public bool mIsLuoKong = false;
        /// <summary>
        /// Immunity fields kept as ints, where any non-zero value means immune. The setters and the
        /// int fighter flag overwrite them whole. Within this class the Hurt overloads, HurtFake
        /// and ReduceHp read mIsMianYiShouShang, and AddBuffs reads mInMianYiShouKong.
        /// </summary>
        private int mIsMianYiJianSu = 0;
        private int mIsMianYiYunXun = 0;
        private int mIsMianYiDingShen = 0;
        private int mIsMianYiJiDao = 0;
        private int mIsMianYiJiFei = 0;
        private int mIsMianYiJiTui = 0;
        public bool mIsMianYiCanBeTarget = false;
        private int mIsMianYiYingZhi = 0;
        private int mIsMianYiShouShang = 0;
        private int mIsMianYiBinDong = 0;
        private int mIsMianYiFear = 0;
        private int mIsMianYiChenMo = 0;
        private int mInMianYiShouKong = 0;
        private int mIsMianYiMaxHpRatio = 0;

        /// <summary>
        /// Set through their setters or the bool fighter flag. setIsChenMo, setInWuDi and
        /// setInDingShen also pass the new value to SendFighterFlagToServer.
        /// </summary>
        private bool mIsChenMo = false;
        private bool mIsJiaoXie = false;
        private bool mInWuDi = false;
        /// <summary>
        /// While true, GetMoveSpeed returns 0.
        /// </summary>
        protected bool mInDingShen = false;
        private bool mIsChaoFeng = false;

        public float mBaoTouRatioTempForBuff = 0;
        public float mZhiShangValueTempForBuff = 0;
        /// <summary>
        /// Server-synced values are added on top of the local stats: mRemoteSynSpeed in
        /// GetMoveSpeed, mRemoteSyncRunSpeedInc in GetMoveSpeedIncRatio, mRemoteSynSkillSpeed in
        /// GetSkillSpeed, and the per-skill values in the CD speed getters.
        /// </summary>
        public float mRemoteSynSpeed = 0;
        public float mRemoteSyncRunSpeedInc = 0;
        public float mSpeed = 0;
        public float mRemoteSynSkillSpeed = 0;
        public float mRemoteSyncSkillASpeed = 0;
        public float mRemoteSyncSkillBSpeed = 0;
        public float mRemoteSyncSkillMingJiangSpeed = 0;

        /// <summary>
        /// While a region change is in progress, HeadPanelUpdate and the head panel positioning in
        /// LateUpdate are skipped.
        /// </summary>
        protected bool isInChangeRegion = false;
        /// <summary>
        /// Set once the head panel has gone back to the pool; after that HeadPanelUpdate no longer
        /// runs.
        /// </summary>
        private bool _retrieveHeadHp = false;
        /// <summary>
        /// Pooled head panel fetched in the constructor. Dispose sets it to null, and after that
        /// Update and LateUpdate cannot run.
        /// </summary>
        public PreHeadInfo _headHp;
        /// <summary>
        /// The world height includes the prefab's head offset and the Y scale at construction. The
        /// local height is the bare controller height, used to place head icons.
        /// </summary>
        private float _headheightWorld;
        private float _headheightLocal;
        /// <summary>
        /// Cached by GetBodyRadius. A value of 0 means not yet computed, and SetScale resets it.
        /// </summary>
        private float _bodyRadius;

        private bool mIsDelete = false; // flag mark which to be deleted
        private bool mIsDie = false;    // regardless of whether play the dead amim
        private bool mIsInDead = false; // including play dead amim
        private bool mHasDeadSummon = false;

        /// <summary>
        /// Hurt, HurtFake and ReduceHp take the larger of this value and mMaxHp times mNoDieHpRatio
        /// as the HP that no hit can push the unit below.
        /// </summary>
        public int mNoDieHpValue;
        public float mNoDieHpRatio = 0;

        /// <summary>
        /// HP floor computed by SetHurtMaxHpRatio. It applies only while mHurtMaxHpRatio is below
        /// 1.
        /// </summary>
        public int mRemainHp = 0;

        /// <summary>
        /// When true the head panel stays visible at full HP, and LateUpdate keeps projecting it.
        /// </summary>
        private bool mAlwalysShowHeadPanel = false;
        /// <summary>
        /// Stops Update from ticking the panel and makes HeadValueUpdate hide it.
        /// </summary>
        public bool mHiddenHeadPanel = false;
        public bool mHidden = false;    // flag mark which to be hidden
        public bool mIsDestory = false; // destory but not call Dispose
        public bool mIsDisposed = false;// Dispose has called

        // 标志物类
        private List<Buff> findbuffList = new List<Buff>();
        /// <summary>
        /// Instance created by EnableHeadIcon and destroyed at once by DisableHeadIcon.
        /// </summary>
        public GameObject mHeadIconEffect;

        /// <summary>
        /// Real-time stamp of the last accepted beat back for a WuJiang, used for the cool-down in
        /// onBeatBack.
        /// </summary>
        private float mLastBeatBackTime = 0;

        /// <summary>
        /// When true, every skill hit that reaches the end of Hurt posts EN_UNIT_BEHIT_PROMPT,
        /// including one whose damage was cut to 0.
        /// </summary>
        public bool mBeHitPrompt = false;

        /// <summary>
        /// Flipped on every Update, so the head panel values refresh every second frame.
        /// </summary>
        bool twoFrameUpdate = false;

        public bool mIsSpecialSummon = false;

        public Unit(FxDynamicModel model)
        {
        }

        public Unit()
        {
        }

        // 换技能功能
        public void ChangeSkill(bool isRevert, uint skill_normal, uint skill_a, uint skill_b, uint skill_mj)
        {
            // Only a WuJiang swaps skills; any other unit ignores the call.
            if (!(this is WuJiang))
            {
                return;
            }
            WuJiang wujiang = this as WuJiang;
            // Each slot with a non-zero id is handled on its own. A revert restores that slot's
            // previous skill; otherwise the new id is installed and recorded in WuJiangInfo. On a
            // revert the id value only selects which slots to touch, and the recorded New ids stay
            // as they were.
            if (skill_normal != 0)
            {
                Player.SkillCD cd = GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL) as Player.SkillCD;
                if (isRevert)
                {
                    cd.RevertSkill();
                }
                else
                {
                    cd.ChangeSkill(skill_normal);
                    wujiang.WuJiangInfo.mSkillNormalNew = skill_normal;
                }
            }
            if (skill_a != 0)
            {
                Player.SkillCD cd = GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA) as Player.SkillCD;
                if (isRevert)
                {
                    cd.RevertSkill();
                }
                else
                {
                    cd.ChangeSkill(skill_a);
                    wujiang.WuJiangInfo.mSkillANew = skill_a;
                }
            }
            if (skill_b != 0)
            {
                Player.SkillCD cd = GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB) as Player.SkillCD;
                if (isRevert)
                {
                    cd.RevertSkill();
                }
                else
                {
                    cd.ChangeSkill(skill_b);
                    wujiang.WuJiangInfo.mSkillBNew = skill_b;
                }
            }
            if (skill_mj != 0)
            {
                Player.SkillCD cd = GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG) as Player.SkillCD;
                if (isRevert)
                {
                    cd.RevertSkill();
                }
                else
                {
                    cd.ChangeSkill(skill_mj);
                    wujiang.WuJiangInfo.mSkillMJNew = skill_mj;
                }
            }
        }

        // 换Action功能
        public void ChangeAction(bool isRevert, uint action_normal, uint idle, uint run)
        {
            // Only one level is saved. Changing twice and then reverting restores the first
            // replacement: ids 0, then 5, then 7 revert to 5, not 0.
            if (isRevert)
            {
                mActionTiHuanID = mActionOldTiHuanID;
                mActionIdleTiHuanID = mActionOldIdleTiHuanID;
                mActionRunTiHuanID = mActionOldRunTiHuanID;
            }
            else
            {
                mActionOldTiHuanID = mActionTiHuanID;
                mActionOldIdleTiHuanID = mActionIdleTiHuanID;
                mActionOldRunTiHuanID = mActionRunTiHuanID;

                mActionTiHuanID = action_normal;
                mActionIdleTiHuanID = idle;
                mActionRunTiHuanID = run;
            }
        }

        /// <summary>
        /// Tears down in this order: the head panel goes back to the pool, the AI and head icon are
        /// destroyed, buffs and passive skills are released through their managers, the unit is
        /// marked dead and leaves its team, EN_UNIT_DISPOSE is posted, and then the UI, properties
        /// and controller are released before DisposeManager receives the unit.
        /// </summary>
        public virtual void Destory()
        {
            RetrieveHeadHp();
            if (mAI != null)
            {
                mAI.Destory();
            }
            DisableHeadIcon();

            // Uses eventReceiver and properties, so Destory has to run before Dispose nulls them.
            eventReceiver.UnregisterEvent(EEventName.EN_CLEAR_BUFF_CMD);

            // Buffs are copied first, so BuffManager.RemoveBuff can change mBuffs without
            // disturbing this loop's indices.
            List<Buff> removelist = new List<Buff>();

            int i, c;
            c = mBuffs.Count;
            for (i = 0; i < c; i++)
            {
                removelist.Add(mBuffs[i]);
            }
            for (i = 0; i < c; i++)
            {
                Singleton<BuffManager>.GetSingleton().RemoveBuff(removelist[i]);
            }
            mBuffs.Clear();

            //移除被动BUFF
            foreach (var skillbeidong in mSkillBeiDongs)
            {
                foreach (var item in skillbeidong.Value)
                {
                    Singleton<SkillBeiDongManager>.GetSingleton().RemoveSkill(item);
                }
            }
            mSkillBeiDongs.Clear();

            // The unit is marked dead before the dispose event is posted. Listeners see a dead
            // unit, and later damage and heal calls are ignored.
            mIsDie = true;
            Singleton<TeamManager>.GetSingleton().RemoveFromTeam(this);

            mAllCreateOnecBeiDongBuffIds.Clear();
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNIT_DISPOSE);
            evt.AddParam("unit", this);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            if (mTalkUI != null)
            {
                GameObject.Destroy(mTalkUI);
            }

            if (mSceneVoiceUI != null)
            {
                GameObject.Destroy(mSceneVoiceUI);
            }

            mBuffs.Clear();
            mTempBuffs.Clear();
            properties.Clear();

            if (controller != null)
            {
                controller.Dispose();
                controller = null;
            }
            // From here on, Hurt, HurtFake and ReduceHp refuse damage.
            mIsDestory = true;
            Singleton<DisposeManager>.GetSingleton().addDispose(this);
        }

        /// <summary>
        /// Returns the head panel to the pool at most once. If the panel is already null the flag
        /// stays false, so later calls try again and HeadPanelUpdate keeps running.
        /// </summary>
        public void RetrieveHeadHp()
        {
            if (_retrieveHeadHp)
            {
                return;
            }
            if (_headHp.HeadBarPanel != null)
            {
                Singleton<HeadInfoPoolManager>.GetSingleton().RetrieveInstant(_headHp.HeadBarPanel);
                _retrieveHeadHp = true;
            }
        }

        /// <summary>
        /// Only drops references and marks the unit; it releases nothing itself, so Destory must
        /// run first. Afterwards anything that touches the model, transform, controller or head
        /// panel throws a NullReferenceException.
        /// </summary>
        public virtual void Dispose()
        {
            mAttribute = null;
            mAIFactory = null;
            mAI = null;
            model = null;
            eventReceiver = null;
            controller = null;
            beatBackIntpl = null;
            dragToFrontIntpl = null;
            m_Target = null;
            mTransform = null;
            mAllCreateOnecBeiDongBuffIds = null;
            mTalkUI = null;
            mSceneVoiceUI = null;
            mCollisionSkill = null;
            _headHp = null;

            mIsDisposed = true;
        }

        /// <summary>
        /// Bind must come first, because the controller lookup, the head panel fetch and the height
        /// calculation all read the bound model.
        /// </summary>
        public Unit(int id, FxDynamicModel model, uint resId)
        {
            Id = id;
            ResId = resId;

            Bind(model);
            // The controller comes from the first CharacterController among the model's children,
            // while the height below is read from the one on the model's own GameObject.
            controller = new HeroCharacterController(model.GetGameObject().GetComponentInChildren<CharacterController>());

            eventReceiver = new EventReceiver(OnEvent);
            properties = new Dictionary<string, object>();

            eventReceiver.RegisterEvent(EEventName.EN_CLEAR_BUFF_CMD);
            PreHeadInfo headHp = Singleton<HeadInfoPoolManager>.GetSingleton().GetHeadInfoInstant(model);

            //world
            float height = model.mGameObject.GetComponent<CharacterController>().height;
            _headheightLocal = height;
            height += model.mPreGameObj.headInfoOffset;
            _headheightWorld = height * model.GetTransform().localScale.y;
            _headHp = headHp;

            // mAlwalysShowHeadPanel is still false at this point, so every new unit starts with
            // its head panel hidden. SetPVPEffect or the property can turn it on later.
            if (!mAlwalysShowHeadPanel)
            {
                _headHp.SetHeadBarPanelFakeActive(false);
            }
            mTransform = model.GetTransform();
        }

        public virtual void Init()
        {
            // The unit is activated first, so HeadPanelUpdate sees an active model when it decides
            // whether to show the panel.
            SetActive(true);
            HeadPanelUpdate();
        }

        public virtual void InitAttribute()
        {
            // The base CalculateAttr ignores its flags and only sets mMoveSpeed to 6.
            mAttribute = new UnitAttribute();
            this.CalculateAttr(false, false, true);
        }

        /// <summary>
        /// The head bar or ball is shown only when a living unit is activated. A dead unit keeps
        /// its panel hidden even when it is reactivated.
        /// </summary>
        public virtual void SetActive(bool active)
        {
            model.SetActive(active);
            if (_headHp.HeadType == EHeadType.HEAD_BAR)
            {
                if (null != _headHp.HeadBarPanel)
                {
                    _headHp.SetHeadBarPanelFakeActive(active && !IsDie);
                }
            }
            else if (_headHp.HeadType == EHeadType.HEAD_BALL)
            {
                if (null != _headHp.headBallPanel)
                {
                    _headHp.headBallPanel.SetActive(active && !IsDie);
                }
            }
            if (active)
            {
                // Collision ignoring is reset through TeamManager each time the unit is switched
                // on.
                Singleton<TeamManager>.GetSingleton().ResetIgnoreCollision(this);
            }
            mActive = active;
        }

        public bool GetActive()
        {
            // A unit with no model reports inactive.
            if (GetDynamicModel() == null)
            {
                return false;
            }
            return GetDynamicModel().GetActive();
        }

        public void Bind(FxDynamicModel gameModel)
        {
            gameModel.mUnit = this;
            model = gameModel;
        }

        public void SetPosition(Vector3 pos)
        {
            mTransform.position = pos;
        }

        public Vector3 GetPosition()
        {
            return mTransform.position;
        }

        /// <summary>
        /// Half the world head height above the pivot: a height of 3.0 puts the centre 1.5 up.
        /// </summary>
        public Vector3 GetCenterPosition()
        {
            return mTransform.position + new Vector3(0, _headheightWorld / 2f, 0);
        }

        public void SetRotation(Quaternion qua)
        {
            if (mNoRotate || mNoRotateAI)
            {
                return;
            }
            Controller.RotateByDirection(qua, 0);
        }

        public void SetRotation(Vector3 dir)
        {
            // A zero direction is also ignored, since it has no facing.
            if (mNoRotate || dir == Vector3.zero || mNoRotateAI)
            {
                return;
            }
            Controller.RotateByDirection(dir, 0);
        }

        public void SetScale(float scale)
        {
            // Sets a uniform scale. _bodyRadius is cleared so the next GetBodyRadius recomputes it
            // with the new Z scale; the head heights are not recomputed.
            mTransform.localScale = new Vector3(scale, scale, scale);
            _bodyRadius = 0f; //modify radius
        }

        public Quaternion GetRotation()
        {
            return mTransform.rotation;
        }

        public Vector3 GetForward()
        {
            return mTransform.forward;
        }

        // 事件接收函数
        public virtual bool OnEvent(Event evt)
        {
            // The base receiver handles no event and returns false.
            return false;
        }

        /// <summary>
        /// Hides object.GetType and returns a UnitType. The base class reports UT_None, and the
        /// WuJiang and Monster branches in this class test this value before they cast.
        /// </summary>
        public virtual UnitType GetType()
        {
            return UnitType.UT_None;
        }

        public virtual HeroJob GetJobType()
        {
            return HeroJob.HJ_None;
        }

        public FxDynamicModel GetDynamicModel()
        {
            return model;
        }

        /// <summary>
        /// Paired with OnEndChangeRegion. Between the two calls the head panel is neither refreshed
        /// nor repositioned.
        /// </summary>
        public void OnStartChangeRegion()
        {
            isInChangeRegion = true;
        }

        public void OnEndChangeRegion()
        {
            isInChangeRegion = false;
        }

        public bool InMyDistance(Unit unit, float distance)
        {
            // Compares squared lengths to avoid a square root. With distance 3, only units
            // strictly closer than sqrt 9 count. A null unit is never in range.
            float dsq = distance * distance;
            if (unit != null)
            {
                Vector3 delta = this.GetPosition() - unit.GetPosition();
                if (delta.sqrMagnitude < dsq)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Each frame runs in this order: the AI, the head panel values on alternate frames, the
        /// panel's own update, the head icon timer, turning toward the target, and a deferred nav
        /// agent stop.
        /// </summary>
        public virtual void Update(float fDeltaTime)
        {
            AIUpdate(fDeltaTime);

            twoFrameUpdate = !twoFrameUpdate;
            if (twoFrameUpdate)
            {
                HeadPanelUpdate();
            }

            if (!mHiddenHeadPanel)
            {
                _headHp.Update(fDeltaTime);
            }

            if (mHeadIconShowTime > 0)
            {
                // Uses unscaled time, so the icon still counts down while the game is paused or
                // slowed.
                mHeadIconShowTime -= Time.unscaledDeltaTime;
                if (mHeadIconShowTime <= 0)
                {
                    DisableHeadIcon();
                }
            }

            // A WuJiang turns toward its target here only when IsRealPVPSender returns true; other
            // unit types can always turn.
            bool willUpdate = true;
            if (GetType() == UnitType.UT_WuJiang)
            {
                if (!(this as WuJiang).IsRealPVPSender())
                {
                    willUpdate = false;
                }
            }
            // A zero frame delta skips the turn, so paused frames do not rotate the unit.
            if (willUpdate && mRotateFollowTarget && Target != null && !Target.IsDie && fDeltaTime != 0)
            {
                Vector3 dir = Target.GetPosition() - GetPosition();
                // The direction is flattened to the ground plane, so the unit turns only around Y.
                // A target straight above or below gives a zero direction, and nothing happens.
                dir.y = 0;
                if (dir != Vector3.zero)
                {
                    Quaternion qua = Quaternion.LookRotation(dir);
                    SetRotation(qua);
                }
            }
            // Completes the stop that SetNavMeshObstacle could not perform while the agent was off
            // the mesh.
            if (needStopNavAgent && navMeshAgent != null && navMeshAgent.isOnNavMesh)
            {
                navMeshAgent.Stop();
                needStopNavAgent = false;
            }
        }

        public void AIUpdate(float fDeltaTime)
        {
            // Batches small deltas. Frames of 0.03 and 0.03 add up to 0.06 and return early; a
            // third frame of 0.03 makes 0.09, which is passed to the AI and resets the sum. A sum
            // of 0 or below also passes through.
            AllowUpdateTime += fDeltaTime;
            if (AllowUpdateTime > 0f && AllowUpdateTime < 0.07f)
            {
                return;
            }

            // The AI receives the whole batched time, not just the last frame's delta.
            fDeltaTime = AllowUpdateTime;
            AllowUpdateTime = 0;

            if(mAI != null)
            {
                mAI.Update(fDeltaTime);
            }
        }

        public AiBase GetAI()
        {
            return mAI;
        }

        public HeroCharacterController Controller
        {
            get { return controller; }
        }

        public List<Buff> Buffs
        {
            get { return mBuffs; }
            // Replaces the whole list, so BuffPreEvent, AddBuff and the removal methods then work
            // on the new one.
            set { mBuffs = value; }
        }

        public Vector3 OrignalPosition
        {
            get { return mOrignalPosition; }
            set { mOrignalPosition = value; }
        }

        public Vector3 InitPosition
        {
            get { return mInitPosition; }
            set { mInitPosition = value; }
        }

        public bool RotateFollowTarget
        {
            get { return mRotateFollowTarget; }
            set { mRotateFollowTarget = value; }
        }

        public virtual void ChangeStateFromServer(CCMsgChangeState data)
        {
        }

        /// <summary>
        /// Sends only in server real PVP and only for changes made locally, so values that came
        /// from the server are not sent back. flag_data_type 2 marks a float payload.
        /// </summary>
        private void SendFighterFlagToServer(bool local, CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE type, float value)
        {
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                Debug.LogWarning("这个代码不应该执行的啊!");
                if (local)
                {
                    CCMsgSyncFighterFlagItem flagMsg = new CCMsgSyncFighterFlagItem();
                    flagMsg.wj = Skill.FillMessageData(this);
                    flagMsg.flag_type = type;
                    flagMsg.flag_data_type = 2;
                    flagMsg.flag_float_value = value;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSyncFighterFlag, flagMsg, ENetSession.ENS_C2S);
                }
            }
        }

        /// <summary>
        /// Same as the float version, except that flag_data_type 1 carries a bool.
        /// </summary>
        private void SendFighterFlagToServer(bool local, CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE type, bool value)
        {
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                Debug.LogWarning("这个代码不应该执行的啊!");
                if (local)
                {
                    CCMsgSyncFighterFlagItem flagMsg = new CCMsgSyncFighterFlagItem();
                    flagMsg.wj = Skill.FillMessageData(this);
                    flagMsg.flag_type = type;
                    flagMsg.flag_data_type = 1;
                    flagMsg.flag_bool_value = value;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSyncFighterFlag, flagMsg, ENetSession.ENS_C2S);
                }
            }
        }

        public int IsMianYiJianSu
        {
            get { return mIsMianYiJianSu; }
        }
        /// <summary>
        /// The local argument of these immunity setters is not read: each setter stores the value
        /// and sends no server message.
        /// </summary>
        public void setIsMianYiJianSu(int isMianYi, bool local = true)
        {
            mIsMianYiJianSu = isMianYi;
        }

        public int IsMianYiYunXun
        {
            get { return mIsMianYiYunXun; }
        }
        public void setIsMianYiYunXun(int isMianYi, bool local = true)
        {
            mIsMianYiYunXun = isMianYi;
        }

        public int IsMianYiDingShen
        {
            get { return mIsMianYiDingShen; }
        }
        public void setIsMianYiDingShen(int isMianYi, bool local = true)
        {
            mIsMianYiDingShen = isMianYi;
        }

        public int IsMianYiJiDao
        {
            get { return mIsMianYiJiDao; }
        }
        public void setIsMianYiJiDao(int isMianYi, bool local = true)
        {
            mIsMianYiJiDao = isMianYi;
        }

        public int IsMianYiJiFei
        {
            get { return mIsMianYiJiFei; }
        }
        public void setIsMianYiJiFei(int isMianYi, bool local = true)
        {
            mIsMianYiJiFei = isMianYi;
        }

        public int IsMianYiJiTui
        {
            get { return mIsMianYiJiTui; }
        }
        public void setIsMianYiJiTui(int isMianYi, bool local = true)
        {
            mIsMianYiJiTui = isMianYi;
        }

        public int IsMianYiYingZhi
        {
            get { return mIsMianYiYingZhi; }
        }
        public void setIsMianYiYingZhi(int isMianYi, bool local = true)
        {
            mIsMianYiYingZhi = isMianYi;
        }

        public int IsMianYiShouShang
        {
            get { return mIsMianYiShouShang; }
        }
        public void setIsMianYiShouShang(int isMianYi, bool local = true)
        {
            mIsMianYiShouShang = isMianYi;
        }

        public int IsMianYiBinDong
        {
            get { return mIsMianYiBinDong; }
        }
        public void setIsMianYiBinDong(int isMianYi, bool local = true)
        {
            mIsMianYiBinDong = isMianYi;
        }

        public int IsMianYiFear
        {
            get { return mIsMianYiFear; }
        }
        public void setIsMianYiFear(int isMianYi, bool local = true)
        {
            mIsMianYiFear = isMianYi;
        }

        public int IsMianYiChenMo
        {
            get { return mIsMianYiChenMo; }
        }
        public void setIsMianYiChenMo(int isMianYi, bool local = true)
        {
            mIsMianYiChenMo = isMianYi;
        }

        public int InMianYiShouKong
        {
            get { return mInMianYiShouKong; }
        }
        public void setInMianYiShouKong(int isMianYi, bool local = true)
        {
            mInMianYiShouKong = isMianYi;
        }

        public int IsMianYiMaxHpRatio
        {
            get { return mIsMianYiMaxHpRatio; }
        }
        public void setIsMianYiMaxHpRatio(int isMianYi, bool local = true)
        {
            mIsMianYiMaxHpRatio = isMianYi;
        }

        public bool IsChenMo
        {
            get { return mIsChenMo; }
        }
        public void setIsChenMo(bool isState, bool local = true)
        {
            mIsChenMo = isState;
            SendFighterFlagToServer(local, CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsChenMo, mIsChenMo);
        }

        public bool IsJiaoXie
        {
            get { return mIsJiaoXie; }
        }
        /// <summary>
        /// Unlike setIsChenMo, setInWuDi, setNoRotate and setInDingShen, this setter does not
        /// report to the server.
        /// </summary>
        public void setIsJiaoXie(bool isState, bool local = true)
        {
            mIsJiaoXie = isState;
        }

        public bool InWuDi
        {
            get { return mInWuDi; }
        }
        public void setInWuDi(bool isState, bool local = true)
        {
            mInWuDi = isState;
            SendFighterFlagToServer(local, CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_InWuDi, mInWuDi);
        }

        public void setNoRotate(bool isState, bool local = true)
        {
            mNoRotate = isState;
            SendFighterFlagToServer(local, CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_NoRotate, mNoRotate);
        }

        public bool InDingShen
        {
            get { return mInDingShen; }
        }
        public void setInDingShen(bool isState, bool local = true)
        {
            mInDingShen = isState;
            SendFighterFlagToServer(local, CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_InDingShen, mInDingShen);
        }

        public bool IsChaoFeng
        {
            get { return mIsChaoFeng; }
            set { mIsChaoFeng = value; }
        }

        /// <summary>
        /// The target goes through the Target setter and can be refused there, yet the flag is set
        /// either way. Disabling only clears the flag and leaves the target in place.
        /// </summary>
        public void SetChaoFengTarget(bool enable, Unit target)
        {
            if (enable && target != null)
            {
                Target = target;
            }
            IsChaoFeng = enable;
        }

        public PublicEnum.HeroAttackRange AttackRange
        {
            get { return mAttackRange; }
            set { mAttackRange = value; }
        }

        /// <summary>
        /// Applies float flags received from the server. Unknown types are logged, not thrown.
        /// </summary>
        public void SetFighterFlag(CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE type, float value)
        {
            switch (type)
            {
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_BaoTouRatioTempForBuff:
                    mBaoTouRatioTempForBuff = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_ZhiShangValueTempForBuff:
                    mZhiShangValueTempForBuff = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_BuffAddedSkillSpeed:
                    mBuffAddedSkillSpeed = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_BuffModifyScale:
                    // A scale within 1e-8 of zero is ignored, so a zero payload cannot shrink the
                    // model to nothing. Any other value also rescales the transform.
                    if (value > 1e-08 || value < -1e-08)
                    {
                        mBuffModifyScale = value;
                        SetScale(mBuffModifyScale);
                    }
                    break;
                default:
                    UnityEngine.Debug.LogError("fighter flag type error = " + type);
                    break;
            }
        }

        /// <summary>
        /// Writes fields directly and bypasses the setters, so no server message is sent back.
        /// E_FFT_IsDie sets only the flag and raises no death events.
        /// </summary>
        public void SetFighterFlag(CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE type, bool value)
        {
            switch (type)
            {
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_InDingShen:
                    mInDingShen = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_NoRotate:
                    mNoRotate = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsDie:
                    mIsDie = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_InWuDi:
                    mInWuDi = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsChenMo:
                    mIsChenMo = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_MianShangHasWaveHp:
                    mMianShangHasWaveHp = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsLuoKong:
                    mIsLuoKong = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsJiaoXie:
                    mIsJiaoXie = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiCanBeTarget:
                    mIsMianYiCanBeTarget = value;
                    break;
                default:
                    UnityEngine.Debug.LogError("fighter flag type error = " + type);
                    break;
            }
        }

        /// <summary>
        /// E_FFT_AttackRange is cast straight to HeroAttackRange, and the immunity fields take the
        /// received int as it is.
        /// </summary>
        public void SetFighterFlag(CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE type, int value)
        {
            switch (type)
            {
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_AttackRange:
                    mAttackRange = (PublicEnum.HeroAttackRange)value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiMaxHpRatio:
                    mIsMianYiMaxHpRatio = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiJianSu:
                    mIsMianYiJianSu = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiYunXun:
                    mIsMianYiYunXun = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiDingShen:
                    mIsMianYiDingShen = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiJiDao:
                    mIsMianYiJiDao = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiJiFei:
                    mIsMianYiJiFei = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiJiTui:
                    mIsMianYiJiTui = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiYingZhi:
                    mIsMianYiYingZhi = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiBinDong:
                    mIsMianYiBinDong = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiShouShang:
                    mIsMianYiShouShang = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiFear:
                    mIsMianYiFear = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_IsMianYiChenMo:
                    mIsMianYiChenMo = value;
                    break;
                case CCMsgSyncFighterFlagItem.E_FIGHTER_FLAG_TYPE.E_FFT_InMianYiShouKong:
                    mInMianYiShouKong = value;
                    break;
                default:
                    UnityEngine.Debug.LogError("fighter flag type error = " + type);
                    break;
            }
        }

        /// <summary>
        /// Overwrites current and max HP with the server's numbers. The synced speed is stored
        /// separately and added in GetMoveSpeed. The death flag is applied only when is_sync_dead
        /// says it is included.
        /// </summary>
        public void SyncFighterFlagPerSecond(CCMsgSyncFighterFlagPerSecond data)
        {
            mAttribute.mCurHp = data.sync_cur_hp;
            mAttribute.mMaxHp = data.sync_max_hp;
            mRemoteSynSpeed = data.sync_speed;
            if (data.is_sync_dead)
            {
                mIsDie = data.sync_IsDie;
            }
        }

        public bool HasDeadSkill
        {
            get { return mHasDeadSkill; }
            set { mHasDeadSkill = value; }
        }

        public bool CreateWaveHpEnable
        {
            get { return mCreateWaveHp; }
            set { mCreateWaveHp = value; }
        }

        public bool AlwalysShowHeadPanel
        {
            get { return mAlwalysShowHeadPanel; }
            set { mAlwalysShowHeadPanel = value; }
        }

        public float HeadheightWorld
        {
            get { return _headheightWorld; }
            set { _headheightWorld = value; }
        }

        public float HeadheightLocal
        {
            get { return _headheightLocal; }
            set { _headheightLocal = value; }
        }

        public bool IsDie
        {
            get { return mIsDie; }
            set { mIsDie = value; }
        }

        public bool IsInDead
        {
            get { return mIsInDead; }
            set { mIsInDead = value; }
        }

        public bool HasDeadSummon
        {
            get { return mHasDeadSummon; }
            set { mHasDeadSummon = value; }
        }

        public bool IsDelete
        {
            get { return mIsDelete; }
            set { mIsDelete = value; }
        }

        public UnitAttribute Attribute
        {
            get { return mAttribute; }
        }

        // 头顶信息栏
        public void EnableHeadIcon(string prefabName, float time)
        {
            // Any earlier icon is removed first, so at most one head icon exists at a time.
            DisableHeadIcon();

            // A time of 0 or less starts no countdown, and the icon stays until DisableHeadIcon is
            // called.
            mHeadIconShowTime = time;

            GameObject icon = GameObject.Instantiate(ResourceManager.LoadPrefab(prefabName)) as GameObject;

            mHeadIconEffect = icon;
            mHeadIconEffect.transform.parent = GetDynamicModel().GetGameObject().transform;
            // Placed at the local controller height, which leaves out the head offset and scale
            // because the icon is parented to the model.
            mHeadIconEffect.transform.localPosition = new Vector3(0, HeadheightLocal, 0);
            mHeadIconEffect.transform.localScale = Vector3.one;
            mHeadIconEffect.transform.localRotation = Quaternion.identity;
        }

        public void DisableHeadIcon()
        {
            mHeadIconShowTime = -1.0F;

            if (mHeadIconEffect != null)
            {
                // Destroyed immediately rather than at the end of the frame, so a new icon created
                // in the same frame does not overlap it.
                GameObject.DestroyImmediate(mHeadIconEffect);
                mHeadIconEffect = null;
            }
        }

        /// <summary>
        /// Decides panel visibility and fills the HP display. The panel is in play while HP is
        /// neither full nor zero, or when it is always shown. Zero HP first drains the slider and
        /// then keeps the panel until the delay slider has emptied; the other cases hide it.
        /// </summary>
        private void HeadValueUpdate(PreHeadInfo preHeadInfo, EHeadType type)
        {
            if (preHeadInfo == null)
            {
                return;
            }
            // Because && binds before ||, this branch runs when HP is partial (neither max nor 0)
            // or when the panel is always shown.
            if (mCurHpForLogic != this.Attribute.mMaxHp && mCurHpForLogic != 0 || mAlwalysShowHeadPanel)
            {
                if (!mHiddenHeadPanel)
                {
                    if (!preHeadInfo.mIsActive && this.GetActive())
                    {
                        // A monster in its death state returns here without touching the bar;
                        // other units only skip showing it.
                        if (GetType() == UnitType.UT_Monster)
                        {
                            if (!IsInDead)
                            {
                                preHeadInfo.SetHeadBarPanelFakeActive(true);
                            }
                            else
                            {
                                return;
                            }
                        }
                        else
                        {
                            if (!IsInDead)
                            {
                                preHeadInfo.SetHeadBarPanelFakeActive(true);
                            }
                        }
                    }
                    if (type == EHeadType.HEAD_BAR)
                    {
                        // A monster with boss blood layers does not use this bar unless the panel
                        // is always shown. Such a monster falls to the else branch, which zeroes
                        // the bar.
                        if (mCurHpForLogic != 0 && (GetType() != UnitType.UT_Monster || (this as Monster).Attribute.mMonsterProperty.mBossBloodLayer <= 0 || mAlwalysShowHeadPanel))
                        {
                            // Fraction of max HP: 300 of 1000 gives 0.3.
                            float _showval = (float)mCurHpForLogic / (float)this.Attribute.mMaxHp;

                            // Only a drop larger than 0.0001 sets the delay speed, which is the
                            // gap between the delay slider and the new value divided by 0.33.
                            // Going from 0.8 to 0.3 gives about 1.52 per second, a rate that
                            // closes the gap in 0.33 s.
                            if ((_headHp.HeadHpSilder.value - _showval) > 0.0001f)
                            {
                                _headHp.fSpeed = (_headHp._headDelayHpSilder.value - _showval) / 0.33F;
                            }
                            _headHp.HeadHpSilder.value = _showval;

                            if (GetActive() && !_headHp.HeadHpSilder.gameObject.activeSelf)
                            {
                                _headHp.HeadHpSilder.gameObject.SetActive(true);
                                _headHp._headDelayHpSilder.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            _headHp.HeadHpSilder.value = 0.0f;
                            // When IsJJCLike is true, the emptied bar stays visible.
                            if (!GameManager.GetSingleton().IsJJCLike())
                            {
                                _headHp.SetHeadBarPanelFakeActive(false);
                            }
                        }

                        if (null != this.Attribute.mName && this.Attribute.mName != _headHp.HeadName.text)
                        {
                            // The name is written only into an empty label, so a name set once is
                            // not overwritten later.
                            if (string.IsNullOrEmpty(_headHp.HeadName.text))
                            {
                                _headHp.HeadName.text = this.Attribute.mName;
                            }
                        }
                    }
                    else if (type == EHeadType.HEAD_BALL)
                    {
                        // Unlike the bar, here mAlwalysShowHeadPanel also overrides the zero-HP
                        // test, so an always-shown ball keeps being filled at 0.
                        if (mCurHpForLogic != 0 && (GetType() != UnitType.UT_Monster || (this as Monster).Attribute.mMonsterProperty.mBossBloodLayer <= 0) || mAlwalysShowHeadPanel)
                        {
                            _headHp.HeadBallHp.fillAmount = ((float)mCurHpForLogic / (float)this.Attribute.mMaxHp);
                            if (this.GetActive())
                            {
                                _headHp.HeadBallHp.gameObject.SetActive(true);
                                _headHp._headDelayHpSilder.gameObject.SetActive(true);
                            }
                        }
                        else
                        {
                            _headHp.HeadBallHp.gameObject.SetActive(false);
                            _headHp._headDelayHpSilder.gameObject.SetActive(false);
                            if (_headHp.mIsActive)
                            {
                                _headHp.SetHeadBarPanelFakeActive(false);
                            }
                        }
                    }
                }
                else
                {
                    if (preHeadInfo.mIsActive)
                    {
                        preHeadInfo.SetHeadBarPanelFakeActive(false);
                    }
                }
            }
            else if (mCurHpForLogic == 0 && _headHp.HeadHpSilder.value != 0.0f)
            {
                // HP has just reached 0 and the panel is not always shown. The slider drops to 0,
                // and the delay slider gets a speed that empties it in 0.33 s, e.g. 0.4 / 0.33 ≈
                // 1.21.
                _headHp.fSpeed = _headHp._headDelayHpSilder.value / 0.33F;
                _headHp.HeadHpSilder.value = 0.0f;
            }
            else if (mCurHpForLogic == 0 && _headHp._headDelayHpSilder.value > 0.0f)
            {
                // The delay slider is still draining, so the panel stays up until it reaches 0.
                return;
            }
            else
            {
                // What remains is full HP, or zero HP with both sliders already empty; either way
                // the panel is hidden.
                if (preHeadInfo.mIsActive)
                {
                    preHeadInfo.SetHeadBarPanelFakeActive(false);
                }
            }
        }

        /// <summary>
        /// Reports 0 while the death animation state is on, so the head display treats a dying unit
        /// as empty even if Attribute still holds HP.
        /// </summary>
        public int mCurHpForLogic
        {
            get
            {
                if (IsInDead)
                {
                    return 0;
                }
                else
                {
                    return Attribute.mCurHp;
                }
            }
        }

        public void HeadPanelUpdate()
        {
            // A panel that has gone back to the pool is never touched again.
            if (_retrieveHeadHp)
            {
                return;
            }
            if (isInChangeRegion)
            {
                return;
            }

            // Only the bar and ball types are drawn; any other type is left alone.
            switch (_headHp.HeadType)
            {
                case EHeadType.HEAD_BAR:
                    {
                        HeadValueUpdate(_headHp, _headHp.HeadType);
                        break;
                    }
                case EHeadType.HEAD_BALL:
                    {
                        HeadValueUpdate(_headHp, _headHp.HeadType);
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        public virtual void LateUpdate(float fDeltaTime)
        {
            if (!isInChangeRegion)
            {
                if (_headHp.HeadType == EHeadType.HEAD_BALL && null != _headHp.headBallPanel)
                {
                    // The ball is positioned only for partial HP or an always-shown panel, and
                    // never for a dead unit.
                    if ((Attribute.mCurHp != Attribute.mMaxHp && Attribute.mCurHp != 0 || mAlwalysShowHeadPanel) && !IsDie)
                    {
                        Transform node = model.mGameObject.transform;
                        Vector3 localPos;
                        // Projects a point 0.3 above the head onto the screen, rescales the pixel
                        // coordinates to UI units and moves the origin to the centre. On a
                        // 1920-pixel-wide camera with activeWidth 1280, screen x 960 becomes 640
                        // and then 0, the UI centre.
                        localPos = new Vector3(node.position.x, node.position.y + _headheightWorld + 0.3f, node.position.z);
                        localPos = Singleton<CameraManager>.GetSingleton().Camera.WorldToScreenPoint(localPos);
                        localPos.x *= Singleton<UIManager>.GetSingleton().activeWidth / Singleton<CameraManager>.GetSingleton().Camera.pixelWidth;
                        localPos.x -= Singleton<UIManager>.GetSingleton().activeWidth / 2.0f;
                        localPos.y *= Singleton<UIManager>.GetSingleton().activeHeight / Singleton<CameraManager>.GetSingleton().Camera.pixelHeight;
                        localPos.y -= Singleton<UIManager>.GetSingleton().activeHeight / 2.0f;
                        _headHp.headBallPanel.transform.localPosition = localPos;
                    }
                }
                else if (_headHp.HeadBarPanel && _headHp.HeadType == EHeadType.HEAD_BAR)
                {
                    // Groups as (partial HP) or (a non-empty name or always shown), so a named
                    // unit's bar follows it even at full HP.
                    if (Attribute.mCurHp != Attribute.mMaxHp &&
                        Attribute.mCurHp != 0 ||
                        (Attribute.mName != null &&
                        Attribute.mName.Length != 0 ||
                        mAlwalysShowHeadPanel))
                    {
                        // A dead monster's bar stops moving. This return also skips the talk UI
                        // updates below for that frame.
                        if (GetType() == UnitType.UT_Monster && IsDie)
                        {
                            return;
                        }
                        Transform node = model.mGameObject.transform;
                        Vector3 localPos;
                        localPos = new Vector3(node.position.x, node.position.y + _headheightWorld + 0.3f, node.position.z);
                        localPos = Singleton<CameraManager>.GetSingleton().Camera.WorldToScreenPoint(localPos);
                        localPos.x *= Singleton<UIManager>.GetSingleton().activeWidth / Singleton<CameraManager>.GetSingleton().Camera.pixelWidth;
                        localPos.x -= Singleton<UIManager>.GetSingleton().activeWidth / 2.0f;
                        localPos.y *= Singleton<UIManager>.GetSingleton().activeHeight / Singleton<CameraManager>.GetSingleton().Camera.pixelHeight;
                        localPos.y -= Singleton<UIManager>.GetSingleton().activeHeight / 2.0f;
                        _headHp.HeadBarPanel.transform.localPosition = localPos;
                        if (Region.getRegionType(PlayState.regionResId) == ERegionType.ERT_MainCity)
                        {
                            // The 1.3 enlargement is applied only while the scale is exactly one,
                            // so in the main city it happens once.
                            if (_headHp.HeadBarPanel.transform.localScale == Vector3.one)
                            {
                                _headHp.HeadBarPanel.transform.localScale = new Vector3(1.3f, 1.3f, 1.0f);
                            }
                        }
                    }
                }
            }

            if(mTalkUI != null && mTalkUI.activeSelf)
            {
                // The bubble faces the camera and follows the unit each frame.
                mTalkUI.transform.rotation = Singleton<CameraManager>.GetSingleton().CameraTransform.rotation;
                mTalkUI.transform.localPosition = GetPosition() + mTalkUIOffsetPos;
                mTalkUILastTime -= fDeltaTime;
                // When the time runs out, the fade tween is enabled, the stamp is refreshed and
                // mTalkOver is set. This repeats on every frame the bubble stays active, so the
                // stamp moves to the latest such frame.
                if (mTalkUILastTime <= 0 && mTalkUI.GetComponentInChildren<TweenAlpha>() != null)
                {
                    // 对话框播放淡出动画
                    mTalkUI.GetComponentInChildren<TweenAlpha>().enabled = true;
                    mTalkUITTalkedOverTime = Time.realtimeSinceStartup;
                    mTalkOver = true;
                }
            }
            if (mSceneVoiceUI != null && mSceneVoiceUI.activeSelf)
            {
                mSceneVoiceUI.transform.rotation = Singleton<CameraManager>.GetSingleton().CameraTransform.rotation;
                mSceneVoiceUI.transform.localPosition = GetPosition() + mSceneVoiceUIOffsetPos;
            }

            if (!mIsTalkOverIntervalTime && mTalkOver)
            {
                // Allows talking again once mTalkIntervalTime seconds have passed since that
                // stamp: with 10 s and a stamp at 100.0, from 110.0 on.
                if(Time.realtimeSinceStartup - mTalkUITTalkedOverTime > mTalkIntervalTime)
                {
                    mIsTalkOverIntervalTime = true;
                }
            }
        }

        // 开启创建伤害(治疗)波动开关
        public void CreateWaveHp(string val, WAVEHPTYPE type, string PreStr = "", bool randomYb = false, bool top = false, bool small = false, bool local = true, bool fromClient = false, bool arenaShow = false, float alphaDruation = 0.5f)
        {
            // Floating number for this unit. It is skipped for an inactive model, in arena-type
            // battles unless arenaShow is set, and while the prefab's CharacterController is
            // disabled.
            if (!GetActive())
            {
                return;
            }

            // CurrentState is cast to PlayState, so this must be called while the current state is
            // a PlayState. A null battle controller skips the arena check.
            BaseController ctrl = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController;
            if (ctrl != null)
            {
                if (ctrl.GetType() == BattleType.BTTYPE_ARENA || ctrl.GetType() == BattleType.BTTYPE_ARENA_L
                    || ctrl.GetType() == BattleType.BTTYPE_ARENA_O || ctrl.GetType() ==  BattleType.BTTYPE_REALTIMEPVPQIECUO)
                {
                    if (!arenaShow)
                    {
                        return;
                    }
                }
            }

            if (GetDynamicModel().mPreGameObj != null)
            {
                if (GetDynamicModel().mPreGameObj.CharacterController != null)
                {
                    if (!GetDynamicModel().mPreGameObj.CharacterController.enabled)
                    {
                        return;
                    }
                }
            }

            // Heal numbers ignore mCreateWaveHp, so healing still shows when damage text is
            // switched off.
            if (mCreateWaveHp || type == WAVEHPTYPE.NORMALHEAL)
            {
                Transform node = model.mGameObject.transform;
                Vector3 localPos;
                // The text starts 0.95 above the head and is jittered along X by up to 0.2 either
                // way. With a head height of 3.0 it sits 3.95 above the pivot, or 4.25 to 4.55
                // when randomYb adds its extra height.
                localPos = new Vector3(node.position.x, node.position.y + _headheightWorld + 0.95f, node.position.z);

                float xRndVal = UnityEngine.Random.Range(-0.2f, 0.2f);
                float yRndVal = UnityEngine.Random.Range(0.3f, 0.6f);

                localPos.x += xRndVal;

                if (randomYb)
                {
                    localPos.y += yRndVal;
                }

                if (type == WAVEHPTYPE.BAOJI)
                {
                    // Crit text gets an extra prefix from string table entry 100030, placed after
                    // PreStr and before the value.
                    PreStr += StrTable.getStr(100030, "Code.txt");
                }
                val = PreStr + val;
                Singleton<WaveHpPoolManager>.GetSingleton().GetWaveHpInstant(localPos, val, type, this, top, small, alphaDruation);
            }
        }

        /// <summary>
        /// Reuses one bubble. The fade tween is rewound and then disabled, so it stays at its start
        /// until LateUpdate runs mTalkUILastTime down and enables it.
        /// </summary>
        public void CreateTalkUI(string val, float lastTime)
        {
            mTalkUILastTime = lastTime;
            mTalkOver = false;
            mIsTalkOverIntervalTime = false;//对话期间置为false
            if(mTalkUI == null)
            {
                GameObject rs =  ResourceManager.LoadPrefabCareLocal("SceneTalkUI");
                mTalkUI = GameObject.Instantiate(rs) as GameObject;
            }
            mTalkUI.GetComponentInChildren<TweenAlpha>().ResetToBeginning();
            mTalkUI.GetComponentInChildren<TweenAlpha>().PlayForward();
            mTalkUI.GetComponentInChildren<TweenAlpha>().enabled = false;
            mTalkUI.GetComponentInChildren<UILabel>().text = val;
            mTalkUI.transform.rotation = Singleton<CameraManager>.GetSingleton().CameraTransform.rotation;
            mTalkUIOffsetPos = new Vector3(0,_headheightWorld + 0.5f,0);
            mTalkUI.transform.localPosition = GetPosition() + mTalkUIOffsetPos;

        }

        /// <summary>
        /// Reuses one bubble and reactivates it. Unlike the talk bubble, its fade tween starts at
        /// once.
        /// </summary>
        public void CreateSceneVoiceUI(float lastTime)
        {
            if (mSceneVoiceUI == null)
            {
                GameObject rs = ResourceManager.LoadPrefabCareLocal("SceneVoiceUI");
                mSceneVoiceUI = GameObject.Instantiate(rs) as GameObject;
            }
            else
            {
                mSceneVoiceUI.SetActive(true);
            }
            mSceneVoiceUI.GetComponentInChildren<TweenAlpha>().ResetToBeginning();
            mSceneVoiceUI.GetComponentInChildren<TweenAlpha>().PlayForward();
            mSceneVoiceUI.GetComponentInChildren<TweenAlpha>().enabled = true;
            mSceneVoiceUI.transform.rotation = Singleton<CameraManager>.GetSingleton().CameraTransform.rotation;
            mSceneVoiceUIOffsetPos = new Vector3(0, _headheightWorld + 0.5f, 0);
            mSceneVoiceUI.transform.localPosition = GetPosition() + mSceneVoiceUIOffsetPos;

        }

        protected void onBeatBack(Event beatBack)
        {
            // Dead units are not pushed. An event without NoCD is held to a per-WuJiang cool-down
            // of FightCfg.wuJiangBeatBackCD seconds of real time, and a refused push leaves the
            // stamp unchanged.
            if (mIsDie)
            {
                return;
            }

            if (!beatBack.HasParam("NoCD"))
            {
                // 不处理CD，NoCD参数: 技能脚本中的HitByBeatBackToDirection触发此函数
                if (GetType() == UnitType.UT_WuJiang)
                {
                    if (mLastBeatBackTime + FightCfg.GetSingleton().wuJiangBeatBackCD > Time.realtimeSinceStartup)
                    {
                        return;
                    }
                    else
                    {
                        mLastBeatBackTime = Time.realtimeSinceStartup;
                    }
                }
            }

            // The event must carry Distance, Direction, Time, skillGuid and src with exactly these
            // types, since they are unboxed directly.
            float distance = (float)beatBack.GetParam("Distance");
            Vector3 direction = (Vector3)beatBack.GetParam("Direction");
            float time = (float)beatBack.GetParam("Time");
            int skillGuid = (int)beatBack.GetParam("skillGuid");
            Unit attacker = (Unit)beatBack.GetParam("src");
            if (GameManager.GetSingleton().IsServerRealPVP && attacker != null)
            {
                CCMsgSyncSomeAction msgSyncReboundInfo = new CCMsgSyncSomeAction();
                msgSyncReboundInfo.source = Skill.FillMessageData(attacker);
                msgSyncReboundInfo.target = Skill.FillMessageData(this);
                msgSyncReboundInfo.action_type = CCMsgSyncSomeAction.E_Rebound_Type.E_RT_BEAT_BACK;
                // The message carries values in integer hundredths, truncated toward zero: a
                // distance of 1.257 is sent as 125 and a direction component of -0.707 as -70.
                msgSyncReboundInfo.distance = (int)(distance * 100);
                msgSyncReboundInfo.pos = new MsgVector3Int();
                msgSyncReboundInfo.pos.x = (int)(direction.x * 100);
                msgSyncReboundInfo.pos.y = (int)(direction.y * 100);
                msgSyncReboundInfo.pos.z = (int)(direction.z * 100);
                msgSyncReboundInfo.time = (int)(time * 100);
                msgSyncReboundInfo.skill_guid = skillGuid;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncSomeAction, msgSyncReboundInfo, ENetSession.ENS_C2S);
            }
            // The push also starts locally, even in server PVP, after the message has gone out.
            if(beatBackIntpl == null)
            {
                beatBackIntpl = new RectlinerDisplaceIntpl();
            }
            beatBackIntpl.Init(distance, time, direction, true);
        }

        protected void onDragToFront(Event dragToFront)
        {
            if (mIsDie)
            {
                return;
            }

            float distance = (float)dragToFront.GetParam("Distance");
            var direction = (Vector3)dragToFront.GetParam("Direction");
            var time = (float)dragToFront.GetParam("Time");
            // This event uses the key SkillGuid with a capital S, unlike skillGuid in the beat
            // back event.
            int skillGuid = (int)dragToFront.GetParam("SkillGuid");
            Unit attacker = (Unit)dragToFront.GetParam("src");
            if (GameManager.GetSingleton().IsServerRealPVP && attacker != null)
            {
                CCMsgSyncSomeAction msgSyncReboundInfo = new CCMsgSyncSomeAction();
                msgSyncReboundInfo.source = Skill.FillMessageData(attacker);
                msgSyncReboundInfo.target = Skill.FillMessageData(this);
                msgSyncReboundInfo.action_type = CCMsgSyncSomeAction.E_Rebound_Type.E_RT_FRAG_TO_FRONT;
                msgSyncReboundInfo.distance = (int)(distance * 100);
                msgSyncReboundInfo.pos = new MsgVector3Int();
                msgSyncReboundInfo.pos.x = (int)(direction.x * 100);
                msgSyncReboundInfo.pos.y = (int)(direction.y * 100);
                msgSyncReboundInfo.pos.z = (int)(direction.z * 100);
                msgSyncReboundInfo.time = (int)(time * 100);
                msgSyncReboundInfo.skill_guid = skillGuid;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSyncSomeAction, msgSyncReboundInfo, ENetSession.ENS_C2S);
            }
            if (dragToFrontIntpl == null)
            {
                dragToFrontIntpl = new RectlinerDisplaceIntpl();
            }
            dragToFrontIntpl.Init(distance, time, direction, true);
        }

        public void SyncSomeAction(CCMsgSyncSomeAction.E_Rebound_Type type, float distance, Vector3 direction, float time)
        {
            // Applies a push or pull reported by the server. Other action types are ignored, and
            // nothing is sent back.
            switch (type)
            {
                case CCMsgSyncSomeAction.E_Rebound_Type.E_RT_BEAT_BACK:
                    onBeatBackFromPvPServer(distance, direction, time);
                    break;
                case CCMsgSyncSomeAction.E_Rebound_Type.E_RT_FRAG_TO_FRONT:
                    onDragToFrontFromPvPServer(distance, direction, time);
                    break;
            }
        }

        protected void onBeatBackFromPvPServer(float distance, Vector3 direction, float time)
        {
            // No cool-down and no message here, only the local displacement, again skipped for a
            // dead unit.
            if (mIsDie)
            {
                return;
            }
            if (beatBackIntpl == null)
            {
                beatBackIntpl = new RectlinerDisplaceIntpl();
            }
            beatBackIntpl.Init(distance, time, direction, true);
        }

        protected void onDragToFrontFromPvPServer(float distance, Vector3 direction, float time)
        {
            if (mIsDie)
            {
                return;
            }
            if (dragToFrontIntpl == null)
            {
                dragToFrontIntpl = new RectlinerDisplaceIntpl();
            }
            dragToFrontIntpl.Init(distance, time, direction, true);
        }

        /// <summary>
        /// Applies a skill hit: guard checks, damage from GetDamage, the HP floor from
        /// SetHurtMaxHpRatio, the no-die floor, then HPModifyProcess for death and finally the
        /// floating number. A damageProportion of 0 skips everything.
        /// </summary>
        public virtual void Hurt(Unit attacker, uint skillId, float damageProportion, int skillCollId = -1, EUNIT_SKILL_INDEX skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, bool randomYb = false, string preStr = "", WAVEHPTYPE waveType = WAVEHPTYPE.NONE, DAMAGE_TYPE damageType = DAMAGE_TYPE.NONE, bool fromClient = false, float curTime = 0)
        {
            if (IsDie || mIsDestory || mIsDisposed || damageProportion == 0f)
            {
                return;
            }
            // Damage a unit deals to itself passes this gate even when nothing else could hurt it.
            if (mInWuDi || mIsMianYiShouShang != 0 || (model != null && model.mCurSkill != null && model.mCurSkill.mInSkillWuDi))
            {
                if (this != attacker)
                {
                    return;
                }
            }
            // In isMySon mode only the main player's team can hurt. Such a hit shows the current
            // HP as text, sets HP to 0 and sends the death command at once.
            if (GameManager.GetSingleton().isMySon == true && attacker != null)
            {
                if (attacker.mTeam != UNIT_TEAM.MAINPLAYER_TEAM)
                {
                    return;
                }
                else if (attacker.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                {
                    CreateWaveHp(Attribute.mCurHp.ToString(), WAVEHPTYPE.NORMALHIT_ENEMY, "", false, false, false, true, fromClient);
                    Attribute.mCurHp = 0;
                    EventManager em = Singleton<EventManager>.GetSingleton();
                    Event evt = em.CreateEvent(EEventName.EN_DEAD_CMD);
                    evt.AddParam("attacker", attacker);
                    em.SendEvent(evt, eventReceiver);
                    return;
                }
            }

            // The damage is truncated to int, and a negative result means no hit at all. skillId
            // indexes propertyCfgList directly.
            int damage = (int)this.GetDamage(attacker, SkillPropertyCfgMgr.GetSingleton().propertyCfgList[skillId], damageProportion, skillIndex, damageType, curTime);
            if (damage < 0)
            {
                return;
            }
            // With a ratio below 1, HP may not fall below mRemainHp: with a floor of 400 and HP
            // 1000, damage of 700 is cut to 600. HP already below the floor is first raised to it.
            if (mHurtMaxHpRatio < 1.0f)
            {
                int oldHp = Attribute.mCurHp;
                if (oldHp < mRemainHp)
                {
                    oldHp = mRemainHp;
                    Attribute.mCurHp = mRemainHp;
                }
                if (oldHp - damage <= mRemainHp)
                {
                    damage = oldHp - mRemainHp;
                }
            }
            int oldA = Attribute.mCurHp;
            int trueDam = damage;
            
            // The no-die floor is the larger of mNoDieHpValue and mMaxHp * mNoDieHpRatio: 50 and
            // 1000 * 0.1 give 100.
            float NoDieHpValue = this.mNoDieHpValue;
            if (mNoDieHpRatio > 0f)
            {
                if ((Attribute.mMaxHp * mNoDieHpRatio) > NoDieHpValue)
                {
                    NoDieHpValue = Attribute.mMaxHp * mNoDieHpRatio;
                }
            }
            // At or below the floor the hit removes nothing, and a hit that would cross the floor
            // stops at it: HP 150 and damage 80 leave 100. trueDam keeps the uncut number for the
            // text.
            if ((float)Attribute.mCurHp <= NoDieHpValue)
            {
                damage = 0;
            }
            else if (oldA - damage < NoDieHpValue)
            {
                Attribute.mCurHp = (int)NoDieHpValue;
            }
            else
            {
                Attribute.mCurHp = oldA - damage;
            }
            HPModifyProcess(attacker);

            if (trueDam != 0)
            {
                // Text appears when HP changed, or when the floor cancelled the loss and
                // mMianShangHasWaveHp allows showing it.
                if (damage != 0 || (damage == 0 && mMianShangHasWaveHp))
                {
                    if (GetType() == UnitType.UT_Monster && (this as Monster).Attribute.mMonsterProperty.BeHitWhite && !GameManager.GetSingleton().IsJJCLike())
                    {
                        ChangeTintColor(new Color(1, 1, 1, 1), 0.1f, this);
                    }
                    WAVEHPTYPE tempWaveHpType = WAVEHPTYPE.NONE;
                    // A WuJiang running AI type EAI_4 shows string 100017 in place of the number.
                    if (GetType() == UnitType.UT_WuJiang && GetAI().Type() == EAiType.EAI_4)
                    {
                        CreateWaveHp("", WAVEHPTYPE.LanSe, StrTable.getStr(100017, "Code.txt"), true, false, false, true, fromClient);
                    }
                    else
                    {
                        //黄色字可替换、叠加
                        if (Damage.crited)
                        {
                            tempWaveHpType = WAVEHPTYPE.BAOJI;
                        }
                        else
                        {
                            if (mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                            {
                                tempWaveHpType = WAVEHPTYPE.NORMALHIT_MAIN;
                            }
                            else
                            {
                                tempWaveHpType = WAVEHPTYPE.NORMALHIT_ENEMY;
                            }
                            // Damage.crited is read right after GetDamage and takes priority, so a
                            // caller's waveType replaces the default colour only on non-crit hits.
                            if (waveType != WAVEHPTYPE.NONE)
                            {
                                tempWaveHpType = waveType;
                            }
                        }

                        CreateWaveHp(trueDam.ToString(), tempWaveHpType, preStr, randomYb, false, false, true, fromClient);
                    }
                }
            }
            if (mBeHitPrompt)
            {
                Event beHitEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNIT_BEHIT_PROMPT);
                Singleton<EventManager>.GetSingleton().PostEvent(beHitEvent);
            }
        }

        //兼容以前非技能扣血

        //skillIndex确定技能统计内容
        public virtual bool Hurt(
            int damageValue,
            Unit attaker,
            EUNIT_SKILL_INDEX skillIndex,
            WAVEHPTYPE waveHpType = WAVEHPTYPE.NORMALHIT_MAIN,
            string PreStr = "",
            bool isRecord = true)
        {
            // Damage of a given amount. A unit that is dead, in mInWuDi or with mIsMianYiShouShang
            // set refuses the hit unless it is hurting itself.
            if (IsDie || mInWuDi || mIsMianYiShouShang != 0)
            {
                if (this != attaker)
                {
                    return false;
                }
            }
            // In isMySon mode a living main-team source kills outright: the HP value is shown, HP
            // is set to 0, death is sent, and false is returned.
            if (GameManager.GetSingleton().isMySon == true && attaker != null && !attaker.IsDie)
            {
                if (attaker.mTeam != UNIT_TEAM.MAINPLAYER_TEAM)
                {
                    return false;
                }
                else if (attaker.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                {
                    CreateWaveHp(PreStr + this.Attribute.mCurHp.ToString(), waveHpType, "", false);
                    Attribute.mCurHp = 0;
                    EventManager em = Singleton<EventManager>.GetSingleton();
                    Event evt = em.CreateEvent(EEventName.EN_DEAD_CMD);
                    evt.AddParam("attacker", attaker);
                    em.SendEvent(evt, eventReceiver);
                    return false;
                }
            }

            if (GameManager.GetSingleton().isMySon && attaker != null && attaker.mTeam != UNIT_TEAM.MAINPLAYER_TEAM)
            {
                return false;
            }
            // This second check also stops self-inflicted damage, so with mIsMianYiShouShang set
            // even the unit's own hit does nothing.
            if (this.mIsMianYiShouShang != 0)
            {
                return false;
            }

            int oldA = Attribute.mCurHp;
            // notDie is false, so the hit may take HP to exactly 0 and HPModifyProcess below can
            // raise death.
            bool result = ReduceHp(damageValue, attaker, waveHpType, PreStr, false);
         
            // Statistics record the requested damageValue, not the amount ReduceHp actually
            // removed, and only for cross-team hits when isRecord is true.
            if (attaker != null && attaker.mTeam != this.mTeam && isRecord)
            {
                //造成的总伤害值记录
                if (attaker.mIsSummon && attaker.mSummonParent != null)
                {
                    attaker.mSummonParent.Attribute.mAllRealDamage += damageValue;
                    attaker.mSummonParent.Attribute.AddSkillDamage(attaker.mSummonSkillIndex, damageValue);
                    attaker.mSummonParent.Attribute.AddAllAttackDamage(damageValue);
                }
                else
                {
                    attaker.Attribute.mAllRealDamage += damageValue;
                    attaker.Attribute.AddSkillDamage(skillIndex, damageValue);
                    attaker.Attribute.AddAllAttackDamage(damageValue);
                } 
                EventManager em = Singleton<EventManager>.GetSingleton();
                Event evt = em.CreateEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
                evt.AddParam("ATTACKER", attaker);
                em.SendEvent(evt);
            }

            if (isRecord)
            {
                Attribute.mAllBeAttackDamage += damageValue;
                EventManager em = Singleton<EventManager>.GetSingleton();
                Event evtV = em.CreateEvent(EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE);
                evtV.AddParam("BE_ATTACKER", this);
                em.SendEvent(evtV);
            }

            // Runs whether or not ReduceHp removed anything. The method returns ReduceHp's answer,
            // which is true unless the unit was dead, destroyed, disposed or protected.
            HPModifyProcess(attaker);
            return result;
        }

        /// <summary>
        /// Computes the same numbers and text as Hurt but skips death handling: HP is still
        /// written, yet HPModifyProcess is never called, so no death or kill event follows. In
        /// isMySon mode a main-team hit only shows text.
        /// </summary>
        public virtual void HurtFake(Unit attacker, uint skillId, float damageProportion, int skillCollId = -1, EUNIT_SKILL_INDEX skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, bool randomYb = false, string preStr = "", WAVEHPTYPE waveType = WAVEHPTYPE.NONE, DAMAGE_TYPE damageType = DAMAGE_TYPE.NONE)
        {
            if (IsDie || mInWuDi || mIsMianYiShouShang != 0 || mIsDestory || mIsDisposed || damageProportion == 0)
            {
                return;
            }

            if (model != null && model.mCurSkill != null && model.mCurSkill.mInSkillWuDi)
            {
                return;
            }
            if (GameManager.GetSingleton().isMySon == true && attacker != null)
            {
                if (attacker.mTeam != UNIT_TEAM.MAINPLAYER_TEAM)
                {
                    return;
                }
                else if (attacker.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                {
                    CreateWaveHp(Attribute.mCurHp.ToString(), WAVEHPTYPE.NORMALHIT_ENEMY, "", false);
                    return;
                }
            }
            int damage = (int)this.GetDamage(attacker, SkillPropertyCfgMgr.GetSingleton().propertyCfgList[skillId], damageProportion, skillIndex, damageType);
            if (damage < 0)
            {
                return;
            }

            if (mHurtMaxHpRatio < 1.0f)
            {
                int oldHp = Attribute.mCurHp;
                if (oldHp < mRemainHp)
                {
                    oldHp = mRemainHp;
                    Attribute.mCurHp = mRemainHp;
                }
                if (oldHp - damage <= mRemainHp)
                {
                    damage = oldHp - mRemainHp;
                }
            }
            int oldA = Attribute.mCurHp;
            int trueDam = damage;
            float NoDieHpValue = this.mNoDieHpValue;
            if (mNoDieHpRatio > 0)
            {
                if ((Attribute.mMaxHp * mNoDieHpRatio) > NoDieHpValue)
                {
                    NoDieHpValue = Attribute.mMaxHp * mNoDieHpRatio;
                }
            }
            if ((float)Attribute.mCurHp <= NoDieHpValue)
            {
                damage = 0;
            }
            else if (oldA - damage < NoDieHpValue)
            {
                Attribute.mCurHp = (int)NoDieHpValue;
            }
            else
            {
                Attribute.mCurHp = oldA - damage;
            }
            if (trueDam != 0)
            {
                if (damage != 0 || (damage == 0 && mMianShangHasWaveHp))
                {
                    // The tint is applied here to any unit type, not only to monsters with
                    // BeHitWhite.
                    ChangeTintColor(new Color(1, 1, 1, 1), 0.1f, this, false);
                    if (GetType() == UnitType.UT_WuJiang && GetAI().Type() == EAiType.EAI_4)
                    {
                        CreateWaveHp("", WAVEHPTYPE.LanSe, StrTable.getStr(100017, "Code.txt"), true, false, false, true, false, false, 0.5f);
                    }
                    else
                    {
                        //黄色字可替换、叠加
                        WAVEHPTYPE tempWaveHpType = WAVEHPTYPE.NONE;

                        // On a crit, one BAOJI text with an empty value is created first, and the
                        // number follows below with the same type.
                        if (Damage.crited)
                        {
                            tempWaveHpType = WAVEHPTYPE.BAOJI;
                            CreateWaveHp("", tempWaveHpType, preStr, randomYb, false, false, true, false, false, 0.5f);
                        }
                        else
                        {
                            if (mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                            {
                                tempWaveHpType = WAVEHPTYPE.NORMALHIT_MAIN;
                            }
                            else
                            {
                                tempWaveHpType = WAVEHPTYPE.NORMALHIT_ENEMY;
                            }
                            if (waveType != WAVEHPTYPE.NONE)
                            {
                                tempWaveHpType = waveType;
                            }
                        }

                        CreateWaveHp(trueDam.ToString(), tempWaveHpType, preStr, randomYb, false, false, true, false, false, 0.5f);
                    }
                }
            }
        }

        /// <summary>
        /// Starts the given skill through ChangeState with a remote-sync event that carries the
        /// skill config, a UserAction flag and the slot's CD object. The event goes back to the
        /// pool right after, so ChangeState must not keep it. The base ChangeState and GetSkill do
        /// nothing, so this needs a subclass that overrides them.
        /// </summary>
        public void SkillPlayProcess(uint skillID)
        {
            SkillPropertyCfg skillCfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(skillID);
            ISkillCD cd = GetSkill(GetSkillType(skillCfg));
            EventManager em = Singleton<EventManager>.GetSingleton();
            Event evt = em.CreateEvent(EEventName.EN_REMOTE_STATE_SYN);
            evt.AddParam("SkillPropertyCfg", skillCfg);
            evt.AddParam("UserAction", true);
            evt.AddParam("SkillCD", cd);
            ChangeState(3, evt, false);
            Singleton<EventManager>.GetSingleton().RetreiveEvent(evt);
        }

        public virtual void UpdateEnergyIncRatio(float energyIncRatio)
        {
        }

        public virtual void UpdataEnergyBySever(float energy, float energyLimit)
        { 
        }

        public void HPModifyProcess(Unit attacker)
        {
            // At 0 HP or below, HP is clamped to 0. Outside server real PVP, the source's on-kill
            // passives then fire and the death and kill events are posted. In server PVP only the
            // clamp happens.
            if (Attribute.mCurHp <= 0)
            {
                Attribute.mCurHp = 0;
                if (!GameManager.GetSingleton().IsServerRealPVP)
                {
                    // Kill passives fire only for a unit not yet marked dead and a living source
                    // unit.
                    if (!IsDie && attacker != null && !attacker.IsDie)
                    {
                        attacker.OnKillTrigger(this);
                    }
                    EventManager em = Singleton<EventManager>.GetSingleton();
                    Event evt = em.CreateEvent(EEventName.EN_DEAD_CMD);
                    evt.AddParam("attacker", attacker);
                    // These events are posted, not sent: the death command goes to this unit's
                    // receiver and the kill event to all listeners, even when the source is null.
                    em.PostEvent(evt, eventReceiver);
                    Event wujianKilledEvt = em.CreateEvent(EEventName.EN_KILL_WUJIANG);
                    wujianKilledEvt.AddParam("attacker", attacker);
                    wujianKilledEvt.AddParam("target", this);
                    em.PostEvent(wujianKilledEvt);
                }
            }
        }

        public virtual void BeCure(Unit attacker, uint skillId, float damageProportion, int skillCollId, EUNIT_SKILL_INDEX skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, float curTime = 0)
        {
            // Heals by the amount from GetCure through AddHp, then plays the skill's hit effect
            // with only the effect-only flag set. Dead units and a zero proportion are skipped.
            if (IsDie || damageProportion == 0f)
            {
                return;
            }
            int cure = (int)this.GetCure(attacker, SkillPropertyCfgMgr.GetSingleton().propertyCfgList[skillId], damageProportion, skillIndex, curTime);
            AddHp(cure, attacker, skillIndex);

            IGameState curState = Singleton<GameStateManager>.GetSingleton().CurrentState;
            string effectPrefabName = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(skillId).strSkillResName;
            PlayBeHitEffect(effectPrefabName, attacker, Quaternion.identity, skillIndex, false, true);
        }

        public virtual void AddHp(int hp, Unit src, EUNIT_SKILL_INDEX skillIndex, string customStr = null, bool isRecord = true)
        {
            // Adds HP up to the maximum: 900 of 1000 plus 250 ends at 1000, a true heal of 100.
            // Non-positive amounts and dead units change nothing.
            if (!IsDie)
            {
                if (hp > 0)
                {
                    int oldA = Attribute.mCurHp;
                    int oldHp = oldA;
                    oldA += hp;
                    int trueVal = hp;
                    if (oldA >= Attribute.mMaxHp)
                    {
                        oldA = Attribute.mMaxHp;
                        trueVal = oldA - oldHp;
                    }
                    int healNum = oldA;
                    int curHp = Attribute.mCurHp;
                    Attribute.mCurHp = oldA;

                    // Only the part that actually healed is credited and shown, so src must be
                    // non-null whenever a real heal is recorded.
                    if (trueVal > 0 & isRecord)
                    {
                        if (src.mIsSummon && src.mSummonParent != null)
                        {
                            src.mSummonParent.Attribute.mAllCureValue += trueVal;
                            src.mSummonParent.Attribute.AddSkillCure(skillIndex, trueVal);
                            EventManager em = Singleton<EventManager>.GetSingleton();
                            Event evt = em.CreateEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
                            evt.AddParam("ATTACKER", src.mSummonParent);
                            em.SendEvent(evt);
                        }
                        else
                        {
                            src.Attribute.mAllCureValue += trueVal;
                            src.Attribute.AddSkillCure(skillIndex, trueVal);
                            EventManager em = Singleton<EventManager>.GetSingleton();
                            Event evt = em.CreateEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
                            evt.AddParam("ATTACKER", src);
                            em.SendEvent(evt);
                        }
                        CreateWaveHp(customStr != null ? customStr : trueVal.ToString(), WAVEHPTYPE.NORMALHEAL, "+", false, false, false, true, false, true, 0.5f);
                    }
                }
            }
        }

        /// <summary>
        /// Removes a given amount under the same floors as Hurt, plus one last rule: with notDie
        /// true, HP never drops below 1. It runs no death handling; Hurt(int) calls HPModifyProcess
        /// after it.
        /// </summary>
        public virtual bool ReduceHp(int hp, Unit attaker, WAVEHPTYPE waveHpType = WAVEHPTYPE.NORMALHIT_MAIN, string PreStr = "", bool notDie = true)
        {
            if (IsDie || mIsDestory || mIsDisposed)
            {
                return false;
            }
            if (mInWuDi || mIsMianYiShouShang != 0 || (model != null && model.mCurSkill != null && model.mCurSkill.mInSkillWuDi))
            {
                if (this != attaker)
                {
                    return false;
                }
            }
            if (mHurtMaxHpRatio < 1.0f)
            {
                int oldHp = Attribute.mCurHp;
                if (oldHp < mRemainHp)
                {
                    oldHp = mRemainHp;
                    Attribute.mCurHp = mRemainHp;
                }
                if (oldHp - hp <= mRemainHp)
                {
                    hp = oldHp - mRemainHp;
                }
            }
            int oldA = Attribute.mCurHp;
            int actualValue = 0;
            float NoDieHpValue = this.mNoDieHpValue;
            if (mNoDieHpRatio > 0)
            {
                if ((Attribute.mMaxHp * mNoDieHpRatio) > NoDieHpValue)
                {
                    NoDieHpValue = Attribute.mMaxHp * mNoDieHpRatio;
                }
            }
            if ((float)Attribute.mCurHp <= NoDieHpValue)
            {
                hp = 0;
            }
            else if (oldA - hp < NoDieHpValue)
            {
                actualValue = oldA - (int)NoDieHpValue;
            }
            else
            {
                actualValue = hp;
            }
            // Keeps the unit alive when notDie is set: HP 50 and a hit of 80 remove 49 and leave
            // 1, while with notDie false they remove 50.
            if (oldA - actualValue < 1)
            {
                actualValue = oldA - (notDie ? 1 : 0);
            }
            // Guards against a negative removal, as when HP is already 0 with notDie set.
            if (actualValue < 0)
            {
                actualValue = 0;
            }
            Attribute.mCurHp = Attribute.mCurHp - actualValue;

            if (actualValue != 0)
            {
                if (GetType() == UnitType.UT_Monster && (this as Monster).Attribute.mMonsterProperty.BeHitWhite)
                {
                    ChangeTintColor(new Color(1, 1, 1, 1), 0.1f, this);
                }
                // The default text type is swapped for the enemy colour when the unit is not on
                // the main player's team.
                if (waveHpType == WAVEHPTYPE.NORMALHIT_MAIN)
                {
                    if (mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                    {
                        waveHpType = WAVEHPTYPE.NORMALHIT_MAIN;
                    }
                    else
                    {
                        waveHpType = WAVEHPTYPE.NORMALHIT_ENEMY;
                    }
                }
                CreateWaveHp((PreStr + actualValue.ToString()), waveHpType);
            }
            return true;
        }

        /// <summary>
        /// A base unit plays no hit effect.
        /// </summary>
        public virtual void PlayBeHitEffect(string skillName, Unit srcUnit, Quaternion hitQuaternion, EUNIT_SKILL_INDEX skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, bool followUpDamage = false, bool OnlyHitEffect = false, bool fromClient = false)
        {
        }

        public FxEffect CreateBuffEffect(string effectPrefabName, bool tiHuan, bool onFoot, bool ignoreTimeControl = false, bool local = true)
        {
            FxEffect fxEffect = null;
            // The name "0" stands for no effect and returns null. When particle optimisation is on
            // and the name's hash is listed, the "_jh" variant is loaded instead.
            if (effectPrefabName != "0")
            {
                if (FxEffectManager.mIsOptimizaParticle && FxEffectManager.OptimizaParticles.ContainsKey(effectPrefabName.GetHashCode()))
                {
                    effectPrefabName = effectPrefabName + "_jh";
                }
                fxEffect = Singleton<BuffEffectManager>.GetSingleton().CreateEffect(effectPrefabName, this, tiHuan, onFoot);

                if (ignoreTimeControl)
                {
                    fxEffect.SetIgnoreTimeControl();
                }
            }
            return fxEffect;
        }

        public void RemoveBuffEffect(int effectID, bool local = true)
        {
            // local chooses between the manager's local removal and its remote removal.
            if (local)
            {
                Singleton<BuffEffectManager>.GetSingleton().RemoveEffect(effectID, this);
            }
            else
            {
                Singleton<BuffEffectManager>.GetSingleton().RemoveEffectByRemote(effectID, this);
            }
        }

        public void RemoveAllBuffEffect()
        {
            Singleton<BuffEffectManager>.GetSingleton().RemoveAllEffect(this);
        }

        public void ChangeTintColor(Color color, float durtionTime, object src, bool local = true)
        {
            // Tints the whole model GameObject for durtionTime through SceneEffectManager and
            // passes src along.
            Singleton<SceneEffectManager>.GetSingleton().ChangeTintColor(GetDynamicModel().GetGameObject(), color, durtionTime, src);
        }

        public void ChangeMaterialTexture(string textName)
        {
            GetDynamicModel().mPreGameObj.changeMaterialTexture(textName);
        }

        public void ChangeMaterial()
        {
            GetDynamicModel().mPreGameObj.changeMaterial();
        }

        public void RestoreChangeMaterial()
        {
            GetDynamicModel().mPreGameObj.restoreChangeMaterial();
        }

        public void EnableXuHua(Color color)
        {
            GetDynamicModel().ChangeToGhostShader(color);
        }

        public void DisableXuHua()
        {
            GetDynamicModel().RestoreOldMaterial();
        }

        public void EnableFakeShadow(bool enable)
        {
            if (mEnableAllFakeShadow == enable)
            {
                return;
            }
            mEnableAllFakeShadow = enable;
            GetDynamicModel().EnableFakeShadow(enable);
        }

        /// <summary>
        /// Moves this unit next to a chosen unit and turns it to face that unit. Candidates come
        /// from sxTarget within range, non-summoned WuJiang among them are placed first, sxFilter
        /// adds more, and the first targetable entry wins. Only local calls in play mode act.
        /// </summary>
        public void ShanXian(ShanXianTarget sxTarget, ShanXianFilter sxFilter, ShanXianPos sxPos, float range, int skillGUID, bool isLocal)
        {
            if (!isLocal)
            {
                return;
            }
            if (!Application.isPlaying)
            {
                return;
            }
            float rangeSqr = range * range;
            mOptUnits.Clear();
            mTempAddUnits.Clear();
            mTempAddFilteredUnits.Clear();
            switch (sxTarget)
            {
                // A Target within range is the only candidate, and without a Target the nearby
                // enemies are used. A Target out of range leaves no candidate, and the method
                // returns.
                case ShanXianTarget.Target:
                    if (Target != null)
                    {
                        Vector3 dist = Target.GetPosition() - this.GetPosition();
                        if (dist.sqrMagnitude < rangeSqr)
                        {
                            mTempAddUnits.Add(Target);
                        }
                    }
                    if (Target == null)
                    {
                        mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundEnemies(this, range, true));
                    }
                    break;
                case ShanXianTarget.Enemy:
                    {
                        mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundEnemies(this, range, true));
                    }
                    break;
                case ShanXianTarget.MyTeam:
                    {
                        mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundSameTeamUnits(this, range, true, true));
                    }
                    break;
                case ShanXianTarget.All:
                    {
                        mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundAll(this, range, true, true));
                    }
                    break;
            }
            if (mTempAddUnits.Count == 0)
            {
                return;
            }
            else
            {
                // Non-summoned WuJiang are copied ahead of the filter's picks, so they are chosen
                // first when they are targetable.
                foreach (Unit unit in mTempAddUnits)
                {
                    if (unit.GetType() == UnitType.UT_WuJiang && unit.mIsSummon == false)
                    {
                        mOptUnits.Add(unit);
                    }
                }
            }
            if (mOptUnits.Count > 0)
            {
                mTempAddFilteredUnits.Clear();
                mTempAddFilteredUnits.AddRange(mOptUnits);
            }
            switch (sxFilter)
            {
                // All appends every candidate again, so a WuJiang can appear twice; only the first
                // targetable entry matters.
                case ShanXianFilter.All:
                    {
                        mTempAddFilteredUnits.AddRange(mTempAddUnits);
                    }
                    break;
                case ShanXianFilter.Random:
                    {
                        int count = mTempAddUnits.Count;
                        int rndIdx = UnityEngine.Random.Range(0, count);
                        Unit result = mTempAddUnits[rndIdx];
                        mTempAddFilteredUnits.Add(result);
                    }
                    break;
                case ShanXianFilter.HpLowst:
                    {
                        Unit result = mTempAddUnits[0];
                        foreach (Unit unit in mTempAddUnits)
                        {
                            // The lowest current/max HP ratio wins, and a tie keeps the earlier
                            // unit.
                            if ((float)result.Attribute.mCurHp / (float)result.Attribute.mMaxHp > (float)unit.Attribute.mCurHp / (float)unit.Attribute.mMaxHp)
                            {
                                result = unit;
                            }
                        }
                        mTempAddFilteredUnits.Add(result);
                    }
                    break;
            }
            if (mTempAddFilteredUnits.Count > 0)
            {
                Unit unit = null;
                foreach (Unit u in mTempAddFilteredUnits)
                {
                    if (u.mCanBeTarget)
                    {
                        unit = u;
                        break;
                    }
                }
                if (unit == null)
                {
                    return;
                }
                this.Target = unit;
                Vector3 relDir = Vector3.zero;
                // RoadFront points from the target back toward this unit, so the unit lands
                // between them. TargetBack and TargetFront use the target's facing.
                switch (sxPos)
                {
                    case ShanXianPos.RoadFront:
                        relDir = this.GetPosition() - unit.GetPosition();
                        break;
                    case ShanXianPos.TargetBack:
                        {
                            relDir = -unit.GetDynamicModel().mGameObject.transform.forward;
                        }
                        break;
                    case ShanXianPos.TargetFront:
                        {
                            relDir = (unit.GetDynamicModel().mGameObject.transform.forward);
                        }
                        break;
                }
                relDir = relDir.normalized;
                // The unit stands the sum of both body radii plus 0.3 from the target's centre:
                // radii 0.5 and 0.6 give 1.4.
                Vector3 selPos = unit.GetPosition() + relDir * (this.GetBodyRadius() + unit.GetBodyRadius() + 0.3f);
                Vector3 randomPos = Vector3.zero;
                // A second GetAroundRandomPos call, with 3.0 in place of 0, runs only when the
                // first returns false. A result still at Vector3.zero cancels the move.
                if (!CommonUtils.GetAroundRandomPos(this.GetPosition(), selPos, ref randomPos, 0, 0, angle: 180.0f))
                {
                    CommonUtils.GetAroundRandomPos(this.GetPosition(), selPos, ref randomPos, 0, 3.0f, angle: 180.0f);
                }
                if (randomPos != Vector3.zero)
                {
                    // In server PVP the unit also moves locally, then reports the position,
                    // direction and skill guid.
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {

                        this.SetPosition(randomPos);
                        if (relDir != Vector3.zero)
                        {
                            // LookRotation of -relDir turns the unit to face the target.
                            this.SetRotation(Quaternion.LookRotation(-relDir));
                        }

                        MsgShanXian data = new MsgShanXian();
                        data.wj = Skill.FillMessageData(this);
                        data.pos = new CCMsgVector3();
                        data.pos.x = randomPos.x;
                        data.pos.y = randomPos.y;
                        data.pos.z = randomPos.z;
                        data.dir = new CCMsgVector3();
                        data.dir.x = relDir.x;
                        data.dir.y = relDir.y;
                        data.dir.z = relDir.z;
                        data.skill_guid = skillGUID;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgShanXian, data, ENetSession.ENS_C2S);
                    }
                    else
                    {
                        this.SetPosition(randomPos);
                        if (relDir != Vector3.zero)
                        {
                            this.SetRotation(Quaternion.LookRotation(-relDir));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The floor allows at most ratio times max HP of further loss: HP 800, max 1000 and ratio
        /// 0.6 give 800 - 600 = 200, and a negative result becomes 0. The floor stays the same
        /// until the next call, even if HP or max HP changes.
        /// </summary>
        public void SetHurtMaxHpRatio(float ratio)
        {
            mHurtMaxHpRatio = ratio;
            mRemainHp = (int)(Attribute.mCurHp - Attribute.mMaxHp * mHurtMaxHpRatio);
            mRemainHp = mRemainHp < 0 ? 0 : mRemainHp;
        }

        public virtual float GetDamage(Unit attacker, SkillPropertyCfg skill, float damageProportion, EUNIT_SKILL_INDEX skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, DAMAGE_TYPE damageType = DAMAGE_TYPE.NONE, float curTime = 0)
        {
            // The damage and healing formulas are in the static Damage class; these wrappers pass
            // this unit as the one receiving the effect.
            return Damage.damage(attacker, this, skill, damageProportion, skillIndex, damageType, curTime);
        }

        public float GetCure(Unit attacker, SkillPropertyCfg skill, float damageProportion, EUNIT_SKILL_INDEX skillIndex = EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE, float curTime = 0)
        {
            return Damage.cure(attacker, this, skill, damageProportion, skillIndex, curTime);
        }

        public string GetTypeName()
        {
            // Only monsters and WuJiang get a distinct name; every other type reports "none".
            switch (GetType())
            {
                case UnitType.UT_None:
                    return "none";
                case UnitType.UT_Monster:
                    return "monster";
                case UnitType.UT_WuJiang:
                    return "wujiang";
                case UnitType.UT_RemotePlayer:
                    return "none";
                case UnitType.UT_MainPlayer:
                    return "none";
                case UnitType.UT_Npc:
                    return "none";
            }
            return "none";
        }

        public string GetName()
        {
            // The cast matches Attribute to the unit type, so a monster needs a MonsterAttribute
            // and a WuJiang a WuJiangAttribute.
            switch (GetType())
            {
                case UnitType.UT_None:
                    return "none";
                case UnitType.UT_Monster:
                    return (Attribute as MonsterAttribute).mMonsterProperty.ShowName;
                case UnitType.UT_WuJiang:
                    return ((WuJiangAttribute)Attribute).mWuJiangPropertyCfg.strName;
                case UnitType.UT_RemotePlayer:
                    return "none";
                case UnitType.UT_MainPlayer:
                    return "none";
                case UnitType.UT_Npc:
                    return "none";
            }
            return "none";
        }

        public string GetDescName()
        {
            switch (GetType())
            {
                case UnitType.UT_None:
                    return "none";
                case UnitType.UT_Monster:
                    return ((Monster)this).Attribute.mMonsterProperty.ShowName;
                case UnitType.UT_WuJiang:
                    return ((WuJiangAttribute)Attribute).mWuJiangPropertyCfg.strName;
                case UnitType.UT_RemotePlayer:
                    return "none";
                case UnitType.UT_MainPlayer:
                    return "none";
                case UnitType.UT_Npc:
                    return "none";
            }
            return "none";
        }

        public virtual int GetAtkType()
        {
            return -1;
        }

        public virtual uint GetLevel()
        {
            return 0;
        }

        public float GetFightAttrByType(E_FIGHT_ATTR type)
        {
            // Maps a fight attribute id to its getter, and unlisted ids give 0. The BE_DAMAGE_DEC
            // case calls GetBeDamageDec without a source, so no front or back part is included.
            switch (type)
            {
                case E_FIGHT_ATTR.E_FA_ATK_POWER:
                    return this.GetAttackPower();
                case E_FIGHT_ATTR.E_FA_MAGIC_POWER:
                    return this.GetMagicPower();
                case E_FIGHT_ATTR.E_FA_DEFENSE:
                    return this.GetDefense();
                case E_FIGHT_ATTR.E_FA_MAGIC_DEFENSE:
                    return this.GetMagicDefense();
                case E_FIGHT_ATTR.E_FA_MAGIC_PENETRATE:
                    return this.GetMagicPenetrate();
                case E_FIGHT_ATTR.E_FA_DEFENSE_PENETRATE:
                    return this.GetDefensePenetrate();
                case E_FIGHT_ATTR.E_FA_MOVE_SPEED:
                    return this.GetMoveSpeed();
                case E_FIGHT_ATTR.E_FA_HP_RESTORE_RATIO:
                    return this.GetHPRestoreRatio();
                case E_FIGHT_ATTR.E_FA_CRIT_RATIO:
                    return this.GetCritRatio();
                case E_FIGHT_ATTR.E_FA_CRIT_DAMAGE:
                    return this.GetCritDamage();
                case E_FIGHT_ATTR.E_FA_CRIT_CURE:
                    return this.GetCritCure();
                case E_FIGHT_ATTR.E_FA_DODGE_RATIO:
                    return this.GetDodgeRatio();
                case E_FIGHT_ATTR.E_FA_HP_RESTORE_VALUE:
                    return this.GetHPRestoreValue();
                case E_FIGHT_ATTR.E_FA_CD_DEC:
                    return this.GetCDDec();
                case E_FIGHT_ATTR.E_FA_DE_CRIT_RATIO:
                    return this.GetDeCritRatio();
                case E_FIGHT_ATTR.E_FA_CRIT_DAMAGE_DEC_RATIO:
                    return this.GetCritDamageDecRatio();
                case E_FIGHT_ATTR.E_FA_PHY_DAMAGE_INC_RATIO:
                    return this.GetPhyDamageIncRatio();
                case E_FIGHT_ATTR.E_FA_PHY_DAMAGE_DEC_RATIO:
                    return this.GetPhyDamageDecRatio();
                case E_FIGHT_ATTR.E_FA_MAGIC_DAMAGE_INC_RATIO:
                    return this.GetMagicDamageIncRatio();
                case E_FIGHT_ATTR.E_FA_MAGIC_DAMAGE_DEC_RATIO:
                    return this.GetMagicDamageDecRatio();
                case E_FIGHT_ATTR.E_FA_CURE_INC_RATIO:
                    return this.GetCureIncRatio();
                case E_FIGHT_ATTR.E_FA_BE_CURE_INC_VALUE:
                    return this.GetBeCureIncRatio();
                case E_FIGHT_ATTR.E_FA_PARRY_RATIO:
                    return this.GetParryRatio();
                case E_FIGHT_ATTR.E_FA_PARRY_VALUE:
                    return this.GetParryValue();
                case E_FIGHT_ATTR.E_FA_HIT_RATIO:
                    return this.GetHitRatio();
                case E_FIGHT_ATTR.E_FA_HP_ABSORB:
                    return this.GetHPAbsorb();
				case E_FIGHT_ATTR.E_FA_REBOUND_DAMAGE:
				    return this.GetReboundDamage();
                case E_FIGHT_ATTR.E_FA_DAMAGE_INC:
                    return this.GetDamageInc();
                case E_FIGHT_ATTR.E_FA_BE_DAMAGE_DEC:
                    return this.GetBeDamageDec();
            }
            return (float)0;
        }

        public virtual float GetAttackPower()
        {
            // The base value is scaled by the increase ratio, and then the flat constant and buff
            // amounts are added: 1000 * (1 + 0.2) + 50 + 30 = 1280 when the ratio fields sum to
            // 2000.
            return Attribute.mFightAttr.AttackPower * (1 + GetAttackIncRatio()) + Attribute.mFightAttrConst.AttackPower + Attribute.BuffsAttackPower;
        }

        public virtual float GetMagicPower()
        {

            return Attribute.mFightAttr.MagicPower * (1 + GetMagicIncRatio()) + Attribute.mFightAttrConst.MagicPower + Attribute.BuffsMagicPower;
        }

        public virtual float GetDefense()
        {
            return Attribute.mFightAttr.Defense * (1 + GetDefenseIncRatio()) + Attribute.mFightAttrConst.Defense + Attribute.BuffsDefense;
        }

        public virtual float GetMagicDefense()
        {
            return Attribute.mFightAttr.MagicDefense * (1 + GetMagicDefIncRatio()) + Attribute.mFightAttrConst.MagicDefense + Attribute.BuffsMagicDefense;
        }

        public virtual float GetHPRatio()
        {
            // Integer HP is converted to float before dividing, so 300 of 1000 gives 0.3.
            return (float)Attribute.mCurHp / Attribute.mMaxHp;
        }

        public virtual float GetMagicPenetrate()
        {
            return Attribute.mFightAttr.MagicPenetrate * (1 + GetMagicPenetrateIncRatio()) + Attribute.mFightAttrConst.MagicPenetrate + Attribute.BuffsMagicPenetrate;
        }

        public virtual float GetDefensePenetrate()
        {
            return Attribute.mFightAttr.DefensePenetrate * (1 + GetDefensePenetrateIncRatio()) + Attribute.mFightAttrConst.DefensePenetrate + Attribute.BuffsDefensePenetrate;
        }

        public virtual float GetCDDec()
        {
            // Ratio fields are stored in ten-thousandths, and the getters of this form divide
            // stored plus buff values by 10000: 1500 gives 0.15.
            return (Attribute.mFightAttr.CDDec + Attribute.BuffsCDDec) / 10000f;
        }

        public virtual float GetAttackInc()
        {
            return (Attribute.mFightAttr.AttackInc + Attribute.BuffsAttackInc) / 10000f;
        }

        public virtual float GetCritRatio()
        {
            return (Attribute.mFightAttr.CritRatio + Attribute.BuffsCritRatio) / 10000f;
        }

        public virtual float GetDeCritRatio()
        {
            return (Attribute.mFightAttr.DeCritRatio + Attribute.BuffsDeCritRatio) / 10000f;
        }

        public virtual float GetCritDamage()
        {
            return (Attribute.mFightAttr.CritDamage + Attribute.BuffsCritDamage) / 10000f;
        }

        public virtual float GetCritCure()
        {
            return (Attribute.mFightAttr.CritCure + Attribute.BuffsCritCure) / 10000f;
        }

        public virtual float GetDodgeRatio()
        {
            return (Attribute.mFightAttr.DodgeRatio + Attribute.BuffsDodgeRatio) / 10000f;
        }

        public virtual float GetHitRatio()
        {
            return (Attribute.mFightAttr.HitRatio + Attribute.BuffsHitRatio) / 10000f;
        }

        public virtual float GetParryRatio()
        {
            return (Attribute.mFightAttr.ParryRatio + Attribute.BuffsParryRatio) / 10000f;
        }

        public virtual float GetParryValue()
        {
            // The parry ratio also scales the flat parry value: 200 with a stored ratio of 2500
            // gives 200 * 1.25 before the flat additions.
            return Attribute.mFightAttr.ParryValue * (1 + GetParryRatio()) + Attribute.mFightAttrConst.ParryValue + Attribute.BuffsParryValue;
        }

        public virtual float GetHPRestoreRatio()
        {
            return (Attribute.mFightAttr.HPRestoreRatio + Attribute.BuffsHPRestoreRatio) / 10000f;
        }

        public virtual float GetDefensePenetrateIncRatio()
        {
            return (Attribute.mFightAttr.DefensePenetrateIncRatio + Attribute.BuffsDefensePenetrateIncRatio) / 10000f;
        }

        public virtual float GetMagicPenetrateIncRatio()
        {
            return (Attribute.mFightAttr.MagicPenetrateIncRatio + Attribute.BuffsMagicPenetrateIncRatio) / 10000f;
        }

        public virtual float GetHPRestoreValue()
        {
            return Attribute.mFightAttr.HPRestoreValue * (1 + GetHPRestoreRatio()) + Attribute.mFightAttrConst.HPRestoreValue + Attribute.BuffsHPRestoreValue;
        }

        public virtual float GetMoveSpeed()
        {
            // Speed is zero while mInDingShen holds, whatever the stats say.
            if (mInDingShen)
            {
                return 0f;
            }
            // The result is clamped to 0..12. Base 6 with +50% and +1 from buffs gives 10, while
            // +150% would give 15 and is capped at 12.
            return Mathf.Clamp(Attribute.mMoveSpeed * (1 + GetMoveSpeedIncRatio()) + Attribute.BuffsMoveSpeed + mRemoteSynSpeed, 0.0f, 12f);
        }

        public virtual float GetMoveSpeedIncRatio()
        {
            // mRemoteSyncRunSpeedInc uses the same ten-thousandths unit as the stored ratios.
            return (Attribute.mFightAttr.MoveSpeedIncRatio + Attribute.BuffsMoveSpeedIncRatio + mRemoteSyncRunSpeedInc) / 10000f;
        }

        public virtual float GetAttackIncRatio()
        {
            return (Attribute.mFightAttr.AttackIncRatio + Attribute.BuffsAttackIncRatio) / 10000f;
        }

        public virtual float GetMagicIncRatio()
        {
            return (Attribute.mFightAttr.MagicIncRatio + Attribute.BuffsMagicIncRatio) / 10000f;
        }

        public virtual float GetDefenseIncRatio()
        {
            return (Attribute.mFightAttr.DefenseIncRatio + Attribute.BuffsDefenseIncRatio) / 10000f;
        }

        public virtual float GetMagicDefIncRatio()
        {
            return (Attribute.mFightAttr.MagicDefIncRatio + Attribute.BuffsMagicDefIncRatio) / 10000f;
        }

        public virtual float GetHPIncRatio()
        {
            return (Attribute.mFightAttr.HPIncRatio + Attribute.BuffsHPIncRatio) / 10000f;
        }

        public virtual float GetCritDamageDecRatio()
        {
            return (Attribute.mFightAttr.CritDamageDecRatio + Attribute.BuffsCritDamageDecRatio) / 10000f;
        }

        public virtual float GetPhyDamageIncRatio()
        {
            return (Attribute.mFightAttr.PhyDamageIncRatio + Attribute.BuffsPhyDamageIncRatio) / 10000f;
        }

        public virtual float GetPhyDamageDecRatio()
        {
            return (Attribute.mFightAttr.PhyDamageDecRatio + Attribute.BuffsPhyDamageDecRatio) / 10000f;
        }

        public virtual float GetMagicDamageIncRatio()
        {
            return (Attribute.mFightAttr.MagicDamageIncRatio + Attribute.BuffsMagicDamageIncRatio) / 10000f;
        }

        public virtual float GetMagicDamageDecRatio()
        {
            return (Attribute.mFightAttr.MagicDamageDecRatio + Attribute.BuffsMagicDamageDecRatio) / 10000f;
        }

        public virtual float GetCureIncRatio()
        {
            return (Attribute.mFightAttr.CureIncRatio + Attribute.BuffsCureIncRatio) / 10000f;
        }

        public virtual float GetBeCureIncRatio()
        {
            return (Attribute.mFightAttr.BeCureIncRatio + Attribute.BuffsBeCureIncRatio) / 10000f;
        }

        public virtual float GetBeCureIncValue()
        {
            return Attribute.BuffsBeCureIncValue;
        }

        public virtual float GetBehitPhyDamageModifyRatio()
        {
            return Attribute.BuffsBehitPhyDamageModifyRatio;
        }

        public virtual float GetBehitMagicDamageMoifyRatio()
        {
            return Attribute.BuffsBehitMagicDamageMoifyRatio;
        }

        public virtual float GetSkillCureValue(EUNIT_SKILL_INDEX index)
        {
            return Attribute.BuffsSkillCureValue(index);
        }

        public virtual float GetSkillDamageRatio(EUNIT_SKILL_INDEX index)
        {
            return Attribute.BuffsSkillDamageRatio(index);
        }

        public virtual float GetSkillDamageRatioSource(EUNIT_SKILL_INDEX index, Unit source)
        {
            return Attribute.BuffsSkillDamageRatioBySource(index, source);
        }

        public virtual float GetHPAbsorb()
        {
            return (Attribute.mFightAttr.HPAbsorb + Attribute.BuffsHPAbsorb) / 10000f;
        }

        public virtual float GetReboundDamage()
        {
            return (Attribute.mFightAttr.mReboundDamage + Attribute.BuffsReboundDamage) / 10000f;
        }

        public virtual float GetDamageInc()
        {
            return Attribute.BuffsDamageInc / 10000f;
        }

        public virtual float GetBeDamageDec(bool needBackFrontCheck = false, Unit src = null)
        {
            // & evaluates both sides. The front or back part applies only when the counter is
            // positive, the check is requested and a source is given. A source in front of this
            // unit adds BuffsBeDamageDecByFront: 500 + 300 gives 0.08.
            if (mHasBeDamageDecByFrontBack > 0 & needBackFrontCheck && src != null)
            {
                if (src.isFrontOf(this))
                {
                    return (Attribute.BuffsBeDamageDec + Attribute.BuffsBeDamageDecByFront) / 10000f;
                }
                else
                {
                    return (Attribute.BuffsBeDamageDec + Attribute.BuffsBeDamageDecByBack) / 10000f;
                }
            }
            else
            {
                return Attribute.BuffsBeDamageDec / 10000f;
            }
        }

        public virtual float GetPhysicsAttackAbsorb()
        {
            return Attribute.PhysicsAttackAbsorb;
        }

        public virtual float GetMagicAttackAbsorb()
        {
            return Attribute.MagicAttackAbsorb;
        }

        public virtual float GetAllAttackAbsorb()
        {
            return Attribute.AllAttackAbsorb;
        }

        public virtual float GetSkillACDSpeed()
        {
            // The per-skill CD speeds add the buff value and the server-synced bonus without any
            // scaling.
            return Attribute.BuffsSkillACDSpeed + this.mRemoteSyncSkillASpeed;
        }

        public virtual float GetSkillBCDSpeed()
        {
            return Attribute.BuffsSkillBCDSpeed + mRemoteSyncSkillBSpeed;
        }

        public virtual float GetSkillMINJIANGCDSpeed()
        {
            return Attribute.BuffsSkillMINJIANGCDSpeed + mRemoteSyncSkillMingJiangSpeed;
        }

        public virtual void SetPhysicsAttackAbsorb(float value)
        {
            Attribute.PhysicsAttackAbsorb = value;
        }

        public virtual void SetMagicAttackAbsorb(float value)
        {
            Attribute.MagicAttackAbsorb = value;
        }

        public virtual void SetAllAttackAbsorb(float value)
        {
            Attribute.AllAttackAbsorb = value;
        }

        public float GetSkillSpeed()
        {
            // Base 1 plus GetAttackInc plus the synced speed, kept within 0.2..3: a stored
            // AttackInc of 2500 gives 1.25.
            return Mathf.Clamp(mSkillSpeed + GetAttackInc() + mRemoteSynSkillSpeed, 0.2f, 3f);
        }

        public virtual float GetEnergy()
        {
            return 0f;
        }

        public virtual void CalculateAttr(bool IsBuff = true, bool IsPrivateSkill = true, bool IsItem = true)
        {
            // The base version ignores its flags and only sets the move speed to 6.
            Attribute.mMoveSpeed = 6f;
        }

        public virtual void CalculatePrivateSkill()
        {

        }

        public virtual void CalculateItemAttr()
        {

        }

        // 播放动作
        private static List<string> actionStr = new List<string>(new string[]{
            "Born",           //EUA_BORN = 0,
			"Idle",           //EUA_IDLE,
			"Run",            //EUA_RUN,
			"Down",           //EUA_DOWN,
			"Dead",           //EUA_DEAD,
			"BeHit",          //EUA_BEHIT,
			"Fly",            //EUA_FLY,
			"Vertigo",        // EUA_VERTIGO_DOWN,
			"Come",           //EUA_COME,
			"Victory",        //EUA_VICTORY,
			"Use",	          //EUA_USE,
			"End"             //EUA_END,
        });

        public virtual FxSkill PlayAction(SKILL_ACTION_TYPE action, float skillSpeed = 1.0f, bool doEffectEvent = true)
        {
            // actionStr is indexed by the enum value, so its order must follow SKILL_ACTION_TYPE.
            // EUA_END and out-of-range values are logged and return null.
            if ((int)action >= 0 && (int)action < (int)SKILL_ACTION_TYPE.EUA_END)
            {
                string actionName = actionStr[(int)action];
                // A general replacement id is appended to every action. The name then no longer
                // equals Idle or Run, so the idle and run ids apply only when the general id is 0:
                // Idle with ids 0 and 12 plays Idle_12, and with general id 5 it plays Idle_5.
                if (mActionTiHuanID != 0)
                {
                    actionName = actionName + "_" + Convert.ToString(mActionTiHuanID);
                }
                if (mActionIdleTiHuanID != 0 && actionName == "Idle")
                {
                    actionName = actionName + "_" + Convert.ToString(mActionIdleTiHuanID);
                }
                if (mActionRunTiHuanID != 0 && actionName == "Run")
                {
                    actionName = actionName + "_" + Convert.ToString(mActionRunTiHuanID);
                }
                return FxSkillManager.Instance().PlaySkill(
                    actionName,
                    1,
                    SkillPhaseType.perform,
                    GetDynamicModel(),
                    null,
                    0,
                    skillSpeed,
                    true,
                    false, doEffectEvent);
            }
            Debug.LogError("Can not find the action " + action.ToString());
            return null;
        }

        public virtual void ChangeState(int stateType, Event evt, bool local = true)
        {

        }

        public bool BuffPreEvent(Event evt)
        {
            // Returns true as soon as one buff's OnPreEvent returns false, so later buffs are not
            // asked; false means every buff let the event through. Null entries are skipped, and
            // the count is read once, so buffs added during the loop are not visited.
            int count = mBuffs.Count;
            for (int i = 0; i < count; i++)
            {
                if (mBuffs[i] != null)
                {
                    if (!mBuffs[i].OnPreEvent(evt))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool BuffPostEvent(Event evt)
        {
            // Same stop-at-first-false rule as BuffPreEvent, applied to OnPostEvent.
            int count = mBuffs.Count;
            for (int i = 0; i < count; i++)
            {
                if (mBuffs[i] != null)
                {
                    if (!mBuffs[i].OnPostEvent(evt))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public bool BuffSkillCollisionTargetPostEvent(Event evt)
        {
            // Same rule again, for each buff's BuffSkillCollisionTargetPostEvent.
            int count = mBuffs.Count;
            for (int i = 0; i < count; i++)
            {
                if (mBuffs[i] != null)
                {
                    if (!mBuffs[i].BuffSkillCollisionTargetPostEvent(evt))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public Buff AddBuff(uint buffResId, uint skillID, int level, Unit srcUnit, Buff parentBuff = null, int Stack = 1, Unit lastSrcUnit = null)
        {
            // Adds or refreshes a buff, and a null source adds nothing. Existing buffs with the
            // same res id are found, narrowed to the same source when the template's mCareSrc is
            // set. A single match is restarted; otherwise a new buff is created through
            // BuffManager and stored.
            if (srcUnit == null)
            {
                Debug.Log("why addbuff srcUInit == null!");
                return null;
            }
            Buff buff = null;
            Buff buffTemp = BuffManager.GetSingleton().GetBuffTemplate(buffResId);

            findbuffList.Clear();

            foreach (Buff b in mBuffs)
            {
                if (b.mResId == buffResId)
                {
                    findbuffList.Add(b);
                }
            }
            if (findbuffList.Count != 0)
            {
                if (buffTemp.mCareSrc)
                {
                    findbuffList = findbuffList.FindAll(x => { return x.mSrcUnit == srcUnit; });
                }
                // More than one match is logged and then treated like no match, so one more buff
                // is created.
                if (findbuffList.Count > 1)
                {
                    Debug.LogError("same src's Buff more than one resId" + buffResId.ToString());      
                }
                if (findbuffList.Count == 1)
                {
                    buff = findbuffList[0];
                }
                if (buff != null)
                {
                    // The refreshed buff keeps the higher of its own level and the new one.
                    int buffLevel = buff.mLevel;
                    if (buffLevel < level)
                    {
                        buffLevel = level;
                    }
                    buff.mCurAddStack = Stack;
                    // At the stack limit the buff restarts with its current stack. Below the limit
                    // the added stack is summed and passed as it is: a current stack of 2 plus
                    // Stack 1 restarts at 3.
                    if (buff.mCurrentStack >= buff.mStackLimit)
                    {
                        buff.mLastSrcUnit = lastSrcUnit;
                        buff.ReStart(buffLevel, buff.mCurrentStack);
                    }
                    else
                    {
                        buff.mLastSrcUnit = lastSrcUnit;
                        buff.ReStart(buffLevel, buff.mCurrentStack + Stack);
                    }

                    // The buff's scene text floats up only when it is set (not "0") and the buff
                    // is running after the restart.
                    if (buff.mSceneStr != "0" && buff.mCurState == BuffState.RUNING)
                    {
                        this.CreateWaveHp(buff.mSceneStr, buff.mSceneStrType, "", true, true, true, true, false, true, 1.2f);
                    }
                }
                else
                {
                    buff = BuffManager.GetSingleton().CreateBuff(buffResId, this, srcUnit, level, skillID, Stack, lastSrcUnit);
                    if (buff != null)
                    {
                        mBuffs.Add(buff);

                        if (buff.mSceneStr != "0" && buff.mCurState == BuffState.RUNING)
                        {
                            this.CreateWaveHp(buff.mSceneStr, buff.mSceneStrType, "", true, true, true, true, false, true, 1.2f);
                        }
                    }
                }
            }
            else
            {
                buff = BuffManager.GetSingleton().CreateBuff(buffResId, this, srcUnit, level, skillID, Stack, lastSrcUnit);
                if (buff != null)
                {
                    mBuffs.Add(buff);

                    if (buff.mSceneStr != "0" && buff.mCurState == BuffState.RUNING)
                    {
                        this.CreateWaveHp(buff.mSceneStr, buff.mSceneStrType, "", true, true, true, true, false, true, 1.2f);
                    }
                }
            }

            // mTriggerMark is static, so while it is positive every unit's AddBuff posts
            // EN_ADD_BUFF, even when no buff was created.
            if (mTriggerMark > 0)
            {
                EventManager em = Singleton<EventManager>.GetSingleton();
                Event evtV = em.CreateEvent(EEventName.EN_ADD_BUFF);
                em.PostEvent(evtV);
            }
            return buff;
        }

        // 兼容原来的十大命格效果Buff, 目前战场用到
        public Buff AddBuff(EquipBuffType equipBuffType, params string[] paramValues)
        {
            // Replaces any buff whose res id equals the equip type's numeric value. The old buff
            // is removed from both the manager and the list before the new one is created.
            Buff buff = mBuffs.Find(x => { return x.mResId == (uint)equipBuffType; });
            if (buff != null)
            {
                BuffManager.GetSingleton().RemoveBuff(buff);
                mBuffs.Remove(buff);
            }
            buff = BuffManager.GetSingleton().CreateBuff(equipBuffType, this, paramValues);
            mBuffs.Add(buff);
            return buff;
        }

        public void RemoveAllBuff()
        {
            // The buffs are copied first, so BuffManager.RemoveBuff can change mBuffs without
            // disturbing the index loop. The list is cleared at the end in any case.
            List<Buff> removelist = new List<Buff>();

            int i, c;
            c = mBuffs.Count;
            for (i = 0; i < c; i++)
            {
                removelist.Add(mBuffs[i]);
            }
            for (i = 0; i < c; i++)
            {
                Singleton<BuffManager>.GetSingleton().RemoveBuff(removelist[i]);
            }
            mBuffs.Clear();
        }

        public void RemoveBuff(int id)
        {
            // Removes every buff with this res id through BuffManager; this method itself never
            // edits mBuffs.
            mTempBuffs.Clear();
            foreach (Buff b in mBuffs)
            {
                if ((long)b.mResId == (long)id)
                {
                    mTempBuffs.Add(b);
                }
            }
            foreach (Buff b in mTempBuffs)
            {
                Singleton<BuffManager>.GetSingleton().RemoveBuff(b);
            }
        }

        public void RemoveBuff(Buff removeBuff)
        {
            // Matches by res id, so every buff that shares the given buff's res id is removed, not
            // only that instance.
            mTempBuffs.Clear();
            foreach (Buff b in mBuffs)
            {
                if ((long)b.mResId == (long)removeBuff.mResId)
                {
                    mTempBuffs.Add(b);
                }
            }
            foreach (Buff b in mTempBuffs)
            {
                Singleton<BuffManager>.GetSingleton().RemoveBuff(b);
            }
        }

        public List<Buff> GetBuffByResID(int resId)
        {
            // Returns a new list on each call, empty when nothing matches.
            List<Buff> result = new List<Buff>();
            foreach (Buff b in mBuffs)
            {
                if ((long)b.mResId == (long)resId)
                {
                    result.Add(b);
                }
            }
            return result;
        }

        public virtual EUNIT_SKILL_INDEX GetSkillType(SkillPropertyCfg skillProperty)
        {
            // A base unit has no skill slots. The base methods return NONE and null, and
            // IsRunSkill treats a null slot as not running.
            return EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;
        }

        public virtual EUNIT_SKILL_INDEX GetSkillType(uint skillId)
        {
            return EUNIT_SKILL_INDEX.EUNIT_SKILL_NONE;
        }

        public virtual ISkillCD GetSkill(EUNIT_SKILL_INDEX skillIndex)
        {
            return null;
        }

        public bool MeetDistanceToHitUnit(Unit target, SkillPropertyCfg skillcfg)
        {
            if (target != null && skillcfg != null)
            {
                // The range is the config case range plus 0.1, times mBuffModifyScale, plus both
                // body radii when mUseRadius is set. Range 3, scale 1 and radii 0.5 and 0.4 give
                // 3.1 + 0.9 = 4.0, compared squared and inclusive.
                float defDistance = this.mUseRadius ? (skillcfg.uCaseRange + 0.1f) * this.mBuffModifyScale + target.GetBodyRadius() + this.GetBodyRadius() : (skillcfg.uCaseRange + 0.1f) * this.mBuffModifyScale;
                Vector3 dist = this.GetPosition() - target.GetPosition();
                if (dist.sqrMagnitude <= defDistance * defDistance)
                {
                    return true;
                }
            }
            return false;
        }

        public virtual void ResetToIdle()
        {

        }

        public bool ClosedToHitUnit(Unit target)
        {
            if (target != null)
            {
                // The touch distance is both radii plus 1.0, e.g. 0.5 + 0.4 + 1 = 1.9, and the
                // test is inclusive.
                float defDistance = target.GetBodyRadius() + this.GetBodyRadius() + 1.0f;
                Vector3 dist = this.GetPosition() - target.GetPosition();
                if (dist.sqrMagnitude <= defDistance * defDistance)
                {
                    return true;
                }
            }
            return false;
        }

        // 辅助动作
        public float GetBodyRadius()
        {
            // Computed on demand as the controller radius times the Z scale, e.g. 0.5 * 1.2 = 0.6.
            // A result of 0 is recomputed on every call.
            if (_bodyRadius == 0.0f)
            {
                _bodyRadius = Controller.Controller.radius * this.GetDynamicModel().GetTransform().localScale.z;
                return _bodyRadius;
            }
            else
            {
                return _bodyRadius;
            }
        }

        public AiBase ChangeAI(EAiType aiType)
        {
            // The old AI is destroyed before the new one is created and bound to this unit with
            // Init.
            if (mAI != null)
            {
                mAI.Destory();
            }
            mAI = mAIFactory.CreateAi(aiType);
            mAI.Init(this);
            return mAI;
        }

        public AiBase CloneAI(Unit unit)
        {
            AiBase ai = null;
            // Returns null when this unit has no AI; otherwise the clone is made for the given
            // unit.
            if (mAI != null)
            {
                ai = mAI.Clone(unit);
            }
            return ai;
        }

        public virtual uint GetWuJiangType()
        {
            return 0; // 0:非武将 1:武将 2:主武将 
        }

        public void SetPVPEffect()
        {
            // Forces the panel to stay visible and enlarges a living unit's bar by 1.3. Each call
            // multiplies again, so two calls give about 1.69.
            AlwalysShowHeadPanel = true;

            if (_headHp.HeadBarPanel)
            {
                if (!IsDie)
                {
                    _headHp.HeadBarPanel.transform.localScale *= 1.3f;
                }
            }
        }

        public void SetHeadbarScale(float scale)
        {
            // Multiplies the current scale, so the factor compounds with earlier calls.
            if (_headHp.HeadBarPanel)
            {
                if (!IsDie)
                {
                    _headHp.HeadBarPanel.transform.localScale *= scale;
                }
            }
        }

        public float GetEquipEffectResist(EquipBuffType type)
        {
            float result = 0f;
            switch (type)
            {
                case EquipBuffType.LIAN_ZHAN:
                    {

                        return result;
                    }
                case EquipBuffType.JU_LI:
                    {

                        return result;
                    }
                case EquipBuffType.BAO_TOU:
                    {

                        return result;
                    }
                case EquipBuffType.ZHI_SHANG:
                    {

                        return result;
                    }
            }
            return result;
        }

        public float GetEquipEffectPenetrate1(EquipBuffType type)
        {
            float result = 0f;
            switch (type)
            {
                case EquipBuffType.XI_SHOU:
                    {

                        return result;
                    }
                case EquipBuffType.FAN_JI:
                    {

                        return result;
                    }
                case EquipBuffType.GE_DANG:
                    {

                        return result;
                    }
                case EquipBuffType.NENG_LIANG_ZHUAN_HUAN:
                    {
                        return result;
                    }
            }
            return result;
        }

        public float GetEquipEffectPenetrate2(EquipBuffType type)
        {
            float result = 0f;
            return result;
        }

        public bool isRectlinerDisplaceFinished()
        {
            // True when every interpolator that exists has finished, and also true when none has
            // been created.
            bool result = true;
            if (beatBackIntpl != null)
            {
                result &= beatBackIntpl.isFinished;
            }
            if (dragToFrontIntpl != null)
            {
                result &= dragToFrontIntpl.isFinished;
            }
            return result;
        }

        protected bool checkIsHelpEffect(uint skillId, uint type, bool isHelpEffect)
        {
            // Reports whether the buff list that type selects targets the caster's own side: 0 is
            // the no-collision list, 1 and 2 the collision lists, 3 the skill-end list. A skill id
            // with no skill config falls back to the passive config, where only types 0 and 1 are
            // checked. Otherwise isHelpEffect comes back unchanged.
            SkillPropertyCfg cfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(skillId);
            if (cfg != null)
            {
                switch (type)
                {
                    case 0:
                        if (cfg.uNoCollisionBuffTargetType == NO_CollisionBuff_TargetType.MYTEAM_ACTIVE ||
                            cfg.uNoCollisionBuffTargetType == NO_CollisionBuff_TargetType.MYTEAM_ALL ||
                            cfg.uNoCollisionBuffTargetType == NO_CollisionBuff_TargetType.SELF)
                        {
                            isHelpEffect = true;
                        }
                        break;
                    case 1:
                        // For buffs on collided units, the collision target type decides: own team
                        // or self counts as helpful.
                        if (cfg.uCollisionBuff1TargetType == CollisionBuff_TargetType.Collision_Units)
                        {
                            if (cfg.uCollisionTargetType == Skill.SkillCollisionTargetType.MY_TEAM ||
                            cfg.uCollisionTargetType == Skill.SkillCollisionTargetType.SELF)
                            {
                                isHelpEffect = true;
                            }
                        }
                        else if (cfg.uCollisionBuff1TargetType == CollisionBuff_TargetType.MYTEAM_ACTIVE ||
                        cfg.uCollisionBuff1TargetType == CollisionBuff_TargetType.MYTEAM_ALL ||
                        cfg.uCollisionBuff1TargetType == CollisionBuff_TargetType.SELF)
                        {
                            isHelpEffect = true;
                        }
                        break;
                    case 2:
                        if (cfg.uCollisionBuff2TargetType == CollisionBuff_TargetType.Collision_Units)
                        {
                            if (cfg.uCollisionTargetType == Skill.SkillCollisionTargetType.MY_TEAM ||
                            cfg.uCollisionTargetType == Skill.SkillCollisionTargetType.SELF)
                            {
                                isHelpEffect = true;
                            }
                        }
                        else if (cfg.uCollisionBuff2TargetType == CollisionBuff_TargetType.MYTEAM_ACTIVE ||
                        cfg.uCollisionBuff2TargetType == CollisionBuff_TargetType.MYTEAM_ALL ||
                        cfg.uCollisionBuff2TargetType == CollisionBuff_TargetType.SELF)
                        {
                            isHelpEffect = true;
                        }
                        break;
                    case 3:
                        if (cfg.uSkillEndBuffTargetType == NO_CollisionBuff_TargetType.MYTEAM_ACTIVE ||
                            cfg.uSkillEndBuffTargetType == NO_CollisionBuff_TargetType.MYTEAM_ALL ||
                            cfg.uSkillEndBuffTargetType == NO_CollisionBuff_TargetType.SELF)
                        {
                            isHelpEffect = true;
                        }
                        break;
                }
            }
            else
            {
                SkillBeiDongPropertyCfg beiDongCfg = SkillBeiDongPropertyCfgMgr.GetSingleton().GetPropertyCfg(skillId);
                if (beiDongCfg != null)
                {
                    switch (type)
                    {
                        case 0:
                            if (beiDongCfg.mTargetType1 == SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.MYTEAM_ACTIVE ||
                                beiDongCfg.mTargetType1 == SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.MYTEAM_ALL ||
                                beiDongCfg.mTargetType1 == SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.SELF)
                            {
                                isHelpEffect = true;
                            }
                            break;
                        case 1:
                            if (beiDongCfg.mTargetType2 == SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.MYTEAM_ACTIVE ||
                                beiDongCfg.mTargetType2 == SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.MYTEAM_ALL ||
                                beiDongCfg.mTargetType2 == SkillBeiDongPropertyCfg.BUFF_TARGET_TYPE.SELF)
                            {
                                isHelpEffect = true;
                            }
                            break;
                    }
                }
            }
            return isHelpEffect;
        }

        protected void AddNoCollisionBUFF(SkillPropertyCfg spc)
        {
            // Applies the skill's no-collision buffs by chance. A roll from 1 to 9999 must not
            // exceed iNoCollisionBuffRatio, so 2500 passes about one time in four and 9999 or more
            // always passes.
            if (spc.uNoCollisionBuff.Count > 0)
            {
                mTempAddUnits.Clear();
                mTempAddFilteredUnits.Clear();
                if (UnityEngine.Random.Range(1, 10000) <= spc.iNoCollisionBuffRatio)
                {
                    switch (spc.uNoCollisionBuffTargetType)
                    {
                        case NO_CollisionBuff_TargetType.ENEMY_ACTIVE:
                            {
                                mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundEnemies(this, spc.fNoCollisionBuffTargetRange, true));
                            }
                            break;
                        case NO_CollisionBuff_TargetType.ENEMY_ALL:
                            {
                                mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundEnemies(this));
                            }
                            break;
                        case NO_CollisionBuff_TargetType.MYTEAM_ACTIVE:
                            {
                                mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundSameTeamUnits(this, spc.fNoCollisionBuffTargetRange, true, false));
                            }
                            break;
                        case NO_CollisionBuff_TargetType.MYTEAM_ALL:
                            {
                                mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundSameTeamUnits(this, exceptSelf: false));
                            }
                            break;
                        case NO_CollisionBuff_TargetType.ALL_ACTIVE:
                            {
                                mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundAll(this, spc.fNoCollisionBuffTargetRange, true, false));
                            }
                            break;
                        case NO_CollisionBuff_TargetType.ALL:
                            {
                                mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundAll(this, exceptSelf: false));
                            }
                            break;
                        case NO_CollisionBuff_TargetType.SELF:
                            {
                                mTempAddUnits.Add(this);
                            }
                            break;
                        case NO_CollisionBuff_TargetType.TARGET:
                            {
                                if (this.Target != null)
                                {
                                    mTempAddUnits.Add(this.Target);
                                }
                            }
                            break;
                        // The summon cases scan every unit: FROM_ME keeps the summons whose parent
                        // is this unit, and PARENT keeps this unit's own parent.
                        case NO_CollisionBuff_TargetType.NOCOLL_SUMMON_FROM_ME:
                            {
                                List<Unit> allunits = Singleton<UnitManager>.GetSingleton().GetAroundAll(this, exceptSelf: false);
                                foreach (Unit unit in allunits)
                                {
                                    if (unit.mIsSummon && unit.mSummonParent == this)
                                    {
                                        mTempAddUnits.Add(unit);
                                    }
                                }
                            }
                            break;
                        case NO_CollisionBuff_TargetType.NOCOLL_SUMMON_PARENT:
                            {
                                List<Unit> allunits = Singleton<UnitManager>.GetSingleton().GetAroundAll(this, exceptSelf: false);
                                foreach (Unit unit in allunits)
                                {
                                    if (this.mIsSummon && this.mSummonParent == unit)
                                    {
                                        mTempAddUnits.Add(unit);
                                    }
                                }
                            }
                            break;
                    }
                    // Filter 0 keeps all, 1 keeps one random unit and 2 the unit with the lowest
                    // HP ratio. An empty candidate list gives no target.
                    switch (spc.uNoCollisionBuffTargetFilter)
                    {
                        case 0:
                            {
                                mTempAddFilteredUnits.AddRange(mTempAddUnits);
                            }
                            break;
                        case 1:
                            {
                                int count = mTempAddUnits.Count;
                                if (count == 0) break;
                                int rndIdx = UnityEngine.Random.Range(0, count);
                                Unit result = mTempAddUnits[rndIdx];
                                mTempAddFilteredUnits.Add(result);
                            }
                            break;
                        case 2:
                            {
                                if (mTempAddUnits.Count == 0) break;
                                Unit result = mTempAddUnits[0];
                                foreach (Unit unit in mTempAddUnits)
                                {
                                    if ((float)result.Attribute.mCurHp / (float)result.Attribute.mMaxHp > (float)unit.Attribute.mCurHp / (float)unit.Attribute.mMaxHp)
                                    {
                                        result = unit;
                                    }
                                }
                                mTempAddFilteredUnits.Add(result);
                            }
                            break;
                    }
                    foreach (Unit unit in mTempAddFilteredUnits) 
                    {
                        // Each target receives the skill's type 0 buff list with this unit as
                        // source, subject to that target's AddBuffs checks.
                        unit.AddBuffs(spc.uId, 0, this);
                    }
                }
            }
        }

        public void AddSkillEndBUFF(SkillPropertyCfg spc)
        {
            // Skill-end buffs are not applied locally in server real PVP.
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                return;
            }
            if (spc != null)
            {
                if (spc.uSkillEndBuff.Count > 0)
                {
                    mTempAddUnits.Clear();
                    mTempAddFilteredUnits.Clear();
                    if (UnityEngine.Random.Range(1, 10000) <= spc.iSkillEndBuffRatio)
                    {
                        switch (spc.uSkillEndBuffTargetType)
                        {
                            case NO_CollisionBuff_TargetType.ENEMY_ACTIVE:
                                {
                                    mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundEnemies(this, spc.fSkillEndBuffTargetRange, true));
                                }
                                break;
                            case NO_CollisionBuff_TargetType.ENEMY_ALL:
                                {
                                    mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundEnemies(this));
                                }
                                break;
                            case NO_CollisionBuff_TargetType.MYTEAM_ACTIVE:
                                {
                                    mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundSameTeamUnits(this, spc.fSkillEndBuffTargetRange, true, false));
                                }
                                break;
                            case NO_CollisionBuff_TargetType.MYTEAM_ALL:
                                {
                                    mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundSameTeamUnits(this, exceptSelf: false));
                                }
                                break;
                            case NO_CollisionBuff_TargetType.ALL_ACTIVE:
                                {
                                    mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundAll(this, spc.fSkillEndBuffTargetRange, true, false));
                                }
                                break;
                            case NO_CollisionBuff_TargetType.ALL:
                                {
                                    mTempAddUnits.AddRange(Singleton<UnitManager>.GetSingleton().GetAroundAll(this, exceptSelf: false));
                                }
                                break;
                            case NO_CollisionBuff_TargetType.SELF:
                                {
                                    mTempAddUnits.Add(this);
                                }
                                break;
                            case NO_CollisionBuff_TargetType.TARGET:
                                {
                                    if (this.Target != null)
                                    {
                                        mTempAddUnits.Add(this.Target);
                                    }
                                }
                                break;
                        }
                        switch (spc.uSkillEndBuffTargetFilter)
                        {
                            case 0:
                                {
                                    mTempAddFilteredUnits.AddRange(mTempAddUnits);
                                }
                                break;
                            case 1:
                                {
                                    int count = mTempAddUnits.Count;
                                    if (count == 0) break;
                                    int rndIdx = UnityEngine.Random.Range(0, count);
                                    Unit result = mTempAddUnits[rndIdx];
                                    mTempAddFilteredUnits.Add(result);
                                }
                                break;
                            case 2:
                                {
                                    if (mTempAddUnits.Count == 0) break;
                                    Unit result = mTempAddUnits[0];
                                    foreach (Unit unit in mTempAddUnits)
                                    {
                                        if ((float)result.Attribute.mCurHp / (float)result.Attribute.mMaxHp > (float)unit.Attribute.mCurHp / (float)unit.Attribute.mMaxHp)
                                        {
                                            result = unit;
                                        }
                                    }
                                    mTempAddFilteredUnits.Add(result);
                                }
                                break;
                        }
                        foreach (Unit unit in mTempAddFilteredUnits)
                        {
                            // Type 3 selects the skill-end buff list in AddBuffs.
                            unit.AddBuffs(spc.uId, 3, this);
                        }
                    }
                }
            }
        }

        public bool IsRunSkill(int skillTypeInt)
        {
            // True only when the model's current skill id equals the skill in that slot. No
            // current skill, no slot, or a slot without a skill gives false.
            EUNIT_SKILL_INDEX skill = (EUNIT_SKILL_INDEX)skillTypeInt;
            ISkillCD cd = this.GetSkill(skill);
            if (this.GetDynamicModel().mCurSkill != null)
            {
                if (cd != null)
                {
                    if (cd.Skill != null)
                    {
                        if (this.GetDynamicModel().mCurSkill.skillId == cd.Skill.uId)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }

        public virtual void InitSkillBeiDong()
        {
        }

        public virtual void SummonWujiang(SkillPropertyCfg spc, int skillGuid, bool local)
        {
            
        }

        public SkillBeiDong CreateBeiDong(uint id, EUNIT_SKILL_INDEX parentSkillIndex)
        {
            return CreateBeiDongBase(this, id, parentSkillIndex);
        }

        SkillBeiDong CreateBeiDongBase(Unit src, uint id, EUNIT_SKILL_INDEX parentSkillIndex)
        {
            List<SkillBeiDong> typeBeiDongs = null;

            // Creates the passive through SkillBeiDongManager and files it under its config's
            // create type, making a new list for a type seen for the first time.
            SkillBeiDong beidong = Singleton<SkillBeiDongManager>.GetSingleton().CreateSkill(id, src, parentSkillIndex);

            if (!mSkillBeiDongs.TryGetValue(beidong.mPropertCfg.mCreateType, out typeBeiDongs))
            {
                typeBeiDongs = new List<SkillBeiDong>();
                mSkillBeiDongs.Add(beidong.mPropertCfg.mCreateType, typeBeiDongs);
            }
            typeBeiDongs.Add(beidong);
            return beidong;
        }

        public void RemoveBeiDong(SkillBeiDong beidong)
        {
            List<SkillBeiDong> typeBeiDongs;
            // The passive is removed from its type list if it is there, and from the manager in
            // every case.
            if (mSkillBeiDongs.TryGetValue(beidong.mPropertCfg.mCreateType, out typeBeiDongs))
            {
                typeBeiDongs.Remove(beidong);
            }
            Singleton<SkillBeiDongManager>.GetSingleton().RemoveSkill(beidong);
        }

        public void RemoveAllBeiDong()
        {
            // Same release as in Destory: every passive goes back to the manager, then the map is
            // emptied.
            foreach (var pair in mSkillBeiDongs)
            {
                foreach (var beidong in pair.Value)
                {
                    Singleton<SkillBeiDongManager>.GetSingleton().RemoveSkill(beidong);
                }
            }
            mSkillBeiDongs.Clear();
        }

        public List<Buff> OnTrigger(Unit srcUnit, Unit targetUnit, BEIDONG_CREATE_TYPE createType, EUNIT_SKILL_INDEX skillIndex)
        {
            // Fires every passive of the given create type and gathers the buffs they produce into
            // the shared result list. The type list is copied first, so passives that change their
            // own list while triggering do not break the loop.
            mTempCreateBuff.Clear();

            List<SkillBeiDong> typeBeiDongs;
            if (mSkillBeiDongs.TryGetValue(createType, out typeBeiDongs))
            {
                mTempSkillBeiDong.AddRange(typeBeiDongs);
            }
            foreach (SkillBeiDong skillBD in mTempSkillBeiDong)
            {
                mTempCreateBuff.AddRange(skillBD.OnTrigger(srcUnit, targetUnit, skillIndex));
            }
            mTempSkillBeiDong.Clear();

            return mTempCreateBuff;
        }

        public List<Buff> OnKillTrigger(Unit target)
        {
            // Runs this unit's kill passives with this unit as the killer. Unlike OnTrigger, it
            // iterates the stored list directly.
            mTempCreateBuff.Clear();
            List<SkillBeiDong> typeBeiDongs;
            if (mSkillBeiDongs.TryGetValue(BEIDONG_CREATE_TYPE.CREATE_AT_KILL, out typeBeiDongs))
            {
                foreach (SkillBeiDong beidong in typeBeiDongs)
                {
                    mTempCreateBuff.AddRange(beidong.OnKillTrigger(this, target));
                }
            }
            return mTempCreateBuff;
        }

        public List<Buff> OnChangeWJTrigger(bool up)
        {
            // Runs the passives registered for CREATE_AT_Change_WJ and passes up through to them.
            mTempCreateBuff.Clear();
            List<SkillBeiDong> typeBeiDongs;
            if (mSkillBeiDongs.TryGetValue(BEIDONG_CREATE_TYPE.CREATE_AT_Change_WJ, out typeBeiDongs))
            {
                foreach (SkillBeiDong beidong in typeBeiDongs)
                {
                    mTempCreateBuff.AddRange(beidong.OnChangeWJTrigger(this, up));
                }
            }
            return mTempCreateBuff;
        }

        public List<Buff> AddBuffs(uint skillId, uint type, Unit srcUnit)
        {
            // Adds to this unit the buff list that type picks from the skill's config, or from the
            // passive config for types 0 and 1. While mInWuDi, the current skill's mInSkillWuDi,
            // mInMianYiShouKong or the skill's mInMianYiShouKong holds, only lists judged helpful
            // by checkIsHelpEffect get through.
            mTempCreateBuff.Clear();
            bool t_bo = checkIsHelpEffect(skillId, type, false);
            if (GetDynamicModel().mCurSkill != null && GetDynamicModel().mCurSkill.mInSkillWuDi || this.InWuDi)
            {
                if (!t_bo)
                {
                    return mTempCreateBuff;
                }
            }
            if (GetDynamicModel().mCurSkill != null && GetDynamicModel().mCurSkill.mInMianYiShouKong || this.InMianYiShouKong != 0)
            {
                if (!t_bo)
                {
                    return mTempCreateBuff;
                }
            }
            SkillPropertyCfg cfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(skillId);
            if (cfg != null)
            {
                List<uint> ids = null;
                switch (type)
                {
                    case 0:
                        {
                            ids = cfg.uNoCollisionBuff;
                        }
                        break;
                    case 1:
                        {
                            ids = cfg.uCollisionBuff1;
                        }
                        break;
                    case 2:
                        {
                            ids = cfg.uCollisionBuff2;
                        }
                        break;
                    case 3:
                        {
                            ids = cfg.uSkillEndBuff;
                        }
                        break;
                }
                foreach (uint id in ids)
                {
                    // The buff level follows the source's level, or 1 without a source. AddBuff
                    // returns null for a null source, so the result can contain nulls.
                    mTempCreateBuff.Add(AddBuff(id, skillId, srcUnit != null ? (int)srcUnit.Attribute.mLevel : 1, srcUnit));
                }
            }
            else
            {
                SkillBeiDongPropertyCfg beidongCfg = SkillBeiDongPropertyCfgMgr.GetSingleton().GetPropertyCfg(skillId);
                if (beidongCfg != null)
                {
                    List<uint> ids = null;
                    switch (type)
                    {
                        case 0:
                            {
                                ids = beidongCfg.mBuffIds1;
                            }
                            break;
                        case 1:
                            {
                                ids = beidongCfg.mBuffIds2;
                            }
                            break;
                    }
                    foreach (uint id in ids)
                    {
                        mTempCreateBuff.Add(AddBuff(id, beidongCfg.mId, srcUnit != null ? (int)srcUnit.Attribute.mLevel : 1, srcUnit));
                    }
                }
            }
            return mTempCreateBuff;
        }

        public void PlayFollowUpSkill(Unit target, uint srcSkillId, uint followUpSkillId, int skillGuid, bool fromRemote = false)
        {
            // Plays a follow-up skill from this unit at target. In server real PVP, a locally
            // started skill gets a new guid from the shared counter, is reported with its parent
            // guid and may summon, while one from remote keeps the given guid and sends nothing.
            // Outside PVP the no-collision buffs are applied here, and summoning happens unless
            // the config summons by event.
            SkillPropertyCfg cfg = SkillPropertyCfgMgr.GetSingleton().GetPropertyCfg(followUpSkillId);
            FxSkill skill = FxSkillManager.Instance().PlaySkill(
                        cfg.strSkillResName,
                        1,
                        SkillPhaseType.perform,
                        GetDynamicModel(),
                        target.GetDynamicModel(),
                        followUpSkillId,
                        1f, true, true, true);
            if (GameManager.GetSingleton().IsServerRealPVP)
            {
                // The pre-increment gives the new skill the incremented value.
                skill.mSkillGuid = fromRemote ? skillGuid : ++PlayerAttackState.skillGuid;
                if (!fromRemote)
                {
                    CCMsgPlayFollowUpSkillData sdData = new CCMsgPlayFollowUpSkillData();
                    sdData.source = Skill.FillMessageData(this);
                    sdData.target = Skill.FillMessageData(target);
                    sdData.skill_srcId = srcSkillId;
                    sdData.skill_FollowId = followUpSkillId;
                    sdData.parent_skill_guid = skillGuid;
                    sdData.skill_guid = skill.mSkillGuid;
                    NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgPlayFollowUpSkill, sdData, ENetSession.ENS_C2S);
                    if (!cfg.bSummonByEvent)
                    {
                        SummonWujiang(cfg, skillGuid, !fromRemote);
                    }
                }
                skill.fromRemote = fromRemote;
            }
            else
            {
                AddNoCollisionBUFF(cfg);
                if (!cfg.bSummonByEvent)
                {
                    SummonWujiang(cfg, skillGuid, !fromRemote);
                }
            }
        }

        public void Teleport(Unit target, int posType)
        {

        }

        /// <summary>
        /// Static and shared by every unit; AddBuff posts EN_ADD_BUFF while it is positive.
        /// </summary>
        public static int mTriggerMark = 0;

        public void SetNavMeshObstacle(bool enable)
        {
            // Switches the unit between obstacle and agent. Enabling turns the agent off and
            // registers the obstacle. Disabling does the opposite and stops the agent, or leaves
            // the stop to Update when the agent is not on the mesh yet.
            if (setOnce && setCurNavState == enable)
            {
                return;
            }

            setOnce = true;
            setCurNavState = enable;
            // Any pending stop is dropped first, so a later enable does not leave Update stopping
            // a disabled agent.
            needStopNavAgent = false;

            if (enable)
            {
                if (navMeshAgent != null)
                {
                    navMeshAgent.enabled = false;
                }
                if (navMeshObstacle != null)
                {
                    navMeshObstacle.enabled = true;
                    Singleton<UnitManager>.GetSingleton().AddNavMeshObstacleUnit(this);
                }
            }
            else
            {
                if (navMeshObstacle != null)
                {
                    navMeshObstacle.enabled = false;
                    Singleton<UnitManager>.GetSingleton().RemoveNavMeshObstacleUnit(this);
                }
                if (navMeshAgent != null)
                {
                    navMeshAgent.enabled = true;
                    if (navMeshAgent.isOnNavMesh)
                    {
                        navMeshAgent.Stop();
                    }
                    else
                    {
                        needStopNavAgent = true;
                    }
                }
            }
        }

        // 关闭寻路避障
        public void CloseObstacleAndAgent()
        {
            // Turns both off without updating the cached state. A later SetNavMeshObstacle call
            // with the last requested value therefore returns early and leaves both off.
            if (navMeshAgent != null)
            {
                navMeshAgent.enabled = false;
            }
            if (navMeshObstacle != null)
            {
                navMeshObstacle.enabled = false;
                Singleton<UnitManager>.GetSingleton().RemoveNavMeshObstacleUnit(this);
            }
        }

        public void ResetPostion()
        {
            Vector3 pos = GetPosition();

            RaycastHit hit;
            // Casts 30 units straight down from the current position against the GroundColl layer
            // and puts the unit 0.1 above the hit. Ground above the start point is not found, and
            // no hit leaves the position unchanged.
            if (Physics.Raycast(pos, Vector3.down, out hit, 30, LayerMask.GetMask("GroundColl")))
            {
                pos.y = hit.point.y + 0.1f;
                SetPosition(pos);
            }
        }

        public bool isFrontOf(Unit unit)
        {
            var dir = this.GetPosition() - unit.GetPosition();
            // True when this unit lies in the half-space ahead of unit's facing: with forward
            // along +Z and this unit 2 ahead, the dot is 2. Exactly beside gives 0, which counts
            // as not in front.
            if (Vector3.Dot(unit.GetForward(), dir) > 0)
            {
                return true;
            }
            return false;
        }
    }
}
