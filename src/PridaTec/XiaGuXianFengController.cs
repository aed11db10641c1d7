/*
 * Runs the client side of a two-team real-time battle on a map with one capture area. It reacts to
 * game events, spawns monsters announced by the server, drives the capture-area effects, forwards
 * player input to the commanded unit, and reports the result. The constructor registers event
 * types and reads capture timing, centre and radius from the region's first collection area.
 * Map-load finish sets the preparation phase and registers a delegate that sends the ready
 * message; EN_CAN_FIGHT then calls BeginBattle, which builds the effect objects that later
 * handlers and Update rely on. A boss death or the main UI timeout calls StopBattle and sets
 * mWinTeamID, and two unscaled seconds later Update sends that winner to the server. The
 * is_main_ai flag decides whether this client runs and sends monster and robot AI or only receives
 * it.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;
using System.Linq;
using ResourceControl;

namespace PridaTec
{
    /// <summary>
    /// Battle controller whose phase, in mBattlePhase, gates what Update and UpdateMonster do.
    /// Event handlers and Update share the capture-area fields below: collection-state messages set
    /// the shown effects and resync progress, and Update moves the progress animation between
    /// messages.
    /// </summary>
    public class XiaGuXianFengController : BaseController
    {
        /// <summary>
        /// Same list object as the current PlayState region's mEnterLuaFunName, so Exit's Clear
        /// also empties the region's list. On EN_CAN_FIGHT its entries are copied, in order, into a
        /// queue that mBeginLuaQueue runs.
        /// </summary>
        private List<CoroutineData> mBeginLuaFunName;
        private CoroutineQueue mBeginLuaQueue = null;

        /// <summary>
        /// Read by the robot-AI setup, StopBattle, the leaving-player handler and the
        /// once-per-second map visibility pass; Exit clears it.
        /// </summary>
        public List<WuJiang> teamWuJiangs = new List<WuJiang>(); //玩家同队所有武将

        public List<WuJiang> InPoint = new List<WuJiang>(); //在点内部武将

        private NetProto.MsgRegionMonsterState MonsterState = new NetProto.MsgRegionMonsterState();

        /// <summary>
        /// Unscaled-time accumulator for the once-per-second map visibility pass in Update; it is
        /// reduced by 1 rather than zeroed so the remainder carries over.
        /// </summary>
        public float time = 0f; //计时器

        public float distance = 1f;


        /// <summary>
        /// Centre of the capture area and the spawn point of every bar, burst, gold and indicator
        /// effect; the constructor overwrites this default with the first collection area's mPos.
        /// </summary>
        public Vector3 mParticlePos = new Vector3(0f, 200f, 0f);
        /// <summary>
        /// Radius of the capture area, overwritten from the first collection area; Update compares
        /// the squared distance of the main unit against its square.
        /// </summary>
        public float mParticleBanJing = 5f;

        /// <summary>
        /// Region passed to the constructor; supplies spawn points in OtherBornPos, the reset point
        /// mBornBos and the collection areas.
        /// </summary>
        public Region mRegion;

        /// <summary>
        /// Sums Time.unscaledDeltaTime so heartbeats follow real time even if the game time scale
        /// changes; reset to 0 after each send.
        /// </summary>
        private float mRealTimeTimeDelat = 0;
        public bool dianji = false;
        /// <summary>
        /// Set by EN_STOP_MAINAIHEART; nothing in this class sets it back, so heartbeats stop for
        /// the rest of the battle.
        /// </summary>
        public bool StopHeartBeat = false;
        private Unit mLastTargetUnit = null;
        /// <summary>
        /// Previous collection-state message, kept so the PASSIVE handler can tell that the state
        /// came from RECOVER.
        /// </summary>
        public NetProto.CCMsgCollectionAreaState mOldCollectState = null;
        /// <summary>
        /// Latest collection-state message; Update reads its teamid and state to pick which bar
        /// animation to advance and in which direction. It stays null until the first message.
        /// </summary>
        public NetProto.CCMsgCollectionAreaState mCollectState = null;
        /// <summary>
        /// Blue bar effect shown while the local team holds the area in ACTIVE state. This and the
        /// effect fields below are created in BeginBattle, so the collection-state handler and
        /// Update expect BeginBattle to have run first.
        /// </summary>
        public GameObject mLanParticle = null;
        public GameObject mLanBaoFaParticle = null;
        public GameObject mHongParticle = null;
        public GameObject mHongBaoFaParticle = null;
        public GameObject mJinParticle = null;
        /// <summary>
        /// Indicator effect spawned at the capture area with the tip label attached; shown at
        /// battle start and hidden five seconds after the main unit first enters the radius.
        /// </summary>
        public GameObject mZhiShiParticle = null;
        public GameObject mZhiShiLabel = null;
        /// <summary>
        /// Set when the main unit first reaches the capture area; Update then counts
        /// mDeleteZhiShiTime up to 5 seconds and hides the indicator.
        /// </summary>
        public bool mCanDeleteZhiShi = false;
        public float mDeleteZhiShiTime = 0f;
        /// <summary>
        /// Latched true the first time the main unit enters the capture radius and never cleared
        /// here; once true, the collection-state handlers no longer show or hide the indicator.
        /// </summary>
        public bool mChuFaGuo = false;
        /// <summary>
        /// Animators on the bar effects; BeginBattle sets their speed to 0 so the clip only moves
        /// when Update calls Play with a normalized time equal to mValue.
        /// </summary>
        public Animator mLanAnimator = null;
        public Animator mHongAnimator = null;
        /// <summary>
        /// Capture duration, set to ScrambleTime of the first collection area; divides the server's
        /// scrambletime to get progress and scales each 0.1 s increase of mValue.
        /// </summary>
        public float mZhanLingTime = 20f;
        /// <summary>
        /// Recovery duration, ScrambleTime divided by ReduceValue; for example, ScrambleTime 20 and
        /// ReduceValue 2 give 10, so progress falls at twice the rate it rises.
        /// </summary>
        public float mHuiFuTime = 10f;
        /// <summary>
        /// Elapsed capture time from the last collection-state message (scrambletime). A value of
        /// 0.1 or less in ACTIVE counts as a fresh start and triggers the tip.
        /// </summary>
        public float mUseTime = 0;
        /// <summary>
        /// Normalized capture progress, clamped to 0..1 by Update and used as the animation's
        /// normalized time; resynced from mUseTime / mZhanLingTime on ACTIVE and PASSIVEADD
        /// messages.
        /// </summary>
        public float mValue = 0;
        /// <summary>
        /// Step timer shared by all four progress branches in Update; once it passes 0.1 s, mValue
        /// moves one step and the timer returns to 0.
        /// </summary>
        public float mTime = 0;
        /// <summary>
        /// Winner sent with the result: 0 or 1 from a boss death or a power comparison, -1 when the
        /// powers tie or nothing decided it.
        /// </summary>
        public int mWinTeamID = -1;
        /// <summary>
        /// Countdown for the BTPH_ZHIDAN phase: Update subtracts unscaled time and sends the result
        /// when it reaches zero or below. Nothing here resets it.
        /// </summary>
        private float showZhiDanTimeLong = 2f;
        /// <summary>
        /// Local team id, read once in the constructor from the main player's BTI_XIAGU battle
        /// entry; compared with message team ids to choose blue (own) or red (other) effects.
        /// </summary>
        public float mMyTeamId = 0;
        public SelectTargetComponet mSelectTargetComponet = null;
        /// <summary>
        /// Whether this client runs AI for monsters and robot units and sends their sync data;
        /// false until EN_REALTIMEClientIsMainAI arrives.
        /// </summary>
        private bool is_main_ai;
        /// <summary>
        /// Starts at BTPH_NONE, the enum's first value. Update returns early from BTPH_WAITSERVER
        /// onward, so the enum order matters.
        /// </summary>
        private DaZhuangPhase mBattlePhase;
        /// <summary>
        /// Set only by CreateParkourCamera.
        /// </summary>
        private CameraSmoothTrackCtrl mCameraCtrl;
        /// <summary>
        /// Id from DelegateSendNetMsgManager.Register for the ready-message delegate; -1 means none
        /// is registered.
        /// </summary>
        private int m321MsgDelegateID = -1;
        /// <summary>
        /// Identifies this controller's battle type as BTTYPE_XIAGU for code that asks the
        /// controller through BaseController.
        /// </summary>
        public override BattleType GetType()
        {
            return BattleType.BTTYPE_XIAGU;
        }

        /// <summary>
        /// Forwards a kill to the battle UI's kill feed. Kills of summoned units are dropped, and a
        /// kill by a summon is credited to its parent. If that parent is not a WuJiang, or the
        /// battle UI is not open, nothing is shown.
        /// </summary>
        public void ShowKillInfo(WuJiang attacker, WuJiang target)
        {
            if (attacker == null || target == null || target.mIsSummon)
            {
                return;
            }
            if (attacker.mIsSummon && attacker.mSummonParent != null)
            {
                attacker = attacker.mSummonParent as WuJiang;
                if (attacker == null)
                {
                    return;
                }
            }
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengBattleUI>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengBattleUI>().GetKillInfo(attacker, target);
            }
        }


        /// <summary>
        /// Spawns every monster listed in a boss-refresh message. Outside BTPH_BATTLEING it returns
        /// true and spawns nothing. It returns false at the first fighter guid already in
        /// unitListByFighterGuid, and monsters created earlier in the same message stay spawned.
        /// Each new monster gets its minimap entry, team, texture and AI role, is added to the
        /// battle UI, and is announced with EN_REFRESH_XIAGUBOOS_complete.
        /// </summary>
        public bool UpdateMonster(NetProto.CCMsgXiaGuBoss addmonster) //增加怪物
        {
            if (mBattlePhase != DaZhuangPhase.BTPH_BATTLEING)
            {
                return true;
            }

            MapUnitType monstertype = MapUnitType.nil;  //类型判断为了小地图

            for (int i = 0; i < addmonster.region_monster_state.Count; i++)
            {
                // The guid is later added to a Dictionary-style map with Add, which throws on an
                // existing key, so this check comes first.
                if (UnitManager.GetSingleton().unitListByFighterGuid.Keys.Contains(addmonster.region_monster_state[i].fighter_guid))  //id冲突判断
                {
                    Debug.Log("峡谷重复guid");
                    return false;
                }

                // Local team id of the main player in this battle type; it decides both the
                // minimap colour and which team the monster joins.
                int mylocalteamid = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)BattleTypeIndex.BTI_XIAGU].mTeamID;
                MonsterPropertyCfg monstercfg = MonsterPropertyCfgMgr.GetSingleton().GetMonsterProperty(addmonster.region_monster_state[i].origname);
                // The message's position is built here but always replaced below: teamid 1 uses
                // BLUE_BOSS_POS, and any other teamid uses RED_BOSS_POS.
                Vector3 monsterpos = new Vector3(addmonster.region_monster_state[i].pos.x, addmonster.region_monster_state[i].pos.y, addmonster.region_monster_state[i].pos.z);
                if (addmonster.teamid == 1)
                {
                    monsterpos = mRegion.OtherBornPos[(int)XiaGuBornPos.BLUE_BOSS_POS];
                }
                else
                {
                    monsterpos = mRegion.OtherBornPos[(int)XiaGuBornPos.RED_BOSS_POS];
                }
                // Minimap type comes from two tests: whether the monster's team is the local team
                // (blue) or not (red), and whether the config's mBeShowInMap equals BOSS or XIAO.
                // For example, an own-team BOSS gives Boss_blue and an enemy XIAO gives
                // xiaoguai_red.
                if (mylocalteamid == addmonster.teamid && monstercfg.mBeShowInMap == (int)XiaGuXianFengCfg.GuaiWuType.BOSS)  //小地图显示的类型
                {
                    monstertype = MapUnitType.Boss_blue;
                }
                if (mylocalteamid != addmonster.teamid && monstercfg.mBeShowInMap == (int)XiaGuXianFengCfg.GuaiWuType.BOSS)
                {
                    monstertype = MapUnitType.Boos_red;
                }
                if (mylocalteamid == addmonster.teamid && monstercfg.mBeShowInMap == (int)XiaGuXianFengCfg.GuaiWuType.XIAO)
                {
                    monstertype = MapUnitType.xiaoguai_bule;
                }
                if (mylocalteamid != addmonster.teamid && monstercfg.mBeShowInMap == (int)XiaGuXianFengCfg.GuaiWuType.XIAO)
                {
                    monstertype = MapUnitType.xiaoguai_red;
                }

                // Creates the unit under a fresh local monster id with the config's ID and the
                // message's yaw; the result is cast to Monster.
                Monster mon = UnitManager.GetSingleton().CreateUnit(UnitManager.CreateAMonsterID(),
                                                                                UnitType.UT_Monster,
                                                                                monstercfg.ID,
                                                                                monsterpos,
                                                                                Quaternion.Euler(0, addmonster.region_monster_state[i].yaw, 0),
                                                                                0,
                                                                                NetProto.eFormationJob.EFJ_NONE,
                                                                                false,
                                                                                1,
                                                                                false,
                                                                                0,
                                                                                false,
                                                                                addmonster.region_monster_state[i].wj_index) as Monster;

                // Records the server guid and indexes the monster by it, so later duplicate checks
                // and the loops over unitListByFighterGuid (AI role changes, collision setup on
                // rebirth) can find it.
                mon.mGuidFromServer = addmonster.region_monster_state[i].fighter_guid;
                UnitManager.GetSingleton().unitListByFighterGuid.Add(mon.mGuidFromServer, mon);
                mon.IsDelete = true;
                // On the main-AI client the monster thinks locally and sends its sync data every
                // 0.09 s; on other clients its AI is off and it only receives sync.
                if (is_main_ai)
                {
                    mon.GetAI().Enable = true;
                    mon.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                    mon.RealPVPsyncComponent.SetSynchronousTimeDelta(0.09f);
                }
                else
                {
                    mon.GetAI().Enable = false;
                    mon.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                }

                // Monsters of the local team join MAINPLAYER_TEAM; others join WUJIANG_TEAM_1 and
                // get the "Monster_33_red" texture. Team 1 is matched against local team 1, and
                // every other teamid is handled as team 0 against local team 0.
                if (addmonster.teamid == 1)
                {
                    if (mylocalteamid == 1)
                    {
                        TeamManager.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, mon, true);          //add to team
                    }
                    else
                    {
                        TeamManager.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, mon, true);
                        mon.ChangeMaterialTexture("Monster_33_red");
                    }
                }
                else
                {
                    if (mylocalteamid == 0)
                    {
                        TeamManager.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, mon, true);          //add to team
                    }
                    else
                    {
                        TeamManager.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, mon, true);
                        mon.ChangeMaterialTexture("Monster_33_red");
                    }
                }

                // Only monsters that got a minimap type are registered on the map, keyed by their
                // model's GameObject; a map tip with dashaqiBornID then points at that same
                // instance id.
                if (monstertype != MapUnitType.nil)  //监听地图
                {
                    MapUI.GetInstance().Register(mon.GetDynamicModel().GetGameObject(), monstertype);

                    Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAP_TIP);
                    evt1.AddParam("ID", XiaGuXianFengCfg.GetSingleton().dashaqiBornID);
                    evt1.AddParam("MapUnitKey", mon.GetDynamicModel().GetGameObject().GetInstanceID());
                    EventManager.GetSingleton().PostEvent(evt1);
                }

                // The UI and the complete event are updated for every spawned monster, whether or
                // not it appears on the minimap.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengBattleUI>().AddMonster(addmonster.teamid, mon);

                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_XIAGUBOOS_complete);
                evt.AddParam("info", mon);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            return true;
        }

        /// <summary>
        /// Registers the event types handled while waiting and fighting; input events are added
        /// later in BeginBattle. The region must contain at least one collection area, because LINQ
        /// First throws on an empty sequence. The current game state must be a PlayState, since its
        /// region supplies the start-script list.
        /// </summary>
        public XiaGuXianFengController(Region region)
            : base(region)
        {
            eventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);
            eventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);
            eventReceiver.RegisterEvent(EEventName.EN_REALTIMEClientIsMainAI);
            eventReceiver.RegisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.RegisterEvent(EEventName.EN_STOP_MAINAIHEART);
            eventReceiver.RegisterEvent(EEventName.EN_DELET_FIGHTER);
            eventReceiver.RegisterEvent(EEventName.EN_MONSTER_DIED);
            eventReceiver.RegisterEvent(EEventName.EN_MONSTER_REBORN);
            eventReceiver.RegisterEvent(EEventName.EN_PLAYER_PLAY_SKILL);
            eventReceiver.RegisterEvent(EEventName.EN_RESET_TO_INITPOS);
            eventReceiver.RegisterEvent(EEventName.EN_UPDATE_COLLECTIONSTATE);
            eventReceiver.RegisterEvent(EEventName.EN_REFRESH_XIAGUBOOS);
            eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_REBORN_NEXT);
            eventReceiver.RegisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);

            mRegion = region;

            // Reads timing, centre and radius from the first collection area only; other areas in
            // the region are ignored here.
            mZhanLingTime = mRegion.mCollectAreas.Values.First().ScrambleTime;
            mHuiFuTime = mRegion.mCollectAreas.Values.First().ScrambleTime / mRegion.mCollectAreas.Values.First().ReduceValue;
            mParticlePos = mRegion.mCollectAreas.Values.First().mPos;
            mParticleBanJing = mRegion.mCollectAreas.Values.First().Radius;

            // Turned off for this battle; Exit sets it back to true.
            SceneEffectManager.mEnableBlankAndTimeControl = false;
            mBeginLuaFunName = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).Region.mEnterLuaFunName;
            mMyTeamId = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)BattleTypeIndex.BTI_XIAGU].mTeamID;
            // Adds the target-selection component; Update ticks it only in BTPH_BATTLEING.
            mSelectTargetComponet = AddComponent<SelectTargetComponet>(new SelectTargetComponet(this));
        }

        /// <summary>
        /// Switches the camera to smooth-track control and refreshes it. The cast yields null if
        /// ActiveCtrl returns a different type, and Refresh would then fail.
        /// </summary>
        public void CreateParkourCamera()
        {
            mCameraCtrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(ECameraControlType.ECCT_SMOOTHTRACK) as CameraSmoothTrackCtrl;
            mCameraCtrl.Refresh();
        }

        /// <summary>
        /// Undoes the constructor and BeginBattle: it unregisters every event type either of them
        /// may have added, including input events that exist only after BeginBattle, and clears the
        /// real-time PvP flags and the unit list. base.Exit runs last, after the local cleanup.
        /// </summary>
        public override void Exit()
        {
            eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            eventReceiver.UnregisterEvent(EEventName.EN_AUTO_BATTLE);
            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);
            eventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
            eventReceiver.UnregisterEvent(EEventName.EN_REALTIMEClientIsMainAI);
            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.UnregisterEvent(EEventName.EN_STOP_MAINAIHEART);
            eventReceiver.UnregisterEvent(EEventName.EN_DELET_FIGHTER);
            eventReceiver.UnregisterEvent(EEventName.EN_MONSTER_REBORN);
            eventReceiver.UnregisterEvent(EEventName.EN_PLAYER_PLAY_SKILL);
            eventReceiver.UnregisterEvent(EEventName.EN_RESET_TO_INITPOS);
            eventReceiver.UnregisterEvent(EEventName.EN_UPDATE_COLLECTIONSTATE);
            eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_XIAGUBOOS);
            eventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_REBORN_NEXT);
            eventReceiver.UnregisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            eventReceiver.UnregisterEvent(EEventName.EN_MONSTER_DIED);
            eventReceiver.UnregisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            GameManager.GetSingleton().IsServerRealPVP = false;
            GameManager.GetSingleton().IsRealPVPFightBegin = false;
            teamWuJiangs.Clear();

            SceneEffectManager.mEnableBlankAndTimeControl = true;
            // Clears the list shared with the region's mEnterLuaFunName and drops the running
            // queue reference.
            mBeginLuaFunName.Clear();
            mBeginLuaQueue = null;
            // If a revive panel was created, it is hidden, destroyed through UIManager, and its
            // reference nulled so the module does not keep a destroyed panel.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().mFlashBaseUI != null)//复活面板销毁
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().mFlashBaseUI.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().mFlashBaseUI);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().mFlashBaseUI = null;
            }
            base.Exit();
        }

        /// <summary>
        /// Puts the given unit in slot 0 of myWuJiang, which every input, target and proximity
        /// check in this class uses as the player's unit. Then it tracks it and enters the
        /// preparation phase.
        /// </summary>
        public void zhunbei(WuJiang wujiang)
        {
            myWuJiang[0] = wujiang;
            SetTrackWJ(wujiang);
            ZhunbeiBattle();
        }

        /// <summary>
        /// Only sets the phase; Update does no phase work in BTPH_ZHUNBEI, so nothing advances
        /// until EN_CAN_FIGHT.
        /// </summary>
        public void ZhunbeiBattle()
        {
            mBattlePhase = DaZhuangPhase.BTPH_ZHUNBEI;
        }

        /// <summary>
        /// Starts the fight. Called once from the EN_CAN_FIGHT handler, which sets the phase to
        /// BTPH_BATTLEING only after this returns. Input events are registered here, so move,
        /// attack and skill input before the fight is never received. It also hands robot units to
        /// the main-AI client and builds all capture-area effects.
        /// </summary>
        private void BeginBattle()
        {
            mRegion.enter();

            //开始战斗
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            eventReceiver.RegisterEvent(EEventName.EN_AUTO_BATTLE);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengBattleUI>().BeginBattle(true);

            // The player's own unit is steered by input, so its AI is switched off at fight start.
            myWuJiang[0].GetAI().Enable = false;

            // Robot units switch to EAI_10; their AI runs, and their sync data is sent, only on
            // the main-AI client, while other clients receive it.
            for (int i = 0; i < teamWuJiangs.Count; i++)
            {
                if (teamWuJiangs[i].mIsRobotWuJiang)
                {
                    teamWuJiangs[i].SetPVPSyncComponent(is_main_ai ? RealPVPSynchronousComponent.ESynchronousType.EST_SEND : RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                    teamWuJiangs[i].ChangeAI(EAiType.EAI_10);
                    teamWuJiangs[i].GetAI().Enable = is_main_ai;
                }
            }

            mIsPauseEnergy = false;

            // Each effect prefab is instantiated at the capture centre. The two bar effects keep a
            // handle to the Animator on their first child, with speed 0, so Update can drive them
            // directly.
            GameObject hong1 = ResourceManager.LoadPrefab("eff_hx_scenes_jindutiao_hongse");
            mHongParticle = GameObject.Instantiate(hong1) as GameObject;
            mHongParticle.transform.position = mParticlePos;
            mHongAnimator = mHongParticle.transform.GetChild(0).GetComponent<Animator>();
            mHongAnimator.speed = 0;

            GameObject hongbaofa = ResourceManager.LoadPrefab("eff_hx_scenes_jindutiao_hongse_baofa");
            mHongBaoFaParticle = GameObject.Instantiate(hongbaofa) as GameObject;
            mHongBaoFaParticle.transform.position = mParticlePos;

            GameObject jin = ResourceManager.LoadPrefab("eff_hx_scenes_jindutiao_jinse");
            mJinParticle = GameObject.Instantiate(jin) as GameObject;
            mJinParticle.transform.position = mParticlePos;

            GameObject lan1 = ResourceManager.LoadPrefab("eff_hx_scenes_jindutiao_lanse");
            mLanParticle = GameObject.Instantiate(lan1) as GameObject;
            mLanParticle.transform.position = mParticlePos;
            mLanAnimator = mLanParticle.transform.GetChild(0).GetComponent<Animator>();
            mLanAnimator.speed = 0;

            GameObject lanbaofa = ResourceManager.LoadPrefab("eff_hx_scenes_jindutiao_lanse_baofa");
            mLanBaoFaParticle = GameObject.Instantiate(lanbaofa) as GameObject;
            mLanBaoFaParticle.transform.position = mParticlePos;

            GameObject zhishi = ResourceManager.LoadPrefab("eff_scene_jiantou");
            mZhiShiParticle = GameObject.Instantiate(zhishi) as GameObject;
            mZhiShiParticle.transform.position = mParticlePos;

            // The tip label is parented to the indicator, turned to the current camera rotation,
            // and lifted by local offset (0, 2, 0.5) so it sits above the arrow. ResizeFreely lets
            // the label grow to fit the string-table text.
            GameObject zhishilabel = ResourceManager.LoadPrefabCareLocal("XGTiShiUI");
            mZhiShiLabel = GameObject.Instantiate(zhishilabel) as GameObject;
            mZhiShiLabel.GetComponentInChildren<UILabel>().overflowMethod = UILabel.Overflow.ResizeFreely;
            mZhiShiLabel.GetComponentInChildren<UILabel>().text = StrTable.getStr(100010);
            mZhiShiLabel.transform.parent = mZhiShiParticle.transform;
            mZhiShiLabel.transform.rotation = Singleton<CameraManager>.GetSingleton().CameraTransform.rotation;
            mZhiShiLabel.transform.localPosition = new Vector3(0, 2, 0.5f);

            // Start state: only the indicator is visible; the gold effect is registered on the
            // minimap as the yellow (neutral) point even though it is inactive.
            mZhiShiParticle.SetActive(true);
            mJinParticle.SetActive(false);
            mLanBaoFaParticle.SetActive(false);
            mLanParticle.SetActive(false);
            mHongBaoFaParticle.SetActive(false);
            mHongParticle.SetActive(false);
            MapUI.GetInstance().Register(mJinParticle, MapUnitType.judian_yellow);
        }

        /// <summary>
        /// Ends the fight locally. It turns off AI for all team units and unregisters the two end
        /// triggers, so a later boss death or timeout cannot change mWinTeamID. Entering
        /// BTPH_ZHIDAN starts the two-second countdown in Update, which then sends the result.
        /// </summary>
        public void StopBattle()
        {
            for (int i = 0; i < teamWuJiangs.Count; i++)
            {
                teamWuJiangs[i].GetAI().Enable = false;
            }
            eventReceiver.UnregisterEvent(EEventName.EN_MONSTER_DIED);
            eventReceiver.UnregisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            mBattlePhase = DaZhuangPhase.BTPH_ZHIDAN;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengBattleUI>().BeginBattle(false);
            mIsPauseEnergy = true;
        }

        /// <summary>
        /// Calls the base handler first, then acts on the event name. It returns true for every
        /// event except the attack paths that call UseSkill, which return that call's result.
        /// </summary>
        protected override bool OnEvent(Event evt)
        {
            base.OnEvent(evt);
            EEventName name = evt.GetName();
            switch (name)
            {
                // Time ran out: music switches to the timeout track and the fight stops. The
                // winner is the side with more power: pow1 > pow2 gives 0, pow1 < pow2 gives 1,
                // equal gives -1. For example, pow1 = 5 and pow2 = 3 set mWinTeamID to 0.
                case EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT:
                    Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
                    Singleton<SoundManager>.GetSingleton().PlayMusic("SceneMusic/TimeOut");
                    NetProto.CCMsgXiaGuInfo xiaguinfo = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengBattleUI>().mNonPersistenLogicMember.mXiaGuInfo;
                    StopBattle();
                    int localteamid = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)BattleTypeIndex.BTI_XIAGU].mTeamID;
                    if (xiaguinfo.pow1 < xiaguinfo.pow2)
                    {
                        mWinTeamID = 1;
                    }
                    if (xiaguinfo.pow1 > xiaguinfo.pow2)
                    {
                        mWinTeamID = 0;
                    }
                    if (xiaguinfo.pow2 == xiaguinfo.pow1)
                    {
                        mWinTeamID = -1;
                    }
                    break;
                // A unit came back after dying. The local player's unit is always moved to
                // BORN_POS1 of its side: local team 1 uses the blue point, any other uses the red
                // point. Other units are moved only on the main-AI client: units in
                // MAINPLAYER_TEAM go to the local side's point and the rest to the opposite side's
                // point.
                case EEventName.EN_WUJIANG_REBORN_NEXT:
                    {
                        NetProto.MsgReBorn temp = evt.GetParam("info") as NetProto.MsgReBorn;
                        Unit reborn_unit = PlayState.GetUnit(temp.wj);
                        int mylocalteamid = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)BattleTypeIndex.BTI_XIAGU].mTeamID;
                        if (temp.wj.fighter_guid == myWuJiang[0].GuidFromServer)
                        {
                            if (mylocalteamid == 1)
                            {
                                myWuJiang[0].SetPosition(mRegion.OtherBornPos[(int)XiaGuBornPos.BLUE_BORN_POS1]);
                            }
                            else
                            {
                                myWuJiang[0].SetPosition(mRegion.OtherBornPos[(int)XiaGuBornPos.RED_BORN_POS1]);
                            }

                        }
                        else
                        {
                            if (is_main_ai)
                            {
                                if (reborn_unit.mTeam == UNIT_TEAM.MAINPLAYER_TEAM)
                                {
                                    if (mylocalteamid == 1)
                                    {
                                        reborn_unit.SetPosition(mRegion.OtherBornPos[(int)XiaGuBornPos.BLUE_BORN_POS1]);
                                    }
                                    else
                                    {
                                        reborn_unit.SetPosition(mRegion.OtherBornPos[(int)XiaGuBornPos.RED_BORN_POS1]);
                                    }
                                }
                                else
                                {
                                    if (mylocalteamid == 1)
                                    {
                                        reborn_unit.SetPosition(mRegion.OtherBornPos[(int)XiaGuBornPos.RED_BORN_POS1]);
                                    }
                                    else
                                    {
                                        reborn_unit.SetPosition(mRegion.OtherBornPos[(int)XiaGuBornPos.BLUE_BORN_POS1]);
                                    }
                                }
                            }
                            // Finds the reborn fighter's owning team by scanning every matched
                            // player's guid list; if several match, the last one wins, and -1
                            // means no owner was found.
                            int ourteamid = -1;
                            for (int i = 0; i < MatchPlayerManager.GetSingleton().mPlayers.Count; i++)
                            {
                                for (int m = 0; m < MatchPlayerManager.GetSingleton().mPlayers[i].mEnBattle.mFighterGuidList.Length; ++m)
                                {
                                    if (MatchPlayerManager.GetSingleton().mPlayers[i].mEnBattle.mFighterGuidList[m] == temp.wj.fighter_guid)
                                    {
                                        ourteamid = MatchPlayerManager.GetSingleton().mPlayers[i].mEnBattle.mTeamID;
                                    }
                                }
                            }
                            // The reborn unit's collider is set to ignore every collider on the
                            // capture-point monsters of its team: team 1 pairs with EN_JUDIAN_BLUE
                            // and team 0 with EN_JUDIAN_RED. Only the first Collider on the reborn
                            // unit's GameObject is used.
                            if (ourteamid != -1)
                            {
                                if (ourteamid == 1)
                                {
                                    var monstertables = UnitManager.GetSingleton().unitListByFighterGuid;
                                    foreach (var pair in monstertables)
                                    {

                                        if (pair.Value.GetType() == UnitType.UT_Monster)
                                        {
                                            Monster mon = pair.Value as Monster;
                                            if (mon.mGKGlobalID == (int)XiaGuXianFengCfg.GK.EN_JUDIAN_BLUE)
                                            {
                                                Collider[] guaikerender = mon.GetDynamicModel().GetGameObject().GetComponents<Collider>();
                                                for (int i = 0; i < guaikerender.Length; i++)
                                                {
                                                    Physics.IgnoreCollision(reborn_unit.GetDynamicModel().GetGameObject().GetComponent<Collider>(), guaikerender[i] as Collider);
                                                }

                                            }
                                        }
                                    }
                                }
                                if (ourteamid == 0)
                                {
                                    var monstertables = UnitManager.GetSingleton().unitListByFighterGuid;
                                    foreach (var pair in monstertables)
                                    {
                                        if (pair.Value.GetType() == UnitType.UT_Monster)
                                        {
                                            Monster mon = pair.Value as Monster;
                                            if (mon.mGKGlobalID == (int)XiaGuXianFengCfg.GK.EN_JUDIAN_RED)
                                            {
                                                Collider[] guaikerender = mon.GetDynamicModel().GetGameObject().GetComponents<Collider>();
                                                for (int i = 0; i < guaikerender.Length; i++)
                                                {
                                                    Physics.IgnoreCollision(reborn_unit.GetDynamicModel().GetGameObject().GetComponent<Collider>(), guaikerender[i] as Collider);
                                                }
                                            }
                                        }
                                    }
                                }


                            }        
                        }
                        break;
                    }
                // Passes the boss-refresh message to UpdateMonster; its false result on a
                // duplicate guid is not acted on here.
                case EEventName.EN_REFRESH_XIAGUBOOS:
                    {
                        NetProto.CCMsgXiaGuBoss addmonster = evt.GetParam("info") as NetProto.CCMsgXiaGuBoss;
                        var MonsterStateList = addmonster.region_monster_state;  //怪物状态
                        UpdateMonster(addmonster);
                        break;
                    }
                // Applies a server collection-state message. The previous message is kept first,
                // so PASSIVE can detect a change from RECOVER. The message is stored in
                // mCollectState last, after effects and progress are set, so Update animates from
                // the new state.
                case EEventName.EN_UPDATE_COLLECTIONSTATE:
                    {
                        mOldCollectState = mCollectState;
                        NetProto.CCMsgCollectionAreaState TempCollect = evt.GetParam("info") as NetProto.CCMsgCollectionAreaState;
                        mUseTime = TempCollect.scrambletime;  //占领主动用时
                        // PASSIVE: the area is neutral. A tip shows only when the previous state
                        // was RECOVER. All bar, burst and gold effects are turned off, and the
                        // minimap switches back to the yellow point.
                        if (TempCollect.state == NetProto.eCollectionAreaState.PASSIVE)
                        {
                            if (mOldCollectState != null && mOldCollectState.state == NetProto.eCollectionAreaState.RECOVER)
                            {
                                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MUBIAOTIPS_MSG);
                                evt1.AddParam("Value", StrTable.getStr(100011));
                                evt1.AddParam("PosIndex", "up");
                                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                            }
                            mJinParticle.SetActive(false);
                            mLanBaoFaParticle.SetActive(false);
                            mLanParticle.SetActive(false);
                            mHongBaoFaParticle.SetActive(false);
                            mHongParticle.SetActive(false);
                            MapUI.GetInstance().Register(mJinParticle, MapUnitType.judian_yellow);
                            MapUI.GetInstance().UnRegister(mLanParticle.GetInstanceID());
                            MapUI.GetInstance().UnRegister(mHongParticle.GetInstanceID());

                            // The indicator is shown again only if the player's unit has never
                            // reached the area; once mChuFaGuo is set, these handlers leave the
                            // indicator alone.
                            if (!mChuFaGuo && !mZhiShiParticle.activeSelf)
                            {
                                mZhiShiParticle.SetActive(true);
                            }
                        }
                        if (TempCollect.state == NetProto.eCollectionAreaState.ACTIVEADD)
                        {
                            if (!mChuFaGuo && !mZhiShiParticle.activeSelf)
                            {
                                mZhiShiParticle.SetActive(true);
                            }

                        }

                        // ACTIVE: a team is capturing. If the message's team equals mMyTeamId the
                        // blue bar and blue minimap point are used, otherwise the red ones. A tip
                        // shows only when mUseTime is 0.1 or less, which marks the start of a
                        // capture.
                        if (TempCollect.state == NetProto.eCollectionAreaState.ACTIVE)
                        {
                            mJinParticle.SetActive(false);

                            if (TempCollect.teamid == mMyTeamId)
                            {
                                if (mUseTime <= 0.1)
                                {
                                    Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MUBIAOTIPS_MSG);
                                    evt1.AddParam("Value", StrTable.getStr(100012));
                                    evt1.AddParam("PosIndex", "up");
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                                }

                                mLanParticle.SetActive(true);
                                mHongParticle.SetActive(false);
                                MapUI.GetInstance().Register(mLanParticle, MapUnitType.judian_bule);
                                MapUI.GetInstance().UnRegister(mJinParticle.GetInstanceID());
                                MapUI.GetInstance().UnRegister(mHongParticle.GetInstanceID());
                            }
                            if (TempCollect.teamid != mMyTeamId)
                            {
                                if (mUseTime <= 0.1)
                                {
                                    Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MUBIAOTIPS_MSG);
                                    evt1.AddParam("Value", StrTable.getStr(100013));
                                    evt1.AddParam("PosIndex", "up");
                                    Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                                }
                                mHongParticle.SetActive(true);
                                mLanParticle.SetActive(false);
                                MapUI.GetInstance().Register(mHongParticle, MapUnitType.judian_red);
                                MapUI.GetInstance().UnRegister(mJinParticle.GetInstanceID());
                                MapUI.GetInstance().UnRegister(mLanParticle.GetInstanceID());

                            }
                            // Resyncs progress to the server's value before Update keeps stepping
                            // it. For example, scrambletime 5 with mZhanLingTime 20 gives 0.25.
                            mValue = mUseTime / mZhanLingTime;
                            if (!mChuFaGuo && !mZhiShiParticle.activeSelf)
                            {
                                mZhiShiParticle.SetActive(true);
                            }
                        }
                        // PASSIVEADD: progress is only resynced here; Update then lowers it each
                        // 0.1 s step using mHuiFuTime.
                        if (TempCollect.state == NetProto.eCollectionAreaState.PASSIVEADD)
                        {
                            mValue = mUseTime / mZhanLingTime;
                        }
                        // FINISH: both bars are hidden and the burst effect for the capturing side
                        // is turned off and then on, so it is enabled again each time FINISH
                        // arrives even if it was still active.
                        if (TempCollect.state == NetProto.eCollectionAreaState.FINISH)
                        {
                            mLanParticle.SetActive(false);
                            mHongParticle.SetActive(false);
                            if (TempCollect.teamid == mMyTeamId)
                            {
                                mLanBaoFaParticle.SetActive(false);
                                mLanBaoFaParticle.SetActive(true);
                            }
                            if (TempCollect.teamid != mMyTeamId)
                            {
                                mHongBaoFaParticle.SetActive(false);
                                mHongBaoFaParticle.SetActive(true);
                            }
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengBattleUI>().AddEffect(mParticlePos, TempCollect.teamid);
                            //小地图上报
                            Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAP_TIP);
                            evt1.AddParam("ID", XiaGuXianFengCfg.GetSingleton().JuDianZhanLingID);
                            // Position is sent as comma-joined "x,y,z" text; for a centre of (1.5,
                            // 0, -3) the string is "1.5,0,-3".
                            string mPosAndGongXian = mParticlePos.x + "," + mParticlePos.y + "," + mParticlePos.z;
                            evt1.AddParam("SpecialPos", mPosAndGongXian);
                            EventManager.GetSingleton().PostEvent(evt1);
                        }
                        // RECOVER: the bars are hidden and the gold effect is restarted with the
                        // same off-then-on toggle, with the yellow point back on the minimap. The
                        // indicator is hidden only while the player has not yet reached the area.
                        if (TempCollect.state == NetProto.eCollectionAreaState.RECOVER)
                        {
                            mHongParticle.SetActive(false);
                            mLanParticle.SetActive(false);
                            mJinParticle.SetActive(false);
                            mJinParticle.SetActive(true);
                            MapUI.GetInstance().Register(mJinParticle, MapUnitType.judian_yellow);
                            MapUI.GetInstance().UnRegister(mLanParticle.GetInstanceID());
                            MapUI.GetInstance().UnRegister(mHongParticle.GetInstanceID());
                            if (!mChuFaGuo)
                            {
                                mZhiShiParticle.SetActive(false);

                            }

                        }
                        // RECOVERADD changes no effects; it only re-shows the indicator under the
                        // same condition used above.
                        if (TempCollect.state == NetProto.eCollectionAreaState.RECOVERADD)
                        {
                            if (!mChuFaGuo && !mZhiShiParticle.activeSelf)
                            {
                                mZhiShiParticle.SetActive(true);

                            }
                        }
                        mCollectState = TempCollect;
                        break;
                    }
                // Only the player's own unit is sent back to the region's mBornBos when the
                // event's GUID matches it; the GUID parameter must be boxed as an int for the cast
                // to succeed.
                case EEventName.EN_RESET_TO_INITPOS:
                    {
                        int guid = (int)evt.GetParam("GUID");
                        if (myWuJiang[0] != null && guid == myWuJiang[0].GuidFromServer)
                        {
                            myWuJiang[0].SetPosition(mRegion.mBornBos);
                        }
                    }
                    break;
                // Any auto-battle toggle just keeps the player unit's AI off, so input stays the
                // only driver.
                case EEventName.EN_AUTO_BATTLE:
                    {
                        myWuJiang[0].GetAI().Enable = false;
                    }
                    break;
                // Battle start: BeginBattle runs first, then the loading screen closes and the
                // phase becomes BTPH_BATTLEING. The event is unregistered so a second EN_CAN_FIGHT
                // does not rebuild the effects. If there are start scripts, they are queued in
                // list order and run.
                case EEventName.EN_CAN_FIGHT:
                    {
                        BeginBattle();
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().Close();
                        mBattlePhase = DaZhuangPhase.BTPH_BATTLEING;
                        eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
                        if (mBeginLuaFunName.Count > 0)
                        {
                            mBeginLuaQueue = new CoroutineQueue(eventReceiver);
                            Queue<CoroutineData> cd = new Queue<CoroutineData>();
                            for (int i = 0; i < mBeginLuaFunName.Count; i++)
                            {
                                cd.Enqueue(mBeginLuaFunName[i]);
                            }
                            mBeginLuaQueue.Push(cd);
                            mBeginLuaQueue.Go();
                        }
                    }
                    break;
                // Stick movement is repackaged as EN_MOVE_CMD with both axis values and posted to
                // the main commander's own event receiver.
                case EEventName.EN_INPUT_MOVE_CMD:
                    {
                        Event cmd = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVE_CMD);
                        cmd.AddParam("rightMove", evt.GetParam("rightMove"));
                        cmd.AddParam("forwardMove", evt.GetParam("forwardMove"));
                        Singleton<EventManager>.GetSingleton().PostEvent(cmd, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                    }
                    break;
                // Using a skill sends EN_RESET_WJ_AI_STATE to the main commander's receiver.
                case EEventName.EN_PLAYER_PLAY_SKILL:
                    {
                        Event cmdEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RESET_WJ_AI_STATE);

                        Singleton<EventManager>.GetSingleton().SendEvent(cmdEvent, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                    }
                    break;
                case EEventName.EN_INPUT_STOP_MOVE_CMD:
                    {
                        Event cmd = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MOVE_CMD);
                        Singleton<EventManager>.GetSingleton().PostEvent(cmd, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                    }
                    break;
                // Attack input has three paths. While the player unit's AI is in
                // AttackPickedTarget, only non-normal skills fire, and a normal attack does
                // nothing. Otherwise a normal attack picks a target automatically. Any other skill
                // index goes straight to UseSkill, and its result becomes this handler's return
                // value.
                case EEventName.EN_INPUT_ATTACK_CMD:
                    if ((myWuJiang[0].GetAI() as AiWuJiang_1).mState == WJ_AI_STATE.AttackPickedTarget)
                    {
                        if ((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex") != EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                        {
                            return GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).UseSkill((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"));
                        }
                    }
                    else if ((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex") == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                    {
                        // With no current target, it searches first within normalSkillAutoAngle
                        // and then all around (360) at the same range, and orders an attack on the
                        // first hit. If both searches fail, nothing happens.
                        Unit target = null;
                        if (myWuJiang[0].Target == null)
                        {
                            float normalSkillAutoAngle = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoAngle;
                            float normalSkillAutoDistance = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance;
                            // The range is passed squared; for example, a normalSkillAutoDistance
                            // of 8 is passed as 64.
                            Unit t = UnitManager.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], normalSkillAutoAngle, Mathf.Pow(normalSkillAutoDistance, 2), false);
                            if (t == null)
                            {
                                t = UnitManager.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], 360, Mathf.Pow(normalSkillAutoDistance, 2), false);
                            }
                            if (t != null)
                            {
                                target = t;
                                Event attackEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                                attackEvent.AddParam("Target", target);
                                Singleton<EventManager>.GetSingleton().SendEvent(attackEvent, myWuJiang[0].eventReceiver);
                            }
                        }
                        else
                        {
                            // A current target within normalSkillAutoDistance (compared squared,
                            // with no root) is attacked again. A target further away is replaced
                            // by the result of the same two-step search.
                            float normalSkillAutoDistance = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance;
                            if ((myWuJiang[0].GetDynamicModel().GetTransform().position - myWuJiang[0].Target.GetDynamicModel().GetTransform().position).sqrMagnitude <= (normalSkillAutoDistance * normalSkillAutoDistance))
                            {
                                Event attackEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                                attackEvent.AddParam("Target", myWuJiang[0].Target);
                                Singleton<EventManager>.GetSingleton().SendEvent(attackEvent, myWuJiang[0].eventReceiver);
                            }
                            else
                            {
                                float normalSkillAutoAngle = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoAngle;
                                Unit t = UnitManager.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], normalSkillAutoAngle, Mathf.Pow(normalSkillAutoDistance, 2), false);
                                if (t == null)
                                {
                                    t = UnitManager.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], 360, Mathf.Pow(normalSkillAutoDistance, 2), false);
                                }
                                if (t != null)
                                {
                                    target = t;
                                    Event attackEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                                    attackEvent.AddParam("Target", target);
                                    Singleton<EventManager>.GetSingleton().SendEvent(attackEvent, myWuJiang[0].eventReceiver);
                                }
                            }
                        }
                    }
                    else
                    {
                        return GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).UseSkill((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"));
                    }
                    break;
                // Returns true even when UseMinJiangSkill refuses because the slot is empty or the
                // skill is on cooldown.
                case EEventName.EN_USE_MINGJIANGSKILL:
                    UseMinJiangSkill((int)evt.GetParam("minjiang"));
                    return true;
                // Map loaded: the preparation phase begins and the ready-for-fight sender is
                // registered with EN_CAN_FIGHT. Any earlier registration is removed first, so
                // repeated load events leave only one delegate.
                case EEventName.EN_MapLoadFinish:
                    {
                        ZhunbeiBattle();

                        if (-1 != m321MsgDelegateID)
                        {
                            DelegateSendNetMsgManager.GetSingleton().UnRegister(m321MsgDelegateID);
                            m321MsgDelegateID = -1;
                        }
                        m321MsgDelegateID = DelegateSendNetMsgManager.GetSingleton().Register(
                        delegate ()
                        {
                            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgIsReadyForFight, null);
                        }, null, EEventName.EN_CAN_FIGHT);
                    }
                    break;
                // Only results carrying a xiagu section open the win screen, clear the revive
                // countdown data and turn off Region.UseYaoGan; other results are ignored.
                case EEventName.EN_Battle_Result:
                    {
                        NetProto.MsgActResult endinfo = evt.GetParam("info") as NetProto.MsgActResult;
                        if (endinfo.xiagu != null)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWinUI>().Open(endinfo.xiagu);
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().ClearFuHuoCountDate();
                            Region.UseYaoGan = false;
                        }
                        break;
                    }
                // A monster revived on the server: it becomes blockable, alive and active again at
                // the message position. That position also becomes its InitPosition, and its old
                // target is cleared. Its AI runs only on the main-AI client.
                case EEventName.EN_MONSTER_REBORN:
                    {
                        NetProto.CCMsgSyncPos temp = evt.GetParam("info") as NetProto.CCMsgSyncPos;
                        Monster m = PlayState.GetUnit(temp.fighterguid) as Monster;
                        m.GetDynamicModel().SetCanBeBlocked(true);
                        m.IsDie = false;
                        Vector3 temppos = new Vector3(temp.curPos.x, temp.curPos.y, temp.curPos.z);
                        if (is_main_ai)
                        {
                            m.GetAI().Enable = true;
                        }
                        else
                        {
                            m.GetAI().Enable = false;
                        }
                        m.SetActive(true);
                        m.GetDynamicModel().SetPosition(temppos);
                        m.Target = null;
                        m.InitPosition = temppos;

                    }
                    break;
                // The main-AI role was assigned or changed. Each monster's sync component is
                // rebuilt when its AI enable flag differs from the new role or when it has none; a
                // sending monster also gets the 0.09 s interval. Then its AI flag is aligned with
                // the role.
                case EEventName.EN_REALTIMEClientIsMainAI:
                    {
                        is_main_ai = Convert.ToBoolean(evt.GetParam("is_main_ai"));

                        var monstertables = UnitManager.GetSingleton().unitListByFighterGuid;
                        foreach (var pair in monstertables)
                        {
                            if (pair.Value.GetType() == UnitType.UT_Monster)
                            {
                                Unit unit = pair.Value;
                                if (unit != null)
                                {
                                    if (unit.GetAI().Enable != is_main_ai || (unit as Monster).RealPVPsyncComponent == null)
                                    {
                                        (unit as Monster).SetPVPSyncComponent(is_main_ai ? RealPVPSynchronousComponent.ESynchronousType.EST_SEND : RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                                        if (is_main_ai)
                                        {
                                            (unit as Monster).RealPVPsyncComponent.SetSynchronousTimeDelta(0.09f);
                                        }
                                    }

                                    if (unit.GetAI().Enable != is_main_ai)
                                    {
                                        unit.GetAI().Enable = is_main_ai;
                                    }
                                }
                            }
                        }

                        // Robot units always get their sync direction and AI flag reset. On the
                        // main-AI client, robots already on EAI_10 are put into S_ex_run and have
                        // their objectives reset and refreshed, so they start from fresh goals.
                        for (int i = 0; i < teamWuJiangs.Count; i++)
                        {
                            if (teamWuJiangs[i].mIsRobotWuJiang)
                            {
                                teamWuJiangs[i].SetPVPSyncComponent(is_main_ai ? RealPVPSynchronousComponent.ESynchronousType.EST_SEND : RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                                teamWuJiangs[i].GetAI().Enable = is_main_ai;
                                if (is_main_ai)
                                {
                                    if (teamWuJiangs[i].GetAI().Type() == EAiType.EAI_10)
                                    {
                                        teamWuJiangs[i].ChangeState((int)BehitState.S_ex_run, null, true);
                                        (teamWuJiangs[i].GetAI() as AiWuJiang_10).ResetMuBiao();
                                        (teamWuJiangs[i].GetAI() as AiWuJiang_10).ReFreshMuBiao();
                                    }
                                }
                            }
                        }
                    }
                    break;
                // Stops heartbeats for good; see StopHeartBeat.
                case EEventName.EN_STOP_MAINAIHEART:
                    {
                        StopHeartBeat = true;
                        break;
                    }
                // A non-summoned monster died and is removed from the battle UI. EN_DATAQI_2 dying
                // makes team 0 the winner, and EN_DATAQI_1 makes team 1 the winner. Both call
                // StopBattle, which unregisters this event, so later deaths cannot change the
                // winner.
                case EEventName.EN_MONSTER_DIED:   //输赢判断
                    Monster monsterdie = evt.GetParam("DeathUnit") as Monster;
                    if(!monsterdie.mIsSummon)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengBattleUI>().DeleteMonster(monsterdie);
                        if (monsterdie.mGKGlobalID == (int)XiaGuXianFengCfg.GK.EN_DATAQI_2)
                        {
                            Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
                            StopBattle();
                            mWinTeamID = 0;
                        }
                        if (monsterdie.mGKGlobalID == (int)XiaGuXianFengCfg.GK.EN_DATAQI_1)
                        {
                            Singleton<RegionBackGroundMusic>.GetSingleton().StopSceneMusic();
                            StopBattle();
                            mWinTeamID = 1;
                        }
                        // A capture-point monster died: team 1 with the blue one, or team 0 with
                        // the red one, gets string 100014, and the opposite team gets 100015.
                        if (monsterdie.mGKGlobalID == (int)XiaGuXianFengCfg.GK.EN_JUDIAN_BLUE)
                        {
                            if (mMyTeamId == 1)
                            {
                                Event aevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MUBIAOTIPS_MSG);
                                aevt.AddParam("Value", StrTable.getStr(100014));
                                aevt.AddParam("PosIndex", "up");
                                Singleton<EventManager>.GetSingleton().PostEvent(aevt);
                            }
                            if (mMyTeamId == 0)
                            {
                                Event bevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MUBIAOTIPS_MSG);
                                bevt.AddParam("Value", StrTable.getStr(100015));
                                bevt.AddParam("PosIndex", "up");
                                Singleton<EventManager>.GetSingleton().PostEvent(bevt);
                            }

                        }
                        if (monsterdie.mGKGlobalID == (int)XiaGuXianFengCfg.GK.EN_JUDIAN_RED)
                        {
                            if (mMyTeamId == 0)
                            {
                                Event cevt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MUBIAOTIPS_MSG);
                                cevt.AddParam("Value", StrTable.getStr(100014));
                                cevt.AddParam("PosIndex", "up");
                                Singleton<EventManager>.GetSingleton().PostEvent(cevt);
                            }
                            if (mMyTeamId == 1)
                            {
                                Event devt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MUBIAOTIPS_MSG);
                                devt.AddParam("Value", StrTable.getStr(100015));
                                devt.AddParam("PosIndex", "up");
                                Singleton<EventManager>.GetSingleton().PostEvent(devt);
                            }
                        }

                        //小地图死亡上报
                        if (monsterdie.Attribute.mMonsterProperty.OriName == XiaGuXianFengCfg.GetSingleton().bossStrName)
                        {

                            Event evtdashaqi = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAP_TIP);
                            evtdashaqi.AddParam("ID", XiaGuXianFengCfg.GetSingleton().dashaqiDieID);
                            evtdashaqi.AddParam("MapUnitKey", monsterdie.GetDynamicModel().GetGameObject().GetInstanceID());
                            EventManager.GetSingleton().PostEvent(evtdashaqi);
                        }
                    }
                    break;
                // A player left. That player is found by TargetGuid in the match list. For each
                // non-zero mEmWuJiang entry, the unit matching WuJiangData[0]'s fighter guid in
                // teamWuJiangs is reset to idle and made a robot on EAI_10, running only on the
                // main-AI client. The player is then flagged as a robot player.
                case EEventName.EN_DELET_FIGHTER:
                    {
                        int playerid = (evt.GetParam("info") as NetProto.MsgDeleteFighter).playerid;  //后进队伍退出
                        for (int i = 0; i < MatchPlayerManager.GetSingleton().mPlayers.Count; i++)
                        {
                            if (playerid == MatchPlayerManager.GetSingleton().mPlayers[i].TargetGuid)
                            {
                                for (int m = 0; m < MatchPlayerManager.GetSingleton().mPlayers[i].mEnBattle.mEmWuJiang.Length; ++m)
                                {
                                    if (MatchPlayerManager.GetSingleton().mPlayers[i].mEnBattle.mEmWuJiang[m] != 0)
                                    {
                                        int wujiangguid = MatchPlayerManager.GetSingleton().mPlayers[i].WuJiangData[0].mFighterGuid;
                                        var gettempunitlist = UnitManager.GetSingleton().GetAllUnits();
                                        int localid = 0;
                                        foreach (var onepair in gettempunitlist)
                                        {
                                            if (wujiangguid != 0 && wujiangguid == onepair.Value.mGuidFromServer)
                                            {
                                                localid = onepair.Key;
                                            }
                                        }
                                        for (int t = 0; t < teamWuJiangs.Count; t++)
                                        {
                                            if (teamWuJiangs[t].mGuidFromServer == wujiangguid)
                                            {
                                                teamWuJiangs[t].ResetToIdle();
                                                teamWuJiangs[t].mIsRobotWuJiang = true;

                                                teamWuJiangs[t].SetPVPSyncComponent(is_main_ai ? RealPVPSynchronousComponent.ESynchronousType.EST_SEND : RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                                                teamWuJiangs[t].ChangeAI(EAiType.EAI_10);
                                                teamWuJiangs[t].GetAI().Enable = is_main_ai;
                                            }
                                        }
                                    }
                                }
                                MatchPlayerManager.GetSingleton().mPlayers[i].mIsRobotPlayer = true;
                            }
                        }
                    }
                    break;
            }
            return true;
        }

        /// <summary>
        /// Uses a named-general skill for the 1-based slot index: index 1 uses myWuJiang[0]. It
        /// returns false without acting when the slot is empty or the skill is on cooldown.
        /// Otherwise it sends EN_ENTER_MINGJIANG to that unit, calls GetSkill for the skill, and
        /// returns true.
        /// </summary>
        public bool UseMinJiangSkill(int index)
        {
            if (myWuJiang[index - 1] == null || myWuJiang[index - 1].IsSkillCD(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG))
            {
                return false;
            }

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENTER_MINGJIANG);
            Singleton<EventManager>.GetSingleton().SendEvent(evt, myWuJiang[index - 1].eventReceiver);

            myWuJiang[index - 1].GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);

            return true;
        }

        /// <summary>
        /// Per-frame tick. Heartbeats run in every phase unless stopped. Phase work stops at
        /// BTPH_WAITSERVER and later. BTPH_ZHIDAN counts down to the result message. BTPH_BATTLEING
        /// updates target selection, the indicator, the picked-target effect, capture progress and
        /// map visibility.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            if (!StopHeartBeat)
            {
                mRealTimeTimeDelat += Time.unscaledDeltaTime;
                // Sends a heartbeat after more than one second of real time. The timestamp is
                // milliseconds between now and 1970-01-01 converted to local time. fps is
                // multiplied by 1000 and truncated, so 59.5 fps is sent as 59500.
                if (mRealTimeTimeDelat > 1.0f)
                {
                    var heartmsg = new NetProto.MsgClientSpecialHeartHeat();
                    DateTime currentTime = new DateTime(1970, 1, 1);
                    currentTime = TimeZone.CurrentTimeZone.ToLocalTime(currentTime);
                    heartmsg.time_stamp = (long)((DateTime.Now - currentTime).TotalSeconds * 1000);
                    heartmsg.fps = (long)(ShowFps.fps * 1000);
                    NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgMultiFBHeartBeat, heartmsg);
                    mRealTimeTimeDelat = 0;
                }
            }
            if (mBattlePhase >= DaZhuangPhase.BTPH_WAITSERVER)
            {
                return;
            }

            // After StopBattle, two unscaled seconds pass before the result with mWinTeamID is
            // sent. The phase then moves to BTPH_WAITSERVER, so the early return above keeps it
            // from being sent twice.
            if (mBattlePhase == DaZhuangPhase.BTPH_ZHIDAN)
            {
                showZhiDanTimeLong -= Time.unscaledDeltaTime;
                if (showZhiDanTimeLong <= 0)
                {
                    NetProto.MsgActResult endinfo = new NetProto.MsgActResult();
                    endinfo.act_type = NetProto.eActType.AT_BATTLE_XIAGU;
                    endinfo.xiagu = new NetProto.MsgXiaGuResult();
                    endinfo.xiagu.winteamid = mWinTeamID;
                    NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_MSG_RESULT, endinfo);

                    mBattlePhase = DaZhuangPhase.BTPH_WAITSERVER;
                }


            }
            if (mBattlePhase == DaZhuangPhase.BTPH_BATTLEING)
            {
                mSelectTargetComponet.Update();
                if (myWuJiang[0] != null)
                {
                    // The first time the player unit is inside the capture radius while the
                    // indicator is visible, the five-second hide timer starts and mChuFaGuo
                    // latches. Squared values are compared: a radius of 5 tests against 25.
                    if (mZhiShiParticle.activeSelf && mChuFaGuo == false)
                    {
                        float tempDistance1 = mParticleBanJing * mParticleBanJing;
                        if ((myWuJiang[0].GetPosition() - mParticlePos).sqrMagnitude < tempDistance1)
                        {
                            mCanDeleteZhiShi = true;
                            mChuFaGuo = true;
                        }
                    }
                }
                // The indicator is hidden once at least five unscaled seconds have passed since
                // the player first entered the area.
                if (mCanDeleteZhiShi)
                {
                    mDeleteZhiShiTime += Time.unscaledDeltaTime;
                    if (mDeleteZhiShiTime >= 5.0f)
                    {
                        mZhiShiParticle.SetActive(false);
                        mCanDeleteZhiShi = false;
                    }
                }

                // A dead target is cleared and the picked-target marker removed, so the check
                // below only sees living targets.
                if (GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target != null && GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target.IsDie)
                {
                    mLastTargetUnit = null;
                    GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target = null;
                    FxEffectManager.Instance().BattlefieldAttachPickedEffect(null);
                }

                // The picked-target marker follows a living target only while it is within
                // normalSkillAutoDistance; beyond that the marker is moved to the origin and
                // detached.
                if (GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target != null && !GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target.IsDie)
                {
                    Vector3 myPos = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).GetPosition();
                    Vector3 target = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Target.GetPosition();
                    if (Vector3.Distance(myPos, target) > Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance)
                    {
                        FxEffectManager.Instance().AttachPickedEffectToPos(Vector3.zero);
                        FxEffectManager.Instance().BattlefieldAttachPickedEffect(null);
                    }
                    else
                    {
                        FxEffectManager.Instance().BattlefieldAttachPickedEffect(myWuJiang[0].Target.GetDynamicModel().GetGameObject());
                    }
                }

                // Between server messages the bar of the capturing side moves in steps of just
                // over 0.1 s. ACTIVE adds 0.12 / mZhanLingTime and PASSIVEADD subtracts 0.12 /
                // mHuiFuTime, with the result clamped to 0..1. For example, with 20 and 10 each
                // step is +0.006 or -0.012. Blue is used when mCollectState's team is the local
                // team, red otherwise.
                if (mCollectState != null)
                {
                    if (mCollectState.teamid == mMyTeamId)
                    {
                        if (mCollectState.state == NetProto.eCollectionAreaState.ACTIVE)
                        {
                            mTime += Time.unscaledDeltaTime;
                            if (mTime > 0.1f)
                            {
                                mValue += 0.12f / mZhanLingTime;
                                if (mValue > 1)
                                {
                                    mValue = 1;
                                }
                                // Playing the clip at normalized time mValue with animator speed 0
                                // shows the bar frozen at that fraction of the clip.
                                mLanAnimator.Play("eff_hx_scenes_jindutiao_lanse", 0, mValue);
                                mTime = 0;
                            }
                        }
                        if (mCollectState.state == NetProto.eCollectionAreaState.PASSIVEADD)
                        {
                            mTime += Time.unscaledDeltaTime;
                            if (mTime > 0.1f)
                            {
                                mValue -= 0.12f / mHuiFuTime;
                                if (mValue < 0)
                                {
                                    mValue = 0;
                                }
                                mLanAnimator.Play("eff_hx_scenes_jindutiao_lanse", 0, mValue);
                                mTime = 0;
                            }
                        }
                    }
                    if (mCollectState.teamid != mMyTeamId)
                    {
                        if (mCollectState.state == NetProto.eCollectionAreaState.ACTIVE)
                        {
                            mTime += Time.unscaledDeltaTime;
                            if (mTime > 0.1f)
                            {
                                mValue += 0.12f / mZhanLingTime;
                                if (mValue > 1)
                                {
                                    mValue = 1;
                                }
                                mHongAnimator.Play("eff_hx_scenes_jindutiao_hongse", 0, mValue);
                                mTime = 0;
                            }

                        }
                        if (mCollectState.state == NetProto.eCollectionAreaState.PASSIVEADD)
                        {
                            mTime += Time.unscaledDeltaTime;
                            if (mTime > 0.1f)
                            {
                                mValue -= 0.12f / mHuiFuTime;
                                if (mValue < 0)
                                {
                                    mValue = 0;
                                }
                                mHongAnimator.Play("eff_hx_scenes_jindutiao_hongse", 0, mValue);
                                mTime = 0;
                            }

                        }
                    }
                }

                // About once per second each team unit's map icon is shown or hidden, through
                // YinChangUnit, depending on whether its current HP is above zero.
                time += Time.unscaledDeltaTime;
                if (time >= 1.0f)
                {
                    for (int i = 0; i < teamWuJiangs.Count; i++)
                    {
                        if (teamWuJiangs[i].Attribute.mCurHp <= 0)
                        {
                            MapUI.GetInstance().YinChangUnit(teamWuJiangs[i].GetDynamicModel().GetGameObject(), false);
                        }
                        else
                        {
                            MapUI.GetInstance().YinChangUnit(teamWuJiangs[i].GetDynamicModel().GetGameObject(), true);
                        }
                    }
                    time -= 1.0f;
                }
                return;
            }
        }

        /// <summary>
        /// Battle phases in the order they are used: ZHUNBEI after map load, BATTLEING after
        /// EN_CAN_FIGHT, ZHIDAN after StopBattle, WAITSERVER after the result is sent. Update
        /// relies on this order in its &gt;= BTPH_WAITSERVER check.
        /// </summary>
        public enum DaZhuangPhase
        {
            BTPH_NONE,
            BTPH_ZHUNBEI,    //准备状态
            BTPH_BATTLEING,  //战斗状态
            BTPH_ZHIDAN,     //结束
            BTPH_WAITSERVER, //等待服务器返回数据
            BTPH_END,        //彻底结束
        };
    }
}
