using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using PublicEnum;

namespace PridaTec
{
    /// <summary>
    /// 副本战斗控制器
    /// </summary>
    public class BattleController:BaseController
    {
        #region 结束
        /// <summary>
        /// Built in the constructor from the region's finish-type entries. Update polls it every
        /// frame, and its mFinishState gates the rest of Update, scene picks and the leaver
        /// handling. Exit destroys it and sets it to null.
        /// </summary>
        public BattleFinish mBattleFinish;
        /// <summary>
        /// Latch so BattleEnd runs once: Update sets it right after the first call made while
        /// mFinishState is FinishEnd, and nothing resets it.
        /// </summary>
        private bool mBattleFinishPost = false;
        #endregion

        /// <summary>
        /// Chosen in the constructor: PVECameraModel when Region.UseJJCCamera is false,
        /// PVECameraModel2 otherwise. Code that casts it to PVECameraModel does so only under the
        /// same !UseJJCCamera check.
        /// </summary>
        private PVECameraModelBase mPVECameraModel;

        /// <summary>
        /// True between PauseController(true) and PauseController(false). While set, Update still
        /// ticks the blink, JiHuo, camera and target-selection modules but stops before the
        /// all-dead swap check and reserve regeneration.
        /// </summary>
        private bool mControllerPaused = false;

        /// <summary>
        /// When false, OnEvent returns false at once without calling the base handler, so the
        /// controller ignores every event, including the start-up chain.
        /// </summary>
        public bool mEnable = true;

        /// <summary>
        /// AI Enable flags of the fielded units captured by PauseController(true), keyed by unit,
        /// so resuming puts each unit back as it was instead of forcing AI on.
        /// </summary>
        private Dictionary<WuJiang, bool> mAllWujiangAIStateBeforePause = new Dictionary<WuJiang, bool>();

        /// <summary>
        /// Static, so every controller instance shares it; BattleEnd passes it to the team win
        /// screen, and Exit sets it to null.
        /// </summary>
        public static CCSMsgTeamFBInfo mCCSMsgTeamFBInfo;

        public BlinkModule mBlinkModule;

        public JiHuoModule mJiHuoModule;

        #region 迁入剧情阶段
        /// <summary>
        /// Assigned from region.mEnterLuaFunName, so it is the region's own list object;
        /// PreBeginFight queues its entries and Exit clears it.
        /// </summary>
        private List<CoroutineData> mEnterLuaFunName;
        private CoroutineQueue mEnterLuaQueue;
        /// <summary>
        /// Frame countdown for closing the loading UI: PreBeginFight sets it to 3 and Update
        /// decrements it while it is positive, acting when it reaches 0; 0 means idle.
        /// </summary>
        private int mNeedCloseLoadingUI = 0;
        /// <summary>
        /// Set only at the end of EndBeingFight and never reset.
        /// </summary>
        public bool mEndBeginFight = false;
        #endregion

        //保存玩家手动操作前的auto状态，用于换人之后作为新指挥的auto状态
        private bool mOldAutoBattleEnable;

        /// <summary>
        /// Units of other players in a team battle. Robot-owned entries get their sync and AI
        /// settings from EN_CAN_FIGHT and EN_REALTIMEClientIsMainAI, EN_DELET_FIGHTER removes a
        /// leaver's unit, and GetWuJiangByIndex searches it by TargetGuid.
        /// </summary>
        public List<WuJiang> teamWuJiang = new List<WuJiang>();

        /// <summary>
        /// Id of the DelegateSendNetMsgManager registration that sends the ready-for-fight message;
        /// -1 means none. The prompt-close handler drops an old one before registering again, and
        /// Exit drops any left.
        /// </summary>
        private int ReadyToFightDelegateID = -1;

        /// <summary>
        /// Ids of the pending add and remove speed-buff requests in server-driven real PVP; -1
        /// means no request of that kind is pending, which lets SpeedBuff register at most one of
        /// each at a time.
        /// </summary>
        private int mTeamAddSpeedBuffMsgID = -1, mTeamRemoveSpeedBuffMsgID = -1;

        /// <summary>
        /// -1 while the automatic swap is idle; otherwise the seconds counted since Update first
        /// saw every fielded unit dead while a reserve still lived.
        /// </summary>
        public float mAllDeadChangeWJDelayTime = -1;

        public List<Buff> mSpeedBuff = new List<Buff>();

        /// <summary>
        /// Chooses the all-dead rule in Update: when true only slot 0 dying counts; when false,
        /// slots 0–2 must all be dead or empty. The constructor sets it to false.
        /// </summary>
        private bool mNeedAutoChangeWJ = true;

        //引导时前往特定点才能选取的点
        private Vector3 mGuidePos = Vector3.zero;

        //引导时前往特定点点的选取半径
        private float mGuideRadius = -1;

        /// <summary>
        /// 引导延时
        /// </summary>
        private float mGuideDelayTime;

        /// <summary>
        /// 引导延时
        /// </summary>
        private float mGuideDelayDeltaTime;

        /// <summary>
        /// The instance returned by AddComponent, kept so Update can tick it directly.
        /// </summary>
        public SelectTargetComponet mSelectTargetComponet;


        /// <summary>
        /// Seconds counted toward the next 3-second reserve HP tick in BackUpRestore; the part past
        /// 3 carries over.
        /// </summary>
        private float mHpDeltaTime;

        //联机时机器人真气管理
        List<RobotMatchPlayerEngryModule> mRobotMPEngry = new List<RobotMatchPlayerEngryModule>();

        #region 基本
        /// <summary>
        /// myWjs must have at least as many entries as myWuJiang, and slot 0 must hold a unit,
        /// because slot 0 is used without a null check. Steps run in order: fill and compact the
        /// slots, assign formation jobs and AI, register events, build the finish module, camera,
        /// blink and JiHuo modules, apply the speed buffs, turn off pick colliders, then add the
        /// components.
        /// </summary>
        public BattleController(Region region, WuJiang[] myWjs, bool isTeam):base(region)
        {
            mBattleUI = NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleUI>();

            // Auto-battle setting at entry; EN_AUTO_BATTLE overwrites it, and in team battles Exit
            // writes it back to the player.
            mOldAutoBattleEnable=PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;

            for (int i = 0; i < myWuJiang.Length; i++)
            {
                this.myWuJiang[i] = myWjs[i];
            }

            // Compacts the reserves: RequestChangeWJ and ChangeMyPioneer always swap with slot 3,
            // so a lone reserve in slot 4 is moved down. For example [A,B,C,null,E] becomes
            // [A,B,C,E,null].
            if (myWuJiang[3] == null && myWuJiang[4] != null)
            {
                myWuJiang[3] = myWuJiang[4];
                myWuJiang[4] = null;
            }

            // Formation jobs follow the slot index: slot 0 gets job 0, slots 1–2 jobs 1–2, and the
            // reserves get jobs 3–4 in the loop below.
            myWuJiang[0].setFormationJobOnBattle(0);
            for (int i = 1; i <= 2; i++)
            {
                if (myWuJiang[i] != null)
                {
                    myWuJiang[i].setFormationJobOnBattle(i);

                    if (Region.UseYaoGan)
                    {
                        (myWuJiang[i].ChangeAI(EAiType.EAI_3) as AiWuJiang_3).Build(GetMyWuJiang(eFormationJob.EFJ_MainCommander));
                    }
                }
            }

            for (int i = 3; i <= 4; i++)
            {
                if (myWuJiang[i] != null)
                {
                    myWuJiang[i].setFormationJobOnBattle(i);
                }
            }

            // Head icons are set here only when UseYaoGan is false.
            if (!Region.UseYaoGan)
            {
                for (int i = 0; i < myWuJiang.Length; i++)
                {
                    if (myWuJiang[i] != null)
                    {
                        myWuJiang[i]._headHp.SetHeadIcon(myWuJiang[i].WuJiangInfo.WuJiangCfg.uSmallHeadAtalsName, myWuJiang[i].WuJiangInfo.WuJiangCfg.uSmallHeadSpriteName,true);
                    }
                }
            }

            this.IsTeam = isTeam;

            // All of these arrive through OnEvent. EN_CAN_FIGHT and EN_MapLoadFinish are also
            // unregistered by their own handlers, so each acts once.
            eventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_MOVE_SPECIAL_POS);

            eventReceiver.RegisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            eventReceiver.RegisterEvent(EEventName.EN_AUTO_BATTLE);
            eventReceiver.RegisterEvent(EEventName.EN_AUTO_CAST_SPELL);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            eventReceiver.RegisterEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
            eventReceiver.RegisterEvent(EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE);

            eventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);
            eventReceiver.RegisterEvent(EEventName.EN_CREATE_ASSIST_WUJIANG);
            eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.RegisterEvent(EEventName.EN_REGIONMONSTER_CREATE);


            eventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);
            eventReceiver.RegisterEvent(EEventName.EN_REALTIMEClientIsMainAI);
            eventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_ENTER);
            eventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_EXIT);

            eventReceiver.RegisterEvent(EEventName.EN_PORTAL_ENTER);
            eventReceiver.RegisterEvent(EEventName.EN_PORTAL_EXIT);

            eventReceiver.RegisterEvent(EEventName.EN_UI_PVEPVPTypePromptUI_CLOSE);
            eventReceiver.RegisterEvent(EEventName.EN_LOADING_UI_CONTINUE_ONCLICK);

            eventReceiver.RegisterEvent(EEventName.EN_DELET_FIGHTER);

            eventReceiver.RegisterEvent(EEventName.EN_TUI_SONG_INFO);

            eventReceiver.RegisterEvent(EEventName.EN_Battle_Pre_Finish);

            // The commander-marker effect goes on the main commander's model; ChangeMyPioneer
            // moves it on a swap, and BattleEnd and Exit detach it.
            FxEffectManager.Instance().AttachCommanderEffectToGameObj(GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetDynamicModel().GetGameObject());

            // AutoCastSpell is on whenever UseYaoGan is false; otherwise it follows the player's
            // setting.
            GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetAI().SetParam("AutoCastSpell", PlayState.mainPlayer.mCompleteMember.AutoCastSpellEnable||!Region.UseYaoGan);

            // The commander's AI stays off until EndBeingFight enables it from the auto-battle
            // rule.
            GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetAI().Enable = false;

            mBattleFinish = new BattleFinish(this);

            // Every finish type the region lists is registered with its win flag and parameter; an
            // entry whose id has no FinishTypeProperty is skipped.
            for (int i = 0; i < region.mFinishTypeInfos.Count; i++)
            {
                FinishTypeInfo _FinishTypeInfo = region.mFinishTypeInfos[i];
                FinishTypeProperty _FinishTypeProperty = GuanKaTypePropertyMgr.GetSingleton().GetFinishTypeProperty(_FinishTypeInfo.mID);
                if (_FinishTypeProperty != null)
                {
                    mBattleFinish.RegisterFinishModule(_FinishTypeProperty.mFinishType, _FinishTypeInfo.mWin, _FinishTypeInfo.mParam);
                }
            }

            // Only the PVECameraModel branch starts single tracking on the commander here.
            if (!Region.UseJJCCamera)
            {
                mPVECameraModel = new PVECameraModel(this);
                (mPVECameraModel as PVECameraModel).ReturnSingleTrackNoDieWJ(GetMyWuJiang(eFormationJob.EFJ_MainCommander));
            }
            else
            {
                mPVECameraModel = new PVECameraModel2(this);
            }
            mBlinkModule = new BlinkModule(this);

            if (!isTeam)
            {
                // The JiHuo module exists only outside team battles; Exit and DoJiHuo check it for
                // null.
                mJiHuoModule = new JiHuoModule(this);
            }

            // SpeedBuff(true) applies the stage speed buff only when no region area is in ENTER
            // state; SpeedBuff2 applies its buff with no area check. Both become network requests
            // when IsServerRealPVP is set.
            SpeedBuff(true);
            SpeedBuff2();

            Singleton<StateTriggerMgr>.GetSingleton().Enter();

            //屏蔽出战武将碰撞层
            for (int i = 0; i < myWuJiang.Length; i++)
            {
                if (myWuJiang[i] != null)
                {
                    // The PickCollider child stays inactive for the whole battle and Exit
                    // reactivates it; a model without that child is skipped. Teammates get the
                    // same treatment below.
                    Transform PickCollider = myWuJiang[i].GetDynamicModel().GetGameObject().transform.FindChild("PickCollider");
                    if (null != PickCollider)
                    {
                        PickCollider.gameObject.SetActive(false);
                    }

                    UIProgressBar _UIProgressBar = (myWuJiang[i]._headHp.HeadHpSilder as UIProgressBar);
                    UISprite _UISprite = _UIProgressBar.foregroundWidget as UISprite;

                    // Every slot other than 0 gets a follower AI built on slot 0, reserves
                    // included, and a different bar sprite from slot 0; only slot 0 can show the
                    // commander icon, and only outside team battles.
                    if (i != 0)
                    {
                        (myWuJiang[i].ChangeAI(EAiType.EAI_3) as AiWuJiang_3).Build(myWuJiang[0]);
                        _UISprite.spriteName = "ZDJM_xuetiao_lan";
                        myWuJiang[i]._headHp.ShowMainCommanderIcon(false);
                    }
                    else
                    {
                        myWuJiang[i]._headHp.ShowMainCommanderIcon(!IsTeam);
                        _UISprite.spriteName = "ZDJM_xuetiao_lv";
                    }
                }
            }

            //屏蔽队友碰撞层
            for (int i = 0; i < teamWuJiang.Count; i++)
            {
                if (teamWuJiang[i] != null)
                {
                    Transform PickCollider = teamWuJiang[i].GetDynamicModel().GetGameObject().transform.FindChild("PickCollider");
                    if (null != PickCollider)
                    {
                        PickCollider.gameObject.SetActive(false);
                    }
                }
            }

            mEnterLuaFunName = region.mEnterLuaFunName;

            // Scene-effect blank and time control is on only outside team battles; Exit turns it
            // back on.
            SceneEffectManager.mEnableBlankAndTimeControl = !isTeam;

            // From here on, Update's all-dead check needs slots 0–2 all dead or empty, not just
            // slot 0.
            mNeedAutoChangeWJ = false;
            //必须放在此处，出生过程中不能换人
            AddComponent<SwitchMainCommanderComponent>(new SwitchMainCommanderComponent(this, !IsTeam && Region.UseJJCCamera));
            AddComponent<MoveMainCommanderComponent>(new MoveMainCommanderComponent(this));
            // The SwitchMainCommanderComponent flag is true only for a non-team battle using the
            // JJC camera. Exit fetches all three components back by type to destroy them.
            mSelectTargetComponet = AddComponent<SelectTargetComponet>(new SelectTargetComponet(this));

            // One robot energy module per matched player; Update ticks them only while this client
            // is the region's main AI.
            if (IsTeam)
            {
                for (int i = 0; i < MatchPlayerManager.GetSingleton().mPlayers.Count; ++i)
                {
                    MatchPlayer player = MatchPlayerManager.GetSingleton().mPlayers[i];
                    mRobotMPEngry.Add(new RobotMatchPlayerEngryModule(player));
                }
            }
        }

        /// <summary>
        /// Undoes the constructor's setup: reactivates PickCollider children, detaches the
        /// commander effect, unregisters every event, destroys the modules and components, restores
        /// shared flags, then calls base.Exit last. It sets mBattleFinish and mPVECameraModel to
        /// null after destroying them, so it can run only once per controller.
        /// </summary>
        public override void Exit()
        {
            //取消屏蔽出战武将碰撞层
            for (int i = 0; i < myWuJiang.Length; i++)
            {
                if (myWuJiang[i] != null)
                {
                    Transform PickCollider = myWuJiang[i].GetDynamicModel().GetGameObject().transform.FindChild("PickCollider");
                    if (null != PickCollider)
                    {
                        PickCollider.gameObject.SetActive(true);
                    }
                }
            }

            //取消屏蔽出战武将碰撞层
            for (int i = 0; i < teamWuJiang.Count; i++)
            {
                if (teamWuJiang[i] != null)
                {
                    Transform PickCollider = teamWuJiang[i].GetDynamicModel().GetGameObject().transform.FindChild("PickCollider");
                    if (null != PickCollider)
                    {
                        PickCollider.gameObject.SetActive(true);
                    }
                }
            }

            FxEffectManager.Instance().DetachCommanderEffectToGameObj();

            #region 事件取消
            eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_MOVE_SPECIAL_POS);

            eventReceiver.UnregisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            eventReceiver.UnregisterEvent(EEventName.EN_AUTO_BATTLE);
            eventReceiver.UnregisterEvent(EEventName.EN_AUTO_CAST_SPELL);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            eventReceiver.UnregisterEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
            eventReceiver.UnregisterEvent(EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE);

            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);
            eventReceiver.UnregisterEvent(EEventName.EN_CREATE_ASSIST_WUJIANG);
            eventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.UnregisterEvent(EEventName.EN_REGIONMONSTER_CREATE);

            eventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);
            eventReceiver.UnregisterEvent(EEventName.EN_REALTIMEClientIsMainAI);
            eventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_ENTER);
            eventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_EXIT);

            eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_ENTER);
            eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_EXIT);

            eventReceiver.UnregisterEvent(EEventName.EN_UI_PVEPVPTypePromptUI_CLOSE);
            eventReceiver.UnregisterEvent(EEventName.EN_LOADING_UI_CONTINUE_ONCLICK);

            eventReceiver.UnregisterEvent(EEventName.EN_DELET_FIGHTER);

            eventReceiver.UnregisterEvent(EEventName.EN_TUI_SONG_INFO);

            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Pre_Finish);
            #endregion

            // Clears the damage statistics gathered by the two damage-update handlers in OnEvent.
            listBattleTongJi.Clear();

            mBattleFinish.Destory();
            mBattleFinish = null;

            mPVECameraModel.Destory();
            mPVECameraModel = null;

            mBlinkModule.Destory();
            if (mJiHuoModule != null)
            {
                mJiHuoModule.Destory();
            }

            mAllWujiangAIStateBeforePause.Clear();

            teamWuJiang.Clear();

            // Cleared because the field is static and would otherwise carry into the next battle.
            mCCSMsgTeamFBInfo = null;

            // Drops a ready-for-fight registration that is still waiting for EN_CAN_FIGHT.
            if (-1 != ReadyToFightDelegateID)
            {
                DelegateSendNetMsgManager.GetSingleton().UnRegister(ReadyToFightDelegateID);
                ReadyToFightDelegateID = -1;
            }
            mEnterLuaFunName.Clear();
            mEnterLuaQueue = null;

            SceneEffectManager.mEnableBlankAndTimeControl = true;

            // Only team battles write the saved auto-battle flag back to the player.
            if (IsTeam)
            {
                //联机战斗结束恢复指挥武将auto状态
                PlayState.mainPlayer.mCompleteMember.AutoBattleEnable = mOldAutoBattleEnable;
            }

            GetComponent<MoveMainCommanderComponent>().Destory();
            GetComponent<SwitchMainCommanderComponent>().Destroy();
            GetComponent<SelectTargetComponet>().Destroy();

            base.Exit();
        }

        #region 类型
        /// <summary>
        /// 得到类型
        /// </summary>
        /// <returns>副本战斗</returns>
        public override BattleType GetType()
        {
            return BattleType.BTTYPE_PVE;
        }
        #endregion

        /// <summary>
        /// Asks to swap the fielded unit whose server guid is wjGuid with reserve slot 3. Nothing
        /// happens if no fielded slot matches or slot 3 is empty. In server-driven real PVP the
        /// request only goes to the server and the swap happens when the reply reaches
        /// DoChangePioneer; otherwise ChangeMyPioneer applies the same message at once.
        /// </summary>
        public void RequestChangeWJ(int wjGuid)
        {
            WuJiang pBackup = null;

            // Only fielded slots 0–2 are searched; if two matched, the later slot would win.
            for (int i = 0; i < 3; i++)
            {
                if (myWuJiang[i] != null && myWuJiang[i].GuidFromServer == wjGuid)
                {
                    pBackup = myWuJiang[i];
                }
            }

            if (pBackup != null && myWuJiang[3] != null)
            {

                MsgChangeWJNew wjData = new MsgChangeWJNew();
                wjData.player_guid = (uint)PlayState.mainPlayer.Attribute.mGuid;
                wjData.commander = new CCMsgChangeWJInfo();
                // commander carries the unit going off and backup the reserve in slot 3 coming on;
                // ChangeMyPioneer checks both guids against the slots as they are when the message
                // is applied.
                wjData.commander.wj = Skill.FillMessageData(pBackup);
                wjData.backup = new CCMsgChangeWJInfo();
                wjData.backup.wj = Skill.FillMessageData(myWuJiang[3]);

                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgChangeWuJiangNew, wjData);
                }
                else
                {
                    ChangeMyPioneer(wjData);
                }
            }
        }

        /// <summary>
        /// 计算出战武将出场位置
        /// </summary>
        /// <param name="up"></param>
        /// <param name="down"></param>
        /// <returns></returns>
        public Vector3 CalculateChangeWJPos(WuJiang up, WuJiang down, WuJiang mainCommandor)
        {
            // Picks where the incoming unit up appears, from the attack-range type of up, of the
            // outgoing unit down and of the commander. A HAR_JinChen up takes down's spot, or a
            // random point around the commander (range arguments 2 and 4) when down is missing or
            // dead.
            if (up.WuJiangInfo.WuJiangCfg.mAttackRange == HeroAttackRange.HAR_JinChen)
            {
                Vector3 pos = Vector3.zero;

                //使用出战武将位置出场
                if (down == null || down.IsInDead == true)
                {
                    CommonUtils.GetAroundRandomPos(mainCommandor.GetPosition(), mainCommandor.GetPosition(), ref pos, 2, 4, 0, Vector3.zero);

                    return pos;
                }

                return down.GetPosition();
            }
            else if (down == null || down.IsInDead == true)
            {
                // A non-HAR_JinChen up replacing a missing or dead down: a random point around the
                // commander when the commander is not HAR_JinChen, else a point near a spot 6
                // units from the commander toward UseSkillController.mBornBos.
                Vector3 pos = Vector3.zero;

                if (mainCommandor.WuJiangInfo.WuJiangCfg.mAttackRange != HeroAttackRange.HAR_JinChen)
                {
                    CommonUtils.GetAroundRandomPos(mainCommandor.GetPosition(), mainCommandor.GetPosition(), ref pos, 2, 4, 0, Vector3.zero);
                    return pos;
                }

                // Example: commander at (0,0,0) and mBornBos at (10,0,0) give direction (1,0,0)
                // and the spot (6,0,0). If mBornBos equals the commander's position, the
                // normalized vector is zero and the spot is the commander itself. If no random
                // point is found, the commander's position is returned.
                Vector3 dir = UseSkillController.mBornBos - mainCommandor.GetPosition();
                dir = mainCommandor.GetPosition() + dir.normalized * 6;

                if (CommonUtils.GetAroundRandomPos(mainCommandor.GetPosition(), dir, ref pos, 0, 2, 0, Vector3.zero))
                {
                    return pos;
                }

                return mainCommandor.GetPosition();
            }
            else if (down.WuJiangInfo.WuJiangCfg.mAttackRange == HeroAttackRange.HAR_JinChen)
            {
                // down is alive and HAR_JinChen: the same 6-unit step toward mBornBos, measured
                // from down, falling back to down's position.
                Vector3 posDown = Vector3.zero;

                Vector3 dir = UseSkillController.mBornBos - down.GetPosition();
                dir = down.GetPosition() + dir.normalized * 6;

                if (CommonUtils.GetAroundRandomPos(down.GetPosition(), dir, ref posDown, 0, 2, 0, Vector3.zero))
                {
                    return posDown;
                }

                return down.GetPosition();
            }
            else
            {
                // Neither is HAR_JinChen and down is alive: up takes down's exact place.
                return down.GetPosition();
            }
        }

        /// <summary>
        /// Applies a swap message: the fielded unit named by commander goes out and the reserve in
        /// slot 3 comes in at its slot. It returns silently if either part is missing, if the
        /// backup guid is not slot 3's, or if the commander guid is not in slots 0–2; slot 3 must
        /// hold a unit, because its guid is read unchecked. Afterwards it rebuilds AI and formation
        /// jobs, hands the camera and UI to the new commander when needed, charges energy and posts
        /// the swap events.
        /// </summary>
        public void ChangeMyPioneer(MsgChangeWJNew wjData)
        {
            if (wjData.commander == null || wjData.backup == null || wjData.backup.wj.fighter_guid != myWuJiang[3].GuidFromServer)
            {
                return;
            }

            int index = 0;
            for (; index < 3; index++)
            {
                if (myWuJiang[index] != null && wjData.commander.wj.fighter_guid == myWuJiang[index].GuidFromServer)
                {
                    break;
                }
            }
            if (index == 3)//未找到退出
            {
                return;
            }

            WuJiang backUpWuJiang = null;

            backUpWuJiang = myWuJiang[index];

            // Rotation of the slots: with [A,B,C,D,E] and B going out, a live E gives [A,D,C,E,B],
            // so the outgoing unit moves to the back; a dead or empty slot 4 gives [A,D,C,B,E].
            myWuJiang[index] = myWuJiang[3];

            if (myWuJiang[4] != null && !myWuJiang[4].IsDie)
            {
                myWuJiang[3] = myWuJiang[4];
                myWuJiang[4] = backUpWuJiang;
            }
            else
            {
                myWuJiang[3] = backUpWuJiang;
            }

            Vector3 pos = Vector3.zero;

            // A unit entering slot 0 takes the outgoing unit's exact position; other slots use
            // CalculateChangeWJPos with slot 0 as the commander.
            if (index == 0)
            {
                pos = backUpWuJiang.GetPosition();
            }
            else
            {
                pos = CalculateChangeWJPos(myWuJiang[index], backUpWuJiang, myWuJiang[0]);
            }
            if (myWuJiang[index] != null && !myWuJiang[index].IsDie)
            {
                myWuJiang[index].ResetToIdle();
                // AI runs when auto battle is on, and always in a non-team battle with the JJC
                // camera.
                myWuJiang[index].GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable || (!IsTeam && Region.UseJJCCamera);

                TeamManager.GetSingleton().SetCollisionWithTeam(myWuJiang[index], true);

                if (backUpWuJiang != null)
                {
                    // The incoming unit inherits the outgoing unit's facing only if that unit is
                    // alive or left slot 0; in that case the outgoing unit's AI is also turned
                    // off.
                    if (!backUpWuJiang.IsDie || index==0)
                    {
                        myWuJiang[index].SetRotation(backUpWuJiang.GetRotation());
                        backUpWuJiang.GetAI().Enable = false;
                    }
                }
                myWuJiang[index].SetPosition(pos);
                BaseController.PlayWuJiangComeOutEffect(myWuJiang[index], 2);

                myWuJiang[index].SetActive(true);

                UIProgressBar _UIProgressBar = (myWuJiang[index]._headHp.HeadHpSilder as UIProgressBar);
                UISprite _UISprite = _UIProgressBar.foregroundWidget as UISprite;
                // Only the slot matching MainCommandIndex gets the commander bar sprite, commander
                // icon, attack-panel refresh and camera handover; other slots get the follower
                // sprite.
                if (index == MainCommandIndex)
                {
                    _UISprite.spriteName = "ZDJM_xuetiao_lv";
                    myWuJiang[index]._headHp.ShowMainCommanderIcon(true);

                    //如果攻击区处于cd状态,则直接将其复位到被选中状态,主副武将存在cd公用的问题
                    AttackControlUI attackUI = mBattleUI.GetComponent<AttackControlUI>();
                    if (attackUI != null)
                    {
                        attackUI.Refresh(myWuJiang[index]);
                    }

                    //设置新的相机
                    CameraSmoothTrackCtrl ctrl = Singleton<CameraManager>.GetSingleton().CurController as CameraSmoothTrackCtrl;
                    // When the camera is a CameraSmoothTrackCtrl, its current look-at point and
                    // offset are passed on so tracking continues from the current view; any other
                    // controller gets the plain SetTrackWJ.
                    if (ctrl != null)
                    {
                        SetTrackWJ(myWuJiang[index], ctrl.CurLookatPos, ctrl.CurOffset);
                    }
                    else
                    {
                        SetTrackWJ(myWuJiang[index]);
                    }
                }
                else
                {
                    _UISprite.spriteName = "ZDJM_xuetiao_lan";
                    myWuJiang[index]._headHp.ShowMainCommanderIcon(false);
                }
            }
            // A live outgoing unit is reset and hidden; a dead one is left as it is.
            if (backUpWuJiang != null && !backUpWuJiang.IsDie)
            {
                backUpWuJiang.ResetToIdle();
                backUpWuJiang.SetActive(false);
            }

            // The outgoing unit goes to whichever battle UI is in use: PVEBattleUI with UseYaoGan,
            // PVEBattle2UI without.
            if (Region.UseYaoGan)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleUI>().ChangeWJ(backUpWuJiang);
            }
            else
            {
                NewUIModulesManager.GetSingleton().GetUIModules<PVEBattle2UI>().ChangeWJ(backUpWuJiang);
            }

            // The displayed count is the negated ChangeWJEnergyConsume for the pair; the energy
            // itself is deducted below only outside server-driven real PVP.
            Event param = EventManager.GetSingleton().CreateEvent(EEventName.EN_Show_Energy_Consume_MSG);
            param.AddParam("Count", -PlayState.mainPlayer.ChangeWJEnergyConsume(myWuJiang[index], backUpWuJiang));
            param.AddParam("WJGuid", myWuJiang[index].GuidFromServer);
            EventManager.GetSingleton().PostEvent(param);

            if (!GameManager.GetSingleton().IsServerRealPVP)
            {
                PlayState.mainPlayer.ModifyEnergy(-PlayState.mainPlayer.ChangeWJEnergyConsume(myWuJiang[index], backUpWuJiang), false, true);
            }

            //针对真·pvp增加有效的点击后仅清理cd
            PlayState.mainPlayer.AddUseChangeWJCount();

            Region _Region = (GameStateManager.GetSingleton().CurrentState as PlayState).Region;

            // AI, jobs and the commander setup are rebuilt only when the incoming unit is alive.
            if (myWuJiang[index] != null && !myWuJiang[index].IsDie)
            {
                //重置ai

                int pioneerJob = 1;
                // Rebuilds the AI for all three fielded slots. The commander gets the player AI
                // and the commander setup, and the others get follower AI with jobs 1 and 2 in
                // slot order. An empty slot is skipped.
                for (int i = 0; i < 3; i++)
                {
                    // The commander gets the EAI_1 AI with the auto-battle rule, AutoCastSpell on
                    // whenever UseYaoGan is false, job 0, the environment-role setup and the
                    // region's dynamic walls checked against its collider. Followers count jobs
                    // from 1, so with the commander in slot 0 and slot 1 empty, slot 2 gets job 1.
                    if (i == MainCommandIndex)
                    {
                        myWuJiang[MainCommandIndex].ChangeAI(EAiType.EAI_1);
                        myWuJiang[MainCommandIndex].GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable || (!IsTeam && Region.UseJJCCamera);

                        if (!Region.UseJJCCamera)
                        {
                            (mPVECameraModel as PVECameraModel).ReturnSingleTrackNoDieWJ(myWuJiang[MainCommandIndex]);
                        }
                        myWuJiang[MainCommandIndex].GetAI().SetParam("AutoCastSpell", PlayState.mainPlayer.mCompleteMember.AutoCastSpellEnable || !Region.UseYaoGan);

                        myWuJiang[MainCommandIndex].setFormationJobOnBattle(0);//设置培养位置

                        TeamManager.GetSingleton().SetCollisionWithTeam(myWuJiang[index], false);

                        myWuJiang[MainCommandIndex].SetBeEnviromentRole();

                        _Region.ValidDynamicWall(myWuJiang[MainCommandIndex].GetDynamicModel().GetGameObject().GetComponent<Collider>());
                    }
                    else if (myWuJiang[i] != null)
                    {
                        (myWuJiang[i].ChangeAI(EAiType.EAI_3) as AiWuJiang_3).Build(myWuJiang[MainCommandIndex]);

                        myWuJiang[i].setFormationJobOnBattle(pioneerJob++);
                    }
                }

                // The navigation UI and the commander-marker effect follow the new commander; team
                // battles also retarget TargetUnitDirUI, and UseYaoGan the will-dead prompt.
                NewUIModulesManager.GetSingleton().GetUIModules<NaviUI>().ChangeWj(myWuJiang[MainCommandIndex]);

                FxEffectManager.Instance().AttachCommanderEffectToGameObj(myWuJiang[MainCommandIndex].GetDynamicModel().GetGameObject());

                if (IsTeam)
                {
                    //小地图上监听的目标
                    NewUIModulesManager.GetSingleton().GetUIModules<TargetUnitDirUI>().ChangeWj(myWuJiang[MainCommandIndex]);
                }

                if (Region.UseYaoGan)
                    NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleUI>().mNonPersistenLogicMember.mWillDeadPrompt.ChangeWuJiang(myWuJiang[MainCommandIndex]);
            }

            // Reserves keep jobs 3 and 4 by slot after the rotation.
            for (int i = 3; i <= 4; i++)
            {
                if (myWuJiang[i] != null)
                {
                    myWuJiang[i].setFormationJobOnBattle(i);
                }
            }

            // EN_QIEHUAN_SUCCESS is posted for every applied swap; EN_ChangeWJ_Finish, carrying
            // the up and down units, only outside server-driven real PVP.
            EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_QIEHUAN_SUCCESS));

            if (!GameManager.GetSingleton().IsServerRealPVP)
            {
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_ChangeWJ_Finish);
                evt.AddParam("up", myWuJiang[index]);
                evt.AddParam("down", backUpWuJiang);
                EventManager.GetSingleton().PostEvent(evt);
            }

            BattleWuJiangControlUI battleControlUI = mBattleUI.GetComponent<BattleWuJiangControlUI>();
            if (battleControlUI != null)
            {
                battleControlUI.ChangeWJ(backUpWuJiang, MainCommandIndex);
            }

            // Each swap raises SwitchCount on the SwitchMainCommanderComponent by
            // FightCfg.mChangeWJToSwitchNum.
            var switchCMC = GetComponent<SwitchMainCommanderComponent>();
            if (switchCMC != null)
            {
                switchCMC.SwitchCount += Singleton<FightCfg>.GetSingleton().mChangeWJToSwitchNum;
            }
        }


        /// <summary>
        /// Rebuilds the player's slots from a reconnect snapshot. Only the region_player entry
        /// whose guid is the main player's is used; each of its units is placed by its job from
        /// region_player_state, then slots the snapshot did not fill are cleared. Afterwards the
        /// blink module is cleared, both battle UIs refresh, and in a real-time team region the
        /// monsters are synced from the same info.
        /// </summary>
        public override void Reconnect(MsgReConnRegionInfo info)
        {
            for (int i = 0; i < info.players.region_player.Count; i++)
            {
                MsgWuJiangDetailInfo wujiangs = info.players.region_player[i];

                if (wujiangs.guid == (ulong)PlayState.mainPlayer.Attribute.mGuid)
                {
                    // Records which slots the snapshot filled; jobs are 1-based, so job 1 maps to
                    // slot 0 and job 5 to slot 4.
                    WuJiang[] SaveWujiangs = new WuJiang[5];
                    for (int j = 0; j < wujiangs.wj.Count; j++)
                    {
                        CCMsgWuJiangAllInfoAndJob wujiangInfo = wujiangs.wj[j];
                        CCMsgFighterStateInfo wujiangStateInfo = info.players.region_player_state.Find(xxx => xxx.fighter_guid == wujiangInfo.fighter_guid);

                        WuJiang wujiang = PlayState.GetUnit(wujiangInfo.fighter_guid) as WuJiang;

                        if (wujiang != null)
                        {
                            myWuJiang[wujiangStateInfo.job - 1] = wujiang;
                            SaveWujiangs[wujiangStateInfo.job - 1] = wujiang;

                            // Jobs 1–3 are fielded and always made active; team collision is on
                            // for live units except job 1, and off for dead ones.
                            if (wujiangStateInfo.job <= 3)//出战武将
                            {
                                if (!wujiang.IsInDead)
                                {
                                    TeamManager.GetSingleton().SetCollisionWithTeam(wujiang, wujiangStateInfo.job != 1);
                                    wujiang.SetActive(true);
                                }
                                else
                                {
                                    TeamManager.GetSingleton().SetCollisionWithTeam(wujiang, false);
                                    wujiang.SetActive(true);
                                }
                            }
                            else//预备
                            {
                                // Reserves: a live one is hidden, a dead one stays active with
                                // team collision off.
                                if (!wujiang.IsInDead)
                                {
                                    TeamManager.GetSingleton().SetCollisionWithTeam(wujiang, wujiangStateInfo.job != 1);
                                    wujiang.SetActive(false);
                                }
                                else
                                {
                                    TeamManager.GetSingleton().SetCollisionWithTeam(wujiang, false);
                                    wujiang.SetActive(true);
                                }
                            }
                        }
                    }

                    // A slot still null here either had no unit in the snapshot or its guid did
                    // not resolve to a WuJiang; both cases empty the slot.
                    for (int j = 0; j < SaveWujiangs.Length; j++)
                    {
                        if (SaveWujiangs[j] == null)
                        {
                            myWuJiang[j] = null;
                        }
                    }
                }
            }
            mBlinkModule.Clear();

            NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleUI>().RefreshWuJiang();
            NewUIModulesManager.GetSingleton().GetUIModules<PVEBattle2UI>().RefreshWuJiang();

            if (Region.IsRealTimeTeam)
            {
                RegionServerManager.GetSingleton().SyncMonsterInfo(info);
            }
        }

        /// <summary>
        /// 使用绝技
        /// </summary>
        /// <param name="index">武将索引1-3</param>
        public bool UseMinJiangSkill(int index)
        {
            // index is 1-based: 1 uses slot 0. Returns true only when the slot holds a unit whose
            // MINJIANG skill is off cooldown; the enter event goes straight to that unit's
            // receiver before its skill is fetched.
            WuJiang wujiang = myWuJiang[index - 1];

            if (wujiang != null && !wujiang.IsSkillCD(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG))
            {
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_ENTER_MINGJIANG);
                EventManager.GetSingleton().SendEvent(evt, wujiang.eventReceiver);

                wujiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
                return true;
            }
            return false;
        }
        #endregion

        #region 轮询
        /// <summary>
        /// Order matters: the finish check comes before everything that stops once the battle is
        /// decided, and the pause check comes after the modules, so the camera and modules still
        /// tick while paused but the all-dead swap and reserve regeneration do not.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            if (IsTeam && (GameStateManager.GetSingleton().CurrentState as PlayState).Region.is_main_ai)
            {
                for (int i = 0; i < mRobotMPEngry.Count; i++)
                {
                    mRobotMPEngry[i].Update();
                }
            }

            // Example: PreBeginFight sets 3; the next three Updates count 2, 1, 0, and the third
            // hides the loading text and calls PlayState.LoadEnd with true for team battles and
            // SHI_LIAN regions.
            if (mNeedCloseLoadingUI > 0)
            {
                if (--mNeedCloseLoadingUI == 0)
                {
                    NewUIModulesManager.GetSingleton().GetUIModules<LoadingUI>().HideProecressText();
                    //本帧关闭load界面,下一帧进入状态
                    PlayState.LoadEnd(IsTeam || mRegionType == ERegionType.ETR_SHI_LIAN);
                }
            }


            // mBattleFinish is updated before its state is read, so a finish reached this frame is
            // handled this frame.
            mBattleFinish.Update();

            // BattleEnd runs on the first frame FinishEnd is seen; the latch keeps it from running
            // again.
            if (FinishState.FinishEnd == mBattleFinish.mFinishState && !mBattleFinishPost)
            {
                BattleEnd();
                mBattleFinishPost = true;
            }

            // Any finish state other than FinishNone stops the rest of Update, including guide
            // timing, the modules and the all-dead check.
            if (mBattleFinish.mFinishState != FinishState.FinishNone)
            {
                return;
            }

            // The guide delay counts unscaled time, so it advances even when Time.timeScale is 0;
            // it counts only while a guide radius is set.
            if (-1 != mGuideRadius)
            {
                mGuideDelayDeltaTime += Time.unscaledDeltaTime;
            }

            mBlinkModule.Update();

            if (mJiHuoModule != null)
            {
                mJiHuoModule.Update();
            }

            mPVECameraModel.Update();

            mSelectTargetComponet.Update();

            if (mControllerPaused) return;

            bool bAllDead = false;

            if (mNeedAutoChangeWJ)
            {

                if (myWuJiang[0].IsDie)
                {
                    bAllDead = true;
                }
            }
            else
            {
                // With the automatic-swap flag off, all fielded slots must be dead or empty; slot
                // 0 must still hold a unit.
                if (myWuJiang[0].IsDie && (myWuJiang[1] == null || myWuJiang[1].IsDie) && (myWuJiang[2] == null || myWuJiang[2].IsDie))
                {
                    bAllDead = true;
                }
            }

            // The timer resets when a fielded unit lives or both reserves are dead or missing.
            // Otherwise the first frame sets it to 0 and later frames add deltaTime; with 0.2 s
            // frames it reads 0, 0.2, 0.4, 0.6, and on the 0.6 frame slot 0 is asked to swap with
            // slot 3 and the timer goes back to -1.
            if (!bAllDead
            || ((myWuJiang[3] == null || myWuJiang[3].IsDie) && (myWuJiang[4] == null || myWuJiang[4].IsDie))
            )//武将全部死亡,不需要替补出战
            {
                mAllDeadChangeWJDelayTime = -1;
            }
            else//武将全部死亡,需要替补出战
            {
                if (mAllDeadChangeWJDelayTime < 0)
                {
                    mAllDeadChangeWJDelayTime = 0.0f;
                }
                else if (mAllDeadChangeWJDelayTime >= 0)
                {
                    mAllDeadChangeWJDelayTime += deltaTime;
                    if (mAllDeadChangeWJDelayTime >= 0.5f)
                    {
                        RequestChangeWJ(myWuJiang[0].GuidFromServer);
                        mAllDeadChangeWJDelayTime = -1;
                    }
                }
            }
            // Reserve regeneration runs only on frames that got past the finish and pause checks.
            BackUpRestore(deltaTime);
        }
        #endregion

        #region 得到武者
        /// <summary>
        /// 得到武将
        /// </summary>
        /// <param name="mainplayerTeam">是否是主玩家队伍</param>
        /// <param name="index">队员贯穿ID</param>
        /// <param name="playerGUID">队员归属的玩家GUID</param>
        /// <returns>队员武将</returns>
        public override WuJiang GetWuJiangByIndex(bool mainplayerTeam, int index, int playerGUID)
        {
            // For the main player's team, index is matched against each slot's config uId and
            // playerGUID is ignored; otherwise only playerGUID is matched against the teammates'
            // TargetGuid and index is ignored. The last match wins; null means no match.
            WuJiang withWuJiang = null;
            if (mainplayerTeam)
            {
                for (int i = 0; i < myWuJiang.Length; i++)
                {
                    if (myWuJiang[i] != null && myWuJiang[i].Attribute.mWuJiangPropertyCfg.uId == index)
                    {
                        withWuJiang = myWuJiang[i];
                    }
                }
            }
            else
            {
                for (int i = 0; i < teamWuJiang.Count; i++)
                {
                    if (teamWuJiang[i] != null && teamWuJiang[i].WuJiangInfo.TargetGuid == playerGUID)
                    {
                        withWuJiang = teamWuJiang[i];
                    }
                }
            }

            return withWuJiang;
        }

        #endregion

        #region 开始战斗

        /// <summary>
        /// Pauses monster AI; EndBeingFight posts the matching resume. Reached from
        /// EN_MapLoadFinish or, when the loading UI waits for input, from
        /// EN_LOADING_UI_CONTINUE_ONCLICK.
        /// </summary>
        public void PreBeginFight()
        {
            EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_REGION_MONSTER_AI_PAUSE));

            // Starts the loading-UI countdown that Update finishes three frames later.
            mNeedCloseLoadingUI = 3;
            // With enter entries, the queue gets this controller's event receiver, and OnEvent
            // calls BeingFight when EN_COROUTINE_QUEUE_FINISH carries this queue's InstanceID;
            // with none, the fight starts here.
            if (mEnterLuaFunName.Count > 0)
            {
                mEnterLuaQueue = new CoroutineQueue(eventReceiver);
                Queue<CoroutineData> queue = new Queue<CoroutineData>();

                for (int i = 0; i < mEnterLuaFunName.Count; i++)
                {
                    queue.Enqueue(mEnterLuaFunName[i]);
                }

                mEnterLuaQueue.Push(queue);

                mEnterLuaQueue.Go();
            }
            else
            {
                BeingFight();
            }
        }

        /// <summary>
        /// 战斗进入后执行
        /// </summary>
        public void BeingFight()
        {
            // Energy is unpaused as the fight starts; BattleEnd sets mIsPauseEnergy back to true.
            UseSkillController.enter();

            BaseController.mIsPauseEnergy = false;

            // OnEvent is called directly rather than posted, so the prompt-close handling runs
            // inside this call: EndBeingFight at once, or in server-driven real PVP the
            // ready-for-fight registration.
            OnEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_UI_PVEPVPTypePromptUI_CLOSE));
        }

        /// <summary>
        /// Last step of start-up: enables AI, starts opening cooldowns, switches the battle UI into
        /// fight mode and resumes the monster AI that PreBeginFight paused.
        /// </summary>
        public void EndBeingFight()
        {
            // The stage's areas (and their triggers) start with the fight, as in the other
            // controllers' battle begin.
            un.enter();

            // The commander follows the auto-battle rule, while fielded slots 1–2 get their AI on
            // unconditionally.
            GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable || (!IsTeam && Region.UseJJCCamera);

            for (int i = 1; i < 3; i++)
            {
                if (myWuJiang[i] != null)
                {
                    myWuJiang[i].GetAI().Enable = true;
                }
            }

            // Each fielded unit's skill with a positive fEnterJJCStarCD starts the fight already
            // cooling down for that many seconds; zero or negative values leave the skill ready.
            for (int i = 0; i < 3; i++)
            {
                if (myWuJiang[i] != null)
                {
                    foreach (Player.SkillCD skillCd in myWuJiang[i].AllSkills)
                    {
                            if (skillCd != null)
                            {
                                if (skillCd.Skill != null)
                                {
                                    if (skillCd.Skill.fEnterJJCStarCD > 0)
                                        skillCd.StartCD(skillCd.Skill.fEnterJJCStarCD);
                                }
                            }
                    }
                }
            }

            NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleInfoUI>().Refresh();

            if(Region.UseYaoGan)
                NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleUI>().BeginFight(true);
            else
                NewUIModulesManager.GetSingleton().GetUIModules<PVEBattle2UI>().BeginFight(true);

            // Without the JJC camera, blink input is disabled and hidden at fight start.
            if (!Region.UseJJCCamera)
            {
                Event blinkStateEvt = EventManager.GetSingleton().CreateEvent(EEventName.EN_INPUT_BLINK_STATE);
                blinkStateEvt.AddParam("Enable", false);
                EventManager.GetSingleton().PostEvent(blinkStateEvt);

                Event hide_blink = EventManager.GetSingleton().CreateEvent(EEventName.EN_HIDE_Blink);
                EventManager.GetSingleton().PostEvent(hide_blink);
                Event underectrl = EventManager.GetSingleton().CreateEvent(EEventName.EN_MOVIE_STOP_BLINK);
                EventManager.GetSingleton().PostEvent(underectrl);
            }

            EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_REGION_MONSTER_AI_RESUME));

            // Marks the fight as begun for GameManager and for readers of mEndBeginFight.
            GameManager.GetSingleton().IsRealPVPFightBegin = true;
            mEndBeginFight = true;
        }

        #endregion

        #region evt
        /// <summary>
        /// The base handler sees every event first. The switch covers controller-level events;
        /// after it, a missing commander makes the method return false, and the if-chain handles
        /// input that acts through the commander. Only skill and MINGJIANG input return true or a
        /// skill result; everything else returns false.
        /// </summary>
        protected override bool OnEvent(Event evt)
        {
            if (!mEnable)
            {
                return false;
            }

            base.OnEvent(evt);

            //控制器可以监听活动WUJIANG没有的事件
            switch (evt.GetName())
            {
                case EEventName.EN_MapLoadFinish:
                    {

                        // Unregistered at once so a repeated map-load event cannot restart the
                        // start-up chain.
                        eventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);

                        // In a solo server-driven real PVP battle the server is told to pause; the
                        // prompt-close handler sends the matching unpause.
                        if (GameManager.GetSingleton().IsServerRealPVP && !IsTeam)
                        {
                            CCMsgClientPause msg = new CCMsgClientPause();
                            msg.is_pause = true;
                            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgClientPause, msg);
                        }


                        // A solo battle outside SHI_LIAN and NEWUSER_FB regions lets the loading
                        // UI finish and waits for its continue click; team battles and those two
                        // region types call PreBeginFight right away.
                        if (!IsTeam && mRegionType != ERegionType.ETR_SHI_LIAN && mRegionType != ERegionType.ERT_NEWUSER_FB)
                        {
                            NewUIModulesManager.GetSingleton().GetUIModules<LoadingUI>().PregressFinish();
                        }
                        else
                        {
                            PreBeginFight();
                        }

                        //网络已连通
                        ConnectDetectSystem.GetSingleton().SetupCareNet();
                        break;
                    }
                // The continue click starts the same chain the other load paths start directly.
                case EEventName.EN_LOADING_UI_CONTINUE_ONCLICK:
                    PreBeginFight();
                    break;
                //协程完成
                case EEventName.EN_COROUTINE_QUEUE_FINISH:
                    // The finish event must carry this controller's enter-queue InstanceID before
                    // the fight starts.
                    if (Convert.ToInt32(evt.GetParam("InstanceID")) == mEnterLuaQueue.InstanceID)
                    {
                        BeingFight();
                    }
                    break;
                case EEventName.EN_UI_PVEPVPTypePromptUI_CLOSE:
                    {

                        if (GameManager.GetSingleton().IsServerRealPVP && !IsTeam)
                        {
                            CCMsgClientPause msg = new CCMsgClientPause();
                            msg.is_pause = false;
                            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgClientPause, msg);
                        }

                        // Server-driven real PVP waits for the server: one registration sends
                        // NET_CSMsgIsReadyForFight and is tied to EN_CAN_FIGHT, whose handler
                        // calls EndBeingFight. Any earlier registration is dropped first, so only
                        // one exists.
                        if (GameManager.GetSingleton().IsServerRealPVP)
                        {
                            if (-1 != ReadyToFightDelegateID)
                            {
                                DelegateSendNetMsgManager.GetSingleton().UnRegister(ReadyToFightDelegateID);
                                ReadyToFightDelegateID = -1;
                            }
                            ReadyToFightDelegateID = DelegateSendNetMsgManager.GetSingleton().Register(
                                () =>
                                {
                                    NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgIsReadyForFight, null);
                                },
                                null,
                                EEventName.EN_CAN_FIGHT);
                        }
                        else
                        {
                            EndBeingFight();
                        }

                    }
                    break;
                case EEventName.EN_CAN_FIGHT:
                    {
                        // Unregistered before anything else, so it acts once.
                        eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
                        EndBeingFight();

                        for (int i = 0; i < teamWuJiang.Count; ++i)
                        {
                            for (int j = 0; j < MatchPlayerManager.GetSingleton().mPlayers.Count; j++)
                            {
                                MatchPlayer player = MatchPlayerManager.GetSingleton().mPlayers[j];
                                // Robot-owned teammates are driven by this client only when it is
                                // the region's main AI: sync type 0 and AI on; otherwise type 1
                                // and AI off.
                                if (player.TargetGuid == teamWuJiang[i].WuJiangInfo.TargetGuid && player.mIsRobotPlayer)
                                {
                                    teamWuJiang[i].SetPVPSyncComponent((RealPVPSynchronousComponent.ESynchronousType)((GameStateManager.GetSingleton().CurrentState as PlayState).Region.is_main_ai ? 0 : 1));

                                    teamWuJiang[i].GetAI().Enable = (GameStateManager.GetSingleton().CurrentState as PlayState).Region.is_main_ai;
                                }
                            }
                            // Every teammate, robot or not, is registered with IndicateUI.
                            NewUIModulesManager.GetSingleton().GetUIModules<IndicateUI>().Register(teamWuJiang[i],false);
                        }

                        if (IsTeam)
                        {
                            //指引小地图上队友指示
                            NewUIModulesManager.GetSingleton().GetUIModules<TargetUnitDirUI>().ChangeWj(myWuJiang[0]);
                            //发开始战斗指令
                            MsgTeamOpt startGame = new MsgTeamOpt();
                            // Team battles also send a MsgTeamOpt with these opt and teamtype
                            // values.
                            startGame.opt = 4;
                            startGame.teamtype = 1;
                            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, startGame);
                        }
                    }
                    break;

                case EEventName.EN_Battle_Pre_Finish:
                    {
                        foreach (KeyValuePair<int,Unit> idUnit in UnitManager.GetSingleton().GetAllUnits())
                        {
                            // Strips buffs and passives from every unit except the main player
                            // before the battle closes; nothing is stripped if mainPlayer is null.
                            if (PlayState.mainPlayer != null 
                                && idUnit.Value != null && idUnit.Value != PlayState.mainPlayer)
                            {
                                idUnit.Value.RemoveAllBuff();
                                idUnit.Value.RemoveAllBeiDong();
                            }
                        }
                        break;
                    }
                case EEventName.EN_WUJIANG_DIED:
                    {
                        WuJiang deathWuJiang = (WuJiang)evt.GetParam("DeathUnit");
                        if (deathWuJiang != null)
                        {
                            //武将死亡了要把buff去除
                            deathWuJiang.RemoveAllBuff();

                            // When the commander is, or already was, dead, living followers in
                            // slots 1–2 switch to the EAI_1 AI with it enabled.
                            if (deathWuJiang == GetMyWuJiang(eFormationJob.EFJ_MainCommander) || GetMyWuJiang(eFormationJob.EFJ_MainCommander).IsDie)
                            {
                                for (int i = 1; i <= 2; i++)
                                {
                                    if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                                    {
                                        myWuJiang[i].ChangeAI(EAiType.EAI_1);
                                        myWuJiang[i].GetAI().Enable = true;
                                    }
                                }

                                WuJiang BackUp1 = GetMyWuJiang(eFormationJob.EFJ_BackUp_1);
                                WuJiang BackUp2 = GetMyWuJiang(eFormationJob.EFJ_BackUp_2);

                                // With both backups missing or dead, each living follower is
                                // deactivated and reactivated within the same call.
                                if (BackUp1 == null || BackUp1.IsDie)
                                {
                                    if (BackUp2 == null || BackUp2.IsDie)
                                    {
                                        for (int i = 1; i <= 2; i++)
                                        {
                                            if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                                            {
                                                myWuJiang[i].SetActive(false);
                                                myWuJiang[i].SetActive(true);
                                            }
                                        }
                                    }
                                }
                            }

                            NewUIModulesManager.GetSingleton().GetUIModules<IndicateUI>().UnRegister(deathWuJiang);

                            //相机追第一个没死的人
                            for (int i = 0; i < myWuJiang.Length; i++)
                            {
                                // The camera moves to the first living unit in slot order 0–4,
                                // which can be a reserve.
                                if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                                {
                                    evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_CAMERA_CHANGEWUJIANG);
                                    evt.AddParam("WuJiang", myWuJiang[i]);
                                    EventManager.GetSingleton().PostEvent(evt);
                                    break;
                                }
                            }

                            // The dead unit's map marker is removed by its model's instance id.
                            MapUI.GetInstance().UnRegister(deathWuJiang.GetDynamicModel().GetGameObject().GetInstanceID());
                        }
                    }
                    break;
                case EEventName.EN_Battle_Pause:
                    {
                        // Pause carries true to pause and false to resume; portals make the same
                        // PauseController calls on enter and exit.
                        bool bEnable = Convert.ToBoolean(evt.GetParam("Pause"));

                        PauseController(bEnable);
                        break;
                    }
                case EEventName.EN_PORTAL_ENTER:
                    {
                        PauseController(true);
                        break;
                    }
                case EEventName.EN_PORTAL_EXIT:
                    {
                        PauseController(false);
                        break;
                    }
                // Same rule as EN_CAN_FIGHT for robot teammates, with the main-AI flag taken from
                // the event's is_main_ai instead of the region.
                case EEventName.EN_REALTIMEClientIsMainAI:
                    {
                        bool is_main_ai = Convert.ToBoolean(evt.GetParam("is_main_ai"));
                        for (int i = 0; i < teamWuJiang.Count; ++i)
                        {
                            for (int j = 0; j < MatchPlayerManager.GetSingleton().mPlayers.Count; j++)
                            {
                                MatchPlayer player = MatchPlayerManager.GetSingleton().mPlayers[j];
                                if (player.TargetGuid == teamWuJiang[i].WuJiangInfo.TargetGuid && player.mIsRobotPlayer)
                                {
                                    teamWuJiang[i].SetPVPSyncComponent((RealPVPSynchronousComponent.ESynchronousType)(is_main_ai ? 0 : 1));
                                    teamWuJiang[i].GetAI().Enable = is_main_ai;
                                }
                            }
                        }
                        break;
                    }
                // Entering a region area cuts the stage speed buff short; leaving re-applies it,
                // which SpeedBuff(true) does only when no area is still entered.
                case EEventName.EN_REGIONAREA_ENTER:
                    SpeedBuff(false);
                    break;
                case EEventName.EN_REGIONAREA_EXIT:
                    SpeedBuff(true);
                    break;
                case EEventName.EN_REGIONMONSTER_CREATE:
                    {
                        Monster monster = evt.GetParam("Monster") as Monster;
                        // Monsters get the same opening cooldowns the player's units get in
                        // EndBeingFight.
                        for (int i = 0; i < monster.mSkillCDs.Length; i++)
                        {
                            Monster.SkillCD skillCd = monster.mSkillCDs[i];
                            if(skillCd != null)
                            {
                                if (skillCd.Skill.fEnterJJCStarCD > 0)
                                    skillCd.StartCD(skillCd.Skill.fEnterJJCStarCD);
                            }
                        }
                        break;
                    }
                case EEventName.EN_DELET_FIGHTER:
                    {
                        if (IsTeam)
                        {
                            // Handles a player leaving a team battle that has not finished: only
                            // the first of that player's units is removed, together with its UI
                            // panel and match entry, and a prompt with the player's name is shown.
                            if (mBattleFinish.mFinishState != FinishState.FinishEnd)
                            {
                                MsgDeleteFighter leaveInfo = evt.GetParam("info") as MsgDeleteFighter;

                                //战斗中有人掉线
                                for (int j = 0; j < teamWuJiang.Count; j++)
                                {
                                    if (teamWuJiang[j].ParentPlayerGUID == leaveInfo.playerid)
                                    {
                                        teamWuJiang[j].ResetToIdle();

                                        NewUIModulesManager.GetSingleton().GetUIModules<IndicateUI>().UnRegister(teamWuJiang[j]);
                                        UnitManager.GetSingleton().DestoryUnit(teamWuJiang[j].Id);
                                        // The loop breaks right after this removal, so the shifted
                                        // indexes are never read.
                                        teamWuJiang.RemoveAt(j);

                                        // Only the first panel whose player matches is destroyed,
                                        // and its array entry is set to null.
                                        TeamWuJiangUI[] pTeamWuJiangUIs = NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleUI>().mNonPersistenLogicMember.mTeamWuJiangUIs;

                                        for (int i = 0; i < pTeamWuJiangUIs.Length; ++i)
                                        {
                                            if (pTeamWuJiangUIs[i] != null && pTeamWuJiangUIs[i].mPlayer.TargetGuid == leaveInfo.playerid)
                                            {
                                                pTeamWuJiangUIs[i].Destory();
                                                pTeamWuJiangUIs[i] = null;
                                                break;
                                            }
                                        }

                                        // The leaver's name is put into the prompt before the
                                        // player is removed from MatchPlayerManager.
                                        for (int i = 0; i < MatchPlayerManager.GetSingleton().mPlayers.Count; i++)
                                        {
                                            if (MatchPlayerManager.GetSingleton().mPlayers[i].TargetGuid == leaveInfo.playerid)
                                            {
                                                Event _e = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                                _e.AddParam("MSG", string.Format(StrTable.getStr(100003u, "Code.txt"), MatchPlayerManager.GetSingleton().mPlayers[i].Attribute.mName));
                                                EventManager.GetSingleton().PostEvent(_e);

                                                MatchPlayerManager.GetSingleton().mPlayers.RemoveAt(i);
                                                break;
                                            }
                                        }

                                        // If the commander is dead and no teammates remain, the
                                        // camera controller is deactivated.
                                        if (GetMyWuJiang(eFormationJob.EFJ_MainCommander).IsDie && teamWuJiang.Count == 0)
                                        {
                                            Singleton<CameraManager>.GetSingleton().UnActiveCtrl();
                                        }
                                        
                                        // Posted without a DeathUnit parameter, unlike a real
                                        // death.
                                        EventManager.GetSingleton().PostEvent( EventManager.GetSingleton().CreateEvent(EEventName.EN_WUJIANG_DIED));

                                        break;
                                    }
                                }
                            }
                        }
                    }
                    break;
                case EEventName.EN_MOVE_SPECIAL_POS:
                    {
                        // Starts a guide: scene picks are refused until DelayTime has passed and
                        // then accepted only inside Radius of Pos. The elapsed timer restarts at
                        // 0.
                        mGuidePos = (Vector3)evt.GetParam("Pos");
                        mGuideRadius = (float)evt.GetParam("Radius");
                        mGuideDelayTime = (float)evt.GetParam("DelayTime");
                        mGuideDelayDeltaTime = 0;
                        break;
                    }

                case EEventName.EN_TUI_SONG_INFO:
                    {
                        int iInterfaceType = NewUIModulesManager.GetSingleton().GetUIModules<LiBaoTuiSong>().mPersistenLogicMember.mMsgFromSever.InterfaceType;

                        // InterfaceType 1 opens FirstChargeActivityUI and clears the stored
                        // message; 2 opens LiBaoTuiSong and keeps the message; other values do
                        // nothing.
                        if (1 == iInterfaceType)
                        {
                            NewUIModulesManager.GetSingleton().GetUIModules<FirstChargeActivityUI>().Open();
                            NewUIModulesManager.GetSingleton().GetUIModules<LiBaoTuiSong>().mPersistenLogicMember.mMsgFromSever = null;
                        }
                        else if (2 == iInterfaceType)
                        {
                            NewUIModulesManager.GetSingleton().GetUIModules<LiBaoTuiSong>().Open();
                        }
                        break;
                    }
            }

            
            //指挥武将必须存在
            if (GetMyWuJiang(eFormationJob.EFJ_MainCommander) == null)
            {
                return false;
            }

            if (evt.GetName() == EEventName.EN_PICK_SCENE_POS)
            {
                // Scene picks act only while the battle is unfinished.
                if (mBattleFinish.mFinishState == FinishState.FinishNone)
                {
                    GameObject go = (GameObject)evt.GetParam("GameObject");

                    // Treated as a unit pick when the commander is dead, the hit object is not on
                    // the GroundColl layer, or the JJC camera is used; the unit is looked up
                    // through GameObjectHolder and only a unit of another team is attacked. A
                    // ground pick with a living commander falls to the move branch.
                    if (GetMyWuJiang(eFormationJob.EFJ_MainCommander).IsDie || go.layer != LayerMask.NameToLayer("GroundColl") || Region.UseJJCCamera)
                    {
                        GameObjectHolder holder = go.GetComponent<GameObjectHolder>();

                        #region 移动到指定位置或目标上

                        if (holder != null && holder.model != null && holder.model.mUnit != null)
                        {
                            Unit pickObj = holder.model.mUnit;
                            if (pickObj.mTeam != GetMyWuJiang(eFormationJob.EFJ_MainCommander).mTeam)
                            {
                                Event attackEvt = EventManager.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                                attackEvt.AddParam("Target", pickObj);
                                EventManager.GetSingleton().SendEvent(attackEvt, GetMyWuJiang(eFormationJob.EFJ_MainCommander).eventReceiver);
                                // The position effect is reset to Vector3.zero and the object
                                // effect goes on the target; the move branch does the opposite,
                                // placing the position effect and passing null for the object.
                                FxEffectManager.Instance().AttachPickedEffectToPos(Vector3.zero);
                                FxEffectManager.Instance().AttachPickedEffectToGameObj(pickObj.GetDynamicModel().mGameObject);
                            }
                        }
                        #endregion
                    }
                    else
                    {
                        // Moves are ignored while blink is enabled and a blink unit is set.
                        if (!mBlinkModule.mEnable || BlinkModule.mBlinkWuJiang == null)
                        {
                            Vector3 dest = (Vector3)evt.GetParam("Destination");
                            bool bCanMove = true;

                            #region 引导

                            if (-1 != mGuideRadius)
                            {
                                // Example: Pos (0,0,0) and Radius 3 after the delay: Destination
                                // (2,0,2) has squared distance 8 ≤ 9, so the move goes ahead, the
                                // guide is cleared and EN_MOVE_XUANQU_SUCCESS posted; (3,0,1)
                                // gives 10 > 9 and is refused with the guide kept.
                                if (mGuideDelayDeltaTime < mGuideDelayTime)
                                {
                                    bCanMove = false;
                                }

                                if (bCanMove)
                                {
                                    if (Vector3.SqrMagnitude(dest - mGuidePos) > mGuideRadius * mGuideRadius)
                                    {
                                        bCanMove = false;
                                    }
                                    else
                                    {
                                        mGuideRadius = -1;
                                        mGuideDelayDeltaTime = 0;
                                        EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_MOVE_XUANQU_SUCCESS));
                                    }
                                }
                            }
                            #endregion

                            if (bCanMove)
                            {
                                #region 移动到指定位置或目标上
                                bool bIsHoldOn = (bool)evt.GetParam("IsHoldOn");


                                Event moveEvt = EventManager.GetSingleton().CreateEvent(EEventName.EN_NAVI_TO_PICKPOS_CMD);
                                moveEvt.AddParam("Destination", evt.GetParam("Destination"));

                                EventManager.GetSingleton().SendEvent(moveEvt, GetMyWuJiang(eFormationJob.EFJ_MainCommander).eventReceiver);
                                FxEffectManager.Instance().AttachPickedEffectToPos(dest);
                                FxEffectManager.Instance().AttachPickedEffectToGameObj(null);
                                #endregion
                            }
                        }
                    }
                }
            }
            else if (evt.GetName() == EEventName.EN_INPUT_ATTACK_CMD)
            {
                // Outside team battles every attack input goes straight to the commander's
                // UseSkill. In team battles slot 0's AI, cast to AiWuJiang_1, decides: while it is
                // attacking a picked target, normal attacks are ignored and only other skills
                // fire.
                if (IsTeam)
                {
                    if ((myWuJiang[0].GetAI() as AiWuJiang_1).mState == WJ_AI_STATE.AttackPickedTarget)
                    {
                        if ((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex") != EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                        {
                            return GetMyWuJiang(eFormationJob.EFJ_MainCommander).UseSkill((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"), true);
                        }
                    }
                    else
                    {
                        if ((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex") == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
                        {
                            Unit pickPartnerAutoTarget = null;
                            // A normal attack with no target searches for slot 0: first the
                            // nearest attackable unit within normalSkillAutoAngle and
                            // normalSkillAutoDistance, then within a full 360 degrees at the same
                            // distance. The distance is passed squared, so 5 becomes 25.
                            if (myWuJiang[0].Target == null)
                            {
                                float angle = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoAngle;
                                float dist = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance;

                                Unit target = UnitManager.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], angle, Mathf.Pow(dist, 2), false);

                                if (target == null)
                                {
                                    target = UnitManager.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], 360, Mathf.Pow(dist, 2), false);
                                }

                                if (target != null)
                                {
                                    pickPartnerAutoTarget = target;

                                    Event autoAttackEvt = EventManager.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                                    autoAttackEvt.AddParam("Target", pickPartnerAutoTarget);
                                    EventManager.GetSingleton().SendEvent(autoAttackEvt, myWuJiang[0].eventReceiver);
                                }
                            }
                            else
                            {
                                float dist = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance;
                                Vector3 v3 = myWuJiang[0].GetDynamicModel().GetTransform().position - myWuJiang[0].Target.GetDynamicModel().GetTransform().position;

                                // A current target within normalSkillAutoDistance is attacked
                                // directly; with distance 5, a target 4 away gives 16 ≤ 25. A
                                // farther target triggers the same two-step search, and if nothing
                                // is found no attack is sent.
                                if (v3.sqrMagnitude <= dist * dist)
                                {
                                    Event attackEvt = EventManager.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                                    attackEvt.AddParam("Target", myWuJiang[0].Target);
                                    EventManager.GetSingleton().SendEvent(attackEvt, myWuJiang[0].eventReceiver);
                                }
                                else
                                {

                                    float angle = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoAngle;
                                    float dist2 = Singleton<GlobalSetup>.GetSingleton().normalSkillAutoDistance;

                                    Unit target = UnitManager.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], angle, Mathf.Pow(dist2, 2), false);

                                    if (target == null)
                                    {
                                        target = UnitManager.GetSingleton().NearestCanAttackObjectInAngle(myWuJiang[0], 360, Mathf.Pow(dist2, 2), false);
                                    }

                                    if (target != null)
                                    {
                                        pickPartnerAutoTarget = target;


                                        Event autoAttackEvt = EventManager.GetSingleton().CreateEvent(EEventName.EN_ATTACK_PICKTARGET_CMD);
                                        autoAttackEvt.AddParam("Target", pickPartnerAutoTarget);
                                        EventManager.GetSingleton().SendEvent(autoAttackEvt, myWuJiang[0].eventReceiver);
                                    }

                                }
                            }
                        }
                        else
                        {
                            return GetMyWuJiang(eFormationJob.EFJ_MainCommander).UseSkill((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"), true);
                        }
                    }
                }
                else
                {
                    return GetMyWuJiang(eFormationJob.EFJ_MainCommander).UseSkill((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"), true);
                }

            }
            else if (evt.GetName() == EEventName.EN_USE_MINGJIANGSKILL)
            {
                // minjiang is the 1-based slot number for UseMinJiangSkill; the handler returns
                // true even when the skill is on cooldown.
                UseMinJiangSkill(Convert.ToInt32(evt.GetParam("minjiang")));
                return true;
            }
            else if (evt.GetName() == EEventName.EN_AUTO_BATTLE)
            {
                // Toggles auto battle and applies it to the MainCommandIndex unit's AI; turning it
                // off while that unit's FSM reports state type 7 resets the unit to idle. The new
                // value also becomes the one Exit restores in team battles.
                PlayState.mainPlayer.mCompleteMember.AutoBattleEnable = !PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
                myWuJiang[MainCommandIndex].GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
                if (!PlayState.mainPlayer.mCompleteMember.AutoBattleEnable && myWuJiang[MainCommandIndex].GetFSM().CurrentState().StateType() == 7)
                {
                    myWuJiang[MainCommandIndex].ResetToIdle();
                }
                mOldAutoBattleEnable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
                AttackControlUI attackUI = mBattleUI.GetComponent<AttackControlUI>();
                if (attackUI != null)
                {
                    attackUI.SwitchDisplayMode(PlayState.mainPlayer.mCompleteMember.AutoBattleEnable);
                }
            }
            else if (evt.GetName() == EEventName.EN_AUTO_CAST_SPELL)
            {
                // AutoCastSpell is set to exactly the Enable value here.
                bool bEnable = (bool)evt.GetParam("Enable");
                PlayState.mainPlayer.mCompleteMember.AutoCastSpellEnable = bEnable;
                GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetAI().SetParam("AutoCastSpell", PlayState.mainPlayer.mCompleteMember.AutoCastSpellEnable);
            }
            else if (evt.GetName() == EEventName.EN_INPUT_CHANGE_PIONEER)//换人
            {
                RequestChangeWJ((int)evt.GetParam("WJGuid"));
            }
            else if (evt.GetName() == EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE)
            {
                #region 敌人伤害统计

                // Damage-taken statistics: listBattleTongJi holds one item per unit id and is
                // shared with the damage-dealt handler, so a unit that both deals and takes damage
                // has a single entry.
                Unit battleObject = (Unit)evt.GetParam("BE_ATTACKER");

                BattleUnitStatItem pBattleUnitStatItem = listBattleTongJi.Find(x => x.UnitId == battleObject.Id);

                if (pBattleUnitStatItem == null)
                {
                    pBattleUnitStatItem = new BattleUnitStatItem();

                    // Identity fields are filled only when the item is created, for monsters and
                    // WuJiang; the totals below are copied from the unit's attributes on every
                    // event, so they are running totals, not increments.
                    if (battleObject.GetType() == UnitType.UT_Monster)
                    {
                        pBattleUnitStatItem.UnitId = battleObject.Id;

                        pBattleUnitStatItem.Name = battleObject.GetName();

                        pBattleUnitStatItem.Type = battleObject.GetType();

                        pBattleUnitStatItem.mMonsterCfg = (battleObject as Monster).Attribute.mMonsterProperty;

                        pBattleUnitStatItem.UnitTeam = battleObject.mTeam;

                        pBattleUnitStatItem.UnitStarLevel = 0;

                        pBattleUnitStatItem.UnitLevel = (int)(battleObject as Monster).Attribute.mLevel;

                        pBattleUnitStatItem.strUnitHeadAtlas = (battleObject as Monster).Attribute.mMonsterProperty.HeadIconAtlasName;

                        pBattleUnitStatItem.strUnitHeadSprite = (battleObject as Monster).Attribute.mMonsterProperty.HeadIconSpriteNmae;

                        pBattleUnitStatItem.mPinZhi = (PinZhi)(battleObject as Monster).Attribute.mMonsterProperty.PinJiel;
                    }
                    else if (battleObject.GetType() == UnitType.UT_WuJiang)
                    {
			            pBattleUnitStatItem.UnitId = battleObject.Id;

                        pBattleUnitStatItem.Name = battleObject.GetName();

                        pBattleUnitStatItem.Type = battleObject.GetType();

                        pBattleUnitStatItem.mWuJiangCfg = (battleObject as WuJiang).WuJiangInfo.WuJiangCfg;

                        pBattleUnitStatItem.mHeroJob = (int)(battleObject as WuJiang).WuJiangInfo.WuJiangCfg.mJob;

                        pBattleUnitStatItem.UnitTeam = battleObject.mTeam;

                        pBattleUnitStatItem.UnitStarLevel = (battleObject as WuJiang).WuJiangInfo.Stars;

                        pBattleUnitStatItem.strUnitHeadAtlas = (battleObject as WuJiang).Attribute.mWuJiangPropertyCfg.uBigHeadAtalsName;

                        pBattleUnitStatItem.strUnitHeadSprite = (battleObject as WuJiang).Attribute.mWuJiangPropertyCfg.uBigHeadSpriteName;

                        // Marks units whose TargetGuid is the main player's guid.
                        pBattleUnitStatItem.mSelectSelf = (battleObject as WuJiang).WuJiangInfo.TargetGuid == PlayState.mainPlayer.Attribute.mGuid;

                        pBattleUnitStatItem.mPinZhi = (battleObject as WuJiang).Attribute.mWuJiangPropertyCfg.mPinZhi;
                    }
                    listBattleTongJi.Add(pBattleUnitStatItem);
                }

                pBattleUnitStatItem.mAllBeAttackDamage = battleObject.Attribute.mAllBeAttackDamage;

                pBattleUnitStatItem.mCurHp = battleObject.Attribute.mCurHp;

                pBattleUnitStatItem.mMaxHp = battleObject.Attribute.mMaxHp;

                #endregion

            }
            else if (evt.GetName() == EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE)
            {
                #region 己方伤害统计

                // Damage-dealt statistics use the same list and creation rules as the damage-taken
                // handler, then copy the attacker's damage breakdown, healing and HP.
                Unit battleObject = (Unit)evt.GetParam("ATTACKER");

                BattleUnitStatItem pBattleUnitStatItem = null;

                foreach (BattleUnitStatItem BattleStatItem in listBattleTongJi)
                {
                    if (BattleStatItem.UnitId == battleObject.Id)
                    {
                        pBattleUnitStatItem = BattleStatItem;
                        break;
                    }
                }

                if (pBattleUnitStatItem == null)
                {
                    pBattleUnitStatItem = new BattleUnitStatItem();

                    if (battleObject.GetType() == UnitType.UT_Monster)
                    {
                        pBattleUnitStatItem.UnitId = battleObject.Id;

                        pBattleUnitStatItem.Name = battleObject.GetName();

                        pBattleUnitStatItem.Type = battleObject.GetType();

                        pBattleUnitStatItem.mMonsterCfg = (battleObject as Monster).Attribute.mMonsterProperty;

                        pBattleUnitStatItem.UnitTeam = battleObject.mTeam;

                        pBattleUnitStatItem.UnitStarLevel = 0;

                        pBattleUnitStatItem.UnitLevel = (int)(battleObject as Monster).Attribute.mLevel;

                        pBattleUnitStatItem.strUnitHeadAtlas = (battleObject as Monster).Attribute.mMonsterProperty.HeadIconAtlasName;

                        pBattleUnitStatItem.strUnitHeadSprite = (battleObject as Monster).Attribute.mMonsterProperty.HeadIconSpriteNmae;

                        pBattleUnitStatItem.mPinZhi = (PinZhi)(battleObject as Monster).Attribute.mMonsterProperty.PinJiel;
                    }
                    else if (battleObject.GetType() == UnitType.UT_WuJiang)
                    {
			            pBattleUnitStatItem.UnitId = battleObject.Id;

                        pBattleUnitStatItem.Name = battleObject.GetName();

                        pBattleUnitStatItem.Type = battleObject.GetType();

                        pBattleUnitStatItem.mWuJiangCfg = (battleObject as WuJiang).WuJiangInfo.WuJiangCfg;

                        pBattleUnitStatItem.mHeroJob = (int)(battleObject as WuJiang).WuJiangInfo.WuJiangCfg.mJob;

                        pBattleUnitStatItem.UnitTeam = battleObject.mTeam;

                        pBattleUnitStatItem.UnitStarLevel = (battleObject as WuJiang).WuJiangInfo.Stars;

                        pBattleUnitStatItem.strUnitHeadAtlas = (battleObject as WuJiang).Attribute.mWuJiangPropertyCfg.uBigHeadAtalsName;

                        pBattleUnitStatItem.strUnitHeadSprite = (battleObject as WuJiang).Attribute.mWuJiangPropertyCfg.uBigHeadSpriteName;

                        pBattleUnitStatItem.mSelectSelf = (battleObject as WuJiang).WuJiangInfo.TargetGuid == PlayState.mainPlayer.Attribute.mGuid;

                        pBattleUnitStatItem.mPinZhi = (battleObject as WuJiang).Attribute.mWuJiangPropertyCfg.mPinZhi;
                    }
                    listBattleTongJi.Add(pBattleUnitStatItem);
                }
                pBattleUnitStatItem.UnitAttackDamage = battleObject.Attribute.mAllAttackDamage;

                pBattleUnitStatItem.mAllPhyDamage = battleObject.Attribute.mAllPhyDamage;
                pBattleUnitStatItem.mAllMagDamage = battleObject.Attribute.mAllMagDamage;
                pBattleUnitStatItem.mAllRealDamage = battleObject.Attribute.mAllRealDamage;

                pBattleUnitStatItem.mAllCureValue  = battleObject.Attribute.mAllCureValue;
                pBattleUnitStatItem.mAllSkillDamageOrCure = battleObject.Attribute.mAllSkillDamageOrCure;

                pBattleUnitStatItem.mCurHp = battleObject.Attribute.mCurHp;

                pBattleUnitStatItem.mMaxHp = battleObject.Attribute.mMaxHp;

                #endregion
            }
            else if(evt.GetName() == EEventName.EN_CREATE_ASSIST_WUJIANG)
            {
                #region 助战

                // ResID arrives as a string and is parsed as an unsigned integer, which throws if
                // it is not a number.
                uint resID = Convert.ToUInt32((string)evt.GetParam("ResID"));

                WuJiangInfo info = new WuJiangInfo(resID);

                info.Stars = Convert.ToInt32(evt.GetParam("Star"));

                // The assist unit is created at the commander's transform under the main player's
                // guid. It is not put in any slot or in teamWuJiang, so swaps, the all-dead check
                // and BattleEnd do not see it.
                WuJiang wujiang = UnitManager.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(), UnitType.UT_WuJiang, resID, GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetDynamicModel().GetTransform().position, GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetDynamicModel().GetTransform().rotation, PlayState.mainPlayer.Attribute.mGuid, eFormationJob.EFJ_MainCommander, false, 1, true, 0, false, -1, info, true, false, MapUnitType.none, false) as WuJiang;

                wujiang.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);

                TeamManager.GetSingleton().AddToTeam(GetMyWuJiang(eFormationJob.EFJ_MainCommander).mTeam, wujiang, false);

                // It follows the commander with the EAI_3 AI and EnableMingJiang set, and is
                // placed at a random point around the commander with range arguments 2 and 4.
                AiWuJiang_3 pAi = wujiang.ChangeAI(EAiType.EAI_3) as AiWuJiang_3;
                pAi.Build(GetMyWuJiang(eFormationJob.EFJ_MainCommander));
                pAi.SetParam("EnableMingJiang", true);

                Vector3 randomPos = Vector3.zero;

                Vector3 center = GetMyWuJiang(eFormationJob.EFJ_MainCommander).GetPosition();
                Vector3 targetPos = center;
                float minDist = 2;
                float maxDist = 4;
                float maxOffset = 0;
                Vector3 destDir = new Vector3();
                
                CommonUtils.GetAroundRandomPos(center, targetPos, ref randomPos, minDist, maxDist, maxOffset, destDir);
                wujiang.SetPosition(randomPos);

                BaseController.PlayWuJiangComeOutEffect(wujiang, 0);

                #endregion
            }
            return false;
        }

        /// <summary>
        /// JiHuo messages do anything only outside team battles, where the module exists.
        /// </summary>
        public override void DoJiHuo(MsgJiHuo info)
        {
            if (mJiHuoModule != null)
            {
                mJiHuoModule.DoJiHuo(info);
            }
        }

        public override void DoChangePioneer(MsgChangeWJNew wjData)
        {
            // Only swaps for the main player are applied; player_guid is cast to int before the
            // comparison.
            if ((int)wjData.player_guid == PlayState.mainPlayer.Attribute.mGuid)
            {
                ChangeMyPioneer(wjData);
            }
        }
        #endregion

        /// <summary>
        /// Counts dead units across all five slots, reserves included; empty slots do not count.
        /// </summary>
        public int GetMemberDeadCount()
        {
            int nMemberDeadCount = 0;

            for (int i = 0; i < myWuJiang.Length; i++)
            {
                if (myWuJiang[i] != null && myWuJiang[i].IsDie)
                {
                    nMemberDeadCount++;
                }
            }

            return nMemberDeadCount;
        }

        /// <summary>
        /// Turns on the NavMesh obstacle of every slot unit, reserves included, except excepteOne.
        /// </summary>
        public void OpenNavMeshObstacle(Unit excepteOne)
        {
            foreach (WuJiang myWJ in myWuJiang)
            {
                if (myWJ != null && myWJ != excepteOne)
                {
                    myWJ.SetNavMeshObstacle(true);
                }
            }
        }

        #region 私有函数
        /// <summary>
        /// Regenerates HP for the reserves (EFJ_BackUp_1 and EFJ_BackUp_2) every 3 seconds outside
        /// server-driven real PVP, capping the ratio-based part at
        /// FightCfg.ChangePioneerHPRestoreLimitRatio.
        /// </summary>
        private void BackUpRestore(float deltaTime)
        {
            if (!GameManager.GetSingleton().IsServerRealPVP)
            {
                mHpDeltaTime += deltaTime;
                if (mHpDeltaTime >= 3.0f)
                {
                    // Subtracting 3 keeps the remainder: frames of 1.4 s reach 4.2 on the third
                    // frame, heal once and carry 1.2.
                    mHpDeltaTime -= 3.0f;
                    WuJiang dummy = GetMyWuJiang(eFormationJob.EFJ_BackUp_1);
                    if (dummy != null && !dummy.IsDie)
                    {
                        // Example: max 1000, current 500 (ratio 0.5), limit 0.8, restore ratio
                        // 0.5: 0.5 + 0.5 > 0.8, so the ratio is cut to 0.3 and 300 plus
                        // GetHPRestoreValue is added. The flat value is added after the cap, so it
                        // can take HP past the limit. At or above the limit nothing is added.
                        float ratio = 1.0f * dummy.Attribute.mCurHp / dummy.Attribute.mMaxHp;
                        if (ratio < Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio)
                        {
                            float restoreRatio = dummy.GetHPRestoreRatio();
                            if ((restoreRatio + ratio) > Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio)
                            {
                                restoreRatio = Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio - ratio;
                            }

                            dummy.Attribute.mCurHp += (int)(restoreRatio * dummy.Attribute.mMaxHp + dummy.GetHPRestoreValue());
                        }
                    }

                    // Same rule for the second reserve.
                    dummy = GetMyWuJiang(eFormationJob.EFJ_BackUp_2);
                    if (dummy != null && !dummy.IsDie)
                    {
                        float ratio = 1.0f * dummy.Attribute.mCurHp / dummy.Attribute.mMaxHp;
                        if (ratio < Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio)
                        {
                            float restoreRatio = dummy.GetHPRestoreRatio();
                            if ((restoreRatio + ratio) > Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio)
                            {
                                restoreRatio = Singleton<FightCfg>.GetSingleton().ChangePioneerHPRestoreLimitRatio - ratio;
                            }

                            dummy.Attribute.mCurHp += (int)(restoreRatio * dummy.Attribute.mMaxHp + dummy.GetHPRestoreValue());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Pausing records and disables the AI of fielded slots 0–2; resuming restores each
        /// recorded flag and turns AI on for any fielded unit that was not recorded, such as one
        /// swapped in during the pause. Reserves are not touched.
        /// </summary>
        private void PauseController(bool value)
        {
            if (value)
            {
                mAllWujiangAIStateBeforePause.Clear();
                for (int i = 0; i < 3; i++)
                {
                    if (myWuJiang[i] != null)
                    {
                        mAllWujiangAIStateBeforePause[myWuJiang[i]] = myWuJiang[i].GetAI().Enable;
                        myWuJiang[i].GetAI().Enable = false;
                    }
                }

                mControllerPaused = true;
            }
            else
            {
                for (int i = 0; i < 3; i++)
                {
                    if (myWuJiang[i] != null)
                    {
                        bool bEnable = false;
                        if (mAllWujiangAIStateBeforePause.TryGetValue(myWuJiang[i], out bEnable))
                        {
                            myWuJiang[i].GetAI().Enable = bEnable;
                        }
                        else
                        {
                            myWuJiang[i].GetAI().Enable = true;
                        }

                    }
                }
                mAllWujiangAIStateBeforePause.Clear();
                mControllerPaused = false;
            }

        }

        /// <summary>
        /// valid true applies buff 20 to all living slot units when no region area is entered;
        /// false shortens each applied buff to 2 via ReSetDurationTime. In server-driven real PVP
        /// both directions become network requests instead. Any exception is logged and not
        /// rethrown.
        /// </summary>
        private void SpeedBuff(bool valid)
        {
            try
            {
                if (valid)
                {
                    Region region = (GameStateManager.GetSingleton().CurrentState as PlayState).Region;

                    // Stays true only when no area of the region is in ENTER state; one entered
                    // area skips the buff.
                    bool bInRegionArea = true;

                    foreach (KeyValuePair<int, Area> kv in region.mAreas)
                    {
                        if (kv.Value.State == RegionState.ENTER)
                        {
                            bInRegionArea = false;
                            break;
                        }
                    }

                    if (bInRegionArea)
                    {
                        if (!GameManager.GetSingleton().IsServerRealPVP)
                        {
                            // Buff 20 is removed from living units before being added again, and
                            // mSpeedBuff is rebuilt from the returned Buff objects for the later
                            // shortening.
                            mSpeedBuff.Clear();

                            for (int i = 0; i < myWuJiang.Length; i++)
                            {
                                if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                                {
                                    myWuJiang[i].RemoveBuff(20);
                                }
                            }

                            for (int i = 0; i < myWuJiang.Length; i++)
                            {
                                if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                                {
                                    mSpeedBuff.Add(myWuJiang[i].AddBuff(20, 0, (int)myWuJiang[i].Attribute.mLevel, myWuJiang[i], null));
                                }
                            }
                        }
                        else if (-1 == mTeamAddSpeedBuffMsgID)
                        {
                            // The send action puts the current request id into msg.guid, and the
                            // reply check accepts only an EN_REGION_WUJIANG_ADD_SPEEDUP whose GUID
                            // equals it, setting the id back to -1 so the next request can be
                            // made.
                            mTeamAddSpeedBuffMsgID = DelegateSendNetMsgManager.GetSingleton().Register(
                                () =>
                                {
                                    MsgCommonRet msg = new MsgCommonRet();
                                    msg.guid = (ulong)mTeamAddSpeedBuffMsgID;
                                    NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgAddBuffByClient, msg);
                                },
                                (_evt) =>
                                {
                                    bool ret = Convert.ToInt32(_evt.GetParam("GUID")) == mTeamAddSpeedBuffMsgID;
                                    if (ret)
                                    {
                                        mTeamAddSpeedBuffMsgID = -1;
                                    }
                                    return ret;
                                },
                                EEventName.EN_REGION_WUJIANG_ADD_SPEEDUP);
                        }

                    }
                }
                else
                {
                    if (!GameManager.GetSingleton().IsServerRealPVP)
                    {
                        for (int i = 0; i < mSpeedBuff.Count; i++)
                        {
                            // Shortens each buff from the last application instead of removing it;
                            // the list is then emptied, so a second call does nothing.
                            mSpeedBuff[i].ReSetDurationTime(2);
                        }
                        mSpeedBuff.Clear();
                    }
                    else if (-1 == mTeamRemoveSpeedBuffMsgID)
                    {
                        // The removal request is matched on its own id and
                        // EN_REGION_WUJIANG_REMOVE_SPEEDUP in the same way.
                        mTeamRemoveSpeedBuffMsgID = DelegateSendNetMsgManager.GetSingleton().Register(
                               () =>
                               {
                                   MsgCommonRet msg = new MsgCommonRet();
                                   msg.guid = (ulong)mTeamRemoveSpeedBuffMsgID;
                                   NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgChangeBuffEndTimeByClient, msg);
                               },
                               (_evt) =>
                               {
                                   bool ret = Convert.ToInt32(_evt.GetParam("GUID")) == mTeamRemoveSpeedBuffMsgID;
                                   if (ret)
                                   {
                                       mTeamRemoveSpeedBuffMsgID = -1;
                                   }
                                   return ret;
                               },
                               EEventName.EN_REGION_WUJIANG_REMOVE_SPEEDUP);
                    }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(CommonUtils.GetExceptionFormat(e));
            }

        }

        /// <summary>
        /// Applies buff 34 to every living slot unit locally, or in server-driven real PVP
        /// registers one request sending guid 1 whose reply check accepts any
        /// EN_REGION_WUJIANG_ADD_SPEEDUP2.
        /// </summary>
        private void SpeedBuff2()
        {
            if (!GameManager.GetSingleton().IsServerRealPVP)
            {
                for (int i = 0; i < myWuJiang.Length; i++)
                {
                    if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                    {
                        myWuJiang[i].AddBuff(34, 0, (int)myWuJiang[i].Attribute.mLevel, myWuJiang[i], null);
                    }
                }
                return;
            }

            DelegateSendNetMsgManager.GetSingleton().Register(
                                       () =>
                                       {
                                           MsgCommonRet msg = new MsgCommonRet();
                                           msg.guid = 1;
                                           NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgAddBuffByClientFB, msg);
                                       },
                                       (_evt) =>
                                       {
                                           return true;
                                       },
                                       EEventName.EN_REGION_WUJIANG_ADD_SPEEDUP2);
        }

        /// <summary>
        /// Runs once from Update when BattleFinish reaches FinishEnd: closes the battle UI and map,
        /// opens the result screen for the battle type, then stops every living fielded unit and
        /// teammate and pauses energy again.
        /// </summary>
        private void BattleEnd()
        {
            FxEffectManager.Instance().DetachCommanderEffectToGameObj();//去除主相机箭头特效

            if (Region.UseYaoGan)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleUI>().Close();
            }
            else
            {
                NewUIModulesManager.GetSingleton().GetUIModules<PVEBattle2UI>().Close();
            }
            MapUI.GetInstance().Close();

            if (!IsTeam)
            {
                // SHI_LIAN results go to ShiLianMainUI; mFinishInfo must then be a MsgActProtos.
                if (mRegionType == ERegionType.ETR_SHI_LIAN)
                {
                    // 处理试炼战斗结算
                    ShiLianMainUI.HandleAwardsUI((this.mBattleFinish.mFinishInfo as MsgActProtos).shi_lian.shi_lian_result);

                }
                else if (mRegionType == ERegionType.ERT_NEWUSER_FB)
                {
                    // A won NEWUSER_FB clears the player's WuJiang data and asks to return to the
                    // main city; a loss opens nothing here.
                    if (mBattleFinish.mWin)
                    {
                        //由于重复进行新手本,所以必须把武将清除,否则有问题
                        PlayState.mainPlayer.mCompleteMember.WuJiangData.Clear();
                        NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
                    }
                }
                else
                {
                    if (mBattleFinish.mWin)
                    {
                        // The win screen shows the first living unit in slot order, falling back
                        // to the commander when all are dead.
                        WuJiang WuJiangShow = GetMyWuJiang(eFormationJob.EFJ_MainCommander);

                        for (int i = 0; i < myWuJiang.Length; i++)
                        {
                            if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                            {
                                WuJiangShow = myWuJiang[i];
                                break;
                            }
                        }

                        NewUIModulesManager.GetSingleton().GetUIModules<WinUI>().Open
                        (
                        new object[]{ "Win", WinUI.UIType.Star,
                        WuJiangShow.WuJiangInfo.WuJiangCfg,
                        (GameStateManager.GetSingleton().CurrentState as PlayState).FbInfo,
                        mBattleFinish.mStarCount,
                        WinUI.ContinueType.OpenGuanKa }
                        );
                    }
                    else
                    {
                        NewUIModulesManager.GetSingleton().GetUIModules<FailUI>().Open(new object[] { WinUI.ContinueType.OpenGuanKa });
                    }
                }
            }
            else
            {
                for (int i = 0; i < teamWuJiang.Count; ++i)
                {
                    NewUIModulesManager.GetSingleton().GetUIModules<IndicateUI>().UnRegister(teamWuJiang[i]);
                }

                // Team results come from MsgActResult, where win equal to 1 is a win; the last
                // argument counts teammates plus the player, so two teammates give 3.
                if ((mBattleFinish.mFinishInfo as MsgActResult).teamresult.win == 1)
                {

                    WuJiang WuJiangShow = GetMyWuJiang(eFormationJob.EFJ_MainCommander);
                    for (int i = 0; i < myWuJiang.Length; i++)
                    {
                        if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                        {
                            WuJiangShow = myWuJiang[i];
                            break;
                        }
                    }
                    NewUIModulesManager.GetSingleton().GetUIModules<WinUI>().Open
                    (
                    new object[]{ "TEAMWin",WinUI.UIType.Team,WuJiangShow.WuJiangInfo.WuJiangCfg,
                    mCCSMsgTeamFBInfo,
                    WinUI.ContinueType.BackMainCity,
                    teamWuJiang.Count + 1}
                    );
                }
                else
                {
                    NewUIModulesManager.GetSingleton().GetUIModules<FailUI>().Open(new object[] { WinUI.ContinueType.BackMainCity });//显示失败
                }
            }

            //武将动作设置为空闲
            for (int i = 0; i < 3; i++)
            {
                // Only living fielded units are stopped; reserves and dead units keep their state.
                if (myWuJiang[i] != null && !myWuJiang[i].IsDie)
                {
                    myWuJiang[i].GetAI().Enable = false;
                    myWuJiang[i].ResetToIdle();
                }
            }

            for (int i = 0; i < teamWuJiang.Count; i++)
            {
                if (teamWuJiang[i] != null && !teamWuJiang[i].IsDie)
                {
                    teamWuJiang[i].GetAI().Enable = false;
                    teamWuJiang[i].ResetToIdle();
                }
            }

            // Energy stays paused after the battle until BeingFight unpauses it.
            BaseController.mIsPauseEnergy = true;
        }
        #endregion
    }
}
