/*
 * Runs the client side of a BTTYPE_ARENA_O arena fight and reports it to the server as
 * AT_OFFLINE_ARENA. CreateBattleCamera sets up a camera that tracks both sides and picks its yaw
 * and the hidden scene object from the player's team in the offline-attack formation. ExitGame and
 * EndBattle send result messages in the same way as the for-fun arena controller. OnEvent also
 * reads the local side's score change from the server reply and passes it to the PVP result panel.
 * mEndMsgDelegateID is kept so that only one registered result send is pending.
 */
using UnityEngine;

namespace PridaTec
{
    public class ArenaOController : ArenaController
    {
        /// <summary>
        /// Reports this controller's battle type as BTTYPE_ARENA_O; it is also passed to the result
        /// panel.
        /// </summary>
        public override BattleType GetType()
        {
            return BattleType.BTTYPE_ARENA_O;
        }

        public ArenaOController(Region region)
            : base(region)
        {
            // Makes OnEvent take the score change and kill counts from the server message instead
            // of local counters.
            GameManager.GetSingleton().IsServerRealPVP = true;
        }

        /**
         * @brief 创建战斗相关特效以及镜头
         */
        public override void CreateBattleCamera()
        {
            // Activates the multi-target smoothing camera. The cast result is used right away, so
            // the control must be a CameraMultiSmoothTrackCtrl.
            mCameraCtrl = Singleton<CameraManager>.GetSingleton().ActiveCtrl(ECameraControlType.ECCT_MULTISMOOTHTRACK) as PridaTec.CameraMultiSmoothTrackCtrl;
            mCameraCtrl.Init(Singleton<CameraManager>.GetSingleton(), null);
            // Clears old targets so the camera tracks only the first general of each side, added
            // next.
            mCameraCtrl.ClearTarget();
            mCameraCtrl.AddTrackTarget(myWuJiang[0].GetDynamicModel().GetTransform());
            mCameraCtrl.AddTrackTarget(matchWuJiang[0].GetDynamicModel().GetTransform());
            // Sets the zoom to 20, the edge offset to 1.2 and the offset smoothing time to 2, and
            // focuses on the centre between the targets; Refresh then applies these settings.
            Singleton<CameraManager>.GetSingleton().CameraDummy.m_MultiSmooth_Zoom = 20f;
            mCameraCtrl.edgeOffset = 1.2f;
            mCameraCtrl.mOffsetSmoothTime = 2f;
            mCameraCtrl.TrackFocusType = CameraMultiSmoothTrackCtrl.FocusType.center;
            mCameraCtrl.Refresh();

            // Passes null to SetTrackWJ after the multi-target tracking is set up.
            SetTrackWJ(null);

            // The team ID comes from the main player's battle formation of type
            // FORMATION_TYPE_ARENA_OFFLINE_ATK, indexed through GetFormationType.
            mTeamID = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType(NetProto.eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mTeamID;
            // Team 1 views from the opposite side: the camera turns 180 degrees, the object named
            // canHidden1 is hidden, and the main commander move component is told to rotate the
            // camera. Any other team uses yaw 0 and hides canHidden2.
            if (mTeamID == 1)
            {
                mCameraCtrl.setOffSetYaw(180);
                GameObject hideteam = GameObject.Find("canHidden1");
                // If the named object is missing from the scene, nothing is hidden.
                if(hideteam != null)
                {
                    hideteam.SetActive(false);
                }

                // IsRotateCamera is only set to true here; the other branch does not change it.
                GetComponent<PridaTec.MoveMainCommanderComponent>().IsRotateCamera = true;
            }
            else
            {
                mCameraCtrl.setOffSetYaw(0);
                GameObject hideteam = GameObject.Find("canHidden2");
                if (hideteam != null)
                {
                    hideteam.SetActive(false);
                }
            }
        }

        /**
         * @brief 退出游戏
         */
        public override void ExitGame()
        {
            // The battle is stopped before the exit result is sent; OnEvent later sees exiter
            // equal to our GUID.
            StopBattle();

            NetProto.MsgActResult msg = new NetProto.MsgActResult();
            msg.act_type = NetProto.eActType.AT_OFFLINE_ARENA;
            msg.arena = new NetProto.MsgArenaResult();
            msg.arena.time_end = mIsTimeOut;
            msg.arena.exiter = (uint)PlayState.mainPlayer.Attribute.mGuid;
            msg.arena.pla = new NetProto.MsgArenaResultPlayerInfo();
            msg.arena.pla.act_data = new NetProto.MsgPlayerBase();
            // pla always carries the local side's first general's player GUID, and plb carries the
            // opponent's.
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
            // Win is true only for BTRST_VICTORY; a draw and a loss both post false.
            evt.AddParam("Win", mBattleResult == BattleResult.BTRST_VICTORY);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);

            // 当上一次定时器仍在计时时，提前结束战斗必然会导致两次的EN_Battle_Result事件分发
            // 为防止同时处理上一次以及当前的俩次结算，需要将上一条剔除
            if (-1 != mEndMsgDelegateID)
            {
                Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mEndMsgDelegateID);
                mEndMsgDelegateID = -1;
            }

            // The lambda reads mBattleResult when it runs, so the value set in OnEvent or
            // elsewhere before sending is the one reported.
            mEndMsgDelegateID = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(() =>
            {
                NetProto.MsgActResult msg = new NetProto.MsgActResult();
                msg.act_type = NetProto.eActType.AT_OFFLINE_ARENA;
                msg.arena = new NetProto.MsgArenaResult();
                // The winner is encoded as 0 for a draw, the local main commander's player GUID
                // for a victory, or the opponent's GUID otherwise.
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

            // This flag is static on BaseController and affects every controller.
            BaseController.mIsPauseEnergy = true;
        }

        protected override bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_Battle_Result)
            {
                NetProto.MsgActResult info = evt.GetParam("info") as NetProto.MsgActResult;
                // Returns false with no state change when the info parameter is absent or of
                // another type.
                if (null == info)
                {
                    return false;
                }
                StopBattle();
                // Time control is turned off only when the fight ends during BTPH_ZHIDAN.
                if (mBattlePhase == BattlePhase.BTPH_ZHIDAN)
                {
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null);
                }
                // Our own exit ends the phase and returns with no result panel. The opponent's
                // exit ends the phase and goes on to show results.
                if (info.arena.exiter == myWuJiang[0].ParentPlayerGUID)
                {
                    mBattlePhase = BattlePhase.BTPH_END;
                    return false;
                }
                else if (info.arena.exiter == matchWuJiang[0].ParentPlayerGUID)
                {
                    mBattlePhase = BattlePhase.BTPH_END;
                }

                // Other act types are ignored, but the event still returns true.
                if (info.act_type == NetProto.eActType.AT_OFFLINE_ARENA)
                {
                    // winer equal to our GUID means victory, 0 means a draw, and any other GUID
                    // means a loss.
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
                    // scoreChange stays 0 when the server is not authoritative, because only the
                    // server branch reads score_change.
                    int scoreChange = 0;
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        // The side that matches our GUID supplies score_change and our losses, and
                        // the other side's dead_count is our kills. Example: pla is us with
                        // score_change 15 and dead_count 1, and plb has dead_count 4, so
                        // scoreChange is 15, matchKillCount is 4 and beKillCount is 1.
                        if ((int)info.arena.pla.act_data.guid == myWuJiang[0].ParentPlayerGUID)
                        {
                            scoreChange = info.arena.pla.score_change;
                            matchKillCount = info.arena.plb.dead_count;
                            beKillCount = info.arena.pla.dead_count;
                        }
                        else
                        {
                            scoreChange = info.arena.plb.score_change;
                            matchKillCount = info.arena.pla.dead_count;
                            beKillCount = info.arena.plb.dead_count;
                        }
                    }
                    else
                    {
                        matchKillCount = mKillCount;
                        beKillCount = mBeKillCount;
                    }

                    // The offline arena HUD is closed before the result panel opens.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().Close();
                    if ((int)info.arena.pla.act_data.guid == myWuJiang[0].ParentPlayerGUID)
                    {
                        // The controller is fetched again from the current PlayState, and
                        // scoreChange is passed to the panel as the fourth argument.
                        ArenaOController ctrl = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as ArenaOController;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPResult>().Open(ctrl.mBattleResult, ctrl.myWuJiang, 
                            ctrl.matchWuJiang, scoreChange, 0, 0, matchKillCount, 
                            beKillCount, 1, BattleType.BTTYPE_ARENA_O, int.MaxValue);
                    }
                    else
                    {
                        ArenaOController ctrl = (Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as ArenaOController;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVPResult>().Open(ctrl.mBattleResult, ctrl.myWuJiang,
                            ctrl.matchWuJiang, scoreChange, 0, 0, matchKillCount, 
                            beKillCount, 1, BattleType.BTTYPE_ARENA_O, int.MaxValue);
                    }
                }

                return true;
            }

            return base.OnEvent(evt);
        }
    }
}
