/*
 * Shows the end-of-match result screen for this battle mode and hands off to a follow-up panel
 * when the player continues. Init builds the event receiver and queues the character-model step
 * once, and each Open does the rest. Open hides the chat and revival screens, creates the 2D UI,
 * picks the win, fail or draw banner from the message's winning team id, and fills the local
 * player's kill, death and assist counts, bonus labels and prize info. It then slides the panel in
 * and starts the queued model step. Everything created per Open lives in a NonPersistenLogicMember
 * that Close releases, and the event registrations are limited to the same open period.
 */
using NetProto;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    class XiaGuXianFengWinUI : BaseUI
    {
        /// <summary>
        /// Holds state that is valid only between Open and Close. Open creates a fresh instance and
        /// Close calls Destory and then drops it.
        /// </summary>
        class NonPersistenLogicMember
        {
            public FxDynamicModel mRoleModel;
            public GameObject mMVP_Obj;
            public GameObject mKiller_Obj;
            public GameObject mFlagman_Obj;
            public GameObject mSurvivalAce_Obj;
            public GameObject mStrongTank_Obj;
            public GameObject mBestTeamer_Obj;
            public UITable mEWaiJiangLiTable;

            /// <summary>
            /// Only the model is released through its manager, after being detached from the UI
            /// hierarchy. The six label objects are children of the 2D UI that Close destroys
            /// separately, so their references are just cleared.
            /// </summary>
            public void Destory()
            {
                if (null != mRoleModel)
                {
                    mRoleModel.mGameObject.transform.parent = null;
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(mRoleModel.mID, false);
                    FxDyanmcModelManager.Instance().Update(0);
                    mRoleModel = null;
                }

                mMVP_Obj = null;
                mKiller_Obj = null;
                mFlagman_Obj = null;
                mSurvivalAce_Obj = null;
                mStrongTank_Obj = null;
                mBestTeamer_Obj = null;
            }
        }

        /// <summary>
        /// Has no members; the instance created in Init stays across Open and Close cycles.
        /// </summary>
        class PersistenLogicMember
        {

        }

        /// <summary>
        /// Prefab name passed to Create2DUI in Open.
        /// </summary>
        string mUIName = "XiaGuXianFengWin";

        /// <summary>
        /// These paths are relative to the root of the created 2D UI and are looked up again with
        /// FindChild or GetTransform each time they are needed.
        /// </summary>
        string mBeiJing = "Right/BeiJing";
        string mRwardFull = "Right/BeiJing/RwardFull";
        string mShouSheng = "Right/BeiJing/ShouSheng";

        string mTongJiBtn = "Right/BeiJing/TongJi";
        string mKill = "Right/BeiJing/KDA/K/Text";
        string mDeath = "Right/BeiJing/KDA/D/Text";
        string mAssest = "Right/BeiJing/KDA/A/Text";

        string mWuPingCount = "Right/BeiJing/WuPingCount";
        string mWuPinName = "Right/BeiJing/WuPingCount/Label";
        string mWuPinTuBiao = "Right/BeiJing/WuPingCount/tubiao";

        string mContinueBtn = "Right/BeiJing/Continue";

        //额外奖励
        string mEWaiJiangLi = "Right/BeiJing/EWaiJiangLi";
        /// <summary>
        /// Open gives all six bonus labels the same "+ n" text and hides them, and
        /// DisplayEWaiJiangLi shows only the ones the local player earned.
        /// </summary>
        string mMVP = "Right/BeiJing/EWaiJiangLi/MVP";
        string mKiller = "Right/BeiJing/EWaiJiangLi/Killer";
        string mFlagman = "Right/BeiJing/EWaiJiangLi/Flagman";
        string mSurvivalAce = "Right/BeiJing/EWaiJiangLi/SurvivalAce";
        string mStrongTank = "Right/BeiJing/EWaiJiangLi/StrongTank";
        string mBestTeamer = "Right/BeiJing/EWaiJiangLi/BestTeamer";

        /// <summary>
        /// Open activates exactly one of these three nodes. OnEvent later reads which one is active
        /// to choose the statistics type, so the nodes also hold the match outcome.
        /// </summary>
        string mWinNode = "Right/BeiJing/WinTex";
        string mFailNode = "Right/BeiJing/FailTex";
        string mPingTex = "Right/BeiJing/PingTex";

        /// <summary>
        /// Replaced by each Open and not cleared by Close, so ContinueOnClick can still pass it on
        /// after closing.
        /// </summary>
        MsgXiaGuResult msgXiaGuResult = new MsgXiaGuResult();
        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Created in Init and routes every registered event to OnEvent. RegistNonPersistenEvent
        /// depends on it, so Init must run before Open.
        /// </summary>
        EventReceiver mEventReceiver;

        /// <summary>
        /// Called at the end of Open and undone in Close, so OnEvent only receives these events
        /// while mUI2DBase and mNonPersistenLogicMember are set.
        /// </summary>
        void RegistNonPersistenEvent() 
        {
            mEventReceiver.RegisterEvent(EEventName.EN_MOVIE_SkillEND_CMD);
            mEventReceiver.RegisterEvent(EEventName.BASECONTROLLEREVENT);
        }

        void UnRegistNonPersistenEvent() 
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MOVIE_SkillEND_CMD);
            mEventReceiver.UnregisterEvent(EEventName.BASECONTROLLEREVENT);
        }

        void RegistPersistenEvent() {

        }

        void UnRegistPersistenEvent() {

        }

        /// <summary>
        /// Model creation is only enqueued here; it runs when Open starts the queue, so the delay
        /// and callback are registered once and not on every open.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();
            EnqueueInitQueue(InitQueueType.WinUI_WuJiangModel, CreateWuJiangModel, null, null, 0.08f);
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// A call while the screen is already open returns at once. mNonPersistenLogicMember is
        /// created before StartInitQueue because CreateWuJiangModel writes the model into it.
        /// mState is set to open before the coroutine starts because StarAnimation checks it.
        /// </summary>
        public void Open(MsgXiaGuResult msg)
        {
            if (mState == UIModulesState.open)
                return;

            //隐藏聊天相关
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().mState == UIModulesState.open)
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatSystem>().Hide();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Hide();

            //隐藏战场复活界面
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().mState == UIModulesState.open)
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().Close();

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            msgXiaGuResult = msg;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show();

            mState = UIModulesState.open;

            StartInitQueue(InitQueueType.WinUI_WuJiangModel);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTongJiBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { TongJiOnClick });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mContinueBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { ContinueOnClick });

            // A winning team id of -1 shows only the third node. Otherwise the main player's team
            // id in this formation is compared with the winner to choose between the win and fail
            // nodes.
            if (msg.winteamid == -1)
            {
                mUI2DBase.GameObject.transform.FindChild(mWinNode).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mFailNode).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mPingTex).gameObject.SetActive(true);
            }
            else if (PlayState.mainPlayer.mCompleteMember.EmBattles[(int)(eFormationType.FORMATION_TYPE_BATTLE_XIAGU)].mTeamID == msg.winteamid)
            {
                mUI2DBase.GameObject.transform.FindChild(mWinNode).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mFailNode).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mPingTex).gameObject.SetActive(false);
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mWinNode).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mFailNode).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mPingTex).gameObject.SetActive(false);
            }

            // Fills the counts from the entry whose playerid matches the main player. If no entry
            // matches, the labels keep their prefab text, and if several match, the last one wins.
            for (int i = 0; i < msg.playerinfo.Count; i++)
            {
                if (msg.playerinfo[i].playerid == PlayState.mainPlayer.Id)
                {
                    mUI2DBase.GameObject.transform.FindChild(mDeath).GetComponent<UILabel>().text = msg.playerinfo[i].deadcount.ToString();
                    mUI2DBase.GameObject.transform.FindChild(mKill).GetComponent<UILabel>().text = msg.playerinfo[i].killcount.ToString();
                    mUI2DBase.GameObject.transform.FindChild(mAssest).GetComponent<UILabel>().text = msg.playerinfo[i].hithelpercount.ToString();
                }
            }

            mNonPersistenLogicMember.mEWaiJiangLiTable = CommonUtils.GetTransform(mUI2DBase.GameObject, mEWaiJiangLi).GetComponent<UITable>();

            
            // Every label is set to the same configured amount and then hidden, whatever the
            // player earned.
            mNonPersistenLogicMember.mMVP_Obj = mUI2DBase.GameObject.transform.FindChild(mMVP).gameObject;
            mNonPersistenLogicMember.mMVP_Obj.GetComponent<UILabel>().text = "+ " + Singleton<DuoQiZhanCfg>.GetSingleton().lotteryOfJiangZhang;
            mNonPersistenLogicMember.mKiller_Obj = mUI2DBase.GameObject.transform.FindChild(mKiller).gameObject;
            mNonPersistenLogicMember.mKiller_Obj.GetComponent<UILabel>().text = "+ " + Singleton<DuoQiZhanCfg>.GetSingleton().lotteryOfJiangZhang;
            mNonPersistenLogicMember.mFlagman_Obj = mUI2DBase.GameObject.transform.FindChild(mFlagman).gameObject;
            mNonPersistenLogicMember.mFlagman_Obj.GetComponent<UILabel>().text = "+ " + Singleton<DuoQiZhanCfg>.GetSingleton().lotteryOfJiangZhang;
            mNonPersistenLogicMember.mSurvivalAce_Obj = mUI2DBase.GameObject.transform.FindChild(mSurvivalAce).gameObject;
            mNonPersistenLogicMember.mSurvivalAce_Obj.GetComponent<UILabel>().text = "+ " + Singleton<DuoQiZhanCfg>.GetSingleton().lotteryOfJiangZhang;
            mNonPersistenLogicMember.mStrongTank_Obj = mUI2DBase.GameObject.transform.FindChild(mStrongTank).gameObject;
            mNonPersistenLogicMember.mStrongTank_Obj.GetComponent<UILabel>().text = "+ " + Singleton<DuoQiZhanCfg>.GetSingleton().lotteryOfJiangZhang;
            mNonPersistenLogicMember.mBestTeamer_Obj = mUI2DBase.GameObject.transform.FindChild(mBestTeamer).gameObject;
            mNonPersistenLogicMember.mBestTeamer_Obj.GetComponent<UILabel>().text = "+ " + Singleton<DuoQiZhanCfg>.GetSingleton().lotteryOfJiangZhang;
            mNonPersistenLogicMember.mMVP_Obj.SetActive(false);
            mNonPersistenLogicMember.mKiller_Obj.SetActive(false);
            mNonPersistenLogicMember.mFlagman_Obj.SetActive(false);
            mNonPersistenLogicMember.mSurvivalAce_Obj.SetActive(false);
            mNonPersistenLogicMember.mStrongTank_Obj.SetActive(false);
            mNonPersistenLogicMember.mBestTeamer_Obj.SetActive(false);

            // Visibility is settled before Reposition so the table lays out with the final set of
            // active labels.
            DisplayEWaiJiangLi(msg);
            mNonPersistenLogicMember.mEWaiJiangLiTable.Reposition();

            // The slide-in runs as a coroutine on GameManager, and the events are registered only
            // once the UI is fully built.
            GameManager.GetSingleton().StartCoroutine(StarAnimation());
            RegistNonPersistenEvent();
            this.OpenPost();
        }

        /// <summary>
        /// Does nothing unless open. The init queue is stopped first so a still-pending
        /// CreateWuJiangModel cannot run after mNonPersistenLogicMember is cleared. Events are
        /// unregistered before the member and the UI references are set to null.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                StopInitQueue(InitQueueType.WinUI_WuJiangModel);

                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                ClosePost();
            }
        }

        /// <summary>
        /// Always returns false. On skill end, the Idle action is played only when the finished
        /// skill belongs to this screen's model, so the model idles after its Victory action ends.
        /// </summary>
        bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {
                case EEventName.EN_MOVIE_SkillEND_CMD:
                {
                    string skillName = Convert.ToString(evt.GetParam("SkillName"));
                    FxDynamicModel model = evt.GetParam("dynamicModel") as FxDynamicModel;

                    if (object.ReferenceEquals(model, mNonPersistenLogicMember.mRoleModel))
                       FxSkillManager.Instance().PlaySkillForMovie(SKILL_ACTION_TYPE.Idle.ToString(), 1, SkillPhaseType.perform, mNonPersistenLogicMember.mRoleModel, null, 0);

                    break;
                }

                // Opens the statistics UI with the type that matches whichever result node Open
                // activated. If none is active, nothing opens.
                case EEventName.BASECONTROLLEREVENT:
                {
                    if (mUI2DBase.GameObject.transform.FindChild(mWinNode).gameObject.activeSelf)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.win, BaseController.listBattleTongJi, null, UI2DBase.DepthLevel.Level_1000);
                    }
                    else if (mUI2DBase.GameObject.transform.FindChild(mFailNode).gameObject.activeSelf)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.fail, BaseController.listBattleTongJi, null, UI2DBase.DepthLevel.Level_1000);
                    }
                    else if (mUI2DBase.GameObject.transform.FindChild(mPingTex).gameObject.activeSelf)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.dogfall, BaseController.listBattleTongJi, null, UI2DBase.DepthLevel.Level_1000);
                    }

                    break;
                }
            }

            return false;
        }

        public override void Update(float deltaTime)
        {

        }

        /// <summary>
        /// Only sends the request, with no payload; this method opens no UI.
        /// </summary>
        private void TongJiOnClick(GameObject go)
        {
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgRequestCombatStatisticsInfo, null);
        }

        /// <summary>
        /// Closes this screen first, then clears the matched-player list and opens the next panel
        /// with the result message kept from Open.
        /// </summary>
        private void ContinueOnClick(GameObject go)
        {
            Close();

            Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Clear();

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMarkPanle>().Open(msgXiaGuResult);
        }

        /// <summary>
        /// Each list holds the ids of the players who earned that bonus, and several players can
        /// appear in a list. The main player's presence turns on the matching label:
        /// MaxBeDamagePlayer maps to StrongTank, MaxKDAPlayer to MVP, MaxKiller to Killer,
        /// MinDeadPlayer to SurvivalAce, MaxHitHelper to BestTeamer and MaxQiZiPlayer to Flagman.
        /// The playerinfo pass then fills in the prize details.
        /// </summary>
        void DisplayEWaiJiangLi(MsgXiaGuResult msg)
        {
            foreach (int tmpTMP in msg.MaxBeDamagePlayer)
            {
                if (tmpTMP == PlayState.mainPlayer.Id)
                {
                    mNonPersistenLogicMember.mStrongTank_Obj.SetActive(true);
                }
            }

            foreach (int tmpTMP in msg.MaxKDAPlayer)
            {
                if (tmpTMP == PlayState.mainPlayer.Id)
                {
                    mNonPersistenLogicMember.mMVP_Obj.SetActive(true);
                }
            }

            foreach (int tmpTMP in msg.MaxKiller)
            {
                if (tmpTMP == PlayState.mainPlayer.Id)
                {
                    mNonPersistenLogicMember.mKiller_Obj.SetActive(true);
                }
            }

            foreach (int tmpTMP in msg.MinDeadPlayer)
            {
                if (tmpTMP == PlayState.mainPlayer.Id)
                {
                    mNonPersistenLogicMember.mSurvivalAce_Obj.SetActive(true);
                }
            }

            foreach (int tmpTMP in msg.MaxHitHelper)
            {
                if (tmpTMP == PlayState.mainPlayer.Id)
                {
                    mNonPersistenLogicMember.mBestTeamer_Obj.SetActive(true);
                }
            }

            foreach (int tmpTMP in msg.MaxQiZiPlayer)
            {
                if (tmpTMP == PlayState.mainPlayer.Id)
                {
                    mNonPersistenLogicMember.mFlagman_Obj.SetActive(true);
                }
            }

            foreach (MSgXiaGuResultPlayerInfo tmpTMP in msg.playerinfo)
            {
                if (tmpTMP.playerid == PlayState.mainPlayer.Id)
                {
                    // Award type 2 reads the item config by name and type 3 reads the currency
                    // list. Any other value leaves the prize name and icon as they are in the
                    // prefab.
                    if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 2)
                    {
                        GoodsPropertyCfg goodsPropertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Singleton<BattlefieldPublicCfg>.GetSingleton().awardOriName);
                        mUI2DBase.GameObject.transform.FindChild(mWuPinName).GetComponent<UILabel>().text = String.Format(StrTable.getStr(100347), goodsPropertyCfg.mDisplayName);
                        CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mWuPinTuBiao).GetComponent<UISprite>(), goodsPropertyCfg.mIconAtlasName, goodsPropertyCfg.mIconSpriteName);
                    }
                    else if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 3)
                    {
                        // For currency awards, awardOriName must hold an integer id;
                        // Convert.ToInt32 throws on text that is not numeric.
                        PublicEnum.MoneyType moneyType = Singleton<HuoBiListMgr>.GetSingleton().GetTypeByID(Convert.ToInt32(Singleton<BattlefieldPublicCfg>.GetSingleton().awardOriName));
                        HuoBiList huoBiList = Singleton<HuoBiListMgr>.GetSingleton().GetInfo(moneyType);
                        mUI2DBase.GameObject.transform.FindChild(mWuPinName).GetComponent<UILabel>().text = String.Format(StrTable.getStr(100347), huoBiList.StrName);
                        CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mWuPinTuBiao).GetComponent<UISprite>(), huoBiList.mIconAtlasName, huoBiList.mIconSpriteName);
                    }
                        
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWuPingCount).GetComponent<UILabel>().text = tmpTMP.battleprizenum.ToString();
                    // The weekly cap is checked first and the daily cap only when it is not
                    // reached. For example, 3 prizes this match plus 8 earlier this week against a
                    // limit of 10 gives 11 >= 10, so the weekly message shows. When neither cap is
                    // hit, the node is left in its prefab state.
                    if (tmpTMP.battleprizenum + PlayState.mainPlayer.Attribute.mWeekGetBattlePrizeNum >= Singleton<BattlefieldPublicCfg>.GetSingleton().everyWeekCanGetCount)
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRwardFull).GetComponent<UILabel>().text = StrTable.getStr(100348);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRwardFull).gameObject.SetActive(true);
                    }
                    else if (PlayState.mainPlayer.Attribute.mTodayBattlefieldJoinTime >= Singleton<BattlefieldPublicCfg>.GetSingleton().dailyCanGetCount)
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRwardFull).GetComponent<UILabel>().text = StrTable.getStr(100349);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRwardFull).gameObject.SetActive(true);
                    }

                    // Only on a win is this node touched: it is active exactly when isfirstwin is
                    // false. On a loss or a draw, its prefab state stays.
                    if (PlayState.mainPlayer.mCompleteMember.EmBattles[(int)(eFormationType.FORMATION_TYPE_BATTLE_XIAGU)].mTeamID == msg.winteamid)
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShouSheng).gameObject.SetActive(!tmpTMP.isfirstwin);
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new TweenPosition to the background that moves it on x from 275 to -161 once,
        /// over 0.15 s. The curve runs from (0,0) to (1,1) with an end tangent of 2. The coroutine
        /// then waits 0.2 s of real time and ends, and it does nothing if the screen is no longer
        /// open.
        /// </summary>
        IEnumerator StarAnimation()
        {
            if (mState == UIModulesState.open)
            {
                TweenPosition tweenPosition = CommonUtils.GetGameObject(mUI2DBase, mBeiJing).AddComponent<TweenPosition>();
                tweenPosition.from = new Vector3(275, 0, 0);
                tweenPosition.to = new Vector3(-161, 0, 0);
                tweenPosition.style = UITweener.Style.Once;
                tweenPosition.duration = 0.15f;
                Keyframe[] _forward = new Keyframe[2];
                _forward[0] = new Keyframe(0f, 0f, 0f, 0f);
                _forward[1] = new Keyframe(1f, 1f, 2, 2);
                tweenPosition.animationCurve = new AnimationCurve(_forward);

                yield return new WaitForSecondsRealtime(0.2f);
            }
        }

        /// <summary>
        /// Run by the init queue that Open starts. It builds the model of the first unit in the
        /// main player's formation for this mode at the origin and registers it for UI drawing with
        /// a fixed position and a 180-degree turn. rolePos is the uniform scale from the unit
        /// config, not a position.
        /// </summary>
        void CreateWuJiangModel(object userData)
        {
            WuJiangPropertyCfg wuJiangPropertyCfg = new WuJiangInfo((uint)PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_BATTLE_XIAGU)).WuJiangCfg;
            mNonPersistenLogicMember.mRoleModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang, wuJiangPropertyCfg.strModel, Vector3.zero, Quaternion.identity, Vector3.one, "");
            mNonPersistenLogicMember.mRoleModel.mIsUIDynamicModel = true;
            Vector3 rolePos = new Vector3(wuJiangPropertyCfg.mModelScale, wuJiangPropertyCfg.mModelScale, wuJiangPropertyCfg.mModelScale);
            Singleton<UIPostDrawManager>.GetSingleton().AddModel(mNonPersistenLogicMember.mRoleModel.GetGameObject(), new Vector3(-0.85f, -1.07f, 3.7f), Quaternion.Euler(0, -180, 0), rolePos);
            // AlwaysAnimate keeps the animator running even when culling would normally pause it.
            // Any current skill is broken before Victory plays, and Victory's skill-end event is
            // what OnEvent turns into Idle.
            mNonPersistenLogicMember.mRoleModel.GetGameObject().GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
            mNonPersistenLogicMember.mRoleModel.BreakCurSkillForMovie();
            FxSkillManager.Instance().PlaySkillForMovie("Victory", 1, SkillPhaseType.perform, mNonPersistenLogicMember.mRoleModel, null, 0);
        }
    }
}
