/*
 * Shows the battle result panel built from a CMsgDuoQiResult message for the main player. Init
 * queues a deferred step that creates the player's first battle-formation WuJiang model. Open
 * creates the 2D UI and compares the two teams' duoqicount values from the main player's side to
 * choose a win, fail or draw title. It then fills in the player's K/D/A and any award labels,
 * writes the reward line and slides the background in. OnEvent returns the model to idle once a
 * skill finishes, and opens the statistics panel with the result type read back from whichever
 * title node is active. All state for one opening lives in NonPersistenLogicMember, which Open
 * creates and Close destroys.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    class BattlefieldWinUI : BaseUI
    {
        /// <summary>
        /// Name passed to Create2DUI to build the panel; the path strings below are resolved
        /// relative to that UI's root.
        /// </summary>
        string mUIName = "BattlefieldWin";
        /// <summary>
        /// Each path is looked up with FindChild or GetTransform whenever it is needed, so renaming
        /// a node in the UI layout needs the matching string changed, or the lookup returns null
        /// and the following GetComponent call fails.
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
        string mEWaiJiangLi = "Right/BeiJing/EWaiJiangLi";
        string mMVP = "Right/BeiJing/EWaiJiangLi/MVP";
        string mKiller = "Right/BeiJing/EWaiJiangLi/Killer";
        string mFlagman = "Right/BeiJing/EWaiJiangLi/Flagman";
        string mSurvivalAce = "Right/BeiJing/EWaiJiangLi/SurvivalAce";
        string mStrongTank = "Right/BeiJing/EWaiJiangLi/StrongTank";
        string mBestTeamer = "Right/BeiJing/EWaiJiangLi/BestTeamer";
        string mWinNode = "Right/BeiJing/WinTex";
        string mFailNode = "Right/BeiJing/FailTex";
        string mPingTex = "Right/BeiJing/PingTex";
        /// <summary>
        /// Exists only between Open and Close and is null otherwise, so OnEvent and
        /// CreateWuJiangModel must only run while the panel is open.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created in Init and holds nothing; the persistent register and unregister hooks are
        /// empty as well.
        /// </summary>
        PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Created once in Init with OnEvent as its callback; events are added to it in Open and
        /// removed in Close.
        /// </summary>
        EventReceiver mEventReceiver;
        /// <summary>
        /// Overwritten by each accepted Open, and kept after Close so ContinueOnClick can still
        /// pass it on once the panel is gone.
        /// </summary>
        NetProto.CMsgDuoQiResult msgDuoQiResult = new NetProto.CMsgDuoQiResult();

        /// <summary>
        /// These events matter only while the UI exists, because OnEvent dereferences mUI2DBase and
        /// mNonPersistenLogicMember.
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

        void RegistPersistenEvent()
        {
        }

        void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// CreateWuJiangModel is only queued here and runs once Open calls StartInitQueue, after
        /// mNonPersistenLogicMember has been created for it to write into.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            EnqueueInitQueue(InitQueueType.WinUI_WuJiangModel, CreateWuJiangModel, null, null, 0.08f);
            
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Only drops the receiver; it does not close an open panel, so Close should come first.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();

            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        public void Open(NetProto.CMsgDuoQiResult msg)
        {
            // A second result message that arrives while the panel is open is ignored and does not
            // replace msgDuoQiResult.
            if (mState==UIModulesState.open)
                return;

            //聊天面板消息栏隐藏
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChatButtonAndTipsUI>().Hide();

            //如果战斗复活UI处于打开状态则关闭
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().Close();
            }

            // A fresh holder for each opening, so nothing carries over from an earlier match,
            // including mMyTeamIsWin, which starts false.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            msgDuoQiResult = msg;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");

            mState = UIModulesState.open;

            int myTeamCount = 0;
            int enemyTeamCount = 0;
            // Started after the UI and holder exist; Close stops the same queue.
            StartInitQueue(InitQueueType.WinUI_WuJiangModel);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTongJiBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { TongJiOnClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mContinueBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { ContinueOnClick }, null, null, false);

            // The team ID of EmBattles[3] sets the side. For example, with team 1, duoqicount0 = 3
            // and duoqicount1 = 5, myTeamCount becomes 5 and enemyTeamCount 3, which is a win.
            if (PlayState.mainPlayer.mCompleteMember.EmBattles[3].mTeamID == 0)
            {
                myTeamCount = msg.duoqicount0;
                enemyTeamCount = msg.duoqicount1;
            }
            else
            {
                myTeamCount = msg.duoqicount1;
                enemyTeamCount = msg.duoqicount0;
            }
			// The K/D/A labels are written only for the entry whose playerid matches the main
			// player; if there is none, the labels keep their previous text.
			for (int i=0; i < msg.playerinfo.Count; ++i)
			{
				if(msg.playerinfo[i].playerid==PlayState.mainPlayer.Id)
				{
                    mUI2DBase.GameObject.transform.FindChild(mDeath).GetComponent<UILabel>().text = msg.playerinfo[i].deadcount.ToString();
                    mUI2DBase.GameObject.transform.FindChild(mKill).GetComponent<UILabel>().text = msg.playerinfo[i].killcount.ToString();
                    mUI2DBase.GameObject.transform.FindChild(mAssest).GetComponent<UILabel>().text = msg.playerinfo[i].hithelpercount.ToString();
				}
			}

            //显示胜利与否标题
            if (myTeamCount>enemyTeamCount)
            {
                // Exactly one of the three title nodes is left active, and OnEvent later reads
                // this choice back. Only this branch sets mMyTeamIsWin, so a loss or a draw leaves
                // it false.
                mUI2DBase.GameObject.transform.FindChild(mWinNode).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mFailNode).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mPingTex).gameObject.SetActive(false);
                mNonPersistenLogicMember.mMyTeamIsWin = true;
            }
            else if (myTeamCount < enemyTeamCount)
            {
                mUI2DBase.GameObject.transform.FindChild(mWinNode).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mFailNode).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mPingTex).gameObject.SetActive(false);
            }
            else if(myTeamCount == enemyTeamCount)
            {
                mUI2DBase.GameObject.transform.FindChild(mWinNode).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mFailNode).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mPingTex).gameObject.SetActive(true);
            }

            // The table is laid out again only after DisplayEWaiJiangLi has switched on the earned
            // labels, so it arranges the final set.
            mNonPersistenLogicMember.mEWaiJiangLiTable = CommonUtils.GetTransform(mUI2DBase.GameObject, mEWaiJiangLi).GetComponent<UITable>();

            // All six award labels are emptied and hidden first; DisplayEWaiJiangLi then shows
            // only those whose id list contains the main player.
            mNonPersistenLogicMember.mMVP_Obj = mUI2DBase.GameObject.transform.FindChild(mMVP).gameObject;
            mNonPersistenLogicMember.mMVP_Obj.GetComponent<UILabel>().text = "";
            mNonPersistenLogicMember.mKiller_Obj = mUI2DBase.GameObject.transform.FindChild(mKiller).gameObject;
            mNonPersistenLogicMember.mKiller_Obj.GetComponent<UILabel>().text = "";
            mNonPersistenLogicMember.mFlagman_Obj = mUI2DBase.GameObject.transform.FindChild(mFlagman).gameObject;
            mNonPersistenLogicMember.mFlagman_Obj.GetComponent<UILabel>().text = "";
            mNonPersistenLogicMember.mSurvivalAce_Obj = mUI2DBase.GameObject.transform.FindChild(mSurvivalAce).gameObject;
            mNonPersistenLogicMember.mSurvivalAce_Obj.GetComponent<UILabel>().text = "";
            mNonPersistenLogicMember.mStrongTank_Obj = mUI2DBase.GameObject.transform.FindChild(mStrongTank).gameObject;
            mNonPersistenLogicMember.mStrongTank_Obj.GetComponent<UILabel>().text = "";
            mNonPersistenLogicMember.mBestTeamer_Obj = mUI2DBase.GameObject.transform.FindChild(mBestTeamer).gameObject;
            mNonPersistenLogicMember.mBestTeamer_Obj.GetComponent<UILabel>().text = "";

            mNonPersistenLogicMember.mMVP_Obj.SetActive(false);
            mNonPersistenLogicMember.mKiller_Obj.SetActive(false);
            mNonPersistenLogicMember.mFlagman_Obj.SetActive(false);
            mNonPersistenLogicMember.mSurvivalAce_Obj.SetActive(false);
            mNonPersistenLogicMember.mStrongTank_Obj.SetActive(false);
            mNonPersistenLogicMember.mBestTeamer_Obj.SetActive(false);

            DisplayEWaiJiangLi(msg);

            mNonPersistenLogicMember.mEWaiJiangLiTable.Reposition();

            // The coroutine is started on GameManager's singleton.
            GameManager.GetSingleton().StartCoroutine(StarAnimation());

            // Registered last, after the UI and holder are ready, because both handlers use them.
            RegistNonPersistenEvent();

            OpenPost();
        }

        public override void Close()
        {
            if(mState==UIModulesState.open)
            {
                // The queue is stopped before the holder is nulled, so a pending
                // CreateWuJiangModel cannot run against a null mNonPersistenLogicMember.
                StopInitQueue(InitQueueType.WinUI_WuJiangModel);

                UnRegistNonPersistenEvent();

                // Removes the role model before the 2D UI is destroyed.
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
        /// Handles both registered events and always returns false.
        /// </summary>
        bool OnEvent(Event evt)
        {
            switch (evt.GetName())
            {

                case EEventName.EN_MOVIE_SkillEND_CMD:
                    {
                        string strSkillName = System.Convert.ToString(evt.GetParam("SkillName"));
                        // Reacts only when the finished skill belongs to this panel's model, so
                        // the Victory skill started in CreateWuJiangModel is followed by Idle.
                        if (evt.GetParam("dynamicModel") as FxDynamicModel == mNonPersistenLogicMember.mRoleModel)
                        {
                            FxSkillManager.Instance().PlaySkillForMovie(SKILL_ACTION_TYPE.Idle.ToString(), 1, SkillPhaseType.perform, mNonPersistenLogicMember.mRoleModel, null, 0, true);
                        }

                    }
                    break;
                case EEventName.BASECONTROLLEREVENT:
                    {
                        // The result type is recovered from the active title node, checked in the
                        // order win, fail, draw; if none is active, nothing opens.
                        if (mUI2DBase.GameObject.transform.FindChild(mWinNode).gameObject.activeSelf == true)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.win, BaseController.listBattleTongJi, null);
                        }
                        else if (mUI2DBase.GameObject.transform.FindChild(mFailNode).gameObject.activeSelf == true)
                        {
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.fail, BaseController.listBattleTongJi, null);
                        }
                        else if (mUI2DBase.GameObject.transform.FindChild(mPingTex).gameObject.activeSelf == true)
						{
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanDouTongJiUI>().Open(ZhanDouTongJiUI.WinFailType.dogfall, BaseController.listBattleTongJi, null);
						}
                    }

                    break;

            }
            return false;
        }

        public override void Update(float deltaTime)
        {
        }

        void TongJiOnClick(GameObject go)
        {
            // Sends the statistics request with a null body and does not change this panel.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgRequestCombatStatisticsInfo, null);
        }

        void ContinueOnClick(GameObject go)
        {
            // Close runs first and destroys the UI and the model, while msgDuoQiResult stays set
            // and is still handed to the mark panel below.
            Close();
            //清空玩家对象再进入属性界面否则会偶现NGUI的UI错乱，原因可能是存在不同对象的UI面板
            Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Clear();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMarkPanle>().Open(msgDuoQiResult);
        }

        /// <summary>
        /// Each of the six id lists switches on its label if it contains the main player's id, so
        /// several awards can show at once; empty lists leave their labels hidden.
        /// </summary>
        void DisplayEWaiJiangLi(NetProto.CMsgDuoQiResult msg)
        {
            //遍历数组中是否存在符合要求玩家
            foreach (int it in msg.MaxBeDamagePlayer)
            {
                if (it == PlayState.mainPlayer.Id) mNonPersistenLogicMember.mStrongTank_Obj.SetActive(true);
            }
            foreach (int it in msg.MaxKDAPlayer)
            {
                if (it == PlayState.mainPlayer.Id) mNonPersistenLogicMember.mMVP_Obj.SetActive(true);
            }
            foreach (int it in msg.MaxKiller)
            {
                if (it == PlayState.mainPlayer.Id) mNonPersistenLogicMember.mKiller_Obj.SetActive(true);
            }
            foreach (int it in msg.MinDeadPlayer)
            {
                if (it == PlayState.mainPlayer.Id) mNonPersistenLogicMember.mSurvivalAce_Obj.SetActive(true);
            }
            foreach (int it in msg.MaxHitHelper)
            {
                if (it == PlayState.mainPlayer.Id) mNonPersistenLogicMember.mBestTeamer_Obj.SetActive(true);
            }
            foreach (int it in msg.MaxQiZiPlayer)
            {
                if (it == PlayState.mainPlayer.Id) mNonPersistenLogicMember.mFlagman_Obj.SetActive(true);
            }

            //读取战场界面中的战场传奇数量和上限奖励
            foreach(var it in msg.playerinfo)
            {
                if(it.playerid==PlayState.mainPlayer.Id)
                {
                    // Adds this match's prize count to the player's weekly total, so the weekly
                    // check below already includes the current match.
                    PlayState.mainPlayer.Attribute.mWeekGetBattlePrizeNum += it.battleprizenum;
                    //财富和物品显示
                    if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 2)
                    {
                        GoodsPropertyCfg oriCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Singleton<BattlefieldPublicCfg>.GetSingleton().awardOriName);
                        mUI2DBase.GameObject.transform.FindChild(mWuPinName).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100347), oriCfg.mDisplayName);
                        CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mWuPinTuBiao).GetComponent<UISprite>(), oriCfg.mIconAtlasName, oriCfg.mIconSpriteName);
                    }
                    else if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 3)
                    {
                        PublicEnum.MoneyType Type = Singleton<HuoBiListMgr>.GetSingleton().GetTypeByID(Convert.ToInt32(Singleton<BattlefieldPublicCfg>.GetSingleton().awardOriName));
                        HuoBiList info = Singleton<HuoBiListMgr>.GetSingleton().GetInfo(Type);
                        mUI2DBase.GameObject.transform.FindChild(mWuPinName).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100347), info.StrName);
                        CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mWuPinTuBiao).GetComponent<UISprite>(), info.mIconAtlasName, info.mIconSpriteName);
                    }
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mWuPingCount).GetComponent<UILabel>().text = it.battleprizenum.ToString();
                    
                    //当周已满提示
                    if(PlayState.mainPlayer.Attribute.mWeekGetBattlePrizeNum
                        >= Singleton<BattlefieldPublicCfg>.GetSingleton().everyWeekCanGetCount)
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform,mRwardFull).GetComponent<UILabel>().text = StrTable.getStr(100348);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRwardFull).gameObject.SetActive(true);
                    }
                    //当天已满提示
                    else if(PlayState.mainPlayer.Attribute.mTodayBattlefieldJoinTime
                        >= Singleton<BattlefieldPublicCfg>.GetSingleton().dailyCanGetCount)
                    {
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRwardFull).GetComponent<UILabel>().text = StrTable.getStr(100349);
                        mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRwardFull).gameObject.SetActive(true);
                    }

                    //首胜提示显示
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mShouSheng).gameObject.SetActive(!it.isfirstwin && mNonPersistenLogicMember.mMyTeamIsWin);
                }
            }
        }

        /// <summary>
        /// A new TweenPosition is added to the background on each opening. It moves the background
        /// from x = 275 to x = -161 once over 0.15 s. The curve goes from (0,0) with slope 0 to
        /// (1,1) with slope 2, so it starts slowly and speeds up at the end. The 0.2 s realtime
        /// wait only delays the end of the coroutine, and nothing runs after it.
        /// </summary>
        IEnumerator StarAnimation()
        {
            if (mState == UIModulesState.open)
            {
                TweenPosition tp = CommonUtils.GetGameObject(mUI2DBase, mBeiJing).AddComponent<TweenPosition>();
                tp.from = new Vector3(275f, 0f, 0f);
                tp.to = new Vector3(-161f, 0f, 0f);
                tp.style = UITweener.Style.Once;
                tp.duration = 0.15f;
                Keyframe[] keyframes = new Keyframe[2]; ;
                keyframes[0] = new Keyframe(0f, 0f, 0f, 0f);
                keyframes[1] = new Keyframe(1f, 1f, 2f, 2f);
                tp.animationCurve = new AnimationCurve(keyframes);
                yield return new WaitForSecondsRealtime(0.2f);
            }
        }

        void CreateWuJiangModel(object userData)
        {
            // Uses the first WuJiang index of the battle formation; its config supplies the model
            // name and the uniform scale used below.
            WuJiangInfo info = new WuJiangInfo((uint)PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_BATTLE));
            WuJiangPropertyCfg cfg = info.WuJiangCfg;
            mNonPersistenLogicMember.mRoleModel = FxDyanmcModelManager.Instance().CreateDynamicModel(UnitType.UT_WuJiang, cfg.strModel, Vector3.zero, Quaternion.identity, Vector3.one);
            mNonPersistenLogicMember.mRoleModel.mIsUIDynamicModel = true;

            Vector3 scale = new Vector3(cfg.mModelScale, cfg.mModelScale, cfg.mModelScale);
            // Placed at a fixed offset and turned 180 degrees about Y, scaled equally on all three
            // axes by mModelScale.
            Singleton<UIPostDrawManager>.GetSingleton().AddModel(mNonPersistenLogicMember.mRoleModel.GetGameObject(), new Vector3(-0.85f, -1.07f, 3.7f), Quaternion.Euler(0, -180, 0), scale);
            // AlwaysAnimate keeps the Animator running even when the renderer is not seen by a
            // camera.
            mNonPersistenLogicMember.mRoleModel.GetGameObject().GetComponent<Animator>().cullingMode = AnimatorCullingMode.AlwaysAnimate;
            // The current skill is broken first so that Victory starts cleanly; when Victory ends,
            // OnEvent switches the model to Idle.
            mNonPersistenLogicMember.mRoleModel.BreakCurSkillForMovie();
            FxSkillManager.Instance().PlaySkillForMovie("Victory", 1, SkillPhaseType.perform, mNonPersistenLogicMember.mRoleModel, null, 0, true);
        }

        /// <summary>
        /// Holds the references for one opening; Open fills it and Close calls Destory and then
        /// discards it.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public FxDynamicModel mRoleModel;
            public GameObject mMVP_Obj;
            public GameObject mKiller_Obj;
            public GameObject mFlagman_Obj;
            public GameObject mSurvivalAce_Obj;
            public GameObject mStrongTank_Obj;
            public GameObject mBestTeamer_Obj;
            public UITable mEWaiJiangLiTable;
            public bool mMyTeamIsWin;

            public void Destory()
            {
                // The model is detached from its parent before the manager removes it, and the
                // manager's Update is called with zero delta straight after the removal.
                if (mRoleModel != null)
                {
                    mRoleModel.mGameObject.transform.parent = null;
                    FxDyanmcModelManager.Instance().RemoveDynamicModel(mRoleModel.mID);
                    FxDyanmcModelManager.Instance().Update(0f);
                    mRoleModel = null;
                }

                // The award labels are only released here, not destroyed, because they belong to
                // the 2D UI that Close destroys.
                mMVP_Obj = null;
                mKiller_Obj = null;
                mFlagman_Obj = null;
                mSurvivalAce_Obj = null;
                mStrongTank_Obj = null;
                mBestTeamer_Obj = null;
            }
        }

        /// <summary>
        /// Created in Init but holds no members.
        /// </summary>
        private class PersistenLogicMember
        {

        }
    }
}
