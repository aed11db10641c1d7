/*
 * Drives a talent screen: a 2D panel of talent pages with attribute and faith counts, over a 3D
 * scene of 13 star signs. Open builds the panel, switches camera and render settings, binds
 * controls and creates the scene root. Update then instantiates one sign per frame, lights its
 * stars by quality and sets its lock state, and it also turns drags into camera pans and short
 * taps into sign clicks. Server replies arrive through OnEvent or through direct calls such as
 * UpdateStarList; these edit the current page's star list, which is shared with the player's data,
 * and then redraw. Close reverses Open, and it also runs before a clicked sign opens
 * TianFuXiLianUI.
 */
using System.Collections.Generic;
using System.Linq;
using NetProto;
using UnityEngine;
using ProtoBuf;
using PublicEnum;
 
namespace PridaTec
{
    /// <summary>
    /// Long-lived state sits in PersistenLogicMember and per-opening state in
    /// NonPersistenLogicMember. The sign descriptor list and the loader cursor sit outside both,
    /// and Close resets them so the next Open rebuilds the scene.
    /// </summary>
    class TianFuSystemUI : BaseUI
    {
        #region 参数

        /// <summary>
        /// Created in Open and dropped in Close. The scene root, background plane and camera/render
        /// modules therefore exist only while the screen is open, and anything touching this holder
        /// between Close and the next Open finds null.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;//非跨界面保存的成员变量

        /// <summary>
        /// Created once in Init and kept across Close, so the selected page index survives a
        /// reopen. Only OnClickClose resets it to the first page.
        /// </summary>
        public PersistenLogicMember mPersistenLogicMember;//跨界面保存的成员变量

        /// <summary>
        /// Passed to Create2DUI. The strings below are child paths inside that panel, looked up
        /// with CommonUtils.GetTransform or FindChild, so renaming a node in the prefab breaks the
        /// matching lookup.
        /// </summary>
        private string mUIName = "TianFu";
        private string mKillEvent = "KillEvent";
        private string mTweenDiBan = "RightCenter/DiBan";
        private string mBack = "RightCenter/DiBan/back";
        private string mTips = "TiShi";
        //属性点
        private string mManLiCount = "RightCenter/DiBan/ShuXingDian/ManLi";
        private string mMinRuiCount = "RightCenter/DiBan/ShuXingDian/MinRui";
        private string mJianRuiCount = "RightCenter/DiBan/ShuXingDian/JianRen";
        private string mLingWuCount = "RightCenter/DiBan/ShuXingDian/LingWu";
        //信仰点
        private string mShenCount = "RightCenter/DiBan/XinYangDian/Shen";
        private string mMoCount = "RightCenter/DiBan/XinYangDian/Mo";
        private string mLingCount = "RightCenter/DiBan/XinYangDian/Ling";
        private string mManCount = "RightCenter/DiBan/XinYangDian/Man";
        //信仰头像

        //低品质条件需求信仰
        private string mXinYangNeedInfo1 = "LocalInfo/Local/LocalInfo/XinYang";
        /// <summary>
        /// Second requirement label on a sign. CheckOpenCondition writes it only when the sign
        /// needs two faith values.
        /// </summary>
        private string mXinYangNeedInfo2 = "LocalInfo/Local/LocalInfo/XinYang2";
        //重置天赋按钮
        private string mResetTianFuBtn = "RightCenter/DiBan/ResetBtn";
        //重命名当前天赋
        private string mNowTianFuName = "RightCenter/DiBan/TianFuName";
        private string mRenameNowTianFu = "RightCenter/DiBan/TianFuName/RenameBtn";
        //添加天赋页
        private string mAddTianFu = "RightCenter/DiBan/TianFuYe/Add";

        //天赋页按钮sprite路径
        private string mTianFuYeTable = "RightCenter/DiBan/TianFuYe";
        /// <summary>
        /// Page button path, filled with the 1-based page number. Page index 0 maps to child "1",
        /// and ExchangeTianFuPage parses the button name back and subtracts one.
        /// </summary>
        private string mTianFuYe = "RightCenter/DiBan/TianFuYe/{0}";
        //天赋页重命名
        private string mTianFuRename = "ChangeName";
        private string mConfirm = "ChangeName/DiBan/Confirm";
        private string mWordLimit = "ChangeName/DiBan/wordlimit";
        private string mCloseRename = "ChangeName/DiBan/Close";
        //重命名输入框
        private string mInputContent = "NickNameInput";
        //顶部剩余星辰信息
        private string mTopNode = "Top";
        /// <summary>
        /// Labels for the blue, purple and golden star counts of the current page, filled by
        /// OnRefreshRemindXingChen.
        /// </summary>
        private string mTopLan = "Top/Lan";
        private string mTopZi = "Top/Zi";
        private string mTopCheng = "Top/Cheng";

        //存储星座信息
        private List<SceneNodeType> listSceneNode = new List<SceneNodeType>();//存储星座的信息
        /// <summary>
        /// Parallel to listSceneNode by index: entry i holds the effect prefab name and instance
        /// for the sign whose server id is i + 1. Close never clears this list, so AddNodeEffect
        /// keeps the entries from the first opening and later openings reuse them.
        /// </summary>
        private List<EffNodeProp> listEffNodeProp = new List<EffNodeProp>();//存储星星的特效
        /// <summary>
        /// Cursor of the per-frame loader in Update: the next sign to instantiate. It is static, so
        /// every instance shares it. Close and SetStarList reset it to 0, and once it reaches
        /// MAX_XINGZUO_COUNT the loader stops.
        /// </summary>
        private static int iLoadSceneIndex = 0;//用于循环创建星座信息
        /// <summary>
        /// Indexed by a PinZhi value cast to int, so the enum order must line up with this list.
        /// Each name is also the first part of a child node path under a star effect; for example,
        /// pin_zhi 3 selects the child "lan/&lt;star_id&gt;".
        /// </summary>
        public static List<string> agrPinZhi = new List<string> { "none", "bai", "lv", "lan", "zi", "jin" };//品质，和name保持一致

        //材质类型
        private static string[] DatingMaterial = { "Scene_TF", "Scene_TF_hui" };
        /// <summary>
        /// Time of the current press in realtimeSinceStartup seconds. It is set to 0 once the
        /// pointer has travelled past mMovedDistThresholdClickCancel, so the time half of the click
        /// test can no longer pass.
        /// </summary>
        private float mTouchBegainTime = 0f;//记录单指点击按下时间
        /// <summary>
        /// Total screen distance the pointer has moved since the press, summed frame by frame from
        /// the per-frame offsets.
        /// </summary>
        private float mMovedDistAfterTouch = 0f;//点击按下后的位移距离
        /// <summary>
        /// Fixed size of listSceneNode and listEffNodeProp, and the upper bound of the per-frame
        /// loader.
        /// </summary>
        private const int MAX_XINGZUO_COUNT = 13;//有13个星座

        //截断点击事件
        public bool mKillInput = true;
        //触摸位置
        Vector3 mLastFrameTouchPos = Vector3.zero;
        /// <summary>
        /// Pointer positions in screen pixels. Their difference is the per-frame drag used for
        /// panning, and the last position is updated at the end of each input pass.
        /// </summary>
        Vector3 mCurFrameTouchPos = Vector3.zero;
        //滑动缩放
        Vector2 mGestureSwipeScale = new Vector2(0.02f, 0.02f);
        //偏移量
        readonly Vector3 mWorldOffset = new Vector3(6000, -5000, 7000);
        //单击判定
        private float mClickThreshold = 0.5f;
        /// <summary>
        /// A release counts as a click when it comes less than mClickThreshold seconds after the
        /// press, or after less than this many pixels of total travel.
        /// </summary>
        private float mMovedDistThresholdClickCancel = 10f;

        /// <summary>
        /// Number of page buttons and the page cap. The add button hides once the player owns this
        /// many pages.
        /// </summary>
        private int mTotalPage = 5;

        #endregion /参数end

        #region 非持久性成员变量
        /// <summary>
        /// Per-opening scene state: the scene root, the background plane, and the camera and render
        /// modules that Close must restore before this holder is dropped.
        /// </summary>
        private class NonPersistenLogicMember
        {
            //场景对象root
            public GameObject mSceneRoot;
            /// <summary>
            /// 星座场景
            /// </summary>
            public GameObject mScene_TF_panle;
            public GameObject mScene_TF_chunv;
            public GameObject mScene_TF_jinniu;
            public GameObject mScene_TF_juxie;
            public GameObject mScene_TF_mojie;
            public GameObject mScene_TF_muyang;
            public GameObject mScene_TF_sheshou;
            public GameObject mScene_TF_shizi;
            public GameObject mScene_TF_shuangyu;
            public GameObject mScene_TF_shuangzi;
            public GameObject mScene_TF_shuiping;
            public GameObject mScene_TF_tianping;
            public GameObject mScene_TF_tianxie;
            public GameObject mScene_TF_benyuan;
            /// <summary>
            /// 使用的摄像机位置转换模块
            /// </summary>
            public CameraChangeMoudle mCameraChangeMoudle = null;
            /// <summary>
            /// 星座的特效
            /// </summary>
            public GameObject eff_mScene_TF_chunv;
            public GameObject eff_mScene_TF_jinniu;
            public GameObject eff_mScene_TF_juxie;
            public GameObject eff_mScene_TF_mojie;
            public GameObject eff_mScene_TF_muyang;
            public GameObject eff_mScene_TF_sheshou;
            public GameObject eff_mScene_TF_shizi;
            public GameObject eff_mScene_TF_shuangyu;
            public GameObject eff_mScene_TF_shuangzi;
            public GameObject eff_mScene_TF_shuiping;
            public GameObject eff_mScene_TF_tianping;
            public GameObject eff_mScene_TF_tianxie;
            public GameObject eff_mScene_TF_benyuan;
            /// <summary>
            /// 使用的渲染参数修改模块
            /// </summary>
            public RenderSettingChangeModule mRenderSettingChangeModule = null;

            #region 额外逻辑成员变量

            #endregion
            /// <summary>
            /// Only drops the module references. Close restores the camera and render settings
            /// before calling this, and that order must be kept.
            /// </summary>
            public void Destory()
            {
                mRenderSettingChangeModule = null;
                mCameraChangeMoudle = null;
            }

        }
        #endregion 非持久性成员变量end

        #region 持久性成员变量
        /// <summary>
        /// Kept for the life of the module. mNowTianFuIndex selects the page in
        /// PlayState.mainPlayer.Attribute.mMsgStarList and must stay within that list's range,
        /// because most refresh methods index it directly.
        /// </summary>
        public class PersistenLogicMember
        {
            /// <summary>
            /// 当前天赋页的下标，重新打开此功能是仍然是退出时的天赋页
            /// </summary>
            public int mNowTianFuIndex = 0;
            /// <summary>
            /// 当前天赋页所存的星座信息，随天赋页变化而更改
            /// </summary>
            public List<MsgStarInfo> listMsgStarInfo = new List<MsgStarInfo>();
            #region 额外逻辑成员变量

            #endregion
        }
        #endregion

        #region EventReceiver(事件响应)
        /// <summary>
        /// Dispatches registered events to OnEvent. It is built in Init and released in UnInit.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Called at the end of Open, after the panel and the sign lists exist, and undone in
        /// Close. Keep both lists naming the same six events.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK);
            mEventReceiver.RegisterEvent(EEventName.EN_RENAME_TIANFU_PAGE);
            mEventReceiver.RegisterEvent(EEventName.EN_ADD_TIANFU_PAGE);
            mEventReceiver.RegisterEvent(EEventName.EN_REFRESH_TIANFU_PINZHI_STAR);
            mEventReceiver.RegisterEvent(EEventName.EN_RESET_TIANFU_PAGE);
            mEventReceiver.RegisterEvent(EEventName.EN_TIANFU_UPGREDGE_SUCCESS);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_GUIDE_BUILDING_ONCLICK);
            mEventReceiver.UnregisterEvent(EEventName.EN_RENAME_TIANFU_PAGE);
            mEventReceiver.UnregisterEvent(EEventName.EN_ADD_TIANFU_PAGE);
            mEventReceiver.UnregisterEvent(EEventName.EN_REFRESH_TIANFU_PINZHI_STAR);
            mEventReceiver.UnregisterEvent(EEventName.EN_RESET_TIANFU_PAGE);
            mEventReceiver.UnregisterEvent(EEventName.EN_TIANFU_UPGREDGE_SUCCESS);
        }


        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }



        #endregion

        #region 生命周期函数
        /// <summary>
        /// Runs once before any Open. The persistent holder and the event receiver created here
        /// outlive every Open/Close pair.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);

            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// Undoes Init. Close should already have run, because the receiver it unregisters with is
        /// dropped here.
        /// </summary>
        public override void UnInit()
        {

            UnRegistPersistenEvent();

            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Must follow Init. It builds the panel, moves the camera, binds controls, draws the
        /// cached page data, creates the scene root and the sign descriptors, and only then
        /// registers for server events, so handlers find everything in place.
        /// </summary>
        public void Open()
        {
            // Reopening an already open screen would create a second panel and scene, so the call
            // is ignored.
            if (mState == UIModulesState.open)
            {
                return;
            }
            mKillInput = true;
            RegistUpdate();
            //产生非持久性的成员变量
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // Stops before any UI is created when the server sent no pages, because every later
            // step indexes mMsgStarList by mNowTianFuIndex.
            if (PlayState.mainPlayer.Attribute.mMsgStarList.Count == 0)
            {
                Debug.LogError("服务器下发的天赋页列表为空");
                return;
            }
            // Assigns the List reference rather than a copy, so edits made through listMsgStarInfo
            // also change the player's page data.
            mPersistenLogicMember.listMsgStarInfo = PlayState.mainPlayer.Attribute.mMsgStarList[mPersistenLogicMember.mNowTianFuIndex].star_list;
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // Hides the other 2D panels, passing this one so it stays visible. Close restores them
            // with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(mUI2DBase);


            // Set before the refresh calls below, because OnModifyAttibuteUICount,
            // OnModifyXingYangCount and the LocalInfo toggling in CheckOpenCondition only act
            // while the state is open.
            mState = UIModulesState.open;


            // Camera target = (0, 0.1, -25) + mWorldOffset = (6000, -4999.9, 6975) with no
            // rotation. It faces +z toward the signs at z 7000 under the scene root, 25 units
            // ahead, with the background plane behind them at z 7030.
            mNonPersistenLogicMember.mCameraChangeMoudle = new CameraChangeMoudle(new Vector3(0, 0.1f, -25) + mWorldOffset, Quaternion.Euler(new Vector3(0, 0, 0)), 10f);
            mNonPersistenLogicMember.mCameraChangeMoudle.ChangeCamera();
            //创建渲染参数调节模块NonPersistenLogicMember
            mNonPersistenLogicMember.mRenderSettingChangeModule = new RenderSettingChangeModule(RenderSettingChangeModule.UseType.TianFu);
            mNonPersistenLogicMember.mRenderSettingChangeModule.ChangeRenderSetting();
            //监听各种事件处理
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mBack).gameObject, UIButtonDelayMgr.DelayLevel.Level_1, OnBackOff);

            // Posts EN_GUIDEUI_CLONE each time the side panel's position tween finishes.
            mUI2DBase.GetComponent<TweenPosition>(mUI2DBase.GameObject.transform, mTweenDiBan).AddOnFinished(new EventDelegate(() =>
            {
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GUIDEUI_CLONE));
            }));

            // The KillEvent widget gets only a press callback: pressing it turns scene input on
            // and releasing turns it off, as handled in KillEventOnPress.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mKillEvent).gameObject, UIButtonDelayMgr.DelayLevel.Level_0, null, KillEventOnPress);
                        
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mTips).gameObject, UIButtonDelayMgr.DelayLevel.Level_1, TipsOnClick);

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mResetTianFuBtn).gameObject, UIButtonDelayMgr.DelayLevel.Level_1, ResetOnClick);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mRenameNowTianFu).gameObject, UIButtonDelayMgr.DelayLevel.Level_1, OpenRenameUI);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mCloseRename).gameObject, UIButtonDelayMgr.DelayLevel.Level_1, CloseRenameUI);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mConfirm).gameObject, UIButtonDelayMgr.DelayLevel.Level_1, RenameOnClick);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mAddTianFu).gameObject, UIButtonDelayMgr.DelayLevel.Level_1, AddTianFu);

            // All mTotalPage buttons get the click handler, including pages the player does not
            // own yet. DisplayTheTianFuPage activates only the buttons for owned pages.
            for (int i = 0; i < mTotalPage; i++)
            {
                UIEventListener.Get(CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mTianFuYe, i + 1)).gameObject).onClick += ExchangeTianFuPage;
            }

            // Each faith avatar opens its tip while pressed and closes it on release.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mManCount + "/TouXiang").gameObject).onPress += XinYangOnPress;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mMoCount + "/TouXiang").gameObject).onPress += XinYangOnPress;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mShenCount + "/TouXiang").gameObject).onPress += XinYangOnPress;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mLingCount + "/TouXiang").gameObject).onPress += XinYangOnPress;

            CommonUtils.GetTransform(mUI2DBase.GameObject, mWordLimit).GetComponent<UILabel>().text = Singleton<TianFuExchangeCfg>.GetSingleton().mTianFuNameLimit.ToString();
            //顶部按钮处理
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();
            // Makes OnClickClose the top bar's back action, which also resets the page index to 0,
            // and lists the currencies the bar shows.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(OnClickClose, StrTable.getStr(101006), new List<MoneyType> { MoneyType.MT_RedDiamond, MoneyType.MT_BlueDiamond, MoneyType.MT_XINGCHEN, MoneyType.MT_TIANFUDIAN });

            //发送协议获取当前的状态
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgInbornGetStarLeft, null);

            //强制将当前页面设置到指定的转台
            ForceSetPageToggle();
            //刷新剩余的星尘
            OnRefreshRemindXingChen();
            //刷新页面属性
            UpdateTianfuAttr();
            //显示天赋页
            DisplayTheTianFuPage();
            OnModifyAttibuteUICount();
            OnModifyXingYangCount();
            //1图片打開1
            mUI2DBase.Show();
            //创建天赋而场景
            CreateScene1();
            //添加场景信息
            AddSceneNode();

            AddNodeEffect();

            RegistNonPersistenEvent();

            OpenPost();
        }

        /// <summary>
        /// Acts only on an open screen, so a second call does nothing. Resetting iLoadSceneIndex
        /// and clearing listSceneNode lets the next Open rebuild the signs from scratch.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                iLoadSceneIndex = 0;
                listSceneNode.Clear();

                // Destroys the scene root and, with it, every sign and star effect parented under
                // it. listEffNodeProp keeps those references, which Unity's == then reports as
                // null.
                DestoryScene();


                // Camera and render settings are restored before the holder that owns these
                // modules is dropped.
                mNonPersistenLogicMember.mCameraChangeMoudle.ResumeCamera();


                UnRegistNonPersistenEvent();


                mNonPersistenLogicMember.mRenderSettingChangeModule.ResumeRenderSetting();


                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;

                // Releases the top bar's back action that Open registered.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                ClosePost();
            }
        }

        /// <summary>
        /// Handles the six events registered in RegistNonPersistenEvent and returns false in every
        /// case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName senderEventType = evt.GetName();
            switch (senderEventType)
            {
                //防止引导层提示的时候，特效会遮挡，但是引导点击的回调，还是这里
                case EEventName.EN_GUIDE_BUILDING_ONCLICK:
                    {
                        // A guide click arrives as a GameObject in the "Building" parameter and is
                        // handled exactly like a tap on that sign.
                        GameObject temp = evt.GetParam("Building") as GameObject;
                        OnClickXingZuo(temp);
                    }
                    break;
                case EEventName.EN_RENAME_TIANFU_PAGE:
                    {
                        // A rename reply carries the page index. That page becomes current, the
                        // rename dialog closes and the title is redrawn from the player's page
                        // name.
                        int index = System.Convert.ToInt32(evt.GetParam("index"));
                        mPersistenLogicMember.mNowTianFuIndex = index;
                        CommonUtils.GetGameObject(mUI2DBase.GameObject, mTianFuRename).SetActive(false);
                        UpdateTianfuAttr();
                    }
                    break;
                case EEventName.EN_ADD_TIANFU_PAGE:
                    {
                        // Runs after a page is added, so the new page's button appears and the add
                        // button hides at the page cap.
                        DisplayTheTianFuPage();
                    }
                    break;
                case EEventName.EN_REFRESH_TIANFU_PINZHI_STAR:
                    {
                        OnRefreshRemindXingChen();
                    }
                    break;
                case EEventName.EN_RESET_TIANFU_PAGE:
                    {
                        //发送协议请求最新的状态
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgInbornGetStarLeft, null);
                        ReSetNowTianFuPage();
                        UpdateTianfuAttr();
                    }
                    break;
                case EEventName.EN_TIANFU_UPGREDGE_SUCCESS:
                    // The upgrade reply's index and pin_zhi replace the matching star entry with
                    // isLock false, so a lower quality is applied too; the star counts are then
                    // requested again.
                    NetProto.MsgInbornUpgrade msg = evt.GetParam("info") as NetProto.MsgInbornUpgrade;
                    UpdateStarList(msg.index, msg.pin_zhi, false);
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgInbornGetStarLeft, null);
                    break;

            }

            return false;
        }

        /// <summary>
        /// Does two jobs per frame. While mKillInput is false, it turns touch or mouse input into
        /// camera pans and sign clicks. Whatever the input state, it instantiates at most one sign
        /// from listSceneNode until all 13 are loaded.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (!mKillInput)
            {
                Vector3 mFrameTouchOffset = Vector3.zero;
                // Touch takes precedence over the mouse, and only the first touch is read.
                if (UnityEngine.Input.touchCount > 0)
                {
                    Touch t = UnityEngine.Input.GetTouch(0);

                    if (t.phase == TouchPhase.Began)
                    {
                        mCurFrameTouchPos = Input.mousePosition;
                        mTouchBegainTime = Time.realtimeSinceStartup;//点击下去的其实时间，时间阈值，适用于惯性滑动后一段时间还是点击状态时用来区分点击事件
                        mMovedDistAfterTouch = 0f;//当前获得有效点击的位移距离，和mMovedDistThresholdClickCancel联合，位移的图片有效的点击事件，大于该值是视为滑动事件
                    }
                    else if (t.phase == TouchPhase.Moved)
                    {
                        // Each Moved frame adds its pixel distance to mMovedDistAfterTouch. Once
                        // the total passes 10, mTouchBegainTime is zeroed so the time test fails
                        // from then on.
                        mCurFrameTouchPos = new Vector3(t.position.x, t.position.y, 0f);
                        mFrameTouchOffset = mCurFrameTouchPos - mLastFrameTouchPos;
                        if (mFrameTouchOffset.magnitude != 0)
                        {
                            mMovedDistAfterTouch += mFrameTouchOffset.magnitude;
                            if (mMovedDistAfterTouch > mMovedDistThresholdClickCancel)
                            {
                                mTouchBegainTime = 0f;
                            }
                        }
                    }
                    else if (t.phase == TouchPhase.Ended)
                    {
                        // Example with a press at t = 3.0: a release at 3.3 after 4 px is a click.
                        // A release at 3.8 after 4 px is still a click through the distance test.
                        // A release at 3.3 after 30 px is not, because the move past 10 px zeroed
                        // the start time.
                        if (mTouchBegainTime + mClickThreshold > Time.realtimeSinceStartup || mMovedDistAfterTouch < mMovedDistThresholdClickCancel)
                        {
                            GameObject go = GetXingZuo();
                            if (go)
                            {
                                OnClickXingZuo(go);
                            }
                        }
                    }
                }
                else if (Input.mousePresent)
                {
                    // The mouse path mirrors the touch path: button down starts a press, a held
                    // button accumulates travel, and button up runs the same click test.
                    if (Input.GetMouseButtonDown(0))
                    {
                        mCurFrameTouchPos = Input.mousePosition;
                        mTouchBegainTime = Time.realtimeSinceStartup;
                        mMovedDistAfterTouch = 0f;
                    }
                    else if (Input.GetMouseButton(0))
                    {
                        mCurFrameTouchPos = Input.mousePosition;
                        mFrameTouchOffset = mCurFrameTouchPos - mLastFrameTouchPos;
                        if (mFrameTouchOffset.magnitude != 0)
                        {
                            mMovedDistAfterTouch += mFrameTouchOffset.magnitude;
                            if (mMovedDistAfterTouch > mMovedDistThresholdClickCancel)
                            {
                                mTouchBegainTime = 0f;
                            }
                        }
                    }
                    else if (Input.GetMouseButtonUp(0))
                    {
                        if (mTouchBegainTime + mClickThreshold > Time.realtimeSinceStartup || mMovedDistAfterTouch < mMovedDistThresholdClickCancel)
                        {
                            GameObject go = GetXingZuo();
                            if (go)
                            {
                                OnClickXingZuo(go);
                            }
                        }
                    }
                }

                // Only frames with movement pan the camera; a press frame leaves the offset at
                // zero.
                if (!mFrameTouchOffset.Equals(Vector3.zero))
                {
                    // Both pointer positions are projected to world space at depth 1000, and the
                    // camera moves by last minus current, so the scene follows the pointer. The
                    // delta is scaled by 0.02; for example, a 100-unit world delta moves the
                    // camera 2 units.
                    Vector3 mLastFrameTouchPos_Mod = Singleton<CameraManager>.GetSingleton().Camera.ScreenToWorldPoint(new Vector3(mLastFrameTouchPos.x, mLastFrameTouchPos.y, 1000));
                    Vector3 mCurFrameTouchPos_Mod = Singleton<CameraManager>.GetSingleton().Camera.ScreenToWorldPoint(new Vector3(mCurFrameTouchPos.x, mCurFrameTouchPos.y, 1000));
                    Vector3 deltaWorldPos = mLastFrameTouchPos_Mod - mCurFrameTouchPos_Mod;


                    Vector3 mCameraPos = Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localPosition;

                    mCameraPos.x += deltaWorldPos.x * mGestureSwipeScale.x;
                    mCameraPos.y += deltaWorldPos.y * mGestureSwipeScale.y;

                    float COLSE_UP = 0 * (1.777f - ScreenAdapterSystem.ScreenRadio);
                    // Because the COLSE_UP term is 0, x is held in [5994, 6006.35] and y in
                    // [-5005.5, -4993.8], roughly ±6 around mWorldOffset.
                    mCameraPos.x = Mathf.Clamp(mCameraPos.x, -6.0f - COLSE_UP + mWorldOffset.x, 6.35f + COLSE_UP + mWorldOffset.x);
                    mCameraPos.y = Mathf.Clamp(mCameraPos.y, -5.5f - COLSE_UP + mWorldOffset.y, 6.2f + COLSE_UP + mWorldOffset.y);
                    Singleton<CameraManager>.GetSingleton().CameraGameObject.transform.localPosition = mCameraPos;
                }





                // Saved after panning so the next frame measures its offset from here. On a press
                // frame this also anchors the first drag at the press point.
                if (mCurFrameTouchPos != mLastFrameTouchPos)
                {
                    mLastFrameTouchPos = mCurFrameTouchPos;
                }


            }
            //添加场景
            if (iLoadSceneIndex >= MAX_XINGZUO_COUNT)
            {

                return;
            }
            // listSceneNode is empty until AddSceneNode runs in Open and again after Close clears
            // it, so nothing loads during those times.
            if (listSceneNode.Count != 0)
            {
                // A missing prefab is logged and skipped, and that sign stays without a scene
                // object or star effect for this opening.
                if (ResourceControl.ResourceManager.LoadPrefab(listSceneNode[iLoadSceneIndex].mName) == null)
                {
                    Debug.LogError("index  : " + iLoadSceneIndex);
                    iLoadSceneIndex += 1;
                    return;
                }
                // Calls LoadPrefab again for the instance and places it in root-local space. The
                // root's 180° turn about y mirrors x, so local x 3.2 ends up at world x 5996.8.
                listSceneNode[iLoadSceneIndex].mScene_TF_XingZuo = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab(listSceneNode[iLoadSceneIndex].mName)) as GameObject;
                listSceneNode[iLoadSceneIndex].mScene_TF_XingZuo.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
                listSceneNode[iLoadSceneIndex].mScene_TF_XingZuo.transform.localPosition = listSceneNode[iLoadSceneIndex].mLocalPosition;
                listSceneNode[iLoadSceneIndex].mScene_TF_XingZuo.transform.localRotation = listSceneNode[iLoadSceneIndex].mLocalRotation;
                listSceneNode[iLoadSceneIndex].mScene_TF_XingZuo.transform.localScale = new Vector3(1, 1, 1);
                // Star effects and lock state are applied right after the sign exists, because
                // both need its transform. The sign's 1-based id is iLoadSceneIndex + 1, and its
                // faith values come from the current page's xin_yang.
                SetXingZuoNowStar(iLoadSceneIndex);//修改星座材质为当前材质
                CheckOpenCondition(iLoadSceneIndex + 1, listSceneNode[iLoadSceneIndex].mScene_TF_XingZuo, PlayState.mainPlayer.Attribute.mMsgStarList[mPersistenLogicMember.mNowTianFuIndex].xin_yang);
                iLoadSceneIndex += 1;
            }

        }
        #endregion

        #region 成员函数

        #region 创建场景

        /// <summary>
        /// Creates the root that every sign and effect is parented under: placed at mWorldOffset
        /// and turned 180° about y. The background plane sits at local z -30, which lands 30 units
        /// behind the signs, and is scaled 2.3 on x and y.
        /// </summary>
        private void CreateScene1()
        {
            // 根路径
            mNonPersistenLogicMember.mSceneRoot = new GameObject("TianFuScene");
            mNonPersistenLogicMember.mSceneRoot.transform.localPosition = mWorldOffset;
            mNonPersistenLogicMember.mSceneRoot.transform.localRotation = Quaternion.Euler(new Vector3(0, -180, 0));
            // 背景
            mNonPersistenLogicMember.mScene_TF_panle = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab("Scene_TF_plane")) as GameObject;
            mNonPersistenLogicMember.mScene_TF_panle.transform.parent = mNonPersistenLogicMember.mSceneRoot.transform;
            mNonPersistenLogicMember.mScene_TF_panle.transform.localPosition = new Vector3(0, 0, -30);
            mNonPersistenLogicMember.mScene_TF_panle.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            mNonPersistenLogicMember.mScene_TF_panle.transform.localScale = new Vector3(2.3f, 2.3f, 1);
        }


        
        /// <summary>
        /// Nulls the holder's fields, then destroys the root immediately, so the signs, effects and
        /// plane go in the same frame rather than at frame end.
        /// </summary>
        void DestoryScene()
        {
            mNonPersistenLogicMember.mScene_TF_panle = null;
            mNonPersistenLogicMember.mScene_TF_chunv = null;
            mNonPersistenLogicMember.mScene_TF_jinniu = null;
            mNonPersistenLogicMember.mScene_TF_juxie = null;
            mNonPersistenLogicMember.mScene_TF_mojie = null;
            mNonPersistenLogicMember.mScene_TF_muyang = null;
            mNonPersistenLogicMember.mScene_TF_sheshou = null;
            mNonPersistenLogicMember.mScene_TF_shizi = null;
            mNonPersistenLogicMember.mScene_TF_shuangyu = null;
            mNonPersistenLogicMember.mScene_TF_shuangzi = null;
            mNonPersistenLogicMember.mScene_TF_shuiping = null;
            mNonPersistenLogicMember.mScene_TF_tianping = null;
            mNonPersistenLogicMember.mScene_TF_tianxie = null;
            mNonPersistenLogicMember.mScene_TF_benyuan = null;

            mNonPersistenLogicMember.eff_mScene_TF_chunv = null;
            mNonPersistenLogicMember.eff_mScene_TF_jinniu = null;
            mNonPersistenLogicMember.eff_mScene_TF_juxie = null;
            mNonPersistenLogicMember.eff_mScene_TF_mojie = null;
            mNonPersistenLogicMember.eff_mScene_TF_muyang = null;
            mNonPersistenLogicMember.eff_mScene_TF_sheshou = null;
            mNonPersistenLogicMember.eff_mScene_TF_shizi = null;
            mNonPersistenLogicMember.eff_mScene_TF_shuangyu = null;
            mNonPersistenLogicMember.eff_mScene_TF_shuangzi = null;
            mNonPersistenLogicMember.eff_mScene_TF_shuiping = null;
            mNonPersistenLogicMember.eff_mScene_TF_tianping = null;
            mNonPersistenLogicMember.eff_mScene_TF_tianxie = null;
            mNonPersistenLogicMember.eff_mScene_TF_benyuan = null;

            Object.DestroyImmediate(mNonPersistenLogicMember.mSceneRoot);
            mNonPersistenLogicMember.mSceneRoot = null;
        }

        #endregion

        /// <summary>
        /// Top-bar back action. Unlike the other exits, it resets the page to the first one before
        /// closing.
        /// </summary>
        private void OnClickClose(GameObject go)
        {
            mPersistenLogicMember.mNowTianFuIndex = 0;
            Close();
        }

        /// <summary>
        /// 点击返回按钮
        /// </summary>
        void OnBackOff(GameObject go)
        {

            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_006", UISoundManager.UISoundType._continue, 0f);
            // Toggles the side panel using the tween on the back button's parent. It plays forward
            // only when the tween value is exactly x = -190 and in reverse otherwise, and the back
            // sprite's atlas is swapped to match.
            UISprite mBackSprite = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBack).GetComponent<UISprite>();
            var mTweenDiBanItem = go.transform.parent.GetComponent<TweenPosition>();
            if (-190f == mTweenDiBanItem.value.x)
            {
                mTweenDiBanItem.PlayForward();
                CommonUtils.SetIcon(mBackSprite, "JiChuTuBiao", "GK_shouqianniu");
            }
            else
            {
                mTweenDiBanItem.PlayReverse();
                CommonUtils.SetIcon(mBackSprite, "JiChuTuBiao3", "GK_shouqianniu");
            }
        }

        #region 场景相关函数

        /// <summary>
        /// Fills the 13 descriptors once per opening. Entry i is the sign with server id i + 1,
        /// which is how CheckOpenCondition and UpdateStarPinZhi find it. Positions are local to the
        /// scene root.
        /// </summary>
        void AddSceneNode()
        {
            if (listSceneNode.Count != 0)
            {
                return;
            }
            for (int i = 0; i < MAX_XINGZUO_COUNT; i++)
            {
                listSceneNode.Add(new SceneNodeType());
            }
            listSceneNode[0].mName = "Scene_TF_benyuan";
            // The holder's field is still null at this point; Update overwrites mScene_TF_XingZuo
            // with the instantiated prefab.
            listSceneNode[0].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_benyuan;
            listSceneNode[0].mLocalPosition = new Vector3(0, 0, 0);
            // Only entry 0 sets a rotation; the other entries keep the value SceneNodeType starts
            // with.
            listSceneNode[0].mLocalRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            //双鱼
            listSceneNode[1].mName = "Scene_TF_shuangyu";
            listSceneNode[1].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_shuangyu;
            listSceneNode[1].mLocalPosition = new Vector3(3.206789f, -0.2515672f, -1.099635e-08f);
            //狮子
            listSceneNode[2].mName = "Scene_TF_shizi";
            listSceneNode[2].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_shizi;
            listSceneNode[2].mLocalPosition = new Vector3(-0.10853f, 2.964645f, 1.295887e-07f);
            //天平
            listSceneNode[3].mName = "Scene_TF_tianping";
            listSceneNode[3].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_tianping;
            listSceneNode[3].mLocalPosition = new Vector3(-0.1085303f, -3.347884f, -1.463407e-07f);
            //射手
            listSceneNode[4].mName = "Scene_TF_sheshou";
            listSceneNode[4].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_sheshou;
            listSceneNode[4].mLocalPosition = new Vector3(-2.969254f, -0.1416531f, -6.191865e-09f);
            //牧羊
            listSceneNode[5].mName = "Scene_TF_muyang";
            listSceneNode[5].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_muyang;
            listSceneNode[5].mLocalPosition = new Vector3(3.207049f, -3.244566f, -1.418245e-07f);
            //魔界
            listSceneNode[6].mName = "Scene_TF_mojie";
            listSceneNode[6].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_mojie;
            listSceneNode[6].mLocalPosition = new Vector3(3.190345f, 2.964645f, 1.295887e-07f);
            //巨蟹
            listSceneNode[7].mName = "Scene_TF_juxie";
            listSceneNode[7].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_juxie;
            listSceneNode[7].mLocalPosition = new Vector3(-3.156152f, -3.3117f, -1.44759e-07f);
            //水瓶
            listSceneNode[8].mName = "Scene_TF_shuiping";
            listSceneNode[8].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_shuiping;
            listSceneNode[8].mLocalPosition = new Vector3(-3.06947f, 2.953086f, 1.290835e-07f);
            //双子
            listSceneNode[9].mName = "Scene_TF_shuangzi";
            listSceneNode[9].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_shuangzi;
            listSceneNode[9].mLocalPosition = new Vector3(6.496153f, -0.1987411f, -8.687254e-09f);
            //天蝎
            listSceneNode[10].mName = "Scene_TF_tianxie";
            listSceneNode[10].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_tianxie;
            listSceneNode[10].mLocalPosition = new Vector3(-0.0910573f, 6.079866f, 2.657594e-07f);
            //金牛
            listSceneNode[11].mName = "Scene_TF_jinniu";
            listSceneNode[11].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_jinniu;
            listSceneNode[11].mLocalPosition = new Vector3(-0.1085305f, -6.323609f, -2.764137e-07f);
            //处女
            listSceneNode[12].mName = "Scene_TF_chunv";
            listSceneNode[12].mScene_TF_XingZuo = mNonPersistenLogicMember.mScene_TF_chunv;
            listSceneNode[12].mLocalPosition = new Vector3(-6.067801f, -0.1416529f, -6.191858e-09f);
        }

        /// <summary>
        /// Uses the same order as AddSceneNode. Because Close never clears this list, this early
        /// return keeps the entries from the first opening. SetXingZuoNowStar re-instantiates any
        /// effect that Unity reports as destroyed.
        /// </summary>
        void AddNodeEffect()
        {
            if (listEffNodeProp.Count != 0)
            {
                return;
            }
            for (int i = 0; i < MAX_XINGZUO_COUNT; i++)
            {
                listEffNodeProp.Add(new EffNodeProp());
            }
            listEffNodeProp[0].mEffName = "eff_lw_scene_TF_xx";
            listEffNodeProp[0].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_benyuan;
            //双鱼
            listEffNodeProp[1].mEffName = "eff_lw_scenetf_shuangyu";
            listEffNodeProp[1].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_shuangyu;
            //狮子
            listEffNodeProp[2].mEffName = "eff_lw_scenetf_shizi";
            listEffNodeProp[2].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_shizi;
            //天平
            listEffNodeProp[3].mEffName = "eff_lw_scenetf_tianping";
            listEffNodeProp[3].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_tianping;
            //射手
            listEffNodeProp[4].mEffName = "eff_lw_scenetf_sheshou";
            listEffNodeProp[4].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_sheshou;
            //牧羊
            listEffNodeProp[5].mEffName = "eff_lw_scenetf_muyang";
            listEffNodeProp[5].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_muyang;
            //魔界
            listEffNodeProp[6].mEffName = "eff_lw_scenetf_mojie";
            listEffNodeProp[6].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_mojie;
            //巨蟹
            listEffNodeProp[7].mEffName = "eff_lw_scenetf_juxie";
            listEffNodeProp[7].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_juxie;
            //水瓶
            listEffNodeProp[8].mEffName = "eff_lw_scenetf_shuiping";
            listEffNodeProp[8].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_shuiping;
            //双子
            listEffNodeProp[9].mEffName = "eff_lw_scenetf_shuangzi";
            listEffNodeProp[9].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_shuangzi;
            //天蝎
            listEffNodeProp[10].mEffName = "eff_lw_scenetf_tianxie";
            listEffNodeProp[10].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_tianxie;
            //金牛
            listEffNodeProp[11].mEffName = "eff_lw_scenetf_jinniu";
            listEffNodeProp[11].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_jinniu;
            //处女
            listEffNodeProp[12].mEffName = "eff_lw_scenetf_chunv";
            listEffNodeProp[12].mEff_TF_XingZuo = mNonPersistenLogicMember.eff_mScene_TF_chunv;
        }

        /// <summary>
        /// 截断扫描的触摸器
        /// </summary>
        /// <param name="obj">Object.</param>
        /// <param name="state">If set to <c>true</c> state.</param>
        void KillEventOnPress(GameObject obj, bool state)
        {
            // Pressing the KillEvent widget enables scene input and releasing it disables input.
            // Update is called at once, so the input pass sees the new state in the same frame;
            // the call also runs one step of the sign loader.
            mKillInput = !state;
            Update(0);
        }

        #endregion

        /// <summary>
        /// 获取点击位置的星座对象
        /// </summary>
        /// <returns>The xing zuo.</returns>
        public GameObject GetXingZuo()
        {
            // Reads the first touch, otherwise the mouse. With neither present, the ray starts
            // from screen point (0, 0).
            Vector3 pos = Vector3.zero;
            if (UnityEngine.Input.touchCount > 0)
            {
                pos = UnityEngine.Input.GetTouch(0).position; // 触控屏幕坐标
            }
            else if (UnityEngine.Input.mousePresent)
            {
                pos = UnityEngine.Input.mousePosition; // 鼠标屏幕坐标
            }
            // Passes the point by ref so SystemOptimizationManager can adjust it before the ray is
            // built.
            Singleton<SystemOptimizationManager>.GetSingleton().ModifyScreenPosition(ref pos);
            Ray ray = Singleton<CameraManager>.GetSingleton().Camera.ScreenPointToRay(pos); // 点击位置的射线

            // Bit mask for the Default layer only; a sign's collider must be on that layer to be
            // hit.
            int layer = 1 << LayerMask.NameToLayer("Default"); // 建筑层
            // The ray length is the far clip distance minus the near one. The method returns the
            // first hit collider's object, or null when nothing is hit.
            float fRayDist = Singleton<CameraManager>.GetSingleton().Camera.farClipPlane - Singleton<CameraManager>.GetSingleton().Camera.nearClipPlane; // 射线距离
            RaycastHit hit;
            if (UnityEngine.Physics.Raycast(ray, out hit, fRayDist, layer)) // 检测建筑碰撞
            {
                return hit.collider.gameObject;
            }

            return null;
        }

        /// <summary>
        /// 点击星座，并且进入功能
        /// </summary>
        private void OnClickXingZuo(GameObject go)
        {
            // Plays the click sound for any object, then matches the name by substring because
            // Instantiate appends "(Clone)". Each match closes this screen first, which destroys
            // the scene and restores the camera, then opens TianFuXiLianUI with that sign's key.
            // Unmatched objects only get the sound.
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue, 0f);
            if (go.name.Contains("Scene_TF_chunv"))
            {
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("chunv");
            }
            else if (go.name.Contains("Scene_TF_jinniu"))
            {
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("jinniu");
            }
            else if (go.name.Contains("Scene_TF_juxie"))
            {
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("juxie");
            }
            else if (go.name.Contains("Scene_TF_mojie"))
            {
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("mojie");
            }
            else if (go.name.Contains("Scene_TF_muyang"))
            {
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("muyang");
            }
            else if (go.name.Contains("Scene_TF_sheshou"))
            {
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("sheshou");
            }
            else if (go.name.Contains("Scene_TF_shizi"))
            {
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("shizi");
            }
            else if (go.name.Contains("Scene_TF_shuangyu"))
            {
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("shuangyu");
            }
            else if (go.name.Contains("Scene_TF_shuangzi"))
            {
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("shuangzi");
            }
            else if (go.name.Contains("Scene_TF_shuiping"))
            {
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("shuiping");
            }
            else if (go.name.Contains("Scene_TF_tianping"))
            {
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("tianping");
            }
            else if (go.name.Contains("Scene_TF_tianxie"))
            {
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("tianxie");
            }
            else if (go.name.Contains("Scene_TF_benyuan"))
            {
                // Only the benyuan sign ends the guide step, keyed by this object's instance id,
                // before closing.
                GuideUI.Instance().GuideEnd(go.GetInstanceID());//针对引导做处理
                Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().Open("benyuan");
            }
        }

        /// <summary>
        /// 设置选中星座信纸
        /// </summary>
        /// <param name="index">星座的索引</param>
        public void SetXingZuoNowStar(int index)
        {
            //先获取点语星座形象对象
            if (null == listEffNodeProp[index].mEff_TF_XingZuo)
            {
                // Reuses the effect if Unity still reports it alive and instantiates it otherwise.
                // The prefab name, parent and placement come from the entries at iLoadSceneIndex,
                // which Update passes in as index.
                listEffNodeProp[index].mEff_TF_XingZuo = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefab(listEffNodeProp[iLoadSceneIndex].mEffName)) as GameObject;
            }
            listEffNodeProp[index].mEff_TF_XingZuo.transform.parent = listSceneNode[iLoadSceneIndex].mScene_TF_XingZuo.transform;
            // Sign 0's effect is offset (0, -0.1, -17.48) in world space from the sign and turned
            // 180° locally; the other effects sit exactly on their sign's position.
            if (index == 0) //本源
            {
                listEffNodeProp[index].mEff_TF_XingZuo.transform.position = listSceneNode[iLoadSceneIndex].mScene_TF_XingZuo.transform.position + new Vector3(0, -0.1f, -17.48f);
                listEffNodeProp[index].mEff_TF_XingZuo.transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));
            }
            else
            {
                listEffNodeProp[index].mEff_TF_XingZuo.transform.position = listSceneNode[iLoadSceneIndex].mScene_TF_XingZuo.transform.position;
                listEffNodeProp[index].mEff_TF_XingZuo.transform.localRotation = listEffNodeProp[iLoadSceneIndex].mLocalRotation;
            }

            //修改星座品质
            UpdateStarPinZhi(index);
        }

        /// <summary>
        /// Redraws every star of one sign on the current page. For each entry whose id - 1 equals
        /// index, it hides "hui/&lt;star_id&gt;" and shows "&lt;quality&gt;/&lt;star_id&gt;"; for
        /// example, star 4 at pin_zhi 2 shows "lv/4". It works on this screen's effect, or on
        /// TianFuXiLianUI's listEffNodePropSec at the same index if that one is null; with neither,
        /// nothing changes.
        /// </summary>
        private void UpdateStarPinZhi(int index)
        {
            for (int i = 0; i < mPersistenLogicMember.listMsgStarInfo.Count; ++i)
            {
                if (index == (mPersistenLogicMember.listMsgStarInfo[i].index.id - 1))
                {
                    if (listEffNodeProp[index].mEff_TF_XingZuo != null)
                    {
                        listEffNodeProp[index].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", "hui", mPersistenLogicMember.listMsgStarInfo[i].index.star_id.ToString())).gameObject.SetActive(false);
                        listEffNodeProp[index].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", agrPinZhi[(int)mPersistenLogicMember.listMsgStarInfo[i].pin_zhi].ToString(), mPersistenLogicMember.listMsgStarInfo[i].index.star_id.ToString())).gameObject.SetActive(true);
                    }
                    else if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().listEffNodePropSec[index].mEff_TF_XingZuo != null)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().listEffNodePropSec[index].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", "hui", mPersistenLogicMember.listMsgStarInfo[i].index.star_id.ToString())).gameObject.SetActive(false);
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().listEffNodePropSec[index].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", agrPinZhi[(int)mPersistenLogicMember.listMsgStarInfo[i].pin_zhi].ToString(), mPersistenLogicMember.listMsgStarInfo[i].index.star_id.ToString())).gameObject.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Appends a new star to the current page. Since listMsgStarInfo is the player's own list,
        /// the player data gains it too. TianFuXiLianUI receives the whole list and the sign type
        /// cast from the star's id.
        /// </summary>
        public void SetStarList(MsgInbornStarIndex msg, PinZhi pinzhi)
        {
            MsgStarInfo starInfo = new MsgStarInfo();

            starInfo.index = msg;
            starInfo.pin_zhi = pinzhi;

            mPersistenLogicMember.listMsgStarInfo.Add(starInfo);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().CanBronDisplay(mPersistenLogicMember.listMsgStarInfo, (XingZuoType)starInfo.index.id);
            // The new star's sign is refreshed once. It redraws all of that sign's stars,
            // including the one just added.
            UpdateStarPinZhi(msg.id - 1);

            // Restarts the per-frame loader from sign 0 on the next Update.
            iLoadSceneIndex = 0;
        }

        /// <summary>
        /// Replaces every entry whose id and star_id both match msg; a star with no match is
        /// ignored rather than added. With isLock set, a quality lower than
        /// TianFuXiLianUI.OldPinzhi stops the method and leaves the list unchanged.
        /// </summary>
        public void UpdateStarList(MsgInbornStarIndex msg, PinZhi pinzhi, bool isLock)
        {
            MsgStarInfo starInfo = new MsgStarInfo();


            for (int i = 0; i < mPersistenLogicMember.listMsgStarInfo.Count; ++i)
            {
                if (msg.star_id == mPersistenLogicMember.listMsgStarInfo[i].index.star_id && msg.id == mPersistenLogicMember.listMsgStarInfo[i].index.id)
                {

                    if (isLock && pinzhi < TianFuXiLianUI.OldPinzhi)
                    {
                        return;
                    }

                    starInfo.index = msg;
                    starInfo.pin_zhi = pinzhi;
                    // The old quality node must be hidden first, because UpdateStarPinZhi only
                    // switches nodes on. Removing this entry and inserting the new one at i keeps
                    // the list order unchanged.
                    HideOldStarPinZhi(mPersistenLogicMember.listMsgStarInfo[i]);
                    mPersistenLogicMember.listMsgStarInfo.Remove(mPersistenLogicMember.listMsgStarInfo[i]);

                    mPersistenLogicMember.listMsgStarInfo.Insert(i, starInfo);
                    //进行关于天赋星星颜色的设置

                    UpdateStarPinZhi(msg.id - 1);
                }
            }
        }

        /// <summary>
        /// Hides only the "&lt;old quality&gt;/&lt;star_id&gt;" node of the star's sign, on this
        /// screen's effect or else on TianFuXiLianUI's, and leaves the grey node as it is.
        /// </summary>
        private void HideOldStarPinZhi(MsgStarInfo msg)
        {
            int index = msg.index.id - 1;
            if (listEffNodeProp[index].mEff_TF_XingZuo != null)
            {
                listEffNodeProp[index].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", agrPinZhi[(int)msg.pin_zhi].ToString(), msg.index.star_id.ToString())).gameObject.SetActive(false);
            }
            else if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().listEffNodePropSec[index].mEff_TF_XingZuo != null)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().listEffNodePropSec[index].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", agrPinZhi[(int)msg.pin_zhi].ToString(), msg.index.star_id.ToString())).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Stores the attribute bonus on the current page only. The labels change on the next
        /// OnModifyAttibuteUICount, for example through UpdateTianfuAttr.
        /// </summary>
        public void OnGetNowAttibute(MsgInbornSyncAddHeroAttr msg)
        {
            PlayState.mainPlayer.Attribute.mMsgStarList[mPersistenLogicMember.mNowTianFuIndex].inborn_add_hero_attr = msg;
        }



        /// <summary>
        /// Writes the four bonus labels from the current page, showing "+0" for each when the page
        /// has no bonus data, and does nothing while the screen is closed. The mJianRuiCount label
        /// shows jian_ren.
        /// </summary>
        private void OnModifyAttibuteUICount()
        {
            if (mState == UIModulesState.open)
            {
                NetProto.MsgInbornSyncAddHeroAttr msg = PlayState.mainPlayer.Attribute.mMsgStarList[mPersistenLogicMember.mNowTianFuIndex].inborn_add_hero_attr;
                if (msg == null)
                {
                    mUI2DBase.GameObject.transform.FindChild(mManLiCount).GetComponent<UILabel>().text = "+0";
                    mUI2DBase.GameObject.transform.FindChild(mMinRuiCount).GetComponent<UILabel>().text = "+0";
                    mUI2DBase.GameObject.transform.FindChild(mLingWuCount).GetComponent<UILabel>().text = "+0";
                    mUI2DBase.GameObject.transform.FindChild(mJianRuiCount).GetComponent<UILabel>().text = "+0";
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(mManLiCount).GetComponent<UILabel>().text = "+" + msg.man_li;
                    mUI2DBase.GameObject.transform.FindChild(mMinRuiCount).GetComponent<UILabel>().text = "+" + msg.min_rui;
                    mUI2DBase.GameObject.transform.FindChild(mLingWuCount).GetComponent<UILabel>().text = "+" + msg.ling_wu;
                    mUI2DBase.GameObject.transform.FindChild(mJianRuiCount).GetComponent<UILabel>().text = "+" + msg.jian_ren;
                }

            }

        }

        /// <summary>
        /// Stores faith values on the page named in the message, which may differ from the page
        /// shown, then redraws the labels for the page shown.
        /// </summary>
        public void OnGetNowXingYang(MsgInbornSyncXinYangAttr msg)
        {
            PlayState.mainPlayer.Attribute.mMsgStarList[msg.page_idx].xin_yang = msg;

            OnModifyXingYangCount();
        }

        /// <summary>
        /// Writes the four faith labels from the current page, showing "0" for each when the page
        /// has no faith data, and does nothing while the screen is closed.
        /// </summary>
        private void OnModifyXingYangCount()
        {
            if (mState == UIModulesState.open)
            {
                NetProto.MsgInbornSyncXinYangAttr msg = PlayState.mainPlayer.Attribute.mMsgStarList[mPersistenLogicMember.mNowTianFuIndex].xin_yang;
                if (msg == null)
                {
                    mUI2DBase.GameObject.transform.FindChild(mManCount).GetComponent<UILabel>().text = "0";
                    mUI2DBase.GameObject.transform.FindChild(mMoCount).GetComponent<UILabel>().text = "0";
                    mUI2DBase.GameObject.transform.FindChild(mShenCount).GetComponent<UILabel>().text = "0";
                    mUI2DBase.GameObject.transform.FindChild(mLingCount).GetComponent<UILabel>().text = "0";
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(mManCount).GetComponent<UILabel>().text = msg.man + "";
                    mUI2DBase.GameObject.transform.FindChild(mMoCount).GetComponent<UILabel>().text = msg.mo + "";
                    mUI2DBase.GameObject.transform.FindChild(mShenCount).GetComponent<UILabel>().text = msg.shen + "";
                    mUI2DBase.GameObject.transform.FindChild(mLingCount).GetComponent<UILabel>().text = msg.ling + "";
                }
            }
        }

        /// <summary>
        /// Decides whether sign zodiacID (1-based) is unlocked and shows the result. Unlocked signs
        /// get DatingMaterial[0] and hide "LocalInfo/Local"; locked signs get DatingMaterial[1] and
        /// show it, with faith needs written as "have/need". With isXiLian true, the labels are
        /// left alone and TianFuXiLianUI's lock display is updated instead.
        /// </summary>
        public void CheckOpenCondition(int zodiacID, GameObject go, MsgInbornSyncXinYangAttr msg, bool isXiLian = false)
        {
            //检测当前infoid开启条件是否满足
            if (zodiacID == 1)
            {
                if (isXiLian)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().ShowOrHideTheLockCondition();
                }
                return;
            }
            // Missing faith data is logged and replaced by a fresh MsgInbornSyncXinYangAttr, so
            // each need is compared against that message's values.
            if (msg == null)
            {
                Debug.LogError("信仰属性为空");
                msg = new MsgInbornSyncXinYangAttr();
            }
            int shenNeedNum = 0;
            int moNeedNum = 0;
            int manNeedNum = 0;
            int lingNeedNum = 0;
            // Maps faith kind (1 shen, 2 mo, 3 man, 4 ling) to the count needed. Its size, 1 or 2,
            // picks which label block runs below. Adding the same kind twice makes Dictionary.Add
            // throw.
            Dictionary<int, int> shuxingCheck = new Dictionary<int, int>();
            Color mRed = new Color(0.2549f, 0.9923f, 0f);
            // Sprite names for TianFuXiLianUI's lock display: slot 0 holds the needed star value,
            // and slots 1 and 2 hold the raw faith requirement strings.
            List<string> JuDestSpriteName = new List<string> { "", "", "" };
            Material temp = null;
            bool isSatisfy = false;
            string neccessaryRes = "";
            List<string> neccessaryResınp = new List<string>();
            // An openNeccessaryBorn value such as "a_b" keeps b, which is later compared with the
            // star_id of stars on sign 1. Without a '_', no star is required.
            if (Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[zodiacID].openNeccessaryBorn.Contains('_'))
            {
                neccessaryRes = Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[zodiacID].openNeccessaryBorn.Split('_')[1];
                JuDestSpriteName[0] = neccessaryRes;
            }
            // openNeccessaryRes is "kind_count" or two such parts joined by '|'; for example,
            // "1_5|3_2" needs shen ≥ 5 and man ≥ 2. Any part after a second '|' is not read.
            if (Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[zodiacID].openNeccessaryRes.Contains('_'))
            {
                if (Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[zodiacID].openNeccessaryRes.Contains('|'))
                {
                    string[] ss = Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[zodiacID].openNeccessaryRes.Split('|');
                    neccessaryResınp.Add(ss[0]);
                    neccessaryResınp.Add(ss[1]);
                    //对全局变量进行修改
                    JuDestSpriteName[1] = ss[0];
                    JuDestSpriteName[2] = ss[1];
                }
                else
                {
                    string ss = Singleton<InBornCfgMgr>.GetSingleton().mInBornCfgCfg[zodiacID].openNeccessaryRes;
                    neccessaryResınp.Add(ss);
                    JuDestSpriteName[1] = ss;
                }
            }



            // A star requirement takes precedence, and the faith requirements are then neither
            // checked nor displayed. isSatisfy ends true only when some sign-1 star's star_id
            // equals the needed value; a match breaks out of the loop, and with no sign-1 star it
            // stays false.
            if (neccessaryRes != "")
            {
                for (int i = 0; i < mPersistenLogicMember.listMsgStarInfo.Count; ++i)
                {
                    if (mPersistenLogicMember.listMsgStarInfo[i].index.id == 1)
                    {
                        int StarLevel = mPersistenLogicMember.listMsgStarInfo[i].index.star_id;
                        if (StarLevel.ToString() == neccessaryRes)
                        {
                            isSatisfy = true;
                            break;
                        }
                        else
                        {
                            isSatisfy = false;
                            continue;
                        }
                    }
                }
            }
            else if (null != neccessaryResınp)
            {
                // Starts true so a sign without requirements unlocks. Each entry overwrites the
                // result, so after the loop it reflects the last entry, and the two-entry check
                // below clears it if either need falls short. For example, "1_5|3_2" with shen 4
                // and man 3 ends true here and is set false there.
                isSatisfy = true;
                for (int i = 0; i < neccessaryResınp.Count; ++i)
                {
                    string[] str = neccessaryResınp[i].Split('_');
                    // A kind outside 1–4 is logged and skipped, and int.Parse throws on a
                    // non-numeric part.
                    if (int.Parse(str[0]) == 1)
                    {
                        shenNeedNum = int.Parse(str[1]);
                        shuxingCheck.Add(1, shenNeedNum);
                        if (msg.shen >= shenNeedNum)
                        {
                            isSatisfy = true;
                        }
                        else
                        {
                            isSatisfy = false;
                        }
                    }
                    else if (int.Parse(str[0]) == 2)
                    {
                        moNeedNum = int.Parse(str[1]);
                        shuxingCheck.Add(2, moNeedNum);
                        if (msg.mo >= moNeedNum)
                        {
                            isSatisfy = true;
                        }
                        else
                        {
                            isSatisfy = false;
                        }
                    }
                    else if (int.Parse(str[0]) == 3)
                    {
                        manNeedNum = int.Parse(str[1]);
                        shuxingCheck.Add(3, manNeedNum);
                        if (msg.man >= manNeedNum)
                        {
                            isSatisfy = true;
                        }
                        else
                        {
                            isSatisfy = false;
                        }
                    }
                    else if (int.Parse(str[0]) == 4)
                    {
                        lingNeedNum = int.Parse(str[1]);
                        shuxingCheck.Add(4, lingNeedNum);
                        if (msg.ling >= lingNeedNum)
                        {
                            isSatisfy = true;
                        }
                        else
                        {
                            isSatisfy = false;
                        }
                    }

                    else
                    {
                        UnityEngine.Debug.LogError("配置有问题，是你牙齿不好吧，策划？");
                    }

                }
            }

            // With one requirement, writes "have/need" to the first label; for example, shen 3
            // against a need of 5 shows "3/5".
            if (shuxingCheck.Count == 1)//单属性需求
            {
                int xinyang = 0;
                int index = 0;
                foreach (var item in shuxingCheck.Keys)
                {
                    switch (item)
                    {
                        case 1:
                            xinyang = msg.shen;
                            index = 1;
                            break;
                        case 2:
                            xinyang = msg.mo;
                            index = 2;
                            break;
                        case 3:
                            xinyang = msg.man;
                            index = 3;
                            break;
                        case 4:
                            xinyang = msg.ling;
                            index = 4;
                            break;

                    }

                }

                if (!isXiLian)
                {
                    go.transform.FindChild(mXinYangNeedInfo1).GetComponent<UILabel>().text = string.Format("{0}/{1}", xinyang, shuxingCheck[index]);
                }
            }
            if (shuxingCheck.Count == 2)//双属性需求
            {
                // Collects the two requirements in the order the dictionary enumerates them, then
                // shows each as "have/need" on its own label.
                int[] XinYangInfo = new int[2];
                int[] XinYangIndex = new int[2];
                int count = 0;
                foreach (var item in shuxingCheck.Keys)
                {
                    switch (item)
                    {
                        case 1:
                            XinYangInfo[count] = msg.shen;
                            XinYangIndex[count] = 1;
                            count += 1;
                            break;
                        case 2:
                            XinYangInfo[count] = msg.mo;
                            XinYangIndex[count] = 2;
                            count += 1;
                            break;
                        case 3:
                            XinYangInfo[count] = msg.man;
                            XinYangIndex[count] = 3;
                            count += 1;
                            break;
                        case 4:
                            XinYangInfo[count] = msg.ling;
                            XinYangIndex[count] = 4;
                            count += 1;
                            break;
                    }

                }
                if (!isXiLian)
                {
                    go.transform.FindChild(mXinYangNeedInfo1).GetComponent<UILabel>().text = string.Format("{0}/{1}", XinYangInfo[0], shuxingCheck[XinYangIndex[0]]);
                    go.transform.FindChild(mXinYangNeedInfo2).GetComponent<UILabel>().text = string.Format("{0}/{1}", XinYangInfo[1], shuxingCheck[XinYangIndex[1]]);
                }
                // When either need falls short, the sign stays locked, and the label of a need
                // that is met gets mRed. For example, shen 6/5 with man 1/2 recolors only the
                // first label.
                if (XinYangInfo[0] < shuxingCheck[XinYangIndex[0]] || XinYangInfo[1] < shuxingCheck[XinYangIndex[1]])
                {
                    if (!isXiLian)
                    {
                        if (XinYangInfo[0] >=shuxingCheck[XinYangIndex[0]])
                        {
                            go.transform.FindChild(mXinYangNeedInfo1).GetComponent<UILabel>().color = mRed;
                        }
                        if (XinYangInfo[1] >= shuxingCheck[XinYangIndex[1]])
                        {
                            go.transform.FindChild(mXinYangNeedInfo2).GetComponent<UILabel>().color = mRed;
                        }
                    }
                    isSatisfy = false;
                }
            }

            if (isSatisfy)
            {

                temp = ResourceControl.ResourceManager.loadImmediate(DatingMaterial[0], typeof(Material), ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as Material;
                // "LocalInfo/Local" is toggled only while this screen is open, but the material
                // chosen above is applied in every case.
                if (mState == UIModulesState.open)
                {
                    go.transform.FindChild("LocalInfo/Local").gameObject.SetActive(false);
                }

                //隐藏解锁显示文字
                if (isXiLian)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().ShowOrHideTheLockCondition();
                }
            }
            else
            {
                temp = ResourceControl.ResourceManager.loadImmediate(DatingMaterial[1], typeof(Material), ResourceControl.ResourceType.ASSET, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as Material;
                if (mState == UIModulesState.open)
                {
                    go.transform.FindChild("LocalInfo/Local").gameObject.SetActive(true);
                }
                if (isXiLian)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().ShowOrHideTheLockCondition(false, JuDestSpriteName);
                }
            }

            go.GetComponent<MeshRenderer>().material = temp;
            neccessaryResınp.Clear();
        }

        /// <summary>
        /// 关于点击，进入活动帮助界面
        /// </summary>
        void TipsOnClick(GameObject go)
        {
            // Opens the shared help screen at fixed section keys for this feature.
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._continue, 0f);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("StarPalace", "PlayingInstrution");
        }

        /// <summary>
        /// 关于重置当前天赋页
        /// </summary>
        void ResetOnClick(GameObject go)
        {
            // Takes one of three paths by currency. If the total is below the cost, it offers the
            // pay screen. If the total covers the cost but mCurRMB is short and CurUsRDTips is on,
            // it shows a purchase dialog with the cost and shortfall; for example, cost 100 and
            // mCurRMB 60 gives 40. Otherwise it shows a plain confirm. Both confirms send the
            // reset for the current page.
            if (PlayState.mainPlayer.Attribute.GetAllRMB() < Singleton<TianFuExchangeCfg>.GetSingleton().mResetTianFuCost)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100698), Singleton<TianFuExchangeCfg>.GetSingleton().mResetTianFuCost), "", StrTable.getStr(100096), StrTable.getStr(100099), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, 
                delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                    evt.AddParam("type", VIPUIType.PAY);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, 
                delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                });
                return;
            }

            if (PlayState.mainPlayer.Attribute.mCurRMB < Singleton<TianFuExchangeCfg>.GetSingleton().mResetTianFuCost && PlayState.mainPlayer.Attribute.GetAllRMB() >= Singleton<TianFuExchangeCfg>.GetSingleton().mResetTianFuCost && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026), Singleton<TianFuExchangeCfg>.GetSingleton().mResetTianFuCost, Singleton<TianFuExchangeCfg>.GetSingleton().mResetTianFuCost - PlayState.mainPlayer.Attribute.mCurRMB, StrTable.getStr(100096), StrTable.getStr(100176), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, 
                delegate (UI2DBase self)
                {
                    MsgInbornStarIndex temp = new MsgInbornStarIndex();
                    temp.idx = mPersistenLogicMember.mNowTianFuIndex;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornReset, temp);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, 
                delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, 
                delegate (UI2DBase self)
                {
                    // The fourth callback flips CurUsRDTips, which decides whether this purchase
                    // dialog appears next time.
                    PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                }, 
                true, null, true);
                return;
            }



            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(101007), Singleton<TianFuExchangeCfg>.GetSingleton().mResetTianFuCost), "", StrTable.getStr(100096), StrTable.getStr(100176),
                    delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate (UI2DBase self)
                    {
                        MsgInbornStarIndex temp = new MsgInbornStarIndex();
                        temp.idx = mPersistenLogicMember.mNowTianFuIndex;
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornReset, temp);

                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    }, delegate (UI2DBase self)
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    });
        }

        /// <summary>
        /// 关于重命名当前天赋安排的名字
        /// </summary>
        void OpenRenameUI(GameObject go)
        {
            CommonUtils.GetGameObject(mUI2DBase.GameObject, mTianFuRename).SetActive(true);
        }

        void CloseRenameUI(GameObject go)
        {
            CommonUtils.GetGameObject(mUI2DBase.GameObject, mTianFuRename).SetActive(false);
        }

        void RenameOnClick(GameObject go)
        {
            // Reads the input next to the confirm button. A name longer than mTianFuNameLimit
            // shows a short prompt, so a name of exactly the limit passes; with a limit of 6, 6
            // characters are accepted and 7 rejected. An empty name is sent as is and later shows
            // the default title.
            string value = go.transform.parent.FindChild(mInputContent).GetComponent<UIInput>().value;
            if (value.Length > Singleton<TianFuExchangeCfg>.GetSingleton().mTianFuNameLimit)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(101008));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }
            MsgInbornRename temp = new MsgInbornRename();
            temp.idx = mPersistenLogicMember.mNowTianFuIndex;
            temp.new_name = value;
            // The dialog stays open until EN_RENAME_TIANFU_PAGE arrives and closes it.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornRename, temp);

        }


        void AddTianFu(GameObject go)
        {
            // Follows the same three paths as ResetOnClick, with the cost taken from
            // NowAddTianFuCost for the current page count. The add request carries no body, and
            // EN_ADD_TIANFU_PAGE refreshes the page buttons.
            if (PlayState.mainPlayer.Attribute.GetAllRMB() < Singleton<TianFuExchangeCfg>.GetSingleton().NowAddTianFuCost(PlayState.mainPlayer.Attribute.mMsgStarList.Count))
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(100698), Singleton<TianFuExchangeCfg>.GetSingleton().NowAddTianFuCost(PlayState.mainPlayer.Attribute.mMsgStarList.Count)), "", StrTable.getStr(100096), StrTable.getStr(100099), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, 
                delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                    evt.AddParam("type", VIPUIType.PAY);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, 
                delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                });
                return;
            }

            if (PlayState.mainPlayer.Attribute.mCurRMB < Singleton<TianFuExchangeCfg>.GetSingleton().NowAddTianFuCost(PlayState.mainPlayer.Attribute.mMsgStarList.Count) && PlayState.mainPlayer.Attribute.GetAllRMB() >= Singleton<TianFuExchangeCfg>.GetSingleton().NowAddTianFuCost(PlayState.mainPlayer.Attribute.mMsgStarList.Count)&& PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(StrTable.getStr(100026), Singleton<TianFuExchangeCfg>.GetSingleton().NowAddTianFuCost(PlayState.mainPlayer.Attribute.mMsgStarList.Count), Singleton<TianFuExchangeCfg>.GetSingleton().NowAddTianFuCost(PlayState.mainPlayer.Attribute.mMsgStarList.Count)- PlayState.mainPlayer.Attribute.mCurRMB, StrTable.getStr(100096), StrTable.getStr(100176), delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, 
                delegate (UI2DBase self)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornAddNew, null);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, 
                delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, 
                delegate (UI2DBase self)
                {
                    PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                }, 
                true, null, true);
                return;
            }
            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026), string.Format(StrTable.getStr(101009), Singleton<TianFuExchangeCfg>.GetSingleton().NowAddTianFuCost(PlayState.mainPlayer.Attribute.mMsgStarList.Count)), "", StrTable.getStr(100096), StrTable.getStr(100176),
                delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornAddNew, null);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate (UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                });
        }
        /// <summary>
        /// 强制设置天赋页，打开
        /// </summary>
        void ForceSetPageToggle()
        {
            // Switches on exactly the toggle at mNowTianFuIndex and switches the rest off; an
            // index outside 0–4 leaves all of them off.
            for (int i = 0; i < mTotalPage; ++i)
            {
                if (mPersistenLogicMember.mNowTianFuIndex == i)
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mTianFuYe, i + 1)).GetComponent<UIToggle>().value = true;
                }
                else
                    CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mTianFuYe, i + 1)).GetComponent<UIToggle>().value = false;
            }

        }
        /// <summary>
        /// 切换天赋页
        /// </summary>

        void ExchangeTianFuPage(GameObject go)
        {
            // Button names are "1" to "5", so the name minus one is the page index. A non-numeric
            // name makes Convert.ToInt32 throw.
            int temp = System.Convert.ToInt32(go.transform.name);

            mPersistenLogicMember.mNowTianFuIndex = temp - 1;

            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgInbornGetStarLeft, null);

            // Order matters here. The title and counts use the new index, every loaded star goes
            // grey, then listMsgStarInfo is pointed at the new page's list and its stars are lit.
            UpdateTianfuAttr();
            ReSetNowTianFuPage();
            mPersistenLogicMember.listMsgStarInfo = PlayState.mainPlayer.Attribute.mMsgStarList[mPersistenLogicMember.mNowTianFuIndex].star_list;
            for (int i = 0; i < mPersistenLogicMember.listMsgStarInfo.Count; ++i)
            {
                // Only signs whose effect is still loaded are lit; for those, the grey node is
                // hidden and the node for the star's quality is shown.
                if (listEffNodeProp[mPersistenLogicMember.listMsgStarInfo[i].index.id - 1].mEff_TF_XingZuo != null)
                {
                    listEffNodeProp[mPersistenLogicMember.listMsgStarInfo[i].index.id - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", "hui", mPersistenLogicMember.listMsgStarInfo[i].index.star_id.ToString())).gameObject.SetActive(false);
                    listEffNodeProp[mPersistenLogicMember.listMsgStarInfo[i].index.id - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", agrPinZhi[(int)mPersistenLogicMember.listMsgStarInfo[i].pin_zhi].ToString(), mPersistenLogicMember.listMsgStarInfo[i].index.star_id.ToString())).gameObject.SetActive(true);
                }

            }
        }

        /// <summary>
        /// 点击信仰头像处理函数，显示各自的描述信息
        /// </summary>
        /// <param name="go">Go.</param>
        /// <param name="state">If set to <c>true</c> state.</param>
        public void XinYangOnPress(GameObject go, bool state)
        {
            // A press opens the tip for this avatar's sprite name at the mouse position, and the
            // release closes it.
            if (state)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXinYangTipsUI>().Open(go.transform.GetComponent<UISprite>().spriteName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            else
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXinYangTipsUI>().Close();
        }

        private void DisplayTheTianFuPage()
        {
            // Activates one button for each owned page but never hides any, then marks the current
            // page.
            for (int i = 0; i < PlayState.mainPlayer.Attribute.mMsgStarList.Count; ++i)
            {
                if (!CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mTianFuYe, i + 1)).gameObject.activeSelf)
                {
                    CommonUtils.GetTransform(mUI2DBase.GameObject, string.Format(mTianFuYe, i + 1)).gameObject.SetActive(true);
                }

            }
            ForceSetPageToggle();


            //控制顶部根据是否出现可升级功能
            if (PlayState.mainPlayer.Attribute.mMsgStarList.Count == 1)
            {
                SetTopNodeState(false);
            }
            else
            {
                SetTopNodeState(true);
            }
            //设置添加按钮的状态
            if (PlayState.mainPlayer.Attribute.mMsgStarList.Count == mTotalPage)
            {
                // The add button hides at the five-page cap and is not shown again here.
                mUI2DBase.GameObject.transform.FindChild(mAddTianFu).gameObject.SetActive(false);
            }
            // Asks the UITable to lay out the page buttons again after the activations above.
            CommonUtils.GetTransform(mUI2DBase.GameObject, mTianFuYeTable).GetComponent<UITable>().repositionNow = true;
        }


        private void UpdateTianfuAttr()
        {
            // An empty page name shows a default label followed by the 1-based index; for example,
            // index 2 shows that text and " 3".
            if (PlayState.mainPlayer.Attribute.mMsgStarList[mPersistenLogicMember.mNowTianFuIndex].name == "")
            {
                CommonUtils.GetTransform(mUI2DBase.GameObject, mNowTianFuName).GetComponent<UILabel>().text = string.Format("{0} {1}", StrTable.getStr(101010), mPersistenLogicMember.mNowTianFuIndex + 1);
            }
            else
                CommonUtils.GetTransform(mUI2DBase.GameObject, mNowTianFuName).GetComponent<UILabel>().text = PlayState.mainPlayer.Attribute.mMsgStarList[mPersistenLogicMember.mNowTianFuIndex].name;

            OnModifyXingYangCount();
            OnModifyAttibuteUICount();
        }

        private void OnRefreshRemindXingChen()
        {
            int lan = 0;
            int zi = 0;
            int cheng = 0;
            // Scans the player's star-count entries for the current page and keeps the Blue,
            // Purple and Golden counts, with the last entry of a kind winning. Kinds with no entry
            // stay at 0.
            if (PlayState.mainPlayer.Attribute.mStarPinZhiList != null)
            {
                for (int i = 0; i < PlayState.mainPlayer.Attribute.mStarPinZhiList.Count; ++i)
                {
                    if (PlayState.mainPlayer.Attribute.mStarPinZhiList[i].idx == mPersistenLogicMember.mNowTianFuIndex)
                    {
                        if (PlayState.mainPlayer.Attribute.mStarPinZhiList[i].pin_zhi == PinZhi.Blue)
                        {
                            lan = PlayState.mainPlayer.Attribute.mStarPinZhiList[i].cnt;
                        }
                        else if (PlayState.mainPlayer.Attribute.mStarPinZhiList[i].pin_zhi == PinZhi.Purple)
                        {
                            zi = PlayState.mainPlayer.Attribute.mStarPinZhiList[i].cnt;
                        }
                        else if (PlayState.mainPlayer.Attribute.mStarPinZhiList[i].pin_zhi == PinZhi.Golden)
                        {
                            cheng = PlayState.mainPlayer.Attribute.mStarPinZhiList[i].cnt;
                        }
                    }
                }
            }

            // A negative count is shown plain in red, and zero or more is shown as "x" plus the
            // number in green; for example, 3 gives "x3" and -2 gives "-2".
            CommonUtils.GetTransform(mUI2DBase.GameObject, mTopLan).GetComponent<UILabel>().text = CommonUtils.ColorText(((lan < 0 ? "" : "x") + lan).ToString(), lan < 0 ? CommonUtils.Color.RED : CommonUtils.Color.GREEN);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mTopZi).GetComponent<UILabel>().text = CommonUtils.ColorText(((zi < 0 ? "" : "x") + zi).ToString(), zi < 0 ? CommonUtils.Color.RED : CommonUtils.Color.GREEN);
            CommonUtils.GetTransform(mUI2DBase.GameObject, mTopCheng).GetComponent<UILabel>().text = CommonUtils.ColorText(((cheng < 0 ? "" : "x") + cheng).ToString(), cheng < 0 ? CommonUtils.Color.RED : CommonUtils.Color.GREEN);
            // The row hides when none of the three counts is positive.
            if (lan <= 0 && zi <= 0 && cheng <= 0)
            {
                SetTopNodeState(false);
            }
            else
            {
                SetTopNodeState(true);
            }
        }

        private void ReSetNowTianFuPage()
        {
            // Turns every configured star on loaded effects back to grey: it shows "hui/<starID>"
            // and hides the quality nodes for agrPinZhi 1 to 5, skipping signs without a loaded
            // effect. Every configured star needs all six nodes, or FindChild returns null and
            // reading gameObject throws.
            foreach (KeyValuePair<int, InBornStarsCfg> item in Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg)
            {
                if (listEffNodeProp[item.Value.zodiacID - 1].mEff_TF_XingZuo != null)
                {
                    listEffNodeProp[item.Value.zodiacID - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", "hui", item.Value.starID.ToString())).gameObject.SetActive(true);
                    listEffNodeProp[item.Value.zodiacID - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", agrPinZhi[1].ToString(), item.Value.starID.ToString())).gameObject.SetActive(false);
                    listEffNodeProp[item.Value.zodiacID - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", agrPinZhi[2].ToString(), item.Value.starID.ToString())).gameObject.SetActive(false);
                    listEffNodeProp[item.Value.zodiacID - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", agrPinZhi[3].ToString(), item.Value.starID.ToString())).gameObject.SetActive(false);
                    listEffNodeProp[item.Value.zodiacID - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", agrPinZhi[4].ToString(), item.Value.starID.ToString())).gameObject.SetActive(false);
                    listEffNodeProp[item.Value.zodiacID - 1].mEff_TF_XingZuo.transform.FindChild(string.Format("{0}/{1}", agrPinZhi[5].ToString(), item.Value.starID.ToString())).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// 顶部属性星星数量节点打开关闭状态
        /// </summary>
        /// <param name="state">If set to <c>true</c> state.</param>
        void SetTopNodeState(bool state)
        {
            // Shows or hides the whole top star-count row at once.
            CommonUtils.GetTransform(mUI2DBase.GameObject, mTopNode).gameObject.SetActive(state);
        }


        #endregion /成员函数end

    }

}
