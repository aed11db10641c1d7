/*
 * Handles a JiHuo command aimed at a monster for the local side in battle. A command comes from an
 * input event carrying a monster id, from a tap or mouse release raycast into the scene, or as a
 * message passed straight to DoJiHuo. Both request paths mark the target on the main commander's
 * team and build a MsgJiHuo, then send it to the server under IsServerRealPVP or apply it locally
 * through DoJiHuo. DoJiHuo resets the selection UI, starts the team's JiHuo when it is ready and
 * posts EN_JIHUO_SELF_SUCCESS. Hide and show events toggle mJiHuoIsEnable, which together with the
 * static IsKickSence gates the per-frame raycast in Update.
 */
using System.Collections.Generic;
using PridaTec;
using UnityEngine;
using System;

namespace PridaTec
{
    public class JiHuoModule
    {
        /// <summary>
        /// Routes the three registered events to OnEvent and is released in Destory.
        /// </summary>
        private EventReceiver mEventReceiver;
        private BattleController mController;

        public bool mIsMyJiHuoSelect = false;//是不是正在选则id

        /// <summary>
        /// Set false by EN_HIDE_JIHUO and set again by EN_SHOW_JIHUO; Update reads input only while
        /// it is true.
        /// </summary>
        public bool mJiHuoIsEnable = true;

        /// <summary>
        /// The constructor and Destory register and unregister the same three events, so the two
        /// lists must change together.
        /// </summary>
        public JiHuoModule(BattleController controller)
        {
            this.mController = controller;

            mEventReceiver = new EventReceiver(OnEvent);
            this.mEventReceiver.RegisterEvent(EEventName.EN_INPUT_JIHUO_CMD);
            this.mEventReceiver.RegisterEvent(EEventName.EN_HIDE_JIHUO);
            this.mEventReceiver.RegisterEvent(EEventName.EN_SHOW_JIHUO);

            // IsKickSence is static, so each new module clears any value left by an earlier
            // instance, and raycast selection stays off until it is set true.
            IsKickSence = false;
        }

        public void Destory()
        {
            this.mEventReceiver.UnregisterEvent(EEventName.EN_INPUT_JIHUO_CMD);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_HIDE_JIHUO);
            this.mEventReceiver.UnregisterEvent(EEventName.EN_SHOW_JIHUO);
            this.mEventReceiver = null;

            this.mController = null;

            // Clearing IsKickSence keeps Update from reaching UpdateRayJiHuo, which reads
            // mController after it has been nulled above.
            IsKickSence = false;
        }
        
        /// <summary>
        /// Static and therefore shared by every JiHuoModule; Update raycasts only when this and
        /// mJiHuoIsEnable are both true.
        /// </summary>
        public static bool IsKickSence;
        public void Update()
        {
            if(IsKickSence && mJiHuoIsEnable == true)
                UpdateRayJiHuo();
        }

        /// <summary>
        /// Returns true for every event, including names it does not handle.
        /// </summary>
        bool OnEvent(Event evt)
        {
            EEventName evtName = evt.GetName();

            switch (evtName)
            {
                case EEventName.EN_INPUT_JIHUO_CMD:
                    // Acts only once the real PVP fight has begun and only when MonsterId is
                    // present; any event carrying a "Selecting" parameter is skipped whatever its
                    // value. The player guid comes from the first general's ParentPlayerGUID.
                    if(GameManager.GetSingleton().IsRealPVPFightBegin && !evt.HasParam("Selecting") && evt.HasParam("MonsterId"))
                    {
                        RequestJiHuo((int)(mController.myWuJiang[0]).ParentPlayerGUID, (int)evt.GetParam("MonsterId"));
                    }
                    break;
                case EEventName.EN_HIDE_JIHUO:
                    mJiHuoIsEnable = false;
                    break;
                case EEventName.EN_SHOW_JIHUO:
                    // With no "open" parameter the event enables JiHuo; with open=false the same
                    // event disables it.
                    bool open = true;
                    if (evt.HasParam("open"))
                        open = (bool)evt.GetParam("open");
                    mJiHuoIsEnable = open;
                    break;

            }

            return true;
        }

        /// <summary>
        /// Does nothing unless playerGuid is the main player's. targetIndex is matched against unit
        /// Id, so it is an id rather than a position; when no living, active monster around has
        /// that Id, no request is made.
        /// </summary>
        public void RequestJiHuo(int playerGuid, int targetIndex)
        {
            if (playerGuid == PlayState.mainPlayer.Attribute.mGuid)
            {
                foreach (KeyValuePair<int, Unit> pair in UnitManager.GetSingleton().GetAroundUnit())
                {
                    if (pair.Value.GetType() == UnitType.UT_Monster && !pair.Value.IsDie && pair.Value.GetDynamicModel().GetActive() && pair.Value.Id == targetIndex)
                    {
                        WuJiang target = mController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
                        TeamManager.GetSingleton().SetJiHuoTarget(target.mTeam, pair.Value);
                        // The target buff is added only outside server PVP, and a configured id of
                        // 0 means no buff.
                        if (!GameManager.GetSingleton().IsServerRealPVP && FightCfg.GetSingleton().mFBJiHuoTargetBuffID != 0)
                        {
                            pair.Value.AddBuff((uint)FightCfg.GetSingleton().mFBJiHuoTargetBuffID, 0, (int)pair.Value.Attribute.mLevel, pair.Value, null);
                        }
                        NetProto.MsgJiHuo rMsg = new NetProto.MsgJiHuo();
                        rMsg.type = NetProto.MsgJiHuo.Type.JIHUO;
                        rMsg.player_guid = (uint)playerGuid;

                        NetProto.CCMsgFightWJ wj = new NetProto.CCMsgFightWJ();
                        wj.fighter_guid = targetIndex;
                        rMsg.target = wj;
                        // Under server PVP the request is only sent; otherwise DoJiHuo applies it
                        // at once within this call.
                        if (GameManager.GetSingleton().IsServerRealPVP)
                        {
                            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgJiHuo, rMsg, ENetSession.ENS_C2S);
                        }
                        else
                        {
                            DoJiHuo(rMsg);
                        }
                    }
                }
            }
        }
        /// <summary>
        /// Looks up the target by fighter_guid and keeps it only if it is a Monster. Only JIHUO
        /// messages whose player_guid equals the main commander's ParentPlayerGUID are handled; all
        /// others fall through without effect.
        /// </summary>
        public void DoJiHuo(NetProto.MsgJiHuo info)
        {
            Monster target = null;
            if (info.target != null)
            {
                var it = UnitManager.GetSingleton().GetUnit(info.target.fighter_guid);
                target = it != null && it is Monster ? it as Monster : null;
            }
            if (info.target != null && info.type == NetProto.MsgJiHuo.Type.JIHUO)
            {
                if (info.player_guid == mController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).ParentPlayerGUID)
                {
                    // Each battle UI variant is checked on its own, and every open one starts the
                    // countdown and leaves selecting mode.
                    if (NewUIModulesManager.GetSingleton().GetUIModules<PVEBattle2UI>().mState == UIModulesState.open)
                    {
                        NewUIModulesManager.GetSingleton().GetUIModules<PVEBattle2UI>().BeginJiHuoCountDown();
                        NewUIModulesManager.GetSingleton().GetUIModules<PVEBattle2UI>().JiHuoSelecting(false);

                    }
                    if (NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleUI>().mState == UIModulesState.open)
                    {
                        NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleUI>().BeginJiHuoCountDown();
                        NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleUI>().JiHuoSelecting(false);

                    }

                    mIsMyJiHuoSelect = false;
                  
                    // A missing, dead or inactive target skips the start but still reaches the
                    // success event below.
                    if (target != null && !target.IsDie && target.GetDynamicModel().GetActive())
                    {
                        WuJiang wj = mController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
                        if (TeamManager.GetSingleton().IsJiHuoReady(wj.mTeam))
                        {
                            // The first general's Target is set before StartJiHuo runs.
                            mController.myWuJiang[0].Target = target;
                            TeamManager.GetSingleton().StartJiHuo(wj.mTeam, wj,false);
                            if (!GameManager.GetSingleton().IsServerRealPVP)
                            {
                                // Checks the first five slots of myWuJiang, skipping null or dead
                                // generals; a buff id of 0 adds nothing.
                                for (int i = 0; i < 5; ++i)
                                {
                                    if (mController.myWuJiang[i] != null && !mController.myWuJiang[i].IsDie && FightCfg.GetSingleton().mFBJiHuoBuffId != 0)
                                    {
                                        mController.myWuJiang[i].AddBuff((uint)FightCfg.GetSingleton().mFBJiHuoBuffId, 0, 
                                            (int)mController.myWuJiang[i].Attribute.mLevel, mController.myWuJiang[i], null);
                                    }
                                }
                            }
                        }
                    }
                    // Posted for every matching message from this player, whether or not
                    // StartJiHuo ran.
                    EventManager.GetSingleton().PostEvent(EventManager.GetSingleton().CreateEvent(EEventName.EN_JIHUO_SELF_SUCCESS));
                }
            }
        }

        /// <summary>
        /// Only a release of the first touch, or a left mouse release with a mouse present, counts
        /// as a tap; touch is checked first, and with neither the method returns before any
        /// raycast.
        /// </summary>
        public void UpdateRayJiHuo()
        {
            Vector3 pos = Vector3.zero;
            if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                pos = Input.GetTouch(0).position;
            }
            else if (Input.GetMouseButtonUp(0) && Input.mousePresent)
            {
                pos = Input.mousePosition;
            }
            else
            {
                return;
            }
            SystemOptimizationManager.GetSingleton().ModifyScreenPosition(ref pos);
            Ray ray = CameraManager.GetSingleton().Camera.ScreenPointToRay(pos);
            // Three single-layer bits OR'd into one mask: layers 8, 9 and 10 would give 0x700.
            LayerMask layerMask = 1 << (LayerMask.NameToLayer("EffectRole"));
            layerMask = layerMask | 1 << LayerMask.NameToLayer("Role");
            layerMask = layerMask | 1 << LayerMask.NameToLayer("EgdeRole");
            // The ray spans the camera's clip range, for example far 1000 minus near 0.3 gives
            // 999.7.
            float hitDistance = CameraManager.GetSingleton().Camera.farClipPlane - CameraManager.GetSingleton().Camera.nearClipPlane;
            PVEBattle2UI ui = NewUIModulesManager.GetSingleton().GetUIModules<PVEBattle2UI>();
            NewUIModulesManager.GetSingleton().GetUIModules<PVEBattleUI>();
            // The nearest eligible monster wins, then the loop breaks so only one awakening
            // request is issued per tap.
            RaycastHit[] hits = Physics.RaycastAll(ray, hitDistance, layerMask);
            // RaycastAll does not return hits in a guaranteed order, so they are sorted nearest
            // first.
            System.Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
            foreach (RaycastHit hit in hits)
            {
                GameObjectHolder holder = hit.collider.gameObject.GetComponent<GameObjectHolder>();
                // GameObjectHolder links the hit collider back to its unit; colliders without one
                // are skipped.
                if (holder != null && holder.model != null && holder.model.mUnit != null && holder.model.mUnit.GetType() == UnitType.UT_Monster)
                {
                    Monster target = holder.model.mUnit as Monster;
                    // Eligibility differs from RequestJiHuo: this path needs mCanBeTarget and
                    // mIsCanJiHuo instead of an active model.
                    if (target != null && target.mCanBeTarget && !target.IsDie && target.Attribute.mMonsterProperty.mIsCanJiHuo)
                    {
                        WuJiang wj = mController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander);
                        TeamManager.GetSingleton().SetJiHuoTarget(wj.mTeam, target);

                        if (!GameManager.GetSingleton().IsServerRealPVP && FightCfg.GetSingleton().mFBJiHuoTargetBuffID != 0)
                        {
                            target.AddBuff((uint)FightCfg.GetSingleton().mFBJiHuoTargetBuffID, 0, (int)target.Attribute.mLevel, target, null);
                        }
                        NetProto.MsgJiHuo rMsg = new NetProto.MsgJiHuo();
                        rMsg.type = NetProto.MsgJiHuo.Type.JIHUO;
                        // The player guid comes from the main commander, so DoJiHuo's player check
                        // passes on the offline path.
                        rMsg.player_guid = (uint)mController.GetMyWuJiang(NetProto.eFormationJob.EFJ_MainCommander).ParentPlayerGUID;

                        NetProto.CCMsgFightWJ wjMsg = new NetProto.CCMsgFightWJ();
                        wjMsg.fighter_guid = holder.model.mUnit.Id;
                        rMsg.target = wjMsg;
                        if (GameManager.GetSingleton().IsServerRealPVP)
                        {
                            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgJiHuo, rMsg, ENetSession.ENS_C2S);
                        }
                        else
                        {
                            DoJiHuo(rMsg);
                        }

                        // Only the PVEBattle2UI selection panel is closed here.
                        if (ui.mState == UIModulesState.open)
                        {
                            ui.mNonPersistenLogicMember.mJiHuoUI.CloseJiHuoWJUI();
                        }

                        break;
                    }
                }
            }
        }
    }
}
