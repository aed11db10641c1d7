/*
 * Runs the client side of a BTTYPE_ARENA_L arena fight and reports it to the server as
 * AT_ARENA_FOR_FUN. ExitGame sends a result that names the local player as the one who left.
 * EndBattle posts a local finish event and registers a callback that sends the final result. The
 * server's EN_Battle_Result reply reaches OnEvent, which sets mBattlePhase and mBattleResult and
 * opens the PVP result panel. mEndMsgDelegateID ties these together so that only one registered
 * result send is kept at a time.
 */
using UnityEngine;

namespace PridaTec
{
    public class ArenaLController : ArenaController
    {

        /// <summary>
        /// Reports this controller's battle type as BTTYPE_ARENA_L; it is passed to the result
        /// panel in OnEvent as well.
        /// </summary>
        public override BattleType GetType()
        {
            return BattleType.BTTYPE_ARENA_L;
        }

        public ArenaLController(Region region)
            : base(region)
        {
            // Setting this makes OnEvent take kill counts from the server message instead of the
            // local mKillCount and mBeKillCount.
            GameManager.GetSingleton().IsServerRealPVP = true;
        }

        /**
         * @brief 退出游戏
         */
        public override void ExitGame()
        {
            // The battle is stopped before the exit result is sent.
            StopBattle();

            NetProto.MsgActResult msg = new NetProto.MsgActResult();
            msg.act_type = NetProto.eActType.AT_ARENA_FOR_FUN;
            msg.arena = new NetProto.MsgArenaResult();
            msg.arena.time_end = mIsTimeOut;
            // OnEvent compares exiter with myWuJiang[0].ParentPlayerGUID to tell the local
            // player's own exit from the opponent's.
            msg.arena.exiter = (uint) PlayState.mainPlayer.Attribute.mGuid;
            msg.arena.pla = new NetProto.MsgArenaResultPlayerInfo();
            msg.arena.pla.act_data = new NetProto.MsgPlayerBase();
            // pla always holds the local side, taken from the first of myWuJiang, and plb holds
            // the opponent.
            msg.arena.pla.act_data.guid = (uint)myWuJiang[0].ParentPlayerGUID;
            msg.arena.plb = new NetProto.MsgArenaResultPlayerInfo();
            msg.arena.plb.act_data = new NetProto.MsgPlayerBase();
            msg.arena.plb.act_data.guid = (uint)matchWuJiang[0].ParentPlayerGUID;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_MSG_RESULT, msg, ENetSession.ENS_C2S);
        }

        /**
         * @brief 结束战斗
         */
        public override void EndBattle()
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Finsh);
            // Win is true only for BTRST_VICTORY, so a draw and a loss both post false.
            evt.AddParam("Win", mBattleResult == BattleResult.BTRST_VICTORY);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            // 当上一次定时器仍在计时时，提前结束战斗必然会导致两次的EN_Battle_Result事件分发
            // 为防止同时处理上一次以及当前的俩次结算，需要将上一条剔除
            if (-1 != mEndMsgDelegateID)
            {
                Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mEndMsgDelegateID);
                mEndMsgDelegateID = -1;
            }

            // The message is built inside the callback, so it reads mBattleResult when the
            // callback runs, not when it is registered.
            mEndMsgDelegateID = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(() =>
            {
                NetProto.MsgActResult msg = new NetProto.MsgActResult();
                msg.act_type = NetProto.eActType.AT_ARENA_FOR_FUN;
                msg.arena = new NetProto.MsgArenaResult();
                // The winner is encoded as 0 for a draw, the local main commander's player GUID
                // for a victory, or the opponent's GUID otherwise; OnEvent decodes winer the same
                // way.
                if (mBattleResult == BattleResult.BTRST_DOGFALL)
                {
                    msg.arena.winer = 0;
                }
                else if (mBattleResult == BattleResult.BTRST_VICTORY)
                {
                    msg.arena.winer = (uint)GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).ParentPlayerGUID;
                }
                else
                {
                    msg.arena.winer = (uint)matchWuJiang[0].ParentPlayerGUID;
                }
                msg.arena.pla = new NetProto.MsgArenaResultPlayerInfo();
                msg.arena.pla.act_data = new NetProto.MsgPlayerBase();
                msg.arena.pla.act_data.guid = (uint)myWuJiang[0].ParentPlayerGUID;
                msg.arena.plb = new NetProto.MsgArenaResultPlayerInfo();
                msg.arena.plb.act_data = new NetProto.MsgPlayerBase();
                msg.arena.plb.act_data.guid = (uint)matchWuJiang[0].ParentPlayerGUID;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_MSG_RESULT, msg, ENetSession.ENS_C2S);
            }, null, EEventName.EN_Battle_Result);

            // This flag is static on BaseController, so it pauses energy for every controller and
            // not just this one.
            BaseController.mIsPauseEnergy = true;
        }

        protected override bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_Battle_Result)
            {
                NetProto.MsgActResult info = evt.GetParam("info") as NetProto.MsgActResult;
                if (null == info)
                {
                    // A missing or mistyped info parameter returns false before the battle is
                    // stopped or any state changes.
                    return false;
                }
                StopBattle();
                // If the fight ends during BTPH_ZHIDAN, the SceneEffectManager time control is
                // switched off.
                if (mBattlePhase == BattlePhase.BTPH_ZHIDAN)
                {
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null);
                }
                // When the local player left, the phase ends and the method returns before any
                // result panel opens. When the opponent left, the phase also ends but execution
                // goes on to show the result.
                if (info.arena.exiter == myWuJiang[0].ParentPlayerGUID)
                {
                    mBattlePhase = BattlePhase.BTPH_END;
                    return false;
                }
                else if (info.arena.exiter == matchWuJiang[0].ParentPlayerGUID)
                {
                    mBattlePhase = BattlePhase.BTPH_END;
                }

                // Any other act type skips the result handling and still returns true.
                if (info.act_type == NetProto.eActType.AT_ARENA_FOR_FUN)
                {
                    // Example: winer equal to our GUID gives BTRST_VICTORY, winer 0 gives
                    // BTRST_DOGFALL, and any other value, such as the opponent's GUID, gives
                    // BTRST_FAIL.
                    if (info.arena.winer == myWuJiang[0].ParentPlayerGUID)
                    {
                        mBattleResult = BattleResult.BTRST_VICTORY;
                    }
                    else if (info.arena.winer == 0)
                    {
                        mBattleResult = BattleResult.BTRST_DOGFALL;
                    }
                    else
                    {
                        mBattleResult = BattleResult.BTRST_FAIL;
                    }
                    
                    int matchKillCount = 0;
                    int beKillCount = 0;

                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        // The opponent's dead_count counts as our kills. If pla is us with
                        // dead_count 2 and plb has 3, then matchKillCount is 3 and beKillCount is
                        // 2.
                        if ((int)info.arena.pla.act_data.guid == myWuJiang[0].ParentPlayerGUID)
                        {
                            matchKillCount = info.arena.plb.dead_count;
                            beKillCount = info.arena.pla.dead_count;
                        }
                        else
                        {
                            matchKillCount = info.arena.pla.dead_count;
                            beKillCount = info.arena.plb.dead_count;
                        }
                    }
                    else
                    {
                        matchKillCount = mKillCount;
                        beKillCount = mBeKillCount;
                    }

                    // The battle HUD is closed before the result panel opens.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().Close();
                    if ((int)info.arena.pla.act_data.guid == myWuJiang[0].ParentPlayerGUID)
                    {
                        // The controller is fetched again from the current PlayState, and its
                        // result and general lists are passed to the panel.
                        ArenaLController ctrl = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as ArenaLController;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPResult>().Open(ctrl.mBattleResult, ctrl.myWuJiang, 
                            ctrl.matchWuJiang, 0, 0, 0, matchKillCount, beKillCount, 1, 
                            BattleType.BTTYPE_ARENA_L, int.MaxValue);
                    }
                    else
                    {
                        ArenaLController ctrl = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as ArenaLController;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPResult>().Open(ctrl.mBattleResult, ctrl.myWuJiang,
                            ctrl.matchWuJiang, 0, 0, 0, matchKillCount, beKillCount, 1, 
                            BattleType.BTTYPE_ARENA_L, int.MaxValue);
                    }
                }
                return true;
            }

            return base.OnEvent(evt);
        }
    }
}
