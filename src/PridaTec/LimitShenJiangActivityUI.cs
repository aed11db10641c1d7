/*
 * Runs a time-limited hero draw activity screen. Open builds the 2D UI, swaps the camera and
 * render settings, and fills the hero panel, free-draw state, jifen, progress bar and ranking from
 * the cached activity data. It builds the scene root at once and leaves three more build steps on
 * an init queue that StartInitQueue starts. Update counts down both the activity end and the
 * free-draw cooldown every frame. Button handlers send MsgYYActProto requests with opt ONCE, TEN
 * or QUERY, and YYActDataUpdate merges the replies into mMsgYYXSSJData and redraws.
 * NonPersistenLogicMember holds everything one open creates and Close tears it down;
 * PersistenLogicMember outlives Close and remembers which ranking param was last drawn.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    class LimitShenJiangActivityUI : BaseUI
    {
        /// <summary>
        /// Prefab name passed to Create2DUI in Open; every path string below is resolved relative
        /// to that UI's root GameObject.
        /// </summary>
        private string mUIName = "NewActLimitShenJiang";

        //左侧武将
        private string mHeroName = "Hero/Name";
        /// <summary>
        /// These paths go to FindChild or CommonUtils.GetTransform, so renaming a node in the
        /// prefab breaks the lookup here.
        /// </summary>
        private string mHeroPinZhi = "Hero/PinZhi";
        private string mHeroKP = "Hero/HeroKP";
        private string mHeroKPKuang = "Hero/HeroKP/Kuang";
        private string mHeroDesc = "Hero/Desc";
        private string mChaKanBtn = "Hero/ChaKan";

        //中间抽将
        private string mDanChouBtn = "DanChou/BuyButton";
        /// <summary>
        /// This label flips between string 100593 (a free draw is ready) and 100694 (cooldown
        /// running or activity ended).
        /// </summary>
        private string mFreeDanChouText = "DanChou/BuyButton/Label";
        private string mDanChouPrice = "DanChou/Price";
        private string mShiLianChouBtn = "ShiLianChou/BuyButton";
        private string mShiLianChouPrice = "ShiLianChou/Price";
        private string mRankRefreshBtn = "JiFenRank/RefreshBtn";

        //右侧礼包
        private string mJiFenBaoXiangTable = "JiFen/Table";
        private string mMyJiFenCount = "JiFen/MyJifen";
        private string mMyJiFenRank = "JiFen/MyRank";
        private string mJiFenJiDuTiao = "JiFen/JinDuCao/HighLight";
        private string mMyRankAward = "JiFen/NowRankAward";
        /// <summary>
        /// {0} becomes the 1-based rankprize index, so the prefab needs child rows named "1", "2",
        /// ... for every configured tier.
        /// </summary>
        private string mRankJiFenAwardInfos = "RankAward/Diban/Scroll View/Table/{0}";
        private string mRankJiFenAwardTable = "RankAward/Diban/Scroll View/Table";
        private string mRankPlayerInfoTable = "JiFenRank/Diban/Scroll View/Table";

        // 规则说明
        private string mTipsBtn = "JiFenRank/Tips";

        //时间
        private string mActDataTime = "Time/ActOpenDate";
        private string mActRemindTime = "Time/ActCloseTime";
        /// <summary>
        /// Countdown label for the next free draw. Whether it is active also tells DanChouOnClick
        /// whether the draw is free.
        /// </summary>
        private string mNextFreeTime = "Time/NextFreeTime";

        /// <summary>
        /// Node that gets a collider in BindModelRot so drags and clicks on it reach the 3D hero
        /// model.
        /// </summary>
        private string mModelRot = "ModelRot";
    
        /// <summary>
        /// Created fresh in every Open and set to null in Close. Every method that reads it assumes
        /// the screen is open.
        /// </summary>
        public NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Created once in Init and never cleared by Close, so its value carries from one open to
        /// the next.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;
        /// <summary>
        /// Routes registered events to OnEvent. It is built in Init and dropped in UnInit.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Only GET_LIMIT_SHENJIANG_AWARD is registered. Open registers it as its last step and
        /// Close unregisters it, so it is listened for only while the screen is open.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.GET_LIMIT_SHENJIANG_AWARD);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.GET_LIMIT_SHENJIANG_AWARD);
        }

        /// <summary>
        /// Hook for events that would stay registered between Init and UnInit. It is empty, but
        /// Init and UnInit still call it and its counterpart.
        /// </summary>
        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {

        }

        /// <summary>
        /// Queues the three deferred build steps in the order they must run. CreateScene2 and
        /// CreateWuJiangModel parent objects under mSceneRoot, which CreateScene1 creates in Open.
        /// CreateWuJiangModel also reads mWuJiangInfo, which SetHeroInfo sets. The queue is only
        /// started by StartInitQueue at the end of Open's setup, after both of those have run.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            // The receiver is built before any event registration, because both Regist methods
            // call into it.
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            EnqueueInitQueue(InitQueueType.LimitShenJiang, CreateScene2, null);
            EnqueueInitQueue(InitQueueType.LimitShenJiang, CreateWuJiangModel, null);
            EnqueueInitQueue(InitQueueType.LimitShenJiang, BindModelRot, null);
            
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Tears down only what Init made. mPersistenLogicMember is left in place.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        #region 按钮

        /// <summary>
        /// The open-state guard stops a second call from creating another 2D UI and re-binding all
        /// the buttons.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Two currencies handed to TopUI with the back handler.
            List<PublicEnum.MoneyType> moneyTypes = new List<PublicEnum.MoneyType>();
            moneyTypes.Add(PublicEnum.MoneyType.MT_RedDiamond);
            moneyTypes.Add(PublicEnum.MoneyType.MT_BlueDiamond);
            // ExistOnClick becomes the top bar's back action, so pressing back runs Close. Close
            // unregisters it.
            NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(ExistOnClick, StrTable.getStr(100691u, "Code.txt"), moneyTypes);

            // Per-open state starts empty here. Its lists and cached labels are filled by the
            // steps below.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            // mUI2DBase is shared with the base class. It is created at depth level 1000 and
            // destroyed in Close.
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // Other UI is hidden through HideAll here and brought back by RestoreHideAll in Close.
            UIManager.GetSingleton().HideAll(mUI2DBase);
            mUI2DBase.Show("");

            mState = UIModulesState.open;
            // The activity object read here also stores the server data (mMsgYYXSSJData), so
            // values merged by YYActDataUpdate are still there on the next Open.
            mNonPersistenLogicMember.mXianShiShenJiangCfg = ActivityManager.GetSingleton().GetYYActObjectByType(msg_php.YYActivityType.YYACT_XIANSHISHENJIANG) as YYACTLimitShenJiang;
            // The camera sits at offset (0, 1, -6.2) from the point (5000, -5000, 6000) where
            // CreateScene1 places mSceneRoot, which works out to world position (5000, -4999,
            // 5993.8), just in front of the hero scene.
            mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(0, 1.0f, -6.2f) + new Vector3(5000, -5000, 6000), Quaternion.Euler(new Vector3(0, 0, 0)), 30, -1);
            // Close calls ResumeCamera and ResumeRenderSetting on these two modules before it
            // destroys them.
            mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();
            mNonPersistenLogicMember.mrendersettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.WJXiangXi);
            mNonPersistenLogicMember.mrendersettingChangeModule.ChangeRenderSetting();
            // Clicks go through UIButtonDelayMgr with a delay argument of 4 for the four action
            // buttons and 1 for the tips button, rather than through direct listeners.
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mDanChouBtn).gameObject, 4, DanChouOnClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mShiLianChouBtn).gameObject, 4, ShiLianChouOnClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mRankRefreshBtn).gameObject, 4, RankRefreshOnClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mChaKanBtn).gameObject, 4, ChaKanOnClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTipsBtn).gameObject, 1, OnClickTips);

            // Labels, tables and the progress sprite are looked up once per open, so Update and
            // the refresh methods never have to search the hierarchy.
            mNonPersistenLogicMember.mMyJiFenCountLabel = mUI2DBase.GameObject.transform.FindChild(mMyJiFenCount).GetComponent<UILabel>();
            mNonPersistenLogicMember.mMyJiFenRankLabel = mUI2DBase.GameObject.transform.FindChild(mMyJiFenRank).GetComponent<UILabel>();
            mNonPersistenLogicMember.mRankInfoTable = mUI2DBase.GameObject.transform.FindChild(mRankPlayerInfoTable).GetComponent<UITable>();
            // The rank table sorts its children alphabetically.
            mNonPersistenLogicMember.mRankInfoTable.sorting = global::UITable.Sorting.Alphabetic;
            mNonPersistenLogicMember.mJiFenBaoXiangTable = mUI2DBase.GameObject.transform.FindChild(mJiFenBaoXiangTable).GetComponent<UITable>();
            mNonPersistenLogicMember.mJiFenJinDuTiao = mUI2DBase.GameObject.transform.FindChild(mJiFenJiDuTiao).GetComponent<UISprite>();
            mNonPersistenLogicMember.mNextFreeTimeLabel = mUI2DBase.GameObject.transform.FindChild(mNextFreeTime).GetComponent<UILabel>();
            // A ranking query is sent when the cached param differs from the one RankInfoRefresh
            // last recorded, or when nothing has been recorded yet (0). The reply comes back
            // through YYActDataUpdate with opt QUERY.
            if (mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.param != mPersistenLogicMember.mLaskRefreshRankTime || mPersistenLogicMember.mLaskRefreshRankTime == 0)
            {
                MsgYYActProto msg = new MsgYYActProto();
                msg.id = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.actid;
                msg.yy_xssj = new MsgYYXSSJ();
                msg.yy_xssj.opt = (int)MsgYYXSSJ.XSSJOpt.XSSJOPT_QUERY;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, msg);
            }

            //更新武将信息
            SetHeroInfo();
            //如果免费次数没有了，显示下次免费倒计时
            RefreshFreeState();
            //更新当前积分
            RefreshNowJiFen();
            //设置积分宝箱状态
            SetJiFenBaoXiangState();

            // CreateScene1 runs before StartInitQueue because the queued steps parent objects
            // under mSceneRoot, which it creates.
            CreateScene1();
            StartInitQueue(InitQueueType.LimitShenJiang);

            //注册更新
            RegistUpdate();
            // Events are registered only after all cached fields exist, so OnEvent never meets a
            // half-built screen.
            RegistNonPersistenEvent();

            OpenPost();
        }

        /// <summary>
        /// Does nothing unless the screen is open. Update and the init queue are stopped first so
        /// no frame tick or pending build step touches members that are about to be destroyed and
        /// nulled.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();

                StopInitQueue(InitQueueType.LimitShenJiang);
                UnRegistNonPersistenEvent();

                // Undoes the HideAll from Open.
                UIManager.GetSingleton().RestoreHideAll();
                
                //还原摄像机
                mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();
                // Settings are restored before Destory, because Destory nulls the camera module.
                mNonPersistenLogicMember.mrendersettingChangeModule.ResumeRenderSetting();

                // Destroys the rank rows, the LimitJiFenBaoXiangInfo entries, the hero model and
                // the whole scene root.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                // Releases the back handler registered in Open.
                NewUIModulesManager.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                ClosePost("");
            }
        }


        /// <summary>
        /// Opens DrawBaoXiangSuccessUI with the "info" parameter for GET_LIMIT_SHENJIANG_AWARD. It
        /// returns false for every event.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            if(name == EEventName.GET_LIMIT_SHENJIANG_AWARD)
            {
                CCMsgOpenBaoXiangToClint info = evt.GetParam("info") as CCMsgOpenBaoXiangToClint;
                NewUIModulesManager.GetSingleton().GetUIModules<DrawBaoXiangSuccessUI>().Open(info, DrawBaoXiangType.LimitShenJiang);
            }

            return false;
        }

        #endregion

        #region 模型

        /// <summary>
        /// Each frame, while mRemindTime is not negative, it is recomputed from mTargetTime and
        /// shown as days, hours, minutes and seconds through string 100692. Only that branch
        /// recomputes it, so once it goes negative the value stays negative for the rest of this
        /// open. Example: target 10:00:00 and now 09:59:59.5 gives 0.5 s; the first frame past
        /// 10:00 goes negative, and from then on every frame takes the ended branch.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (mNonPersistenLogicMember.mRemindTime >= TimeSpan.Zero)
            {
                mNonPersistenLogicMember.mRemindTime = mNonPersistenLogicMember.mTargetTime - CommonUtils.TimeNow;
                mNonPersistenLogicMember.mActRemindTimeLabel.text = String.Format(StrTable.getStr(100692u, "Code.txt"), mNonPersistenLogicMember.mRemindTime.Days,
                    mNonPersistenLogicMember.mRemindTime.Hours,
                    mNonPersistenLogicMember.mRemindTime.Minutes,
                    mNonPersistenLogicMember.mRemindTime.Seconds);
            }
            else 
            {
                // Ended branch: both draw buttons are greyed and the end texts are written again
                // every frame, the same state SetHeroInfo sets when it opens an already expired
                // activity.
                UISprite danchouSprite = CommonUtils.GetTransform(mUI2DBase.GameObject, mDanChouBtn).GetComponent<UISprite>();
                UISprite shilianchouSprite = CommonUtils.GetTransform(mUI2DBase.GameObject, mShiLianChouBtn).GetComponent<UISprite>();
                 //活动已结束
                CommonUtils.BrightGreyIcon(danchouSprite, false);
                CommonUtils.BrightGreyIcon(shilianchouSprite, false);
                //设置时间为活动已结束
                mNonPersistenLogicMember.mActRemindTimeLabel.text = StrTable.getStr(100693u, "Code.txt");
                //设置免费抽将时间为活动已结束
                mUI2DBase.GameObject.transform.FindChild(mFreeDanChouText).GetComponent<UILabel>().text = StrTable.getStr(100694u, "Code.txt");
                // Hiding this label also makes DanChouOnClick's free check pass, but the ended
                // check there runs first.
                mNonPersistenLogicMember.mNextFreeTimeLabel.gameObject.SetActive(false);
            }

            // Same latch for the free-draw cooldown. The label prints only Hours:Minutes:Seconds
            // with two digits each, so 1 day 2 h 3 m 4 s shows as "02:03:04". If RefreshFreeState
            // never set mRefreshFreeTime, it is still DateTime.MinValue, so the first frame's
            // value comes out hugely negative and the following frames fall into the else branch.
            if (mNonPersistenLogicMember.mNextFreeTime >= TimeSpan.Zero)
            {
                mNonPersistenLogicMember.mNextFreeTime = mNonPersistenLogicMember.mRefreshFreeTime - CommonUtils.TimeNow;
                mNonPersistenLogicMember.mNextFreeTimeLabel.text = string.Format("{0:D2}:{1:D2}:{2:D2}",
                    mNonPersistenLogicMember.mNextFreeTime.Hours,
                    mNonPersistenLogicMember.mNextFreeTime.Minutes,
                    mNonPersistenLogicMember.mNextFreeTime.Seconds);
            }
            else
            {
                // The activeSelf guard makes this switch happen once: the countdown label is
                // hidden and the button text becomes 100593, which DanChouOnClick reads as "free
                // draw available".
                if (mNonPersistenLogicMember.mNextFreeTimeLabel.gameObject.activeSelf)
                {
                    mNonPersistenLogicMember.mNextFreeTimeLabel.gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(mFreeDanChouText).GetComponent<UILabel>().text = StrTable.getStr(100593u, "Code.txt");
                }
            }
        }

        /// <summary>
        /// mSceneRoot has no parent, so its localPosition is its world position. The point (5000,
        /// -5000, 6000) matches the camera target set in Open.
        /// </summary>
        void CreateScene1()
        {
            mNonPersistenLogicMember.mSceneRoot = new GameObject("NewHeroScene");
            mNonPersistenLogicMember.mSceneRoot.transform.localPosition = new Vector3(5000, -5000, 6000);

            // The backdrop plane sits 8.09 units ahead on local z, is turned 180 degrees about Y,
            // and is scaled 0.855 on X and Y.
            mNonPersistenLogicMember.mScene_HeroUI_plane = GameObject.Instantiate(ResourceManager.LoadPrefab("Scene_ZHYX_plane")) as GameObject;
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localPosition = new Vector3(0, 1, 8.09f);
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, 0));
            mNonPersistenLogicMember.mScene_HeroUI_plane.transform.localScale = new Vector3(0.855f, 0.855f, 1);
        }

        /// <summary>
        /// Runs from the init queue and requires mSceneRoot from CreateScene1. Both prefabs it
        /// loads are parented under the root, so DestroyImmediate on the root in Destory removes
        /// them too.
        /// </summary>
        void CreateScene2(object userData)
        {
            // This object is also rotated by UI3DModelDrag together with the hero model.
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan = GameObject.Instantiate(ResourceManager.LoadPrefab("Scene_HeroUI_zhuanpan")) as GameObject;
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localPosition = new Vector3(0, -0.2f, 0.2f);
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.localScale = new Vector3(1, 0.7f, 1);

            mNonPersistenLogicMember.mScene_ZHYX_QJ = GameObject.Instantiate(ResourceManager.LoadPrefab("Scene_ZHYX_QJ")) as GameObject;
            mNonPersistenLogicMember.mScene_ZHYX_QJ.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_ZHYX_QJ.transform.localPosition = new Vector3(0, -0.52f, 0.17f);
            mNonPersistenLogicMember.mScene_ZHYX_QJ.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, 0));
            mNonPersistenLogicMember.mScene_ZHYX_QJ.transform.localScale = new Vector3(1.02f, 1, 1);
        }

        /// <summary>
        /// Model height is -0.098 + mModelYOffset * mModelScale * 0.5, and the scale is mModelScale
        /// on all axes. Example: offset 0.4 and scale 1.5 give y = -0.098 + 0.3 = 0.202 and scale
        /// (1.5, 1.5, 1.5).
        /// </summary>
        void CreateWuJiangModel(object userData)
        {
            if (mNonPersistenLogicMember.mWuJiangInfo == null)
            {
                // This branch only logs a message.
                Debug.Log("mWuJiangInfo 为空");
            }
            mNonPersistenLogicMember.mWuJiangModel = new UIRoleModelMoudle(
                mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.strModel,
                mNonPersistenLogicMember.mSceneRoot,
                new Vector3(0, -0.098f + (mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mModelYOffset * mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mModelScale * 0.5f), 0),
                new Vector3(0, -180, 0),
                new Vector3(1f, 1f, 1f) * mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mModelScale);
        }

        /// <summary>
        /// Runs from the init queue once mUI2DBase exists. AddWidgetCollider is what lets the drag
        /// and click listeners receive input on this node.
        /// </summary>
        void BindModelRot(object userData)
        {
            GameObject modelRot = CommonUtils.GetGameObject(mUI2DBase, mModelRot);
            NGUITools.AddWidgetCollider(modelRot);
            UIEventListener.Get(modelRot).onDrag = UI3DModelDrag;
            UIEventListener.Get(modelRot).onClick = UI3DModelOnClick;
        }

        /// <summary>
        /// Each pixel of horizontal drag turns the model and the turntable by -0.5 degrees about
        /// world up, so a 40-pixel drag to the right turns both by -20 degrees. Rotating them
        /// together keeps them aligned.
        /// </summary>
        void UI3DModelDrag(GameObject obj, Vector2 delta)
        {
            mNonPersistenLogicMember.mWuJiangModel.mFxDynamicModel.mGameObject.transform.Rotate(Vector3.up, -delta.x * 0.5f);
            mNonPersistenLogicMember.mScene_HeroUI_zhuanpan.transform.Rotate(Vector3.up, -delta.x * 0.5f);
        }

        /// <summary>
        /// Reads mWuJiangModel, which CreateWuJiangModel fills from the init queue.
        /// </summary>
        void UI3DModelOnClick(GameObject obj)
        {
            mNonPersistenLogicMember.mWuJiangModel.PlayRandom();
        }
        #endregion

        #region 赋值活动信息
        /// <summary>
        /// Fills the hero panel, the activity dates, the end countdown, the draw prices and the
        /// rank-tier reward rows from the activity config. When yy_act_xssj is null, both config
        /// blocks are skipped and mWuJiangID keeps its default of 0.
        /// </summary>
        void SetHeroInfo()
        {

            if (mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj != null)
            {
                try
                {
                    // strPicOrModel is parsed as the hero id. If parsing throws, mWuJiangID stays
                    // 0 and the check below logs a second error.
                    mNonPersistenLogicMember.mWuJiangID = Convert.ToInt32(mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.strPicOrModel);
                }
                catch(Exception)
                {
                    Debug.LogError("武将ID不是一个有效的数字，检查配置项 ：strPicOrModel");
                }
                if(mNonPersistenLogicMember.mWuJiangID == 0)
                {
                    Debug.LogError("当前武将ID为0，检查配置项 ：strPicOrModel");
                }

                // The description text is copied straight from config.
                CommonUtils.GetTransform(mUI2DBase, mHeroDesc).GetComponent<UILabel>().text = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.strDesc;
                // The three config time strings are parsed with Convert.ToDateTime, which uses the
                // current culture's date format.
                mNonPersistenLogicMember.mBeginTime = Convert.ToDateTime(mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.begintime);
                mNonPersistenLogicMember.mEndTime = Convert.ToDateTime(mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.endtime);
                mNonPersistenLogicMember.mTargetTime = Convert.ToDateTime(mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.targettime);
                // Seeds the countdown that Update keeps refreshing. A negative value here means
                // the activity has already ended at open.
                mNonPersistenLogicMember.mRemindTime = mNonPersistenLogicMember.mTargetTime - CommonUtils.TimeNow;
                // String 100657 receives the begin month, day and hour followed by the end month,
                // day and hour.
                mUI2DBase.GameObject.transform.FindChild(mActDataTime).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100657u, "Code.txt"), mNonPersistenLogicMember.mBeginTime.Month,
                    mNonPersistenLogicMember.mBeginTime.Day,
                    mNonPersistenLogicMember.mBeginTime.Hour,
                    mNonPersistenLogicMember.mEndTime.Month,
                    mNonPersistenLogicMember.mEndTime.Day,
                    mNonPersistenLogicMember.mEndTime.Hour);
                // mActRemindTimeLabel is cached here and not in Open, so SetHeroInfo must run
                // before Update or the draw click handlers read it.
                mNonPersistenLogicMember.mActRemindTimeLabel = mUI2DBase.GameObject.transform.FindChild(mActRemindTime).GetComponent<UILabel>();
                // Puts an already ended activity into its ended state at open. RefreshFreeState
                // runs right after and may turn the timer label back on, but Update's ended branch
                // hides it again on the next frame.
                if (mNonPersistenLogicMember.mRemindTime < TimeSpan.Zero)
                {
                    UISprite danchouSprite = CommonUtils.GetTransform(mUI2DBase.GameObject, mDanChouBtn).GetComponent<UISprite>();
                    UISprite shilianchouSprite = CommonUtils.GetTransform(mUI2DBase.GameObject, mShiLianChouBtn).GetComponent<UISprite>();

                     //活动已结束
                     CommonUtils.BrightGreyIcon(danchouSprite, false);
                     CommonUtils.BrightGreyIcon(shilianchouSprite, false);
                     //设置免费抽将时间为活动已结束
                     mUI2DBase.GameObject.transform.FindChild(mFreeDanChouText).GetComponent<UILabel>().text = StrTable.getStr(100694u, "Code.txt");
                     //设置时间为活动已结束
                     mNonPersistenLogicMember.mActRemindTimeLabel.text = StrTable.getStr(100693u, "Code.txt");
                     // mNextFreeTimeLabel is usable here because Open caches it before calling
                     // SetHeroInfo.
                     mNonPersistenLogicMember.mNextFreeTimeLabel.gameObject.SetActive(false);
               }
                //活动进行中，刷新时间
                else
                {
                    mNonPersistenLogicMember.mActRemindTimeLabel.text = String.Format(StrTable.getStr(100692u, "Code.txt"), mNonPersistenLogicMember.mRemindTime.Days, 
                        mNonPersistenLogicMember.mRemindTime.Hours, 
                        mNonPersistenLogicMember.mRemindTime.Minutes,
                        mNonPersistenLogicMember.mRemindTime.Seconds);
                }
            }

            //从cfg获取武将的信息
            mNonPersistenLogicMember.mWuJiangInfo = new WuJiangInfo((uint)mNonPersistenLogicMember.mWuJiangID);
            // The name comes from the WuJiangInfo built from mWuJiangID, so an id of 0 looks up
            // config entry 0.
            CommonUtils.GetTransform(mUI2DBase, mHeroName).GetComponent<UILabel>().text = mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.strName;

            UISprite pinzhiSprite = CommonUtils.GetComponent<UISprite>(mUI2DBase, mHeroPinZhi);
            // Sets the quality sprite, then resizes it to the sprite's source size.
            pinzhiSprite.spriteName = CommonUtils.GetSpriteNameForPinZhi(mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.mPinZhi);
            CommonUtils.AdjustSizeByResoruce(pinzhiSprite);

            //用延迟加载图片
            UITexture HeroKp, HeroKpKuang;
            HeroKp = CommonUtils.GetComponent<UITexture>(mUI2DBase, mHeroKP);
            HeroKpKuang = CommonUtils.GetComponent<UITexture>(mUI2DBase, mHeroKPKuang);
            // Both textures load through UIAssetDelayCommandMgr, which takes this screen, the
            // target texture, a resource name and a second texture name.
            UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, HeroKpKuang, mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.NewGetHeroPinZhi(), "CYX_KPK_TY_Alpha", (int)ResourceLoadType.LT_GENERAL_COMPONENT);
            UIAssetDelayCommandMgr.GetSingleton().SetDelayTexture(this, HeroKp, mNonPersistenLogicMember.mWuJiangInfo.WuJiangCfg.NewGetHeroNormalTexTure(), "KP_TY_Alpha", (int)ResourceLoadType.LT_GENERAL_COMPONENT);

            // The draw prices show oncecost and tencost as plain numbers. The same values drive
            // the balance checks in the click handlers.
            if (mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj != null)
            {
                //设置单次抽将钱数
                mUI2DBase.GameObject.transform.FindChild(mDanChouPrice).GetComponent<UILabel>().text = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.oncecost.ToString();
                //设置实连抽钱数
                mUI2DBase.GameObject.transform.FindChild(mShiLianChouPrice).GetComponent<UILabel>().text = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.tencost.ToString();

                // These variables are declared outside the loop, so a value set in one tier
                // carries into the next tier unless that tier assigns it again.
                string needId = "0";
                string needCount = "0";
                string wuJiangIconId = "";
                string wuJiangName = "";
                int wuJiangCount = 0;
                uint wuJiangPinzhi = 0;
                string otherIconId = "";
                string otherName = "";
                int otherCount = 0;
                uint otherPinzhi = 0;
                PinZhi pinzhi = PinZhi.None;

                // One row per rankprize tier, written into child "i + 1" of the award table.
                for (int i = 0; i < mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize.Count; i++)
                {
                    // tiersAfter counts the tiers after this one, and the rank text colour uses it
                    // with a floor of 2. With 5 tiers: i=0 gives 4, i=1 gives 3, i=2 gives 2, and
                    // i=3 and i=4 give 1 and 0, both raised to 2.
                    var tiersAfter = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize.Count - (i + 1);

                    pinzhi = (PinZhi)((tiersAfter) > 2 ? tiersAfter : 2);

                    // Equal begin and end ranks print a single rank such as "3". Otherwise a range
                    // such as "4-10" is printed.
                    if (mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].needbeginrankid == mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].needendrankid)
                    {
                        needId = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].needbeginrankid.ToString();
                    }
                    else
                    {
                        needId = string.Format("{0}-{1}", mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].needbeginrankid,mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].needendrankid);
                    }
                    needCount = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].needjifen.ToString();

                    // award_list[0] is always read. A ChouKa award's name is parsed as a hero
                    // property id for its name and quality, while a Goods award is resolved
                    // through GetGoodsInfo. For any other type, the name and quality from an
                    // earlier tier stay in place.
                    wuJiangIconId = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].award_list[0].name;
                    wuJiangCount = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].award_list[0].count;
                    if (mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].award_list[0].type == (int)PrizeType.ChouKa)
                    {
                        uint wuJiangPropertyId = Convert.ToUInt32(wuJiangIconId);
                        WuJiangPropertyCfg wuJiangPropertyCfg = WuJiangPropertyCfgMgr.GetSingleton().WuJiangPropertyCfgList[wuJiangPropertyId];
                        wuJiangName = wuJiangPropertyCfg.strName;
                        wuJiangPinzhi = (uint)wuJiangPropertyCfg.mPinZhi;
                    }
                    else if(mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].award_list[0].type == (int)PrizeType.Goods)
                    {
                        CommonUtils.GetGoodsInfo(wuJiangIconId, ref wuJiangPinzhi, ref wuJiangName);
                    }

                    //如果只有一个Award
                    if (mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].award_list.Count == 1)
                    {

                        //Label
                        mUI2DBase.GameObject.transform.FindChild(string.Format(mRankJiFenAwardInfos, i + 1)).GetComponent<UILabel>().text =
                            string.Format(StrTable.getStr(100695u, "Code.txt"), CommonUtils.QualityTextColor(needId, pinzhi), needCount,
                            CommonUtils.QualityTextColor(wuJiangName, (PinZhi)wuJiangPinzhi),
                            wuJiangCount);
                    }
                    else
                    //有两个Award
                    {

                        otherIconId = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].award_list[1].name;
                        otherCount = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].award_list[1].count;
                        if (mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].award_list[1].type == (int)PrizeType.ChouKa)
                        {
                            uint otherPropertyId = Convert.ToUInt32(otherIconId);
                            WuJiangPropertyCfg otherPropertyCfg = WuJiangPropertyCfgMgr.GetSingleton().WuJiangPropertyCfgList[otherPropertyId];
                            otherName = otherPropertyCfg.strName;
                            otherPinzhi = (uint)otherPropertyCfg.mPinZhi;
                        }
                        else if (mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].award_list[1].type == (int)PrizeType.Goods)
                        {
                            CommonUtils.GetGoodsInfo(otherIconId, ref otherPinzhi, ref otherName);
                        }

                        mUI2DBase.GameObject.transform.FindChild(string.Format(mRankJiFenAwardInfos, i + 1)).GetComponent<UILabel>().text =
                            string.Format(StrTable.getStr(100696u, "Code.txt"), CommonUtils.QualityTextColor(needId, pinzhi), needCount,
                            CommonUtils.QualityTextColor(wuJiangName, (PinZhi)wuJiangPinzhi),
                            wuJiangCount,
                            CommonUtils.QualityTextColor(otherName, (PinZhi)otherPinzhi),
                            otherCount);
                    }

                    // Only rows for configured tiers are switched on here. Rows beyond the tier
                    // count keep whatever state the prefab gave them.
                    mUI2DBase.GameObject.transform.FindChild(string.Format(mRankJiFenAwardInfos, i + 1)).gameObject.SetActive(true);
                }

                // The table repositions after rows are enabled so its layout accounts for them.
                mUI2DBase.GameObject.transform.FindChild(mRankJiFenAwardTable).GetComponent<UITable>().repositionNow = true;
            }
        }

        #endregion

        /// <summary>
        /// 刷新免费按钮状态
        /// </summary>
        void RefreshFreeState()
        {
            // An empty lastfreetime is taken to mean the free draw is available now. Otherwise the
            // next free time is lastfreetime plus freecostcd seconds. Example: last free draw at
            // 12:00:00 with a cooldown of 86400 s gives 12:00:00 the next day, and at 18:30:00 the
            // label shows "17:30:00".
            if (mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.lastfreetime != "")
            {
                DateTime lastFreeBuyTime = Convert.ToDateTime(mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.lastfreetime);
                int cdTime = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.freecostcd;
                mNonPersistenLogicMember.mRefreshFreeTime = lastFreeBuyTime.AddSeconds(cdTime);
                TimeSpan lastTime = mNonPersistenLogicMember.mRefreshFreeTime - CommonUtils.TimeNow;

                //如果上次免费时间结束了
                if (lastTime <= TimeSpan.Zero)
                {
                    mNonPersistenLogicMember.mNextFreeTimeLabel.gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(mFreeDanChouText).GetComponent<UILabel>().text = StrTable.getStr(100593u, "Code.txt");
                    return;
                }

                // Seeds mNextFreeTime so that Update's countdown branch keeps ticking.
                mNonPersistenLogicMember.mNextFreeTime = lastTime;
                mNonPersistenLogicMember.mNextFreeTimeLabel.text =  string.Format("{0:D2}:{1:D2}:{2:D2}",
                    mNonPersistenLogicMember.mNextFreeTime.Hours,
                    mNonPersistenLogicMember.mNextFreeTime.Minutes,
                    mNonPersistenLogicMember.mNextFreeTime.Seconds);


                mNonPersistenLogicMember.mNextFreeTimeLabel.gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mFreeDanChouText).GetComponent<UILabel>().text = StrTable.getStr(100694u, "Code.txt");
                return;
            }
            // Reached only when lastfreetime is empty, and sets the same free state as the
            // expired-cooldown path.
            mNonPersistenLogicMember.mNextFreeTimeLabel.gameObject.SetActive(false);
            mUI2DBase.GameObject.transform.FindChild(mFreeDanChouText).GetComponent<UILabel>().text = StrTable.getStr(100593u, "Code.txt");
        }
        /// <summary>
        /// 设置积分宝箱状态
        /// </summary>
        void SetJiFenBaoXiangState()
        {
            int prizeCount = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.prize.Count;
            // Spread the chests over a 610-unit track whose items are 61 wide. Example with 5
            // prizes: (610 - 61*4) / 4 / 2 = 45 padding on each side, all in integer arithmetic.
            // With a single prize the divisor is taken as one.
            mNonPersistenLogicMember.mJiFenBaoXiangTable.padding.x = (((605 + 5) - 61 * (prizeCount-1)) / (prizeCount == 1 ? 1 : prizeCount - 1)) / 2;

            // After the padding is computed, the table is moved left by that same amount, for
            // example 45 units in the five-prize case.
            mNonPersistenLogicMember.mJiFenBaoXiangTable.transform.localPosition = new Vector3(
                mNonPersistenLogicMember.mJiFenBaoXiangTable.transform.localPosition.x - mNonPersistenLogicMember.mJiFenBaoXiangTable.padding.x,
                0, 0);

            // One LimitJiFenBaoXiangInfo per configured prize, all under mJiFenBaoXiangTable. The
            // list is new for each open, so reopening does not duplicate entries.
            for (int i = 0; i < mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.prize.Count; i++)
            {
                mNonPersistenLogicMember.mLimitJiFenBaoXiangInfo.Add(new LimitJiFenBaoXiangInfo(mNonPersistenLogicMember.mJiFenBaoXiangTable
                    , mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.prize[i]));
            }
        }

        #region BtnClick

        /// <summary>
        /// 单抽
        /// </summary>
        void DanChouOnClick(GameObject go)
        {
            // The ended state is detected by comparing the countdown label's text with string
            // 100693, which only Update and SetHeroInfo write once the end time has passed. In
            // that case string 100697 is posted as a short prompt and nothing is sent.
            if (mNonPersistenLogicMember.mActRemindTimeLabel.text == StrTable.getStr(100693u, "Code.txt"))
            {
                Event oneEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                oneEvent.AddParam("MSG", StrTable.getStr(100697u, "Code.txt"));
                EventManager.GetSingleton().PostEvent(oneEvent);
                return;
            }



            // A hidden cooldown label means the free draw is ready, so ONCE is sent at once and
            // all cost checks are skipped.
            if (!mNonPersistenLogicMember.mNextFreeTimeLabel.gameObject.activeSelf)
            {

                MsgYYActProto msg = new MsgYYActProto();
                msg.id = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.actid;
                msg.yy_xssj = new MsgYYXSSJ();
                msg.yy_xssj.opt = (int)MsgYYXSSJ.XSSJOpt.XSSJOPT_ONCE;
                NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, msg);

                return;
            }

            // The cost is compared with mCurRMB + mCurRealRMB. If it is larger, a dialog built
            // from string 100698 and the price is shown, and its confirm action posts
            // EN_OPEN_VIP_UI with VIPUIType.PAY instead of drawing.
            if (mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.oncecost > PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB)
            {
				MsgBox.GetSingleton().ShowTwoButtonCancle(
					StrTable.getStr(100026u, "Code.txt"),
					string.Format(StrTable.getStr(100698u, "Code.txt"), mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.oncecost),
					"",
					StrTable.getStr(100096u, "Code.txt"),
					StrTable.getStr(100099u, "Code.txt"),
					(self) =>
					{
						MsgBox.GetSingleton().Hide(self);
					},
					(self) =>
					{
						MsgBox.GetSingleton().Hide(self);
						Event oneEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
						oneEvent.AddParam("type", VIPUIType.PAY);
						EventManager.GetSingleton().PostEvent(oneEvent);
						MsgBox.GetSingleton().Hide(self);
					},
					(self) =>
					{
						MsgBox.GetSingleton().Hide(self);
					},
					null);
                return;
            }
			// Confirmation path: mCurRMB alone is short, GetAllRMB covers the cost, and
			// CurUsRDTips is on. Example: a cost of 300 with mCurRMB at 200 shows a dialog with
			// the price 300 and the shortfall 100; only its confirm action sends ONCE.
			if (PlayState.mainPlayer.Attribute.mCurRMB < mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.oncecost
				&& PlayState.mainPlayer.Attribute.GetAllRMB() >= mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.oncecost
				&& PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
			{
				MsgBox.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
					StrTable.getStr(100026u, "Code.txt"),
					mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.oncecost,
					mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.oncecost - PlayState.mainPlayer.Attribute.mCurRMB,
					StrTable.getStr(100096u, "Code.txt"),
					StrTable.getStr(100176u, "Code.txt"),
					(self) =>
					{
						MsgBox.GetSingleton().Hide(self);
					},
					(self) =>
					{
						MsgYYActProto msg = new MsgYYActProto();
						msg.id = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.actid;
						msg.yy_xssj = new MsgYYXSSJ();
						msg.yy_xssj.opt = (int)MsgYYXSSJ.XSSJOpt.XSSJOPT_ONCE;
						NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, msg);

						MsgBox.GetSingleton().Hide(self);
					},
					(self) =>
					{
						MsgBox.GetSingleton().Hide(self);
					},
					(self) =>
					{
						// Fourth callback: it flips CurUsRDTips, which controls whether this
						// confirmation appears on later draws.
						PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
					});
				return;
			}
			// Reached when the balance checks raise no dialog, so ONCE is sent directly.
			MsgYYActProto msgs = new MsgYYActProto();
			msgs.id = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.actid;
			msgs.yy_xssj = new MsgYYXSSJ();
			msgs.yy_xssj.opt = (int)MsgYYXSSJ.XSSJOpt.XSSJOPT_ONCE;
			NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, msgs);
        }

        /// <summary>
        /// 十连抽
        /// </summary>
        void ShiLianChouOnClick(GameObject go)
        {
            // Same ended-state text check as the single draw. There is no free path and no
            // confirmation step here.
            if (mNonPersistenLogicMember.mActRemindTimeLabel.text == StrTable.getStr(100693u, "Code.txt"))
            {
                Event oneEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                oneEvent.AddParam("MSG", StrTable.getStr(100697u, "Code.txt"));
                EventManager.GetSingleton().PostEvent(oneEvent);
                return;
            }

            // tencost is checked against mCurRMB + mCurRealRMB, with the same pay dialog the
            // single draw uses.
            if (mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.tencost > PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB)
            {
                MsgBox.GetSingleton().ShowTwoButtonCancle(
                StrTable.getStr(100026u, "Code.txt"),
                string.Format(StrTable.getStr(100698u, "Code.txt"), mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.tencost),
                "",
                StrTable.getStr(100096u, "Code.txt"),
                StrTable.getStr(100099u, "Code.txt"),
                (self) =>
                {
                    MsgBox.GetSingleton().Hide(self);
                },
                (self) =>
                {
                    MsgBox.GetSingleton().Hide(self);
                    Event oneEvent = EventManager.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                    oneEvent.AddParam("type", VIPUIType.PAY);
                    EventManager.GetSingleton().PostEvent(oneEvent);
                    MsgBox.GetSingleton().Hide(self);
                },
                (self) =>
                {
                    MsgBox.GetSingleton().Hide(self);
                },
                null);
                return;
            }
            // The TEN result returns through YYActDataUpdate, which updates jifen and the ranking.
            MsgYYActProto msg = new MsgYYActProto();
            msg.id = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.actid;
            msg.yy_xssj = new MsgYYXSSJ();
            msg.yy_xssj.opt = (int)MsgYYXSSJ.XSSJOpt.XSSJOPT_TEN;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, msg);
        }

        /// <summary>
        /// 点击刷新按钮，刷新当前活动排行榜信息
        /// </summary>
        void RankRefreshOnClick(GameObject go)
        {
            // Sends the same QUERY that Open sends. The reply replaces rank_list and param through
            // YYActDataUpdate.
            MsgYYActProto msg = new MsgYYActProto();
            msg.id = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.actid;
            msg.yy_xssj = new MsgYYXSSJ();
            msg.yy_xssj.opt = (int)MsgYYXSSJ.XSSJOpt.XSSJOPT_QUERY;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, msg);
        }

        /// <summary>
        /// 查看武将
        /// </summary>
        void ChaKanOnClick(GameObject go)
        {
            // Opens the detail panel for the config of mWuJiangID, which SetHeroInfo parsed, with
            // OperType.ShuXing and three flags set to true.
            NewUIModulesManager.GetSingleton().GetUIModules<HeroDetailPanle>().Open(WuJiangPropertyCfgMgr.GetSingleton().GetPropertyCfg((uint)mNonPersistenLogicMember.mWuJiangID)
                , HeroDetailPanle.OperType.ShuXing, true, true, true);
        }

        /// <summary>
        /// 关闭
        /// </summary>
        void ExistOnClick(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// 点击回调>>>>查看规则说明
        /// </summary>
        void OnClickTips(GameObject go)
        {
            // Plays the UI sound and opens BaoDianCommonUI with two fixed keys.
            UISoundManager.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue);
            NewUIModulesManager.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("Xianshizhaohuan", "PlayingInstrution");
        }

        #endregion

        #region 刷新当前活动界面数据

        /// <summary>
        /// 刷新当前积分的值
        /// </summary>
        void RefreshNowJiFen()
        {
            // Does nothing until mMsgYYXSSJData exists. That includes skipping RankInfoRefresh, so
            // mLaskRefreshRankTime is not updated either.
            if (mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData != null)
            {
                mNonPersistenLogicMember.mMyJiFenCountLabel.text = mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.jifen.ToString();

                // currentProgressIndex ends as the last prize index whose needjifen is at or below
                // the player's jifen, and 0 when none is reached. Example: thresholds 100, 200,
                // 300, 400, 500 and jifen 320 give index 2, so the fill is 1/4 * 2 = 0.5.
                int currentProgressIndex = 0;
                for (int i = 0; i < mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.prize.Count; i++)
                {
                    if (mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.jifen >= mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.prize[i].needjifen)
                    {
                        currentProgressIndex = i;
                    }
                }
                mNonPersistenLogicMember.mJiFenJinDuTiao.fillAmount = 1.0f / (mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.prize.Count - 1) * currentProgressIndex;

                // "30+" is the default label text and also serves as the "not ranked" marker that
                // the check below compares against.
                mNonPersistenLogicMember.mMyJiFenRankLabel.text = "30+";
                // position counts from 1 in rank_list order and stops at the entry whose guid
                // matches the player's Id.
                int position = 1;
                foreach (var item in mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.rank_list)
                {
                    if (item.guid == PlayState.mainPlayer.Id)
                    {
                        mNonPersistenLogicMember.mMyJiFenRankLabel.text = position.ToString();
                        break;
                    }
                    position++;
                }


                // No rank means the award text is cleared and the "none" child is shown.
                if (mNonPersistenLogicMember.mMyJiFenRankLabel.text == "30+")
                {
                    mUI2DBase.GameObject.transform.FindChild(mMyRankAward).GetComponent<UILabel>().text = "";
                    mUI2DBase.GameObject.transform.FindChild(mMyRankAward + "/" + "none").gameObject.SetActive(true);
                }
                else
                {
                    //获取当前名次位置
                    int rank = Convert.ToInt32(mNonPersistenLogicMember.mMyJiFenRankLabel.text);
                    MsgActGoodsCfg awardMsg = new MsgActGoodsCfg();
                    string goodsName = "";
                    uint pinzhi = 0;
                    string name = "";
                    // Takes award_list[0] of the first tier with rank <= needendrankid and jifen
                    // >= needjifen. Example with tiers 1-1 needing 1000, 2-3 needing 500 and 4-10
                    // needing 200: rank 2 with 600 matches the second tier, and rank 2 with 400
                    // falls through to the third.
                    for (int i = 0; i < mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize.Count; i++)
                    {
                        if (rank <= mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].needendrankid
                        && mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.jifen >= mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].needjifen)
                        {
                            awardMsg = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.rankprize[i].award_list[0];
                            break;
                        }
                    }

                    // If no tier matched, awardMsg is still the freshly constructed
                    // MsgActGoodsCfg, so its defaults are what gets displayed.
                    goodsName = awardMsg.name;
                    if (awardMsg.type == (int)PrizeType.ChouKa)
                    {
                        var heroId = Convert.ToUInt32(goodsName);
                        pinzhi = (uint)WuJiangPropertyCfgMgr.GetSingleton().WuJiangPropertyCfgList[heroId].mPinZhi;
                        name = WuJiangPropertyCfgMgr.GetSingleton().WuJiangPropertyCfgList[heroId].strName;
                    }else if (awardMsg.type == (int)PrizeType.Goods)
                    {
                        CommonUtils.GetGoodsInfo(goodsName, ref pinzhi, ref name);
                    }
                    // The count is wrapped in NGUI colour markup, [bf2aff] ... [-], after the
                    // quality-coloured name.
                    mUI2DBase.GameObject.transform.FindChild(mMyRankAward).GetComponent<UILabel>().text = string.Format("{0}  [bf2aff]x{1}[-]", CommonUtils.QualityTextColor(name, (PinZhi)pinzhi) 
                    ,awardMsg.count);

                    mUI2DBase.GameObject.transform.FindChild(mMyRankAward + "/" + "none").gameObject.SetActive(false);
                }
                
                // The ranking rows are rebuilt on every refresh that has data.
                RankInfoRefresh();
            }
        
        }

        /// <summary>
        /// 活动信息Update
        /// </summary>
        /// <param name="msg"></param>
        public void YYActDataUpdate(MsgYYXSSJ msg)
        {
            // Merges one server reply into the cached activity data, then refreshes the free state
            // and jifen for every opt value. Zero or empty fields never overwrite cached values:
            // lastfreetime only when non-empty, jifen only when non-zero.
            if ((int)MsgYYXSSJ.XSSJOpt.XSSJOPT_ONCE == msg.opt)
            {
                if (msg.lastfreetime != "")
                {
                    mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.lastfreetime = msg.lastfreetime;
                }
                if (msg.jifen != 0)
                {
                    mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.jifen = msg.jifen;
                    // After a jifen change, every LimitJiFenBaoXiangInfo re-evaluates its state.
                    foreach (var item in mNonPersistenLogicMember.mLimitJiFenBaoXiangInfo)
                    {
                        item.RefreshBaoXiangState();
                    }
                }
                // The rank list is replaced only when param is not -1 and the new list is
                // non-empty. It is cleared and refilled in place.
                if (msg.param != -1 && msg.rank_list.Count != 0)
                {
                    mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.rank_list.Clear();
                    foreach (var item in msg.rank_list)
                    {
                        mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.rank_list.Add(item);
                    }
                }
            }
            else if ((int)MsgYYXSSJ.XSSJOpt.XSSJOPT_TEN == msg.opt)
            {
                if (msg.jifen != 0)
                {
                    mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.jifen = msg.jifen;
                    foreach (var item in mNonPersistenLogicMember.mLimitJiFenBaoXiangInfo)
                    {
                        item.RefreshBaoXiangState();
                    }
                }
                if (msg.param != -1 && msg.rank_list.Count != 0)
                {
                    mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.rank_list.Clear();
                    foreach (var item in msg.rank_list)
                    {
                        mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.rank_list.Add(item);
                    }
                }
            }
            else if ((int)MsgYYXSSJ.XSSJOpt.XSSJOPT_PRIZE == msg.opt)
            {
                // For PRIZE, param carries the needjifen of the claimed prize, and a value of 0 is
                // ignored. That value is added to getprize, which GetNowMyselfGetPrize exposes.
                if (msg.param != 0)
                {
                    mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.getprize.Add(msg.param);

                    //刷新宝箱状态
                    if (NewUIModulesManager.GetSingleton().GetUIModules<LimitShenJiangRewardUI>().mState == UIModulesState.open)
                    {
                        NewUIModulesManager.GetSingleton().GetUIModules<LimitShenJiangRewardUI>().Close();
                    }
                    // Only the entry whose prize has this needjifen is refreshed.
                    foreach (var item in mNonPersistenLogicMember.mLimitJiFenBaoXiangInfo)
                    {
                        if (item.msgNowPrize.needjifen == msg.param)
                        {
                            item.RefreshBaoXiangState();
                            break;
                        }
                    }
                    //显示领取的奖励
                    List<MsgActGoodsCfg> awardList = null;
                    //显示领取的奖励
                    for (int i = 0; i < mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.prize.Count; i++)
                    {
                        if (mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.prize[i].needjifen == msg.param)
                        {
                            awardList = mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg.yy_act_xssj.prize[i].award_list;
                            break;
                        }
                    }
                    // Each award becomes a PrizeItemInfo by casting its int type to AnyItemType
                    // and copying count and name before PrizeDialog opens.
                    List<PrizeDialog.PrizeItemInfo> prizeItemList = new List<PrizeDialog.PrizeItemInfo>();
                    // awardList stays null if no prize has needjifen equal to param, and then this
                    // loop throws.
                    for (int i = 0; i < awardList.Count; i++)
                    {
                        PrizeDialog.PrizeItemInfo prizeInfo = new PrizeDialog.PrizeItemInfo();
                        prizeInfo.mType = (RewardLibrary.AnyItemType)(awardList[i].type);
                        prizeInfo.mNum = awardList[i].count;
                        prizeInfo.mID = awardList[i].name;
                        prizeItemList.Add(prizeInfo);
                    }
                    NewUIModulesManager.GetSingleton().GetUIModules<PrizeDialog>().Open(prizeItemList);
                }
            }
            else if ((int)MsgYYXSSJ.XSSJOpt.XSSJOPT_QUERY == msg.opt)
            {
                // An empty rank list leaves the cached one unchanged.
                if (msg.rank_list.Count != 0)
                {
                    mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.rank_list.Clear();
                    foreach (var item in msg.rank_list)
                    {
                        mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.rank_list.Add(item);
                    }
                }

                // A non-zero param is stored. RankInfoRefresh then copies it into
                // mLaskRefreshRankTime, so the next Open can skip its query when the param is
                // unchanged.
                if (msg.param != 0)
                {
                    mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.param = msg.param;
                }

            }
            //刷新免费抽将时间
            RefreshFreeState();
            //刷新当前积分
            RefreshNowJiFen();
        }

        /// <summary>
        /// Records the current param as the last one drawn, destroys the existing rank rows, and
        /// creates one LimitShenJiangRankInfo per rank_list entry with its 1-based position and
        /// jifen.
        /// </summary>
        void RankInfoRefresh()
        {
            //刷新排行榜
            string playerName = "";
            int playerScore = 0;
            // This persistent value is what Open compares against when deciding whether to send
            // QUERY.
            mPersistenLogicMember.mLaskRefreshRankTime = mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.param;
            if (mNonPersistenLogicMember.mLimitShenJiangRankInfos.Count != 0)
            {
                foreach (var item in mNonPersistenLogicMember.mLimitShenJiangRankInfos)
                {
                    item.OnDestroy();
                }
                mNonPersistenLogicMember.mLimitShenJiangRankInfos.Clear();
            }
            for (int i = 0; i < mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.rank_list.Count; i++)
            {
                playerName = mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.rank_list[i].player_name;
                playerScore = mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.rank_list[i].jifen;
                mNonPersistenLogicMember.mLimitShenJiangRankInfos.Add(new LimitShenJiangRankInfo(mNonPersistenLogicMember.mRankInfoTable, playerName, i + 1, playerScore));
            }

        }

        #endregion

        /// <summary>
        /// Reads through mNonPersistenLogicMember, which is null after Close, so this and the two
        /// getters below are only usable while the screen is open.
        /// </summary>
        public int GetNowMyselfJiFen()
        {
            return mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.jifen;
        }

        /// <summary>
        /// Returns the same list that YYActDataUpdate appends to, not a copy.
        /// </summary>
        public List<int> GetNowMyselfGetPrize()
        {
            return mNonPersistenLogicMember.mXianShiShenJiangCfg.mMsgYYXSSJData.getprize;
        }

        public MsgYYActCfg GetXSSJCfg()
        {
            return mNonPersistenLogicMember.mXianShiShenJiangCfg.ActCfg;
        }

        /// <summary>
        /// State that lives for exactly one open: built in Open and its queued steps, and released
        /// by Destory in Close.
        /// </summary>
        public class NonPersistenLogicMember
        {
            //武将信息
            public WuJiangInfo mWuJiangInfo;
            //相机
            public CameraChangeMoudle mCameraChangeMoudle;
            //场景
            public GameObject mSceneRoot;
            public GameObject mScene_HeroUI_plane;
            public GameObject mScene_HeroUI_zhuanpan;
            public GameObject mScene_ZHYX_QJ;
            //武将模型
            public UIRoleModelMoudle mWuJiangModel;
            //世界阴影
            public RenderSettingChangeModule mrendersettingChangeModule;
            //武将信息
            public int mWuJiangID;
            public YYACTLimitShenJiang mXianShiShenJiangCfg;
            public UILabel mMyJiFenCountLabel;
            public UILabel mMyJiFenRankLabel;
            public UILabel mActRemindTimeLabel;
            public UILabel mNextFreeTimeLabel;
            public UITable mRankInfoTable;
            public UITable mJiFenBaoXiangTable;
            public UISprite mJiFenJinDuTiao;

            //活动时间开始
            public TimeSpan mRemindTime = TimeSpan.Zero;
            public TimeSpan mNextFreeTime = TimeSpan.Zero;
            /// <summary>
            /// MinValue marks a time that has not been set. SetHeroInfo fills the activity times,
            /// and RefreshFreeState fills mRefreshFreeTime when there is a last free time.
            /// </summary>
            public DateTime mBeginTime = DateTime.MinValue;
            public DateTime mEndTime = DateTime.MinValue;
            public DateTime mTargetTime = DateTime.MinValue;
            public DateTime mRefreshFreeTime = DateTime.MinValue;

            /// <summary>
            /// Rows that RankInfoRefresh rebuilds, and entries that SetJiFenBaoXiangState fills
            /// once per open.
            /// </summary>
            public List<LimitShenJiangRankInfo> mLimitShenJiangRankInfos = new List<LimitShenJiangRankInfo>();
            public List<LimitJiFenBaoXiangInfo> mLimitJiFenBaoXiangInfo = new List<LimitJiFenBaoXiangInfo>();

            /// <summary>
            /// Calls OnDestroy on every rank row and LimitJiFenBaoXiangInfo entry and destroys the
            /// model. It then calls DestroyImmediate on mSceneRoot, which also removes every scene
            /// object parented under it. The lists themselves are not cleared, because Close drops
            /// this whole object straight after.
            /// </summary>
            public void Destory()
            {
                mCameraChangeMoudle = null;
                mScene_HeroUI_plane = null;
                mScene_HeroUI_zhuanpan = null;
                mScene_ZHYX_QJ = null;
                if (mLimitShenJiangRankInfos.Count != 0)
                {
                    foreach(LimitShenJiangRankInfo item in mLimitShenJiangRankInfos)
                    {
                        item.OnDestroy();
                    }
                }
                if (mLimitJiFenBaoXiangInfo.Count != 0)
                {
                    foreach (var item in mLimitJiFenBaoXiangInfo)
                    {
                        item.OnDestroy();
                    }
                }
                if (mWuJiangModel != null)
                {
                    mWuJiangModel.Destory();
                    mWuJiangModel = null;
                }
                GameObject.DestroyImmediate(mSceneRoot);
                mSceneRoot = null;
            }
        }
        /// <summary>
        /// Created once in Init and kept across Close, so it spans several opens.
        /// </summary>
        class PersistenLogicMember
        {
            /// <summary>
            /// 0 means nothing has been recorded yet, and Open then always sends a ranking query.
            /// </summary>
            public int mLaskRefreshRankTime;
        }
    }
}
