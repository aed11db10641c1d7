/*
 * Runs the lobby scene, which is the hub where the main player walks among other players and
 * reaches the PVE and arena entrances. The constructor subscribes to six events and Exit
 * unsubscribes the same six. Exit also destroys every unit listed in the two shared static
 * dictionaries and then clears them. SetMainPlayer must run before any input is acted on, because
 * OnEvent does nothing until a main player is set. Each frame, Update first keeps the crowd near
 * five figures through RobotUpdate. OnEvent then maps joystick input to camera-relative movement,
 * trigger zones to level and arena menus, and taps on other players to a head-info panel.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// 大厅控制器
    /// </summary>
    public class DaTingController : BaseController
    {
        /// <summary>
        /// Both dictionaries are static, so they outlive any one controller. They are keyed by unit
        /// id, the same id used by UnitManager.GetUnit and DestoryUnit. RobotUpdate counts their
        /// combined size to decide whether to add or remove figures.
        /// </summary>
        public static Dictionary<int, MsgRemotePlayer> allRemotePlayers = new Dictionary<int, MsgRemotePlayer>();
        public static Dictionary<int, RemotePlayerData> allRobotPlayers = new Dictionary<int, RemotePlayerData>();
		
		/// <summary>
		/// Read when the main player enters trigger 1. Types 1 and 2 open chapter 1, stage 1 at
		/// normal difficulty; type 3 opens an elite stage at the harder level. Any other value
		/// opens nothing.
		/// </summary>
		public static int mPVEType=1;//1:普通 2：任务 3：精英

        MainPlayer mMainPlayer;
        CameraHengBanTrackCtrl mCameraControl;
        public DaTingController(Region region)
            : base(region)
        {
            // Exit unregisters this exact set, so a name added here must also be removed there.
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            eventReceiver.RegisterEvent(EEventName.EN_REGIONTRIGGER_ENTER);
            eventReceiver.RegisterEvent(EEventName.EN_UI_SHOW);
            eventReceiver.RegisterEvent(EEventName.EN_PICK_BEGIN);
            eventReceiver.RegisterEvent(EEventName.EN_PICK_SCENE_UNIT);

            GameManager.GetSingleton().IsRealPVPFightBegin = true;

            un.enter();
        }
        public void SetMainPlayer(MainPlayer mainPlayer)
        {
            mMainPlayer = mainPlayer;
            // Exit calls mMainPlayer.SetActive(false), so this method has to run before the
            // controller exits.
            mMainPlayer.SetActive(true);

            // 不显示血条背景而已，但是仍然刷新
            mMainPlayer._headHp.SetHeadBarPanelFakeActive(false);

            mMainPlayer.Track(ECameraControlType.ECCT_HENGBAN);
            // The `as` cast only yields a usable controller if the Track call above made a
            // CameraHengBanTrackCtrl current. OnEvent reads its yaw terms to rotate movement
            // input.
            mCameraControl = Singleton<CameraManager>.GetSingleton().CurController as CameraHengBanTrackCtrl;
        }
        public override BattleType GetType()
        {
            return BattleType.BTTYPE_DaTing;
        }

        public override void Update(float deltaTime)
        {
            RobotUpdate();

            // Renaming the object between "ExceptFromNGUI" and "NoExceptFromNGUI" switches on the
            // touch count. With one touch or none it carries the first name; with a multi-touch it
            // carries the second. The check runs only while the lobby main UI is open and the
            // object is set.
            if (NewDaTingMainUISystem.Instance().mState == UIModulesState.open && null != mDaTingUIExceptFromNGUI)
            {
                // 这里设计与原来的设计相比较变了，原来的因为主UI存在，因此依赖主UI关闭了，才让其它UI响应Touch，但是现在是同时给予响应已经显示在屏幕上的所有UI，这样消除两个UI的依赖关系
                if (Input.touchCount > 1 && mDaTingUIExceptFromNGUI.name.Equals("ExceptFromNGUI"))
                {
                    mDaTingUIExceptFromNGUI.name = "NoExceptFromNGUI";
                }
                else if (Input.touchCount <= 1 && !mDaTingUIExceptFromNGUI.name.Equals("ExceptFromNGUI"))
                {
                    mDaTingUIExceptFromNGUI.name = "ExceptFromNGUI";
                }
            }

            base.Update(deltaTime);
        }
        public override void Exit()
        {
			mDaTingUIExceptFromNGUI = null;
            // The keys are copied to a list first, so the destroy loop does not enumerate the
            // dictionaries. It still works if destroying a unit touches them.
            List<int> willDestroyUnitID = new List<int>();
            foreach (var item in allRemotePlayers)
            {
                willDestroyUnitID.Add(item.Key);
            }
            foreach (var item in allRobotPlayers)
            {
                willDestroyUnitID.Add(item.Key);
            }
            for (int i = 0; i < willDestroyUnitID.Count; ++i)
            {
                Singleton<UnitManager>.GetSingleton().DestoryUnit(willDestroyUnitID[i]);
            }
            allRemotePlayers.Clear();
            allRobotPlayers.Clear();

            mMainPlayer.SetActive(false);
            mMainPlayer = null;
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_INPUT_STOP_MOVE_CMD);
            eventReceiver.UnregisterEvent(EEventName.EN_REGIONTRIGGER_ENTER);
            eventReceiver.UnregisterEvent(EEventName.EN_UI_SHOW);
            eventReceiver.UnregisterEvent(EEventName.EN_PICK_BEGIN);
            eventReceiver.UnregisterEvent(EEventName.EN_PICK_SCENE_UNIT);
            base.Exit();
        }
        protected override bool OnEvent(Event evt)
        {
            // The base handler always runs first. Lobby-specific handling is skipped, returning
            // false, until SetMainPlayer has supplied a player.
            base.OnEvent(evt);
            if (mMainPlayer == null)
            {
                return false;
            }
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.EN_INPUT_MOVE_CMD:
                    {
                        Event newEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MOVE_CMD);
                        float rightMove = Convert.ToSingle(evt.GetParam("rightMove"));
                        float forwardMove = Convert.ToSingle(evt.GetParam("forwardMove"));

                        // Rotates the joystick vector by the camera yaw so that "forward" follows
                        // the camera. With cos=0 and sin=1, an input of right=1, forward=0 becomes
                        // right=0, forward=1.
                        newEvt.AddParam("rightMove", rightMove * mCameraControl.mCosYaw - forwardMove * mCameraControl.mSinYaw);
                        newEvt.AddParam("forwardMove", rightMove * mCameraControl.mSinYaw + forwardMove * mCameraControl.mCosYaw);
                        Singleton<EventManager>.GetSingleton().PostEvent(newEvt, mMainPlayer.eventReceiver);

                        // 当主角移动时，玩家自己手动点击走动了，主角未到达时，寻路界面还是存在的，这样需要关闭寻路界面
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<AutoNaviUI>().Close();
                    }
                    break;
                case EEventName.EN_INPUT_STOP_MOVE_CMD:
                    {
                        Event newEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                        Singleton<EventManager>.GetSingleton().PostEvent(newEvt, mMainPlayer.eventReceiver);
                    }
                    break;
                case EEventName.EN_REGIONTRIGGER_ENTER:
                    // Only the main player entering a zone counts. Trigger 1 opens the level
                    // picker chosen by mPVEType, and trigger 2 opens the arena entry. For any
                    // trigger id, the kill-all timer UI is closed afterwards.
                    int regionTriggerId = Convert.ToInt32(evt.GetParam("TriggerId"));
                    Unit triggeredUnit = evt.GetParam("TriggeredUnit") as Unit;
                    if (PlayState.mainPlayer == triggeredUnit)
                    {
                        if (1 == regionTriggerId)
                        {
							if (1 == mPVEType) {
								ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.Normal, 1, 1,EFBRegionLevel.EFBRL_NORMAL);
							}else if (2 == mPVEType) {
								ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.RenWu, 1, 1,EFBRegionLevel.EFBRL_NORMAL);
							}else if(3 == mPVEType){
								// The level number is the first elite id for chapter 1, taken
								// modulo 1000. An id of 1005 opens stage 5.
								ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.RenWu, 1, Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJinYingGuanKaID(1)[0]%1000,EFBRegionLevel.EFBRL_DIFFICET);
							}
                        }
                        else if (2 == regionTriggerId)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaEnter>().Open(true);
                        }
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KillAllEventCountTimeUI>().Close();
                    }
                    break;
                case EEventName.EN_UI_SHOW:
                    {
                        UI2DBase ui2dBase = evt.GetParam("UI2DBase") as UI2DBase;
                        // Only UIs marked as relevant to the scene, other than the two excluded
                        // logical names, halt the main player. Those UIs also close the navigation
                        // UI.
                        if (ui2dBase.mIntractiveWhitSceneType == ESceneType.ESceneType_Relevance && !ui2dBase.LogicUIName.Equals("KillAllEvent") && !ui2dBase.LogicUIName.Equals("G|u|i|d|e|E|x|c|l|u|d|eGuideUI"))
                        {
                            Event newEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_IDLE_CMD);
                            Singleton<EventManager>.GetSingleton().PostEvent(newEvt, mMainPlayer.eventReceiver);

                            // 当NPC进入触发范围时，由NPC触发事件打开的UI界面会关闭玩家的寻路界面，确保寻路界面不会遮挡NPC交互界面
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<AutoNaviUI>().Close();
                        }
                    }
                    break;
                case EEventName.EN_PICK_BEGIN:
                    // Stores where this touch started, so that a later pick can be matched to the
                    // same gesture.
                    mPickBeginPos = (Vector2)evt.GetParam("Pos");
                    break;
                case EEventName.EN_PICK_SCENE_UNIT:
                    {
                        Unit unit = evt.GetParam("Unit") as Unit;
                        bool isHoldOn = (bool)evt.GetParam("IsHoldOn");
                        Vector2 pickBeginPos = (Vector2)evt.GetParam("Pos");
                        // A pick is treated as a tap only if it reports the same start position as
                        // the last pick-begin. It also must not be a hold, the EasyTouch object
                        // must be active, and the pointer must not be over an NGUI element.
                        if (mPickBeginPos == pickBeginPos)
                        {
                            if (unit.GetType() == UnitType.UT_RemotePlayer && !isHoldOn && Singleton<InputManager>.GetSingleton().mEasyTouch.activeSelf && !IsTouchHoverNGui())
                            {
                                ChatContentProp cc = new ChatContentProp();
                                RemotePlayer remotePlayer = unit as RemotePlayer;
                                // Real players are looked up in allRemotePlayers, and robots in
                                // allRobotPlayers. Only the robot path also passes its full data
                                // record to the panel.
                                if (!remotePlayer.mRobot)
                                {
                                    MsgRemotePlayer remotePlayerData;
                                    if(allRemotePlayers.TryGetValue(remotePlayer.Id, out remotePlayerData))
                                    {
                                        cc.ResID = (uint)remotePlayerData.res_id;
                                        cc.Name = remotePlayerData.name;
                                        cc.Level = (uint)remotePlayerData.level;
                                        cc.Guild = remotePlayerData.union_name;
                                        cc.senderGUID = (uint)remotePlayerData.guid;
                                        cc.targetGUID = (uint)PlayState.mainPlayer.Attribute.mGuid;
                                        cc.vipLevel = (uint)remotePlayerData.vip;
                                    }
                                }
                                else
                                {
                                    RemotePlayerData remotePlayerData;
                                    if (allRobotPlayers.TryGetValue(remotePlayer.Id, out remotePlayerData))
                                    {
                                        cc.ResID = (uint)remotePlayerData.mResID;
                                        cc.Name = remotePlayerData.mName;
                                        cc.Level = (uint)remotePlayerData.mLevel;
                                        cc.Guild = remotePlayerData.mUnionName;
                                        cc.senderGUID = (uint)remotePlayerData.mGUID;
                                        cc.targetGUID = (uint)PlayState.mainPlayer.Attribute.mGuid;
                                        cc.vipLevel = (uint)remotePlayerData.mVIPLevel;
                                        cc.mRemotePlayerData = remotePlayerData;
                                    }
                                }
                                // The head-info panel opens only when the filled-in sender GUID is
                                // nonzero. It is closed first and then opened with this player's
                                // data.
                                if(cc.senderGUID != 0)
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatHeadInfo>().Close();
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatHeadInfo>().Open(cc, HeadInfoType.DaTing);
                                }
                            }
                        }
                    }
                    break;
            }
            return true;
        }

        public Vector3 GetPVEDestination()
        {
            // Takes the position of the region trigger whose id is stored in entry 1 of
            // un.mRoomList. The radius getter below reads the same trigger, and the PVP pair reads
            // entry 2.
            return un.getRegionTrigger(un.mRoomList[1].mTriggerId).mPos;
        }
        public float GetPVEDestinationRadius()
        {
            return un.getRegionTrigger(un.mRoomList[1].mTriggerId).mRadius;
        }
        public Vector3 GetPVPDestination()
        {
            return un.getRegionTrigger(un.mRoomList[2].mTriggerId).mPos;
        }
        public float GetPVPDestinationRadius()
        {
            return un.getRegionTrigger(un.mRoomList[2].mTriggerId).mRadius;
        }
        private bool IsTouchHoverNGui()
        {
            // 一个土八路的实现
            Ray ray = Singleton<UIManager>.GetSingleton()._2DCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitInfo;

            // Casts a ray from the UI 2D camera through the mouse position, with unlimited length,
            // against the "NGUI_2D" layer only. Any hit means the pointer is over an NGUI element.
            return Physics.Raycast(ray, out hitInfo, float.MaxValue, LayerMask.GetMask(new string[] { "NGUI_2D" }));
        }

        Vector2 mPickBeginPos;
        GameObject mDaTingUIExceptFromNGUI;

        /// <summary>
        /// Countdown before the next RandomRemotePlayer call. Because it starts at 0, the first
        /// frame with fewer than five figures and a positive delta triggers a call at once.
        /// </summary>
        private float mCheckRemoteCountTime = 0.0f;

        /// <summary>
        /// Countdown before the next robot is sent to death while there are more than five figures.
        /// </summary>
        private float mCheckDeadRemoteCountTime = 0.0f;

        void RobotUpdate()
        {
            // Exactly five figures does nothing. Below five, a new figure is requested every 2 to
            // 5 seconds of unscaled time. Above five, one robot is killed every 1 to 3 seconds.
            // Real remote players count toward the total but are never picked.
            if((allRemotePlayers.Count + allRobotPlayers.Count) < 5)
            {
                // Unscaled time keeps these timers running at the same pace whatever
                // Time.timeScale is.
                mCheckRemoteCountTime -= Time.unscaledDeltaTime;
                if (mCheckRemoteCountTime < 0)
                {
                    Singleton<RemotePlayerDataMgr>.GetSingleton().RandomRemotePlayer();
                    mCheckRemoteCountTime = UnityEngine.Random.Range(2.0f, 5.0f);
                }
            }
            else if ((allRemotePlayers.Count + allRobotPlayers.Count) > 5)
            {
                mCheckDeadRemoteCountTime -= Time.unscaledDeltaTime;
                if (mCheckDeadRemoteCountTime < 0)
                {
                    if (allRobotPlayers.Count > 0)
                    {
                        // The integer Range excludes its upper bound, giving an index from 0 to
                        // Count-1. The loop then walks that many entries and swaps the index for
                        // that entry's key. With three robots and an index of 2, it skips two
                        // entries and takes the third key.
                        int deadId = UnityEngine.Random.Range(0, allRobotPlayers.Count);
                        foreach(var item in allRobotPlayers)
                        {
                            if(deadId == 0)
                            {
                                deadId = item.Key;
                                break;
                            }
                            --deadId;
                        }

                        Unit robot = Singleton<UnitManager>.GetSingleton().GetUnit(deadId);
                        // Only a unit still present and of the remote-player type has its AI
                        // driven to death.
                        if(null != robot && robot.GetType() == UnitType.UT_RemotePlayer)
                        {
                            (robot as RemotePlayer).mAI.HandleToDead();
                        }
                    }
                    mCheckDeadRemoteCountTime = UnityEngine.Random.Range(1.0f, 3.0f);
                }
            }
        }
    }
}
