/*
 * Runs a friendly sparring battle on top of ArenaController, always in server real PVP mode
 * because the constructor sets that flag. EndBattle posts the finish event and registers a
 * deferred sender that builds the result message, tied to the EN_Battle_Result event. OnEvent
 * handles that result event: it stops the battle, derives victory, draw or defeat and the kill
 * counts from the message, and opens the PVP result screen. ExitGame sends a result message that
 * names our player as the one who quit.
 */
using NetProto;
using UnityEngine;

namespace PridaTec
{
    /// <summary>
    /// 切磋战斗。继承于ArenaController。
    /// </summary>
    public class QieCuoController : ArenaController
    {
        /// <summary>
        /// Returns the sparring battle type, which base code compares against to choose components
        /// and UI.
        /// </summary>
        public override BattleType GetType()
        {
            return BattleType.BTTYPE_REALTIMEPVPQIECUO;
        }

        /// <summary>
        /// 构造函数。
        /// </summary>
        /// <param name="region">region数据</param>
        public QieCuoController(Region region)
            : base(region)
        {
            // The flag is set after base construction, so RequestJiHuo and DoJiHuo take the
            // send-to-server paths for this battle.
            GameManager.GetSingleton().IsServerRealPVP = true;
        }

        /// <summary>
        /// Stops both battle AIs, then reports our player as the exiter, along with the timeout
        /// flag and both players' guids. No winner is set.
        /// </summary>
        public override void ExitGame()
        {
            StopBattle();
            // 向服务器发送退出
            MsgActResult pvp = new MsgActResult();
            pvp.act_type = eActType.AT_QIE_CUO;
            pvp.arena = new MsgArenaResult();
            pvp.arena.time_end = mIsTimeOut;
            pvp.arena.exiter = (uint)PlayState.mainPlayer.Attribute.mGuid;
            pvp.arena.pla = new NetProto.MsgArenaResultPlayerInfo();
            pvp.arena.pla.act_data = new MsgPlayerBase();
            pvp.arena.pla.act_data.guid = (uint)myWuJiang[0].ParentPlayerGUID;
            pvp.arena.plb = new NetProto.MsgArenaResultPlayerInfo();
            pvp.arena.plb.act_data = new MsgPlayerBase();
            pvp.arena.plb.act_data.guid = (uint)matchWuJiang[0].ParentPlayerGUID;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_MSG_RESULT, pvp, ENetSession.ENS_C2S);

        }


        /// <summary>
        /// 战斗结束，发给服务器战斗结果
        /// </summary>
        public override void EndBattle()
        {
            Event battleFinishEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Finsh);
            battleFinishEvent.AddParam("Win", mBattleResult == BattleResult.BTRST_VICTORY);
            Singleton<EventManager>.GetSingleton().PostEvent(battleFinishEvent);
            // A value of -1 means no sender is registered. Any earlier sender is dropped first so
            // only one result sender is pending.
            if (-1 != mEndMsgDelegateID)
            {
                Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mEndMsgDelegateID);
                mEndMsgDelegateID = -1;
            }
            // The message is built when the manager runs the delegate, so mBattleResult is read at
            // send time. The winner is 0 for a draw, our main commander's player guid on victory,
            // and the opponent's guid otherwise.
            mEndMsgDelegateID = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(() =>
            {
                MsgActResult pvp = new MsgActResult();
                pvp.act_type = eActType.AT_QIE_CUO;
                pvp.arena = new MsgArenaResult();

                if (mBattleResult == BattleResult.BTRST_DOGFALL)
                    pvp.arena.winer = 0;
                else if (mBattleResult == BattleResult.BTRST_VICTORY)
                    pvp.arena.winer = (uint)GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).ParentPlayerGUID;
                else
                    pvp.arena.winer = (uint)matchWuJiang[0].ParentPlayerGUID;

                pvp.arena.pla = new NetProto.MsgArenaResultPlayerInfo();
                pvp.arena.pla.act_data = new MsgPlayerBase();
                pvp.arena.pla.act_data.guid = (uint)myWuJiang[0].ParentPlayerGUID;
                pvp.arena.plb = new NetProto.MsgArenaResultPlayerInfo();
                pvp.arena.plb.act_data = new MsgPlayerBase();
                pvp.arena.plb.act_data.guid = (uint)matchWuJiang[0].ParentPlayerGUID;

                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_MSG_RESULT, pvp, ENetSession.ENS_C2S);
            }, null, EEventName.EN_Battle_Result);
            mIsPauseEnergy = true;
        }

        protected override bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_Battle_Result)
            {
                // Without a result payload the event is left unhandled.
                MsgActResult info = evt.GetParam("info") as MsgActResult;
                if (info == null)
                {
                    return false;
                }
                StopBattle();

                // If the result arrives during the BTPH_ZHIDAN phase, scene time control is
                // switched off.
                if (mBattlePhase == BattlePhase.BTPH_ZHIDAN)
                {
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(false);
                }

                // When we are the exiter, the phase ends and no result screen is shown. When the
                // opponent quit, the phase also ends but results are still shown.
                if (info.arena.exiter == myWuJiang[0].ParentPlayerGUID)
                {
                    mBattlePhase = BattlePhase.BTPH_END;
                    return false;
                }

                if (info.arena.exiter == matchWuJiang[0].ParentPlayerGUID)
                {
                    mBattlePhase = BattlePhase.BTPH_END;
                }

                if (info.act_type == eActType.AT_QIE_CUO)
                {
                    // A winner of 0 means a draw. Any guid other than ours or 0 is a defeat.
                    if (info.arena.winer == myWuJiang[0].ParentPlayerGUID)
                        mBattleResult = BattleResult.BTRST_VICTORY;
                    else if (info.arena.winer == 0)
                        mBattleResult = BattleResult.BTRST_DOGFALL;
                    else
                        mBattleResult = BattleResult.BTRST_FAIL;

                    int killedCount = 0;
                    int beKilledCount = 0;
                    // Server mode takes the dead counts from the message, where pla may be either
                    // side. Example: pla is us with dead_count 1 and plb has dead_count 3, giving
                    // killedCount 3 and beKilledCount 1. Otherwise the locally kept counts are
                    // used.
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        if (info.arena.pla.act_data.guid == myWuJiang[0].ParentPlayerGUID)
                        {
                            killedCount = info.arena.plb.dead_count;
                            beKilledCount = info.arena.pla.dead_count;
                        }
                        else
                        {
                            killedCount = info.arena.pla.dead_count;
                            beKilledCount = info.arena.plb.dead_count;
                        }
                    }
                    else
                    {
                        killedCount = mKillCount;
                        beKilledCount = mBeKillCount;
                    }

                    // The arena battle UI is closed before the result screen opens.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().Close();

                    // Both branches open the same result screen from the controller held by the
                    // current PlayState.
                    if (info.arena.pla.act_data.guid == myWuJiang[0].ParentPlayerGUID)
                    {
                        QieCuoController qc = (((GameStateManager.GetSingleton().CurrentState as PlayState).BattleController) as QieCuoController);

                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPResult>().Open(qc.mBattleResult, qc.myWuJiang, qc.matchWuJiang, 0, 0, 0, killedCount, beKilledCount,
                            1, BattleType.BTTYPE_REALTIMEPVPQIECUO, int.MaxValue);
                    }
                    else
                    {
                        QieCuoController qc = (((GameStateManager.GetSingleton().CurrentState as PlayState).BattleController) as QieCuoController);

                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPResult>().Open(qc.mBattleResult, qc.myWuJiang, qc.matchWuJiang, 0, 0, 0, killedCount, beKilledCount,
                             1, BattleType.BTTYPE_REALTIMEPVPQIECUO, int.MaxValue);

                    }
                }
                return true;
            }
            return base.OnEvent(evt);
        }
    }
}
