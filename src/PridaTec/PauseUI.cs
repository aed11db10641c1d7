/*
 * Shows the in-battle pause panel, freezes scene time while it is open, and handles leaving the
 * current region through a confirmation flow chosen by region type. Init builds the event receiver
 * once. Open creates a fresh per-open state holder, builds the panel, binds the Continue, Return
 * and Audio buttons and the show-enemy toggle, and can pause time, energy and, in real-time PVP,
 * the server. ReturnOnClick registers three battle events on first use, then shows a dialog or
 * sends a network request by region type, and OnEvent reacts to those events. Close undoes the
 * pause only if Open applied it, then destroys the panel and the per-open state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
namespace PridaTec
{
    /// <summary>
    /// Lifecycle is Init, then any number of Open/Close pairs, then UnInit; mState guards Open and
    /// Close against being repeated.
    /// </summary>
    public class PauseUI : BaseUI
    {
        /// <summary>
        /// Name of the 2D UI prefab passed to Create2DUI in Open.
        /// </summary>
        private string mUIName = "Pause";
        /// <summary>
        /// The remaining strings are child names or paths under the panel root, looked up with
        /// GetTransform, FindChild or GetComponent; mAudioLabel is a nested path below the Audio
        /// button.
        /// </summary>
        private string mKillEvent = "KillEvent";
        private string mReturn = "Return";
        private string mAudio = "Audio";
        private string mAudioLabel = "Audio/Label";
        private string mContinue = "Continue";
        private string mTitle = "Label";
        /// <summary>
        /// Compared against the name of UIToggle.current in ToggleTabChange, so it must match the
        /// toggle object's name exactly.
        /// </summary>
        private string mShowEnemy = "ShowEnemy";
        /// <summary>
        /// Background object shown only when Open is called with isPaused true.
        /// </summary>
        private string mBeiJing = "BeiJing";

        /// <summary>
        /// State that lives for one Open/Close cycle: Open creates a new instance each time and
        /// Close destroys it and sets the field to null, so every flag here starts from its default
        /// on each open.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// The confirmation box currently on screen, if any; ReturnOnClick hides it before
            /// showing another so that only one exists at a time.
            /// </summary>
            public UI2DBase mMsgBox;
            /// <summary>
            /// Set by ReturnOnClick once it has registered the three battle events, so a second
            /// click does not register them twice and Close knows whether to unregister them.
            /// </summary>
            public bool mRegisterEvent;

            /// <summary>
            /// Value of BaseController.mIsPauseEnergy captured by Open before forcing it to true,
            /// restored by Close.
            /// </summary>
            public bool mOldIsPauseEnergy;

            /// <summary>
            /// Hides any open confirmation box; Close calls it before dropping this holder so no
            /// box outlives the panel.
            /// </summary>
            public void Destory()
            {
                if (mMsgBox != null)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(mMsgBox);
                    mMsgBox = null;
                }
            }

            /// <summary>
            /// Open overwrites this with its isPaused argument; Close reads it to decide whether to
            /// resume time, notify the server and restore the energy flag.
            /// </summary>
            public bool mIsPause = true;
            /// <summary>
            /// Handle returned by DelegateSendNetMsgManager.Register in OnEvent; -1 means nothing
            /// is registered.
            /// </summary>
            public int mBackCityMsgDelegateID = -1;
        }

        /// <summary>
        /// Holds state meant to survive across opens; it has no members, and Init creates it once.
        /// </summary>
        private class PersistenLogicMember
        {

        }

        PauseUI.NonPersistenLogicMember mNonPersistenLogicMember = null;
        PauseUI.PersistenLogicMember mPersistenLogicMember = null;
        /// <summary>
        /// Routes every received event to OnEvent; created in Init and set to null in UnInit.
        /// </summary>
        private EventReceiver mEventReceiver;

        private void RegistNonPersistenEvent()
        {
        }

        /// <summary>
        /// Only undoes what ReturnOnClick registered, so an open/close with no Return click leaves
        /// the receiver untouched. It reads mEventReceiver, so it must run while the receiver still
        /// exists.
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            if (mNonPersistenLogicMember.mRegisterEvent)
            {
                mEventReceiver.UnregisterEvent(EEventName.EN_RESULTFB_RET_SUCCESS);
                mEventReceiver.UnregisterEvent(EEventName.EN_Battle_Result);
                mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
            }
        }

        private void RegistPersistenEvent()
        {

        }
        private void UnRegistPersistenEvent()
        {

        }



        /// <summary>
        /// Events are not registered here; the receiver only gets its three battle events once the
        /// player presses Return.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PauseUI.PersistenLogicMember();
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Drops the receiver; if the panel is still open with events registered, Close must run
        /// before this, because Close calls UnregisterEvent on the receiver.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// isPaused selects between the real pause panel (time frozen, background and blur shown)
        /// and an informational mode that leaves time running and swaps the title text.
        /// </summary>
        public void Open(bool isPaused = true)
        {
            // A second Open while already open returns here, so the existing per-open state and
            // bound buttons are kept rather than duplicated.
            if (mState == UIModulesState.open)
            {
                return;
            }

            // Created first because the button handlers and the pause branch below all write into
            // this holder.
            mNonPersistenLogicMember = new PauseUI.NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            // Each button is bound through UIButtonDelayMgr with this UI as owner, and the handler
            // array holds a single callback.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContinue).gameObject, 1, new UIEventListener.VoidDelegate[] { ContinueOnClick });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mReturn).gameObject, 1, new UIEventListener.VoidDelegate[] { ReturnOnClick });

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mAudio).gameObject, 1, new UIEventListener.VoidDelegate[] { AudioOnClick });

            // The toggle's initial state comes from the saved user setting; changes flow back
            // through ToggleTabChange.
            UIToggle ui = mUI2DBase.GameObject.transform.FindChild(mShowEnemy).GetComponent<UIToggle>();

            ui.startsActive = Singleton<UserCfgManager>.GetSingleton().ShowEnemyEdge;

            ui.onChange.Add(new EventDelegate(ToggleTabChange));

            // Sets the audio icon and label to match the current mute state before the panel is
            // shown.
            RefreshAudio();

            mUI2DBase.Show("");

            // State becomes open before the pause branch, so a button callback fired from here on
            // passes the mState checks.
            mState = UIModulesState.open;

            RegistNonPersistenEvent();

            if (isPaused)
            {
                mUI2DBase.GameObject.GetComponent<GreyBackScreenControl>().mUseBackBlurEffect = true;

                // Freezes scene time; Close makes the matching call with false and 1.0f to resume
                // it.
                Singleton<SceneEffectManager>.GetSingleton().TimeControl(true, null, 0.0f, true, false);

                // In server-driven real-time PVP the server is told about the pause too; Close
                // sends the matching is_pause false message.
                if (GameManager.GetSingleton().IsServerRealPVP)
                {
                    NetProto.CCMsgClientPause info = new NetProto.CCMsgClientPause();
                    info.is_pause = true;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgClientPause, info, ENetSession.ENS_C2S);
                }

                // Other systems learn of the pause through EN_Battle_Pause with a "Pause"
                // parameter of true; Close posts the same event with false.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pause);
                evt.AddParam("Pause", true);
                Singleton<EventManager>.GetSingleton().PostEvent(evt);

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBeiJing).gameObject.SetActive(true);

                // The old value is saved before forcing energy pause on, so Close restores
                // whatever was active rather than simply clearing it.
                mNonPersistenLogicMember.mOldIsPauseEnergy = BaseController.mIsPauseEnergy;
                BaseController.mIsPauseEnergy = true;

                // 入魔动画需要刷新
                mUI2DBase.GameObject.SetActive(false);
                // Toggling the root off and on restarts its components, which is what the existing
                // note on the animation relies on.
                mUI2DBase.GameObject.SetActive(true);
            }
            else
            {
                // Without pausing, the background is hidden and the title is replaced from the
                // string table.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBeiJing).gameObject.SetActive(false);
                // 非暂停模式，修改Title
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mTitle).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100907);
            }

            // Stored last; Close reads it, and it is also the only field Open sets on the
            // non-paused path.
            mNonPersistenLogicMember.mIsPause = isPaused;
        }

        /// <summary>
        /// Does nothing unless the panel is open, so repeated calls, including the one OnEvent
        /// makes before the handler below runs, are harmless.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();

                // The pause undo only runs when this open actually paused; an informational open
                // leaves time, server state and energy alone.
                if (mNonPersistenLogicMember.mIsPause)
                {
                    Singleton<SceneEffectManager>.GetSingleton().TimeControl(false, null, 1.0f, false, false);

                    if (GameManager.GetSingleton().IsServerRealPVP)
                    {
                        NetProto.CCMsgClientPause info = new NetProto.CCMsgClientPause();
                        info.is_pause = false;
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgClientPause, info, ENetSession.ENS_C2S);
                    }

                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Pause);
                    evt.AddParam("Pause", false);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);


                    // Puts back the energy flag saved by Open, e.g. if it was already true before
                    // opening it stays true.
                    BaseController.mIsPauseEnergy = mNonPersistenLogicMember.mOldIsPauseEnergy;
                }

                // State is switched before the UI is torn down, so callbacks reached during
                // teardown see the panel as closed.
                mState = UIModulesState.close;

                // The ID is copied out because the holder is destroyed and nulled on the next
                // lines, before the UnRegister call at the end needs it.
                int mBackCityMsgDelegateID = mNonPersistenLogicMember.mBackCityMsgDelegateID;

                // Hides any confirmation box still on screen before the holder is dropped.
                mNonPersistenLogicMember.Destory();

                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();

                // The panel object is released through UIManager and the reference cleared; Open
                // will create a new one.
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mBackCityMsgDelegateID);
            }
        }

        /// <summary>
        /// Receives only the three battle events registered in ReturnOnClick, and every path
        /// returns true.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_RESULTFB_RET_SUCCESS:
                case EEventName.EN_Battle_ActProto:
                case EEventName.EN_Battle_Result:
                    {
                        {
                            // An act-protocol event only proceeds when it is a trial result with
                            // is_exit set, which is the reply ReturnOnClick's trial branch asks
                            // for; any other act message returns true at once and changes nothing.
                            if (EEventName.EN_Battle_ActProto == evt.GetName())
                            {
                                // 特殊处理  否则逃跑的血量会被扣  逃跑认为是退出 不下发消息  若本次战斗的消息 就算了
                                bool isSkip = false;
                                // The event's "info" parameter is cast to MsgActProtos.
                                NetProto.MsgActProtos msgActProto = evt.GetParam("info") as NetProto.MsgActProtos;
                                if (msgActProto.act_type == NetProto.eActType.AT_SHI_LIAN && null != msgActProto.shi_lian.shi_lian_result && msgActProto.shi_lian.shi_lian_result.is_exit)
                                {
                                    // Copies the server's use count into the level's player data
                                    // before leaving, e.g. use_cnt 3 becomes already_change_cnt 3
                                    // for that level_id.
                                    ShiLianMainUI.GetLevelPlayerData(msgActProto.shi_lian.level_id).already_change_cnt = msgActProto.shi_lian.shi_lian_result.use_cnt;
                                    isSkip = true;
                                }

                                if (!isSkip)
                                {
                                    return true;
                                }
                            }

                            // Only a dungeon-result success inside an ERT_FB region takes the
                            // immediate teardown path; all other cases that reach here fall to the
                            // else branch.
                            if (EEventName.EN_RESULTFB_RET_SUCCESS == evt.GetName() &&
                                PublicEnum.ERegionType.ERT_FB == Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((PlayState.regionResId)).mType)
                            {

                                ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as BattleController).mBattleFinish.ClearBattleState();

                                ((Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState).BattleController as BattleController).mEnable = false;

                                // Buffs and passives are stripped from every unit except the main
                                // player; if there is no main player no unit is changed.
                                foreach (KeyValuePair<int, Unit> pair in Singleton<UnitManager>.GetSingleton().GetAllUnits())
                                {
                                    if (PlayState.mainPlayer != null && pair.Value != null && pair.Value != PlayState.mainPlayer)
                                    {
                                        pair.Value.RemoveAllBuff();
                                        pair.Value.RemoveAllBeiDong();
                                    }
                                }

                                // Closed before the battle UI and map so the pause state is undone
                                // first; Close also clears the per-open holder, which this branch
                                // does not touch afterwards.
                                Close();

                                // Which battle UI to close depends on Region.UseYaoGan, since only
                                // one of PVEBattleUI or PVEBattle2UI is in use.
                                if (Region.UseYaoGan)
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattleUI>().Close();
                                }
                                else
                                {
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PVEBattle2UI>().Close();
                                }

                                MapUI.GetInstance().Close();

                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();

                                Singleton<RegionBackGroundMusic>.GetSingleton().PlayMainCityMusic();

                                // After returning to the city UI and music, the chapter level
                                // screen is opened with fixed arguments.
                                ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.Normal, 1, 1, NetProto.EFBRegionLevel.EFBRL_NORMAL);
                            }
                            else
                            {
                                // Any earlier registration is released first so at most one
                                // back-city request is pending per open.
                                if (-1 != mNonPersistenLogicMember.mBackCityMsgDelegateID)
                                {
                                    Singleton<DelegateSendNetMsgManager>.GetSingleton().UnRegister(mNonPersistenLogicMember.mBackCityMsgDelegateID);

                                    mNonPersistenLogicMember.mBackCityMsgDelegateID = -1;
                                }

                                // The first delegate sends the back-to-main-city request; the
                                // second closes this panel and returns true when
                                // EN_UNITY_SCENE_LOAD_BEGIN arrives.
                                mNonPersistenLogicMember.mBackCityMsgDelegateID = Singleton<DelegateSendNetMsgManager>.GetSingleton().Register(
                                    delegate()
                                    {
                                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
                                    },
                                    delegate(Event _evt)
                                    {
                                        Close();

                                        return true;
                                    },
                                    EEventName.EN_UNITY_SCENE_LOAD_BEGIN);
                            }
                        }
                        break;
                    }
            }
            return true;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Called by the toggle's onChange list; it acts only when the current toggle is the
        /// show-enemy one, matched by object name.
        /// </summary>
        private void ToggleTabChange()
        {
            UIToggle.GetActiveToggle(0);
            if (UIToggle.current != null && UIToggle.current.gameObject.name.Equals(mShowEnemy))
            {
                // The new value is saved to user config first, then read back and passed to the
                // battle controller when the current state is a PlayState.
                Singleton<UserCfgManager>.GetSingleton().ShowEnemyEdge = UIToggle.current.value;

                PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                if (playState != null)
                {
                    playState.BattleController.SetShowEnemyEdge(Singleton<UserCfgManager>.GetSingleton().ShowEnemyEdge);
                }
            }
        }


        /// <summary>
        /// Audio counts as on unless both music and effects are muted, e.g. music muted with
        /// effects on still shows the "on" sprite and label.
        /// </summary>
        private void RefreshAudio()
        {
            bool isAudio = !(Singleton<SoundManager>.GetSingleton().MuteBackgroundMusic && Singleton<SoundManager>.GetSingleton().MuteSoundEffect);

            CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mAudio), isAudio ? "ZDJM_dakaishengyin" : "ZDJM_guanbianniu");

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mAudioLabel).text = isAudio ? StrTable.getStr(100908) : StrTable.getStr(100909);
        }

        /// <summary>
        /// Ignored unless the panel is open, so a delayed click after Close does nothing.
        /// </summary>
        private void ReturnOnClick(GameObject obj)
        {
            if (UIModulesState.open != mState)
            {
                return;
            }

            #region NELY对话
            // Hides a box left from an earlier click so the new one replaces it rather than
            // stacking.
            if (mNonPersistenLogicMember.mMsgBox != null)
            {
                Singleton<MsgBox>.GetSingleton().Hide(mNonPersistenLogicMember.mMsgBox);
                mNonPersistenLogicMember.mMsgBox = null;
            }
            #endregion

            // The three battle events are registered once per open; OnEvent needs them to react to
            // the exit the branches below start.
            if (!mNonPersistenLogicMember.mRegisterEvent)
            {
                mEventReceiver.RegisterEvent(EEventName.EN_RESULTFB_RET_SUCCESS);
                mEventReceiver.RegisterEvent(EEventName.EN_Battle_Result);
                mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
                mNonPersistenLogicMember.mRegisterEvent = true;
            }

            #region NELY对话

            // The region type of the current region picks the exit flow; types with no case here
            // only get the event registration above.
            PublicEnum.ERegionType type = Region.getRegionType(PlayState.regionResId);
            switch (type)
            {
                case PublicEnum.ERegionType.ERT_ARENA:// 竞技场PVE
                    {
                        // In each ShowTwoButtonCancle call the middle delegate carries the exit
                        // action, and the first and last only hide the box and clear the stored
                        // reference.
                        mNonPersistenLogicMember.mMsgBox = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                            StrTable.getStr(100026),
                            StrTable.getStr(100910),
                            "",
                            StrTable.getStr(100096),
                            StrTable.getStr(100176),
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            },
                            delegate(UI2DBase self)
                            {
                                // ExitGame runs only if the battle controller is an
                                // ArenaController; any other controller means the confirm does
                                // nothing.
                                PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                                if (playState != null)
                                {
                                    ArenaController controller = playState.BattleController as ArenaController;
                                    if (controller != null)
                                    {
                                        controller.ExitGame(); // 结束战斗 回城
                                    }
                                }
                            },
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            });
                    }
                    break;
                case PublicEnum.ERegionType.ERT_ARENA_FOR_FUN:// 趣味竞技场
                    {
                        mNonPersistenLogicMember.mMsgBox = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                            StrTable.getStr(100026),
                            StrTable.getStr(100910),
                            "",
                            StrTable.getStr(100096),
                            StrTable.getStr(100176),
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            },
                            delegate(UI2DBase self)
                            {
                                PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                                if (playState != null)
                                {
                                    // Same pattern as the arena case but for ArenaLController.
                                    ArenaLController controller = playState.BattleController as ArenaLController;
                                    if (controller != null)
                                    {
                                        controller.ExitGame(); // 结束战斗 回城
                                    }
                                }
                            },
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            });
                    }
                    break;
                case PublicEnum.ERegionType.ETR_OFFLINE_ARENA:// 离线竞技场战斗
                    {
                        mNonPersistenLogicMember.mMsgBox = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                            StrTable.getStr(100026),
                            StrTable.getStr(100910),
                            "",
                            StrTable.getStr(100096),
                            StrTable.getStr(100176),
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            },
                            delegate(UI2DBase self)
                            {
                                PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                                if (playState != null)
                                {
                                    // Same pattern for ArenaOController.
                                    ArenaOController controller = playState.BattleController as ArenaOController;
                                    if (controller != null)
                                    {
                                        controller.ExitGame(); // 结束战斗 回城
                                    }
                                }
                            },
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            });
                    }
                    break;
                case PublicEnum.ERegionType.ERT_RealTime_QIE_CUO:// 切磋
                    {
                        // Uses its own message text but otherwise follows the arena pattern with
                        // QieCuoController.
                        mNonPersistenLogicMember.mMsgBox = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                            StrTable.getStr(100026),
                            StrTable.getStr(100911),
                            "",
                            StrTable.getStr(100096),
                            StrTable.getStr(100176),
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            },
                            delegate(UI2DBase self)
                            {
                                PlayState playState = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                                if (playState != null)
                                {
                                    QieCuoController controller = playState.BattleController as QieCuoController;
                                    if (controller != null)
                                    {
                                        controller.ExitGame(); // 结束战斗 回城
                                    }
                                }
                            },
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            });
                        break;
                    }
                case PublicEnum.ERegionType.ERT_PAOKU:// 跑酷
                    {
                        // Base score stays 0 when no difficulty config is found, which makes every
                        // derived score below 0 too.
                        int BaoDiFenShu = 0;
                        DailyDifficulty data = Singleton<DailyDifficultyMgr>.GetSingleton().GetCfg(NetProto.DailyActivityType.E_DAT_PAOKU, NELYSystemUI.mtuichuLevel);
                        if (data != null)
                        {
                            BaoDiFenShu = data.BaoDiFenShu;
                        }

                        // Bonus rates are stored scaled by 10000: e.g. a VIP value of 1500 and a
                        // card bonus of 500 give 0.15 + 0.05 = 0.2.
                        float mNelyJFJia = VipManager.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mNelyJFAdditionReaction / 10000.0f;
                        mNelyJFJia += TeQuanKaPropertyMgr.GetSingleton().GetNELYJiFenJiaCheng()/10000.0f;

                        // Score with bonus, rounded to int: e.g. coefficient 2, base 100, bonus
                        // 0.2 gives 2 × 100 × 1.2 = 240.
                        int AddNum = Convert.ToInt32(DailyScoreMgr.GetSingleton().DailyScoreXiShuDic[((int)NELYSystemUI.mtuichuLevel)].XiShu * BaoDiFenShu * (1 + mNelyJFJia));

                        // Builds "base+bonus" with NGUI color markup before the bonus part: with
                        // the numbers above this is "200", the tag, "+", then "40".
                        string emptyString = (DailyScoreMgr.GetSingleton().DailyScoreXiShuDic[((int)NELYSystemUI.mtuichuLevel)].XiShu * BaoDiFenShu).ToString() + "[00FF00FF]+" + (DailyScoreMgr.GetSingleton().DailyScoreXiShuDic[((int)NELYSystemUI.mtuichuLevel)].XiShu * BaoDiFenShu * mNelyJFJia).ToString();

                        // The extra arguments set depth Level_5000, left alignment and pass the
                        // score string built above.
                        mNonPersistenLogicMember.mMsgBox = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                            StrTable.getStr(100026),
                            string.Format(StrTable.getStr(100912), BaoDiFenShu),
                            "",
                            StrTable.getStr(100096),
                            StrTable.getStr(100176),
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            },
                            delegate(UI2DBase self)
                            {
                                // On confirm the local activity type is cleared and the return
                                // mode set before the server is told the run ended with result -1
                                // and asked to return to the main city.
                                PlayState.mainPlayer.Attribute.CurDailyActType = NetProto.DailyActivityType.E_DAT_NONE;
                                PlayState.mReturnMainCity = PlayState.returnMainCity.NELY;

                                NetProto.CCMsgResultDailyAct msgResult = new NetProto.CCMsgResultDailyAct();
                                msgResult.type = NetProto.DailyActivityType.E_DAT_PAOKU;
                                msgResult.result = -1;
                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgResultDailyActRegion, msgResult, ENetSession.ENS_C2S);

                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);

                                // The box is hidden through the stored reference rather than self,
                                // then cleared.
                                if (mNonPersistenLogicMember.mMsgBox != null)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(mNonPersistenLogicMember.mMsgBox);
                                    mNonPersistenLogicMember.mMsgBox = null;
                                }
                            },
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            },
                            null,
                            false,
                            UI2DBase.DepthLevel.Level_5000,
                            NGUIText.Alignment.Left,
                            emptyString);

                    }
                    break;
                // Dungeon exit differs by dungeon kind: team dungeons are checked first via
                // RelicCfgManager.
                case PublicEnum.ERegionType.ERT_FB:// 副本
                    {
                        mNonPersistenLogicMember.mMsgBox = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                            StrTable.getStr(100026),
                            StrTable.getStr(100910),
                            "",
                            StrTable.getStr(100096),
                            StrTable.getStr(100176),
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            },
                            delegate(UI2DBase self)
                            {
                                // 组队副本
                                if (Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)PlayState.regionResId))
                                {
                                    // Team dungeon: the multiplayer house UI is marked not
                                    // complete and a back-to-main-city request with isComplete
                                    // false is sent.
                                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().mPersistenLogicMember.mBackComplete = false;

                                    NetProto.CMsgBackToMainRegion mBackInfo = new NetProto.CMsgBackToMainRegion();
                                    mBackInfo.isComplete = false;
                                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, mBackInfo, ENetSession.ENS_C2S);
                                }
                                else
                                {
                                    // Ordinary dungeon: a result with 0 is sent; the
                                    // EN_RESULTFB_RET_SUCCESS branch in OnEvent handles the
                                    // teardown when that event arrives.
                                    NetProto.CCMsgResultFB info = new NetProto.CCMsgResultFB();
                                    info.result = 0;
                                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgResultFB, info, ENetSession.ENS_C2S);
                                }
                            },
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            });
                        break;
                    }
                case PublicEnum.ERegionType.ERT_DAZHUANG:
                    {
                        // Same score calculation as the parkour case; only the activity type in
                        // the result message differs.
                        int BaoDiFenShu = 0;
                        DailyDifficulty data = Singleton<DailyDifficultyMgr>.GetSingleton().GetCfg(NetProto.DailyActivityType.E_DAT_PAOKU, NELYSystemUI.mtuichuLevel);
                        if (data != null)
                        {
                            BaoDiFenShu = data.BaoDiFenShu;
                        }

                        float mNelyJFJia = VipManager.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mNelyJFAdditionReaction / 10000.0f;
                        mNelyJFJia += TeQuanKaPropertyMgr.GetSingleton().GetNELYJiFenJiaCheng() / 10000.0f;

                        int AddNum = Convert.ToInt32(DailyScoreMgr.GetSingleton().DailyScoreXiShuDic[((int)NELYSystemUI.mtuichuLevel)].XiShu * BaoDiFenShu * (1 + mNelyJFJia));

                        string emptyString = (DailyScoreMgr.GetSingleton().DailyScoreXiShuDic[((int)NELYSystemUI.mtuichuLevel)].XiShu * BaoDiFenShu).ToString() + "[00FF00FF]+" + (DailyScoreMgr.GetSingleton().DailyScoreXiShuDic[((int)NELYSystemUI.mtuichuLevel)].XiShu * BaoDiFenShu * mNelyJFJia).ToString();

                        mNonPersistenLogicMember.mMsgBox = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                            StrTable.getStr(100026),
                            string.Format(StrTable.getStr(100912), BaoDiFenShu),
                            "",
                            StrTable.getStr(100096),
                            StrTable.getStr(100176),
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            },
                            delegate(UI2DBase self)
                            {
                                PlayState.mainPlayer.Attribute.CurDailyActType = NetProto.DailyActivityType.E_DAT_NONE;

                                NetProto.CCMsgResultDailyAct msgResult = new NetProto.CCMsgResultDailyAct();
                                msgResult.type = NetProto.DailyActivityType.E_DAT_DAZHUANG;
                                msgResult.result = -1;
                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgResultDailyActRegion, msgResult, ENetSession.ENS_C2S);

                                PlayState.mReturnMainCity = PlayState.returnMainCity.NELY;
                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);

                                if (mNonPersistenLogicMember.mMsgBox != null)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(mNonPersistenLogicMember.mMsgBox);
                                    mNonPersistenLogicMember.mMsgBox = null;
                                }
                            },
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            },
                            null,
                            false,
                            UI2DBase.DepthLevel.Level_5000,
                            NGUIText.Alignment.Left,
                            emptyString);

                    }
                    break;
                case PublicEnum.ERegionType.ERT_ZHAOCHA:
                    {
                        // Same score calculation again, reporting E_DAT_ZHAOCHA in the result
                        // message.
                        int BaoDiFenShu = 0;
                        DailyDifficulty data = Singleton<DailyDifficultyMgr>.GetSingleton().GetCfg(NetProto.DailyActivityType.E_DAT_PAOKU, NELYSystemUI.mtuichuLevel);
                        if (data != null)
                        {
                            BaoDiFenShu = data.BaoDiFenShu;
                        }

                        float mNelyJFJia = VipManager.GetSingleton().GetVIPCfg(PlayState.mainPlayer.Attribute.mVIPLevel).mNelyJFAdditionReaction / 10000.0f;
                        mNelyJFJia += TeQuanKaPropertyMgr.GetSingleton().GetNELYJiFenJiaCheng() / 10000.0f;

                        int AddNum = Convert.ToInt32(DailyScoreMgr.GetSingleton().DailyScoreXiShuDic[((int)NELYSystemUI.mtuichuLevel)].XiShu * BaoDiFenShu * (1 + mNelyJFJia));

                        string emptyString = (DailyScoreMgr.GetSingleton().DailyScoreXiShuDic[((int)NELYSystemUI.mtuichuLevel)].XiShu * BaoDiFenShu).ToString() + "[00FF00FF]+" + (DailyScoreMgr.GetSingleton().DailyScoreXiShuDic[((int)NELYSystemUI.mtuichuLevel)].XiShu * BaoDiFenShu * mNelyJFJia).ToString();

                        mNonPersistenLogicMember.mMsgBox = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                            StrTable.getStr(100026),
                            string.Format(StrTable.getStr(100912), BaoDiFenShu),
                            "",
                            StrTable.getStr(100096),
                            StrTable.getStr(100176),
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            },
                            delegate(UI2DBase self)
                            {
                                PlayState.mainPlayer.Attribute.CurDailyActType = NetProto.DailyActivityType.E_DAT_NONE;

                                NetProto.CCMsgResultDailyAct msgResult = new NetProto.CCMsgResultDailyAct();
                                msgResult.type = NetProto.DailyActivityType.E_DAT_ZHAOCHA;
                                msgResult.result = -1;
                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgResultDailyActRegion, msgResult, ENetSession.ENS_C2S);

                                PlayState.mReturnMainCity = PlayState.returnMainCity.NELY;
                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);

                                if (mNonPersistenLogicMember.mMsgBox != null)
                                {
                                    Singleton<MsgBox>.GetSingleton().Hide(mNonPersistenLogicMember.mMsgBox);
                                    mNonPersistenLogicMember.mMsgBox = null;
                                }
                            },
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            },
                            null,
                            false,
                            UI2DBase.DepthLevel.Level_5000,
                            NGUIText.Alignment.Left,
                            emptyString);

                    }
                    break;
                // Outdoor regions leave at once with no confirmation box.
                case PublicEnum.ERegionType.ETR_OUTDOOR:
                    {
                        // Each scene item's model and gather object are destroyed immediately,
                        // then the list is cleared so nothing refers to the destroyed objects.
                        for (int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
                        {
                            if (null != Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel)
                            {
                                GameObject.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel.mGameObject);
                            }
                            if (null != Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi)
                            {
                                GameObject.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi);
                            }
                        }
                        Singleton<SceneGoodsManager>.GetSingleton().allGoods.Clear();
                        // Posts EN_STOP_MAINAIHEART before requesting the return to the main city.
                        Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MAINAIHEART);
                        Singleton<EventManager>.GetSingleton().PostEvent(_event);

                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
                    }
                    break;
                case PublicEnum.ERegionType.ETR_DuoQi:
                    {
                        // Confirm sends the back-to-city request and then hides the box.
                        mNonPersistenLogicMember.mMsgBox = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                         StrTable.getStr(100026),
                         StrTable.getStr(100910),
                         "",
                         StrTable.getStr(100096),
                         StrTable.getStr(100176),
                         delegate(UI2DBase self)
                         {
                             Singleton<MsgBox>.GetSingleton().Hide(self);
                             mNonPersistenLogicMember.mMsgBox = null;
                         },
                         delegate(UI2DBase self)
                         {
                             Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);

                             if (mNonPersistenLogicMember.mMsgBox != null)
                             {
                                 Singleton<MsgBox>.GetSingleton().Hide(mNonPersistenLogicMember.mMsgBox);
                                 mNonPersistenLogicMember.mMsgBox = null;
                             }
                         },
                         delegate(UI2DBase self)
                         {
                             Singleton<MsgBox>.GetSingleton().Hide(self);
                             mNonPersistenLogicMember.mMsgBox = null;
                         });
                        break;
                    }
                case PublicEnum.ERegionType.ETR_XIAGU:
                    {
                        // Like the outdoor case this leaves without confirmation, but it does not
                        // clear scene items.
                        Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MAINAIHEART);
                        Singleton<EventManager>.GetSingleton().PostEvent(_event);

                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
                    }
                    break;
                case PublicEnum.ERegionType.ETR_SHI_LIAN:// 试炼场
                    {
                        mNonPersistenLogicMember.mMsgBox = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(
                            StrTable.getStr(100026),
                            StrTable.getStr(100910),
                            "",
                            StrTable.getStr(100096),
                            StrTable.getStr(100176),
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            },
                            delegate(UI2DBase self)
                            {
                                // Confirm sends an act protocol with is_exit true for the current
                                // challenge level; OnEvent's EN_Battle_ActProto branch waits for a
                                // reply carrying that flag.
                                NetProto.MsgActProtos msgActProto = new NetProto.MsgActProtos();
                                msgActProto.act_type = NetProto.eActType.AT_SHI_LIAN;
                                msgActProto.shi_lian = new NetProto.MsgShiLianClientProto();
                                msgActProto.shi_lian.level_id = ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel;
                                msgActProto.shi_lian.shi_lian_result = new NetProto.MsgShiLianResult();
                                msgActProto.shi_lian.shi_lian_result.is_exit = true;
                                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, msgActProto, ENetSession.ENS_C2S);

                            },
                            delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                                mNonPersistenLogicMember.mMsgBox = null;
                            });
                        break;
                    }
                // These region types show no box and send nothing; a click only hides any old box
                // and registers the events.
                case PublicEnum.ERegionType.ERT_TeamFB:// 组队副本
                case PublicEnum.ERegionType.ERT_QI_KA_PAN:
                case PublicEnum.ERegionType.ERT_DaXiYou:
                case PublicEnum.ERegionType.ERT_DaMaoXian:
                case PublicEnum.ERegionType.ERT_DaFanChang:
                case PublicEnum.ERegionType.ETR_ORE_FIGHT:// 矿石争夺活动
                    {
                        break;
                    }
            }
            #endregion
        }

        /// <summary>
        /// Flips both channels together: if either is on, both become muted; if both were muted,
        /// both are unmuted. The icon and label are then redrawn.
        /// </summary>
        private void AudioOnClick(GameObject obj)
        {
            bool isAudio = !(Singleton<SoundManager>.GetSingleton().MuteBackgroundMusic && Singleton<SoundManager>.GetSingleton().MuteSoundEffect);
            Singleton<SoundManager>.GetSingleton().MuteBackgroundMusic = Singleton<SoundManager>.GetSingleton().MuteSoundEffect = isAudio;

            RefreshAudio();
        }

        /// <summary>
        /// Closing also resumes time and restores the energy flag when this open paused them.
        /// </summary>
        private void ContinueOnClick(GameObject obj)
        {
            Close();
        }
    }
}
