/*
 * Runs one ZhaoCha daily-activity battle for the local player's generals, held in the myWuJiang
 * slots, and moves it through the ZhaoChaPhase states. The constructor fills the slots, registers
 * the pre-fight events and starts camera tracking on the main commander. EN_MapLoadFinish starts
 * the battle UI countdown, and EN_321Fight_Finish registers a delegate that sends the
 * ready-for-fight message. EN_CAN_FIGHT runs the region's entry Lua coroutines or goes straight to
 * BeginBattle, which adds the input events and sets formation jobs and AI. During battle, Update
 * turns taps on monsters into activation (JiHuo) requests, DoJiHuo starts the activation, damage
 * events fill listBattleTongJi, and the timeout and result events lead to BTPH_END.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    public class ZhaoChaController : BaseController
    {
        public JiHuoModule mJiHuoModule;
        private float mJiHuoSelectTime;
        private bool IsPass;
        /// <summary>
        /// Defaults to BTPH_NONE. It becomes ZHUNBEI on map load, BATTLEING on EN_CAN_FIGHT, ZHIDAN
        /// in StopBattle, WAITSERVER when showZhiDanTimeLong runs out, and END on the result
        /// events.
        /// </summary>
        private ZhaoChaPhase mBattlePhase;
        /// <summary>
        /// Lua coroutine entries read from the current region in the constructor. EN_CAN_FIGHT
        /// queues them in list order, and an empty list sends the controller straight into
        /// BeginBattle.
        /// </summary>
        private List<CoroutineData> mBeginLuaFunName;
        /// <summary>
        /// Queue running the entry coroutines. Its InstanceID lets EN_COROUTINE_QUEUE_FINISH tell
        /// this queue apart from others. It stays null until EN_CAN_FIGHT finds entries and is set
        /// back to null in Exit.
        /// </summary>
        private CoroutineQueue mBeginLuaQueue;

        //活动结束的状态
        private float showZhiDanTimeLong = 2f;

        public enum JiHuoType
        {
            NONE,
            PRE,
            JIHUO,
            TIMEOUT,
        }

        private JiHuoType JhType;
        private CameraMultiSmoothTrackCtrl mCameraMultiCtrl;

        /// <summary>
        /// myWjs needs at least as many entries as the base-class myWuJiang array, and that array
        /// needs indexes 3 and 4 for the compaction below.
        /// </summary>
        public ZhaoChaController(Region region, WuJiang[] myWjs)
            : base(region)
        {
            for (int i = 0; i < myWuJiang.Length; ++i)
            {
                myWuJiang[i] = myWjs[i];
                if (myWuJiang[i] != null)
                {
                    myWuJiang[i]._headHp.HeadBarPanel.SetActive(false);
                }
            }

            // Moves a lone general in slot 4 up into an empty slot 3, e.g. {A,B,C,null,D} becomes
            // {A,B,C,D,null}; this decides the formation job BeginBattle later gives it.
            if (myWuJiang[3] == null && myWuJiang[4] != null)
            {
                myWuJiang[3] = myWuJiang[4];
                myWuJiang[4] = null;
            }

            // These are only the events needed before the fight. Movement, attack, auto-battle and
            // activation-end input are registered in BeginBattle, so player commands are not
            // handled during loading or the countdown.
            eventReceiver.RegisterEvent(EEventName.EN_CAN_FIGHT);
            eventReceiver.RegisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            eventReceiver.RegisterEvent(EEventName.EN_321Fight_Finish);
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

            eventReceiver.RegisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.RegisterEvent(EEventName.EN_NIER_POJILU);

            eventReceiver.RegisterEvent(EEventName.EN_STOP_AI);//RM4757 总队长直接死亡，追击队友卡都的问题

            // A main commander is required among the slots: its camera tracking and commander
            // effect are attached here, and the lookup result is used directly.
            GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).Track(ECameraControlType.ECCT_SMOOTHTRACK);
            FxEffectManager.Instance()
                .AttachCommanderEffectToGameObj(
                    GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).GetDynamicModel().GetGameObject());

            // Requires the current game state to be a PlayState, because the result of the as-cast
            // is dereferenced to reach its Region.
            mBeginLuaFunName = (GameStateManager.GetSingleton().CurrentState as PlayState).Region.mEnterLuaFunName;
        }

        public override BattleType GetType()
        {
            return BattleType.BTTYPE_ZHAOCHA;
        }

        /// <summary>
        /// Order matters: Update returns early for any phase at or after BTPH_WAITSERVER, so a new
        /// phase's position decides whether per-frame work runs in it.
        /// </summary>
        public enum ZhaoChaPhase
        {
            BTPH_NONE,

            BTPH_ZHUNBEI,

            BTPH_BATTLEING,

            BTPH_ZHIDAN,

            BTPH_WAITSERVER,

            BTPH_END,
        }


        /// <summary>
        /// Returns false for an empty slot or a MINJIANG skill on cooldown. Otherwise it sends
        /// EN_ENTER_MINGJIANG to that general with SendEvent (not the PostEvent used for movement),
        /// calls GetSkill for the same index and returns true. index reads myWuJiang directly, so
        /// it must lie within the slot array.
        /// </summary>
        public bool UseMinJiangSkill(int index)
        {
            WuJiang wj = myWuJiang[index];

            if (wj == null || wj.IsSkillCD(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG))
            {
                return false;
            }

            Event e = EventManager.GetSingleton().CreateEvent(EEventName.EN_ENTER_MINGJIANG);
            EventManager.GetSingleton().SendEvent(e, wj.eventReceiver);
            wj.GetSkill(EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG);
            return true;
        }

        /// <summary>
        /// Reached directly from EN_CAN_FIGHT when the region has no entry coroutines, otherwise
        /// when this controller's coroutine queue reports finished.
        /// </summary>
        private void BeginBattle()
        {
            un.enter();

            eventReceiver.RegisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_ATTACK_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_USE_MINGJIANGSKILL);

            eventReceiver.RegisterEvent(EEventName.EN_AUTO_BATTLE);
            eventReceiver.RegisterEvent(EEventName.EN_PICK_SCENE_POS);//地面集结

            eventReceiver.RegisterEvent(EEventName.EN_INPUT_JIHUO_END);

            // Slot 0 starts with AI off. Only EN_AUTO_BATTLE and the activation handlers turn it
            // on later. The slot must be filled here.
            myWuJiang[0].GetAI().Enable = false;
            // Each occupied slot's battle formation job comes from its index, so the slot order
            // settled in the constructor decides the jobs.
            for (int i = 0; i < myWuJiang.Length; ++i)
            {
                if (myWuJiang[i] != null)
                {
                    myWuJiang[i].setFormationJobOnBattle(i);
                }
            }

            // Slots 1 and 2 get the EAI_3 AI, built around the main commander, but stay disabled
            // until DoJiHuo enables them for an activation.
            for (int i = 1; i <= 2; ++i)
            {
                if (myWuJiang[i] != null)
                {
                    AiWuJiang_3 ai =
                        myWuJiang[i].ChangeAI(EAiType.EAI_3) as AiWuJiang_3;
                    ai.Build(GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander));
                    myWuJiang[i].GetAI().Enable = false;
                }
            }

            var biu = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhaoChaBattleUI>();
            biu.BeginBattle(true);
            // Lets energy run again; StopBattle pauses it.
            mIsPauseEnergy = false;
        }

        /// <summary>
        /// Called on the main UI timeout. BTPH_ZHIDAN makes Update start the showZhiDanTimeLong
        /// wait. Clearing IsRealPVPFightBegin makes EN_INPUT_JIHUO_CMD ignored from then on, and
        /// clearing IsServerRealPVP makes RequestJiHuo apply requests locally.
        /// </summary>
        public void StopBattle()
        {
            mBattlePhase = ZhaoChaPhase.BTPH_ZHIDAN;
            var biu = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhaoChaBattleUI>();
            biu.BeginBattle(false);

            GameManager.GetSingleton().IsServerRealPVP = false;
            GameManager.GetSingleton().IsRealPVPFightBegin = false;

            mIsPauseEnergy = true;
        }

        public void ZhunbeiBattle()
        {
            mBattlePhase = ZhaoChaPhase.BTPH_ZHUNBEI;
        }
        
        //处理激活
        public override void DoJiHuo(MsgJiHuo info)
        {
            // Reached from the server's reply, or directly from RequestJiHuo when server real-PVP
            // is off. Only JIHUO messages that carry a target are handled; any other message does
            // nothing.
            WuJiang myWj = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);

            if (info.type == MsgJiHuo.Type.JIHUO && info.target != null)
            {
                Unit target = PlayState.GetUnit(info.target);

                //不是自己选的激活就返回
                if (info.player_guid != myWj.ParentPlayerGUID) return;

                //自己活着的话才能截胡
                if (!myWj.IsDie)
                {
                    //召唤战士 而不是巅峰之战
                    Singleton<TeamManager>.GetSingleton()
                        .StartJiHuo(myWj.mTeam, myWj, false, Singleton<DailyShopMgr>.GetSingleton().zhaochajihuoTime);
                    //激活之后开启AI
                    //开启主队长AI
                    for (int k = 0; k <= 2; ++k)
                    {
                        // Slots 0 to 2 get AI for the activation; EN_INPUT_JIHUO_END switches the
                        // same slots off again, leaving slot 0 on while auto-battle is enabled.
                        if (myWuJiang[k] != null)
                        {
                            myWuJiang[k].GetAI().Enable = true;
                        }
                    }
                }

                // This runs for any message from the player's own guid, even when the commander is
                // dead and no activation was started. The countdown begins and the selecting state
                // ends in the UI.
                var biu = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhaoChaBattleUI>();
                biu.BeginJiHuoCountDown();
               
                IsPass = false;
                biu.JiHuoSelecting(false);
            }
        }

        /// <summary>
        /// Only the local player's guid does anything. The method scans the units around the player
        /// for a living, active monster whose Id equals targetIndex. It records that monster as the
        /// team's activation target and builds a JIHUO message. For example, targetIndex 12 matches
        /// only the monster with Id 12, and if no monster qualifies nothing is sent.
        /// </summary>
        public void RequestJiHuo(int playerGuid, int targetIndex)
        {
            if (playerGuid == PlayState.mainPlayer.Attribute.mGuid)
            {
                foreach (KeyValuePair<int, Unit> pair in Singleton<UnitManager>.GetSingleton().GetAroundUnit())
                {
                    Unit unit = pair.Value;
                    if (unit.GetType() == UnitType.UT_Monster && !unit.IsDie &&unit.GetDynamicModel().GetActive() && unit.Id == targetIndex)
                    {
                        WuJiang myWj = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
                        Singleton<TeamManager>.GetSingleton().SetJiHuoTarget(myWj.mTeam, unit);

                        MsgJiHuo msg = new MsgJiHuo();
                        msg.player_guid = (uint)playerGuid;
                        msg.type = MsgJiHuo.Type.JIHUO;
                        CCMsgFightWJ target = new CCMsgFightWJ();
                        target.fighter_guid = targetIndex;
                        msg.target = target;
                        // With server real-PVP the message goes to the server. Otherwise DoJiHuo
                        // applies it at once, with no round trip.
                        if (GameManager.GetSingleton().IsServerRealPVP)
                        {
                            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgJiHuo, msg,
                                ENetSession.ENS_C2S);
                        }
                        else
                        {
                            DoJiHuo(msg);
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Acts only on the frame the first touch ends or mouse button 0 is released, and touch
        /// takes precedence. The screen point is adjusted by SystemOptimizationManager, then a ray
        /// from the CameraManager camera is cast against the three role layers. The nearest
        /// collider whose GameObjectHolder links to a Monster becomes the target. Unlike
        /// RequestJiHuo, this always sends the request to the server and closes the activation
        /// picker while the battle UI is open.
        /// </summary>
        public void UpdateRayJiHuo()
        {
            Vector3 mousePos = Vector3.zero;
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                mousePos = Input.GetTouch(0).position;
            }
            else if (Input.GetMouseButtonUp(0) && Input.mousePresent)
            {
                mousePos = Input.mousePosition;
            }
            else return;
            Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref mousePos);
            Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(mousePos);
            int mask = (1 << LayerMask.NameToLayer("EffectRole")) | (1 << LayerMask.NameToLayer("Role")) |
                       (1 << LayerMask.NameToLayer("EgdeRole"));
            // The ray length spans the camera's clip range, e.g. near 0.3 and far 1000 give 999.7.
            float range = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane -
                          Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane;
            RaycastHit[] hitInfo = Physics.RaycastAll(ray, range, mask);
            // RaycastAll does not return hits in distance order, so this sort is what lets the
            // nearest hit win.
            System.Array.Sort(hitInfo, (a, b) => a.distance.CompareTo(b.distance));
            foreach (var recastInfo in hitInfo)
            {
                GameObjectHolder gameObjectHolder =
                    (recastInfo.collider.gameObject as GameObject).GetComponent<GameObjectHolder>();
                Debug.Log(recastInfo.collider.gameObject.name);
                if (gameObjectHolder != null && gameObjectHolder.model != null && gameObjectHolder.model.mUnit != null)
                {
                    Monster unit = gameObjectHolder.model.mUnit as Monster;
                    if (unit != null)
                    {
                        WuJiang myWj = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
                        Singleton<TeamManager>.GetSingleton().SetJiHuoTarget(myWj.mTeam, unit);

                        NetProto.MsgJiHuo jiHuo = new NetProto.MsgJiHuo();
                        jiHuo.type = NetProto.MsgJiHuo.Type.JIHUO;
                        jiHuo.player_guid = (uint)GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).ParentPlayerGUID;
                        jiHuo.target = Skill.FillMessageData(unit);
                        NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgJiHuo, jiHuo,
                            ENetSession.ENS_C2S);

                        if(NewUIModulesManager.GetSingleton().GetUIModules<ZhaoChaBattleUI>().mState == UIModulesState.open)
                            NewUIModulesManager.GetSingleton().GetUIModules<ZhaoChaBattleUI>().mNonPersistenLogicMember.mJiHuoUI.CloseJiHuoWJUI();

                        // Stops at the first monster, so one release sends at most one request.
                        return;
                    }
                }
            }
            
        }

        /// <summary>
        /// Uses Time.unscaledDeltaTime rather than deltaTime, so a slowed or paused time scale does
        /// not stretch the ZHIDAN wait. For example, with 2 seconds left and 0.5-second frames, the
        /// fourth frame reaches 0. The phase then switches to WAITSERVER and calls
        /// TimeControl(false). In BATTLEING a tap is tested while the player is selecting, or while
        /// the activation UI reports ready.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);
            if (mBattlePhase >= ZhaoChaPhase.BTPH_WAITSERVER)
            {
                return;
            }

            if (mBattlePhase == ZhaoChaPhase.BTPH_ZHIDAN)
            {
                showZhiDanTimeLong -= Time.unscaledDeltaTime;
                //播完活动入场结束动画之后播放的方法
                if (showZhiDanTimeLong <= 0)
                {
                    mBattlePhase = ZhaoChaPhase.BTPH_WAITSERVER;
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(false);
                }
                return;
            }

            if (mBattlePhase == ZhaoChaPhase.BTPH_BATTLEING)
            {
                if (mIsMyJiHuoSelect)
                {
                    UpdateRayJiHuo();
                }
                else
                {
                    var biu = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhaoChaBattleUI>();
                    // Skips the ready check while the battle UI has no non-persistent logic
                    // member.
                    if (biu.mNonPersistenLogicMember != null)
                    {
                        if(biu.mNonPersistenLogicMember.mJiHuoUI.IsReady())
                            UpdateRayJiHuo();
                    }
                }
                return;
            }
        }

        /// <summary>
        /// Handle of the ready-message delegate, or -1 when none is registered. An earlier
        /// registration is dropped before a new one, so a repeated countdown does not leave two
        /// senders.
        /// </summary>
        int m321MsgDelegateID = -1;
        /// <summary>
        /// Base handling runs first for every event. Handled cases mostly break and return false.
        /// Only EN_INPUT_ATTACK_CMD returns the skill call's result and EN_USE_MINGJIANGSKILL
        /// returns true. The two result events return false early when their info parameter is
        /// missing or of another type.
        /// </summary>
        protected override bool OnEvent(Event evt)
        {
            base.OnEvent(evt);
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.EN_AUTO_BATTLE:
                {
                    // Toggles the player's auto-battle flag and mirrors it onto slot 0's AI; going
                    // from off to on enables that AI.
                    PlayState.mainPlayer.mCompleteMember.AutoBattleEnable =
                        !PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;

                    myWuJiang[0].GetAI().Enable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;

                    break;
                }
                case EEventName.EN_COROUTINE_QUEUE_FINISH:
                {
                    // Finish events from other coroutine queues carry a different InstanceID and
                    // are ignored.
                    if (Convert.ToInt32(evt.GetParam("InstanceID")) != mBeginLuaQueue.InstanceID) break;
                    BeginBattle();
                    break;
                }
                case EEventName.EN_CAN_FIGHT:
                {
                    //RM4553 可以战斗了，就可以进行操作了
                    eventReceiver.UnregisterEvent(EEventName.EN_CAN_FIGHT);

                    // Entries are queued in list order and the queue is started. BeginBattle then
                    // waits for this queue's finish event. Unregistering EN_CAN_FIGHT above makes
                    // this a one-shot handler.
                    if (mBeginLuaFunName.Count > 0)
                    {
                        mBeginLuaQueue = new CoroutineQueue(eventReceiver);
                        System.Collections.Generic.Queue<CoroutineData> queue =
                            new System.Collections.Generic.Queue<CoroutineData>();
                        for (int i = 0; i < mBeginLuaFunName.Count; i++)
                        {
                            queue.Enqueue(mBeginLuaFunName[i]);
                        }

                        mBeginLuaQueue.Push(queue);
                        mBeginLuaQueue.Go();
                    }
                    else
                    {
                        BeginBattle();
                    }

                    // The phase becomes BATTLEING at once, even while entry coroutines still run,
                    // so Update can test activation taps before BeginBattle has run.
                    mBattlePhase = ZhaoChaPhase.BTPH_BATTLEING;
                    break;
                }
                case EEventName.EN_INPUT_MOVE_CMD:
                {
                    // Forwards the two movement axes unchanged to the main commander as
                    // EN_MOVE_CMD, queued with PostEvent.
                    Event e = EventManager.GetSingleton().CreateEvent(EEventName.EN_MOVE_CMD);
                    e.AddParam("rightMove", evt.GetParam("rightMove"));
                    e.AddParam("forwardMove", evt.GetParam("forwardMove"));
                    EventManager.GetSingleton().PostEvent(e, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                    break;
                }
                case EEventName.EN_INPUT_STOP_MOVE_CMD:
                {
                    Event e = EventManager.GetSingleton().CreateEvent(EEventName.EN_STOP_MOVE_CMD);
                    EventManager.GetSingleton().PostEvent(e, GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).eventReceiver);
                    break;
                }
                case EEventName.EN_INPUT_ATTACK_CMD:
                {
                    // localSkillIndex is cast straight to the skill enum, and the skill call's
                    // result becomes the handled flag.
                    return GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).UseSkill((EUNIT_SKILL_INDEX)evt.GetParam("localSkillIndex"), true);
                }
                case EEventName.EN_USE_MINGJIANGSKILL:
                {
                    UseMinJiangSkill((int) evt.GetParam("minjiang"));
                    return true;
                }
               // Closes the loading screen, enters BTPH_ZHUNBEI and starts the battle UI's Play321
               // countdown.
               case EEventName.EN_MapLoadFinish:
                {
                    var loading = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>();
                    loading.Close();

                    ZhunbeiBattle();
                    var biu = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhaoChaBattleUI>();
                    biu.Play321();
                    break;
                }
                case EEventName.EN_321Fight_Finish:
                    {
                        if (m321MsgDelegateID != -1)
                        {
                            DelegateSendNetMsgManager.GetSingleton().UnRegister(m321MsgDelegateID);
                            m321MsgDelegateID = -1;
                        }
                        // The delegate sends NET_CSMsgIsReadyForFight with no body. It is
                        // registered together with EN_CAN_FIGHT, the event that starts the fight
                        // in this controller.
                        m321MsgDelegateID = DelegateSendNetMsgManager.GetSingleton().Register(
                            delegate
                            {
                                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgIsReadyForFight, null,ENetSession.ENS_C2S);
                            },null , EEventName.EN_CAN_FIGHT
                            );

                        break;
                    }
                //3v3战场计算出拥有集火施法资格且按下释放按钮时
                case EEventName.EN_INPUT_JIHUO_CMD:
                {
                    // Ignored unless the real-PVP fight has begun. A Selecting parameter only
                    // switches selection mode, which Update reads to poll taps. Otherwise a
                    // MonsterId parameter requests that monster for slot 0's player.
                    if(!GameManager.GetSingleton().IsRealPVPFightBegin) break;

                    if (evt.HasParam("Selecting"))
                    {
                        mIsMyJiHuoSelect = (bool) evt.GetParam("Selecting");
                        break;
                    }

                    if (evt.HasParam("MonsterId"))
                    {
                        this.RequestJiHuo(myWuJiang[0].ParentPlayerGUID, (int) evt.GetParam("MonsterId"));
                    }

                    break;
                }
                case EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT:
                {
                    StopBattle();
                    break;
                }
                //处理结算界面
                case EEventName.EN_Battle_Result:
                {
                    // Result code 6 shows the win screen and sets tf to 1; any other code shows
                    // the fail screen and sets tf to -1. Arriving during ZHIDAN skips the rest of
                    // the wait and goes to END. Arriving in WAITSERVER leaves the phase unchanged.
                    NetProto.CCMsgResultDailyActToclinet result = evt.GetParam("info") as CCMsgResultDailyActToclinet;
                    if (result == null) return false;
                    if (mBattlePhase == ZhaoChaPhase.BTPH_ZHIDAN)
                    {
                        mBattlePhase = ZhaoChaPhase.BTPH_END;
                        Singleton<SceneEffectManager>.GetSingleton().TimeControl(false);
                    }

                    if (result.result == 6)
                    {
                        tf = 1;
                        Singleton<NewUIModulesManager>.GetSingleton()
                            .GetUIModules<NELYWinUI>()
                            .refresh(result, NetProto.DailyActivityType.E_DAT_ZHAOCHA);
                    }
                    else
                    {
                        tf = -1;
                        Singleton<NewUIModulesManager>.GetSingleton()
                            .GetUIModules<NELYFailUI>()
                            .refresh(result, NetProto.DailyActivityType.E_DAT_ZHAOCHA);
                    }

                    break;
                }

                case EEventName.EN_NIER_POJILU:
                {
                    // Always ends in BTPH_END, but time control is switched off here only while
                    // still in ZHIDAN. If no result event has set tf, it is 0 and neither screen
                    // is refreshed.
                    NetProto.MsgDailyActOverRecord result =
                        evt.GetParam("info") as MsgDailyActOverRecord;
                    if (result == null) return false;
                    if (mBattlePhase == ZhaoChaPhase.BTPH_ZHIDAN)
                    {
                        Singleton<SceneEffectManager>.GetSingleton().TimeControl(false);
                    }

                    mBattlePhase = ZhaoChaPhase.BTPH_END;

                    if (tf == 1)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton()
                            .GetUIModules<NELYWinUI>().refresh1(result);
                    }
                    else if (tf == -1)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton()
                            .GetUIModules<NELYFailUI>().refresh1(result);
                    }

                    break;
                }
                //承受伤害
                case EEventName.EN_UNIT_BE_ATTACKDAMAGE_UPDATE:
                {
                    // Finds or creates the statistics row by unit Id. A monster row is filled from
                    // its monster config and level, with star level 0. A general row is filled
                    // from its general config, job and stars. A unit of any other type gets a row
                    // with none of those fields set. The received-damage figure is then copied
                    // from the unit's running total, not added to.
                    Unit attacker = (Unit)evt.GetParam("BE_ATTACKER");
                    BattleUnitStatItem arrrackInfo =
                        listBattleTongJi.Find(aes => aes.UnitId == attacker.Id);
                    if (arrrackInfo == null)
                    {
                        arrrackInfo = new BattleUnitStatItem();
                        if (attacker.GetType() == UnitType.UT_Monster)
                        {
                            arrrackInfo.UnitId = attacker.Id;
                            arrrackInfo.Name = attacker.GetName();
                            arrrackInfo.Type = attacker.GetType();
                            arrrackInfo.mMonsterCfg = (attacker as Monster).Attribute.mMonsterProperty;
                            arrrackInfo.UnitTeam = attacker.mTeam;
                            arrrackInfo.UnitStarLevel = 0;
                            arrrackInfo.UnitLevel = (int)((Monster)attacker).Attribute.mLevel;
                            arrrackInfo.strUnitHeadAtlas = arrrackInfo.mMonsterCfg.HeadIconAtlasName;
                            arrrackInfo.strUnitHeadSprite = arrrackInfo.mMonsterCfg.HeadIconSpriteNmae;
                        }
                        else if (attacker.GetType() == UnitType.UT_WuJiang)
                        {
                            arrrackInfo.UnitId = attacker.Id;
                            arrrackInfo.Type = attacker.GetType();
                            arrrackInfo.Name = attacker.GetName();
                            arrrackInfo.mWuJiangCfg = ((attacker) as WuJiang).Attribute.mWuJiangPropertyCfg;
                            arrrackInfo.mHeroJob = (int) ((attacker) as WuJiang).WuJiangInfo.WuJiangCfg.mJob;
                            arrrackInfo.UnitTeam = attacker.mTeam;
                            arrrackInfo.UnitStarLevel =
                                ((attacker) as WuJiang).WuJiangInfo.Stars;
                            arrrackInfo.strUnitHeadAtlas = arrrackInfo.mWuJiangCfg.uBigHeadAtalsName;
                            arrrackInfo.strUnitHeadSprite = arrrackInfo.mWuJiangCfg.uBigHeadSpriteName;
                            // Marks generals whose TargetGuid equals the local player's guid.
                            arrrackInfo.mSelectSelf =
                                ((attacker) as WuJiang).WuJiangInfo.TargetGuid == PlayState.mainPlayer.Attribute.mGuid;
                        }
                        listBattleTongJi.Add(arrrackInfo);
                    }

                    arrrackInfo.mAllBeAttackDamage = attacker.Attribute.mAllBeAttackDamage;

                    break;
                }
                //输出伤害
                case EEventName.EN_UNIT_ALLATTACKDAMAGE_UPDATE:
                {
                    // Uses the same find-or-create as the received-damage case, then copies the
                    // unit's cumulative attack, physical, magic, true, cure and skill totals. Each
                    // event overwrites the row with the latest figures, e.g. totals of 300 then
                    // 450 leave 450, not 750.
                    Unit attacker = (Unit)evt.GetParam("ATTACKER");
                    BattleUnitStatItem arrrackInfo =
                        listBattleTongJi.Find(aes => aes.UnitId == attacker.Id);
                    if (arrrackInfo == null)
                    {
                        arrrackInfo = new BattleUnitStatItem();
                        if (attacker.GetType() == UnitType.UT_Monster)
                        {
                            arrrackInfo.UnitId = attacker.Id;
                            arrrackInfo.Name = attacker.GetName();
                            arrrackInfo.Type = attacker.GetType();
                            arrrackInfo.mMonsterCfg = (attacker as Monster).Attribute.mMonsterProperty;
                            arrrackInfo.UnitTeam = attacker.mTeam;
                            arrrackInfo.UnitStarLevel = 0;
                            arrrackInfo.UnitLevel = (int)((Monster)attacker).Attribute.mLevel;
                            arrrackInfo.strUnitHeadAtlas = arrrackInfo.mMonsterCfg.HeadIconAtlasName;
                            arrrackInfo.strUnitHeadSprite = arrrackInfo.mMonsterCfg.HeadIconSpriteNmae;
                        }
                        else if (attacker.GetType() == UnitType.UT_WuJiang)
                        {
                            arrrackInfo.UnitId = attacker.Id;
                            arrrackInfo.Type = attacker.GetType();
                            arrrackInfo.Name = attacker.GetName();
                            arrrackInfo.mWuJiangCfg = ((attacker) as WuJiang).Attribute.mWuJiangPropertyCfg;
                            arrrackInfo.mHeroJob = (int) ((attacker) as WuJiang).WuJiangInfo.WuJiangCfg.mJob;
                            arrrackInfo.UnitTeam = attacker.mTeam;
                            arrrackInfo.UnitStarLevel = ((attacker) as WuJiang).WuJiangInfo.Stars;
                            arrrackInfo.strUnitHeadAtlas = arrrackInfo.mWuJiangCfg.uBigHeadAtalsName;
                            arrrackInfo.strUnitHeadSprite = arrrackInfo.mWuJiangCfg.uBigHeadSpriteName;
                            arrrackInfo.mSelectSelf =
                                ((attacker) as WuJiang).WuJiangInfo.TargetGuid == PlayState.mainPlayer.Attribute.mGuid;
                        }

                        listBattleTongJi.Add(arrrackInfo);
                    }

                    arrrackInfo.UnitAttackDamage = attacker.Attribute.mAllAttackDamage;
                    arrrackInfo.mAllPhyDamage = attacker.Attribute.mAllPhyDamage;
                    arrrackInfo.mAllMagDamage = attacker.Attribute.mAllMagDamage;
                    arrrackInfo.mAllRealDamage = attacker.Attribute.mAllRealDamage;
                    arrrackInfo.mAllCureValue = attacker.Attribute.mAllCureValue;
                    arrrackInfo.mAllSkillDamageOrCure = attacker.Attribute.mAllSkillDamageOrCure;
                    break;
                }

                case EEventName.EN_INPUT_JIHUO_END:
                {
                    //停止主队长AI
                    for (int k = 0; k <= 2; ++k)
                    {
                        if (myWuJiang[k] != null)
                        {
                            // Slots 1 and 2 return to the disabled state that BeginBattle left
                            // them in.
                            myWuJiang[k].GetAI().Enable = k == 0 && PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
                        }
                    }
                    break;
                }

                // Registered in BeginBattle, yet it takes no action here and returns false.
                case EEventName.EN_PICK_SCENE_POS:
                {
                    return false;
                }

                default:
                    return false;
            }
            
            return false;
        }

        /// <summary>
        /// Detaches the commander effect and unregisters each event that the constructor and
        /// BeginBattle register. It then clears the statistics, empties the entry list, drops the
        /// queue, and only then calls base.Exit.
        /// </summary>
        public override void Exit()
        {
            FxEffectManager.Instance().DetachCommanderEffectToGameObj();

            eventReceiver.UnregisterEvent(EEventName.EN_STOP_AI);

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

            eventReceiver.UnregisterEvent(EEventName.EN_NORMAL_FB_MAINUI_TIMEOUT);
            eventReceiver.UnregisterEvent(EEventName.EN_321Fight_Finish);
            eventReceiver.UnregisterEvent(EEventName.EN_Battle_Result);
            eventReceiver.UnregisterEvent(EEventName.EN_NIER_POJILU);
            eventReceiver.UnregisterEvent(EEventName.EN_PICK_SCENE_POS);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_JIHUO_END);
            listBattleTongJi.Clear();
            // Clear empties the list object the constructor read from the region, rather than only
            // releasing this reference.
            mBeginLuaFunName.Clear( );
            mBeginLuaQueue = null;
            base.Exit();
        }
        /// <summary>
        /// True while the player is picking an activation target. In this class it is set only from
        /// EN_INPUT_JIHUO_CMD's Selecting parameter, and Update reads it.
        /// </summary>
        public bool mIsMyJiHuoSelect;
        /// <summary>
        /// Outcome of the last EN_Battle_Result: 1 for the win screen, -1 for the fail screen, and
        /// 0 until a result arrives.
        /// </summary>
        int tf;
    }
}
