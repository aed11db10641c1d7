/*
 * Finishes entering a region once its level has loaded. A Unity coroutine on PlayState reads the
 * current and previous region types and clears battleController. It then switches on the current
 * type to build that region's controller, spawn the local player's heroes and any matched players'
 * heroes, register them with TeamManager and the minimap, and open the matching battle UI. Between
 * stages it writes a rising progress value to mPostLevelLoadFinish and yields a frame. Afterwards
 * it sets the energy ratio, initialises passive skills, registers a delegate that sends the
 * level-load-finish message until EN_MapLoadFinish, broadcasts the region type and clears
 * mCoroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Diagnostics;
using NetProto;
using System.Runtime.CompilerServices;

namespace PridaTec
{
    public partial class PlayState : IGameState
    {
        /// <summary>
        /// Runs as a coroutine, so each "yield return null" resumes on the next frame and the steps
        /// between two yields run in the same frame. Each case of the switch below leaves
        /// mPostLevelLoadFinish at an intermediate value (0.1 to 0.9), and the common tail sets it
        /// to 1 just before the last yield. Shared members written here (battleController,
        /// CurZhenRong, mReturnMainCity, firstEnterGame, isplayChat, mNeedCloseLoadingUI,
        /// mNET_CCMsgLevelLoadFinishID) carry state between successive region loads.
        /// </summary>
        private IEnumerator EN_LEVEL_ALL_LOAD_FINISH()
        {
            // The current region type selects the switch case below, and it also drives the
            // joystick mode, the energy ratio and the final EN_ENTER_WHAT_CHANGJING event.
            PublicEnum.ERegionType regionType = PridaTec.Region.getRegionType(regionResId);
            // The previous region type is read only by the main city case, to decide which
            // follow-up panel or event to trigger after the player returns from a dungeon,
            // battlefield or minigame.
            PublicEnum.ERegionType preRegionType = PridaTec.Region.getRegionType(preRegionResId);
            // Cleared first so that a region type with no matching case (and ERT_Movie until its
            // own case runs) starts without a stale controller from the previous region; every
            // handled case assigns a new one.
            this.battleController = null;
            // GlobalSetup is told about the new region type before any unit is created, so
            // settings it derives from the type are already in place when the heroes below are
            // spawned.
            Singleton < GlobalSetup >.GetSingleton().RegionChanged(regionType);
            // Held true for the whole setup and set back to false after the switch, once all units
            // and controllers exist; code that checks this flag sees it only while this coroutine
            // is building the region.
            GameManager.GetSingleton().mIsReadyController = true;
            // The joystick's oneThird flag is switched on only in the main city and off in every
            // other region, so it must be rewritten on each load rather than left from the last
            // region.
            if (regionType == PublicEnum.ERegionType.ERT_MainCity)
            {
                Singleton < InputManager >.GetSingleton().mJoyStick.oneThird = true;
            }
            else
            {
                Singleton < InputManager >.GetSingleton().mJoyStick.oneThird = false;
            }
            // The minimap is opened only for regions that have map data; regions without it skip
            // MapUI.Open, although some cases below still register units with MapUI.
            if (Singleton<MapDataMgr>.GetSingleton().GetMapData((int)regionResId) != null)
            {
                MapUI.GetInstance().Open((int)regionResId);
            }
            // Starts network watching through ConnectDetectSystem for every region type, before
            // the type-specific setup begins.
            Singleton < ConnectDetectSystem >.GetSingleton().CareNet();
            // Each case builds the controller, picks the formation type into CurZhenRong, spawns
            // heroes and opens UI for one region type; every case ends with break, so only one
            // runs per load.
            switch (regionType)
            {
                // Main city: no heroes are spawned here; the case restores UI and replays
                // follow-up actions that depend on which region the player came from and on
                // mReturnMainCity.
                case PublicEnum.ERegionType.ERT_MainCity:
                {
                    // DaTingController is the only controller built from both the region and the
                    // main player; the cast is valid because the object was created on the line
                    // above.
                    this.battleController = new DaTingController(this.mRegion);
                    (this.battleController as DaTingController).SetMainPlayer(mainPlayer);
                    // CurZhenRong in the main city follows the player's current arena formation
                    // choice, resolved through GetFormationType.
                    CurZhenRong = mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1);
                    // Bloom is switched off and any voice room in ChatSystem is left whenever the
                    // main city is entered.
                    Singleton <SceneEffectManager>.GetSingleton().EnableBloomEffectSpecialFalse();
                    Singleton < NewUIModulesManager >.GetSingleton().GetUIModules < ChatSystem > ().ExitYYRoom();
                    // On the first entry into the game the top bar and the main city UI are not
                    // opened here; the new-user dungeon case clears firstEnterGame, so later
                    // returns open them.
                    if (!firstEnterGame)
                    {
                        Singleton < NewUIModulesManager >.GetSingleton().GetUIModules < TopUI > ().Open();
                        Singleton < EventManager >.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_DATING_MAINUI));
                    }
                    // mReturnMainCity names a panel to reopen on return. With NONE the
                    // EN_ENTER_DATING_FINISH event is posted instead, so the two outcomes are
                    // exclusive on each load.
                    if (mReturnMainCity != returnMainCity.NONE)
                    {
                        switch (mReturnMainCity)
                        {
                            // NELY opens nothing at this point; it is acted on further down, where
                            // a return from PAOKU, DAZHUANG or ZHAOCHA with NELY posts
                            // EN_REPLAY_Nier.
                            case returnMainCity.NELY:
                                break;
                            case returnMainCity.ZBQH:
                                // Opens the equipment panel on the normal formation with arguments
                                // 1, 1 and the QiangHua system type.
                                Singleton < NewUIModulesManager >.GetSingleton().GetUIModules < KengWeiEquipmentUI > ().Open(mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_NORMAL), 1, 1, KengWeiEquipmentUI.EquipmentSystemType.QiangHua);
                                break;
                            case returnMainCity.HSJJ:
                                // Opens JieyinUI with arguments 1, 1.
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JieyinUI>().Open(1, 1);
                                break;
                            // GHRW reopens the union task panel and also refreshes NELYSystemUI.
                            case returnMainCity.GHRW:
                                Singleton < NewUIModulesManager >.GetSingleton().GetUIModules < UnionTaskUI > ().Open();
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYSystemUI>().Refresh();
                                break;
                            // Any other value goes through default, and only WYBQ opens a panel
                            // (BeStrongerUI); other unlisted values do nothing here.
                            default:
                                if (mReturnMainCity == PlayState.returnMainCity.WYBQ)
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BeStrongerUI>().Open();
                                }
                                break;
                        }
                    }
                    else
                    {
                        // Posted only when no return target was set, so the plain main city entry
                        // and the reopen-a-panel paths are told apart by whether this event fires.
                        Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENTER_DATING_FINISH));
                    }
                    // Progress 0.5, then one frame passes before the notice and replay checks
                    // below.
                    this.mPostLevelLoadFinish = 0.5f;
                    yield return null;
                    // If LiBaoTuiSong's persistent logic holds a message from the server,
                    // EN_TUI_SONG_INFO is sent on every main city entry while that message is
                    // present.
                    if (Singleton <NewUIModulesManager>.GetSingleton().GetUIModules<LiBaoTuiSong>().mPersistenLogicMember.mMsgFromSever != null)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_TUI_SONG_INFO);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt);
                    }
                    // bNeedShowInGameNotice is a one-shot: it is cleared before the notice event
                    // is sent, so the in-game notice opens once per time the flag is set.
                    if (bNeedShowInGameNotice)
                    {
                        bNeedShowInGameNotice = false;
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_INGAME_NOTICE_UI);
                        Singleton<EventManager>.GetSingleton().SendEvent(evt);

                        // The activity popup opens only together with the notice, and only while
                        // ActivityPropertyMgr reports that not all goods have been bought.
                        if (!Singleton<ActivityPropertyMgr>.GetSingleton().isBuyAllGoods)
                        {
                            Singleton<UIModulesManager>.GetSingleton().ActivityPopup.Open();
                        }
                    }
                    
                    // The chain below picks at most one follow-up by the previous region type;
                    // region types not listed trigger nothing here.
                    if (preRegionType == PublicEnum.ERegionType.ERT_FB)
                    {
                        // Returning from a team dungeon reopens the multiplayer house via
                        // OpenInBackCity, passing mReturnMainCity before it is reset to NONE
                        // further down.
                        if (Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)preRegionResId))
                        {
                            Singleton <NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().mPersistenLogicMember.OpenInBackCity(mReturnMainCity);
                        }
                    }
                    else if(preRegionType == PublicEnum.ERegionType.ETR_DuoQi)
                    {
                        // BattlefieldMarkPanle.isPlayAgain is consumed here: the replay event is
                        // posted and the static flag cleared, so a later return does not replay
                        // again.
                        if (BattlefieldMarkPanle.isPlayAgain)
                        {
                            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REPLAY_BATTLEFIELD));
                            BattlefieldMarkPanle.isPlayAgain = false;
                        }
                    }
                    else if (preRegionType == PublicEnum.ERegionType.ETR_XIAGU)
                    {
                        // Same consume-and-clear pattern as the battlefield case, using
                        // XiaGuXianFengMarkPanle.isPlayAgain and EN_REPLAY_XIAGUXIANFENG.
                        if (XiaGuXianFengMarkPanle.isPlayAgain)
                        {
                            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REPLAY_XIAGUXIANFENG));
                            XiaGuXianFengMarkPanle.isPlayAgain = false;
                        }
                    }
                    else if (preRegionType == PublicEnum.ERegionType.ETR_OUTDOOR)
                    {
                        // After an outdoor region, exactly one of three events is posted, in
                        // priority order: a scene-change replay, reopening the union task panel,
                        // or the plain back-to-main-city event.
                        if (UnionTaskFollow.isChangeScene)
                        {
                            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REPLAY_OUTDOOR));
                            UnionTaskFollow.isChangeScene = false;
                        }
                        else if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().mPersistenLogicMember.isReturnToUnionTaskPanel)
                        {
                            // The union task flag is cleared right after posting, so the panel is
                            // reopened only on the first return after it was set.
                            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.OPEN_THE_UNIONTASK_PANEL));
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().mPersistenLogicMember.isReturnToUnionTaskPanel=false;
                        }
                        else
                        {
                            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OUTDOOR_BACK_MAINCITY));
                        }
                    }
                    else if (PublicEnum.ERegionType.ERT_ARENA == preRegionType)
                    {
                        // The tutorial chapter opens only when all four conditions hold: no return
                        // target, the arena info is in tutorial mode, the tutorial stage id maps
                        // to a positive config value, and BackToDatingInNormalFB is false. That
                        // flag is reset after the switch, so it affects only this load.
                        if ( mReturnMainCity == returnMainCity.NONE
                            && mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue
                            && Singleton<RegionPropertyCfgMgr>.GetSingleton().GetJJCJiaoXue(mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId) > 0
                            && !API_Region.BackToDatingInNormalFB)
                        {
                            // Opens the normal-difficulty chapter selection with arguments 1, 1.
                            ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.Normal, 1, 1, EFBRegionLevel.EFBRL_NORMAL);
                        }
                    }
                    else if (preRegionType == PublicEnum.ERegionType.ERT_PAOKU 
                        || preRegionType == PublicEnum.ERegionType.ERT_DAZHUANG 
                        || preRegionType == PublicEnum.ERegionType.ERT_ZHAOCHA)
                    {
                        // Only NELY triggers a follow-up after these three minigame regions; other
                        // return targets do nothing here.
                        if (mReturnMainCity == returnMainCity.NELY)
                        {
                            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REPLAY_Nier));
                        }
                    }

                    // CheckAllActivityState runs on every main city entry, after the replay events
                    // have been posted.
                    Singleton<ActivityManager>.GetSingleton().CheckAllActivityState();
                    // Progress 0.9 for the main city.
                    mPostLevelLoadFinish = 0.9f;
                    // mReturnMainCity is reset only here, after every read above (the panel
                    // switch, OpenInBackCity, the arena and NELY checks); moving this reset
                    // earlier would turn those checks into the NONE path.
                    mReturnMainCity = returnMainCity.NONE;
                    // One more frame passes before the interaction chat and the loading UI close
                    // flag are handled.
                    yield return null;

                    // isplayChat is set by the new-user dungeon case, so the interaction chat
                    // plays on the first main city entry after that dungeon and is then cleared.
                    if (isplayChat == true)
                    {
                        isplayChat = false;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<InteractChatSystem>().PlayInteractChat(100);
                    }
                    if (!firstEnterGame)
                    {
                        mNeedCloseLoadingUI = 1;//非首次进入游戏，大厅加载完成则关闭，首次进入游戏等新手剧情结束才关闭
                    }

                    break;
                }
                // Movie regions only get a MovieController; its Enter call is made after the
                // switch, once the common energy and skill setup has run.
                case PublicEnum.ERegionType.ERT_Movie:
                {
                    this.battleController = new MovieController(this.mRegion);
                    break;
                }
                // Dungeon: builds either a solo party of up to five heroes or, for team dungeons,
                // one local hero plus a hero per matched player.
                case PublicEnum.ERegionType.ERT_FB:
                {
                    // wj slots are by role: 0 main commander, 1 and 2 pioneers, 3 and 4 backups.
                    // teamWuJiangs collects matched players' heroes and stays empty in the solo
                    // branch.
                    WuJiang[] wj = new WuJiang[5];
                    List<WuJiang> teamWuJiangs = new List<WuJiang>();
                    {
                        // Team mode is decided by the relic config for this region id, not by how
                        // many players were matched.
                        bool isTeam = Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)regionResId);
                        if (!isTeam)
                        {
                            // Solo dungeons record the normal formation as the current formation.
                            CurZhenRong = eFormationType.FORMATION_TYPE_NORMAL;
                            // Both arrays have six entries and are indexed by formation job 1 to
                            // 5; entry 0 is never written. A value of 0 marks an empty slot.
                            int[] weiJiangIndex = new int[6];
                            int[] weiJiangStar = new int[6];
                            RegionPropertyCfg regionPropertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(regionResId);
                            // The free-slot count and the special hero lists are per-difficulty
                            // arrays indexed by the difficulty currently selected in
                            // ChapterGuanKaControl.
                            int freeEmbattleCount = (int)regionPropertyCfg.mFreeEmbattleCountLimit[(int)ChapterGuanKaControl.mCurSelectNanDu];
                            List<int> weiJiangIDs = regionPropertyCfg.mSpecialEmbattleWJID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                            List<int> weiJiangStars = regionPropertyCfg.mSpecialEmbattleWJStar[(int)ChapterGuanKaControl.mCurSelectNanDu];

                            // An empty special list means the player's own normal formation is
                            // used. A non-empty list replaces it entirely: for example IDs [A, B]
                            // give weiJiangIndex[1] = A and [2] = B, with slots 3 to 5 left at 0.
                            if (weiJiangIDs.Count == 0)
                            {
                                // Copies formation jobs 1..freeEmbattleCount from the player's
                                // normal formation. With a count of 3, slots 1 to 3 are filled and
                                // slots 4 and 5 stay 0.
                                for (int i = 1; i <= freeEmbattleCount; i++)
                                {
                                    int weiJiangID = mainPlayer.GetEmWuJiang(eFormationType.FORMATION_TYPE_NORMAL, (eFormationJob)i);
                                    weiJiangIndex[i] = weiJiangID;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < weiJiangIDs.Count; i++)
                                {
                                    // Special entries are shifted by one so the first config entry
                                    // lands in the main commander slot 1; stars are copied with
                                    // the same offset.
                                    weiJiangIndex[i + 1] = weiJiangIDs[i];
                                    weiJiangStar[i + 1] = weiJiangStars[i];
                                }
                            }
                            // Positions and yaws are computed for the three front slots only;
                            // backups reuse the main commander's spot.
                            Vector3[] pos = new Vector3[3];
                            float[] angle = new float[3];
                            // With the JJC camera, fixed spawn points from OtherBornPos are used
                            // when at least three exist; otherwise the code falls back to random
                            // spots around the born point and logs an error naming OtherBornPos.
                            if (PridaTec.Region.UseJJCCamera)
                            {
                                if (this.mRegion.OtherBornPos.Count < 3)
                                {
                                    pos[0] = this.mRegion.mBornBos;
                                    // A random position is drawn only for an occupied pioneer
                                    // slot, at a distance between the pioneer FollowMinDist and
                                    // FollowMaxDist around mBornBos; an empty slot keeps the
                                    // default zero vector.
                                    if (weiJiangIndex[2] != 0)
                                    {
                                        CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pos[1],
                                            Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                            Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                                    }
                                    if (weiJiangIndex[3] != 0)
                                    {
                                        CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pos[2],
                                            Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                            Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                                    }
                                    // In the fallback every front hero faces the region's born
                                    // yaw.
                                    angle[0] = angle[1] = angle[2] = this.mRegion.mBornYaw;
                                    UnityEngine.Debug.LogError("缺少OtherBornPos配置");
                                }
                                else
                                {
                                    // Fixed layout: OtherBornPos entries 0, 1 and 2 and their yaws
                                    // go to the main commander and the two pioneers in that order.
                                    pos[0] = this.mRegion.OtherBornPos[0];
                                    pos[1] = this.mRegion.OtherBornPos[1];
                                    pos[2] = this.mRegion.OtherBornPos[2];
                                    angle[0] = this.mRegion.OtherBornYaw[0];
                                    angle[1] = this.mRegion.OtherBornYaw[1];
                                    angle[2] = this.mRegion.OtherBornYaw[2];
                                }
                            }
                            else
                            {
                                // Without the JJC camera the main commander starts at the born
                                // point and pioneers get random nearby spots, as in the fallback
                                // above but without the error log.
                                pos[0] = this.mRegion.mBornBos;
                                if (weiJiangIndex[2] != 0)
                                {
                                    CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pos[1],
                                        Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                        Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                                }

                                if (weiJiangIndex[3] != 0)
                                {
                                    CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pos[2],
                                        Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                        Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                                }
                                angle[0] = angle[1] = angle[2] = this.mRegion.mBornYaw;
                            }

                            // Formation heroes are built through the player's
                            // CreateWuJiangByIndex. Special heroes are built by hand from a
                            // WuJiangInfo carrying the configured stars, with mIsLocal false,
                            // owned by the player's guid, and with TargetGuid set after creation.
                            if (weiJiangIDs.Count == 0)
                            {
                                // The main commander is created in both paths without a zero
                                // check; the later code calls wj[0] directly.
                                wj[0] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[1], pos[0], Quaternion.Euler(0.0f, angle[0], 0.0f), eFormationJob.EFJ_MainCommander);
                            }
                            else
                            {
                                WuJiangInfo info = new WuJiangInfo((uint)weiJiangIndex[1]);
                                info.mIsLocal = false;
                                info.Stars = weiJiangStar[1];
                                wj[0] = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                                    UnitType.UT_WuJiang, (uint)weiJiangIndex[1], pos[0], Quaternion.Euler(0.0f, angle[0], 0.0f), mainPlayer.Attribute.mGuid, eFormationJob.EFJ_MainCommander,
                                    false, 1, true, mainPlayer.Attribute.mParentServerid, false, -1, info);
                                wj[0].WuJiangInfo.TargetGuid = mainPlayer.Attribute.mGuid;
                            }

                            if (weiJiangIDs.Count == 0)
                            {
                                // In the formation path CreateWuJiangByIndex is called even when
                                // the slot index is 0; the null checks further down handle the
                                // pioneer and backup slots.
                                wj[1] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[2], pos[1], Quaternion.Euler(0.0f, angle[1], 0.0f), eFormationJob.EFJ_PioneerCommander_1);
                            }
                            else
                            {
                                // In the special path an empty slot is skipped and its wj entry
                                // stays null.
                                if (weiJiangIndex[2] != 0)
                                {
                                    WuJiangInfo info = new WuJiangInfo((uint)weiJiangIndex[2]);
                                    info.mIsLocal = false;
                                    info.Stars = weiJiangStar[2];
                                    wj[1] = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                                        UnitType.UT_WuJiang, (uint)weiJiangIndex[2], pos[1], Quaternion.Euler(0.0f, angle[1], 0.0f), mainPlayer.Attribute.mGuid, eFormationJob.EFJ_PioneerCommander_1,
                                        false, 1, true, mainPlayer.Attribute.mParentServerid, false, -1, info);
                                    wj[1].WuJiangInfo.TargetGuid = mainPlayer.Attribute.mGuid;
                                }
                            }

                            if (weiJiangIDs.Count == 0)
                            {
                                wj[2] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[3], pos[2], Quaternion.Euler(0.0f, angle[2], 0.0f), eFormationJob.EFJ_PioneerCommander_2);
                            }
                            else
                            {
                                if (weiJiangIndex[3] != 0)
                                {
                                    WuJiangInfo info = new WuJiangInfo((uint)weiJiangIndex[3]);
                                    info.mIsLocal = false;
                                    info.Stars = weiJiangStar[3];
                                    wj[2] = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                                        UnitType.UT_WuJiang, (uint)weiJiangIndex[3], pos[2], Quaternion.Euler(0.0f, angle[2], 0.0f), mainPlayer.Attribute.mGuid, eFormationJob.EFJ_PioneerCommander_2,
                                        false, 1, true, mainPlayer.Attribute.mParentServerid, false, -1, info);
                                    wj[2].WuJiangInfo.TargetGuid = mainPlayer.Attribute.mGuid;
                                }
                            }

                            if (weiJiangIDs.Count == 0)
                            {
                                // Formation backups are placed at pos[0] with identity rotation;
                                // they are hidden after creation below.
                                wj[3] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[4], pos[0], Quaternion.identity, eFormationJob.EFJ_BackUp_1);
                            }
                            else
                            {
                                if (weiJiangIndex[4] != 0)
                                {
                                    WuJiangInfo info = new WuJiangInfo((uint)weiJiangIndex[4]);
                                    info.mIsLocal = false;
                                    info.Stars = weiJiangStar[4];
                                    // Special backups are placed at wj[0]'s current position, so
                                    // they depend on the main commander having been created first.
                                    wj[3] = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                                        UnitType.UT_WuJiang, (uint)weiJiangIndex[4], wj[0].GetPosition(), Quaternion.identity, mainPlayer.Attribute.mGuid, eFormationJob.EFJ_BackUp_1,
                                        false, 1, true, mainPlayer.Attribute.mParentServerid, false, -1, info);
                                    wj[3].WuJiangInfo.TargetGuid = mainPlayer.Attribute.mGuid;
                                }
                            }

                            if (weiJiangIDs.Count == 0)
                            {
                                wj[4] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[5], pos[0], Quaternion.identity, eFormationJob.EFJ_BackUp_2);
                            }
                            else
                            {
                                if (weiJiangIndex[5] != 0)
                                {
                                    WuJiangInfo info = new WuJiangInfo((uint)weiJiangIndex[5]);
                                    info.mIsLocal = false;
                                    info.Stars = weiJiangStar[5];
                                    wj[4] = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                                        UnitType.UT_WuJiang, (uint)weiJiangIndex[5], wj[0].GetPosition(), Quaternion.identity, mainPlayer.Attribute.mGuid, eFormationJob.EFJ_BackUp_2,
                                        false, 1, true, mainPlayer.Attribute.mParentServerid, false, -1, info);
                                    wj[4].WuJiangInfo.TargetGuid = mainPlayer.Attribute.mGuid;
                                }
                            }

                            // The array is passed by ref, so wj may be changed or replaced by this
                            // call; everything below reads the array as it is afterwards.
                            ValidWJOnFightWJList(ref wj);

                            // wj[0] is the only hero made an environment role and the only one
                            // added to the team with false as the third argument; pioneers and
                            // backups are added with true.
                            wj[0].SetBeEnviromentRole();
                            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[0], false);
                            if (wj[1] != null) Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[1], true);
                            if (wj[2] != null) Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[2], true);
                            // Backups are deactivated before they join the team, so they exist in
                            // the team but are inactive at the start.
                            if (wj[3] != null)
                            {
                                wj[3].SetActive(false);
                                Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[3], true);
                            }
                            if (wj[4] != null)
                            {
                                wj[4].SetActive(false);
                                Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[4], true);
                            }

                            // Under server real PVP all five slots of the array are passed to the
                            // normal formation's fighter list by position, without a null check.
                            EmBattleInfo teamDatasource = mainPlayer.GetEmBattle(eFormationType.FORMATION_TYPE_NORMAL);
                            if (teamDatasource != null && GameManager.GetSingleton().IsServerRealPVP)
                            {
                                for (int i = 0; i < 5; i++)
                                {
                                    teamDatasource.AddWJToFighterGuidList(wj[i]);
                                }
                            }
                            // Progress 0.7 after the solo party is built.
                            this.mPostLevelLoadFinish = 0.7f;
                            yield return null;
                        }
                        else
                        {
                            // Team dungeons record the team-dungeon formation and spawn only the
                            // first hero of that formation for the local player.
                            CurZhenRong = eFormationType.FORMATION_TYPE_TEAM_FB;
                            // mEnterFBPos maps a player guid to a 1-based spawn slot; a guid with
                            // no entry falls back to slot 1. Slot 2, for example, spawns at
                            // OtherBornPos[1] with OtherBornYaw[1].
                            int pos = -1;
                            if (!Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().mPersistenLogicMember.mEnterFBPos.TryGetValue(mainPlayer.Attribute.mGuid, out pos))
                            {
                                pos = 1;
                            }

                            WuJiangInfo info = new WuJiangInfo((uint)mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_TEAM_FB));
                            info.mIsLocal = false;
                            // Stars are not taken from the player's data; they are set to the
                            // maximum for the hero config's mPinZhi through HeroStarCfgMgr.
                            info.Stars = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)info.WuJiangCfg.mPinZhi);
                            // The hero id and job both come from the first entry of the
                            // team-dungeon formation, and the unit is owned by the local player's
                            // guid.
                            wj[0] = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                                UnitType.UT_WuJiang, (uint)mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_TEAM_FB), this.mRegion.OtherBornPos[pos - 1],
                                Quaternion.Euler(0.0f, this.mRegion.OtherBornYaw[pos - 1], 0.0f), mainPlayer.Attribute.mGuid,
                                mainPlayer.GetFirstWuJingeFormationJob(eFormationType.FORMATION_TYPE_TEAM_FB), false, 1, true, mainPlayer.Attribute.mParentServerid, false, -1, info);

                            // The hero is added to the fighter list only when the team-dungeon
                            // formation exists and the game is in server real PVP.
                            EmBattleInfo teamDatasource = mainPlayer.GetEmBattle(eFormationType.FORMATION_TYPE_TEAM_FB);
                            if (teamDatasource != null && GameManager.GetSingleton().IsServerRealPVP)
                            {
                                teamDatasource.AddWJToFighterGuidList(wj[0]);
                            }
                            wj[0].WuJiangInfo.TargetGuid = mainPlayer.Attribute.mGuid;

                            // The head panel is always visible and shows the player's name inside
                            // a colour tag; teammates below use a different tag.
                            wj[0].AlwalysShowHeadPanel = true;
                            wj[0]._headHp.HeadName.text = string.Format("[d2d4d3]{0}[-]", mainPlayer.Attribute.mName);

                            // The local hero sends its state (EST_SEND) while each teammate is set
                            // to receive (EST_RECEIVE).
                            wj[0].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                            wj[0].SetBeEnviromentRole();
                            Singleton < TeamManager >.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[0], true);
                            // Progress 0.3, then one frame passes before the teammates are
                            // spawned.
                            this.mPostLevelLoadFinish = 0.3f;
                            yield return null;
                            // One hero is created per matched player, in mPlayers order. Two
                            // players without an mEnterFBPos entry both get slot 1 and share the
                            // same spawn point.
                            for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; i++)
                            {
                                MatchPlayer player = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i];
                                if (!Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().mPersistenLogicMember.mEnterFBPos.TryGetValue(player.TargetGuid, out pos))
                                {
                                    pos = 1;
                                }

                                // The matched player's first WuJiangData is passed as the unit
                                // info, so its TargetGuid and max stars are set on it before
                                // CreateUnit runs.
                                player.WuJiangData[0].TargetGuid = player.TargetGuid;
                                player.WuJiangData[0].Stars = Singleton<HeroStarCfgMgr>.GetSingleton().GetMaxStarByPinZhi((int)player.WuJiangData[0].WuJiangCfg.mPinZhi);
                                WuJiang mate = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                                    UnitType.UT_WuJiang, (uint)Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.GetEmBattleFirstWuJingIndex(),
                                    this.mRegion.OtherBornPos[pos - 1], Quaternion.Euler(0.0f, this.mRegion.OtherBornYaw[pos - 1], 0.0f),
                                    player.TargetGuid, Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.GetEmBattleFirstWuJingeFormationJob(),
                                    false, 1, true, player.TargetServerID, false, -1, player.WuJiangData[0]);
                                if (GameManager.GetSingleton().IsServerRealPVP)
                                {
                                    Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.AddWJToFighterGuidList(mate);
                                }
                                // The server fighter guid is copied onto the unit, its AI gets
                                // EnableMingJiang set to true, and the unit is registered by guid
                                // in UnitManager.
                                mate.mGuidFromServer = player.WuJiangData[0].mFighterGuid;
                                mate.GetAI().SetParam("EnableMingJiang", true);
                                Singleton<UnitManager>.GetSingleton().AddUnitByGuid(mate);
                                mate.AlwalysShowHeadPanel = true;
                                mate._headHp.HeadName.text = string.Format("[00b3d3]{0}[-]", player.Attribute.mName);

                                mate.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                                mate.SetBeEnviromentRole();
                                teamWuJiangs.Add(mate);

                                Singleton < TeamManager >.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, mate, true);
                                // The teammate's collider is passed to InvalidDynamicWall, as is
                                // done for solo pioneers in other cases.
                                this.mRegion.InvalidDynamicWall(mate.GetDynamicModel().GetGameObject().GetComponent<Collider>());
                            }
                            
                            //小地图
                            MapPlayerUnit unit = MapUI.GetInstance().Register(wj[0].GetDynamicModel().GetGameObject() ,MapUnitType.ziji_green) as MapPlayerUnit;
                            // Register's result is cast with "as", so the guid is written only
                            // when the minimap entry is a MapPlayerUnit; the local hero uses the
                            // ziji_green type.
                            if(null != unit)
                            {
                                unit.mPlayerGuid = wj[0].GuidFromServer;
                            }
                            
                            // teamWuJiangs[i] is indexed with the mPlayers count; this works
                            // because the spawn loop above adds exactly one hero per matched
                            // player in the same order.
                            for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; i++)
                            {
                                unit = MapUI.GetInstance().Register(teamWuJiangs[i].GetDynamicModel().GetGameObject(), MapUnitType.youfang_bule) as MapPlayerUnit;
                                if (null != unit)
                                {
                                    unit.mPlayerGuid = teamWuJiangs[i].GuidFromServer;
                                }
                            }

                            // Progress 0.7 after teammates and minimap entries are set up.
                            this.mPostLevelLoadFinish = 0.7f;
                            yield return null;
                            
                        }
                        // In team mode wj holds only wj[0]; teammates are passed to the
                        // controller's teamWuJiang list further down.
                        this.battleController = new BattleController(this.mRegion, wj, isTeam);
                        this.battleController.mRegionType = regionType;
                        if (!isTeam)
                        {
                            // UseYaoGan chooses between PVEBattleUI and PVEBattle2UI; both are
                            // opened with the controller's myWuJiang and the region id.
                            if (PridaTec.Region.UseYaoGan)
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattleUI>().Open(this.battleController.myWuJiang, regionResId);
                            }
                            else
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattle2UI>().Open(this.battleController.myWuJiang, regionResId);
                            }
                        }
                        else
                        {
                            // Auto battle is switched off for team dungeons before the teammates
                            // are added to the controller.
                            mainPlayer.mCompleteMember.AutoBattleEnable = false;
                            for (int i = 0; i < teamWuJiangs.Count; i++)
                            {
                                (this.battleController as BattleController).teamWuJiang.Add(teamWuJiangs[i]);
                            }
                            if (PridaTec.Region.UseYaoGan)
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattleUI>().Open(this.battleController.myWuJiang,
                                regionResId, teamWuJiangs, Singleton<MatchPlayerManager>.GetSingleton().mPlayers);
                            }
                            else
                            {
                                // The PVE2 team UI receives the whole wj array, while the PVE team
                                // UI receives the controller's myWuJiang.
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattle2UI>().Open(wj,
                                regionResId, teamWuJiangs, Singleton<MatchPlayerManager>.GetSingleton().mPlayers);
                            }
                        }
                        // Collision with the own team is disabled for the local hero and for every
                        // teammate, so party members do not block each other.
                        Singleton<TeamManager>.GetSingleton().SetCollisionWithTeam(wj[0], false);
                        for (int i = 0; i < teamWuJiangs.Count; i++)
                        {
                            Singleton<TeamManager>.GetSingleton().SetCollisionWithTeam(teamWuJiangs[i], false);
                        }
                        this.mPostLevelLoadFinish = 0.9f;
                        yield return null;
                        // The loading text shows string 100151 from Code.txt for team dungeons and
                        // is cleared for solo ones.
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().ShowProcressText(isTeam ? StrTable.getStr(100151, "Code.txt") : "");
                    }
                   
                    break;
                }
                // Online arena: spawns both sides from formations, sets up sync, and lets
                // ArenaController build AI and camera.
                case PublicEnum.ERegionType.ERT_ARENA:
                {
                    ArenaController controller = new ArenaController(this.mRegion);
                    this.battleController = controller;
                    this.battleController.mRegionType = regionType;
                    // CurZhenRong takes whichever formation GetFormationType resolves for the
                    // first arena formation; the same lookup is repeated for each slot below.
                    CurZhenRong = mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1);
                    WuJiang[] wjs = new WuJiang[5];
                    // index packs the created heroes to the front of wjs. For example, if job 1
                    // and job 3 are set and job 2 is empty, wjs[0] is the main commander and
                    // wjs[1] is the second pioneer.
                    int index = 0;
                    // teamId selects the side of the field: 0 uses OtherBornPos 0 to 4 and any
                    // other value uses 5 to 9. Within a side the main commander takes the centre
                    // entry (2 or 7), pioneers 1/6 and 3/8, backups 0/5 and 4/9.
                    int teamId = mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mTeamID;
                    // mEmWuJiang is indexed by formation job 1 to 5, and 0 means that job is
                    // empty.
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[1] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[1],
                            teamId == 0 ? this.mRegion.OtherBornPos[2] : this.mRegion.OtherBornPos[7],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[2] : this.mRegion.OtherBornYaw[7], 0.0f),
                            eFormationJob.EFJ_MainCommander);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        // Front heroes are set to send and synced at once; the two backups below
                        // are set to send but not synced immediately.
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        wjs[index].RealPVPsyncComponent.SyncImmdiately();
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[2] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[2],
                            teamId == 0 ? this.mRegion.OtherBornPos[1] : this.mRegion.OtherBornPos[6],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[1] : this.mRegion.OtherBornYaw[6], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        wjs[index].RealPVPsyncComponent.SyncImmdiately();
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[3] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[3],
                            teamId == 0 ? this.mRegion.OtherBornPos[3] : this.mRegion.OtherBornPos[8],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[3] : this.mRegion.OtherBornYaw[8], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        wjs[index].RealPVPsyncComponent.SyncImmdiately();
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[4] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[4],
                            teamId == 0 ? this.mRegion.OtherBornPos[0] : this.mRegion.OtherBornPos[5],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[0] : this.mRegion.OtherBornYaw[5], 0.0f),
                            eFormationJob.EFJ_BackUp_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[5] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[5],
                            teamId == 0 ? this.mRegion.OtherBornPos[4] : this.mRegion.OtherBornPos[9],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[4] : this.mRegion.OtherBornYaw[9], 0.0f),
                            eFormationJob.EFJ_BackUp_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        index++;
                    }
                    // Under server real PVP only created heroes are added to the arena formation's
                    // fighter list.
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        for (int i = 0; i < wjs.Length; i++)
                        {
                            if (wjs[i] != null) mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].AddWJToFighterGuidList(wjs[i]);
                        }
                    }

                    // The opponent is always mPlayers[0]. Its side is mirrored: teamId 1 uses
                    // entries 5 to 9 and any other value 0 to 4, so with the local teamId 0 and
                    // the opponent's teamId 1 the two main commanders spawn at OtherBornPos[2] and
                    // [7].
                    MatchPlayer palyer = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0];
                    WuJiang[] wjsMatch = new WuJiang[5];
                    index = 0;
                    teamId = palyer.mEnBattle.mTeamID;
                    if (palyer.mEnBattle.mEmWuJiang[1] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[1],
                            teamId == 1 ? this.mRegion.OtherBornPos[7] : this.mRegion.OtherBornPos[2],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[7] : this.mRegion.OtherBornYaw[2], 0.0f),
                            eFormationJob.EFJ_MainCommander);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        // Opponent heroes are set to EST_Robot when the matched player is a robot
                        // and to EST_Real otherwise.
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[2] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[2],
                            teamId == 1 ? this.mRegion.OtherBornPos[6] : this.mRegion.OtherBornPos[1],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[6] : this.mRegion.OtherBornYaw[1], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[3] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[3],
                            teamId == 1 ? this.mRegion.OtherBornPos[8] : this.mRegion.OtherBornPos[3],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[8] : this.mRegion.OtherBornYaw[3], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[4] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[4],
                            teamId == 1 ? this.mRegion.OtherBornPos[5] : this.mRegion.OtherBornPos[0],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[5] : this.mRegion.OtherBornYaw[0], 0.0f),
                            eFormationJob.EFJ_BackUp_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[5] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[5],
                            teamId == 1 ? this.mRegion.OtherBornPos[9] : this.mRegion.OtherBornPos[4],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[9] : this.mRegion.OtherBornYaw[4], 0.0f),
                            eFormationJob.EFJ_BackUp_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }

                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        for (int i = 0; i < wjsMatch.Length; i++)
                        {
                            if (wjsMatch[i] != null) palyer.mEnBattle.AddWJToFighterGuidList(wjsMatch[i]);
                        }
                    }

                    // Both sides are handed to the controller before CreateBattleAI and
                    // CreateBattleCamera run; the five arguments follow the packed order of wjs
                    // and wjsMatch, so trailing entries may be null.
                    controller.SetMyWuJiang(wjs[0], wjs[1], wjs[2], wjs[3], wjs[4]);
                    controller.SetMatchWuJiang(wjsMatch[0], wjsMatch[1], wjsMatch[2], wjsMatch[3], wjsMatch[4]);
                    controller.CreateBattleAI();
                    controller.CreateBattleCamera();

                    // The arena tutorial step is applied to the opponent's heroes through
                    // DoJiaoXueWuJiang once the controller holds them.
                    if (mainPlayer != null && mainPlayer.mCompleteMember != null)
                    {
                        mainPlayer.mCompleteMember.mArenaInfo.DoJiaoXueWuJiang(controller.matchWuJiang);
                    }

                    // Progress 0.9; after one frame the loading text changes to string 100152.
                    this.mPostLevelLoadFinish = 0.9f;
                    yield return null;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().ShowProcressText(StrTable.getStr(100152, "Code.txt"));
                    break;
                }
                // Offline arena: same layout and packing as the online arena, but no sync
                // components are set and no tutorial step is applied.
                case PublicEnum.ERegionType.ETR_OFFLINE_ARENA:
                {
                    ArenaOController controller = new ArenaOController(this.mRegion);
                    this.battleController = controller;
                    this.battleController.mRegionType = regionType;
                    // Both CurZhenRong and the spawned heroes use the offline attack formation in
                    // this case.
                    CurZhenRong = mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK);
                    WuJiang[] wjs = new WuJiang[5];
                    int index = 0;
                    int teamId = mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mTeamID;
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[1] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[1],
                            teamId == 0 ? this.mRegion.OtherBornPos[2] : this.mRegion.OtherBornPos[7],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[2] : this.mRegion.OtherBornYaw[7], 0.0f),
                            eFormationJob.EFJ_MainCommander);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[2] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[2],
                            teamId == 0 ? this.mRegion.OtherBornPos[1] : this.mRegion.OtherBornPos[6],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[1] : this.mRegion.OtherBornYaw[6], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[3] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[3],
                            teamId == 0 ? this.mRegion.OtherBornPos[3] : this.mRegion.OtherBornPos[8],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[3] : this.mRegion.OtherBornYaw[8], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[4] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[4],
                            teamId == 0 ? this.mRegion.OtherBornPos[0] : this.mRegion.OtherBornPos[5],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[0] : this.mRegion.OtherBornYaw[5], 0.0f),
                            eFormationJob.EFJ_BackUp_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[5] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[5],
                            teamId == 0 ? this.mRegion.OtherBornPos[4] : this.mRegion.OtherBornPos[9],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[4] : this.mRegion.OtherBornYaw[9], 0.0f),
                            eFormationJob.EFJ_BackUp_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        index++;
                    }
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        for (int i = 0; i < wjs.Length; i++)
                        {
                            if (wjs[i] != null) mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].AddWJToFighterGuidList(wjs[i]);
                        }
                    }

                    // The opponent is mPlayers[0] again, with the same mirrored side rule as the
                    // online arena.
                    MatchPlayer palyer = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0];
                    WuJiang[] wjsMatch = new WuJiang[5];
                    index = 0;
                    teamId = palyer.mEnBattle.mTeamID;
                    if (palyer.mEnBattle.mEmWuJiang[1] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[1],
                            teamId == 1 ? this.mRegion.OtherBornPos[7] : this.mRegion.OtherBornPos[2],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[7] : this.mRegion.OtherBornYaw[2], 0.0f),
                            eFormationJob.EFJ_MainCommander);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[2] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[2],
                            teamId == 1 ? this.mRegion.OtherBornPos[6] : this.mRegion.OtherBornPos[1],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[6] : this.mRegion.OtherBornYaw[1], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[3] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[3],
                            teamId == 1 ? this.mRegion.OtherBornPos[8] : this.mRegion.OtherBornPos[3],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[8] : this.mRegion.OtherBornYaw[3], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[4] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[4],
                            teamId == 1 ? this.mRegion.OtherBornPos[5] : this.mRegion.OtherBornPos[0],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[5] : this.mRegion.OtherBornYaw[0], 0.0f),
                            eFormationJob.EFJ_BackUp_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[5] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[5],
                            teamId == 1 ? this.mRegion.OtherBornPos[9] : this.mRegion.OtherBornPos[4],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[9] : this.mRegion.OtherBornYaw[4], 0.0f),
                            eFormationJob.EFJ_BackUp_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        index++;
                    }
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        for (int i = 0; i < wjsMatch.Length; i++)
                        {
                            if (wjsMatch[i] != null) palyer.mEnBattle.AddWJToFighterGuidList(wjsMatch[i]);
                        }
                    }

                    // The controller gets both sides, then AI and camera, in the same order as the
                    // online arena.
                    controller.SetMyWuJiang(wjs[0], wjs[1], wjs[2], wjs[3], wjs[4]);
                    controller.SetMatchWuJiang(wjsMatch[0], wjsMatch[1], wjsMatch[2], wjsMatch[3], wjsMatch[4]);
                    controller.CreateBattleAI();
                    controller.CreateBattleCamera();
                    this.mPostLevelLoadFinish = 0.9f;
                    yield return null;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().ShowProcressText(StrTable.getStr(100152, "Code.txt"));
                    break;
                }
                // Arena for fun: same as the online arena, with sync and the tutorial step, driven
                // by ArenaLController.
                case PublicEnum.ERegionType.ERT_ARENA_FOR_FUN:
                {
                    ArenaLController controller = new ArenaLController(this.mRegion);
                    this.battleController = controller;
                    this.battleController.mRegionType = regionType;
                    // CurZhenRong is taken from the first arena formation, while teamId and the
                    // heroes below come from the offline attack formation.
                    CurZhenRong = mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1);
                    
                    WuJiang[] wjs = new WuJiang[5];
                    int index = 0;
                    int teamId = mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mTeamID;
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[1] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[1],
                            teamId == 0 ? this.mRegion.OtherBornPos[2] : this.mRegion.OtherBornPos[7],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[2] : this.mRegion.OtherBornYaw[7], 0.0f),
                            eFormationJob.EFJ_MainCommander);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        wjs[index].RealPVPsyncComponent.SyncImmdiately();
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[2] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[2],
                            teamId == 0 ? this.mRegion.OtherBornPos[1] : this.mRegion.OtherBornPos[6],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[1] : this.mRegion.OtherBornYaw[6], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        wjs[index].RealPVPsyncComponent.SyncImmdiately();
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[3] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[3],
                            teamId == 0 ? this.mRegion.OtherBornPos[3] : this.mRegion.OtherBornPos[8],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[3] : this.mRegion.OtherBornYaw[8], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        wjs[index].RealPVPsyncComponent.SyncImmdiately();
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[4] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[4],
                            teamId == 0 ? this.mRegion.OtherBornPos[0] : this.mRegion.OtherBornPos[5],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[0] : this.mRegion.OtherBornYaw[5], 0.0f),
                            eFormationJob.EFJ_BackUp_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[5] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].mEmWuJiang[5],
                            teamId == 0 ? this.mRegion.OtherBornPos[4] : this.mRegion.OtherBornPos[9],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[4] : this.mRegion.OtherBornYaw[9], 0.0f),
                            eFormationJob.EFJ_BackUp_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        index++;
                    }
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        for (int i = 0; i < wjs.Length; i++)
                        {
                            if (wjs[i] != null) mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].AddWJToFighterGuidList(wjs[i]);
                        }
                    }

                    // The opponent is mPlayers[0], placed with the same mirrored side rule.
                    MatchPlayer palyer = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0];
                    WuJiang[] wjsMatch = new WuJiang[5];
                    index = 0;
                    teamId = palyer.mEnBattle.mTeamID;
                    if (palyer.mEnBattle.mEmWuJiang[1] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[1],
                            teamId == 1 ? this.mRegion.OtherBornPos[7] : this.mRegion.OtherBornPos[2],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[7] : this.mRegion.OtherBornYaw[2], 0.0f),
                            eFormationJob.EFJ_MainCommander);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[2] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[2],
                            teamId == 1 ? this.mRegion.OtherBornPos[6] : this.mRegion.OtherBornPos[1],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[6] : this.mRegion.OtherBornYaw[1], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[3] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[3],
                            teamId == 1 ? this.mRegion.OtherBornPos[8] : this.mRegion.OtherBornPos[3],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[8] : this.mRegion.OtherBornYaw[3], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[4] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[4],
                            teamId == 1 ? this.mRegion.OtherBornPos[5] : this.mRegion.OtherBornPos[0],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[5] : this.mRegion.OtherBornYaw[0], 0.0f),
                            eFormationJob.EFJ_BackUp_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[5] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[5],
                            teamId == 1 ? this.mRegion.OtherBornPos[9] : this.mRegion.OtherBornPos[4],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[9] : this.mRegion.OtherBornYaw[4], 0.0f),
                            eFormationJob.EFJ_BackUp_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        for (int i = 0; i < wjsMatch.Length; i++)
                        {
                            if (wjsMatch[i] != null) palyer.mEnBattle.AddWJToFighterGuidList(wjsMatch[i]);
                        }
                    }

                    controller.SetMyWuJiang(wjs[0], wjs[1], wjs[2], wjs[3], wjs[4]);
                    controller.SetMatchWuJiang(wjsMatch[0], wjsMatch[1], wjsMatch[2], wjsMatch[3], wjsMatch[4]);
                    controller.CreateBattleAI();
                    controller.CreateBattleCamera();

                    if (mainPlayer != null && mainPlayer.mCompleteMember != null)
                    {
                        mainPlayer.mCompleteMember.mArenaInfo.DoJiaoXueWuJiang(controller.matchWuJiang);
                    }

                    this.mPostLevelLoadFinish = 0.9f;
                    yield return null;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().ShowProcressText(StrTable.getStr(100152, "Code.txt"));
                    break;
                }
                // Parkour: one hero, the first of the PAOKU formation, spawned at the born point
                // and facing the born yaw.
                case PublicEnum.ERegionType.ERT_PAOKU:
                {
                    ParkourController controller = new ParkourController(this.mRegion);
                    this.battleController = controller;
                    this.battleController.mRegionType = regionType;
                    CurZhenRong = eFormationType.FORMATION_TYPE_PAOKU;
                    WuJiang zhurenWuJiang = mainPlayer.CreateWuJiangByIndex(mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_PAOKU),
                        this.mRegion.mBornBos, Quaternion.Euler(0.0f, this.mRegion.mBornYaw, 0.0f), 
                        mainPlayer.GetFirstWuJingeFormationJob(eFormationType.FORMATION_TYPE_PAOKU));
                    // Under server real PVP the hero is added to the fighter list of EmBattles
                    // entry 6.
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        mainPlayer.mCompleteMember.EmBattles[6].AddWJToFighterGuidList(zhurenWuJiang);
                    }
                    zhurenWuJiang.SetBeEnviromentRole();
                    Singleton < TeamManager >.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, zhurenWuJiang, true);
                    WuJiang[] wjs = new WuJiang[1];
                    wjs[0] = zhurenWuJiang;
                    // SetParkour hands the hero to the controller before the parkour camera is
                    // created, and the UI receives a one-element array holding the same hero.
                    controller.SetParkour(zhurenWuJiang);
                    controller.CreateParkourCamera();
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ParkourBattleUI>().Open(wjs);
                    // Progress 0.9 after the single hero and UI are ready.
                    this.mPostLevelLoadFinish = 0.9f;
                    yield return null;
                    break;
                }
                // DaZhuang: spawns five heroes from EmBattles entry 4 one frame apart, packs them
                // to the front of the array, then places and registers them.
                case PublicEnum.ERegionType.ERT_DAZHUANG:
                {
                    WuJiang[] wjs = new WuJiang[5];
                    // Here the controller is created before the heroes, and zhunbei receives them
                    // at the end of the case.
                    DaZhuangController controller = new DaZhuangController(this.mRegion);
                    this.battleController = controller;
                    this.battleController.mRegionType = regionType;
                    CurZhenRong = eFormationType.FORMATION_TYPE_DAZHUANG;
                    {
                        EmBattleInfo embattle = null;
                        if (PublicEnum.ERegionType.ERT_DAZHUANG == regionType)
                        {
                            // embattle is read from EmBattles entry 4 only when the region type is
                            // DAZHUANG, which is always the case inside this branch.
                            embattle = mainPlayer.mCompleteMember.EmBattles[4];
                        }

                        // Logs each formation slot value to the debug log before spawning.
                        for (int i = 0; i < embattle.mEmWuJiang.Length; i++)
                        {
                            Debug.Log(embattle.mEmWuJiang[i] + "dfdfdfs");
                        }

                        Vector3 pioneer1Pos = new Vector3();
                        {
                            Vector3 pioneer2Pos = new Vector3();

                            // Both pioneer spots are drawn at random between FollowMinDist and
                            // FollowMaxDist around the born point before any hero exists.
                            CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pioneer1Pos,
                                Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                            CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pioneer2Pos,
                                Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                            // Progress rises from 0.1 to 0.5 in steps, with one frame per hero
                            // creation, so the five creations fall on different frames.
                            this.mPostLevelLoadFinish = 0.1f;
                            yield return null;
                            wjs[0] = mainPlayer.CreateWuJiangByIndex(embattle.mEmWuJiang[1],
                                this.mRegion.mBornBos, Quaternion.Euler(0.0f, this.mRegion.mBornYaw, 0.0f), 
                                eFormationJob.EFJ_MainCommander);
                            this.mPostLevelLoadFinish = 0.2f;
                            yield return null;
                            wjs[1] = mainPlayer.CreateWuJiangByIndex(embattle.mEmWuJiang[2],
                                pioneer1Pos, Quaternion.Euler(0.0f, this.mRegion.mBornYaw, 0.0f),
                                eFormationJob.EFJ_PioneerCommander_1);
                            this.mPostLevelLoadFinish = 0.3f;
                            yield return null;
                            wjs[2] = mainPlayer.CreateWuJiangByIndex(embattle.mEmWuJiang[3],
                                pioneer2Pos, Quaternion.Euler(0.0f, this.mRegion.mBornYaw, 0.0f), 
                                eFormationJob.EFJ_PioneerCommander_2);
                        }
                        this.mPostLevelLoadFinish = 0.4f;
                        yield return null;
                        wjs[3] = mainPlayer.CreateWuJiangByIndex(embattle.mEmWuJiang[4],
                            this.mRegion.mBornBos, Quaternion.identity, eFormationJob.EFJ_BackUp_1);
                        this.mPostLevelLoadFinish = 0.5f;
                        yield return null;
                        wjs[4] = mainPlayer.CreateWuJiangByIndex(embattle.mEmWuJiang[5],
                            this.mRegion.mBornBos, Quaternion.identity, eFormationJob.EFJ_BackUp_2);

                        // Logs the index of each slot left empty after creation.
                        for (int i = 0; i < wjs.Length; i++)
                        {
                            if (wjs[i] == null) Debug.Log(i + " sssssss");
                        }

                        // Moves each later hero into the first empty slot before it. For example
                        // [A, null, B, null, C] becomes [A, B, null, null, C] at i = 1 and [A, B,
                        // C, null, null] at i = 2, so after the loop all created heroes are packed
                        // at the front.
                        for (int i = 0; i < wjs.Length; i++)
                        {
                            if (wjs[i] == null)
                            {
                                for (int j = i + 1; j < wjs.Length; j++)
                                {
                                    if (wjs[j] != null)
                                    {
                                        wjs[i] = wjs[j];
                                        wjs[j] = null;
                                        break;
                                    }
                                }
                            }
                        }
                        
                        // After packing, wjs[0] becomes the environment role, joins the team with
                        // false, and is moved back to the born point.
                        wjs[0].SetBeEnviromentRole();
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[0], false);
                        if (wjs[0] != null)
                        {
                            wjs[0].SetPosition(this.mRegion.mBornBos);
                        }
                        if (wjs[1] != null)
                        {
                            // Pioneers are moved onto OtherBornPos[0] and [1] only when at least
                            // two entries exist; otherwise they keep the random spots computed
                            // earlier.
                            if (this.mRegion.OtherBornPos.Count >= 2)
                            {
                                wjs[1].SetPosition(this.mRegion.OtherBornPos[0]);
                            }
                            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[1], true);
                        }
                        if (wjs[2] != null)
                        {
                            if (this.mRegion.OtherBornPos.Count >= 2)
                            {
                                wjs[2].SetPosition(this.mRegion.OtherBornPos[1]);
                            }
                            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[2], true);
                        }
                        // Both pioneers' colliders are passed to InvalidDynamicWall after they
                        // have joined the team.
                        if (wjs[1] != null)
                        {
                            this.mRegion.InvalidDynamicWall(wjs[1].GetDynamicModel().GetGameObject().GetComponent<Collider>());
                        }
                        if (wjs[2] != null)
                        {
                            this.mRegion.InvalidDynamicWall(wjs[2].GetDynamicModel().GetGameObject().GetComponent<Collider>());
                        }
                        // Backups are deactivated before joining the team.
                        if (wjs[3] != null)
                        {
                            wjs[3].SetActive(false);
                            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[3], true);
                        }
                        if (wjs[4] != null)
                        {
                            wjs[4].SetActive(false);
                            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[4], true);
                        }
                        // Under server real PVP all five packed slots go to the fighter list by
                        // position, without a null check.
                        if (GameManager.GetSingleton().IsServerRealPVP)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                embattle.AddWJToFighterGuidList(wjs[i]);
                            }
                        }
                    }
                    // Progress 0.7; after one frame the parkour camera is created, the controller
                    // gets the heroes through zhunbei, and the DaZhuang UI opens.
                    this.mPostLevelLoadFinish = 0.7f;
                    yield return null;
                    controller.CreateParkourCamera();
                    controller.zhunbei(wjs);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<DaZhuangBattleUI>().Open(wjs);
                    this.mPostLevelLoadFinish = 0.9f;
                    yield return null;
                    
                    break;
                }
                // ZhaoCha: same five-hero spawn, packing and placement as DaZhuang, using
                // EmBattles entry 7, with the controller created after the heroes.
                case PublicEnum.ERegionType.ERT_ZHAOCHA:
                {
                    CurZhenRong = eFormationType.FORMATION_TYPE_ZHAOCHA;
                    WuJiang[] wjs = new WuJiang[5];
                    bool isTeam = Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)regionResId);
                    {
                        EmBattleInfo embattle = null;
                        if (PublicEnum.ERegionType.ERT_ZHAOCHA == regionType)
                        {
                            // embattle comes from EmBattles entry 7 only when the region type is
                            // ZHAOCHA, which holds inside this branch.
                            embattle = mainPlayer.mCompleteMember.EmBattles[7];
                        }

                        Vector3 pioneer1Pos = new Vector3();
                        {
                            Vector3 pioneer2Pos = new Vector3();

                            // The two random pioneer spots are drawn before creation and reused
                            // after packing.
                            CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pioneer1Pos,
                                Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                            CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pioneer2Pos,
                                Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                            // Progress steps from 0.1 to 0.5, one frame per hero creation.
                            this.mPostLevelLoadFinish = 0.1f;
                            yield return null;
                            wjs[0] = mainPlayer.CreateWuJiangByIndex(embattle.mEmWuJiang[1],
                                this.mRegion.mBornBos, Quaternion.Euler(0.0f, this.mRegion.mBornYaw, 0.0f), 
                                eFormationJob.EFJ_MainCommander);
                            this.mPostLevelLoadFinish = 0.2f;
                            yield return null;
                            wjs[1] = mainPlayer.CreateWuJiangByIndex(embattle.mEmWuJiang[2],
                                pioneer1Pos, Quaternion.Euler(0.0f, this.mRegion.mBornYaw, 0.0f), 
                                eFormationJob.EFJ_PioneerCommander_1);
                            this.mPostLevelLoadFinish = 0.3f;
                            yield return null;
                            wjs[2] = mainPlayer.CreateWuJiangByIndex(embattle.mEmWuJiang[3],
                                pioneer2Pos, Quaternion.Euler(0.0f, this.mRegion.mBornYaw, 0.0f), 
                                eFormationJob.EFJ_PioneerCommander_2);
                            this.mPostLevelLoadFinish = 0.4f;
                            yield return null;
                            wjs[3] = mainPlayer.CreateWuJiangByIndex(embattle.mEmWuJiang[4],
                                this.mRegion.mBornBos, Quaternion.identity, eFormationJob.EFJ_BackUp_1);
                            this.mPostLevelLoadFinish = 0.5f;
                            yield return null;
                            wjs[4] = mainPlayer.CreateWuJiangByIndex(embattle.mEmWuJiang[5],
                                this.mRegion.mBornBos, Quaternion.identity, eFormationJob.EFJ_BackUp_2);

                            // The same forward packing as DaZhuang: each empty slot takes the next
                            // created hero after it.
                            for (int i = 0; i < wjs.Length; i++)
                            {
                                if (wjs[i] == null)
                                {
                                    for (int j = i + 1; j < wjs.Length; j++)
                                    {
                                        if (wjs[j] != null)
                                        {
                                            wjs[i] = wjs[j];
                                            wjs[j] = null;
                                            break;
                                        }
                                    }
                                }
                            }

                            // After packing, wjs[1] and wjs[2] may hold heroes from later slots;
                            // they are still moved to pioneer1Pos and pioneer2Pos.
                            wjs[0].SetBeEnviromentRole();
                            wjs[0].SetPosition(this.mRegion.mBornBos);
                            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[0], false);
                            if (wjs[1] != null)
                            {
                                wjs[1].SetPosition(pioneer1Pos);
                                Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[1], true);
                            }
                            if (wjs[2] != null)
                            {
                                wjs[2].SetPosition(pioneer2Pos);
                                Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[2], true);
                            }
                            
                        }
                        // Pioneer colliders are passed to InvalidDynamicWall, and backups are
                        // deactivated before joining the team.
                        if (wjs[1] != null)
                        {
                            this.mRegion.InvalidDynamicWall(wjs[1].GetDynamicModel().GetGameObject().GetComponent<Collider>());
                        }
                        if (wjs[2] != null)
                        {
                            this.mRegion.InvalidDynamicWall(wjs[2].GetDynamicModel().GetGameObject().GetComponent<Collider>());
                        }
                        if (wjs[3] != null)
                        {
                            wjs[3].SetActive(false);
                            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[3], true);
                        }
                        if (wjs[4] != null)
                        {
                            wjs[4].SetActive(false);
                            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[4], true);
                        }
                        // Under server real PVP all five packed slots go to the fighter list by
                        // position.
                        if (GameManager.GetSingleton().IsServerRealPVP)
                        {
                            for (int i = 0; i < 5; i++)
                            {
                                embattle.AddWJToFighterGuidList(wjs[i]);
                            }
                        }
                    }
                    // Progress 0.7; after one frame ZhaoChaController is built with the packed
                    // array and the ZhaoCha UI opens.
                    this.mPostLevelLoadFinish = 0.7f;
                    yield return null;
                    this.battleController = new ZhaoChaController(this.mRegion, wjs);
                    this.battleController.mRegionType = regionType;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhaoChaBattleUI>().Open(wjs);
                    // Only wjs[0] has collision with its team switched off in this case.
                    Singleton<TeamManager>.GetSingleton().SetCollisionWithTeam(wjs[0], false);
                    this.mPostLevelLoadFinish = 0.9f;
                    yield return null;

                    break;
                }
                // Real-time sparring: the same two-sided spawn, packing and sync setup as the
                // online arena, but only the camera is created, with no CreateBattleAI call.
                case PublicEnum.ERegionType.ERT_RealTime_QIE_CUO:
                {
                    QieCuoController controller = new QieCuoController(this.mRegion);
                    this.battleController = controller;
                    this.battleController.mRegionType = regionType;
                    // Both CurZhenRong and the local heroes use the first arena formation.
                    CurZhenRong = mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1);
                    WuJiang[] wjs = new WuJiang[5];
                    int index = 0;
                    int teamId = mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mTeamID;
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[1] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[1],
                            teamId == 0 ? this.mRegion.OtherBornPos[2] : this.mRegion.OtherBornPos[7],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[2] : this.mRegion.OtherBornYaw[7], 0.0f),
                            eFormationJob.EFJ_MainCommander);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        wjs[index].RealPVPsyncComponent.SyncImmdiately();
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[2] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[2],
                            teamId == 0 ? this.mRegion.OtherBornPos[1] : this.mRegion.OtherBornPos[6],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[1] : this.mRegion.OtherBornYaw[6], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        wjs[index].RealPVPsyncComponent.SyncImmdiately();
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[3] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[3],
                            teamId == 0 ? this.mRegion.OtherBornPos[3] : this.mRegion.OtherBornPos[8],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[3] : this.mRegion.OtherBornYaw[8], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        wjs[index].RealPVPsyncComponent.SyncImmdiately();
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[4] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[4],
                            teamId == 0 ? this.mRegion.OtherBornPos[0] : this.mRegion.OtherBornPos[5],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[0] : this.mRegion.OtherBornYaw[5], 0.0f),
                            eFormationJob.EFJ_BackUp_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        index++;
                    }
                    if (mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[5] != 0)
                    {
                        wjs[index] = mainPlayer.CreateWuJiangByIndex(mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].mEmWuJiang[5],
                            teamId == 0 ? this.mRegion.OtherBornPos[4] : this.mRegion.OtherBornPos[9],
                            Quaternion.Euler(0.0f, teamId == 0 ? this.mRegion.OtherBornYaw[4] : this.mRegion.OtherBornYaw[9], 0.0f),
                            eFormationJob.EFJ_BackUp_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wjs[index], true);
                        wjs[index].SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        index++;
                    }
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        for (int i = 0; i < wjs.Length; i++)
                        {
                            if (wjs[i] != null) mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].AddWJToFighterGuidList(wjs[i]);
                        }
                    }

                    // The opponent is mPlayers[0] with the mirrored side rule and robot or real
                    // sync.
                    MatchPlayer palyer = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0];
                    WuJiang[] wjsMatch = new WuJiang[5];
                    index = 0;
                    teamId = palyer.mEnBattle.mTeamID;
                    if (palyer.mEnBattle.mEmWuJiang[1] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[1],
                            teamId == 1 ? this.mRegion.OtherBornPos[7] : this.mRegion.OtherBornPos[2],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[7] : this.mRegion.OtherBornYaw[2], 0.0f),
                            eFormationJob.EFJ_MainCommander);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[2] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[2],
                            teamId == 1 ? this.mRegion.OtherBornPos[6] : this.mRegion.OtherBornPos[1],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[6] : this.mRegion.OtherBornYaw[1], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[3] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[3],
                            teamId == 1 ? this.mRegion.OtherBornPos[8] : this.mRegion.OtherBornPos[3],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[8] : this.mRegion.OtherBornYaw[3], 0.0f),
                            eFormationJob.EFJ_PioneerCommander_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[4] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[4],
                            teamId == 1 ? this.mRegion.OtherBornPos[5] : this.mRegion.OtherBornPos[0],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[5] : this.mRegion.OtherBornYaw[0], 0.0f),
                            eFormationJob.EFJ_BackUp_1);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (palyer.mEnBattle.mEmWuJiang[5] != 0)
                    {
                        wjsMatch[index] = palyer.CreateWuJiangByIndex(palyer.mEnBattle.mEmWuJiang[5],
                            teamId == 1 ? this.mRegion.OtherBornPos[9] : this.mRegion.OtherBornPos[4],
                            Quaternion.Euler(0.0f, teamId == 1 ? this.mRegion.OtherBornYaw[9] : this.mRegion.OtherBornYaw[4], 0.0f),
                            eFormationJob.EFJ_BackUp_2);
                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, wjsMatch[index], true);
                        wjsMatch[index].SetPVPSyncComponent(palyer.mIsRobotPlayer ? RealPVPSynchronousComponent.ESynchronousType.EST_Robot : RealPVPSynchronousComponent.ESynchronousType.EST_Real);
                        index++;
                    }
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        for (int i = 0; i < wjsMatch.Length; i++)
                        {
                            if (wjsMatch[i] != null) palyer.mEnBattle.AddWJToFighterGuidList(wjsMatch[i]);
                        }
                    }

                    // Both sides are set before the battle camera is created.
                    controller.SetMyWuJiang(wjs[0], wjs[1], wjs[2], wjs[3], wjs[4]);
                    controller.SetMatchWuJiang(wjsMatch[0], wjsMatch[1], wjsMatch[2], wjsMatch[3], wjsMatch[4]);
                    controller.CreateBattleCamera();
                    // Progress 0.9; after one frame the loading text shows string 100152.
                    this.mPostLevelLoadFinish = 0.9f;
                    yield return null;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().ShowProcressText(StrTable.getStr(100152, "Code.txt"));
                    break;
                }
                // Outdoor: one hero, the first of the OUTDOOR formation, set to send its state and
                // registered on the minimap.
                case PublicEnum.ERegionType.ETR_OUTDOOR:
                {
                    OutDoorController controller = new OutDoorController(this.mRegion);
                    this.battleController = controller;
                    this.battleController.mRegionType = regionType;
                    CurZhenRong = eFormationType.FORMATION_TYPE_OUTDOOR;
                    //需要提前加载
                    WuJiangPropertyCfg WuJiangCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)mainPlayer.GetWuJiangDataByIndex(mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_OUTDOOR), 0).Index);                  
                    Singleton<PreLoadManager>.GetSingleton().AddOnePreloadOneUnit(WuJiangCfg.strModel);
                    // The hero is created at (0, 9999, 0) rather than at the born point, facing
                    // the born yaw; zhunbei is then handed the hero.
                    Vector3 diedPostion = new Vector3(0, 9999, 0);
                    WuJiang zhurenWuJiang = mainPlayer.CreateWuJiangByIndex(mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_OUTDOOR),
                        diedPostion, Quaternion.Euler(0.0f, this.mRegion.mBornYaw, 0.0f),
                        mainPlayer.GetFirstWuJingeFormationJob(eFormationType.FORMATION_TYPE_OUTDOOR));
                    // Under server real PVP the hero is added to the fighter list of EmBattles
                    // entry 5.
                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        mainPlayer.mCompleteMember.EmBattles[5].AddWJToFighterGuidList(zhurenWuJiang);
                    }
                    zhurenWuJiang.SetBeEnviromentRole();
                    Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, zhurenWuJiang, true);
                    // The hero is set to send and synced immediately once it has joined the team.
                    zhurenWuJiang.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                    zhurenWuJiang.RealPVPsyncComponent.SyncImmdiately();
                    WuJiang[] wjs = new WuJiang[1];
                    wjs[0] = zhurenWuJiang;
                    controller.CreateParkourCamera();
                    controller.zhunbei(zhurenWuJiang);
                    
                    // OutDoorBattleUI receives the one-element array and the region.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorBattleUI>().Open(wjs,mRegion);

                    // The local hero is registered on the minimap as ziji_green; the returned
                    // entry is not used.
                    MapUnitType type = MapUnitType.ziji_green;

                    MapUI.GetInstance().Register(zhurenWuJiang.GetDynamicModel().GetGameObject(), type);

                    this.mPostLevelLoadFinish = 0.9f;
                    yield return null;
                    break;
                }
                // Battlefield: spawns the local hero at a random point on its team's side, then
                // one hero per matched player, split into allies and enemies by team id.
                case PublicEnum.ERegionType.ETR_DuoQi:
                {
                    BattlefieldController controller = new BattlefieldController(this.mRegion);
                    this.battleController = controller;
                    this.battleController.mRegionType = regionType;
                    CurZhenRong = eFormationType.FORMATION_TYPE_BATTLE;
                    Vector3 position = new Vector3();
                    {
                        // id is the local team from EmBattles entry 3; it decides the spawn side
                        // and which matched players count as allies.
                        int id = mainPlayer.mCompleteMember.EmBattles[3].mTeamID;

                        // Here the camera is created before any hero exists.
                        controller.CreateBattleCamera();

                        int random = 0;
                        int randomOther = 0;
                        // Unity's integer Random.Range excludes the maximum, so random is 0 to 3
                        // and randomOther 5 to 8; team 0 spawns at OtherBornPos 0 to 3 and other
                        // teams at 5 to 8.
                        random = UnityEngine.Random.Range(0, 4);
                        randomOther = UnityEngine.Random.Range(5, 9);
                        if (id == 0)
                        {
                            position = this.mRegion.OtherBornPos[random];
                        }
                        else
                        {
                            position = this.mRegion.OtherBornPos[randomOther];
                        }

                        // The local hero is built directly through UnitManager from the BATTLE
                        // formation's first index, with null as the unit info and the player's
                        // guid as owner.
                        WuJiang zhurenWuJiang = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(
                            UnitManager.CreateAWuJiangID(), UnitType.UT_WuJiang,
                            (uint)mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_BATTLE), position, Quaternion.Euler(0.0f, this.mRegion.mBornYaw, 0.0f),
                            mainPlayer.Attribute.mGuid, mainPlayer.GetFirstWuJingeFormationJob(eFormationType.FORMATION_TYPE_BATTLE),
                            false, 1, true, mainPlayer.Attribute.mParentServerid, false, -1, null); 
                        // The hero is added to the fighter list only when the BATTLE formation
                        // exists and the game is in server real PVP.
                        EmBattleInfo info = mainPlayer.GetEmBattle(eFormationType.FORMATION_TYPE_BATTLE);
                        if (info != null && GameManager.GetSingleton().IsServerRealPVP)
                        {
                            info.AddWJToFighterGuidList(zhurenWuJiang);
                        }
                
                        // Sets the static isYourselfRegion flag on BattlefieldController before
                        // the controller receives the hero.
                        BattlefieldController.isYourselfRegion = true;

                        Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, zhurenWuJiang, true);
                        zhurenWuJiang.SetBeEnviromentRole();
                        // The local hero is set to send and synced immediately, then registered on
                        // the minimap as ziji_green.
                        zhurenWuJiang.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        zhurenWuJiang.RealPVPsyncComponent.SyncImmdiately();
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(zhurenWuJiang.GetDynamicModel().GetGameObject(), MapUnitType.ziji_green);

                        WuJiang[] Huangos = new WuJiang[1];
                        Huangos[0] = zhurenWuJiang;

                        // zhunbei receives the local hero before the UI opens with a one-element
                        // array.
                        controller.zhunbei(zhurenWuJiang);
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().Open(Huangos);

                        // Progress 0.9, then one frame passes before the matched players' heroes
                        // are spawned.
                        this.mPostLevelLoadFinish = 0.9f;
                        yield return null;

                        for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; i++)
                        {
                            MatchPlayer player = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i];
                            Vector3 pos = new Vector3();
                            // Matched players draw a new random slot per player from mOtherBornBos
                            // with the same ranges (0 to 3 for team 0, 5 to 8 otherwise), so two
                            // players may land on the same point.
                            if (player.mEnBattle.mTeamID == 0)
                            {
                                random = UnityEngine.Random.Range(0, 4);
                                pos = this.mRegion.mOtherBornBos[random];
                            }
                            else
                            {
                                randomOther = UnityEngine.Random.Range(5, 9);
                                pos = this.mRegion.mOtherBornBos[randomOther];
                            }
                            player.WuJiangData[0].TargetGuid = player.TargetGuid;

                            // Matched heroes face yaw 0 and use the player's first WuJiangData,
                            // whose TargetGuid was set just before.
                            WuJiang mate = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(
                                UnitManager.CreateAWuJiangID(), UnitType.UT_WuJiang,
                                (uint)Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.GetEmBattleFirstWuJingIndex(), pos, Quaternion.Euler(0.0f, 0.0f, 0.0f),
                                player.TargetGuid, Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.GetEmBattleFirstWuJingeFormationJob(),
                                false, 1, true, player.TargetServerID, false, -1, player.WuJiangData[0]);
                            if (GameManager.GetSingleton().IsServerRealPVP)
                            {
                                Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.AddWJToFighterGuidList(mate);
                            }
                            mate.AlwalysShowHeadPanel = true;
                            // The unit's name is copied from the matched player so the head panel
                            // and later lookups show it.
                            mate.Attribute.mName = player.Attribute.mName;
                            // Matched players on the local team id join MAINPLAYER_TEAM and show
                            // as youfang_bule; everyone else joins WUJIANG_TEAM_1 and shows as
                            // difang_red. The name tag colour differs for each group.
                            if (player.mEnBattle.mTeamID == id)
                            {
                                mate._headHp.HeadName.text = string.Format("[00b3d3]{0}[-]", player.Attribute.mName);
                                Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, mate, true);
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(mate.GetDynamicModel().GetGameObject(), MapUnitType.youfang_bule);
                            }
                            else
                            {
                                mate._headHp.HeadName.text = string.Format("[ff0000]{0}[-]", player.Attribute.mName);
                                Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, mate, true);
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Register(mate.GetDynamicModel().GetGameObject(),MapUnitType.difang_red);
                            }
                            
                            // Every matched hero, ally or enemy, receives state (EST_RECEIVE) and
                            // is synced immediately.
                            mate.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                            mate.RealPVPsyncComponent.SyncImmdiately();
                            // Each matched hero is recorded by its ParentPlayerGUID in
                            // DicTeamWuJiang, and DicTeamMapRegeiser is marked true for the same
                            // guid.
                            controller.DicTeamWuJiang.Add(mate.ParentPlayerGUID, mate);
                            controller.DicTeamMapRegeiser.Add(mate.ParentPlayerGUID, true);
                        }
                    }

                    // Resets BattlefieldMatchUI's lastTime to DateTime.MinValue and calls
                    // EnterDuoqi(false) on the waiting UI before the loading text switches to
                    // string 100153.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.lastTime = DateTime.MinValue;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().EnterDuoqi(false);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().ShowProcressText(StrTable.getStr(100153, "Code.txt"));
                }
                break;

                // XiaGu: the local hero and all matched heroes get fixed spawn slots ranked by
                // guid within each team.
                case PublicEnum.ERegionType.ETR_XIAGU:
                {
                    CurZhenRong = eFormationType.FORMATION_TYPE_BATTLE_XIAGU;
                    this.battleController = new XiaGuXianFengController(this.mRegion);
                    this.battleController.mRegionType = regionType;
                    Vector3 position = new Vector3();
                    // yaw starts at 90 but is overwritten by both branches below before use.
                    float yaw = 90;
                    {
                        XiaGuXianFengController controller = (XiaGuXianFengController)this.battleController;
                        // teamId comes from EmBattles entry 8, and index counts same-team matched
                        // players whose guid is smaller than the local guid.
                        int teamId = mainPlayer.mCompleteMember.EmBattles[8].mTeamID;
                        int index = 0;
                        
                        // Team 1 uses OtherBornPos from 0 and other teams from 5. For example, a
                        // local guid of 50 with same-team guids 30 and 70 gives index 1, so a team
                        // 1 player spawns at OtherBornPos[1].
                        if (teamId == 1)
                        {
                            for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; i++)
                            {
                                if (mainPlayer.Attribute.mGuid > Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].TargetGuid && Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.mTeamID == teamId)
                                {
                                    index++;
                                }
                            }
                            position = this.mRegion.OtherBornPos[index];
                            yaw = this.mRegion.OtherBornYaw[index];
                        }
                        else
                        {
                            for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; i++)
                            {
                                if (mainPlayer.Attribute.mGuid > Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].TargetGuid && Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.mTeamID == teamId)
                                {
                                    index++;
                                }
                            }
                            position = this.mRegion.OtherBornPos[5 + index];
                            yaw = this.mRegion.OtherBornYaw[5 + index];
                        }
                        // The local hero is the first of the XIAGU formation, at the ranked spot
                        // and yaw.
                        WuJiang zhurenWuJiang = mainPlayer.CreateWuJiangByIndex(mainPlayer.GetFirstWuJingIndex(eFormationType.FORMATION_TYPE_BATTLE_XIAGU), position, Quaternion.Euler(0.0f, yaw, 0.0f), mainPlayer.GetFirstWuJingeFormationJob(eFormationType.FORMATION_TYPE_BATTLE_XIAGU));
                        if (GameManager.GetSingleton().IsServerRealPVP)
                        {
                            mainPlayer.mCompleteMember.EmBattles[8].AddWJToFighterGuidList(zhurenWuJiang);
                        }
                        Singleton < TeamManager >.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, zhurenWuJiang, true);
                        // The controller's teamWuJiangs list starts with the local hero and then
                        // receives every matched hero.
                        controller.teamWuJiangs.Add(zhurenWuJiang);
                        zhurenWuJiang.SetBeEnviromentRole();
                        // The local hero is set to send and synced immediately.
                        zhurenWuJiang.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_SEND);
                        zhurenWuJiang.RealPVPsyncComponent.SyncImmdiately();
                        WuJiang[] Huangos = new WuJiang[1];
                        Huangos[0] = zhurenWuJiang;
                        // zhunbei receives the local hero before the XiaGu UI opens.
                        controller.zhunbei(zhurenWuJiang);
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengBattleUI>().Open(Huangos);

                        // Progress 0.9, then one frame passes before the minimap entries and
                        // matched heroes are set up.
                        this.mPostLevelLoadFinish = 0.9f;
                        yield return null;

                        // The minimap entry for the local hero is cast directly to MapPlayerUnit
                        // and given the hero's server guid.
                        MapUnitType type = MapUnitType.ziji_green;
                        

                        
                        ((MapPlayerUnit)MapUI.GetInstance().Register(zhurenWuJiang.GetDynamicModel().GetGameObject(), type)).mPlayerGuid = zhurenWuJiang.mGuidFromServer;

                        for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; i++)
                        {
                            MatchPlayer player = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i];
                            Vector3 pos = new Vector3();

                            player.WuJiangData[0].TargetGuid = player.TargetGuid;
                            // A matched player's rank is the number of same-team members with a
                            // smaller guid, counting the local player as well. With guids 30, 50
                            // (local) and 70 on one team, 70 gets index 2 and 30 gets index 0, so
                            // the whole team gets distinct slots 0, 1 and 2 in guid order.
                            index = 0;
                            if (player.mEnBattle.mTeamID == 1)
                            {
                                // The local player is counted only when on the same team as this
                                // matched player; the inner loop never counts the player itself
                                // because its guid is not greater than its own.
                                if (player.TargetGuid > mainPlayer.Attribute.mGuid && teamId == player.mEnBattle.mTeamID)
                                {
                                    index++;
                                }
                                for (int j = 0; j < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; j++)
                                {
                                    if (player.TargetGuid > Singleton<MatchPlayerManager>.GetSingleton().mPlayers[j].TargetGuid && Singleton<MatchPlayerManager>.GetSingleton().mPlayers[j].mEnBattle.mTeamID == player.mEnBattle.mTeamID)
                                    {
                                        index++;
                                    }
                                }
                                pos = this.mRegion.OtherBornPos[index];
                                yaw = this.mRegion.OtherBornYaw[index];
                            }
                            else
                            {
                                if (player.TargetGuid > mainPlayer.Attribute.mGuid && teamId == player.mEnBattle.mTeamID)
                                {
                                    index++;
                                }
                                for (int j = 0; j < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; j++)
                                {
                                    if (player.TargetGuid > Singleton<MatchPlayerManager>.GetSingleton().mPlayers[j].TargetGuid && Singleton<MatchPlayerManager>.GetSingleton().mPlayers[j].mEnBattle.mTeamID == player.mEnBattle.mTeamID)
                                    {
                                        index++;
                                    }
                                }
                                pos = this.mRegion.OtherBornPos[5 + index];
                                yaw = this.mRegion.OtherBornYaw[5 + index];
                            }
                            
                            // Matched heroes are created with a yaw of 0, while the ranked yaw
                            // computed above is stored in yaw but not passed here.
                            WuJiang mate = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(
                               UnitManager.CreateAWuJiangID(), UnitType.UT_WuJiang,
                               (uint)Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.GetEmBattleFirstWuJingIndex(), pos, Quaternion.Euler(0.0f, 0.0f, 0.0f),
                               player.TargetGuid, Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.GetEmBattleFirstWuJingeFormationJob(),
                               false, 1, true, player.TargetServerID, false, -1, player.WuJiangData[0]);
                            if (GameManager.GetSingleton().IsServerRealPVP)
                            {
                                Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i].mEnBattle.AddWJToFighterGuidList(mate);
                            }
                            mate.AlwalysShowHeadPanel = true;
                            mate.Attribute.mName = player.Attribute.mName;
                            // Same-team heroes join MAINPLAYER_TEAM with the ally map type; others
                            // join WUJIANG_TEAM_1 with the enemy type. Both map entries get the
                            // server guid through a direct cast.
                            if (player.mEnBattle.mTeamID == teamId)
                            {
                                mate._headHp.HeadName.text = string.Format("[00b3d3]{0}[-]", player.Attribute.mName);
                                Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, mate, true);
                                type = MapUnitType.youfang_bule;
                                ((MapPlayerUnit)MapUI.GetInstance().Register(mate.GetDynamicModel().GetGameObject(), type)).mPlayerGuid = mate.mGuidFromServer;
                            }
                            else
                            {
                                mate._headHp.HeadName.text = string.Format("[ff0000]{0}[-]", player.Attribute.mName);
                                Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.WUJIANG_TEAM_1, mate, true);
                                type = MapUnitType.difang_red;
                                ((MapPlayerUnit)MapUI.GetInstance().Register(mate.GetDynamicModel().GetGameObject(), type)).mPlayerGuid = mate.mGuidFromServer;
                            }
                            // Every matched hero is set to receive state and synced immediately,
                            // then added to the controller's teamWuJiangs.
                            mate.SetPVPSyncComponent(RealPVPSynchronousComponent.ESynchronousType.EST_RECEIVE);
                            mate.RealPVPsyncComponent.SyncImmdiately();
                            controller.teamWuJiangs.Add(mate);
                        }
                    }

                    // Calls EnterXiaGu(false) on the waiting UI and shows loading string 100153.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().EnterXiaGu(false);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().ShowProcressText(StrTable.getStr(100153, "Code.txt"));
                }
                break;

                // Trials: five heroes from the SHI_LIAN formation in the same layout as a solo
                // dungeon, without the special-hero path.
                case PublicEnum.ERegionType.ETR_SHI_LIAN:
                {
                    // The challenged level passed on is the region id modulo 100000; for example
                    // an id of 4100023 gives 23.
                    ShiLianRedPoint.UpdateAlreadyChallengeLevel((int)regionResId % 100000);
                    CurZhenRong = eFormationType.FORMATION_TYPE_SHI_LIAN;
                    WuJiang[] wj = new WuJiang[5];
                    int[] weiJiangIndex = new int[6];
                    // All five jobs are always read from the SHI_LIAN formation; there is no
                    // free-slot limit here.
                    for (int i = 1; i <= 5; ++i)
                    {
                        int weiJiangID = mainPlayer.GetEmWuJiang(eFormationType.FORMATION_TYPE_SHI_LIAN, (eFormationJob)i);
                        weiJiangIndex[i] = weiJiangID;
                    }
                    Vector3[] pos = new Vector3[3];
                    float[] angle = new float[3];
                    // Spawn positions follow the solo dungeon rules: fixed OtherBornPos entries
                    // with the JJC camera when at least three exist, otherwise random pioneer
                    // spots around the born point.
                    if (PridaTec.Region.UseJJCCamera)
                    {
                        if (this.mRegion.OtherBornPos.Count < 3)
                        {
                            pos[0] = this.mRegion.mBornBos;
                            if (weiJiangIndex[2] != 0)
                            {
                                CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pos[1],
                                    Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                    Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                            }
                            if (weiJiangIndex[3] != 0)
                            {
                                CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pos[2],
                                    Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                    Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                            }
                            angle[0] = angle[1] = angle[2] = this.mRegion.mBornYaw;
                            UnityEngine.Debug.LogError("缺少OtherBornPos配置");
                        }
                        else
                        {
                            pos[0] = this.mRegion.OtherBornPos[0];
                            pos[1] = this.mRegion.OtherBornPos[1];
                            pos[2] = this.mRegion.OtherBornPos[2];
                            angle[0] = this.mRegion.OtherBornYaw[0];
                            angle[1] = this.mRegion.OtherBornYaw[1];
                            angle[2] = this.mRegion.OtherBornYaw[2];
                        }
                    }
                    else
                    {
                        pos[0] = this.mRegion.mBornBos;
                        if (weiJiangIndex[2] != 0)
                        {
                            CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pos[1],
                                Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                        }

                        if (weiJiangIndex[3] != 0)
                        {
                            CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pos[2],
                                Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                        }
                        angle[0] = angle[1] = angle[2] = this.mRegion.mBornYaw;
                    }
                    // All five heroes are created through CreateWuJiangByIndex, backups at pos[0]
                    // with identity rotation.
                    wj[0] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[1], pos[0], Quaternion.Euler(0.0f, angle[0], 0.0f), eFormationJob.EFJ_MainCommander);
                    wj[1] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[2], pos[1], Quaternion.Euler(0.0f, angle[1], 0.0f), eFormationJob.EFJ_PioneerCommander_1);
                    wj[2] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[3], pos[2], Quaternion.Euler(0.0f, angle[2], 0.0f), eFormationJob.EFJ_PioneerCommander_2);
                    wj[3] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[4], pos[0], Quaternion.identity, eFormationJob.EFJ_BackUp_1);
                    wj[4] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[5], pos[0], Quaternion.identity, eFormationJob.EFJ_BackUp_2);
                    // Passed by ref as in the dungeon case; the code below reads the array after
                    // this call.
                    ValidWJOnFightWJList(ref wj);

                    wj[0].SetBeEnviromentRole();
                    Singleton < TeamManager >.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[0], false);
                    if (wj[1] != null) Singleton < TeamManager >.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[1], true);
                    if (wj[2] != null) Singleton < TeamManager >.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[2], true);
                    // Pioneer colliders are passed to InvalidDynamicWall, and backups are
                    // deactivated before joining the team.
                    if (wj[1] != null)
                    {
                        this.mRegion.InvalidDynamicWall(wj[1].GetDynamicModel().GetGameObject().GetComponent<Collider>());
                    }
                    if (wj[2] != null)
                    {
                        this.mRegion.InvalidDynamicWall(wj[2].GetDynamicModel().GetGameObject().GetComponent<Collider>());
                    }
                    if (wj[3] != null)
                    {
                        wj[3].SetActive(false);
                        Singleton < TeamManager >.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[3], true);
                    }
                    if (wj[4] != null)
                    {
                        wj[4].SetActive(false);
                        Singleton < TeamManager >.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[4], true);
                    }

                    // Under server real PVP all five slots go to the SHI_LIAN formation's fighter
                    // list by position.
                    EmBattleInfo teamDatasource = mainPlayer.GetEmBattle(eFormationType.FORMATION_TYPE_SHI_LIAN);
                    if (teamDatasource != null && GameManager.GetSingleton().IsServerRealPVP)
                    {
                        for (int i = 0; i < 5; i++)
                        {
                            teamDatasource.AddWJToFighterGuidList(wj[i]);
                        }
                    }
                    // Progress 0.7; after one frame a solo BattleController is built and the PVE
                    // UI chosen by UseYaoGan opens.
                    this.mPostLevelLoadFinish = 0.7f;
                    yield return null;
                    this.battleController = new BattleController(this.mRegion, wj, false);
                    this.battleController.mRegionType = regionType;
                    if (PridaTec.Region.UseYaoGan)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattleUI>().Open(this.battleController.myWuJiang, regionResId);
                    }
                    else
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattle2UI>().Open(this.battleController.myWuJiang, regionResId);
                    }
                    // Only wj[0] has collision with its team switched off here.
                    Singleton<TeamManager>.GetSingleton().SetCollisionWithTeam(wj[0], false);
                    // Progress 0.9; after one frame the loading text is cleared.
                    this.mPostLevelLoadFinish = 0.9f;
                    yield return null;
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().ShowProcressText("");
                    break;
                }
                // New-user dungeon: builds a solo party like the normal dungeon, then posts
                // EN_MapLoadFinish.
                case PublicEnum.ERegionType.ERT_NEWUSER_FB:
                {
                    mNeedCloseLoadingUI = 1;//新手剧情不需要等动画结束大厅加载完成则关闭
                    // Clearing firstEnterGame makes the next main city entry open the top bar and
                    // main UI and set mNeedCloseLoadingUI; isplayChat makes that entry play the
                    // interaction chat once.
                    firstEnterGame = false;
                    isplayChat = true;

                    WuJiang[] wj = new WuJiang[5];
                    List<WuJiang> teamWuJiangs = new List<WuJiang>();
                    {
                        // isTeam is computed as in the dungeon case, but only the solo branch
                        // spawns heroes here.
                        bool isTeam = Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)regionResId);
                        if (!isTeam)
                        {
                            CurZhenRong = eFormationType.FORMATION_TYPE_NORMAL;
                            int[] weiJiangIndex = new int[6];
                            int[] weiJiangStar = new int[6];
                            RegionPropertyCfg regionPropertyCfg = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(regionResId);
                            // Free-slot count and special lists are read per selected difficulty,
                            // as in the normal dungeon.
                            int freeEmbattleCount = (int)regionPropertyCfg.mFreeEmbattleCountLimit[(int)ChapterGuanKaControl.mCurSelectNanDu];
                            List<int> weiJiangIDs = regionPropertyCfg.mSpecialEmbattleWJID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                            List<int> weiJiangStars = regionPropertyCfg.mSpecialEmbattleWJStar[(int)ChapterGuanKaControl.mCurSelectNanDu];

                            if (weiJiangIDs.Count == 0)
                            {
                                for (int i = 1; i <= freeEmbattleCount; i++)
                                {
                                    int weiJiangID = mainPlayer.GetEmWuJiang(eFormationType.FORMATION_TYPE_NORMAL, (eFormationJob)i);
                                    weiJiangIndex[i] = weiJiangID;
                                }
                            }
                            else
                            {
                                for (int i = 0; i < weiJiangIDs.Count; i++)
                                {
                                    weiJiangIndex[i + 1] = weiJiangIDs[i];
                                    weiJiangStar[i + 1] = weiJiangStars[i];
                                }
                            }
                            Vector3[] pos = new Vector3[3];
                            float[] angle = new float[3];
                            // Same position rules as the normal dungeon: fixed OtherBornPos
                            // entries with the JJC camera, random pioneer spots otherwise.
                            if (PridaTec.Region.UseJJCCamera)
                            {
                                if (this.mRegion.OtherBornPos.Count < 3)
                                {
                                    pos[0] = this.mRegion.mBornBos;
                                    if (weiJiangIndex[2] != 0)
                                    {
                                        CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pos[1],
                                            Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                            Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                                    }
                                    if (weiJiangIndex[3] != 0)
                                    {
                                        CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pos[2],
                                            Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                            Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                                    }
                                    angle[0] = angle[1] = angle[2] = this.mRegion.mBornYaw;
                                    UnityEngine.Debug.LogError("缺少OtherBornPos配置");
                                }
                                else
                                {
                                    pos[0] = this.mRegion.OtherBornPos[0];
                                    pos[1] = this.mRegion.OtherBornPos[1];
                                    pos[2] = this.mRegion.OtherBornPos[2];
                                    angle[0] = this.mRegion.OtherBornYaw[0];
                                    angle[1] = this.mRegion.OtherBornYaw[1];
                                    angle[2] = this.mRegion.OtherBornYaw[2];
                                }
                            }
                            else
                            {
                                pos[0] = this.mRegion.mBornBos;
                                if (weiJiangIndex[2] != 0)
                                {
                                    CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pos[1],
                                        Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                        Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                                }

                                if (weiJiangIndex[3] != 0)
                                {
                                    CommonUtils.GetAroundRandomPos(this.mRegion.mBornBos, this.mRegion.mBornBos, ref pos[2],
                                        Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMinDist,
                                        Singleton<GlobalSetup>.GetSingleton().pioneerSetup.FollowMaxDist, 0.0f);
                                }
                                angle[0] = angle[1] = angle[2] = this.mRegion.mBornYaw;
                            }

                            if (weiJiangIDs.Count == 0)
                            {
                                // In the formation path the main commander is created from index 1
                                // directly, while the normal dungeon passes weiJiangIndex[1].
                                wj[0] = mainPlayer.CreateWuJiangByIndex(1, pos[0], Quaternion.Euler(0.0f, angle[0], 0.0f), eFormationJob.EFJ_MainCommander);
                            }
                            else
                            {
                                WuJiangInfo info = new WuJiangInfo((uint)weiJiangIndex[1]);
                                info.mIsLocal = false;
                                info.Stars = weiJiangStar[1];
                                wj[0] = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                                    UnitType.UT_WuJiang, (uint)weiJiangIndex[1], pos[0], Quaternion.Euler(0.0f, angle[0], 0.0f), mainPlayer.Attribute.mGuid, eFormationJob.EFJ_MainCommander,
                                    false, 1, true, mainPlayer.Attribute.mParentServerid, false, -1, info);
                                wj[0].WuJiangInfo.TargetGuid = mainPlayer.Attribute.mGuid;
                            }

                            if (weiJiangIDs.Count == 0)
                            {
                                wj[1] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[2], pos[1], Quaternion.Euler(0.0f, angle[1], 0.0f), eFormationJob.EFJ_PioneerCommander_1);
                            }
                            else
                            {
                                if (weiJiangIndex[2] != 0)
                                {
                                    WuJiangInfo info = new WuJiangInfo((uint)weiJiangIndex[2]);
                                    info.mIsLocal = false;
                                    info.Stars = weiJiangStar[2];
                                    wj[1] = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                                        UnitType.UT_WuJiang, (uint)weiJiangIndex[2], pos[1], Quaternion.Euler(0.0f, angle[1], 0.0f), mainPlayer.Attribute.mGuid, eFormationJob.EFJ_PioneerCommander_1,
                                        false, 1, true, mainPlayer.Attribute.mParentServerid, false, -1, info);
                                    wj[1].WuJiangInfo.TargetGuid = mainPlayer.Attribute.mGuid;
                                    // In this case special pioneers and backups are deactivated
                                    // right after creation; the normal dungeon leaves its special
                                    // pioneers active.
                                    wj[1].SetActive(false);
                                }
                            }

                            if (weiJiangIDs.Count == 0)
                            {
                                wj[2] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[3], pos[2], Quaternion.Euler(0.0f, angle[2], 0.0f), eFormationJob.EFJ_PioneerCommander_2);
                            }
                            else
                            {
                                if (weiJiangIndex[3] != 0)
                                {
                                    WuJiangInfo info = new WuJiangInfo((uint)weiJiangIndex[3]);
                                    info.mIsLocal = false;
                                    info.Stars = weiJiangStar[3];
                                    wj[2] = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                                        UnitType.UT_WuJiang, (uint)weiJiangIndex[3], pos[2], Quaternion.Euler(0.0f, angle[2], 0.0f), mainPlayer.Attribute.mGuid, eFormationJob.EFJ_PioneerCommander_2,
                                        false, 1, true, mainPlayer.Attribute.mParentServerid, false, -1, info);
                                    wj[2].WuJiangInfo.TargetGuid = mainPlayer.Attribute.mGuid;
                                    wj[2].SetActive(false);
                                }
                            }

                            if (weiJiangIDs.Count == 0)
                            {
                                wj[3] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[4], pos[0], Quaternion.identity, eFormationJob.EFJ_BackUp_1);
                            }
                            else
                            {
                                if (weiJiangIndex[4] != 0)
                                {
                                    WuJiangInfo info = new WuJiangInfo((uint)weiJiangIndex[4]);
                                    info.mIsLocal = false;
                                    info.Stars = weiJiangStar[4];
                                    wj[3] = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                                        UnitType.UT_WuJiang, (uint)weiJiangIndex[4], wj[0].GetPosition(), Quaternion.identity, mainPlayer.Attribute.mGuid, eFormationJob.EFJ_BackUp_1,
                                        false, 1, true, mainPlayer.Attribute.mParentServerid, false, -1, info);
                                    wj[3].WuJiangInfo.TargetGuid = mainPlayer.Attribute.mGuid;
                                    wj[3].SetActive(false);
                                }
                            }

                            if (weiJiangIDs.Count == 0)
                            {
                                wj[4] = mainPlayer.CreateWuJiangByIndex(weiJiangIndex[5], pos[0], Quaternion.identity, eFormationJob.EFJ_BackUp_2);
                            }
                            else
                            {
                                if (weiJiangIndex[5] != 0)
                                {
                                    WuJiangInfo info = new WuJiangInfo((uint)weiJiangIndex[5]);
                                    info.mIsLocal = false;
                                    info.Stars = weiJiangStar[5];
                                    wj[4] = (WuJiang)Singleton<UnitManager>.GetSingleton().CreateUnit(UnitManager.CreateAWuJiangID(),
                                        UnitType.UT_WuJiang, (uint)weiJiangIndex[5], wj[0].GetPosition(), Quaternion.identity, mainPlayer.Attribute.mGuid, eFormationJob.EFJ_BackUp_2,
                                        false, 1, true, mainPlayer.Attribute.mParentServerid, false, -1, info);
                                    wj[4].WuJiangInfo.TargetGuid = mainPlayer.Attribute.mGuid;
                                    wj[4].SetActive(false);
                                }
                            }

                            // The array may be changed through ref; everything below reads it
                            // afterwards.
                            ValidWJOnFightWJList(ref wj);

                            wj[0].SetBeEnviromentRole();
                            Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[0], false);
                            if (wj[1] != null) Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[1], true);
                            if (wj[2] != null) Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[2], true);
                            if (wj[3] != null)
                            {
                                wj[3].SetActive(false);
                                Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[3], true);
                            }
                            if (wj[4] != null)
                            {
                                wj[4].SetActive(false);
                                Singleton<TeamManager>.GetSingleton().AddToTeam(UNIT_TEAM.MAINPLAYER_TEAM, wj[4], true);
                            }

                            // Under server real PVP all five slots go to the normal formation's
                            // fighter list by position.
                            EmBattleInfo teamDatasource = mainPlayer.GetEmBattle(eFormationType.FORMATION_TYPE_NORMAL);
                            if (teamDatasource != null && GameManager.GetSingleton().IsServerRealPVP)
                            {
                                for (int i = 0; i < 5; i++)
                                {
                                    teamDatasource.AddWJToFighterGuidList(wj[i]);
                                }
                            }
                            this.mPostLevelLoadFinish = 0.7f;
                            yield return null;
                        }
                        // The controller is built with isTeam, but only the solo branch opens a
                        // PVE UI.
                        this.battleController = new BattleController(this.mRegion, wj, isTeam);
                        this.battleController.mRegionType = regionType;
                        if (!isTeam)
                        {
                            if (PridaTec.Region.UseYaoGan)
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattleUI>().Open(this.battleController.myWuJiang, regionResId);
                            }
                            else
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattle2UI>().Open(this.battleController.myWuJiang, regionResId);
                            }
                        }
                        // teamWuJiangs is never filled in this case, so only wj[0]'s team
                        // collision is changed in practice.
                        Singleton<TeamManager>.GetSingleton().SetCollisionWithTeam(wj[0], false);
                        for (int i = 0; i < teamWuJiangs.Count; i++)
                        {
                            Singleton<TeamManager>.GetSingleton().SetCollisionWithTeam(teamWuJiangs[i], false);
                        }
                        this.mPostLevelLoadFinish = 0.9f;
                        yield return null;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().ShowProcressText(isTeam ? StrTable.getStr(100151, "Code.txt") : "");
                    }
                    // EN_MapLoadFinish is posted only from this case; it is the same event that
                    // removes the level-load-finish delegate registered after the switch.
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MapLoadFinish);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    break;
                }
            }

            // Reset after the switch so the value only affects the arena tutorial check made
            // during this load.
            API_Region.BackToDatingInNormalFB = false;

            // Online arena uses the tutorial stage's ratio while in tutorial mode and the current
            // stage's ratio otherwise; every other region uses FightCfg's value. The chosen ratio
            // is also kept as the original ratio.
            if (PublicEnum.ERegionType.ERT_ARENA == regionType)
            {
                if (mainPlayer.mCompleteMember.mArenaInfo.IsJiaoXue)
                {
                    mainPlayer.mEnergyIncRatio = Singleton<ArenaGuidePropertyMgr>.GetSingleton().GetPropertyByGuanKaId(mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId).mEnergyIncRatio;
                }
                else
                {
                    mainPlayer.mEnergyIncRatio = Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageById(mainPlayer.mCompleteMember.mArenaInfo.mCurStage).mEnergyIncRatio;
                }
            }
            else
            {
                mainPlayer.mEnergyIncRatio = Singleton<FightCfg>.GetSingleton().mEnergyIncRatio;
            }
            mainPlayer.mOrigEnergyIncRatio = mainPlayer.mEnergyIncRatio;

            if (mainPlayer != null)
            {
                // Energy is reset after the ratio is chosen, so the reset sees the new ratio.
                mainPlayer.ResetEnergy();
            }
            
            // Passive skills are initialised once all units of the region have been created by the
            // switch.
            Singleton<UnitManager>.GetSingleton().InitSkillBeiDong();

            // Ends the window opened at the start, once all controllers and units are in place.
            GameManager.GetSingleton().mIsReadyController = false;

            // The delegate is registered only outside movie regions and only when none is
            // registered yet (-1 means none). It sends CCMsgChangeRegion with the region id read
            // when it runs; on EN_MapLoadFinish it unregisters itself and resets the id to -1, so
            // the next load can register again.
            if (regionType != PublicEnum.ERegionType.ERT_Movie && this.mNET_CCMsgLevelLoadFinishID == -1)
            {
                this.mNET_CCMsgLevelLoadFinishID = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(delegate
                {
                    CCMsgChangeRegion r = new CCMsgChangeRegion();
                    r.region_res_id = (int)regionResId;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgLevelLoadFinish, r, ENetSession.ENS_C2S);
                }, delegate (Event _evt)
                {
                    Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(this.mNET_CCMsgLevelLoadFinishID);
                    this.mNET_CCMsgLevelLoadFinishID = -1;
                    return true;
                }, EEventName.EN_MapLoadFinish);
            }
            if (regionType == PublicEnum.ERegionType.ERT_MainCity)
            {
                // In the main city the main player is displaced by 0.001 on x; in every other
                // region activity time callbacks are unregistered.
                mainPlayer.MoveDisplace(new Vector3(0.001f, 0.0f, 0.0f));
            }
            else
            {
                Singleton<ActivityManager>.GetSingleton().UnregisterActivityTimeInvoke();
            }

            // Movie playback starts only after the energy, skill and network setup above.
            if (regionType == PublicEnum.ERegionType.ERT_Movie)
            {
                (this.battleController as MovieController).Enter();
            }

            // A missing main player is only logged; execution continues.
            if (mainPlayer == null)
            {
                UnityEngine.Debug.LogException(new System.Exception("mark : this is impossible!!!"));
            }
            // Progress reaches 1 before the region-entered event is sent.
            this.mPostLevelLoadFinish = 1f;

            // EN_ENTER_WHAT_CHANGJING carries the region type under the key "type" and is sent
            // after all setup, including the movie's Enter.
            Event evtEnterRegion = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ENTER_WHAT_CHANGJING);
            evtEnterRegion.AddParam("type", regionType);
            Singleton<EventManager>.GetSingleton().SendEvent(evtEnterRegion);

            yield return null;//延迟一帧,确保GameManager.GetSingleton().mState的更新

            // mCoroutine is cleared only after the final frame has passed, so it stays set for the
            // whole run.
            this.mCoroutine = null;
            yield break;
        }
    }
}
