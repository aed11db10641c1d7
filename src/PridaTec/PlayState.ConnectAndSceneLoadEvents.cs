/*
 * Handles the PlayState's network-connect and scene-load events by branching on the event name. On
 * a connect success it marks the network as initialised, clears queued sends and sends the
 * handshake or reconnect message that fits the server type and the pending flags. On scene-load
 * begin it stops and unloads sound, trigger, camera and input state from the old scene. On
 * scene-load finish it posts a follow-up event, and when that event comes back it builds the new
 * Region, sets the real-time flags by region type, and places the monsters from server data. It
 * then gathers the model, particle and sound names for that region type, queues them for
 * preloading and starts the loading coroutines that end in waitLoadCompleted. A final
 * all-load-finish event starts the level coroutine, whose handle is kept in mCoroutine.
 */
using NetProto;
using ProtoBuf;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PridaTec
{
    public partial class PlayState : IGameState
    {
        /// <summary>
        /// Dispatches on evt.GetName(); each branch reads and writes PlayState fields such as
        /// regionResId, regionSvrDynID, mainPlayer, mRegion and mCurAllMonsters. It returns true
        /// only on the early exit for a zero magic_num. Every other path, including events that
        /// match no branch, falls through to return false.
        /// </summary>
        public bool OnEvent(Event evt)
        {
            // Connect-success branch: the steps below run in a set order, so the first-connect
            // message for a server type is sent before any reconnect message built from the same
            // connect event.
            if (evt.GetName() == EEventName.EN_NET_CONNECT_SUCCESS)
            {
                // A zero MainPlayer.magic_num skips all handshake sending: the game state manager
                // enters its default state and the handler returns true at once, so IsInitWithSvr
                // and the send cache are left untouched.
                if (MainPlayer.magic_num == 0)
                {
                    Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
                    return true;
                }

                // The network is flagged as initialised and any queued outgoing messages are
                // dropped before this handler sends its own handshake, so nothing queued before
                // the reconnect goes out after it.
                Singleton<NetworkManager>.GetSingleton().IsInitWithSvr = true;
                Singleton<NetworkManager>.GetSingleton().ClearSendCache();
                // The server type is read from the event parameter bag; every later branch in this
                // block compares against this value.
                uint connectServerType = (uint)evt.GetParam("ConnectServerType");
                // A main-server connect resets isInitWithFightServer, so the next fight-server
                // connect sends the enter-fight-region request again.
                if (connectServerType == (uint)EConnectServerType.ECST_Main)
                {
                    isInitWithFightServer = false;

                    // One-shot flag: it is cleared before the message is built, so a later main
                    // connect does not send the return-from-fight message again unless other code
                    // sets the flag once more.
                    if (isConnectRSBackFromFightServer)
                    {
                        isConnectRSBackFromFightServer = false;
                        // The return-from-fight message takes the account and SDK id from the
                        // LoginSystem UI module and the current magic_num.
                        CCMsgConnectRSBackFromFightServer pNet = new CCMsgConnectRSBackFromFightServer();
                        pNet.account = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().UserAccount;
                        pNet.sdkNo = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().SdkId;
                        pNet.magic_num = MainPlayer.magic_num;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgConnectRSBackFromFightServer, pNet, ENetSession.ENS_C2S);
                    }
                }
                else if (connectServerType == (uint)EConnectServerType.ECST_FIGHT && !isInitWithFightServer)
                {
                    // Reached only for a fight-server connect while isInitWithFightServer is
                    // false. Setting it to true first means repeated fight connects send the enter
                    // request only once until a main-server connect resets the flag.
                    isInitWithFightServer = true;
                    CCMsgQuestEnterFightRegion pQuest = new CCMsgQuestEnterFightRegion();
                    // regionSvrDynID is stored as an unsigned value and is cast to int for the
                    // message field.
                    pQuest.regionID = (int)regionSvrDynID;
                    // The player's GUID from mainPlayer.Attribute goes into the request;
                    // mainPlayer is not null-checked on this path.
                    pQuest.playerGuid = mainPlayer.Attribute.mGuid;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQuestEnterFightRegion, pQuest, ENetSession.ENS_C2S);
                }

                // The reconnect flag is separate from the branches above and is read after them,
                // so on one connect the handler can send both a first-connect message and a
                // reconnect message. The flag is cleared at once, so only one reconnect message
                // goes out per request.
                if (Singleton<NetworkManager>.GetSingleton().IsNeedSendReconnctMsg)
                {
                    Singleton<NetworkManager>.GetSingleton().IsNeedSendReconnctMsg = false;
                    // The main server gets CCMsgReConnect with account, SDK id, magic_num and the
                    // region resource id. Every other server type falls to the fight-server
                    // message in the else branch.
                    if (connectServerType == (uint)EConnectServerType.ECST_Main)
                    {
                        CCMsgReConnect pReconnectMsg = new CCMsgReConnect();
                        pReconnectMsg.account = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().UserAccount;
                        pReconnectMsg.sdkNo = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().SdkId;
                        pReconnectMsg.magic_num = MainPlayer.magic_num;
                        // The magic_num sent to the main server is logged at warning level with
                        // the "rs" tag; the fight branch below logs it with the "fs" tag.
                        Debug.LogWarning(string.Format("magic_num rs : {0}", MainPlayer.magic_num));

                        // resId starts at 0 and is then overwritten by regionResId, so the message
                        // always carries the current region resource id, cast to int.
                        uint resId = 0;
                        resId = regionResId;

                        pReconnectMsg.regionResID = (int)resId;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgReConnect, pReconnectMsg, ENetSession.ENS_C2S);
                    }
                    else
                    {
                        // The fight-server reconnect names the dynamic region id and player GUID,
                        // like the enter-fight request above, and also carries magic_num.
                        CCMsgReConnectFightServer pReconnectMsg = new CCMsgReConnectFightServer();
                        pReconnectMsg.regionID = (int)regionSvrDynID;
                        pReconnectMsg.playerGuid = mainPlayer.Attribute.mGuid;
                        pReconnectMsg.magic_num = MainPlayer.magic_num;
                        Debug.LogWarning(string.Format("magic_num fs : {0}", MainPlayer.magic_num));
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgReConnect, pReconnectMsg, ENetSession.ENS_C2S);
                    }
                }
            }
            else if (evt.GetName() == EEventName.EN_UNITY_SCENE_LOAD_BEGIN)
            {
                // Scene-load-begin branch: tears down per-scene state before the new scene loads.
                // It first calls the game state manager's default-state hook and clears the
                // fake-active GameObjects tracked by CommonUtils.
                Singleton<GameStateManager>.GetSingleton().HookEnterDefaultState();
                CommonUtils.ClearFakeActiveGameObjects();
                // Sound teardown order: preloaded sounds are unloaded, SoundManager gets one
                // update with the unscaled frame time, then all audio clips are unloaded and the
                // role voice is stopped with a true argument.
                Singleton<SoundPreLoadManager>.GetSingleton().UnloadPreSound();
                Singleton<SoundManager>.GetSingleton().Update(Time.unscaledDeltaTime);
                SoundManager.UnLoadAllAudioClips();
                Singleton<RoleVoiceManager>.GetSingleton().StopWuJiangVoice(true);
                Singleton<UISoundManager>.GetSingleton().ClearUISoundAsset();
                // Static trigger environment data on Region is cleared here, and the camera's
                // reset setup is ended, before the next scene builds its own.
                Region.ClearTriggerEnviroment();
                Singleton<CameraManager>.GetSingleton().EndResetCameraSetup();
                // mainPlayer can be null at this point, so its max-energy reset is guarded; the
                // joystick is likewise guarded because InputManager may not have one.
                if (mainPlayer != null)
                {
                    mainPlayer.ResetMaxEnergy();
                }
                if (Singleton<InputManager>.GetSingleton().mJoyStick != null)
                {
                    Singleton<InputManager>.GetSingleton().mJoyStick.Reset();
                }
                // Pending red-point state changes are dropped so they are not applied against the
                // new scene, and GuideUI's static TiaoGuoYinDaoStateBeError flag is set to true.
                Singleton<RedPointSystem>.GetSingleton().ClearCacheChangeStateQueue();
                GuideUI.TiaoGuoYinDaoStateBeError = true;
            }
            else if (evt.GetName() == EEventName.EN_UNITY_SCENE_LOAD_FINISH)
            {
                // Scene-load-finish is not handled inline: a new
                // EN_UNITY_SCENE_LOAD_FINISH_NextFrame event is created and posted to
                // eventReceiver, and all setup for the new scene runs when that event comes back
                // through this method.
                Event pNextFrameEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNITY_SCENE_LOAD_FINISH_NextFrame);
                Singleton<EventManager>.GetSingleton().PostEvent(pNextFrameEvent, eventReceiver);
            }
            else if (evt.GetName() == EEventName.EN_UNITY_SCENE_LOAD_FINISH_NextFrame)
            {
                // Next-frame branch: first resets static and singleton state left by the previous
                // level, starting with special monster buffs and the arena teaching data of the
                // player's complete member (checked for null).
                API_MainPlayer.ClearSpecialMonsterBuff();
                if (mainPlayer != null && mainPlayer.mCompleteMember != null)
                {
                    mainPlayer.mCompleteMember.mArenaInfo.DoJiaoXueData();
                }

                // Unit.mTriggerMark is reset to zero, and the static UI and skill flags on the
                // following lines are set back to fixed values, so each level starts from the same
                // baseline.
                Unit.mTriggerMark = 0;

                JinjiePintuUI.KillFaZhenRot = false;

                GongLueZuShengJiUI.mDisable = false;

                NGUITools.mOptimalRebuild = false;

                Skill.mNeedPostEN_SkillCollisionTargetForAllTarget = false;

                // The string table is cleared each load; anything that reads StrTable afterwards
                // sees it empty until it is filled again.
                StrTable.Clear();

                // Navmesh-obstacle units and pre-instanced UI items from the last level are
                // cleared before the background effect is set up again.
                Singleton<UnitManager>.GetSingleton().ClearNavMeshObstacleUnit();

                Singleton<UIPoolManager>.GetSingleton().ClearPreInstanceUIItem();
                // The background effect is initialised and then enabled, and any time-control,
                // gray and death scene effects still running are closed.
                Singleton<SceneEffectManager>.GetSingleton().InitBackGroudEffect();
                Singleton<SceneEffectManager>.GetSingleton().EnableBackGroundEffect(true);
                Singleton<SceneEffectManager>.GetSingleton().CloseAllTimeControl();
                Singleton<SceneEffectManager>.GetSingleton().CloseAllGrayEffect();
                Singleton<SceneEffectManager>.GetSingleton().CloseDeathSceneEffect();
                // Passive skill updates are turned back on, and the camera goes back to following
                // the time scale.
                Singleton<SkillBeiDongManager>.GetSingleton().UpdateBeiDongSkillEnable = true;
                Singleton<CameraManager>.GetSingleton().mIngoreTimeScale = false;

                // When an EasyTouch object exists, its touch layers are limited to the mask
                // LayerMask.GetMask builds from the "NGUI_2D" layer name.
                if (null != Singleton<InputManager>.GetSingleton().mEasyTouch)
                {
                    Singleton<InputManager>.GetSingleton().mEasyTouch.GetComponent<EasyTouch>().nGUILayers = LayerMask.GetMask("NGUI_2D");
                }


                // UIDrawCall.ReleaseInactive frees inactive UI draw calls, and the joystick's
                // dead-texture hiding flag is reset to false.
                UIDrawCall.ReleaseInactive();

                EasyJoystick.mHideDeadTexture = false;

                //过关都会关闭粒子优化模式
                FxEffectManager.mIsOptimizaParticle = false;

                //清除附身武将的已有随机武将ID
                Singleton<UIModulesManager>.GetSingleton().WuJiangContainerSystem.mPersistenLogicMember.mSpecifiedWuJiangID = uint.MaxValue;
                // mSpecifiedWuJiangContainsTime is set to 1 along with the uint.MaxValue id set on
                // the line above; both live on the persistent logic member of the WuJiang
                // container system.
                Singleton<UIModulesManager>.GetSingleton().WuJiangContainerSystem.mPersistenLogicMember.mSpecifiedWuJiangContainsTime = 1;

                //由于新UI框架方式 每次进入关卡重新加载UI所需Atlas和Texture
                CommonUtils.UnLoadAllAtlas();
                // UI textures are unloaded along with the atlases, as the comment above describes
                // for the new UI framework.
                CommonUtils.UnLoadAllUITexture();

                // UnitManager is updated once with a zero time step before the new Region is
                // built.
                Singleton<UnitManager>.GetSingleton().Update(0);

                // The chapter control is synced with the current and previous region resource ids
                // and the return-to-main-city flag before the Region is constructed, because the
                // difficulty it holds is read below.
                ChapterGuanKaControl.SynSelectedValue(regionResId, preRegionResId, mReturnMainCity);
                // A new Region is created for every load from regionResId, but it is not
                // initialised until mRegion.init below, after the difficulty has been decided.
                mRegion = new Region(regionResId);

                // IsRealTimeTeam is reset to false before the switch; only the team-FB and XIAGU
                // cases set it back to true.
                Region.IsRealTimeTeam = false;
                // The region type found here drives the real-time switch, the difficulty override,
                // the model-collection switch and the main-city checks further down.
                PublicEnum.ERegionType rtype = Region.getRegionType(regionResId);

                // Touch input is enabled for every region type.
                Singleton<InputManager>.GetSingleton().mEasyTouchEnable = true;
                if (null != mainPlayer)
                {
                    // Sets GameManager.IsServerRealPVP by region type, only when mainPlayer
                    // exists. Types not listed, and a main city with an empty slot, keep whatever
                    // value the flag had before. Clearing mCurAllMonsters here stops the
                    // monster-placement loop further down for those regions.
                    switch (rtype)
                    {
                        case PublicEnum.ERegionType.ERT_MainCity:
                            // When the first formation's slot 1 is 0, this case changes nothing:
                            // IsServerRealPVP and mCurAllMonsters keep their earlier values.
                            if (0 == mainPlayer.mCompleteMember.EmBattles[0].mEmWuJiang[1])
                            {
                            }
                            else
                            {
                                GameManager.GetSingleton().IsServerRealPVP = false;
                                mCurAllMonsters = null;
                            }
                            break;

                        case PublicEnum.ERegionType.ERT_Movie:
                            GameManager.GetSingleton().IsServerRealPVP = false;
                            mCurAllMonsters = null;
                            break;

                        case PublicEnum.ERegionType.ERT_FB:
                        case PublicEnum.ERegionType.ERT_FB_2:
                        case PublicEnum.ERegionType.ERT_FB_3:
                        case PublicEnum.ERegionType.ERT_FB_4:
                        case PublicEnum.ERegionType.ERT_FB_5:
                        case PublicEnum.ERegionType.ERT_FB_6:
                            {
                                // All six FB types are treated the same: they turn on server
                                // real-time PVP and real-time team mode only when RelicCfgManager
                                // lists the region id as a team FB. Otherwise both flags stay as
                                // they were.
                                if (Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)regionResId))
                                {
                                    GameManager.GetSingleton().IsServerRealPVP = true;
                                    Region.IsRealTimeTeam = true;
                                }
                            }
                            break;

                        case PublicEnum.ERegionType.ERT_RealTime_QIE_CUO:
                        case PublicEnum.ERegionType.ERT_DAZHUANG:
                        case PublicEnum.ERegionType.ERT_ZHAOCHA:
                        case PublicEnum.ERegionType.ERT_PAOKU:
                        case PublicEnum.ERegionType.ETR_OUTDOOR:
                        case PublicEnum.ERegionType.ETR_DuoQi:
                        case PublicEnum.ERegionType.ETR_SHI_LIAN:
                            {
                                // These region types always run as server real-time PVP, but
                                // unlike XIAGU they leave IsRealTimeTeam false.
                                GameManager.GetSingleton().IsServerRealPVP = true;
                            }
                            break;
                        case PublicEnum.ERegionType.ETR_XIAGU:
                            // XIAGU sets both real-time flags.
                            GameManager.GetSingleton().IsServerRealPVP = true;
                            Region.IsRealTimeTeam = true;
                            break;
                        default:
                            break;
                    }
                }

                // Forces NORMAL difficulty for every region type except a plain ERT_FB that is not
                // a team FB. For example, ERT_FB_2 becomes NORMAL, and a team ERT_FB becomes
                // NORMAL. A non-team ERT_FB keeps the difficulty the player selected. This check
                // also runs when mainPlayer is null.
                if (rtype != PublicEnum.ERegionType.ERT_FB || (rtype == PublicEnum.ERegionType.ERT_FB && Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)regionResId)))
                {
                    ChapterGuanKaControl.mCurSelectNanDu = EFBRegionLevel.EFBRL_NORMAL;
                }

                // The Region is initialised with the chosen difficulty as a uint, and this has to
                // happen before mAreas and the waves are read below.
                mRegion.init((uint)ChapterGuanKaControl.mCurSelectNanDu);

                //FB Load MonsterLevelData
                if (mCurAllMonsters != null && mRegion != null)
                {
                    // Lays out monsters from server-sent data. For each area entry it looks up the
                    // matching area and wave, skipping any entry whose area or wave id the Region
                    // lacks, and rewrites names, flags, positions, yaw and delays in place on the
                    // wave's monster entries.
                    for (int i = 0; i < mCurAllMonsters.area_list.Count; i++)
                    {
                        Area pArea;
                        if (!mRegion.mAreas.TryGetValue(mCurAllMonsters.area_list[i].area_id, out pArea)) { continue; }
                        // Only the first difficulty entry of the area is used; LINQ First throws
                        // InvalidOperationException if the area has no difficulties.
                        RegionDifficulty pDifficulty = pArea.mRegionDifficultys.Values.First();
                        MonsterWave pWave;
                        if (!pDifficulty.mMonsterWaves.TryGetValue(mCurAllMonsters.area_list[i].monster_wave_id, out pWave)) { continue; }
                        int commonMonsterNum = 0;
                        int specialMonsterNum = 0;
                        // Positions already placed in this wave are collected here so later random
                        // placements can be checked against them; the list starts empty for each
                        // area.
                        List<Vector3> monsterPos = new List<Vector3>();

                        // A random slot index in 0 to Count-1 (the int Random.Range excludes its
                        // upper bound). Every special monster swaps its spawn delay with this
                        // slot.
                        int nTempSpecialMonsterIndex = Random.Range(0, pWave.mRegionMonsters.Count);

                        for (int j = 0; j < pWave.mRegionMonsters.Count; j++)
                        {
                            // The first common_monster_list.Count slots take common names, in
                            // order, and the rest take special names. For example, 5 wave slots
                            // with 3 common names gives slots 0 to 2 common names 0 to 2 and slots
                            // 3 and 4 special names 0 and 1. A special list shorter than the
                            // remainder makes the list index throw ArgumentOutOfRangeException.
                            if (j < mCurAllMonsters.area_list[i].common_monster_list.Count)
                            {
                                pWave.mRegionMonsters[j].mOriName = mCurAllMonsters.area_list[i].common_monster_list[commonMonsterNum];
                                // mGKGlobalID is set to 0 for common entries; special entries
                                // below get 1.
                                pWave.mRegionMonsters[j].mGKGlobalID = 0;

                                // Only entries with a nonzero mRadius are moved; a zero radius
                                // keeps the configured mPos and does not add it to monsterPos.
                                if (pWave.mRegionMonsters[j].mRadius != 0)
                                {
                                    // Picks a random point around mPos within mRadius and repeats
                                    // until IsInListPos accepts it against monsterPos. For the
                                    // first 50 attempts the distance argument is 5; from the 50th
                                    // attempt on it is 0. The chosen point overwrites mPos and
                                    // joins monsterPos for the following slots.
                                    int nCount = 50;
                                    float fOffsetDis = 5;
                                    Vector3 dstPos = Vector3.zero;
                                    do
                                    {
                                        CommonUtils.GetAroundRandomPos(pWave.mRegionMonsters[j].mPos, pWave.mRegionMonsters[j].mPos, ref dstPos, 0, pWave.mRegionMonsters[j].mRadius);
                                        nCount--;
                                        if (nCount <= 0)
                                        {
                                            fOffsetDis = 0;
                                        }
                                    } while (!CommonUtils.IsInListPos(dstPos, monsterPos, fOffsetDis));
                                    pWave.mRegionMonsters[j].mPos = dstPos;
                                    monsterPos.Add(dstPos);
                                }

                                // The yaw is a random int from 0 to 179, since the int overload of
                                // Random.Range excludes 180.
                                pWave.mRegionMonsters[j].mYaw = UnityEngine.Random.Range(0, 180);
                                commonMonsterNum++;
                            }
                            else
                            {
                                // Special entries take names from special_monster_list, indexed by
                                // specialMonsterNum counting from 0, and set mGKGlobalID to 1.
                                pWave.mRegionMonsters[j].mOriName = mCurAllMonsters.area_list[i].special_monster_list[specialMonsterNum];
                                pWave.mRegionMonsters[j].mGKGlobalID = 1;

                                // Swaps this entry's spawn delay with the randomly chosen slot's
                                // delay. For example, slot 3 with delay 2.0 and random slot 1 with
                                // delay 0.5 end as 0.5 and 2.0. When several special slots swap
                                // with the same index, the delays move along a chain, and when the
                                // index equals j nothing changes.
                                float fTempDelayTime = pWave.mRegionMonsters[j].mDelayTime;
                                pWave.mRegionMonsters[j].mDelayTime = pWave.mRegionMonsters[nTempSpecialMonsterIndex].mDelayTime;
                                pWave.mRegionMonsters[nTempSpecialMonsterIndex].mDelayTime = fTempDelayTime;

                                // Same retry placement as for common entries: up to 50 attempts
                                // with distance 5, then 0, checked against positions already
                                // placed in this wave.
                                if (pWave.mRegionMonsters[j].mRadius != 0)
                                {
                                    int nCount = 50;
                                    float fOffsetDis = 5;
                                    Vector3 dstPos = Vector3.zero;
                                    do
                                    {
                                        CommonUtils.GetAroundRandomPos(pWave.mRegionMonsters[j].mPos, pWave.mRegionMonsters[j].mPos, ref dstPos, 0, pWave.mRegionMonsters[j].mRadius);
                                        nCount--;
                                        if (nCount <= 0)
                                        {
                                            fOffsetDis = 0;
                                        }
                                    } while (!CommonUtils.IsInListPos(dstPos, monsterPos, fOffsetDis));
                                    pWave.mRegionMonsters[j].mPos = dstPos;
                                    monsterPos.Add(dstPos);
                                }

                                // Special entries also get a random yaw from 0 to 179;
                                // specialMonsterNum then moves to the next special name.
                                pWave.mRegionMonsters[j].mYaw = UnityEngine.Random.Range(0, 180);
                                specialMonsterNum++;
                            }
                        }
                    }
                }

                // Weather is set up after the Region and its monsters are configured.
                SetupWeather();

                // On the first entry into the game world, the flag is cleared and the in-game
                // notice is marked to show. The main-city positioning below is skipped on this
                // entry.
                if (bFirstEnterGameWorld)
                {
                    //新手副本后报新手过关信息
                    bFirstEnterGameWorld = false;
                    bNeedShowInGameNotice = true;

                    // A stored id of -1 means nothing is registered. Any earlier first-enter send
                    // is unregistered before a new one is registered, so at most one stays
                    // pending.
                    if (-1 != mNET_CCMsgQuestFirstEnterRegionID)
                    {
                        Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mNET_CCMsgQuestFirstEnterRegionID);
                        mNET_CCMsgQuestFirstEnterRegionID = -1;
                    }
                    // Registers a delegate that sends NET_CCMsgQuestFirstEnterRegion with a null
                    // body; the id returned by Register is kept so it can be unregistered later.
                    mNET_CCMsgQuestFirstEnterRegionID = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(
                    () =>
                    {
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgQuestFirstEnterRegion, null, ENetSession.ENS_C2S);
                    },
                    null);
                }
                else if (mainPlayer != null)
                {
                    // Main city: the activity goods version is uploaded and match players are
                    // cleared. The player is placed at newBornPos, turned to newBornYaw around the
                    // vertical axis, and the camera zoom is set to 16.
                    if (rtype == PublicEnum.ERegionType.ERT_MainCity)
                    {
                        Singleton<ActGoodsPropertyCfgMgr>.GetSingleton().UploadVersion();
                        Singleton<MatchPlayerManager>.GetSingleton().Clear();

                        mainPlayer.SetPosition(newBornPos);
                        mainPlayer.SetRotation(Quaternion.Euler(new Vector3(0f, newBornYaw, 0f)));
                        Singleton<CameraManager>.GetSingleton().ModifyCameraZoom(16f);

                        //由于主城玩法新增琼结管显示，需要角色走一步，让ChangeDisplayByDis被触发
                        mainPlayer.MoveDisplace(new Vector3(0.001f, 0f, 0f));

                        // Any queued series of UI modules to open is cleared, and the player
                        // variables are uploaded through the delayed upload call.
                        Singleton<HandleOpenSeriesUIMoudle>.GetSingleton().ClearSeries();

                        mainPlayer.UpLoadPlayerVarisDelay();
                    }
                    else
                    {
                        // In every other region type the camera follows the player with smooth
                        // tracking.
                        mainPlayer.Track(ECameraControlType.ECCT_SMOOTHTRACK);
                    }
                }

                // UnitManager's end-of-region-change step and touch input setup run for every
                // region type, whether or not mainPlayer exists.
                Singleton<UnitManager>.GetSingleton().OnEndChangeRegion();
                Singleton<InputManager>.GetSingleton().InitTouchInput();

                // The collections map a model name to a count and are filled by the switch below
                // and by the Region. preCreateNeedModels feeds prefab and sound preloading;
                // preCreateNeedMonsterModels is filled only by the Region.
                Dictionary<string, int> preCreateNeedModels = new Dictionary<string, int>();
                Dictionary<string, int> preCreateNeedTriggerModels = new Dictionary<string, int>();
                Dictionary<string, int> preCreateNeedMonsterModels = new Dictionary<string, int>();

                if (mainPlayer != null)
                {
                    // Gathers the models, sounds, particles and UI each region type needs, only
                    // when mainPlayer exists. Dictionary.Add throws ArgumentException on a
                    // duplicate name, so the cases that use Add directly need distinct model
                    // names.
                    switch (rtype)
                    {
                        case PublicEnum.ERegionType.ERT_NEWUSER_FB:
                            // The new-player FB uses the configured special formation ids for the
                            // current difficulty; each id's WuJiang model is added with count 1,
                            // so two ids that share a model would throw.
                            List<int> specialIds = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(regionResId).mSpecialEmbattleWJID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                            for (int c = 0; c < specialIds.Count; c++)
                            {
                                preCreateNeedModels.Add(Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)specialIds[c]).strModel, 1);
                            }
                            break;

                        case PublicEnum.ERegionType.ERT_MainCity:
                            // Same slot-1 check as in the first switch: with a nonzero slot, the
                            // player's own model is added with count 1 to both the model and
                            // trigger-model collections.
                            if (0 == mainPlayer.mCompleteMember.EmBattles[0].mEmWuJiang[1])
                            {
                            }
                            else
                            {
                                preCreateNeedModels.Add(Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mainPlayer.ResId).strModel, 1);
                                preCreateNeedTriggerModels.Add(Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mainPlayer.ResId).strModel, 1);
                            }
                            break;

                        case PublicEnum.ERegionType.ERT_FB:
                        case PublicEnum.ERegionType.ERT_FB_2:
                        case PublicEnum.ERegionType.ERT_FB_3:
                        case PublicEnum.ERegionType.ERT_FB_4:
                        case PublicEnum.ERegionType.ERT_FB_5:
                        case PublicEnum.ERegionType.ERT_FB_6:
                            {
                                // FB warm-up: while preloadBegin is true, each listed effect is
                                // taken from the particle pool and handed straight back, so it
                                // exists before combat needs it. Some calls pass a false flag and
                                // a small number as extra arguments, and the flag is turned off
                                // after the last effect.
                                Singleton<ParticlePoolManager>.GetSingleton().preloadBegin = true;
                                PreParticleGameObject PGO;
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shanxian");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shuzhijiesuan_shanguang_huangse");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_qiehuan_tishi", false, 2);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_qiehuan");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_shanxian", false, 3);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_zhanji");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_vs_lansefang");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_vs_hongsefang");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_qiejiang_008_benfang_lanse", false, 4);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_qiejiang_008", false, 4);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_shanxian_02", false, 3);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_buff_jingying", false, 2);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                Singleton<ParticlePoolManager>.GetSingleton().preloadBegin = false;

                                // Whether the region is a team FB decides the formation source,
                                // whether match players are added, and whether the region server
                                // is entered.
                                bool isRelicRT_TEAMFB = Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)regionResId);
                                if (isRelicRT_TEAMFB)
                                {
                                    // Team FB models come from the player's formation at index 2.
                                    mainPlayer.mCompleteMember.EmBattles[2].GetAllNeedModel(ref preCreateNeedModels);
                                }
                                else
                                {
                                    // Builds a six-slot formation with slot 0 left at 0. With no
                                    // special ids, slots 1 to embattleNum take the player's
                                    // normal-formation WuJiang for job i. For example, embattleNum
                                    // 3 fills slots 1 to 3. Otherwise the special ids fill from
                                    // slot 1, so [a, b] gives slots 1 and 2. More than five
                                    // entries, or embattleNum above 5, goes past the array.
                                    int[] embattleWJID = new int[6];
                                    RegionPropertyCfg pCFG = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(regionResId);
                                    int embattleNum = pCFG.mFreeEmbattleCountLimit[(int)ChapterGuanKaControl.mCurSelectNanDu];
                                    List<int> embattleWJIDs = pCFG.mSpecialEmbattleWJID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                                    if (embattleWJIDs.Count == 0)
                                    {
                                        for (int i = 1; i <= embattleNum; i++)
                                        {
                                            int wuJiangIndex = mainPlayer.GetEmWuJiang(eFormationType.FORMATION_TYPE_NORMAL, (eFormationJob)i);
                                            embattleWJID[i] = wuJiangIndex;
                                        }
                                    }
                                    else
                                    {
                                        for (int i = 0; i < embattleWJIDs.Count; i++)
                                        {
                                            embattleWJID[i + 1] = embattleWJIDs[i];
                                        }
                                    }

                                    // A temporary normal-type EmBattleInfo wraps the array only so
                                    // GetAllNeedModel can add its models.
                                    EmBattleInfo tmpbattle = new EmBattleInfo(eFormationType.FORMATION_TYPE_NORMAL);
                                    tmpbattle.mEmWuJiang = embattleWJID;
                                    tmpbattle.GetAllNeedModel(ref preCreateNeedModels);
                                }

                                // The own-side sound preload is taken from the model names
                                // gathered so far, before any match-player models are added below.
                                Singleton<SoundPreLoadManager>.GetSingleton().AddMyPreLoadSound(new List<string>(preCreateNeedModels.Keys));
                                Singleton<UIModulesManager>.GetSingleton().MingJiangXiaoGuoUI.PreLoadUI();
                                if (isRelicRT_TEAMFB)
                                {
                                    // For each match player, the model of their first WuJiang is
                                    // added with count 1, or its count is raised by 1 if already
                                    // present. For example, two players with the same new model
                                    // end with count 2.
                                    for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; i++)
                                    {
                                        MatchPlayer pPlayer = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i];
                                        if (preCreateNeedModels.ContainsKey(pPlayer.WuJiangData[0].WuJiangCfg.strModel))
                                        {
                                            preCreateNeedModels[pPlayer.WuJiangData[0].WuJiangCfg.strModel] += 1;
                                        }
                                        else
                                        {
                                            preCreateNeedModels.Add(pPlayer.WuJiangData[0].WuJiangCfg.strModel, 1);
                                        }
                                    }

                                    // For a team FB the region server is entered with the region
                                    // id and the current difficulty.
                                    Singleton<RegionServerManager>.GetSingleton().EnterRegion(regionResId, (uint)ChapterGuanKaControl.mCurSelectNanDu);
                                }
                                // The non-team path builds the formation array again the same way.
                                // It then collects the WuJiang configs of nonzero slots, skipping
                                // ids with no config, for the famous-general effect preload, and
                                // preloads the WarningUI assets.
                                if (!isRelicRT_TEAMFB)
                                {
                                    int[] embattleWJID = new int[6];
                                    RegionPropertyCfg pCFG = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(regionResId);
                                    int embattleNum = pCFG.mFreeEmbattleCountLimit[(int)ChapterGuanKaControl.mCurSelectNanDu];
                                    List<int> embattleWJIDs = pCFG.mSpecialEmbattleWJID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                                    List<int> embattleWJStarIds = pCFG.mSpecialEmbattleWJStar[(int)ChapterGuanKaControl.mCurSelectNanDu];

                                    if (embattleWJIDs.Count == 0)
                                    {
                                        for (int i = 1; i <= embattleNum; i++)
                                        {
                                            int wuJiangIndex = mainPlayer.GetEmWuJiang(eFormationType.FORMATION_TYPE_NORMAL, (eFormationJob)i);
                                            embattleWJID[i] = wuJiangIndex;
                                        }
                                    }
                                    else
                                    {
                                        for (int i = 0; i < embattleWJIDs.Count; i++)
                                        {
                                            embattleWJID[i + 1] = embattleWJIDs[i];
                                        }
                                    }

                                    List<WuJiangPropertyCfg> tmpwjcfg = new List<WuJiangPropertyCfg>();
                                    for (int i = 0; i < embattleWJID.Length; i++)
                                    {
                                        if (embattleWJID[i] != 0)
                                        {
                                            WuJiangPropertyCfg pwjcfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)embattleWJID[i]);
                                            if (pwjcfg != null)
                                            {
                                                tmpwjcfg.Add(pwjcfg);
                                            }
                                        }
                                    }

                                    MingJiangXiaoGuoUI.PreLoadCurFightAsset(tmpwjcfg);

                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<WarningUI>().PreLoadAsset();
                                }
                            }
                            break;

                        case PublicEnum.ERegionType.ERT_ZHAOCHA:
                            // This region type takes its models from the formation at index 7 and
                            // preloads their sounds; no match-player models are added here.
                            mainPlayer.mCompleteMember.EmBattles[7].GetAllNeedModel(ref preCreateNeedModels);
                            Singleton<SoundPreLoadManager>.GetSingleton().AddMyPreLoadSound(new List<string>(preCreateNeedModels.Keys));
                            break;

                        case PublicEnum.ERegionType.ERT_RealTime_QIE_CUO:
                            // The formation index comes from GetFormationType for the first arena
                            // formation. Own-side sounds are queued before the opponent's models
                            // from mPlayers[0] are added, so mPlayers must hold at least one
                            // entry.
                            mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].GetAllNeedModel(ref preCreateNeedModels);
                            Singleton<SoundPreLoadManager>.GetSingleton().AddMyPreLoadSound(new List<string>(preCreateNeedModels.Keys));
                            Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].mEnBattle.GetAllNeedModel(ref preCreateNeedModels);
                            // Same pool warm-up as the FB case, with a different list: it adds the
                            // red record effect and leaves out the two qiejiang effects and the
                            // buff effect.
                            Singleton<ParticlePoolManager>.GetSingleton().preloadBegin = true;
                            {
                                PreParticleGameObject PGO;
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shanxian");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shuzhijiesuan_shanguang_huangse");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_qiehuan_tishi", false, 2);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_qiehuan");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_shanxian", false, 3);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_zhanji");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_zhanji_hong");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_vs_lansefang");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_vs_hongsefang");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_shanxian_02", false, 3);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                            }
                            Singleton<ParticlePoolManager>.GetSingleton().preloadBegin = false;
                            // The famous-general effect UI and two battle UI modules are preloaded
                            // once the pool warm-up is done.
                            Singleton<UIModulesManager>.GetSingleton().MingJiangXiaoGuoUI.PreLoadUI();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LastTimeNoLimitJiHuo>().PreLoadUI();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().PreLoadUI();
                            break;

                        case PublicEnum.ERegionType.ERT_ARENA_FOR_FUN:
                        case PublicEnum.ERegionType.ERT_ARENA:
                            // Both arena types turn particle optimisation back on after the reset
                            // to false above, then gather own and opponent models as in the
                            // real-time sparring case.
                            FxEffectManager.mIsOptimizaParticle = true;
                            mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1)].GetAllNeedModel(ref preCreateNeedModels);
                            Singleton<SoundPreLoadManager>.GetSingleton().AddMyPreLoadSound(new List<string>(preCreateNeedModels.Keys));
                            Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].mEnBattle.GetAllNeedModel(ref preCreateNeedModels);
                            // The pool warm-up holds both the red record effect and the two
                            // qiejiang effects, but not the buff effect.
                            Singleton<ParticlePoolManager>.GetSingleton().preloadBegin = true;
                            {
                                PreParticleGameObject PGO;
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shanxian");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shuzhijiesuan_shanguang_huangse");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_qiehuan_tishi", false, 2);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_qiehuan");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_shanxian", false, 3);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_zhanji");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_zhanji_hong");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_vs_lansefang");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_vs_hongsefang");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_qiejiang_008_benfang_lanse", false, 4);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_qiejiang_008", false, 4);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_shanxian_02", false, 3);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                            }
                            Singleton<ParticlePoolManager>.GetSingleton().preloadBegin = false;
                            Singleton<UIModulesManager>.GetSingleton().MingJiangXiaoGuoUI.PreLoadUI();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LastTimeNoLimitJiHuo>().PreLoadUI();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaBattleUI>().PreLoadUI();
                            break;

                        case PublicEnum.ERegionType.ETR_OFFLINE_ARENA:
                            FxEffectManager.mIsOptimizaParticle = true;
                            // The offline arena uses the offline attack formation for its own
                            // models and preloads ArenaOBattleUI instead of ArenaBattleUI; its
                            // particles match the arena list.
                            mainPlayer.mCompleteMember.EmBattles[(int)mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_OFFLINE_ATK)].GetAllNeedModel(ref preCreateNeedModels);
                            Singleton<SoundPreLoadManager>.GetSingleton().AddMyPreLoadSound(new List<string>(preCreateNeedModels.Keys));
                            Singleton<MatchPlayerManager>.GetSingleton().mPlayers[0].mEnBattle.GetAllNeedModel(ref preCreateNeedModels);
                            Singleton<ParticlePoolManager>.GetSingleton().preloadBegin = true;
                            {
                                PreParticleGameObject PGO;
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shanxian");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shuzhijiesuan_shanguang_huangse");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_qiehuan_tishi", false, 2);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_qiehuan");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_shanxian", false, 3);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_zhanji");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_zhanji_hong");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_vs_lansefang");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_vs_hongsefang");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_qiejiang_008_benfang_lanse", false, 4);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_qiejiang_008", false, 4);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_shanxian_02", false, 3);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                            }
                            Singleton<ParticlePoolManager>.GetSingleton().preloadBegin = false;
                            Singleton<UIModulesManager>.GetSingleton().MingJiangXiaoGuoUI.PreLoadUI();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LastTimeNoLimitJiHuo>().PreLoadUI();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaOBattleUI>().PreLoadUI();
                            break;

                        case PublicEnum.ERegionType.ETR_DuoQi:
                            // Particle optimisation is on; own models come from formation index 3,
                            // and each match player's first WuJiang model is counted in as in the
                            // team FB case.
                            FxEffectManager.mIsOptimizaParticle = true;
                            mainPlayer.mCompleteMember.EmBattles[3].GetAllNeedModel(ref preCreateNeedModels);
                            for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; i++)
                            {
                                MatchPlayer pPlayer = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i];
                                if (preCreateNeedModels.ContainsKey(pPlayer.WuJiangData[0].WuJiangCfg.strModel))
                                {
                                    preCreateNeedModels[pPlayer.WuJiangData[0].WuJiangCfg.strModel] += 1;
                                }
                                else
                                {
                                    preCreateNeedModels.Add(pPlayer.WuJiangData[0].WuJiangCfg.strModel, 1);
                                }
                            }
                            break;

                        case PublicEnum.ERegionType.ETR_XIAGU:
                            FxEffectManager.mIsOptimizaParticle = true;
                            // Same as the case above but with formation index 8. The boss model
                            // named in the XiaGuXianFeng config is then added when its monster
                            // config exists; Add throws if that model is already in the
                            // collection.
                            mainPlayer.mCompleteMember.EmBattles[8].GetAllNeedModel(ref preCreateNeedModels);
                            for (int i = 0; i < Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Count; i++)
                            {
                                MatchPlayer pPlayer = Singleton<MatchPlayerManager>.GetSingleton().mPlayers[i];
                                if (preCreateNeedModels.ContainsKey(pPlayer.WuJiangData[0].WuJiangCfg.strModel))
                                {
                                    preCreateNeedModels[pPlayer.WuJiangData[0].WuJiangCfg.strModel] += 1;
                                }
                                else
                                {
                                    preCreateNeedModels.Add(pPlayer.WuJiangData[0].WuJiangCfg.strModel, 1);
                                }
                            }
                            MonsterPropertyCfg pBoss = Singleton<MonsterPropertyCfgMgr>.GetSingleton().GetMonsterProperty(Singleton<XiaGuXianFengCfg>.GetSingleton().bossStrName, true);
                            if (pBoss != null)
                            {
                                preCreateNeedModels.Add(pBoss.ModelName, 1);
                            }

                            Singleton<RegionServerManager>.GetSingleton().EnterRegion(regionResId, 1u);/* 客户端先写死 */
                            break;

                        case PublicEnum.ERegionType.ETR_OUTDOOR:
                            // Outdoor regions only turn on particle optimisation; their models
                            // come from the Region alone.
                            FxEffectManager.mIsOptimizaParticle = true;
                            break;

                        case PublicEnum.ERegionType.ETR_SHI_LIAN:
                            // Warms the same effect list as the FB case, then uses the formation
                            // at index 12 for the WuJiang configs of nonzero slots, model and
                            // sound preload, the famous-general effect preload and the WarningUI
                            // assets.
                            Singleton<ParticlePoolManager>.GetSingleton().preloadBegin = true;
                            {
                                PreParticleGameObject PGO;
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shanxian");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_shuzhijiesuan_shanguang_huangse");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_qiehuan_tishi", false, 2);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_qiehuan");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_shanxian", false, 3);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_zhanji");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_vs_lansefang");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_ui_hx_vs_hongsefang");
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_qiejiang_008_benfang_lanse", false, 4);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_qiejiang_008", false, 4);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_hx_shanxian_02", false, 3);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                                PGO = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant("eff_buff_jingying", false, 2);
                                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(PGO.ParticleGO);
                            }
                            Singleton<ParticlePoolManager>.GetSingleton().preloadBegin = false;
                            {
                                EmBattleInfo tmpbattle = mainPlayer.mCompleteMember.EmBattles[12];
                                List<WuJiangPropertyCfg> tmpwjcfg = new List<WuJiangPropertyCfg>();
                                for (int i = 0; i < tmpbattle.mEmWuJiang.Length; i++)
                                {
                                    if (tmpbattle.mEmWuJiang[i] != 0)
                                    {
                                        WuJiangPropertyCfg pwjcfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)tmpbattle.mEmWuJiang[i]);
                                        if (pwjcfg != null)
                                        {
                                            tmpwjcfg.Add(pwjcfg);
                                        }
                                    }
                                }

                                tmpbattle.GetAllNeedModel(ref preCreateNeedModels);
                                Singleton<SoundPreLoadManager>.GetSingleton().AddMyPreLoadSound(new List<string>(preCreateNeedModels.Keys));
                                MingJiangXiaoGuoUI.PreLoadCurFightAsset(tmpwjcfg);
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<WarningUI>().PreLoadAsset();
                            }
                            break;

                        default:
                            break;
                    }
                }

                List<string> preCreateNeedParticleNames = new List<string>();
                // The Region adds its monster and skill needs into the three collections passed by
                // reference; this runs for every region type and even without a mainPlayer.
                mRegion.GetPreCreateMonsterModelName(ref preCreateNeedModels, ref preCreateNeedMonsterModels, preCreateNeedParticleNames);

                // With no models to load, the loading UI progress is set straight to 1 with a true
                // flag.
                if (preCreateNeedModels.Count == 0)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().SetProgressValue(1, true);
                }


                // The main city does not queue the gathered particles, prefabs or sounds, but the
                // general preload calls below still run for it.
                if (rtype != PublicEnum.ERegionType.ERT_MainCity)
                {
                    Singleton<PreLoadManager>.GetSingleton().AddPreloadParticlePrefabFromSkill(preCreateNeedParticleNames);
                    Singleton<PreLoadManager>.GetSingleton().AddPreloadPrefab(preCreateNeedModels, preCreateNeedMonsterModels, true);
                    Singleton<SoundPreLoadManager>.GetSingleton().AddPreLoadSound(new List<string>(preCreateNeedModels.Keys));
                }

                // Pre-instanced UI items are requested with a flag for whether this is the main
                // city, then queued prefab and sound preloading starts.
                Singleton<UIModulesManager>.GetSingleton().GetPreInstanceUIItem(rtype == PublicEnum.ERegionType.ERT_MainCity);
                Singleton<PreLoadManager>.GetSingleton().PreloadPrefab();
                Singleton<SoundPreLoadManager>.GetSingleton().PreLoadSound();
                // Three coroutines run on the GameManager MonoBehaviour: UI pool prefab preload,
                // UI item pre-instancing and waitLoadCompleted, all started in this order within
                // the same call.
                GameManager.GetSingleton().StartCoroutine(Singleton<UIPoolManager>.GetSingleton().PreLoadPrefab());
                GameManager.GetSingleton().StartCoroutine(Singleton<UIPoolManager>.GetSingleton().PreInstanceUIItem());
                GameManager.GetSingleton().StartCoroutine(waitLoadCompleted());
            }
            else if (evt.GetName() == EEventName.EN_LEVEL_ALL_LOAD_FINISH)
            {
                // All-load-finish: the effect-creation environment is reset, and the level
                // coroutine's handle is stored in mCoroutine so other PlayState code can refer to
                // it.
                Singleton<FxEffectEnviromentManager>.GetSingleton().ResetCreateEffectEnv();
                mCoroutine = GameManager.GetSingleton().StartCoroutine(EN_LEVEL_ALL_LOAD_FINISH());
            }
            // Reached by every handled event except the zero magic_num exit, and by events that
            // match no branch.
            return false;
        }
    }
}
