/*
 * Server message handlers for PlayState that cover entering a region, waiting for the scene to
 * load, switching or rejoining servers, and keeping the main player's data in step with the
 * server. The first-entry reply builds mainPlayer. waitLoadCompleted polls until the preloads
 * finish and that player exists. A region change runs ExitCurRegion to tear the current region
 * down, then loads the next scene. mainPlayer, regionResId/preRegionResId, mRegion, OnServerType
 * and keyMsgGuidList are shared across these methods, so the order in which messages arrive
 * matters. Each handler takes the decoded message as object and returns true, except for the two
 * duplicate checks in OnAddWuJiang, which return false.
 */
using NetProto;
using ProtoBuf;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
	public partial class PlayState : IGameState
	{
		/// <summary>
		/// Sends an enter-instance request at normal difficulty, with chapter 1 and stage 1
		/// selected for that difficulty.
		/// </summary>
		private void RequestEnterFBInFirstEnter()
		{
			// The difficulty is written first because it is both the index into the chapter and
			// stage arrays and the level sent in the request.
			ChapterGuanKaControl.mCurSelectNanDu = EFBRegionLevel.EFBRL_NORMAL;
			ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] = 1;
			ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu] = 1;
			CCMsgRequestEnterFB enterFBRequest = new CCMsgRequestEnterFB
			{
				region_res_id = ChapterGuanKaControl.GetGlobalSelectedRegionID(),
				level = ChapterGuanKaControl.mCurSelectNanDu
			};
			// The request uses the same chapter/stage selection state that was just written, so a
			// different selection made earlier is overwritten before sending.
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestEnterFB, enterFBRequest, ENetSession.ENS_C2S);
		}

		/// <summary>
		/// Picks one weather effect at random from the region's list, or leaves weather off when
		/// the region lists none.
		/// </summary>
		private void SetupWeather()
		{
			// Weather is switched off first, so a region whose list is null or empty ends with no
			// weather rather than keeping the previous region's weather.
			Singleton<SceneEffectManager>.GetSingleton().WeatherEnable(false, null);
			List<string> regionWeathers = Region.getRegionWeathers(regionResId);
			if (regionWeathers != null && regionWeathers.Count > 0)
			{
				int count = regionWeathers.Count;
				// Random.Range with int arguments excludes the maximum, so three weathers give an
				// index of 0, 1 or 2.
				int index = Random.Range(0, count);
				Singleton<SceneEffectManager>.GetSingleton().WeatherEnable(true, regionWeathers[index]);
			}
		}

		/// <summary>
		/// Coroutine that drives the loading bar until every preload is done and the main player
		/// exists, then resets the progress counters for the next load. It gives up with a message
		/// box once 500 seconds have passed.
		/// </summary>
		private IEnumerator waitLoadCompleted()
		{
			// The frame-rate cap is raised for the whole load and only restored at the end when
			// loading succeeds.
			GameManager.GetSingleton().SetTargeFrameRate(5000);
			// Real time is used so the 500 second limit is unaffected by time scale. This single
			// start time serves both the first loop and the final wait, so they share one 500
			// second budget.
			float beginWaitTime = Time.realtimeSinceStartup;
			// Loading stays in this loop until the scene, the particle, particle texture and model
			// prefab preloads and the sound preload all reach 1, and the main player exists. The
			// player is created by the first-entry reply, so a missing reply keeps the loop
			// running until the 500 second timeout below.
			while (GameManager.GetSingleton().UnitySceneLoadProgress < 1f || Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlProgress < 1f || Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlTextureProgress < 1f || Singleton<PreLoadManager>.GetSingleton().CurPreloadModelPrefabProgress < 1f || Singleton<SoundPreLoadManager>.GetSingleton().progress < 1f || (mainPlayer == null && Time.realtimeSinceStartup - beginWaitTime <= 500f))
			{
				// The weights sum to 0.7 at full progress: particle progress counts 0.1 plus 0.2,
				// model prefabs 0.15, particle textures 0.15 and sound 0.1. For example, with
				// everything at 0.5 the bar shows 0.35.
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().SetProgressValue(Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlProgress * 0.1f + Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlProgress * 0.2f + Singleton<PreLoadManager>.GetSingleton().CurPreloadModelPrefabProgress * 0.15f + Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlTextureProgress * 0.15f + Singleton<SoundPreLoadManager>.GetSingleton().progress * 0.1f);
				yield return null;
			}
			// The all-loaded event is posted only when a player exists, so a timed-out load skips
			// it.
			if (mainPlayer != null)
			{
				Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);
				Singleton<EventManager>.GetSingleton().PostEvent(evt);
			}
			// Second phase of the bar, starting from about 0.71. It tracks mPostLevelLoadFinish,
			// for example 0.5 gives 0.86. It is skipped entirely if there is no main player.
			while (mainPlayer != null && mPostLevelLoadFinish < 1f)
			{
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().SetProgressValue(0.71f + mPostLevelLoadFinish * 0.3f);
				yield return null;
			}
			// The counters are zeroed after the bar is filled, so the next load's first loop
			// starts from zero rather than exiting at once on stale values.
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().SetProgressValue(1f);
			Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlProgress = 0f;
			Singleton<PreLoadManager>.GetSingleton().CurPreloadModelPrefabProgress = 0f;
			Singleton<PreLoadManager>.GetSingleton().CurPreloadParticlTextureProgress = 0f;
			Singleton<SoundPreLoadManager>.GetSingleton().progress = 0f;
			Singleton<UIPoolManager>.GetSingleton().mPreInstanceUIItemProgress = 0f;
			mPostLevelLoadFinish = 0f;
			bool sucess = true;
			// After the first loop, mainPlayer can only still be null if the 500 seconds ran out,
			// so in practice this loop shows the message box on its first pass.
			while (mainPlayer == null)
			{
				if (Time.realtimeSinceStartup - beginWaitTime > 500f)
				{
					Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100154u, "Code.txt"), StrTable.getStr(100155u, "Code.txt"), "", StrTable.getStr(100156u, "Code.txt"), delegate(UI2DBase self)
					{
						// The dialog button returns to the default game state, closes the loading
						// UI and clears mNeedCloseLoadingUI.
						Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
						Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().Close();
						mNeedCloseLoadingUI = 0;
						Singleton<MsgBox>.GetSingleton().Hide(self);
					}, delegate
					{
					}, null, true, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left);
					// Marks the load as failed so the frame-rate reset and garbage collection
					// below are skipped.
					sucess = false;
					break;
				}
				yield return null;
			}
			if (sucess)
			{
				GameManager.GetSingleton().ReSetTargeFrameRate();
				System.GC.Collect();
			}
		}

		/// <summary>
		/// Handles the server's first-entry reply by creating the main player at the stored spawn
		/// position and yaw. It resets per-session UI state, unpacks the player data and reports
		/// role information to the Android connector.
		/// </summary>
		public bool OnQuestFirstEnterRegionRet(object inputStream)
		{
			// A -1 id means no first-entry request is registered, so a repeated or late reply is
			// ignored. The registration is removed and set to -1 before any work, so only one
			// reply is processed.
			if (mNET_CCMsgQuestFirstEnterRegionID == -1)
			{
				return true;
			}
			Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mNET_CCMsgQuestFirstEnterRegionID);
			mNET_CCMsgQuestFirstEnterRegionID = -1;
			CCMsgMainPlayer cCMsgMainPlayer = inputStream as CCMsgMainPlayer;
			int dynID = cCMsgMainPlayer.dynID;
			uint resId = (uint)cCMsgMainPlayer.res_id;
			// The region type is read before the player is built. Later it decides whether this is
			// a role creation (new-user instance) or a normal login.
			PublicEnum.ERegionType regionType = Region.getRegionType(mRegion.ID);
			mainPlayer = (MainPlayer)Singleton<UnitManager>.GetSingleton().CreateUnit(dynID, UnitType.UT_MainPlayer, resId, newBornPos, Quaternion.Euler(0f, newBornYaw, 0f), 0, eFormationJob.EFJ_NONE, false, 1u, true, 0, false, -1, null, false, false, MapUnitType.none, false);
			// A head-info display is bound to the new player right after creation.
			mainPlayer.mSceneHeadInfo = Singleton<SceneHeadInfoPoolManager>.GetSingleton().Bind(mainPlayer);
			// The lines from here to the chat lists clear state that UI modules keep between
			// sessions: level-up display, shop dictionary, match and team info, charge price, gift
			// push and chat caches. This stops a previous character's data from showing.
			NewDaTingMainUISystem.mLevelBefore = 0u;
			NewDaTingMainUISystem.IsShowLevelUp = false;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().ClearThisDictary();
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = null;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.isMatching = false;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = null;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mOpenType = XiaGuXianFengWaitingUI.OpenType.none;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().mPersistenLogicMember.mTeamInfo = null;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FirstChargeActivityUI>().mPersistenLogicMember.mNowChargePrice = 0L;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LiBaoTuiSong>().mPersistenLogicMember.mMsgFromSever = null;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mPersistenLogicMember.mAllChatInfoList.Clear();
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().mPersistenLogicMember.mCacheChatList.Clear();
			Singleton<CameraManager>.GetSingleton().ModifyCameraZoom(16f);
			mainPlayer.Attribute.mName = cCMsgMainPlayer.name;
			mainPlayer.Attribute.mRes_id = cCMsgMainPlayer.res_id;
			// Name and resource id are set from the message before the full player data is
			// unpacked. Equip effects are then refreshed from the unpacked data.
			mainPlayer.UnPackData(cCMsgMainPlayer.player);
			mainPlayer.RefreshEquipEffect();
			Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_UPDATE_ATTRIBUTE));
			// Entering a region through this path marks the session as not being a server-side
			// real-time PvP fight.
			GameManager.GetSingleton().IsServerRealPVP = false;
			string roleFlag;
			if (regionType == PublicEnum.ERegionType.ERT_NEWUSER_FB)
			{
				roleFlag = "1";
				GameStatistics.CreateRoleEvent();
			}
			else
			{
				roleFlag = "2";
			}
			// roleExtra is "RMB_VIP_union_fightpower|flag". For example, 30 RMB, VIP 2, union
			// Wolves, fight power 12000, login flag 2 gives "30_2_Wolves_12000|2". The flag is 1
			// only in the new-user instance, which also fires the create-role statistic.
			string unionName = mainPlayer.mCompleteMember.mUnionDetailInfo.Name == "" ? "null" : mainPlayer.mCompleteMember.mUnionDetailInfo.Name;
			string roleExtra = string.Format("{0}_{1}_{2}_{3}|{4}", mainPlayer.Attribute.mCurRealRMB, mainPlayer.Attribute.mVIPLevel, unionName, mainPlayer.mCompleteMember.MaxFightPow, roleFlag);
			GameManager.GetSingleton().GetComponent<AndroidSdkConnector>().GameRoleInfo(System.Convert.ToString(mainPlayer.Attribute.mGuid), mainPlayer.Attribute.mName, System.Convert.ToString(mainPlayer.Attribute.mLevel), roleExtra);
			return true;
		}

		/// <summary>
		/// Stores the lobby effect name globally on every message, but applies it to the scene only
		/// while the current region is the main city.
		/// </summary>
		public bool OnNofiyDaTingEffect(object inputStream)
		{
			CCMsgDaTingEffect cCMsgDaTingEffect = inputStream as CCMsgDaTingEffect;
			Singleton<GlobalSetup>.GetSingleton().mDaTingEffect = cCMsgDaTingEffect.effectName;
			if (Region.getRegionType(mRegion.ID) == PublicEnum.ERegionType.ERT_MainCity)
			{
				Singleton<SceneEffectManager>.GetSingleton().SetDaTingEffect(Singleton<GlobalSetup>.GetSingleton().mDaTingEffect);
			}
			return true;
		}

		/// <summary>
		/// Posts the can-fight event and sends the received sync message straight back to the
		/// server. It then marks the real-time PvP fight as started.
		/// </summary>
		public bool OnIsReadyForFightRet(object inputStream)
		{
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CAN_FIGHT);
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
            CCMsgSyncDataRet cCMsgSyncDataRet = inputStream as CCMsgSyncDataRet;
			Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgSyncDataRet, cCMsgSyncDataRet, ENetSession.ENS_C2S);

			GameManager.GetSingleton().IsRealPVPFightBegin = true;
			return true;
		}

		/// <summary>
		/// Posts the map-load-finished event only for a non-null message whose guid passes
		/// CheckKeyMsg. Any other message is dropped, and the handler still returns true.
		/// </summary>
		public bool OnMsgLevelLoadFnishRet(object inputStream)
		{
			CCMsgSyncDataRet cCMsgSyncDataRet = inputStream as CCMsgSyncDataRet;
			if (cCMsgSyncDataRet == null)
			{
				return true;
			}
			if (!CheckKeyMsg(cCMsgSyncDataRet.guid))
			{
				return true;
			}
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MapLoadFinish);
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
			return true;
		}

		/// <summary>
		/// Forwards the instance result to listeners through SendEvent, under the parameter key
		/// "CCMsgResultFB". A null message sends nothing.
		/// </summary>
		public bool OnMsgResultFBRet(object inputStream)
		{
			if (inputStream != null)
			{
				Event @event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RESULTFB_RET_SUCCESS);
				CCMsgResultFB param = inputStream as CCMsgResultFB;
				@event.AddParam("CCMsgResultFB", param);
				Singleton<EventManager>.GetSingleton().SendEvent(@event);
			}
			return true;
		}

		/// <summary>
		/// Fires the change-region event, then passes the target region id and
		/// BattlefieldMatchUI.mLeiXing to the loading UI.
		/// </summary>
		public bool OnChangeRegionRet(object inputStream)
		{
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CHANGE_REGION_RET);
			Singleton<EventManager>.GetSingleton().SendEvent(evt);
			CCMsgChangeRegion cCMsgChangeRegion = inputStream as CCMsgChangeRegion;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().OnChangeRegionRet(cCMsgChangeRegion.region_res_id, BattlefieldMatchUI.mLeiXing);
			return true;
		}

		/// <summary>
		/// Entry point for a client-driven region change: the current id becomes preRegionResId
		/// before the new id is stored, then the change runs.
		/// </summary>
		public void OnClientChangeRegion(uint _regionResId, bool openLoadUI = false)
		{
			preRegionResId = regionResId;
			regionResId = _regionResId;
			DoChangeRegion(openLoadUI);
		}

		/// <summary>
		/// A regionResId of 0 returns before anything is torn down, so the current region stays
		/// loaded.
		/// </summary>
		private void DoChangeRegion(bool openLoadUI = false)
		{
            if(regionResId == 0)
            {
                return;
            }
			// The exit-scene event is sent before ExitCurRegion, so listeners run while the old
			// region and units still exist. Passing false keeps the new regionResId for the scene
			// load that follows.
			Singleton<EventManager>.GetSingleton().SendEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNITY_EXIT_CURSCENE));
			ExitCurRegion(false);
			GameManager.GetSingleton().LoadScene(Region.getRegionResourceName(regionResId), eventReceiver, regionResId, openLoadUI);
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoginSystem>().Close();
		}

		/// <summary>
		/// Connects to the fight server at the ip and port in the message, and keeps the fight-side
		/// region id in regionSvrDynID. OnServerType becomes 2, while OnNotifyBackToRSMainCity sets
		/// 1.
		/// </summary>
		public bool OnSwitchToFightServerRegion(object inputStream)
		{
			CSMsgSwitchToFightServerRegion cSMsgSwitchToFightServerRegion = inputStream as CSMsgSwitchToFightServerRegion;
			regionSvrDynID = (uint)cSMsgSwitchToFightServerRegion.regionID;
			Singleton<NetworkManager>.GetSingleton().Create_C2Fight_Client(cSMsgSwitchToFightServerRegion.ip, cSMsgSwitchToFightServerRegion.port.ToString());
			OnServerType = 2;
			return true;
		}

		/// <summary>
		/// Ends the battle, flags the return from the fight server, and opens a new client
		/// connection back to the region server, with OnServerType set to 1.
		/// </summary>
		public bool OnNotifyBackToRSMainCity(object inputStream)
		{
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Finsh);
			Singleton<EventManager>.GetSingleton().SendEvent(evt);
			isConnectRSBackFromFightServer = true;
			Singleton<NetworkManager>.GetSingleton().Create_C2R_Client(true);
			OnServerType = 1;
			return true;
		}

		/// <summary>
		/// Tears down the current region in a fixed order: battle controller, buffs, units to idle,
		/// region exit/dispose/unInit, server-side region, unit and skill destruction, then
		/// effects. The steps that take mainPlayer pass it in each time. Afterwards the main player
		/// is put back to idle, and the fighter-guid map and key-message guids are cleared.
		/// </summary>
		private void ExitCurRegion(bool resetRgionResID = false)
		{
			// The battle controller exits first, while the region and units it works with still
			// exist.
			if (battleController != null)
			{
				battleController.Exit();
				battleController = null;
			}
			Singleton<BuffManager>.GetSingleton().Clear();
			Singleton<UnitManager>.GetSingleton().ResetAllToIdle(mainPlayer);
			if (mRegion != null)
			{
				mRegion.exit();
				mRegion.dispose();
				mRegion.unInit();
				mRegion = null;
			}
			Singleton<RegionServerManager>.GetSingleton().ExistRegion();
			Singleton<UnitManager>.GetSingleton().DestoryAll(mainPlayer);
			// A zero-delta unit update runs right after DestoryAll and before OnStartChangeRegion
			// is called.
			Singleton<UnitManager>.GetSingleton().Update(0f);
			Singleton<UnitManager>.GetSingleton().OnStartChangeRegion();
			Singleton<SkillManager>.GetSingleton().DestoryAll();
			FxEffectManager.Instance().DestoryAllEffect();
			FxDyanmcModelManager.Instance().ClearAllDeadObject();
			FxSkillManager.Instance().Update(0f);
			FxSkillManager.Instance().HandleDelete();
			// With the flag set, the current id is remembered as previous and regionResId becomes
			// 1. OnClientChangeRegion calls through DoChangeRegion with false, so its new id is
			// kept.
			if (resetRgionResID)
			{
				preRegionResId = regionResId;
				regionResId = 1u;
			}
			if (mainPlayer != null)
			{
				mainPlayer.ResetToIdle();
			}
			Singleton<UnitManager>.GetSingleton().unitListByFighterGuid.Clear();
			keyMsgGuidList.Clear();
		}

		/// <summary>
		/// Only team-instance formations are applied, and they always go to formation slot 2. Other
		/// formation types are ignored.
		/// </summary>
		public bool OnEmBattleUpdateFromServer(object inputStream)
		{
			CMsgFormation cMsgFormation = inputStream as CMsgFormation;
			eFormationType type = cMsgFormation.type;
			if (type == eFormationType.FORMATION_TYPE_TEAM_FB)
			{
				mainPlayer.mCompleteMember.EmBattles[2].mType = cMsgFormation.type;
				mainPlayer.mCompleteMember.EmBattles[2].mTeamID = (int)cMsgFormation.team_id;
				// Slot 0 is left untouched; slot i takes wj[i - 1]. For example, with five slots,
				// wj[0] to wj[3] fill slots 1 to 4, so the message must carry at least Length - 1
				// heroes.
				for (int i = 1; i < mainPlayer.mCompleteMember.EmBattles[2].mEmWuJiang.Length; i++)
				{
					mainPlayer.mCompleteMember.EmBattles[2].mEmWuJiang[i] = (int)cMsgFormation.wj[i - 1];
				}
			}
			return true;
		}

		/// <summary>
		/// Updates a goods count on the main player and posts the new name and count as event
		/// parameters. Nothing happens when the message or the player is null.
		/// </summary>
		public bool OnUpdateGoodsCount(object inputStream)
		{
			CMsgGoods cMsgGoods = inputStream as CMsgGoods;
			if (cMsgGoods != null && mainPlayer != null)
			{
				mainPlayer.SetGoods(cMsgGoods.oriName, cMsgGoods.count);
				Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_TUPDATE_USEGOODREBACK);
				evt.AddParam("oriName", cMsgGoods.oriName);
				evt.AddParam("count", cMsgGoods.count);
				Singleton<EventManager>.GetSingleton().PostEvent(evt);
			}
			return true;
		}

		/// <summary>
		/// Attribute changes that arrive before the main player exists are dropped.
		/// </summary>
		public bool OnAttriUpdate(object inputStream)
		{
			CCSMsgAttriUpdate cCSMsgAttriUpdate = inputStream as CCSMsgAttriUpdate;
			if (mainPlayer != null)
			{
				mainPlayer.AttriUpdate(cCSMsgAttriUpdate.type, cCSMsgAttriUpdate.iValue, cCSMsgAttriUpdate.strValue);
			}
			return true;
		}

		public bool OnUnionAttriUpdate(object inputStream)
		{
			CCMsgUnionAttriUpdate cCMsgUnionAttriUpdate = inputStream as CCMsgUnionAttriUpdate;
			mainPlayer.UnionAttriUpdate(cCMsgUnionAttriUpdate.attribute, cCMsgUnionAttriUpdate.iValue, cCMsgUnionAttriUpdate.strValue);
			return true;
		}

		/// <summary>
		/// Like OnAttriUpdate, a hero attribute change is ignored until the main player exists. The
		/// hero index, type, values and extra parameter go through unchanged.
		/// </summary>
		public bool OnWuJiangAttriUpdate(object inputStream)
		{
			if (mainPlayer == null)
			{
				return true;
			}
			CCSMsgWuJiangAttriUpdate cCSMsgWuJiangAttriUpdate = inputStream as CCSMsgWuJiangAttriUpdate;
			mainPlayer.WuJiangAttriUpdate(cCSMsgWuJiangAttriUpdate.Index, cCSMsgWuJiangAttriUpdate.Type, cCSMsgWuJiangAttriUpdate.iValue, cCSMsgWuJiangAttriUpdate.strValue, cCSMsgWuJiangAttriUpdate.exParam);
			return true;
		}

		/// <summary>
		/// Restores fight state after a reconnect. Each listed player and monster is found by
		/// fighter guid, then its HP, position, buffs, run speed and, for heroes, changed skills
		/// and formation job are overwritten. Guids that match no unit, or a unit of the wrong
		/// type, are skipped.
		/// </summary>
		public bool OnReconnectRegionInfo(object inputStream)
		{
			MsgReConnRegionInfo msgReConnRegionInfo = inputStream as MsgReConnRegionInfo;
			for (int i = 0; i < msgReConnRegionInfo.players.region_player_state.Count; i++)
			{
				CCMsgFighterStateInfo playerStateInfo = msgReConnRegionInfo.players.region_player_state[i];
				Unit unit = GetUnit(playerStateInfo.fighter_guid);
				WuJiang wuJiang = null;
				if (unit != null)
				{
					wuJiang = (unit as WuJiang);
				}
				if (wuJiang != null)
				{
					wuJiang.Attribute.mCurHp = playerStateInfo.curHp;
					// An all-zero position is treated as absent, so the unit keeps its current
					// position and rotation.
					if (0f != playerStateInfo.pos.x || 0f != playerStateInfo.pos.y || 0f != playerStateInfo.pos.z)
					{
						wuJiang.SetPosition(new Vector3(playerStateInfo.pos.x, playerStateInfo.pos.y, playerStateInfo.pos.z));
						wuJiang.SetRotation(Quaternion.Euler(0f, playerStateInfo.yaw, 0f));
					}
					// Existing buffs are removed before the server's list is replayed, so buffs
					// that ended during the disconnect do not remain.
					wuJiang.RemoveAllBuffEffect();
					for (int j = 0; j < playerStateInfo.bufeffect.Count; j++)
					{
						OnFight_BuffEffect_Sync(playerStateInfo.bufeffect[j], false);
					}
					OnFight_Sync_RunSpeed(playerStateInfo.speed, false);
					OnFight_Sync_RunSpeedInc(playerStateInfo.speedinc, false);
					int count = playerStateInfo.skills.Count;
					for (int k = 0; k < count; k++)
					{
						EUNIT_SKILL_INDEX skillType = (EUNIT_SKILL_INDEX)playerStateInfo.skills[k].skilltype;
						// A skill is replaced only when the slot the server reports differs from
						// the slot the unit gives for that skill id. The new id is also stored in
						// the matching WuJiangInfo field for the normal, A, B or MJ slot.
						if (skillType != wuJiang.GetSkillType((uint)playerStateInfo.skills[k].skillid))
						{
							(wuJiang.GetSkill(skillType) as Player.SkillCD).ChangeSkill((uint)playerStateInfo.skills[k].skillid);
							if (skillType == EUNIT_SKILL_INDEX.EUNIT_SKILL_NORMAL)
							{
								wuJiang.WuJiangInfo.mSkillNormalNew = (uint)playerStateInfo.skills[k].skillid;
							}
							if (skillType == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLA)
							{
								wuJiang.WuJiangInfo.mSkillANew = (uint)playerStateInfo.skills[k].skillid;
							}
							if (skillType == EUNIT_SKILL_INDEX.EUNIT_SKILL_SKILLB)
							{
								wuJiang.WuJiangInfo.mSkillBNew = (uint)playerStateInfo.skills[k].skillid;
							}
							if (skillType == EUNIT_SKILL_INDEX.EUNIT_SKILL_MINJIANG)
							{
								wuJiang.WuJiangInfo.mSkillMJNew = (uint)playerStateInfo.skills[k].skillid;
							}
						}
					}
					// The server's job value is shifted down by one, so job 1 becomes 0.
					wuJiang.setFormationJobOnBattle(playerStateInfo.job - 1);
				}
			}
			for (int l = 0; l < msgReConnRegionInfo.monsters.region_monster_state.Count; l++)
			{
				CCMsgFighterStateInfo monsterStateInfo = msgReConnRegionInfo.monsters.region_monster_state[l];
				Unit monsterUnit = GetUnit(monsterStateInfo.fighter_guid);
				Monster monster = null;
				if (monsterUnit != null)
				{
					monster = (monsterUnit as Monster);
				}
				if (monster != null)
				{
					monster.Attribute.mCurHp = monsterStateInfo.curHp;
					if (0f != monsterStateInfo.pos.x || 0f != monsterStateInfo.pos.y || 0f != monsterStateInfo.pos.z)
					{
						monster.SetPosition(new Vector3(monsterStateInfo.pos.x, monsterStateInfo.pos.y, monsterStateInfo.pos.z));
						monster.SetRotation(Quaternion.Euler(0f, monsterStateInfo.yaw, 0f));
					}
					monster.RemoveAllBuffEffect();
					for (int m = 0; m < monsterStateInfo.bufeffect.Count; m++)
					{
						OnFight_BuffEffect_Sync(monsterStateInfo.bufeffect[m], false);
					}
					OnFight_Sync_RunSpeed(monsterStateInfo.speed, false);
					OnFight_Sync_RunSpeedInc(monsterStateInfo.speedinc, false);
				}
			}
			// The battle controller gets the whole message only after all units are updated, so it
			// sees the restored state.
			if (BattleController != null)
			{
				BattleController.Reconnect(msgReConnRegionInfo);
			}
			return true;
		}

		/// <summary>
		/// Result 2 switches the game to the login state. Result 1 unpacks the player when both the
		/// player and the message data are present, and syncs server time when a time string is
		/// given. Both results post the reconnect-success event; any other result posts nothing.
		/// </summary>
		public bool OnReConnectRet(object inputStream)
		{
			CCMsgReConnect_Ret cCMsgReConnect_Ret = inputStream as CCMsgReConnect_Ret;
			if (cCMsgReConnect_Ret.result == 2)
			{
				SetStateTo(GameStateType.GS_Login);
				Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NET_RECONNECT_SUCCESS_SERVER);
				Singleton<EventManager>.GetSingleton().PostEvent(evt);
				return true;
			}
			if (cCMsgReConnect_Ret.result == 1)
			{
				if (mainPlayer != null && cCMsgReConnect_Ret.player != null)
				{
					mainPlayer.UnPackData(cCMsgReConnect_Ret.player);
				}
				if (cCMsgReConnect_Ret.svrCurTime != null && cCMsgReConnect_Ret.svrCurTime != "")
				{
					CommonUtils.SyncServerTime(cCMsgReConnect_Ret.svrCurTime);
				}
				Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NET_RECONNECT_SUCCESS_SERVER);
				Singleton<EventManager>.GetSingleton().PostEvent(evt);
			}
			return true;
		}

		/// <summary>
		/// Rebuilds the daily task table from scratch and clears the task UI's list of opened
		/// chests. It then clears the player's daily-task flag and posts the first-update event.
		/// </summary>
		public bool OnFirstUpdateDailyTask(object inputStream)
		{
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().mPersistenLogicMember.arrayGotBaoXiang.Clear();
			mainPlayer.mCompleteMember.mAllDailyTaskInfo.Clear();
			CCMsgRequestDailyTask_Ret cCMsgRequestDailyTask_Ret = inputStream as CCMsgRequestDailyTask_Ret;
			for (int i = 0; i < cCMsgRequestDailyTask_Ret.dailyTaskInfo.Count; i++)
			{
				CDailyTaskInfo cDailyTaskInfo = cCMsgRequestDailyTask_Ret.dailyTaskInfo[i];
				// Entries are keyed by task id, so a task id repeated in one message makes
				// Dictionary.Add throw.
				mainPlayer.mCompleteMember.mAllDailyTaskInfo.Add((uint)cDailyTaskInfo.taskId, new DailyTaskInfo((uint)cDailyTaskInfo.taskId, (uint)cDailyTaskInfo.finishTimes, cDailyTaskInfo.isPrized));
			}
			mainPlayer.Attribute.mDailytask = false;
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FIRSTUPDATE_DAILYTESK);
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
			return true;
		}

		/// <summary>
		/// Merges daily task progress into the player's table, and collects rewards for display
		/// when the task UI is open. The guide event is posted before the null check, so it fires
		/// even when the message cannot be read.
		/// </summary>
		public bool OnUpdateDailyTask(object inputStream)
		{
			Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DALIYTASK_GUIDE));
			CCMsgRequestDailyTask_Ret cCMsgRequestDailyTask_Ret = inputStream as CCMsgRequestDailyTask_Ret;
			List<PrizeDialog.PrizeItemInfo> list = new List<PrizeDialog.PrizeItemInfo>();
			if (cCMsgRequestDailyTask_Ret == null)
			{
				return true;
			}
			for (int i = 0; i < cCMsgRequestDailyTask_Ret.dailyTaskInfo.Count; i++)
			{
				uint key = (uint)cCMsgRequestDailyTask_Ret.dailyTaskInfo[i].taskId;
				if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().mState == UIModulesState.open && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().mNonPersistenLogicMember.mAllDailyActivityCanGetReward != null && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().mNonPersistenLogicMember.mAllDailyActivityCanGetReward.ContainsKey(key))
				{
					// When the task UI is open, rewards are collected only for task ids that have
					// an entry in the reward dictionary.
					foreach (PrizeDialog.PrizeItemInfo item in Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().mNonPersistenLogicMember.mAllDailyActivityCanGetReward[key])
					{
						list.Add(item);
					}
				}
				// Known task ids get their finish count and prized flag from the message; unknown
				// ids get a new entry, so one update can add tasks.
				if (mainPlayer.mCompleteMember.mAllDailyTaskInfo.ContainsKey(key))
				{
					CDailyTaskInfo cDailyTaskInfo = cCMsgRequestDailyTask_Ret.dailyTaskInfo[i];
					DailyTaskInfo dailyTaskInfo = mainPlayer.mCompleteMember.mAllDailyTaskInfo[key];
					dailyTaskInfo.mFinishTimes = (uint)cDailyTaskInfo.finishTimes;
					dailyTaskInfo.mIsPrized = cDailyTaskInfo.isPrized;
				}
				else
				{
					Singleton<DailyTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg(key);
					DailyTaskInfo newDailyTaskInfo = new DailyTaskInfo(key, (uint)cCMsgRequestDailyTask_Ret.dailyTaskInfo[i].finishTimes, cCMsgRequestDailyTask_Ret.dailyTaskInfo[i].isPrized);
					mainPlayer.mCompleteMember.mAllDailyTaskInfo.Add(key, newDailyTaskInfo);
				}
			}
			// The prize dialog opens only when at least one reward was collected.
			if (list.Count != 0)
			{
				Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(list);
			}
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_DAILYTASK);
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
			return true;
		}

		/// <summary>
		/// Rebuilds the once-task table from scratch. Entries are keyed by the task type from the
		/// client config, not by task id, so two tasks of the same type in one message make Add
		/// throw.
		/// </summary>
		public bool OnFirstUpdateOnceTask(object inputStream)
		{
			mainPlayer.mCompleteMember.mAllOnceTaskInfo.Clear();
			CCMsgRequestOnceTask_Ret cCMsgRequestOnceTask_Ret = inputStream as CCMsgRequestOnceTask_Ret;
			for (int i = 0; i < cCMsgRequestOnceTask_Ret.onceTaskInfo.Count; i++)
			{
				COnceTaskInfo cOnceTaskInfo = cCMsgRequestOnceTask_Ret.onceTaskInfo[i];
				OnceTaskPropertyCfg propertyCfg = Singleton<OnceTaskPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)cOnceTaskInfo.taskId);
				// A task id missing from the client config is logged and skipped, not added with a
				// guessed type.
				if (propertyCfg == null)
				{
					Debug.LogError($"ID：{cOnceTaskInfo.taskId}，在客户端OnceTaskConfig.txt配置中没有。");
					continue;
				}
				mainPlayer.mCompleteMember.mAllOnceTaskInfo.Add(propertyCfg.mTaskType, new OnceTaskInfo((uint)cOnceTaskInfo.taskId, (uint)cOnceTaskInfo.finishTimes, cOnceTaskInfo.delete));
			}
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FIRSTUPDATE_ONCETASK);
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
			return true;
		}

		/// <summary>
		/// Passes the whole message to the task UI module, which does the merge, then posts the
		/// refresh event. A null message or a null task list does neither.
		/// </summary>
		public bool OnUpdateOnceTask(object inputStream)
		{
			CCMsgRequestOnceTask_Ret cCMsgRequestOnceTask_Ret = inputStream as CCMsgRequestOnceTask_Ret;
			if (cCMsgRequestOnceTask_Ret == null)
			{
				return true;
			}
			if (cCMsgRequestOnceTask_Ret.onceTaskInfo == null)
			{
				return true;
			}
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().UpdateOnceTask(cCMsgRequestOnceTask_Ret);
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_ONCETASK);
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
			return true;
		}

		/// <summary>
		/// Chat content is handled entirely by the chat module.
		/// </summary>
		public bool OnChatMsgAddedToClient(object inputStream)
		{
			CCMsgChatToCli cCMsgChatToCli = inputStream as CCMsgChatToCli;
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().UpdateChatContent(cCMsgChatToCli);
			return true;
		}

		public bool OnChatRoomJoin(object inputStream)
		{
			CCMsgChatRoomId cCMsgChatRoomId = inputStream as CCMsgChatRoomId;
			Debug.Log("<color=red>现在的房间ID是:    </color>" + cCMsgChatRoomId.roomid);
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().JoinYYRoom(cCMsgChatRoomId.roomid);
			return true;
		}

		public bool OnChatRoomCreate(object inputStream)
		{
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().JoinYYRoom("");
			return true;
		}

		/// <summary>
		/// Adds a newly gained hero to the player's list, marks it as new for several UIs, and
		/// re-sorts the list. It may also set the first formation. It returns false, changing
		/// nothing, when a hero already exists at that index or under that id.
		/// </summary>
		public bool OnAddWuJiang(object inputStream)
		{
			CMsgAddWuJiang cMsgAddWuJiang = inputStream as CMsgAddWuJiang;
			if (mainPlayer.GetWuJiangDataByIndex(cMsgAddWuJiang.wjInfo.index, 0) != null)
			{
				Debug.LogError("NET_CCMsgAddWuJiang net msg error!!!");
				return false;
			}
			if (mainPlayer.GetWuJiangDataByID(cMsgAddWuJiang.wjInfo.index) != null)
			{
				return false;
			}
			WuJiangInfo wuJiangInfo = new WuJiangInfo(cMsgAddWuJiang.wjInfo);
			mainPlayer.mCompleteMember.WuJiangData.Add(wuJiangInfo);
			// The new hero's config id is recorded for the summon result, arena shop, common shop
			// and prize dialog, so each can mark it as new.
			CallSuccessUI.NewHeroId.Add((int)wuJiangInfo.WuJiangCfg.uId);
			ArenaShopUI.GetNewHeroId = (int)wuJiangInfo.WuJiangCfg.uId;
            CommonShopUI.GetNewHeroID = (int)wuJiangInfo.WuJiangCfg.uId;
			PrizeDialog.mNewHeroid.Add(wuJiangInfo.WuJiangCfg.uId);
			// Sorts heroes in ascending order of their max-level property.
			mainPlayer.mCompleteMember.WuJiangData.Sort((WuJiangInfo a, WuJiangInfo b) => a.GetWuJiangPropertyValue(WuJiangInfo.eWuJiangAttri.EWJAT_MAX_LEVEL).CompareTo(b.GetWuJiangPropertyValue(WuJiangInfo.eWuJiangAttri.EWJAT_MAX_LEVEL)));
			// When the list reaches 6 or 7 heroes, the six-hero hint flag is set and its event is
			// posted.
			if (mainPlayer.mCompleteMember.WuJiangData.Count == 6 || mainPlayer.mCompleteMember.WuJiangData.Count == 7)
			{
				GetNewHeroUI.GetSixHeroTiShi = true;
				Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.GetSIXHEROTISHI);
				Singleton<EventManager>.GetSingleton().PostEvent(evt);
			}
			// With exactly one hero, that hero is placed in slot 1 of formation 0 and sent to the
			// server. The formation stored under its own type is then refreshed from it.
			if (mainPlayer.mCompleteMember.WuJiangData.Count == 1)
			{
				EmBattleInfo emBattleInfo = mainPlayer.mCompleteMember.EmBattles[0];
				emBattleInfo.mEmWuJiang[1] = (int)wuJiangInfo.WuJiangCfg.uId;
				emBattleInfo.UpdateToServer();
				mainPlayer.mCompleteMember.EmBattles[(int)emBattleInfo.mType].Refresh(emBattleInfo);
			}
			return true;
		}

		/// <summary>
		/// Mail handlers pass the raw message to the mail module, which reads it.
		/// </summary>
		public bool OnRequestMailRet(object inputStream)
		{
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MailSystem>().UpdateMail(inputStream);
			return true;
		}

		public bool OnUpdateMailHander(object inputStream)
		{
            // The message is cast to CMailDynID only for this log line; the module still receives
            // the original object.
            Debug.Log((inputStream as CMailDynID).mailDynID + "  recevID");
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MailSystem>().OnUpdateMailHander(inputStream);
			return true;
		}

		public bool OnUpdateOneMail(object inputStream)
		{
			Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MailSystem>().UpdateMailCount(inputStream);
			return true;
		}

		public bool OnDelOneMail(object inputStream)
		{
			return true;
		}

		public bool OnUpdateOneShopInfo(object inputStream)
		{
			return true;
		}

		/// <summary>
		/// Updates the sign-in info from the reply, then posts the sign-in result event so
		/// listening UI can refresh.
		/// </summary>
		public bool OnRequestQianDaoInfo_Ret(object inputStream)
		{
			CCMsgQianDaoInfo cCMsgQianDaoInfo = inputStream as CCMsgQianDaoInfo;
			mainPlayer.mCompleteMember.mSignInInfo.Update(cCMsgQianDaoInfo);
			Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SIGNIN_REQUEST_RET);
			Singleton<EventManager>.GetSingleton().PostEvent(evt);
			return true;
		}
	}
}
