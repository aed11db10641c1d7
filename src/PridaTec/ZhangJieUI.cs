/*
 * Drives a Unity screen for picking chapters and levels. Each chapter and level choice is kept per
 * region level in the static ChapterGuanKaControl arrays, indexed by (int)mCurSelectNanDu. Init
 * registers a relic network handler and queues ten scene-model steps. Open, unless a chapter movie
 * starts instead, builds the per-open state: render settings, a GuanKaManager and the 2D UI with
 * its button bindings and red points. Click handlers change the selected chapter, level or region
 * level and then rerun the same refreshers for tabs, arrows, star boxes and the reward button.
 * Close releases all of this in a fixed order and clears the per-open state, and Update forwards
 * to the GuanKaManager only while the screen is open.
 */
using NetProto;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace PridaTec
{
    /// <summary>
    /// A BaseUI module whose lifetime has two layers. Init and UnInit bracket the network and event
    /// registrations, and Open and Close bracket the visible screen and its
    /// NonPersistenLogicMember.
    /// </summary>
    public class ZhangJieUI:BaseUI
    {
        /// <summary>
        /// Holds the state that lives only from Open to Close. Open creates a new instance each
        /// time, and Close calls Destory and then sets the field to null.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Open changes the render settings through this module, and Close restores them before
            /// the reference is dropped.
            /// </summary>
            public RenderSettingChangeModule mRenderSettingChangeModule;
            public GuanKaManager mGuanKaManager=null;
            /// <summary>
            /// Handle of a coroutine started on the GameManager singleton rather than on this
            /// class, so it keeps running unless it is stopped here.
            /// </summary>
            public Coroutine mRefresh=null;
            /// <summary>
            /// The panel that ShowAnima tweens. It is assigned late in Open, after the UI is shown,
            /// so the panel toggle can only animate once Open has finished.
            /// </summary>
            public Transform Container;
            /// <summary>
            /// Close calls this only after GuanKaManager.Exit and ResumeRenderSetting, because
            /// those calls need the references this method clears.
            /// </summary>
            public void Destory()
            {
                mRenderSettingChangeModule = null;
                mGuanKaManager = null;
                // Stopping the coroutine here keeps a running ShowAnima from touching Container
                // after the UI has been destroyed.
                if (mRefresh != null)
                {
                    GameManager.GetSingleton().StopCoroutine(mRefresh);
                    mRefresh = null;
                }
            }

            /// <summary>
            /// Paths of the entry buttons shown in the expanded panel, in display order.
            /// ShowRuKouForChengZhangXiTong rebuilds the list and uses each index to pick a slot in
            /// mChengZhangPos.
            /// </summary>
            public List<string> mChengZhangShow = new List<string>();
        }

        /// <summary>
        /// Init creates this and it is kept across Open and Close. It has no members.
        /// </summary>
        private class PersistenLogicMember
        {
        }

        /// <summary>
        /// True while the panel is expanded. OpenChengZhangXiTong flips it, ShowAnima reads it to
        /// pick a direction, and Close resets it so the next Open starts collapsed.
        /// </summary>
        private bool ChengZhangControl = false;
        /// <summary>
        /// Null whenever the screen is not open. Code that runs outside Open and Close has to check
        /// it first, as OnNET_CCMsgUpdateOneRelicBaseInfo does.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        private PersistenLogicMember mPersistenLogicMember = null;

        /// <summary>
        /// Created in Init with OnEvent as its callback. Only the level-up event is registered
        /// through it, and only while the screen is open.
        /// </summary>
        private EventReceiver mEventReceiver = null;

        //UIRes
        private string mUIName = "ZhangJieUI";
        /// <summary>
        /// Paths below are relative to the root of the 2D UI and are looked up through CommonUtils
        /// or mUI2DBase on every use.
        /// </summary>
        private string mKillEvent = "KillEvent";
        private string mTabZhuXian = "LeftUpper/TabZhuXian";
        private string mTabJingYin = "LeftUpper/TabJingYin";
        private string mTabJingYinTiShi = "LeftUpper/TabJingYin/TiShi";
        private string mLeftPage = "Left";
        private string mLeftPageTiShi = "Left/TiShi";
        private string mRightPage = "Right";
        private string mRightPageTiShi = "Right/TiShi";
        /// <summary>
        /// The four format strings below take a box index from 1 to 3, or "Total" for the count
        /// label, in place of {0}.
        /// </summary>
        private string mTreasureCount = "RightDown/BaoXiang/Num{0}";
        private string mTreasureSptite = "RightDown/BaoXiang/Box{0}";
        private string mTreasureGettedSprite = "RightDown/BaoXiang/Box{0}/Mark";
        private string mTreasureParticle = "RightDown/BaoXiang/Box{0}/Particle";
        private string mZJRewardButton = "RightDown/ZhangjieJiangli";
        private string mContainer = "ChengZhangXiTong/ZuDangPanle/Container";
        private string mChengZhangXiTong = "ChengZhangXiTong/DiBan";
        private string mJianTou = "ChengZhangXiTong/Right";
        private string mShengJi = "ChengZhangXiTong/ZuDangPanle/Container/ShengJi";
        private string mJinJie = "ChengZhangXiTong/ZuDangPanle/Container/JinJie";
        private string mZhuangBei = "ChengZhangXiTong/ZuDangPanle/Container/ZhuangBei";

        private string mChengZhangXiTongTiShi = "ChengZhangXiTong/DiBan/Local/TiShi";
        private string mShengJiTiShi = "ChengZhangXiTong/ZuDangPanle/Container/ShengJi/TiShi";
        private string mJinJieTiShi = "ChengZhangXiTong/ZuDangPanle/Container/JinJie/TiShi";
        private string mZhuangBeiTiShi = "ChengZhangXiTong/ZuDangPanle/Container/ZhuangBei/TiShi";  

        /// <summary>
        /// Local positions for up to three visible entry buttons, first slot first.
        /// ShowRuKouForChengZhangXiTong fills them in the order ZhuangBei, JinJie, ShengJi,
        /// skipping any button whose condition fails. For example, if only JinJie and ShengJi pass,
        /// JinJie goes to (170,6) and ShengJi to (98.6,3).
        /// </summary>
        private Vector3[] mChengZhangPos = new Vector3[] { new Vector3(170, 6,0),new Vector3(98.6f, 3,0),new Vector3(27, 3,0) };

        /// <summary>
        /// Called at the end of Open and paired with UnRegistNonPersistenEvent in Close, so
        /// level-up events reach OnEvent only while the screen is open.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_LEVELUP);
        }

        /// <summary>
        /// This and UnRegistPersistenEvent are empty hooks, called from Init and UnInit.
        /// </summary>
        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Does only one-time setup. The visible UI is not built until Open.
        /// </summary>
        public override void Init()
        {

            // The typeof argument gives the message type for this message ID. The registration
            // lasts until UnInit, so the handler can run while the screen is closed.
            NetMsgGlobalHandler.GetSingleton().RegisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CCMsgUpdateOneRelicBaseInfo, OnNET_CCMsgUpdateOneRelicBaseInfo, typeof(NetProto.CCMsgRelicPlayTimeInfo));
            
            mPersistenLogicMember = new PersistenLogicMember();
            
            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            // Queues ten CreateSceneModel calls. Each call receives its loop index, 0 to 9, as
            // userData, and the index is forwarded to GuanKaManager.CreateSceneModel. Close stops
            // this queue.
            for (int initIndex = 0; initIndex < 10; initIndex++)
            {
                EnqueueInitQueue(InitQueueType.GuanKaUI_Scene, CreateSceneModel, null, initIndex, 0.08f);
            }

            // Marks the module as initialised. Open and Close compare only against the open state.
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Undoes Init in reverse: the message handler, the persistent events, then the receiver.
        /// </summary>
        public override void UnInit()
        {
            NetMsgGlobalHandler.GetSingleton().UnregisterMessageDelegate(NetProto.NET_MSG_S2C.NET_CCMsgUpdateOneRelicBaseInfo);

            UnRegistPersistenEvent();

            mEventReceiver = null;
            
            mState = UIModulesState.unInit;
        }

        //关卡界面中如果选中的关卡、玩家当前关卡正是该章节第一关时打开了CG播放界面，则播放CG
        bool ViewZhangJieMovie()
        {
            // Only the EFBRL_NORMAL region level can start a movie. Every other level returns
            // false at once, so Open and the arrow handler carry on as usual.
            if (ChapterGuanKaControl.mCurSelectNanDu != 
                NetProto.EFBRegionLevel.EFBRL_NORMAL)
            {
                return false;
            }
            int maxZhangJieID = 0;
            // The player variable holds the highest chapter number already recorded. When it is
            // empty, maxZhangJieID stays 0. A value that is not numeric makes Convert.ToInt32
            // throw FormatException.
            string playerValue = PlayState.mainPlayer.GetPlayerVaris("ZJKSJQ");
            if (!playerValue.Equals(""))
            {
                maxZhangJieID = Convert.ToInt32(playerValue);
            }
            // Only a chapter above the recorded one qualifies. For example, with "2" stored and
            // chapter 3 selected, 3 > 2 passes, while selecting chapter 2 again returns false.
            if (ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] > maxZhangJieID)
            {
                // The ID is 300 plus the chapter, so chapter 3 gives 303. It counts only if
                // RegionPropertyCfgMgr has a config for it.
                uint CGResID = (uint)(300 + ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);

                if (RegionPropertyCfgMgr.GetSingleton().GetPropertyCfg(CGResID) != null)
                {
                    LoadingUI loadingUI = NewUIModulesManager.GetSingleton().GetUIModules<LoadingUI>();
                    // LoadingUI takes over, and returning true tells the caller to stop building
                    // or refreshing this screen.
                    loadingUI.OnChangeRegionRet((int)CGResID, LoadingUI.DuoQiLeiXing.NorMal);
                    return true;
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Running twice is harmless, because an open screen returns at once. When a movie starts,
        /// nothing is built and mState keeps its old value, so a later Open runs in full.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            if (ViewZhangJieMovie())
            {
                return;
            }

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // Render settings change before the UI is created, and Close restores them near the
            // end of its teardown.
            mNonPersistenLogicMember.mRenderSettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.GuanKa);

            mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();

            mNonPersistenLogicMember.mGuanKaManager = new GuanKaManager();

            // The manager is entered and refreshed before the 2D UI exists. OperSelectNan later
            // calls Refresh again once the tabs are set.
            mNonPersistenLogicMember.mGuanKaManager.Enter(this);

            mNonPersistenLogicMember.mGuanKaManager.Refresh(5);

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000);
            // Hides every 2D UI except this one and the chat button UI. Close undoes this with
            // RestoreHideAll.
            UIManager.GetSingleton().HideAll(new UI2DBase[2] { mUI2DBase,
                NewUIModulesManager.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().mUI2DBase});

            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTabZhuXian).gameObject, 
                0, NanDuTabsOnClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTabJingYin).gameObject,
                0, NanDuTabsOnClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mLeftPage).gameObject,
                0, LeftRightBtnOnClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mRightPage).gameObject,
                0, LeftRightBtnOnClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mZJRewardButton).gameObject,
                 0, mZJRewardButtonOnClick);
            // Binds Box1 to Box3. StarTreasureOnClick later reads the box index back from the
            // object name, so these names must stay "Box" followed by a digit.
            for (int testIdx = 1; testIdx <= 3; testIdx++)
            {
                UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, string.Format(mTreasureSptite, testIdx)).gameObject,
                    DelayType.Prompt, StarTreasureOnClick);
            }
            // Binds only a press handler and passes null as the click handler. KillEventOnPress
            // receives both press and release.
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mKillEvent).gameObject,
                0, null, KillEventOnPress);

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mChengZhangXiTong).gameObject,
                DelayType.Prompt, OpenChengZhangXiTong);

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShengJi).gameObject,
                DelayType.Prompt, OpenShengJi);

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mJinJie).gameObject,
                DelayType.Prompt, OpenJinJie);

            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mZhuangBei).gameObject,
                DelayType.Prompt, OpenZhuangBei);

            RefreshNanDuTabs();
            OperSelectNan();
            LeftRightBtnVisbale();
            mUI2DBase.Show();
            // mState has to be open before RegistUpdate, because Update forwards to the manager
            // only in the open state.
            mState = UIModulesState.open;
            RegistUpdate();
            RegistNonPersistenEvent();
            mNonPersistenLogicMember.Container = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContainer);

            ChapterConfig c = ChapterConfigManager.GetSingleton().GetChapterConfig(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
            // The back button calls CloseOnClick, and its label is the name of the selected
            // chapter. The config is used without a null check, so the selected chapter must have
            // a config.
            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(CloseOnClick, c.mName);

            RefreshZJreward();
            // When the screen was opened with the HuoQuWuPing type, the level detail opens at
            // once. Its ID is chapter * 1000 + level, so chapter 2, level 5 gives 2005.
            if (ChapterGuanKaControl.mOpenGuanKaType == ChapterGuanKaControl.OpenGuanKaType.HuoQuWuPing)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<GuanKaXiangXiUI>().In(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] * 1000 + ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu],ChapterGuanKaControl.mCurSelectNanDu);
            }

            // Four red points are attached to their tip objects here, and each is unregistered in
            // Close before the UI is destroyed.
            RedPointSystem.GetSingleton().GetRedPoint<ZhangJieHunsiEnterRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mChengZhangXiTongTiShi));
            RedPointSystem.GetSingleton().GetRedPoint<ZhangJieHunsiEqRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mZhuangBeiTiShi));
            RedPointSystem.GetSingleton().GetRedPoint<ZhangJieHunsiJinjieRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mJinJieTiShi));
            RedPointSystem.GetSingleton().GetRedPoint<ZhangJieHunsiLvelUpRedPoint>().RegisterGameObject(CommonUtils.GetGameObject(mUI2DBase, mShengJiTiShi));
            

            IsOpenChengZhangXiTong();

            // Opens the team level-up UI if a flag asks for it, or if the level has risen since
            // mLevelBefore was recorded.
            if (NewDaTingMainUISystem.IsShowLevelUp || NewDaTingMainUISystem.mLevelBefore < PlayState.mainPlayer.Attribute.mLevel)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<TeamLevelUpUI>().Open();
            }

            OpenPost();
        }

        /// <summary>
        /// Does nothing unless the screen is open. The teardown order matters: particles and red
        /// points are released while the UI still exists, and the init queue stops before the
        /// manager is gone.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Deletes the particle under each of the three boxes before the UI is destroyed,
                // because RefreshStarTreasure may have created them.
                for (int destroyIndex = 1; destroyIndex <= 3; destroyIndex++)
                {
                    mUI2DBase.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform, string.Format(mTreasureParticle, destroyIndex)).HandleDelete();
                }
                NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                // Stopping the queue here keeps any pending CreateSceneModel from running after
                // mNonPersistenLogicMember is set to null below.
                StopInitQueue(InitQueueType.GuanKaUI_Scene);
                ChengZhangControl = false;
                UnRegistUpdate();
                // Exit runs before Destory because Destory clears mGuanKaManager.
                mNonPersistenLogicMember.mGuanKaManager.Exit();

                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();

                mNonPersistenLogicMember.Destory();

                mNonPersistenLogicMember = null;

                RedPointSystem.GetSingleton().GetRedPoint<ZhangJieHunsiEnterRedPoint>().UnRegisterGameObject();
                RedPointSystem.GetSingleton().GetRedPoint<ZhangJieHunsiEqRedPoint>().UnRegisterGameObject();
                RedPointSystem.GetSingleton().GetRedPoint<ZhangJieHunsiJinjieRedPoint>().UnRegisterGameObject();
                RedPointSystem.GetSingleton().GetRedPoint<ZhangJieHunsiLvelUpRedPoint>().UnRegisterGameObject();

                // Shows again the UIs that Open hid, before this UI is hidden and destroyed.
                UIManager.GetSingleton().RestoreHideAll();
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                ClosePost();
            }
        }

        /// <summary>
        /// Decides only whether the root "ChengZhangXiTong" object is active. It checks opening
        /// conditions 3, 1 and 5 with the last argument set to true, and shows the root if any one
        /// passes. The buttons inside are laid out later by ShowRuKouForChengZhangXiTong.
        /// </summary>
        void IsOpenChengZhangXiTong()
        {
            bool a, b, c;
            OpeningCondition o = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(3);
            bool isOk = CommonUtils.ReachCondition(o.gKCondition, o.levelCondition, o.arenaStage, o.victoryCount, true);
            if (!isOk)
            {
                a = false;
            }
            else
            {
                a = true;
            }

            o = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(1);
            isOk = CommonUtils.ReachCondition(o.gKCondition, o.levelCondition, o.arenaStage, o.victoryCount, true);
            if (!isOk)
            {
                b = false;
            }
            else
            {
                b = true;
            }

            o = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(5);
            isOk = CommonUtils.ReachCondition(o.gKCondition, o.levelCondition, o.arenaStage, o.victoryCount, true);
            if (!isOk)
            {
                c = false;
            }
            else
            {
                c = true;
            }

            // If all three conditions fail, the root is hidden, so its DiBan button cannot be
            // clicked to expand the panel.
            if (a || b || c)
            {
                CommonUtils.GetGameObject(mUI2DBase, "ChengZhangXiTong").SetActive(true);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, "ChengZhangXiTong").SetActive(false);
            }
        }

        /// <summary>
        /// Checks the same three conditions one at a time: 3 controls ZhuangBei, 1 controls JinJie
        /// and 5 controls ShengJi. Each passing button is shown and appended to mChengZhangShow,
        /// and then the visible buttons are packed into the slots of mChengZhangPos.
        /// </summary>
        void ShowRuKouForChengZhangXiTong()
        {
            // The list is cleared first so that repeated expands do not add duplicates. At most
            // three paths are added, which matches the three positions.
            mNonPersistenLogicMember.mChengZhangShow.Clear();
            OpeningCondition o = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(3);
            bool isOk = CommonUtils.ReachCondition(o.gKCondition, o.levelCondition, o.arenaStage, o.victoryCount, true);
            if (!isOk)
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mZhuangBei).gameObject.SetActive(false);
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mZhuangBei).gameObject.SetActive(true);
                mNonPersistenLogicMember.mChengZhangShow.Add(mZhuangBei);
            }
            o = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(1);
            isOk = CommonUtils.ReachCondition(o.gKCondition, o.levelCondition, o.arenaStage, o.victoryCount, true);
            if (!isOk)
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mJinJie).gameObject.SetActive(false);
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mJinJie).gameObject.SetActive(true);
                mNonPersistenLogicMember.mChengZhangShow.Add(mJinJie);
            }
            o = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(5);
            isOk = CommonUtils.ReachCondition(o.gKCondition, o.levelCondition, o.arenaStage, o.victoryCount, true);
            if (!isOk)
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mShengJi).gameObject.SetActive(false);
            }
            else
            {
                CommonUtils.GetComponent<UISprite>(mUI2DBase, mShengJi).gameObject.SetActive(true);
                mNonPersistenLogicMember.mChengZhangShow.Add(mShengJi);
            }

            // Button k of the visible list goes to mChengZhangPos[k], so hidden buttons leave no
            // gap. With only ShengJi visible, it goes to (170,6).
            for (int index = 0; index < mNonPersistenLogicMember.mChengZhangShow.Count; index++)
            {
                CommonUtils.GetGameObject(mUI2DBase, mNonPersistenLogicMember.mChengZhangShow[index]).transform.localPosition = mChengZhangPos[index];
            }
        }

        /// <summary>
        /// Picks the tween direction from ChengZhangControl. Expanding moves the Container from x
        /// 77 to x -138.6 over 0.3s and fades alpha from 0 to 1 over 0.4s. Collapsing goes back
        /// over 0.2s and fades out over 0.1s.
        /// </summary>
        IEnumerator ShowAnima()
        {
            if (ChengZhangControl)
            {
                TweenPosition animePosition = null;
                // Uses the UnityEngine.Object bool conversion, so a missing component adds a new
                // one. Repeated toggles reuse the same tweens.
                if (!(animePosition = mNonPersistenLogicMember.Container.gameObject.GetComponent<TweenPosition>()))
                {
                    animePosition = mNonPersistenLogicMember.Container.gameObject.AddComponent<TweenPosition>();
                }
                animePosition.from = new Vector3(77, -15, 0);
                animePosition.to = new Vector3(-138.6f, -15, 0);
                animePosition.duration = 0.3f;
                // Both keys have zero tangents, so the motion eases in and out between 0 and 1.
                animePosition.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0),new Keyframe(1, 1, 0, 0));
                // ResetToBeginning before PlayForward restarts from the from value, even when an
                // earlier tween is still playing.
                animePosition.ResetToBeginning();
                animePosition.PlayForward();
                TweenAlpha animeAlpha = null;
                if (!(animeAlpha = mNonPersistenLogicMember.Container.gameObject.GetComponent<TweenAlpha>()))
                {
                    animeAlpha = mNonPersistenLogicMember.Container.gameObject.AddComponent<TweenAlpha>();
                }
                animeAlpha.from = 0;
                animeAlpha.to = 1;
                animeAlpha.style = UITweener.Style.Once;
                animeAlpha.duration = 0.4f;
                animeAlpha.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 0, 0));
                animeAlpha.ResetToBeginning();
                animeAlpha.PlayForward();
            }
            else
            {
                TweenPosition animePosition = null;
                if (!(animePosition = mNonPersistenLogicMember.Container.gameObject.GetComponent<TweenPosition>()))
                {
                    animePosition = mNonPersistenLogicMember.Container.gameObject.AddComponent<TweenPosition>();
                }
                animePosition.from = new Vector3(-138.6f, -15, 0);
                animePosition.to = new Vector3(77, -15, 0);
                animePosition.duration = 0.2f;
                animePosition.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 0, 0));
                animePosition.ResetToBeginning();
                animePosition.PlayForward();
                TweenAlpha animeAlpha = null;
                if (!(animeAlpha = mNonPersistenLogicMember.Container.gameObject.GetComponent<TweenAlpha>()))
                {
                    animeAlpha = mNonPersistenLogicMember.Container.gameObject.AddComponent<TweenAlpha>();
                }
                animeAlpha.from = 1;
                animeAlpha.to = 0;
                animeAlpha.style = UITweener.Style.Once;
                animeAlpha.duration = 0.1f;
                animeAlpha.animationCurve = new AnimationCurve(new Keyframe(0, 0, 0, 0), new Keyframe(1, 1, 0, 0));
                animeAlpha.ResetToBeginning();
                animeAlpha.PlayForward();
            }
            // The coroutine yields once and then ends. The tween components keep running on their
            // own.
            yield return null;
        }

        //开战成长体系
        void OpenChengZhangXiTong(GameObject go)
        {
            // Flips the state first, so ShowAnima sees the new direction. The button layout is
            // rebuilt only on expand. On collapse the current layout stays while it fades out.
            ChengZhangControl = !ChengZhangControl;
            if (ChengZhangControl)
            {
                ShowRuKouForChengZhangXiTong();
            }
            // The handle is kept so that Destory can stop the coroutine. A new click replaces the
            // handle without stopping the previous coroutine.
            mNonPersistenLogicMember.mRefresh = GameManager.GetSingleton().StartCoroutine(ShowAnima());
        }
        
        //打开升级
        void OpenShengJi(GameObject go)
        {
            // Condition 5 gates this button, checked with the last argument false. Nothing opens
            // if it fails or if there is no main-commander slot.
            OpeningCondition o = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(5);
            bool bb = CommonUtils.ReachCondition(o.gKCondition, o.levelCondition, o.arenaStage, o.victoryCount, false);
            if (bb != true)
            {
                return;
            }

            if (PlayState.mainPlayer.GetKengWeiByJob(eFormationJob.EFJ_MainCommander) != null)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<HunSiCaoZuo>().Open(HunSiCaoZuo.OpenTypeForHunSi.ShengJi, eFormationJob.EFJ_MainCommander, eFormationType.FORMATION_TYPE_NORMAL);
            }
        }

        //打开进阶
        void OpenJinJie(GameObject go)
        {
            // Condition 1 gates this button, checked with the last argument false.
            OpeningCondition o = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(1);
            bool bb = CommonUtils.ReachCondition(o.gKCondition, o.levelCondition, o.arenaStage, o.victoryCount, false);
            if (bb != true)
            {
                return;
            }


            // At level 18 or above, only a short prompt with string 100617 is posted and the
            // screen does not open.
            if (PlayState.mainPlayer.Attribute.mLevel >= 18)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100617));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }

            List<KengWeiUnlock> KengWeiUnlockList = Singleton<KengWeiUnlockMrg>.GetSingleton().GetKengWeiUnlockListInfo(PlayState.mainPlayer.Attribute.mLevel);
            for (int i = 1; i <= 5; i++)
            {
                if (PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)i) == null)
                {
                    continue;
                }
                if (!PlayState.mainPlayer.GetKengWeiInfoByJob((eFormationJob)i).mFYUnlockPos[KengWeiUnlockList.Count - 1])
                {
                    break;
                }
            }
            // Like the other entry buttons, it opens only when a main-commander slot exists.
            if (PlayState.mainPlayer.GetKengWeiByJob(eFormationJob.EFJ_MainCommander) != null)
            {
                NewUIModulesManager.GetSingleton().GetUIModules<HunSiCaoZuo>().Open(HunSiCaoZuo.OpenTypeForHunSi.JinJie, eFormationJob.EFJ_MainCommander, eFormationType.FORMATION_TYPE_NORMAL);
            }
        }

        //打开装备
        void OpenZhuangBei(GameObject go)
        {
            // Condition 3 gates this button, checked with the last argument false.
            OpeningCondition o = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(3);
            bool bb = CommonUtils.ReachCondition(o.gKCondition, o.levelCondition, o.arenaStage, o.victoryCount, false);
            if (bb != true)
            {
                return;
            }

            if (PlayState.mainPlayer.GetKengWeiByJob(eFormationJob.EFJ_MainCommander) != null)
            {
                // Opens the equipment UI for the formation returned for FORMATION_TYPE_ARENA_1, in
                // QiangHua mode.
                NewUIModulesManager.GetSingleton().GetUIModules<KengWeiEquipmentUI>().Open(PlayState.mainPlayer.mCompleteMember.GetFormationType(eFormationType.FORMATION_TYPE_ARENA_1), 1, 1, KengWeiEquipmentUI.EquipmentSystemType.QiangHua);
            }
        }

        /// <summary>
        /// Always returns false, for every event name.
        /// </summary>
        bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                // A level-up while the screen is open brings up the team level-up UI. Open does
                // the same check once for level-ups that happened before it ran.
                case EEventName.EN_MAINPLAYER_LEVELUP:
                    {
                        NewUIModulesManager.GetSingleton().GetUIModules<TeamLevelUpUI>().Open();
                    }
                    break;
                case EEventName.EN_OnPrizeFBCapterPassBaoXiang_Ret:
                    {
                        break;
                    }

            }
            return false;
        }

        /// <summary>
        /// Forwards the per-frame tick to the GuanKaManager, but only while the screen is open and
        /// the manager exists.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mState == UIModulesState.open)
            {
                if (mNonPersistenLogicMember.mGuanKaManager != null)
                {
                    mNonPersistenLogicMember.mGuanKaManager.Update();
                }
            }
        }

        /// <summary>
        /// Sets the TopUI back label to the name of the selected chapter for the current region
        /// level. The tab and arrow handlers call this after the chapter changes.
        /// </summary>
        void RefreshBackLabel()
        {
            ChapterConfig c = ChapterConfigManager.GetSingleton().GetChapterConfig(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().RefreshBackLable(c.mName);
        }

        void NanDuTabsOnClick(GameObject obj)
        {
            // An object name that matches neither tab leaves EFBRL_NORMAL, which returns early
            // unless the current level differs.
            EFBRegionLevel nandu = EFBRegionLevel.EFBRL_NORMAL; ;
            if (obj.name.Equals("TabZhuXian") )
            {
                nandu = NetProto.EFBRegionLevel.EFBRL_NORMAL;
            }
            else if (obj.name.Equals("TabJingYin"))
            {
                nandu = NetProto.EFBRegionLevel.EFBRL_DIFFICET;
            }
            if (nandu == ChapterGuanKaControl.mCurSelectNanDu)
            {//同区域反复点击无效
                return;
            }
            else if (EFBRegionLevel.EFBRL_DIFFICET == nandu)
            {
                // Switching to EFBRL_DIFFICET requires opening condition 7. Switching back to
                // EFBRL_NORMAL has no such check.
                OpeningCondition o = OpeningConditionProperty.GetSingleton().GetOpeningConditionById(7);
                bool a = CommonUtils.ReachCondition(o.gKCondition, o.levelCondition, o.arenaStage, o.victoryCount, false);
                if (a != true)
                {
                    return;
                }
            }
            // The new level is stored before the refreshers run, because each one indexes the
            // selection arrays with mCurSelectNanDu.
            ChapterGuanKaControl.mCurSelectNanDu = nandu;
            // Closes any level detail that is open, since it belongs to the previous region level.
            NewUIModulesManager.GetSingleton().GetUIModules<GuanKaXiangXiUI>().Back();
            RefreshNanDuTabs();
            OperSelectNan();
            LeftRightBtnVisbale();
            RefreshBackLabel();

            RefreshZJreward();
        }

        void RefreshNanDuTabs()
        {//难度网页签显示刷新
            // Each tab shows its normal sprite when its level is selected and the "_hui" sprite
            // otherwise.
            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTabZhuXian).spriteName = ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL ? "GK_putong" : "GK_putong_hui";
            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mTabJingYin).spriteName = ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_DIFFICET ? "GK_jingying" : "GK_jingying_hui";
            // The tip on the JingYin tab reflects HasNewGuanKa for JingyingFB, whichever tab is
            // selected.
            CommonUtils.GetGameObject(mUI2DBase, mTabJingYinTiShi).SetActive(ChapterGuanKaControl.HasNewGuanKa(HunsiEnterUI.OpenSys.JingyingFB));
        }

        /// <summary>
        /// Refreshes the manager with 14 and then redraws the star boxes for the selected chapter.
        /// </summary>
        void OperSelectNan()
        {
            mNonPersistenLogicMember.mGuanKaManager.Refresh(14);
            RefreshStarTreasure();
        }

        /// <summary>
        /// The left tip uses the box state of chapter - 1, and the right tip uses the box state of
        /// chapter + 1. When a bound check fails, that tip is left as it was.
        /// </summary>
        void RefreshLeftRightTiShi()
        {
            if (ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] > 1)
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeftPageTiShi).gameObject.SetActive(ZhangJieStarBaoXiangRedPoint.GetChapterBaoXiangState(ChapterGuanKaControl.mCurSelectNanDu, ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]-1));
            if (ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] <
                ChapterConfigManager.GetSingleton().ChapterMaxOpenedID)
            {
                // The right tip also shows when the current chapter is not the last opened chapter
                // for this region level and HasNewGuanKa reports a new level. For example, if
                // PuTongChapterOpenCount is 4 and chapter 3 is selected, a new normal level lights
                // the tip.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRightPageTiShi).gameObject.SetActive(ZhangJieStarBaoXiangRedPoint.GetChapterBaoXiangState(ChapterGuanKaControl.mCurSelectNanDu, ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]+1)
                    || ( ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] 
                    != (ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_NORMAL? ChapterGuanKaCommonInfo.PuTongChapterOpenCount() : ChapterGuanKaCommonInfo.JinYinChapterOpenCount()) 
                    &&ChapterGuanKaControl.HasNewGuanKa(ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_NORMAL ? HunsiEnterUI.OpenSys.PutongFB : HunsiEnterUI.OpenSys.JingyingFB)));
            }


        }

        /// <summary>
        /// Shows the left arrow when the chapter is above 1 and the right arrow when it is below
        /// ChapterMaxOpenedID. With a maximum of 5, chapter 5 hides the right arrow. It then
        /// refreshes the back label and the arrow tips.
        /// </summary>
        void LeftRightBtnVisbale()
        {
            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeftPage).gameObject, ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] > 1);
            CommonUtils.VisableByRot(mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRightPage).gameObject, ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] <
                    ChapterConfigManager.GetSingleton().ChapterMaxOpenedID);
            RefreshBackLabel();
            RefreshLeftRightTiShi();
        }

        public void RefreshzjReward()//暂时没用
        {
            
        }

        /// <summary>
        /// Changes the selected chapter and level for the current region level, then refreshes the
        /// screen. Clicks on an arrow that is out of bounds change nothing but still fall through
        /// to the refresh below.
        /// </summary>
        void LeftRightBtnOnClick(GameObject obj)
        {
            //将当前选中的章节改为左边或右边的章节
            if (obj.name.Equals("Left"))
            {
                if (ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] > 1)
                {
                    // Going left lands on the last level of the previous chapter. For EFBRL_NORMAL
                    // that is the level count, so a chapter with 10 levels gives level 10.
                    --ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                    if (EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu)
                        ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu] = RegionPropertyCfgMgr.GetSingleton().GetPuTongGuanKaCount(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
                    else
                    {
                        List<int> levels = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
                        // For other levels, the last listed ID modulo 1000 gives the level. An ID
                        // of 3008 gives level 8. The list must not be empty, or the index throws
                        // ArgumentOutOfRangeException.
                        int tempLevel = levels[levels.Count - 1];
                        ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu] = tempLevel % 1000;
                    }

                }
            }
            else if (obj.name.Equals("Right"))
            {
                if (ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] <
                    ChapterConfigManager.GetSingleton().ChapterMaxOpenedID)
                {
                    if (EFBRegionLevel.EFBRL_NORMAL == ChapterGuanKaControl.mCurSelectNanDu)
                    {
                        // When the selected chapter is the last opened one, the arrow does not
                        // move. It only calls ReachCondition with a composite ID and returns. For
                        // chapter 2 with 12 levels, the ID is (2 * 1000 + 12) * 10 + 1 = 20121.
                        if (ChapterGuanKaCommonInfo.PuTongChapterOpenCount() == ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu])
                        {
                            int guankaCount=RegionPropertyCfgMgr.GetSingleton().GetPuTongGuanKaCount(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
                            //如果下一章节未开启且下一章节开启条件达到，发送开启协议。
                            CommonUtils.ReachCondition((ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] * 1000 + guankaCount) * 10 + 1, ChapterConfigManager.GetSingleton().GetChapterConfig(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] + 1).mOpenLevel,
                                ChapterConfigManager.GetSingleton().GetChapterConfig(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] + 1).mOpenDuanWei, 0, false);
                            return;
                        }
                    }
                    else//精英本
                    {
                        if (ChapterGuanKaCommonInfo.JinYinChapterOpenCount() == ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu])
                        {
                            int guankaCount = RegionPropertyCfgMgr.GetSingleton().GetPuTongGuanKaCount(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
                            //如果下一章节未开启且下一章节开启条件达到，发送开启协议。

                            List<int> levels = RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
                            int tempLevel = levels[levels.Count - 1];

                            // The ID passed in is the last level ID * 10 plus the region level as
                            // an int. Which call follows depends on whether that ID has been
                            // passed.
                            if (ChapterGuanKaCommonInfo.GuanKaHasPassed (tempLevel*10+(int)ChapterGuanKaControl.mCurSelectNanDu ))
                            {
                                // Here the ID uses chapter + 1. For chapter 2 with a count of 12,
                                // it is (3 * 1000 + 12) * 10 + 1 = 30121.
                                CommonUtils.ReachCondition(((ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] + 1) * 1000 + guankaCount) * 10 + 1, ChapterConfigManager.GetSingleton().GetChapterConfig(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] + 1).mOpenLevel,
                                    ChapterConfigManager.GetSingleton().GetChapterConfig(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] + 1).mOpenDuanWei, 0, false);
                            }
                            else
                            {
                                // If the last level has not been passed, the ID is that level * 10
                                // + 2, so 3008 gives 30082.
                                CommonUtils.ReachCondition(tempLevel * 10 + 2, ChapterConfigManager.GetSingleton().GetChapterConfig(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] + 1).mOpenLevel,
                                    ChapterConfigManager.GetSingleton().GetChapterConfig(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] + 1).mOpenDuanWei, 0, false);
                            }
                            return;
                        }
                    }
                        // Moving right into an opened chapter always starts at level 1.
                        ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]++;
                        ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu] = 1;
                    
                }
            }
            // The selection is already changed at this point. If a movie starts, the rest of the
            // refresh is skipped because LoadingUI takes over.
            if (ViewZhangJieMovie()==true)
            {
                return;
            }
            LeftRightBtnVisbale();
            // The chapter reward button is not refreshed here. RefreshZJreward runs only from Open
            // and from a tab switch.
            mNonPersistenLogicMember.mGuanKaManager.Refresh(15);
            RefreshStarTreasure();
            //如果当前显示的关卡信息则刷新
            NewUIModulesManager.GetSingleton().GetUIModules<GuanKaXiangXiUI>().Back();
        }

        void mZJRewardButtonOnClick(GameObject go)
        {
            // The config is used only in the else branch, where it supplies the chapter ID.
            ChapterConfig cc = ChapterConfigManager.GetSingleton().GetChapterConfig(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]);
            int zhangjieID = ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu];
                // A stored state for the chapter is passed straight to the reward dialog.
                if (PlayState.mainPlayer.Attribute.mFBChapterPassBaoXiangState.ContainsKey(zhangjieID))
                {
                    int b;
                    PlayState.mainPlayer.Attribute.mFBChapterPassBaoXiangState.TryGetValue(zhangjieID, out b);
                    NewUIModulesManager.GetSingleton().GetUIModules<ZJrewardShowUI>().Open(zhangjieID, b);
                }
                else 
                {
                    int finishNumMax = RegionPropertyCfgMgr.GetSingleton().GetPuTongGuanKaCount(zhangjieID);

                    // Builds the ID of the chapter's last normal level as text. For chapter 3 with
                    // 8 levels, "{0}0{1:D2}1" gives "30081", which equals (3 * 1000 + 8) * 10 + 1.
                    // The dialog then gets 1 if that level was passed and -1 if not.
                    if (ChapterGuanKaCommonInfo.GuanKaHasPassed(int.Parse(string.Format("{0}0{1:D2}1", zhangjieID, finishNumMax))))
                    {
                        NewUIModulesManager.GetSingleton().GetUIModules<ZJrewardShowUI>().Open(cc.mID, 1);
                    }
                    else
                    {
                        NewUIModulesManager.GetSingleton().GetUIModules<ZJrewardShowUI>().Open(cc.mID, -1);
                    }
                }
            
        }

        /// <summary>
        /// The reward button is shown only for EFBRL_NORMAL and is hidden for any other level.
        /// </summary>
        void RefreshZJreward()
        {
            if (ChapterGuanKaControl.mCurSelectNanDu == EFBRegionLevel.EFBRL_NORMAL)
            {
                //章节完成奖励
                CommonUtils.GetGameObject(mUI2DBase, mZJRewardButton).SetActive(true);

                // When the state for the selected chapter is 1, the reward dialog opens by itself,
                // without a click.
                if (1 == PlayState.mainPlayer.ChapterPassBaoXiangState(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu], EFBRegionLevel.EFBRL_NORMAL))
                {
                    //打开对话框
                    NewUIModulesManager.GetSingleton().GetUIModules<ZJrewardShowUI>().Open(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu], 1);
                }
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mZJRewardButton).SetActive(false);
            }
        }

        /// <summary>
        /// The star total is the number of levels times 3. The three box labels show a third, two
        /// thirds and all of it, using integer division. For 10 normal levels the total is 30,
        /// giving 10, 20 and 30. For 7 levels the total is 21, giving 7, 14 and 21.
        /// </summary>
        void RefreshStarTreasure()
        {
            //星级宝箱刷新
                int totalXingJi = ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_NORMAL ? 
                    RegionPropertyCfgMgr.GetSingleton().GetPuTongGuanKaCount(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]) * 3 :
                    RegionPropertyCfgMgr.GetSingleton().GetJinYingGuanKaID(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu]).Count * 3;
                // The "Total" label shows the stars earned so far in this chapter, not the
                // maximum.
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(mTreasureCount, "Total")).text = ChapterGuanKaCommonInfo.GetChapterXinJi(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu], ChapterGuanKaControl.mCurSelectNanDu).ToString();
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(mTreasureCount, "1")).text = ((int)(totalXingJi / 3)).ToString();
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(mTreasureCount, "2")).text = ((int)(totalXingJi / 3 * 2)).ToString();
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, string.Format(mTreasureCount, "3")).text = totalXingJi.ToString();
                for (int index = 1; index <= 3; index++)
                {
                    UISprite sp = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mTreasureSptite, index));
                    UISprite spO = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mTreasureGettedSprite, index));
                    NGUIParticle particle = mUI2DBase.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform, string.Format(mTreasureParticle, index));

                    // The mark is shown and the icon set with false only for getted. The particle
                    // is created only for can_get and deleted in the other two states. A state not
                    // listed here leaves the box as it was.
                    switch (PlayState.mainPlayer.GetChapterStarBaoXiangState(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu], ChapterGuanKaControl.mCurSelectNanDu, index))
                    {
                        case MainPlayer.ChapterBaoXiangState.can_not_get:
                            CommonUtils.BrightGreyIcon(sp, true);
                            CommonUtils.VisableIconByAlpha(spO, false);
                            particle.HandleDelete();
                            break;
                        case MainPlayer.ChapterBaoXiangState.can_get:
                            CommonUtils.BrightGreyIcon(sp, true);
                            CommonUtils.VisableIconByAlpha(spO, false);
                            particle.HandleDelayCreate(NGUIParticle.InstanceTypeInFirstLoad.CreateOnly,"eff_ui_hx_guanka_baoxiang",Vector3.zero,Vector3.zero,Vector3.one);
                            break;
                        case MainPlayer.ChapterBaoXiangState.getted:
                            CommonUtils.BrightGreyIcon(sp, false);
                            CommonUtils.VisableIconByAlpha(spO, true);
                            particle.HandleDelete();
                            break;
                    }
                }
            
        }

        void StarTreasureOnClick(GameObject obj)
        {
            // Reads the box index from the object name, so "Box2" gives 2. A name with anything
            // else after "Box" makes Convert.ToInt32 throw.
            int testIndex = Convert.ToInt32(obj.name.Replace("Box", ""));
            //根据星级获得相应宝箱
            switch (PlayState.mainPlayer.GetChapterStarBaoXiangState(ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu],ChapterGuanKaControl.mCurSelectNanDu,testIndex))
            {
                case MainPlayer.ChapterBaoXiangState.can_not_get:
                // Both can_not_get and can_get open the treasure reward UI for this chapter,
                // level, region level and box index.
                case MainPlayer.ChapterBaoXiangState.can_get:
                    NewUIModulesManager.GetSingleton().GetUIModules<TreasureRewardUI>().Open(TreasureRewardUI.TreasureType.Star, ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu], 
                        ChapterGuanKaControl.mCurSelectGuanKaID[(int)ChapterGuanKaControl.mCurSelectNanDu], ChapterGuanKaControl.mCurSelectNanDu, testIndex);
                    break;
                // A box already taken posts only a short prompt with string 100856.
                case MainPlayer.ChapterBaoXiangState.getted:
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", StrTable.getStr(100856));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    break;
            }
        }

        /// <summary>
        /// Takes the result of opening a star box. It maps the box enum to an index from 1 to 3 and
        /// checks whether the enum's kind matches the selected region level, then shows the
        /// rewards. The box art is updated only when it belongs to what is on screen.
        /// </summary>
        public void OpenStarTreasureRet(int zhangJieID, ECapterBaoXiangID boxBitIndex)
        {
            bool isRightZhangJie = true;
            int starNum = 0;
            switch (boxBitIndex)
            {
                case ECapterBaoXiangID.ECBXID_Normal_TenStars:
                    starNum = 1;
                    isRightZhangJie = ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_NORMAL? true : false;
                    break;
                case ECapterBaoXiangID.ECBXID_Normal_TwentyStars:
                    starNum = 2;
                    isRightZhangJie = ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_NORMAL ? true : false;
                    break;
                case ECapterBaoXiangID.ECBXID_Normal_ThirtyStars:
                    starNum = 3;
                    isRightZhangJie = ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_NORMAL ? true : false;
                    break;
                case ECapterBaoXiangID.ECBXID_Difficut_TenStars:
                    starNum = 1;
                    isRightZhangJie = ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_DIFFICET ? true : false;
                    break;
                case ECapterBaoXiangID.ECBXID_Difficut_TwentyStars:
                    starNum = 2;
                    isRightZhangJie = ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_DIFFICET ? true : false;
                    break;
                case ECapterBaoXiangID.ECBXID_Difficut_ThirtyStars:
                    starNum = 3;
                    isRightZhangJie = ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_DIFFICET ? true : false;
                    break;
            }
            // mXinJiBaoXiang holds the three EFBRL_NORMAL boxes first and the other level's three
            // after them. The index is starNum - 1, plus 3 when the selected level is not
            // EFBRL_NORMAL, so the third box on that level reads index 5.
            int treasureID = Singleton<ChapterConfigManager>.GetSingleton().GetChapterConfig(zhangJieID).mXinJiBaoXiang[starNum -1 +(ChapterGuanKaControl.mCurSelectNanDu == NetProto.EFBRegionLevel.EFBRL_NORMAL ? 0 : 3)];
            List<RewardLibrary.RewardInfo>[] rewards = Singleton<RewardLibrary>.GetSingleton().GetRewardInfo(treasureID);
            List<PrizeDialog.PrizeItemInfo> ret = new System.Collections.Generic.List<PrizeDialog.PrizeItemInfo>();
            // Flattens every reward list into one list of prize items, keeping the order, for
            // PrizeDialog.
            for (int i=0;i<rewards.Length;i++)
            {
                List<RewardLibrary.RewardInfo> infoList = rewards[i];
                for(int j= 0;j < infoList.Count;j++)
                {
                    PrizeDialog.PrizeItemInfo info = new PrizeDialog.PrizeItemInfo();
                    info.mType = infoList[j].mType;
                    info.mID = infoList[j].mID;
                    info.mNum = infoList[j].mNum;
                    ret.Add(info);
                }
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(ret, null);
            //改变界面显示的美术资源
            if((mState == UIModulesState.open && ChapterGuanKaControl.mCurSelectChapterID[(int)ChapterGuanKaControl.mCurSelectNanDu] == zhangJieID )  && isRightZhangJie)
            {
                //界面改变
                UISprite sp = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mTreasureSptite, starNum));
                UISprite spO = mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, string.Format(mTreasureGettedSprite, starNum));
                NGUIParticle particle = mUI2DBase.GetComponent<NGUIParticle>(mUI2DBase.GameObject.transform, string.Format(mTreasureParticle, starNum));
                CommonUtils.BrightGreyIcon(sp, false);
                CommonUtils.VisableIconByAlpha(spO, true);
                particle.HandleDelete();
            }
        }
        /// <summary>
        /// Passes the result to the GuanKaManager only while the screen is open. Otherwise the
        /// result is dropped.
        /// </summary>
        public  void OpenClearanceTreasureRet(int zhangJieID, EFBRegionLevel nandu)
        {
            if (mState == UIModulesState.open && mNonPersistenLogicMember.mGuanKaManager != null)
            {
                mNonPersistenLogicMember.mGuanKaManager.OpenClearanceTreasureRet(zhangJieID, nandu);
            }
        }

        /// <summary>
        /// Runs whenever this message arrives, open or not. It looks for the relic ID in the
        /// player's list. A relic that is already known changes nothing, and the method returns
        /// true in every case.
        /// </summary>
        public bool OnNET_CCMsgUpdateOneRelicBaseInfo(object inputStream)
        {
            NetProto.CCMsgRelicPlayTimeInfo info = inputStream as NetProto.CCMsgRelicPlayTimeInfo;
            RelicInfo temp = null;
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mRelicInfos.Count; ++i)
            {
                if(PlayState.mainPlayer.mCompleteMember.mRelicInfos[i].RelicID == info.RelicID)
                {
                    temp = PlayState.mainPlayer.mCompleteMember.mRelicInfos[i];
                    break;
                }
            }

            if (null == temp)
            {
                // A new relic is added to the player's list first, then announced with string
                // 101224 and the relic ID. Both buttons simply hide the box.
                PlayState.mainPlayer.mCompleteMember.mRelicInfos.Add(new RelicInfo(info.RelicID));

                MsgBox.GetSingleton().ShowOneButtonCancle(
                    StrTable.getStr(100026),
                    string.Format(StrTable.getStr(101224), info.RelicID),
                    "",
                    StrTable.getStr(100028),
                    self => { MsgBox.GetSingleton().Hide(self); },
                    self => { MsgBox.GetSingleton().Hide(self); },
                    null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left);

                // The manager is refreshed with 4 only while the per-open state exists, since this
                // can run while the screen is closed.
                if (mNonPersistenLogicMember != null && mNonPersistenLogicMember.mGuanKaManager != null)
                {
                    mNonPersistenLogicMember.mGuanKaManager.Refresh(4);
                }
            }

            return true;
        }


        /// <summary>
        /// Clears the selection and closes the level detail before Close, then moves the player out
        /// of the current region if needed.
        /// </summary>
        void CloseOnClick(GameObject obj)
        {

            ChapterGuanKaControl.ClearCurSelectInfo();
            NewUIModulesManager.GetSingleton().GetUIModules<GuanKaXiangXiUI>().Close();
            Close();

            // In a movie region the client changes region with 1 and false. Any other region
            // except the main city sends a request to go back to the main city, and the main city
            // itself needs nothing more.
            if ( Region.getRegionType(PlayState.regionResId) == PublicEnum.ERegionType.ERT_Movie )
            {
                (GameStateManager.GetSingleton().CurrentState as PlayState).OnClientChangeRegion(1, false);
            }
            else if (Region.getRegionType(PlayState.regionResId) != PublicEnum.ERegionType.ERT_MainCity)
            {
                NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null);
            }
        }

        /// <summary>
        /// Sets mKillInput to the opposite of the press state, so pressing sets false and releasing
        /// sets true. It then calls Update at once so the change is applied without waiting for the
        /// next frame.
        /// </summary>
        void KillEventOnPress(GameObject obj,bool state)
        {
            if (mNonPersistenLogicMember.mGuanKaManager != null)
            {
                mNonPersistenLogicMember.mGuanKaManager.mKillInput =!state;
                mNonPersistenLogicMember.mGuanKaManager.Update();
            }
        }

        /// <summary>
        /// Runs from the GuanKaUI_Scene queue with the index queued in Init. It reads
        /// mNonPersistenLogicMember without a null check, so it relies on running only between Open
        /// and Close.
        /// </summary>
        void CreateSceneModel(object userData)
        {
            if (mNonPersistenLogicMember.mGuanKaManager != null)
            {
                mNonPersistenLogicMember.mGuanKaManager.CreateSceneModel(userData);
            }
        }
    }
}
