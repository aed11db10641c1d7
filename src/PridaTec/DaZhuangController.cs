/*
 * Runs the BTTYPE_DAZHUANG battle, stepping through DaZhuangPhase as events arrive and as Update
 * runs its timers. The constructor registers the events that apply for the whole battle. On map
 * load the 321 countdown plays; when it finishes, a delegated ready message is registered, and
 * EN_CAN_FIGHT then switches on input handling and unit AI. Damage events add up in mHurt and in
 * the per-unit stats, and a timeout sends mHurt to the server and stops the fight. The server's
 * result and record are stored by OnEvent, and Update shows them on the win or fail UI once
 * mCanJieSuan is set.
 */
using UnityEngine;
using NetProto;
using System.Security.AccessControl;
using System;

namespace PridaTec
{
    /// <summary>
    /// 进入大战切换回调
    /// </summary>
    public class DaZhuangController : BaseController
    {
        /// <summary>
        /// Phases in the order the controller moves through them: ZhunbeiBattle sets ZHUNBEI,
        /// EN_CAN_FIGHT sets BATTLEING, StopBattle sets ZHIDAN, and Update moves ZHIDAN to
        /// WAITSERVER after showZhiDanTimeLong. EN_Battle_Result (only from ZHIDAN) and
        /// EN_NIER_POJILU (from any phase) set END. NONE is only the starting value.
        /// </summary>
        public enum DaZhuangPhase
        {
            BTPH_NONE, //未开始
            BTPH_ZHUNBEI, //准备
            BTPH_BATTLEING,//战斗进行中
            BTPH_ZHIDAN,//制作数据
            BTPH_WAITSERVER,//请求服务器数据
            BTPH_END,  //战斗结束 
        }

        public override BattleType GetType()
        {
            return BattleType.BTTYPE_DAZHUANG;
        }

        /// <summary>
        /// Set to 1 when a result of 1 goes to the win UI and to -1 when a result of 2 goes to the
        /// fail UI. The record is routed by this value, so a record handled while it is still 0 is
        /// cleared without being shown.
        /// </summary>
        int tf = 0;
        /// <summary>
        /// Unscaled seconds that the ZHIDAN phase lasts; Update counts it down and moves the phase
        /// on when it reaches 0.
        /// </summary>
        float showZhiDanTimeLong = 2f;
        DaZhuangPhase mBattlePhase = DaZhuangPhase.BTPH_NONE;
        
        /// <summary>
        /// Set by EN_MONSTER_DIED; it starts the monster-death timer in Update.
        /// </summary>
        private bool   isMonsterdie = false;
        /// <summary>
        /// Set by the timeout event; it starts the timeout timer in Update.
        /// </summary>
        private bool   istimeout = false;
        /// <summary>
        /// Unscaled seconds since the monster death. Once the sequence finishes it is parked at
        /// -100000, far below every threshold.
        /// </summary>
        float monterdietime = 0;
        private float timeouttime = 0;
        /// <summary>
        /// Shared by the timeout path and the monster-death path, so only the first path to reach
        /// its threshold plays a Victory animation.
        /// </summary>
        bool isplayvictory=false;
        /// <summary>
        /// Id of the delegated ready-message registration, or -1 when none is held.
        /// </summary>
        private int m321MsgDelegateID = -1;
        /// <summary>
        /// Running total of the hurt values from EN_UNIT_ALLATTACKDAMAGE_UPDATE_TO_DAZHUANG. It is
        /// shown in the battle UI and sent as ExParam3 when the fight times out.
        /// </summary>
        int mHurt = 0;

        /// <summary>
        /// Server battle result kept by EN_Battle_Result until Update can show it. Update sets it
        /// to null once it has been shown.
        /// </summary>
        NetProto.CCMsgResultDailyActToclinet mJieGuo=null;
        /// <summary>
        /// Record message kept by EN_NIER_POJILU until Update routes it to the win or fail UI.
        /// </summary>
        NetProto.MsgDailyActOverRecord mPoJiLuJieGuo=null;
        /// <summary>
        /// Set by Update when either end sequence finishes, and nothing in this class clears it.
        /// From then on, results that arrive later are still shown on the next frame.
        /// </summary>
        public bool mCanJieSuan = false;
        /// <summary>
        /// Registers only the events that apply for the whole battle. Move, attack, auto-battle and
        /// scene-pick input are added later by BeginBattle, so they are not received before
        /// EN_CAN_FIGHT.
        /// </summary>
        public DaZhuangController(Region region)
            : base(region)
        {
            eventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.RegisterEvent(EEventName.EN_AUTO_CAST_SPELL); 

            eventReceiver.RegisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            eventReceiver.RegisterEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
            eventReceiver.RegisterEvent(EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE);

            eventReceiver.RegisterEvent(EEventName.EN_Battle_Pause);

            eventReceiver.RegisterEvent(EEventName.EN_CREATE_ASSIST_WUJIANG);
            eventReceiver.RegisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_JIHUO_CMD);

            eventReceiver.RegisterEvent(EEventName.EN_MapLoadFinish);

            eventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_ENTER);
            eventReceiver.RegisterEvent(EEventName.EN_REGIONAREA_EXIT);
            eventReceiver.RegisterEvent(EEventName.EN_PORTAL_ENTER);
            eventReceiver.RegisterEvent(EEventName.EN_PORTAL_VALID);
            eventReceiver.RegisterEvent(EEventName.EN_PORTAL_EXIT);

            eventReceiver.RegisterEvent(EEventName.EN_ShowPlayerInfo_Finish);
            eventReceiver.RegisterEvent(EEventName.EN_321Fight_Finish);
            eventReceiver.RegisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);

            eventReceiver.RegisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.RegisterEvent(EEventName.EN_NIER_POJILU);
        
            eventReceiver.RegisterEvent(EEventName.EN_MONSTER_DIED);
            eventReceiver.RegisterEvent(EEventName.EN_SkillEND_CMD_ALL);
            eventReceiver.RegisterEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE_TO_DAZHUANG);
            // The hurt total and the pending result start empty for each new controller.
            mHurt = 0;
            mJieGuo = null;
            mBattleUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<DaZhuangBattleUI>();
        }
        CameraSmoothTrackCtrl mCameraCtrl;
        public void CreateParkourCamera()
        {
            //做这句话是为了把摄像机的特效组件刷新，之前一直会有黑线
            mCameraCtrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(ECameraControlType.ECCT_SMOOTHTRACK) as CameraSmoothTrackCtrl;
            // Refresh is called on the controller returned by ActiveCtrl, which is also stored in
            // mCameraCtrl.
            mCameraCtrl.Refresh(); 
        }

        public void ZhanDouTongJi(int newItem)
        {     
            // The UI only shows the running total while the fight is on. Hurt that arrives in
            // other phases still adds to mHurt but is not displayed until the next update during
            // BATTLEING. For example, hits of 120 and then 80 show 120 and then 200.
            if (mBattlePhase == DaZhuangPhase.BTPH_BATTLEING)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<DaZhuangBattleUI>().refreshShangHai(newItem);
            }
        }
        /// <summary>
        /// Unregisters every event that either the constructor or BeginBattle may have registered,
        /// then clears the two real-PVP flags on GameManager.
        /// </summary>
        public override void Exit()
        {
            eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            eventReceiver.UnregisterEvent(EEventName.EN_AUTO_BATTLE);
            eventReceiver.UnregisterEvent(EEventName.EN_AUTO_CAST_SPELL);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_CHANGE_PIONEER);
            eventReceiver.UnregisterEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE);
            eventReceiver.UnregisterEvent(EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE);

            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Pause);

            eventReceiver.UnregisterEvent(EEventName.EN_CREATE_ASSIST_WUJIANG);
            eventReceiver.UnregisterEvent(EEventName.EN_WUJIANG_DIED);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_JIHUO_CMD);

            eventReceiver.UnregisterEvent(EEventName.EN_MapLoadFinish);

            eventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_ENTER);
            eventReceiver.UnregisterEvent(EEventName.EN_REGIONAREA_EXIT);
            eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_ENTER);
            eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_VALID);
            eventReceiver.UnregisterEvent(EEventName.EN_PORTAL_EXIT);

            eventReceiver.UnregisterEvent(EEventName.EN_321Fight_Finish);
            eventReceiver.UnregisterEvent(EEventName.EN_ShowPlayerInfo_Finish);
            eventReceiver.UnregisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);

            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.UnregisterEvent(EEventName.EN_NIER_POJILU);

            eventReceiver.UnregisterEvent(EEventName.EN_PICK_SCENE_POS);
            eventReceiver.UnregisterEvent(EEventName.EN_MONSTER_DIED);
            eventReceiver.UnregisterEvent(EEventName.EN_SkillEND_CMD_ALL);
            eventReceiver.UnregisterEvent(EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE_TO_DAZHUANG);

            GameManager.GetSingleton().IsServerRealPVP = false;
            GameManager.GetSingleton().IsRealPVPFightBegin = false;
        }

        /// <summary>
        /// 上阵人物
        /// </summary>
        /// <param name="myWjs"></param>
        public void zhunbei(WuJiang[] myWjs)
        {
            // Copies the chosen units into the base class's myWuJiang slots and hides each unit's
            // head bar for this mode.
            for (int i = 0; i < myWuJiang.Length; i++)
            {
                myWuJiang[i] = myWjs[i];
                if (myWuJiang[i] != null)
                {
                    myWuJiang[i]._headHp.HeadBarPanel.SetActive(false);
                }
            }
            // Moves a unit from slot 4 into an empty slot 3. For example, [A,B,C,null,D] becomes
            // [A,B,C,D,null].
            if (myWuJiang[3] == null && myWuJiang[4] != null)
            {
                myWuJiang[3] = myWuJiang[4];
                myWuJiang[4] = null;
            }
            // The camera follows the unit passed in at index 0.
            SetTrackWJ(myWjs[0]);

            ZhunbeiBattle();
        }
        /// <summary>
        /// 准备战斗
        /// </summary>
        public void ZhunbeiBattle()
        {
            // Only sets the phase; input and AI stay off until BeginBattle runs on EN_CAN_FIGHT.
            mBattlePhase = DaZhuangPhase.BTPH_ZHUNBEI;
        }

        /// <summary>
        /// 开始战斗
        /// </summary>
        void BeginBattle()
        {
            //解锁相关事件监听
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            // Exit removes these again, and StopBattle leaves them registered.
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_USE_MINGJIANGSKILL);
            eventReceiver.RegisterEvent(EEventName.EN_AUTO_BATTLE);
            eventReceiver.RegisterEvent(EEventName.EN_PICK_SCENE_POS);

            NewUIModulesManager.GetSingleton().GetUIModules<DaZhuangBattleUI>().BeginBattle(true);
            NewUIModulesManager.GetSingleton().GetUIModules<DaZhuangBattleUI>().DongHua();

            // Auto-battle is forced on at every start, so all AIs start enabled whatever the
            // player last toggled.
            PlayState.mainPlayer.mCompleteMember.AutoBattleEnable = true;
            // Only slots 1 and 2 are switched to EAI_3 and built around the main commander. The
            // cast expects ChangeAI to return an AiWuJiang_3.
            for (int i = 1; i <= 2; i++)
            {
                if (myWuJiang[i] != null)
                {
                    AiWuJiang_3 ai = (AiWuJiang_3)myWuJiang[i].ChangeAI(EAiType.EAI_3);
                    ai.Build(GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander));
                }
            }
            // Every filled slot has its AI enabled to match the auto-battle flag, which is true at
            // this point.
            for (int i = 0; i < myWuJiang.Length; ++i)
            {
                if (myWuJiang[i] != null)
                {
                    myWuJiang[i].GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
                }
            }
            // Lets energy run during the fight. This is a static on BaseController, and StopBattle
            // sets it back to true.
            BaseController.mIsPauseEnergy = false;
        }

        /// <summary>
        /// 战斗停止
        /// </summary> 
        public void StopBattle()
        {
            // Entering ZHIDAN starts the showZhiDanTimeLong countdown in Update.
            mBattlePhase = DaZhuangPhase.BTPH_ZHIDAN;
            NewUIModulesManager.GetSingleton().GetUIModules<DaZhuangBattleUI>().BeginBattle(false);
            for (int i = 0; i < myWuJiang.Length; ++i)
            {
                if (myWuJiang[i] != null)
                {
                    // Switching off each AI stops the units from acting after the fight has ended.
                    myWuJiang[i].GetAI().Enable = false;
                }
            }

            BaseController.mIsPauseEnergy = true; 
        }
        /// <summary>
        /// Runs the base handler first and then dispatches by event name. It returns false for
        /// EN_PICK_SCENE_POS and for result or record events with no payload. The attack command
        /// returns the result of UseSkill, and every other event returns true.
        /// </summary>
        protected override bool OnEvent(Event evt)
        {
            base.OnEvent(evt);
            EEventName name = evt.GetName();
            switch (name)
            {
                // Flips the auto-battle flag and applies it to every filled slot's AI. For
                // example, true becomes false, every AI stops, and the attack UI switches to
                // manual display.
                case EEventName.EN_AUTO_BATTLE:
                    {
                        // 托管标志
                        PlayState.mainPlayer.mCompleteMember.AutoBattleEnable = !PlayState.mainPlayer.mCompleteMember.AutoBattleEnable; 

                        for (int i = 0; i < myWuJiang.Length; ++i)
                        {
                            if (myWuJiang[i] != null)
                            {
                                myWuJiang[i].GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
                            }
                        }
                       
                        // 显示托管图片
                        AttackControlUI attackUI = mBattleUI.GetComponent<AttackControlUI>();
                        // The display mode is only switched when mBattleUI has an AttackControlUI
                        // component.
                        if (attackUI != null)
                        {
                            attackUI.SwitchDisplayMode(PlayState.mainPlayer.mCompleteMember.AutoBattleEnable);
                        }
                    }
                    break;
                case EEventName.EN_CAN_FIGHT:
                    {
                        // BeginBattle runs before the phase becomes BATTLEING. Unregistering
                        // afterwards means any later EN_CAN_FIGHT does not restart the fight.
                        BeginBattle();
                        mBattlePhase = DaZhuangPhase.BTPH_BATTLEING;
                        eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT); 
                    }
                    break;
                // Moves the main commander by posting EN_MOVE_CMD with the same two input
                // parameters to its receiver.
                case EEventName.EN_INPUT_MOVE_CMD:
                    {
                        Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVE_CMD);
                        e.AddParam("rightMove", evt.GetParam("rightMove"));
                        e.AddParam("forwardMove", evt.GetParam("forwardMove"));
                        Singleton<EventManager>.GetSingleton().PostEvent(e, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                    }
                    break;
                case EEventName.EN_INPUT_STOP_MOVE_CMD:
                    {
                        Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MOVE_CMD);
                        Singleton<EventManager>.GetSingleton().PostEvent(e, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                    }
                    break;
                case EEventName.EN_INPUT_ATTACK_CMD:
                    {
                        // The UseSkill result is returned as the event result.
                        return GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).UseSkill((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"), true);
                    }
                case EEventName.EN_USE_MINGJIANGSKILL:
                    {
                        // The "minjiang" value is a 1-based slot number. The event counts as
                        // handled even when UseMinJiangSkill returns false.
                        UseMinJiangSkill((int)evt.GetParam("minjiang"));
                        return true;
                    }

                case EEventName.EN_MapLoadFinish:
                    {
                        // After the map loads, the controller prepares the battle, starts the 321
                        // countdown and closes the loading screen.
                        un.enter();
                        ZhunbeiBattle();
                        NewUIModulesManager.GetSingleton().GetUIModules<DaZhuangBattleUI>().Play321();
                        NewUIModulesManager.GetSingleton().GetUIModules<LoadingUI>().Close();
                    }
                    break;

                case EEventName.EN_321Fight_Finish:
                    // Drops any earlier registration first, so a repeated countdown replaces the
                    // pending ready message instead of adding a second one.
                    if (-1 != m321MsgDelegateID)
                    {
                        DelegateSendNetMsgManager.GetSingleton().UnRegister(m321MsgDelegateID);
                        m321MsgDelegateID = -1;
                    }
                    // Registers a delegate that sends NET_CSMsgIsReadyForFight, tied to
                    // EN_CAN_FIGHT. The returned id is kept for later unregistering.
                    m321MsgDelegateID = DelegateSendNetMsgManager.GetSingleton().Register(
                    () =>
                    {
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgIsReadyForFight, null);
                    },
                    null, EEventName.EN_CAN_FIGHT);
                    break;
                case EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT:
                    // Starts the timeout timer and makes every monster in range untargetable, so
                    // nothing can hit them while the end sequence plays.
                    istimeout = true;
                    foreach (var item in Singleton<UnitManager>.GetSingleton().GetAroundUnit())
                    {
                        if (item.Value.GetType()==UnitType.UT_Monster)
                        {
                            item.Value.mCanBeTarget=false;
                        }

                    }
                    // Reports the timeout to the server with result 2 and the damage total in
                    // ExParam3. For example, mHurt 5400 is sent as 5400.
                    CCMsgResultDailyAct mg = new CCMsgResultDailyAct();
                    mg.type = NetProto.DailyActivityType.E_DAT_DAZHUANG;
                    mg.result = 2;
                    mg.ExParam3 = mHurt;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgResultDailyActRegion, mg);
                    // StopBattle puts the controller into ZHIDAN, where it waits for the server
                    // reply.
                    StopBattle(); 
                    break;
                case EEventName.EN_MONSTER_DIED:
                    // Repeated deaths only set the flag again, and the timer runs once.
                    isMonsterdie=true;
                    break;
                case EEventName.EN_Battle_Result:
                    {
                        NetProto.CCMsgResultDailyActToclinet mg2 = evt.GetParam("info") as NetProto.CCMsgResultDailyActToclinet;
                        // Stored before the null check, so an event with no payload also clears
                        // any result that has not yet been shown.
                        mJieGuo = mg2;
                        if (mg2 != null)
                        {
                            Debug.LogWarning("成绩3" + mg2.Mark);
                            NewUIModulesManager.GetSingleton().GetUIModules<DaZhuangBattleUI>().refreshFenShu(mg2.Mark);
                            NewUIModulesManager.GetSingleton().GetUIModules<DaZhuangBattleUI>().DongHuaEnd();
                            // The time control call and the move to END only happen when this
                            // arrives during ZHIDAN. In WAITSERVER the score and the end animation
                            // still update, but the phase stays the same.
                            if (mBattlePhase == DaZhuangPhase.BTPH_ZHIDAN)
                            {
                                Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1f, false, false);
                                mBattlePhase = DaZhuangPhase.BTPH_END;
                            }
                        }
                        else
                        {
                            return false;
                        }

                    }
                    break;
                case EEventName.EN_NIER_POJILU:
                    {
                        NetProto.MsgDailyActOverRecord mg6 = evt.GetParam("info") as NetProto.MsgDailyActOverRecord;
                        if (mg6 != null)
                        {
                            // Stored only when present. The phase becomes END from any phase,
                            // while the time control call happens only from ZHIDAN.
                            mPoJiLuJieGuo = mg6;
                            if (mBattlePhase == DaZhuangPhase.BTPH_ZHIDAN)
                            {
                                Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1f, false, false);
                            }
                            mBattlePhase = DaZhuangPhase.BTPH_END;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    break;
                case EEventName.EN_PICK_SCENE_POS:
                    return false;
                case EEventName.EN_SkillEND_CMD_ALL:
                    // Skill-end commands are reported as handled with no action.
                    return true;
                default:
                    {
                        // Finds or creates the stat entry for the unit that was hit, keyed by unit
                        // id in listBattleTongJi. Profile fields are filled only for monsters and
                        // WuJiang.
                        if (evt.GetName() == EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE)
                        {
                            Unit attacker = (Unit)evt.GetParam("BE_ATTACKER");
                            BattleUnitStatItem temItem = listBattleTongJi.Find(x => x.UnitId == attacker.Id);
                            if (temItem == null)
                            {
                                temItem = new BattleUnitStatItem();
                                if (attacker.GetType() == UnitType.UT_Monster)
                                {
                                    temItem.UnitId = attacker.Id;
                                    temItem.Name = attacker.GetName();
                                    temItem.Type = attacker.GetType();
                                    temItem.mMonsterCfg = ((Monster)attacker).Attribute.mMonsterProperty;
                                    temItem.UnitTeam = attacker.mTeam;
                                    temItem.UnitStarLevel = 0;
                                    temItem.UnitLevel = (int)((Monster)attacker).Attribute.mLevel;
                                    temItem.strUnitHeadAtlas = ((Monster)attacker).Attribute.mMonsterProperty.HeadIconAtlasName;
                                    temItem.strUnitHeadSprite = ((Monster)attacker).Attribute.mMonsterProperty.HeadIconSpriteNmae;
                                    temItem.mPinZhi = (PinZhi)((Monster)attacker).Attribute.mMonsterProperty.PinJiel;
                                }
                                else if (attacker.GetType() == UnitType.UT_WuJiang)
                                {
                                    temItem.UnitId = attacker.Id;
                                    temItem.Name = attacker.GetName();
                                    temItem.Type = attacker.GetType();
                                    temItem.mWuJiangCfg = ((WuJiang)attacker).WuJiangInfo.WuJiangCfg;
                                    temItem.mHeroJob = (int)((WuJiang)attacker).WuJiangInfo.WuJiangCfg.mJob;
                                    temItem.UnitTeam = attacker.mTeam;
                                    temItem.UnitStarLevel = ((WuJiang)attacker).WuJiangInfo.Stars;
                                    temItem.strUnitHeadAtlas = ((WuJiang)attacker).Attribute.mWuJiangPropertyCfg.uBigHeadAtalsName;
                                    temItem.strUnitHeadSprite = ((WuJiang)attacker).Attribute.mWuJiangPropertyCfg.uBigHeadSpriteName;
                                    // Marks the entry when the WuJiang's TargetGuid equals the
                                    // main player's guid.
                                    temItem.mSelectSelf = ((WuJiang)attacker).WuJiangInfo.TargetGuid == PlayState.mainPlayer.Attribute.mGuid;
                                    temItem.mPinZhi = ((WuJiang)attacker).Attribute.mWuJiangPropertyCfg.mPinZhi;
                                }
                                listBattleTongJi.Add(temItem);
                            }
                            // The totals are copied rather than added, because the unit's
                            // attributes already hold running totals.
                            temItem.mAllBeAttackDamage = attacker.Attribute.mAllBeAttackDamage;
                            temItem.mCurHp = attacker.Attribute.mCurHp;
                            temItem.mMaxHp = attacker.Attribute.mMaxHp;
                        }
                        else if (evt.GetName() == EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE)
                        {
                            // Same find-or-create as the hit case above, here for the attacking
                            // unit's outgoing damage and healing.
                            Unit ATTACKER = (Unit)evt.GetParam("ATTACKER");
                            BattleUnitStatItem temItem = null;
                            foreach (var item in listBattleTongJi)
                            {
                                if (item.UnitId == ATTACKER.Id)
                                {
                                    temItem = item;
                                    break;
                                }
                            }
                            if (temItem == null)
                            {
                                temItem = new BattleUnitStatItem();
                                if (ATTACKER.GetType() == UnitType.UT_Monster)
                                {
                                    temItem.UnitId = ATTACKER.Id;
                                    temItem.Name = ATTACKER.GetName();
                                    temItem.Type = ATTACKER.GetType();
                                    temItem.mMonsterCfg = ((Monster)ATTACKER).Attribute.mMonsterProperty;
                                    temItem.UnitTeam = ATTACKER.mTeam;
                                    temItem.UnitStarLevel = 0;
                                    temItem.UnitLevel = (int)((Monster)ATTACKER).Attribute.mLevel;
                                    temItem.strUnitHeadAtlas = ((Monster)ATTACKER).Attribute.mMonsterProperty.HeadIconAtlasName;
                                    temItem.strUnitHeadSprite = ((Monster)ATTACKER).Attribute.mMonsterProperty.HeadIconSpriteNmae;
                                    temItem.mPinZhi = (PinZhi)((Monster)ATTACKER).Attribute.mMonsterProperty.PinJiel;
                                }
                                else if (ATTACKER.GetType() == UnitType.UT_WuJiang)
                                {
                                    temItem.UnitId = ATTACKER.Id;
                                    temItem.Name = ATTACKER.GetName();
                                    temItem.Type = ATTACKER.GetType();
                                    temItem.mWuJiangCfg = ((WuJiang)ATTACKER).WuJiangInfo.WuJiangCfg;
                                    temItem.mHeroJob = (int)((WuJiang)ATTACKER).WuJiangInfo.WuJiangCfg.mJob;
                                    temItem.UnitTeam = ATTACKER.mTeam;
                                    temItem.UnitStarLevel = ((WuJiang)ATTACKER).WuJiangInfo.Stars;
                                    temItem.strUnitHeadAtlas = ((WuJiang)ATTACKER).Attribute.mWuJiangPropertyCfg.uBigHeadAtalsName;
                                    temItem.strUnitHeadSprite = ((WuJiang)ATTACKER).Attribute.mWuJiangPropertyCfg.uBigHeadSpriteName;
                                    temItem.mSelectSelf = ((WuJiang)ATTACKER).WuJiangInfo.TargetGuid == PlayState.mainPlayer.Attribute.mGuid;
                                    temItem.mPinZhi = ((WuJiang)ATTACKER).Attribute.mWuJiangPropertyCfg.mPinZhi;
                                }
                                listBattleTongJi.Add(temItem);
                            }
                            // Outgoing damage, healing and HP are overwritten from the attacker's
                            // current attribute totals.
                            temItem.UnitAttackDamage = ATTACKER.Attribute.mAllAttackDamage;
                            temItem.mAllPhyDamage = ATTACKER.Attribute.mAllPhyDamage;
                            temItem.mAllMagDamage = ATTACKER.Attribute.mAllMagDamage;
                            temItem.mAllRealDamage = ATTACKER.Attribute.mAllRealDamage;
                            temItem.mAllCureValue = ATTACKER.Attribute.mAllCureValue;
                            temItem.mAllSkillDamageOrCure = ATTACKER.Attribute.mAllSkillDamageOrCure;
                            temItem.mCurHp = ATTACKER.Attribute.mCurHp;
                            temItem.mMaxHp = ATTACKER.Attribute.mMaxHp;
                        }
                        else if(evt.GetName()==EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE_TO_DAZHUANG)
                        {
                            // Adds to the running total and refreshes the display. For example,
                            // mHurt 1200 plus a hurt of 300 shows 1500.
                            int hurt = (int)evt.GetParam("hurt");
                            mHurt+=hurt;
                            ZhanDouTongJi(mHurt);
                        }
                        // All other events, including the many registered ones with no case here,
                        // are reported as handled after the base handler runs.
                        return true;
                    }
            }

            return true;
        }

        /// <summary>
        /// The index is 1-based, so index 1 uses slot 0. It returns false if the slot is empty or
        /// the skill is on cooldown, and true once EN_ENTER_MINGJIANG has been sent straight to the
        /// unit.
        /// </summary>
        public bool UseMinJiangSkill(int index)
        {
            WuJiang whr = myWuJiang[index - 1];
            if (whr == null || whr.IsSkillCD(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG))
            {
                return false;
            }
            // 发送技能开始事件
            Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENTER_MINGJIANG);
            Singleton<EventManager>.GetSingleton().SendEvent(e, whr.eventReceiver);
            // 设置名将技能CD
            whr.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
            return true;
        }
        /// <summary>
        /// Runs the two end-sequence timers, then shows any pending results, then counts down
        /// ZHIDAN.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            if (istimeout)
            {
                // Unscaled time keeps the timer running even while the scene's time scale has been
                // changed.
                timeouttime += Time.unscaledDeltaTime;  
                // After 1.5 seconds every monster in range plays Victory once. At 3.5 seconds
                // results may be shown, and the timer is parked at -100000 so the sequence cannot
                // run again.
                if (timeouttime > 1.5f)
                {
                    if (!isplayvictory)
                    {
                        foreach (var item in Singleton<UnitManager>.GetSingleton().GetAroundUnit())
                        {
                            if (item.Value.GetType() == UnitType.UT_Monster)
                            {
                                item.Value.GetDynamicModel().PlayAnimation("Victory", 1, true);
                            }

                        }
                        isplayvictory = true;
                    }
                    if (timeouttime > 3.5f)
                    {
                        mCanJieSuan = true;
                        istimeout = false;
                        // The sentinel keeps both thresholds out of reach if istimeout is set
                        // again.
                        timeouttime = -100000;
                    }
                  
                }
            }


            if (isMonsterdie)
            {
                monterdietime += Time.unscaledDeltaTime;

                // After 3 seconds every WuJiang in range plays Victory. At 6.5 seconds results may
                // be shown.
                if (monterdietime > 3f)
                {
                    if (!isplayvictory)
                    {
                        foreach (var item in Singleton<UnitManager>.GetSingleton().GetAroundUnit())
                        {
                            if (item.Value.GetType() == UnitType.UT_WuJiang)
                            {
                                item.Value.GetDynamicModel().PlayAnimation("Victory", 1, true);
                            }

                        }
                        isplayvictory = true;
                    }
                    if (monterdietime > 6.5f)
                    {
                        mCanJieSuan = true;
                        isMonsterdie = false;
                        // The sentinel means a later monster death sets the flag again but never
                        // reaches the thresholds.
                        monterdietime = -100000;
                    }
                }
            }
            if (mCanJieSuan)
            {
                // The result is handled before the record, so when both arrive before the same
                // frame, tf is already set for routing. A result other than 1 or 2 is cleared
                // without being shown, and tf is left unchanged.
                if (mJieGuo != null)
                {
                    if (mJieGuo.result == 1)
                    {
                        tf = 1;
                        NewUIModulesManager.GetSingleton().GetUIModules<NELYWinUI>().refresh(mJieGuo, NetProto.DailyActivityType.E_DAT_DAZHUANG);
                    }
                    else if (mJieGuo.result == 2)
                    {
                        tf = -1;
                        NewUIModulesManager.GetSingleton().GetUIModules<NELYFailUI>().refresh(mJieGuo, NetProto.DailyActivityType.E_DAT_DAZHUANG);
                    }
                    mJieGuo = null;
                }
                if (mPoJiLuJieGuo != null)
                {
                    if (tf == 1)
                    {
                        NewUIModulesManager.GetSingleton().GetUIModules<NELYWinUI>().refresh1(mPoJiLuJieGuo);
                    }
                    else if (tf == -1)
                    {
                        NewUIModulesManager.GetSingleton().GetUIModules<NELYFailUI>().refresh1(mPoJiLuJieGuo);
                    }
                    mPoJiLuJieGuo = null;
                }
            }
            
            if (mBattlePhase != DaZhuangPhase.BTPH_END)
            {
                if (mBattlePhase == DaZhuangPhase.BTPH_ZHIDAN)
                {
                    // With the starting value of 2, the move to WAITSERVER comes 2 unscaled
                    // seconds after StopBattle, unless EN_Battle_Result moves the phase to END
                    // first.
                    showZhiDanTimeLong -= Time.unscaledDeltaTime;
                    if(showZhiDanTimeLong<=0f)
                    {
                        mBattlePhase = DaZhuangPhase.BTPH_WAITSERVER;
                        Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1f, false, false);
                        //	战斗结束，等待大服务器返回数据。
                    }
                }
            }
        }
    }
}
