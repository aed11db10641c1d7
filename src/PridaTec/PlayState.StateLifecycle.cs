/*
 * Runs the play state's lifecycle. Enter registers event and network listeners, sends the player's
 * default language to the server, and either shows the loading screen or uses up a one-shot skip
 * flag. Exit undoes those registrations and tears down the region, camera, units, coroutine,
 * network clients and many singleton caches. Update drives the current region and battle
 * controller each frame, counts frames until it closes the loading UI through LoadEnd, and returns
 * stateTo as the next state.
 */
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public partial class PlayState : IGameState
    {
        public void Enter()
        {
            SetStateTo(GameStateType.GS_Continue);

            eventReceiver.RegisterEvent(EEventName.EN_SkillCollisionTarget);
            eventReceiver.RegisterEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);
            eventReceiver.RegisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            eventReceiver.RegisterEvent(EEventName.EN_NET_CONNECT_SUCCESS);

			// The language enum is cast to int for the message's LanguageID field and sent on the
			// client-to-server session.
			NetProto.CCMsgPlayerLanguage msg = new NetProto.CCMsgPlayerLanguage();
			msg.LanguageID = (int) CommonUtils.GetDefaultLanguageType ();
			NetworkManager.GetSingleton ().Send (NetProto.NET_MSG_C2S.NET_CCMsgSetPlayerLanguage, (ProtoBuf.IExtensible)msg, ENetSession.ENS_C2S);

            // ignoreLoadingScene skips the loading screen for one entry only, and is cleared so
            // the next Enter shows it again.
            if (ignoreLoadingScene)
            {
                ignoreLoadingScene = false;
            }
            else
            {
                // On the first entry the fixed id 1000 is passed instead of regionResId; otherwise
                // the current region's id is shown. The login UI is closed once loading begins.
                NewUIModulesManager.GetSingleton().GetUIModules<LoadingUI>().OnChangeRegionRet((int)(firstEnterGame?1000u: regionResId), LoadingUI.DuoQiLeiXing.NorMal);
                NewUIModulesManager.GetSingleton().GetUIModules<LoginSystem>().Close();
            }

            RegisterNetMsg();

            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_GAMETATE_ENTER);
            evt.AddParam("StateType", typeof(PlayState));
            EventManager.GetSingleton().PostEvent(evt);

            ActivityManager.GetSingleton().Init();
        }

        public void Exit()
        {
            // If Update's frame counter has not yet closed the loading UI, it is closed here, and
            // the counter is zeroed so a later entry starts clean.
            if(mNeedCloseLoadingUI != 0)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<LoadingUI>().Close();
                mNeedCloseLoadingUI = 0;
            }
            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_GAMETATE_EXIST);
            EventManager.GetSingleton().SendEvent(evt);
            UnregisterNetMsg();

            // These are the same four events Enter registers, so both lists must be changed
            // together.
            eventReceiver.UnregisterEvent(EEventName.EN_SkillCollisionTarget);
            eventReceiver.UnregisterEvent(EEventName.EN_LEVEL_ALL_LOAD_FINISH);
            eventReceiver.UnregisterEvent(EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
            eventReceiver.UnregisterEvent(EEventName.EN_NET_CONNECT_SUCCESS);

            ExitCurRegion(true);
            SceneEffectManager.GetSingleton().CloseAllTimeControl();
            SceneEffectManager.GetSingleton().CloseAllGrayEffect();
            SceneEffectManager.GetSingleton().CloseDeathSceneEffect();
            CameraManager.GetSingleton().mIngoreTimeScale = false;
            Singleton<CameraManager>.GetSingleton().UnActiveCtrl();
            // The main player unit is destroyed by its id before the reference is dropped further
            // down.
            if (null != mainPlayer)
            {
                UnitManager.GetSingleton().DestoryUnit(mainPlayer.Id);
            }
            TimeInvokeManager.Destroy();

            if (null != mCoroutine)
            {
                GameManager.GetSingleton().StopCoroutine(mCoroutine);
                mCoroutine = null;
            }
            mainPlayer = null;

            bFirstEnterGameWorld = true;

            NetworkManager.GetSingleton().DestroyClients();

            GameManager.GetSingleton().isDebug = false;

            ChapterGuanKaControl.SynSelectedValue(0, 0, PlayState.returnMainCity.NONE);
            ChapterGuanKaControl.ClearCurSelectInfo();

            HandleOpenSeriesUIMoudle.GetSingleton().ClearSeries();

            SoundPreLoadManager.GetSingleton().UnloadMyPreSound();

            PreLoadManager.GetSingleton().mClearAll = true;

            // -1 marks "not registered". Resetting to -1 after unregistering stops a second Exit
            // from unregistering the same id again.
            if(-1 != mNET_CCMsgQuestFirstEnterRegionID)
            {
                DelegateSendNetMsgManager.GetSingleton().UnRegister(mNET_CCMsgQuestFirstEnterRegionID);
                mNET_CCMsgQuestFirstEnterRegionID = -1;
            }

            if (-1 != mNET_CCMsgLevelLoadFinishID)
            {
                DelegateSendNetMsgManager.GetSingleton().UnRegister(mNET_CCMsgLevelLoadFinishID);
                mNET_CCMsgLevelLoadFinishID = -1;
            }

            NewUIModulesManager.GetSingleton().GetUIModules<MultiPlayerHouseUI>().mPersistenLogicMember.mBackComplete = false;
            DelegateOpenUIMgr.GetSingleton().Clear();

            EventManager.GetSingleton().PostEvent(
                EventManager.GetSingleton().CreateEvent(EEventName.EN_RESET_BATTLEFIELD_MATCH_STATE));

            GuideLineManager.GetSingleton().Exit();

            ActivityManager.GetSingleton().Uninit();

            RedPointSystem.GetSingleton().ClearCacheChangeStateQueue();
        }

        public void FixedUpdate(float fixedDeltaTime)
        {
            SkillManager.GetSingleton().FixedUpdate(fixedDeltaTime);
        }

        /// <summary>
        /// With closeLoadingUI false, the caller keeps the loading UI open but still gets the
        /// unhook, camera update and heartbeat fitting.
        /// </summary>
        public static void LoadEnd(bool closeLoadingUI = true)
        {
            if (closeLoadingUI)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<LoadingUI>().Close();
            }

            //不让hookState重新恢复playState"
            GameStateManager.GetSingleton().UnHookEnterDefaultState();

            // The background effect is turned off when a movie needs a blurred back, or when any
            // screen needs blur while no movie plays and the 2D UI root is visible.
            if (MovieManager.mNeedFuzzyBack || (GreyBackScreenControl.AllNeedActiveUsedBackBlurCount() > 0 && !MovieManager.mIsPlaing && !UIManager.GetSingleton().mHideUI2DRoot))
            {
                SceneEffectManager.GetSingleton().EnableBackGroundEffect(false);
            }

            CameraManager.GetSingleton().Update(5);

            NetworkManager.GetSingleton().FitHeartBeat();
        }

        public GameStateType Update(float fDeltaTime)
        {
            if (mRegion != null)
            {
                mRegion.update(fDeltaTime);
            }

            if(null != battleController)
            {
                battleController.Update(fDeltaTime);
            }

            // A nonzero value counts frames. Without UseYaoGan, starting at 1, it climbs to 7 over
            // six frames, and the seventh Update sees 7 > 6, zeroes it and calls LoadEnd. With
            // UseYaoGan this happens on the fourth Update.
            if(mNeedCloseLoadingUI != 0)
            {
                if(mNeedCloseLoadingUI > (Region.UseYaoGan ? 3 : 6))
                {
                    mNeedCloseLoadingUI = 0;
                    LoadEnd();
                }
                else
                {
                    mNeedCloseLoadingUI += 1;
                }
            }

            RedPointSystem.GetSingleton().Update();

            return stateTo;
        }
    }
}
