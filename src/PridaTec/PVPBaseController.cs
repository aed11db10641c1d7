/*
 * Runs one two-sided PVP battle: our five generals sit in the inherited myWuJiang array and the
 * opponent's five in matchWuJiang, and the code treats slots 0–2 as the front line and 3–4 as
 * backups. The constructor attaches helper components, picks the arena UI by battle type,
 * registers the blink event and forces auto-battle on; Exit undoes each of these. BeginBattle,
 * PauseBattle and StopBattle forward to the two battle AI components when they are attached.
 * RequestJiHuo either sends a JiHuo message to the server or, outside server real PVP, passes it
 * straight to DoJiHuo, which sets targets, applies buffs and posts events for whichever side made
 * the choice. Kill counts, live counts and Reconnect keep both arrays and the open arena UI in
 * step with unit state.
 */
using UnityEngine;
using EliteMap = NetProto.EliteMap;

namespace PridaTec
{
    /// <summary>
    /// PVPController
    /// </summary>
    public class PVPBaseController : BaseController
    {
        /// <summary>
        /// Count of opponent generals that are dead, recomputed from scratch by UpdateKillCount
        /// over all five matchWuJiang slots.
        /// </summary>
        public int mKillCount;

        /// <summary>
        /// Count of our generals that are dead, recomputed by UpdateKillCount over the main
        /// commander, both pioneers and both backups.
        /// </summary>
        public int mBeKillCount;

        /// <summary>
        /// 战斗外 武将存活数量
        /// </summary>
        public int myLiveCount;

        /// <summary>
        /// 战斗外 替补武将存活数量
        /// </summary>
        public int myLiveBackupCount;

        /// <summary>
        /// Opponent counterpart of myLiveCount, filled by CalculateBattleResult from matchWuJiang
        /// slots 0–2 whose general is not IsDie.
        /// </summary>
        public int matchLiveCount;

        /// <summary>
        /// Opponent counterpart of myLiveBackupCount: every non-null slot that fails the front-line
        /// live test but is not IsInDead.
        /// </summary>
        public int matchLiveBackupCount;
        // 对面武将
        public WuJiang[] matchWuJiang = new WuJiang[5];

        /// <summary>
        /// Cleared by DoJiHuo once our own JiHuo choice has been applied.
        /// </summary>
        public bool mIsMyJiHuoSelect = false;
        public bool mUpdateRayJiHuoState = true;
        public PVPBattleAI mPVPBattleAI;
        /// <summary>
        /// When set, DoJiHuo calls its DoJiHuo after our own choice is applied; BeginBattle and
        /// StopBattle look the component up instead of reading this field.
        /// </summary>
        public PVPBattleMainPlayerAI mMainPlayerAI;
        /// <summary>
        /// Opponent slot that DoJiHuo attacks when our chosen target is a backup in slot 3 or 4;
        /// its general is also the "target" of the self-success event. Starts at 0, the opponent's
        /// main slot.
        /// </summary>
        public int changeIndex = 0;
        /// <summary>
        /// Created in the constructor, fed by the blink event in OnEvent, cleared on Reconnect and
        /// destroyed in Exit.
        /// </summary>
        public BlinkModule mBlinkModule;
        /// <summary>
        /// Assigned only when the battle type is not BTTYPE_ARENA_O, so it stays null in that mode
        /// and Update skips it.
        /// </summary>
        public SelectTargetComponet mSelectTargetComponet;

        /// <summary>
        /// Auto-battle setting captured before the constructor forces it on, written back in Exit.
        /// </summary>
        private bool mOldAutoBattleEnable = false;

        /// <summary>
        /// Base construction runs first, and matchWuJiang's field initializer has already run, so
        /// both arrays exist when the components below receive them.
        /// </summary>
        public PVPBaseController(Region region)
            : base(region)
        {
            // The component gets the two arrays themselves; Reconnect writes into their slots
            // rather than replacing them.
            AddComponent<ChangeWuJiangComponent>(new ChangeWuJiangComponent(this, myWuJiang, matchWuJiang));

            AddComponent<MoveMainCommanderComponent>(new MoveMainCommanderComponent(this));

            // GetType here is the virtual BattleType method, not object.GetType; because it is
            // virtual, a derived override decides which components are attached even during
            // construction.
            if (GetType() != BattleType.BTTYPE_ARENA_O)
            {
                mSelectTargetComponet = AddComponent<SelectTargetComponet>(new SelectTargetComponet(this));

                AddComponent<SwitchMainCommanderComponent>(new SwitchMainCommanderComponent(this, false));
            }

            // ARENA_O battles use ArenaOBattleUI, and every other type uses ArenaBattleUI.
            if (GetType() == BattleType.BTTYPE_ARENA_O)
            {
                mBattleUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>();
            }
            else
            {
                mBattleUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>();
            }

            mBlinkModule = new BlinkModule(this);

            // Unregistered in Exit; the event itself is handled in OnEvent.
            eventReceiver.RegisterEvent(EEventName.EN_MOVIE_BLINK_SELF);

            // Save first so that Exit can restore the player's own setting after it is forced on
            // for the battle.
            mOldAutoBattleEnable = PlayState.mainPlayer.mCompleteMember.AutoBattleEnable;
            PlayState.mainPlayer.mCompleteMember.AutoBattleEnable = true;
        }

        /// <summary>
        /// Undoes the constructor's work before base.Exit runs.
        /// </summary>
        public override void Exit()
        {
            PlayState.mainPlayer.mCompleteMember.AutoBattleEnable = mOldAutoBattleEnable;
            eventReceiver.UnregisterEvent(EEventName.EN_MOVIE_BLINK_SELF);

            // MoveMainCommanderComponent is added for every battle type, so it is not
            // null-checked.
            GetComponent<MoveMainCommanderComponent>().Destory();

            // SwitchMainCommanderComponent exists only outside ARENA_O, hence the null check.
            if (GetComponent<SwitchMainCommanderComponent>() != null)
            {
                GetComponent<SwitchMainCommanderComponent>().Destroy();
            }

            // Same type test as the constructor, so the component fetched here is the one that was
            // added.
            if (GetType() != BattleType.BTTYPE_ARENA_O)
            {
                GetComponent<SelectTargetComponet>().Destroy();
            }

            mBlinkModule.Destory();
            base.Exit();
        }

        public virtual void PrepareBattle()
        {
        }

        /// <summary>
        /// Either AI may be absent; each one that is attached is started, the enemy AI before the
        /// main-player AI.
        /// </summary>
        public virtual void BeginBattle()
        {
            PVPBattleAI ai = GetComponent<PVPBattleAI>();
            if (ai != null)
            {
                ai.Begin();
            }

            PVPBattleMainPlayerAI ai2 = GetComponent<PVPBattleMainPlayerAI>();
            if (ai2 != null)
            {
                ai2.Begin();
            }

        }

        /// <summary>
        /// Only the enemy-side AI is paused; the main-player AI is left running.
        /// </summary>
        public virtual void PauseBattle(bool isPause)
        {
            PVPBattleAI ai = GetComponent<PVPBattleAI>();
            if (ai != null)
            {
                ai.PauseBattle(isPause);
            }
        }

        /// <summary>
        /// Each AI is detached from the controller before End is called, so later BeginBattle or
        /// PauseBattle calls look it up again instead of reaching an ended instance.
        /// </summary>
        public virtual void StopBattle()
        {
            PVPBattleAI ai = GetComponent<PVPBattleAI>();
            if (ai != null)
            {
                RemoveCompoent<PVPBattleAI>();
                ai.End();
                ai = null;
            }

            PVPBattleMainPlayerAI ai2 = GetComponent<PVPBattleMainPlayerAI>();
            if (ai2 != null)
            {
                RemoveCompoent<PVPBattleMainPlayerAI>();
                ai2.End();
                ai2 = null;
            }
        }




        /// <summary>
        /// 战斗结束，发给服务器战斗结果
        /// </summary>
        public virtual void EndBattle()
        {
        }

        //ExitGame是在战斗胜利页面，damageInfoUI已经关闭之后调用的。而EndBattle·是在战斗计时结束处调用的，此时damageInfoUI，还没关闭。
        public virtual void ExitGame()
        {
        }

        /// <summary>
        /// The blink event's "from" is a general's config uId and "to" is a comma-separated "x,y,z"
        /// string: "1.5,0,-3" becomes Vector3(1.5, 0, -3). Only our front slots 0–2 are searched.
        /// The event counts as handled even when no general matches.
        /// </summary>
        protected override bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_MOVIE_BLINK_SELF)
            {
                int guid = System.Convert.ToInt32(evt.GetParam("from"));

                string[] s = ((string)(evt.GetParam("to"))).Split(new char[] { ',' });
                Vector3 to = new Vector3(System.Convert.ToSingle(s[0]), System.Convert.ToSingle(s[1]), System.Convert.ToSingle(s[2]));

                WuJiang blinkWuJiang = null;
                for (int i = 0; i < 3; ++i)
                {
                    if (myWuJiang[i] != null && (int)myWuJiang[i].WuJiangInfo.WuJiangCfg.uId == guid)
                    {
                        blinkWuJiang = myWuJiang[i];
                        break;
                    }
                }

                if (blinkWuJiang != null)
                {
                    // The blink keeps the general's current yaw, taken from its rotation's Euler
                    // y.
                    mBlinkModule.RequestBlink(blinkWuJiang, to, blinkWuJiang.GetRotation().eulerAngles.y);
                }

                return true;
            }

            return base.OnEvent(evt);
        }

        /// <summary>
        /// Both counts are rebuilt rather than incremented, so repeated calls for the same death do
        /// not double count. The main commander and matchWuJiang[0] are read without a null check
        /// and must exist. Example: opponent slots 0 and 3 dead, the rest alive or empty, gives
        /// mKillCount 2. The score and dieWJ's position then go to whichever arena UI is open,
        /// ArenaBattleUI first. If neither is open, only the fields change.
        /// </summary>
        public void UpdateKillCount(WuJiang dieWJ)
        {
            mBeKillCount = (GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).IsDie ? 1 : 0) +
                (GetMyWuJiang(NetProto.eFormationJob.EFJ_PioneerCommander_1) != null && GetMyWuJiang(NetProto.eFormationJob.EFJ_PioneerCommander_1).IsDie ? 1 : 0) + (
                GetMyWuJiang(NetProto.eFormationJob.EFJ_PioneerCommander_2) != null && GetMyWuJiang(NetProto.eFormationJob.EFJ_PioneerCommander_2).IsDie ? 1 : 0) +
                (GetMyWuJiang(NetProto.eFormationJob.EFJ_BackUp_1) != null && GetMyWuJiang(NetProto.eFormationJob.EFJ_BackUp_1).IsDie ? 1 : 0) +
                (GetMyWuJiang(NetProto.eFormationJob.EFJ_BackUp_2) != null && GetMyWuJiang(NetProto.eFormationJob.EFJ_BackUp_2).IsDie ? 1 : 0);

            mKillCount = (matchWuJiang[0].IsDie ? 1 : 0) +
                (matchWuJiang[1] != null && matchWuJiang[1].IsDie ? 1 : 0 )+
                (matchWuJiang[2] != null && matchWuJiang[2].IsDie ? 1 : 0) +
                (matchWuJiang[3] != null && matchWuJiang[3].IsDie ? 1 : 0) +
                (matchWuJiang[4] != null && matchWuJiang[4].IsDie ? 1 : 0);

            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().IsOpen == true)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().SetScore(mKillCount, mBeKillCount, dieWJ.GetPosition());
            }
            else if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().IsOpen == true)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().SetScore(mKillCount, mBeKillCount, dieWJ.GetPosition());
            }
        }

        /// <summary>
        /// Kills on summoned units are not shown. A kill by a summon is credited to its parent, but
        /// nothing is shown when that parent is not a WuJiang. A summon with no parent stays the
        /// attacker.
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

            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().IsOpen == true)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().mNonPersistenLogicMember.mArenaKillUI.ShowKillInfo(attacker, target);
            }
            else if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().IsOpen == true)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().mNonPersistenLogicMember.mArenaKillUI.ShowKillInfo(attacker, target);
            }
        }

        /// <summary>
        /// A front slot (0–2) counts as live when its general is not IsDie. Any other non-null
        /// slot, whether a backup or a front general that IsDie, counts as a live backup unless
        /// IsInDead. Example: front [alive, IsDie and IsInDead, alive] and backups [alive, null]
        /// give myLiveCount 2 and myLiveBackupCount 1.
        /// </summary>
        public virtual void CalculateBattleResult()
        {
            // 己方存活武将
            myLiveCount = 0;
            myLiveBackupCount = 0;
            for (int i = 0; i < 5; ++i)
            {
                if (myWuJiang[i] != null)
                {
                    if (i < 3 && !myWuJiang[i].IsDie)
                    {
                        myLiveCount++;
                    }
                    else if (!myWuJiang[i].IsInDead)
                    {
                        myLiveBackupCount++;
                    }
                }
            }

            // 敌方存活武将
            matchLiveCount = 0;
            matchLiveBackupCount = 0;
            for (int i = 0; i < 5; ++i)
            {
                if (matchWuJiang[i] != null)
                {
                    if (i < 3 && !matchWuJiang[i].IsDie)
                    {
                        matchLiveCount++;
                    }
                    else if (!matchWuJiang[i].IsInDead)
                    {
                        matchLiveBackupCount++;
                    }
                }
            }
        }

        /// <summary>
        /// A request from the main player targets opponent front slots matched by
        /// WuJiangInfo.Index. Any other guid is treated as the opponent choosing among our front
        /// slots. The loops do not break, so every matching slot produces its own message.
        /// </summary>
        public void RequestJiHuo(int playerGuid, int targetIndex)
        {
            if (playerGuid == PlayState.mainPlayer.Attribute.mGuid)
            {
                for (int i = 0; i < 3; ++i)
                {
                    if (matchWuJiang[i] != null && !matchWuJiang[i].IsInDead && matchWuJiang[i].WuJiangInfo.Index == targetIndex)
                    {
                        WuJiang mainCommander = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
                        // On our side the team's JiHuo target is set at once, before the server
                        // answers or DoJiHuo runs.
                        Singleton<TeamManager>.GetSingleton().SetJiHuoTarget(mainCommander.mTeam, matchWuJiang[i]);

                        NetProto.MsgJiHuo info = new NetProto.MsgJiHuo();
                        info.type = NetProto.MsgJiHuo.Type.JIHUO;
                        info.player_guid = (uint)playerGuid;
                        info.target = Skill.FillMessageData(matchWuJiang[i]);
                        // In server real PVP the server applies the choice and DoJiHuo runs later
                        // on its reply. Otherwise the same message is applied locally right away.
                        if (GameManager.GetSingleton().IsServerRealPVP)
                        {
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgJiHuo, info, ENetSession.ENS_C2S);
                        }
                        else
                        {
                            DoJiHuo(info);
                        }
                    }
                }
            }
            else
            {
                for (int i = 0; i < 3; ++i)
                {
                    if (myWuJiang[i] != null && !myWuJiang[i].IsInDead && myWuJiang[i].WuJiangInfo.Index == targetIndex)
                    {
                        NetProto.MsgJiHuo info = new NetProto.MsgJiHuo();
                        info.type = NetProto.MsgJiHuo.Type.JIHUO;
                        info.player_guid = (uint)playerGuid;
                        info.target = Skill.FillMessageData(myWuJiang[i]);
                        if (GameManager.GetSingleton().IsServerRealPVP)
                        {
                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgJiHuo, info, ENetSession.ENS_C2S);
                        }
                        else
                        {
                            DoJiHuo(info);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The two guid tests are independent: the first handles our main player's choice, the
        /// second the opponent's. Buffs are added locally only when not in server real PVP, where
        /// they are left to the server. Messages with no target or a type other than JIHUO are
        /// ignored.
        /// </summary>
        public override void DoJiHuo(NetProto.MsgJiHuo info)
        {
            WuJiang target = null;
            if (info.target != null)
            {
                target = PlayState.GetUnit(info.target) as WuJiang;
            }
            if (info.target != null && info.type == NetProto.MsgJiHuo.Type.JIHUO)
            {
                // 我的攻击我选择
                if (info.player_guid == GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).ParentPlayerGUID)
                {
                    // 处理我选择对方的逻辑
                    if (!GameManager.GetSingleton().IsServerRealPVP)
                    {
                        // Every living general on our side, backups included, gets the JiHuo buff
                        // at its own level.
                        for (int i = 0; i < 5; ++i)
                        {
                            if (myWuJiang[i] != null && !myWuJiang[i].IsInDead)
                            {
                                myWuJiang[i].AddBuff((uint)Singleton<FightCfg>.GetSingleton().mJiHuoBuffId, 0, (int)myWuJiang[i].Attribute.mLevel, myWuJiang[i], null);
                            }
                        }
                    }

                    if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().IsOpen == true)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().BeginJiHuoCountDown();
                    }
                    mIsMyJiHuoSelect = false;

                    // Direct case: the target is a living opponent front-line general, so our main
                    // commander's team starts JiHuo on it.
                    for (int i = 0; i < 3; ++i)
                    {
                        if (matchWuJiang[i] != null && !matchWuJiang[i].IsInDead && matchWuJiang[i] == target)
                        {
                            WuJiang mainCommander = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
                            myWuJiang[0].Target = matchWuJiang[i];
                            Singleton<TeamManager>.GetSingleton().StartJiHuo(mainCommander.mTeam, mainCommander, false);
                            if (!GameManager.GetSingleton().IsServerRealPVP)
                            {
                                matchWuJiang[i].AddBuff((uint)Singleton<FightCfg>.GetSingleton().mJiHuoTargetBuffID, 0, (int)matchWuJiang[i].Attribute.mLevel, matchWuJiang[i], null);
                            }
                        }
                    }
                    // Backup case: a target in slot i+2 (3 or 4) is redirected to front slot i (1
                    // or 2) when that general is alive. Example: target matchWuJiang[3] with i = 1
                    // makes slot 1 the JiHuo target.
                    for (int i = 1; i <= 2; ++i)
                    {
                        if (matchWuJiang[i] != null && !matchWuJiang[i].IsInDead && matchWuJiang[i + 2] != null && matchWuJiang[i + 2] == target)
                        {
                            WuJiang mainCommander = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
                            Singleton<TeamManager>.GetSingleton().SetJiHuoTarget(mainCommander.mTeam, matchWuJiang[i]);

                            myWuJiang[0].Target = matchWuJiang[i];
                            Singleton<TeamManager>.GetSingleton().StartJiHuo(mainCommander.mTeam, mainCommander, false);
                            if (!GameManager.GetSingleton().IsServerRealPVP)
                            {
                                matchWuJiang[i].AddBuff((uint)Singleton<FightCfg>.GetSingleton().mJiHuoTargetBuffID, 0, (int)matchWuJiang[i].Attribute.mLevel, matchWuJiang[i], null);
                            }
                        }
                    }
                    // Also for a backup target, this runs after the paired-slot loop, so
                    // myWuJiang[0].Target ends on the changeIndex general when that one is alive.
                    if (matchWuJiang[3] == target || matchWuJiang[4] == target)
                    {
                        if (matchWuJiang[changeIndex] != null && !matchWuJiang[changeIndex].IsInDead)
                        {
                            WuJiang mainCommander = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
                            Singleton<TeamManager>.GetSingleton().SetJiHuoTarget(mainCommander.mTeam, matchWuJiang[changeIndex]);

                            myWuJiang[0].Target = matchWuJiang[changeIndex];
                            Singleton<TeamManager>.GetSingleton().StartJiHuo(mainCommander.mTeam, mainCommander, false);
                            if (!GameManager.GetSingleton().IsServerRealPVP)
                            {
                                matchWuJiang[changeIndex].AddBuff((uint)Singleton<FightCfg>.GetSingleton().mJiHuoTargetBuffID, 0, (int)matchWuJiang[changeIndex].Attribute.mLevel, matchWuJiang[changeIndex], null);
                            }
                        }
                    }
                    // The event carries the general at changeIndex, not the target resolved above.
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_JIHUO_SELF_SUCCESS);
                    evt.AddParam("target", matchWuJiang[changeIndex]);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);

                    if (mMainPlayerAI != null)
                    {
                        mMainPlayerAI.DoJiHuo();
                    }
                }

                // Opponent's choice: matchWuJiang[0] is read without a null check and must exist.
                if (info.player_guid == matchWuJiang[0].ParentPlayerGUID)
                {
                    if (!GameManager.GetSingleton().IsServerRealPVP)
                    {
                        for (int i = 0; i < 5; ++i)
                        {
                            if (matchWuJiang[i] != null && !matchWuJiang[i].IsInDead)
                            {
                                matchWuJiang[i].AddBuff((uint)Singleton<FightCfg>.GetSingleton().mJiHuoBuffId, 0, (int)matchWuJiang[i].Attribute.mLevel, matchWuJiang[i], null);
                            }
                        }
                    }

                    // 处理敌方选择我方的逻辑
                    WuJiang wj = null;
                    // The opponent can only land on our front slots: the main commander, found
                    // through its formation job, or slots 1 and 2.
                    if (GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander) == target)
                    {
                        wj = GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
                    }
                    else if (myWuJiang[1] != null && myWuJiang[1] == target)
                    {
                        wj = myWuJiang[1];
                    }
                    else if (myWuJiang[2] != null && myWuJiang[2] == target)
                    {
                        wj = myWuJiang[2];
                    }
                    if (wj != null)
                    {
                        Singleton<TeamManager>.GetSingleton().SetJiHuoTarget(matchWuJiang[0].mTeam, wj);
                        Singleton<TeamManager>.GetSingleton().StartJiHuo(matchWuJiang[0].mTeam, matchWuJiang[0], false);//其实是开始唤起
                        if (!GameManager.GetSingleton().IsServerRealPVP)
                        {
                            wj.AddBuff((uint)Singleton<FightCfg>.GetSingleton().mJiHuoTargetBuffID, 0, (int)wj.Attribute.mLevel, wj, null);
                        }

                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_JIHUO_TARGET_SUCCESS);
                        evt.AddParam("Target", wj);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    }


                    // The enemy AI is notified even when the target matched none of our front
                    // generals.
                    PVPBattleAI ai = GetComponent<PVPBattleAI>();
                    if (ai != null)
                    {
                        ai.DoJiHuo();
                    }
                }
            }
        }

        /// <summary>
        /// Each region player's units go into our array or the opponent's by guid. Each unit is
        /// placed at slot job-1, so job 4 lands in backup slot 3. The fighter's state entry must be
        /// found, because its job is read directly.
        /// </summary>
        public override void Reconnect(NetProto.MsgReConnRegionInfo info)
        {
            for (int m = 0; m < info.players.region_player.Count; m++)
            {
                NetProto.MsgWuJiangDetailInfo playerInfo = info.players.region_player[m];
                WuJiang[] localWuJiangs = new WuJiang[5];
                WuJiang[] destWuJiangs;
                if (playerInfo.guid == PlayState.mainPlayer.Attribute.mGuid)
                {
                    destWuJiangs = myWuJiang;
                }
                else
                {
                    destWuJiangs = matchWuJiang;
                }
                for (int i = 0; i < playerInfo.wj.Count; i++)
                {
                    // 这里的job是从1开始的
                    NetProto.CCMsgWuJiangAllInfoAndJob info2 = playerInfo.wj[i];

                    NetProto.CCMsgFighterStateInfo stateInfo = info.players.region_player_state.Find(xxx => xxx.fighter_guid == info2.fighter_guid);
                    WuJiang wj = PlayState.GetUnit(info2.fighter_guid) as WuJiang;
                    if (wj != null)
                    {
                        destWuJiangs[stateInfo.job - 1] = wj;
                        localWuJiangs[stateInfo.job - 1] = wj;
                        // Front jobs (1–3) are always made active. Collision with the team is on
                        // only for living non-main generals.
                        if (stateInfo.job <= 3)
                        {
                            if (!wj.IsInDead)
                            {
                                Singleton<TeamManager>.GetSingleton().SetCollisionWithTeam(wj, stateInfo.job != 1);
                                wj.SetActive(true);
                            }
                            else
                            {
                                Singleton<TeamManager>.GetSingleton().SetCollisionWithTeam(wj, false);
                                wj.SetActive(true);
                            }
                        }
                        else
                        {
                            // Living backups stay hidden but keep collision settings; job is above
                            // 3 here, so job != 1 holds. Dead backups are shown with collision
                            // off.
                            if (!wj.IsInDead)
                            {
                                Singleton<TeamManager>.GetSingleton().SetCollisionWithTeam(wj, stateInfo.job != 1);
                                wj.SetActive(false);
                            }
                            else
                            {
                                Singleton<TeamManager>.GetSingleton().SetCollisionWithTeam(wj, false);
                                wj.SetActive(true);
                            }
                        }
                    }
                }

                // Slots that this player's data did not fill are cleared, so generals present
                // before the reconnect do not linger.
                for (int i = 0; i < localWuJiangs.Length; ++i)
                {
                    if (localWuJiangs[i] == null)
                    {
                        destWuJiangs[i] = null;
                    }
                }
            }

            // Pending blinks are dropped, then the open arena UI rebuilds its backup queue and
            // general display from the restored arrays.
            mBlinkModule.Clear();

            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().IsOpen == true)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().mNonPersistenLogicMember.mWJBackupQueue.Refresh();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().RefreshWuJiang();
            }
            else if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().IsOpen == true)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().mNonPersistenLogicMember.mWJBackupQueue.Refresh();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().RefreshWuJiang();
            }
        }

        /// <summary>
        /// Index is matched against each general's property config uId, not a slot number. The
        /// first match among the five slots of the chosen side is returned, or null when none
        /// matches.
        /// </summary>
        public override WuJiang GetWuJiangByIndex(bool mainplayerTeam, int index, int playerGUID)
        {

            if (mainplayerTeam)
            {
                for (int i = 0; i < 5; ++i)
                {
                    if (myWuJiang[i] != null && myWuJiang[i].Attribute.mWuJiangPropertyCfg.uId == index)
                    {
                        return myWuJiang[i];
                    }
                }
            }
            else
            {
                for (int i = 0; i < 5; ++i)
                {
                    if (matchWuJiang[i] != null && matchWuJiang[i].Attribute.mWuJiangPropertyCfg.uId == index)
                    {
                        return matchWuJiang[i];
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Turns the edge outline on or off for every non-null opponent general's pre-game object.
        /// </summary>
        public override void SetShowEnemyEdge(bool show)
        {
            if (show)
            {
                for (int i = 0; i < matchWuJiang.Length; ++i)
                {
                    if (matchWuJiang[i] != null)
                    {
                        matchWuJiang[i].GetDynamicModel().mPreGameObj.enableEdge(true);
                    }
                }
            }
            else
            {
                for (int i = 0; i < matchWuJiang.Length; ++i)
                {
                    if (matchWuJiang[i] != null)
                    {
                        matchWuJiang[i].GetDynamicModel().mPreGameObj.enableEdge(false);
                    }
                }
            }
        }

        /// <summary>
        /// Base update runs first, then the target-selection component, which exists only outside
        /// ARENA_O.
        /// </summary>
        public override void Update(float deltaTime)
        {
            base.Update(deltaTime);

            if (mSelectTargetComponet != null)
            {
                mSelectTargetComponet.Update();
            }
        }
    }
}
