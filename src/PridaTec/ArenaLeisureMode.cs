/*
 * Runs an arena screen for one open/close cycle. Open builds the 2D UI, binds buttons, red points
 * and the back event, subscribes to EN_Battle_ActProto and asks the server for an
 * ARENA_PLAYER_DATA_UPDATE. OnEvent handles the reply by calling Refresh and RefreshJFPrize, which
 * redraw the prompts, the score bar and the restore label. All per-open objects live in a
 * NonPersistenLogicMember that Open creates and Close destroys and nulls, so every method that
 * reads it assumes the screen is open. Update counts down the restore label and asks for fresh
 * data when the countdown reaches zero.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using NetProto;
namespace PridaTec
{
    /// <summary>
    /// mState, inherited from BaseUI, gates the work: Open returns early when already open, Close
    /// does nothing unless open, and both refresh methods check it.
    /// </summary>
    public class ArenaLeisureMode : BaseUI
    {
        /// <summary>
        /// Holds everything created or cached for a single Open-to-Close cycle, so one Destroy call
        /// followed by dropping the reference releases it all.
        /// </summary>
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Fetched on demand by RefreshJFPrize; Update only ticks while this label's GameObject
            /// is active.
            /// </summary>
            public UILabel mRestoreTimeLabel;
            /// <summary>
            /// Whole seconds left on the countdown, clamped to 0 once the time is past due.
            /// </summary>
            public int mRestoreTime;
            /// <summary>
            /// Throttle in seconds for the data request that Update sends at zero; RefreshJFPrize
            /// resets it to 0, so the next time-out sends at once.
            /// </summary>
            public float mRestoreSendTime;
            public NGUIParticle mParticle;
            public NGUIParticle mGoBaoXiang;
            public NGUIParticle mGetEffect;
            public NGUIParticle mFullEffect;
            public Animator mAnimator;
            /// <summary>
            /// Bar value during the icon animation; it starts at the shown score and rises by one
            /// as each icon's scale tween finishes.
            /// </summary>
            public int mTempJinDu;
            public GameObject mBaoXiangObj;
            public bool mHelpShowArenaEnter = false;
            /// <summary>
            /// Marks on the progress bar: the five children "0" to "4" under JinDu, plus clones of
            /// the first one that SetShuXian adds.
            /// </summary>
            public List<GameObject> mListShuXian = new List<GameObject>();
            public void Destroy()
            {
                // Each pooled effect goes back to the pool before UnHandleMatche detaches it, the
                // same pair used wherever an effect is replaced.
                if (mParticle.mInstance != null)
                {
                    ParticlePoolManager.GetSingleton().RetrieveInstant(mParticle.mInstance);
                    mParticle.UnHandleMatche();
                }
                // mGetEffect and mFullEffect are only assigned once RefreshJFPrize has run, so
                // they may still be null here.
                if(mGetEffect != null)
                {
                    if (mGetEffect.mInstance != null)
                    {
                        ParticlePoolManager.GetSingleton().RetrieveInstant(mGetEffect.mInstance);
                        mGetEffect.UnHandleMatche();
                    }
                }
                if(mFullEffect != null)
                {
                    if (mFullEffect.mInstance != null)
                    {
                        ParticlePoolManager.GetSingleton().RetrieveInstant(mFullEffect.mInstance);
                        mFullEffect.UnHandleMatche();
                    }
                }
                // mAnimator is cleared along with it because it was read from the instance that
                // HandleDelete removes.
                if(mGoBaoXiang != null)
                {
                    mGoBaoXiang.HandleDelete();
                    mGoBaoXiang = null;
                    mAnimator = null;
                    
                }
                // Destroys the five prefab marks as well as the clones; DestroyImmediate removes
                // them at once instead of at the end of the frame.
                for (int e = 0; e < mListShuXian.Count; e++)
                {
                    
                    mListShuXian[e].transform.parent = null;
                    GameObject.DestroyImmediate(mListShuXian[e]);
                }
                mListShuXian.Clear();
                mTempJinDu = 0;
            }
        }
        /// <summary>
        /// Null whenever the screen is not open.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember = null;
        /// <summary>
        /// Lives from Init to UnInit. EN_CLOSE_ARENAMAIN_UI stays registered the whole time, while
        /// EN_Battle_ActProto is registered only between Open and Close.
        /// </summary>
        EventReceiver mEventReceiver;
        public override void Init()
        {
            // Registering the close event here lets it close the screen from any state, because
            // Close ignores the call unless the screen is open.
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_CLOSE_ARENAMAIN_UI);
            mState = UIModulesState.init;
        }
        public override void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_CLOSE_ARENAMAIN_UI);
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }
        /// <summary>
        /// helpShowArenaEnter is stored for Close, which reactivates the ArenaEnter UI only when
        /// this was true.
        /// </summary>
        public void Open(bool helpShowArenaEnter = false)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            // The UI instance must exist before any of the lookups below, because they all search
            // its transform.
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000,
               UI2DBase.IntractiveWhitSceneType.Default);

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mHelpShowArenaEnter = helpShowArenaEnter;
            mNonPersistenLogicMember.mParticle = mUI2DBase.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform, "FindMatchPlayerBtn/Effect");
            Transform trans = mUI2DBase.GameObject.transform.FindChild("JiFenAward");
            mNonPersistenLogicMember.mBaoXiangObj = trans.FindChild("BaoXiang").gameObject;
            mNonPersistenLogicMember.mGoBaoXiang = mNonPersistenLogicMember.mBaoXiangObj.GetComponent<NGUIParticle>();
            // HandleCreate has to run before the next line, because the Animator is read from the
            // instance it creates.
            mNonPersistenLogicMember.mGoBaoXiang.HandleCreate("CBX_03");
            mNonPersistenLogicMember.mAnimator = mNonPersistenLogicMember.mGoBaoXiang.mInstance.GetComponent<Animator>();
            // Places and scales the created instance at a fixed local position and scale under the
            // BaoXiang object.
            mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localPosition = new UnityEngine.Vector3(-0.5F, 8.3f, 0);
            mNonPersistenLogicMember.mGoBaoXiang.mInstance.transform.localScale = new UnityEngine.Vector3(25f, 25f, 25f);
            // Clicks on the BaoXiang object go to OnClickGetBaoXiang, which checks the score and
            // the count before sending anything.
            UIEventListener.Get(mNonPersistenLogicMember.mBaoXiangObj).onClick = OnClickGetBaoXiang;
            // Each button is bound through UIButtonDelayMgr with the same argument 1, keyed to
            // this module, rather than with a plain onClick.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "FindMatchPlayerBtn").gameObject, 1,new UIEventListener.VoidDelegate[]{OnClickFindPlayer});
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "ButtomButton/EmBattleBtn").gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickEm });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "ButtomButton/RankBtn").gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickRankList });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "ButtomButton/BattleReportBtn").gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickBttleReport });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "ButtomButton/HeroBtn").gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickHero });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "ButtomButton/ShopBtn").gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickShop });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, "ButtomButton/JiaoXueBtn").gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickJiaoXue });
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, "ArenaStage/LeftTex"), "JJC_huawen"); 
            Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, mUI2DBase.GetComponent<UITexture>(mUI2DBase.GameObject.transform, "ArenaStage/RightTex"), "JJC_huawen");
            
            mUI2DBase.Show("");

            // Hides the other UIs but this one; Close undoes this with RestoreHideAll.
            UIManager.GetSingleton().HideAll(mUI2DBase);

            // Set before the request below, so the reply's Refresh and RefreshJFPrize pass their
            // open-state checks.
            mState = UIModulesState.open;

            // The back button routes to OnClickClose, and the list chooses which money types the
            // top bar shows while this screen is up.
            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(new UIEventListener.VoidDelegate(OnClickClose), StrTable.getStr(100256u, "Code.txt"),new List<PublicEnum.MoneyType>(){PublicEnum.MoneyType.MT_JJCBi, PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_JinBi });

            // Registered before the request is sent so the reply is not missed; Close unregisters
            // it.
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);

            // Asks for the player's arena data. The reply comes back as EN_Battle_ActProto with
            // sub_proto ARENA_PLAYER_DATA_UPDATE, and OnEvent then runs both refresh methods.
            MsgActProtos info = new MsgActProtos();
            info.act_type = eActType.AT_ARENA;
            info.arena = new MsgArenaProto();
            info.arena.sub_proto = MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, info);

            // Each red point gets its TiShi child under a bottom button; Close unregisters all
            // three.
            RedPointSystem.GetSingleton().GetRedPoint<TipsForPVPUIStarorBR>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, "ButtomButton/HeroBtn/TiShi"));
            RedPointSystem.GetSingleton().GetRedPoint<JJCZhenRongRedPoint>().RegisterGameObject(mUI2DBase.GameObject.transform.FindChild("ButtomButton/EmBattleBtn/TiShi").gameObject);
            RedPointSystem.GetSingleton().GetRedPoint<JJCShopRedPoint>().RegisterGameObject(mUI2DBase.GameObject.transform.FindChild("ButtomButton/ShopBtn/TiShi").gameObject);

            NewUIModulesManager.GetSingleton().GetUIModules<OpenGamePlayUI>().Handle();

            OpenPost();

            // Done last because Update dereferences mNonPersistenLogicMember, which is fully built
            // by now.
            RegistUpdate();
        }
        public override void Close()
        {
            if (mState == UIModulesState.open )
            {
                // Copied before the member object is destroyed and nulled a few lines below.
                bool isLei = mNonPersistenLogicMember.mHelpShowArenaEnter;
                // Unregistered first so Update cannot run against the member object after it is
                // nulled.
                UnRegistUpdate();

                NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
                mNonPersistenLogicMember.Destroy();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();

                // The UI is destroyed before RestoreHideAll, which undoes the HideAll from Open.
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                UIManager.GetSingleton().RestoreHideAll();

                mUI2DBase = null;

                mState = UIModulesState.close;

                RedPointSystem.GetSingleton().GetRedPoint<TipsForPVPUIStarorBR>().UnRegisterGameObject();
                RedPointSystem.GetSingleton().GetRedPoint<JJCZhenRongRedPoint>().UnRegisterGameObject();
                RedPointSystem.GetSingleton().GetRedPoint<JJCShopRedPoint>().UnRegisterGameObject();

                // ArenaEnter is reactivated only when this screen was opened with the flag and
                // that module's UI object still exists.
                if (isLei && NewUIModulesManager.GetSingleton().GetUIModules<ArenaEnter>().mUI2DBase != null && null != NewUIModulesManager.GetSingleton().GetUIModules<ArenaEnter>().mUI2DBase.GameObject)
                {
                    NewUIModulesManager.GetSingleton().GetUIModules<ArenaEnter>().mUI2DBase.GameObject.SetActive(true);
                }
                UI2DBase.AdjustIntractiveWhitScene();

                ClosePost("");
            }
        }

        void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Returns true for every event. EN_Battle_ActProto only arrives while the screen is open,
        /// so mNonPersistenLogicMember and mUI2DBase are set in that branch.
        /// </summary>
        bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_CLOSE_ARENAMAIN_UI)
            {
                Close();
                return true;
            }
            if (evt.GetName() == EEventName.EN_Battle_ActProto)
            {
                MsgActProtos msg = evt.GetParam("info") as MsgActProtos;
                // A match-start reply for AT_ARENA_FOR_FUN ends the guide step on the find button
                // and opens the matching UI with the server's cost_time.
                if (msg != null && msg.act_type == eActType.AT_ARENA_FOR_FUN && msg.arena.start_match != null)
                {
                    GuideUI.Instance().GuideEnd(mUI2DBase.FindChild("FindMatchPlayerBtn").gameObject.GetInstanceID()); 
                    NewUIModulesManager.GetSingleton().GetUIModules<ArenaFindPlayerUI>().Open((int)msg.arena.start_match.cost_time, msg.act_type);
                }
                // The guide id is stored for a start_match of any act type, not only
                // AT_ARENA_FOR_FUN.
                if (msg != null && msg.arena != null && msg.arena.start_match != null)
                {
                    PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJiaoXueGuanKaId = (int)msg.arena.start_match.guide;
                }
                if (msg != null)
                {
                    if (msg.act_type == eActType.AT_ARENA || msg.act_type == eActType.AT_ARENA_FOR_FUN)
                    {
                        // client_user_data carries back the value OnClickBttleReport put in the
                        // request, so OpenBattleReport_L means the report screen is waiting for
                        // mLArenaRecord.
                        if (msg.arena.pl_act_data != null && msg.arena.pl_act_data.client_user_data != null)
                        {
                            eArenaClientAction actType = (eArenaClientAction)msg.arena.pl_act_data.client_user_data.value;
                            if (actType == eArenaClientAction.OpenBattleReport_L)
                            {
                                NewUIModulesManager.GetSingleton().GetUIModules<ArenaBattleReport>().Refresh(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLArenaRecord, 1);
                            }
                        }
                        // A data update for either act type ends the guide step on the BaoXiang
                        // object and redraws the prompts and the score bar.
                        if(msg.arena.sub_proto == MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE)
                        {
                            GuideUI.Instance().GuideEnd(mNonPersistenLogicMember.mBaoXiangObj.GetInstanceID());

                            Refresh();
                            RefreshJFPrize();
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Sends the enter request; the match start comes back later as EN_Battle_ActProto and is
        /// handled in OnEvent.
        /// </summary>
        void OnClickFindPlayer(GameObject obj)
        {
            MsgReqEnterAct netInfo = new MsgReqEnterAct();
            netInfo.act_type = eActType.AT_ARENA_FOR_FUN;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2RMsgReqEnterAct, netInfo);
            // The click effect is restarted on each press: any running instance goes back to the
            // pool before a fresh one is attached.
            if (mNonPersistenLogicMember.mParticle.mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(mNonPersistenLogicMember.mParticle.mInstance);
                mNonPersistenLogicMember.mParticle.UnHandleMatche();
            }
            mNonPersistenLogicMember.mParticle.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_dianji").ParticleGO);
        }

        void OnClickEm(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());

            NewUIModulesManager.GetSingleton().GetUIModules<BuZhenUI>().Open(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1));
        }

        void OnClickRankList(GameObject obj)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<RankListMainUI>().OpenRanListByType(eRankType.RT_ARENA_LOCAL);
        }
        /// <summary>
        /// Tags the update request with OpenBattleReport_L and opens the report at once; OnEvent
        /// fills it with mLArenaRecord when the tagged reply arrives.
        /// </summary>
        void OnClickBttleReport(GameObject obj)
        {
            // 战斗录像 
            MsgActProtos info = new MsgActProtos();
            info.act_type = eActType.AT_ARENA_FOR_FUN;
            info.arena = new MsgArenaProto();
            info.arena.sub_proto = MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE;
            info.arena.pl_act_data = new MsgArenaPlayerData();
            info.arena.pl_act_data.client_user_data = new MsgInt();
            info.arena.pl_act_data.client_user_data.value = (int)eArenaClientAction.OpenBattleReport_L;

            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, info);


            NewUIModulesManager.GetSingleton().GetUIModules<ArenaBattleReport>().Open();
        }
        void OnClickHero(GameObject go)
        {
            NewUIModulesManager.GetSingleton().GetUIModules<WuJiangRongQi>().Open();
        }

        void OnClickShop(GameObject go)
        {
            GuideUI.Instance().GuideEnd(go.GetInstanceID());
            // Looks up an opening condition by a fixed id; when ReachCondition fails, the shop is
            // not opened.
            OpeningCondition mOpenShopConditionInfo = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(18);

            if(!CommonUtils.ReachCondition(mOpenShopConditionInfo.gKCondition,mOpenShopConditionInfo.levelCondition,mOpenShopConditionInfo.arenaStage,mOpenShopConditionInfo.victoryCount,false,0))
            {
                return;
            }
            NewUIModulesManager.GetSingleton().GetUIModules<ArenaShopUI>().Open();
        }

        void OnClickJiaoXue(GameObject obj)
        {
            GuideUI.Instance().GuideEnd(obj.GetInstanceID());
            NewUIModulesManager.GetSingleton().GetUIModules<JJCJiaoXueMainUI>().Open();
        }

        /// <summary>
        /// Two gates apply: the current score must be at least MaxJFForBaoXiang, and at least one
        /// BaoXiang must be available, or else a short prompt is shown.
        /// </summary>
        public void OnClickGetBaoXiang(GameObject go)
        {
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurScore < Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang)
            {
                return;
            }
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBaoXiangCount >= 1)
            {
                CCMsgOpenCardBaoXiang msg = new CCMsgOpenCardBaoXiang();
                msg.type = 3;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang, msg);

                // Hides the five flying icons "0" to "4" that RefreshJFPrize may have left active.
                Transform trans = mUI2DBase.GameObject.transform.FindChild("JiFenAward");
                for (int i = 0; i < 5; i++)
                {
                    trans.FindChild(i.ToString()).gameObject.SetActive(false);
                }
            }
            else
            {
                ShortPromptInDaTingSystem.GetSingleton().PopShortPrompt(StrTable.getStr(100257u, "Code.txt"));
            }
        }

        /// <summary>
        /// Shows TiShi if any guide entry marked for display has a guankaId that is missing from
        /// mJXPrizeInfo or maps to a value other than 3. For example, with shown entries mapped to
        /// 3 and to 1, the second one turns TiShi on and the loop stops there.
        /// </summary>
        public void RefreshJiaoXueTiShi()
        {
            bool mIsRefresh = false;
            for (int i = 0; i < Singleton<ArenaGuidePropertyMgr>.GetSingleton().mListArenaGuide.Count; i++)
            {
                ArenaGuideProperty info = Singleton<ArenaGuidePropertyMgr>.GetSingleton().mListArenaGuide[i];
                if (info.mIsShowForArenaGuide)
                {
                    if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJXPrizeInfo.ContainsKey(info.guankaId) && PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJXPrizeInfo[info.guankaId] != 3
                        || (!PlayState.mainPlayer.mCompleteMember.mArenaInfo.mJXPrizeInfo.ContainsKey(info.guankaId)))
                    {
                        mIsRefresh = true;
                        break;
                    }
                }
            }
            if (mIsRefresh)
            {
                mUI2DBase.FindChild("TiShi").gameObject.SetActive(true);
            }
            else
            {
                mUI2DBase.FindChild("TiShi").gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Stores the id as a player variable, so later refreshes and SysOpenClick read it back,
        /// and then redraws the prompt with its entry animation.
        /// </summary>
        public void OpenSysPrePrompt(int openId)
        {
            PlayState.mainPlayer.SetPlayerVaris("ArenaPreTiShiId", Convert.ToString(openId));

  
            RefreshOpenTiShi(true);

        }

        #region
        public void Refresh()
        {
            if (this.mState == UIModulesState.open)
            {
                RefreshOpenTiShi();
                RefreshJiaoXueTiShi();
            }
        }

        /// <summary>
        /// Adds enough marks for total-1 positions and shows mark k only when k &lt; cur and k &lt;
        /// total, at x = -82.6 + k*167/total. With total 5 and cur 3, posDis is 33.4, marks 1 and 2
        /// sit at -49.2 and -15.8, and marks 3 to 5 are hidden.
        /// </summary>
        void SetShuXian(int cur, int total)
        {
            Transform jindu = mUI2DBase.FindChild("JiFenAward").FindChild("JinDu");
            // The five prefab marks are collected once per open; the list is cleared in Destroy.
            if (mNonPersistenLogicMember.mListShuXian.Count == 0)
            {
                for (int i = 0; i < 5; i++)
                {
                    mNonPersistenLogicMember.mListShuXian.Add(jindu.FindChild(Convert.ToString(i)).gameObject);
                }
            }
            float posDis = 167.0f / (float)total;
            // With total 8, total-1 is 7, so clones named "5" and "6" are added and the list grows
            // to seven.
            if ((total - 1) > mNonPersistenLogicMember.mListShuXian.Count)
            {
                for (int j = mNonPersistenLogicMember.mListShuXian.Count; j < total - 1; j++)
                {
                    
                    GameObject mark = GameObject.Instantiate(mNonPersistenLogicMember.mListShuXian[0]);
                    mark.name = j.ToString();
                    CommonUtils.AddChild(jindu.gameObject, mark);
                    mNonPersistenLogicMember.mListShuXian.Add(mark);
                }
            }
            for (int k = 1; k <= mNonPersistenLogicMember.mListShuXian.Count; k++)
            {
                if (k < cur && k < total)
                {
                    mNonPersistenLogicMember.mListShuXian[k - 1].SetActive(true);
                    mNonPersistenLogicMember.mListShuXian[k - 1].transform.localPosition = new Vector3(-82.6f + k * posDis, 0, 0);
                }
                else
                {
                    mNonPersistenLogicMember.mListShuXian[k - 1].SetActive(false);
                }
            }
        }

        /// <summary>
        /// Redraws the score area. The bar first shows the score from before the last battle, then
        /// the flying icons step it up to the current score.
        /// </summary>
        public void RefreshJFPrize()
        {
            if (this.mState != UIModulesState.open)
            {
                return;
            }
            // Cleared so that Update's next time-out sends its request at once.
            mNonPersistenLogicMember.mRestoreSendTime = 0;
            Transform transRoot = mUI2DBase.GameObject.transform.FindChild("JiFenAward");
            transRoot.gameObject.SetActive(true);
            if(mNonPersistenLogicMember.mRestoreTimeLabel == null)
            {
                mNonPersistenLogicMember.mRestoreTimeLabel = transRoot.FindChild("Info").gameObject.GetComponent<UILabel>();
            }
            if(mNonPersistenLogicMember.mGetEffect == null)
            {
                mNonPersistenLogicMember.mGetEffect = transRoot.FindChild("GetEffect").gameObject.GetComponent<NGUIParticle>();
            }
            if(mNonPersistenLogicMember.mFullEffect == null)
            {
                mNonPersistenLogicMember.mFullEffect = transRoot.FindChild("FullEffect").gameObject.GetComponent<NGUIParticle>();
            }
            transRoot.FindChild("BaoXiangCount").gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100258u, "Code.txt"),PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBaoXiangCount);

            // Label cases: hidden when the count is at mMaxBaoXiang, counting down while today's
            // count is under the daily maximum, showing a fixed text when none are left, and
            // hidden otherwise.
            if(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBaoXiangCount == Singleton<ArenaProperty>.GetSingleton().mMaxBaoXiang)
            {
                mNonPersistenLogicMember.mRestoreTimeLabel.gameObject.SetActive(false);
            }
            else if(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mTodayBaoXiangCount < Singleton<ArenaProperty>.GetSingleton().mDailyMaxBaoXiang)
            {
                mNonPersistenLogicMember.mRestoreTimeLabel.gameObject.SetActive(true);
            }
            //防止开了别的设置活动取消，结果到今天最大值状态一直在计时
            else if(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBaoXiangCount <= 0)
            {
                mNonPersistenLogicMember.mRestoreTimeLabel.gameObject.SetActive(true);
                mNonPersistenLogicMember.mRestoreTimeLabel.text = string.Format(StrTable.getStr(100259u, "Code.txt"));
            }
            else
            {
                //这个数据来源于网络，一般服务器都会在恢复的时候通知客户端，万一客户端出现问题以网络为准
                mNonPersistenLogicMember.mRestoreTimeLabel.gameObject.SetActive(false);
            }

            // The score before the latest battle's gain. With mCurScore 7, mCurBattleScore 2 and a
            // maximum of 10, the bar shows 0.5 and "5/10", and two icons then raise it to 6 and 7.
            int shownScore = PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurScore - PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBattleScore;
            transRoot.FindChild("JinDu").gameObject.GetComponent<UISprite>().fillAmount = (float)shownScore / (float)Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang;

            transRoot.FindChild("JinDu/Label").gameObject.GetComponent<UILabel>().text = string.Format("{0}/{1}", shownScore, Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang);
            SetShuXian(shownScore, Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang);
            // The full effect is attached only when the shown score reaches the maximum; otherwise
            // any leftover instance is removed.
            if(shownScore >= Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang)
            {
                if(mNonPersistenLogicMember.mFullEffect.mInstance != null)
                {
                    ParticlePoolManager.GetSingleton().RetrieveInstant(mNonPersistenLogicMember.mFullEffect.mInstance);
                    mNonPersistenLogicMember.mFullEffect.UnHandleMatche();
                }
                mNonPersistenLogicMember.mFullEffect.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_jindutiao_02").ParticleGO);
            }
            else if(mNonPersistenLogicMember.mFullEffect.mInstance != null)
            {
                ParticlePoolManager.GetSingleton().RetrieveInstant(mNonPersistenLogicMember.mFullEffect.mInstance);
                mNonPersistenLogicMember.mFullEffect.UnHandleMatche();
            }

            // Each point gained in the last battle flies in as one icon, up to the five icon
            // children available.
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBattleScore > 0)
            {
                mNonPersistenLogicMember.mTempJinDu = shownScore;
                for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBattleScore && i < 5; i++)
                {
                    Component icon = transRoot.FindChild(i.ToString());
                    icon.gameObject.SetActive(true);
                    // Random point inside ArenaMainUI.mRect: the first TweenPosition moves the
                    // icon there, and the second starts from the same point.
                    Vector3 tempPos = new Vector3(UnityEngine.Random.Range(ArenaMainUI.mRect.xMin, ArenaMainUI.mRect.xMax), UnityEngine.Random.Range(ArenaMainUI.mRect.yMin, ArenaMainUI.mRect.yMax), 0);
                    TweenPosition[] positionTweens = icon.gameObject.GetComponents<TweenPosition>();
                    positionTweens[0].to = tempPos;
                    positionTweens[1].from = tempPos;

                    // The callback reads mNonPersistenLogicMember when the tween ends, not when it
                    // is set up, and adds one point to the bar each time.
                    icon.gameObject.GetComponent<TweenScale>().SetOnFinished(()
                    =>
                    {
                        mNonPersistenLogicMember.mTempJinDu ++;
                        transRoot.FindChild("JinDu").gameObject.GetComponent<UISprite>().fillAmount = (float)mNonPersistenLogicMember.mTempJinDu / (float)Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang;
                        transRoot.FindChild("JinDu/Label").gameObject.GetComponent<UILabel>().text = string.Format("{0}/{1}", mNonPersistenLogicMember.mTempJinDu, Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang);
                        SetShuXian(mNonPersistenLogicMember.mTempJinDu, Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang);

                        if(mNonPersistenLogicMember.mGetEffect.mInstance != null)
                        {
                            ParticlePoolManager.GetSingleton().RetrieveInstant(mNonPersistenLogicMember.mGetEffect.mInstance);
                            mNonPersistenLogicMember.mGetEffect.UnHandleMatche();
                        }
                        mNonPersistenLogicMember.mGetEffect.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_jingdutiao").ParticleGO);
                        // The full effect starts when the animated value lands exactly on the
                        // maximum.
                        if(mNonPersistenLogicMember.mTempJinDu == Singleton<ArenaProperty>.GetSingleton().MaxJFForBaoXiang)
                        {
                            if(mNonPersistenLogicMember.mFullEffect.mInstance != null)
                            {
                                ParticlePoolManager.GetSingleton().RetrieveInstant(mNonPersistenLogicMember.mFullEffect.mInstance);
                                mNonPersistenLogicMember.mFullEffect.UnHandleMatche();
                            }
                            mNonPersistenLogicMember.mFullEffect.HandleMatche(ParticlePoolManager.GetSingleton().getParticleGameModelInstant("eff_ui_hx_jjc_jindutiao_02").ParticleGO);
                        }
                        UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_015",UISoundManager.UISoundType._force);
                    }
                    );
                    // Appearance sounds are staggered by 0.3 seconds per icon: 0.1, 0.4, 0.7 and
                    // so on.
                    UISoundManager.GetSingleton().PlayUISound("UISounds/Crown_Appear", UISoundManager.UISoundType._force, 0.1f + 0.3f * i);
                }
                
                // Cleared so the next refresh shows the full score without playing the icons
                // again.
                PlayState.mainPlayer.mCompleteMember.mArenaInfo.mCurBattleScore = 0;
            }

        }
        #endregion
        /// <summary>
        /// An empty player variable counts as 0, meaning no pending system; any other id opens that
        /// system's prompt UI.
        /// </summary>
        void SysOpenClick(GameObject obj)
        {
            string allSysParm = PlayState.mainPlayer.GetPlayerVaris("ArenaPreTiShiId");
            int Id = Convert.ToInt32(allSysParm == "" ? "0" : allSysParm);
            if (Id != 0)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<OpenGamePlayNewUI>().Open(Id);
            }
        }

        /// <summary>
        /// Id 0 hides the panel. Otherwise the panel shows the icon, the name and the first unmet
        /// requirement of the system's opening condition.
        /// </summary>
        private void RefreshOpenTiShi(bool isPlayAni = false)
        {
            string allSysParm = PlayState.mainPlayer.GetPlayerVaris("ArenaPreTiShiId");
            int Id = Convert.ToInt32(allSysParm == "" ? "0" : allSysParm);
            Transform trans = mUI2DBase.GameObject.transform.FindChild("SysOpenTishi");
            if (Id == 0)
            {
                trans.gameObject.SetActive(false);
                return;
            }
            else
            {
                UIEventListener.Get(trans.gameObject).onClick = SysOpenClick;
                trans.gameObject.GetComponent<UISprite>().ResetAndUpdateAnchors();
                UpcomingList info = UpcomingListkMrg.GetSingleton().GstSysOpenParm(Id);
                // The condition is looked up through info.Opnelevel, not through the prompt id
                // itself.
                OpeningCondition mOpenConditionInfo = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(info.Opnelevel);

                trans.gameObject.SetActive(true);
                UITexture sysIconTex = trans.FindChild("SysIcon").GetComponent<UITexture>();

                Singleton<UIAssetDelayCommandMgr>.GetSingleton().SetDelayTexture(this, sysIconTex, info.uiIcon, null, 2, (UITexture tex) =>
                {
                    CommonUtils.AdjustSizeByResoruce(tex, 0, tex.height);
                });
                trans.FindChild("SysName").GetComponent<UILabel>().text = info.SysName;
                // Checked in order: condition met, then arena stage, then wins, then level. The
                // label keeps its old text when all three fields are 0.
                if (CommonUtils.ReachCondition(mOpenConditionInfo,true))
                {
                    trans.FindChild("OpenDuanwei").GetComponent<UILabel>().text = StrTable.getStr(100260u, "Code.txt");
                }
                else if (mOpenConditionInfo.arenaStage != 0)
                {
                    trans.FindChild("OpenDuanwei").GetComponent<UILabel>().text =  string.Format(StrTable.getStr(100261u, "Code.txt"), Singleton<ArenaStagePropertyMgr>.GetSingleton().GetArenaStageName(mOpenConditionInfo.arenaStage));
                }
                else if (mOpenConditionInfo.victoryCount != 0)
                {
                    // Shows the wins still needed; victoryCount 10 with mWinCount 4 gives 6.
                    trans.FindChild("OpenDuanwei").GetComponent<UILabel>().text = string.Format(StrTable.getStr(100262u, "Code.txt"), (mOpenConditionInfo.victoryCount - PlayState.mainPlayer.mCompleteMember.mArenaInfo.mWinCount));
                }
                else if (mOpenConditionInfo.levelCondition != 0)
                {
                    trans.FindChild("OpenDuanwei").GetComponent<UILabel>().text = string.Format(StrTable.getStr(100263u, "Code.txt"), mOpenConditionInfo.levelCondition);
                }
                // The entry animation removes the particle first and recreates it when the
                // rotation tween finishes, so it appears only after the panel has settled.
                if (isPlayAni)
                {
                    if (trans.FindChild("Particle").GetComponent<NGUIParticle>().mInstance != null)
                    {
                        trans.FindChild("Particle").GetComponent<NGUIParticle>().HandleDelete();
                    }
                    TweenPosition slideTween = trans.gameObject.GetComponent<TweenPosition>();
                    slideTween.enabled = true;
                    // The slide target is the panel's current local position, read before the
                    // tween is reset, and it starts at x 0 with the same y.
                    slideTween.to = trans.localPosition;
                    slideTween.from = new Vector3(0, slideTween.to.y, 0);
                    slideTween.ResetToBeginning();
                    slideTween.PlayForward();

                    TweenRotation rotateTween = trans.gameObject.GetComponent<TweenRotation>();
                    rotateTween.enabled = true;
                    rotateTween.ResetToBeginning();
                    rotateTween.PlayForward();
                    rotateTween.SetOnFinished(() =>
                    {
                        if (trans.FindChild("Particle").GetComponent<NGUIParticle>().mInstance == null)
                        {
                            trans.FindChild("Particle").GetComponent<NGUIParticle>().HandleCreate();
                        }
                    });

                    TweenScale scaleTween = trans.gameObject.GetComponent<TweenScale>();
                    scaleTween.enabled = true;
                    scaleTween.ResetToBeginning();
                    scaleTween.PlayForward();

                }
                else
                {
                    // Without the animation, the particle is created only if it is missing, so
                    // repeated refreshes do not stack instances.
                    if (trans.FindChild("Particle").GetComponent<NGUIParticle>().mInstance == null)
                    {
                        trans.FindChild("Particle").GetComponent<NGUIParticle>().HandleCreate();
                    }

                }

            }


        }
        /// <summary>
        /// Runs only while the restore label is active and today's count is under the daily
        /// maximum.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mNonPersistenLogicMember.mRestoreTimeLabel != null && mNonPersistenLogicMember.mRestoreTimeLabel.gameObject.activeSelf)
            {
				if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mTodayBaoXiangCount < Singleton<ArenaProperty>.GetSingleton().mDailyMaxBaoXiang)
				{
					// The next time is the stored restore timestamp, taken as seconds since 1970,
					// plus mBaoXiangRecoverTime. With a recover time of 1800 and 1000 seconds
					// already passed, 800 remain.
					System.DateTime nextChestTime = CommonUtils.GetTime1970(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mRestoreBaoXiangTime).AddSeconds(Singleton<ArenaProperty>.GetSingleton().mBaoXiangRecoverTime);
					System.DateTime now = CommonUtils.TimeNow;
					TimeSpan timeLeft = nextChestTime - now;
					// The int is compared with the unclamped double, so once the time is past due
					// the block runs every frame and drives the throttle below.
					if (mNonPersistenLogicMember.mRestoreTime != timeLeft.TotalSeconds)
					{
						mNonPersistenLogicMember.mRestoreTime = (int)timeLeft.TotalSeconds;
                        if (mNonPersistenLogicMember.mRestoreTime <= 0)
                        {
                            mNonPersistenLogicMember.mRestoreTime = 0;
                            // Sends at most once per roughly 3 seconds of frames while past due;
                            // the reply's RefreshJFPrize resets the throttle.
                            if (mNonPersistenLogicMember.mRestoreSendTime <= 0)
                            {
                                mNonPersistenLogicMember.mRestoreSendTime = 3 + deltaTime;
                                MsgActProtos info = new MsgActProtos();
                                info.act_type = eActType.AT_ARENA;
                                info.arena = new MsgArenaProto();
                                info.arena.sub_proto = MsgArenaProto.eSubProtoID.ARENA_PLAYER_DATA_UPDATE;
                                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, info);
                            }
                            mNonPersistenLogicMember.mRestoreSendTime -= deltaTime;
                        }
                        // 4000 seconds gives hours, minutes and seconds 1, 6 and 40; 800 seconds
                        // has 0 hours and uses the minutes format, giving 13 and 20.
                        if (mNonPersistenLogicMember.mRestoreTime / 3600 != 0)
                        {
                            mNonPersistenLogicMember.mRestoreTimeLabel.text = string.Format(StrTable.getStr(100264u, "Code.txt"), mNonPersistenLogicMember.mRestoreTime / 3600, (mNonPersistenLogicMember.mRestoreTime % 3600) / 60, mNonPersistenLogicMember.mRestoreTime % 60);
					}
						else
						{
							mNonPersistenLogicMember.mRestoreTimeLabel.text = string.Format(StrTable.getStr(100265u, "Code.txt"), 
								mNonPersistenLogicMember.mRestoreTime / 60, mNonPersistenLogicMember.mRestoreTime % 60);
					}
				}
			}
			}
		}

		/// <summary>
		/// Name passed to Create2DUI in Open to build this screen's UI.
		/// </summary>
		string mUIName = "ArenaLeisureMode";
    }
}
