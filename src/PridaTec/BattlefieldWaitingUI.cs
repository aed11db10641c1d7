/*
 * Runs a battlefield popup in two timed phases, picked by OpenType. In StarPiPei, Update counts
 * the mPiPeiShiJian timer up. In PiPeiChengGong, Update counts down to the mJieZhiTongYiShiJian
 * deadline and settles the phase when it passes. Server team replies enter through
 * RequestTeamOpt_Ret, which mostly turns them into EN_OPEN_WAIT_UI events; OnEvent answers those
 * by closing and reopening the window in the requested phase, and also reopens it after scene
 * changes. Phase and timers live in PersistenLogicMember, which outlives Close and scene changes,
 * while widget references live in NonPersistenLogicMember, rebuilt on each Open and dropped on
 * Close. Button handlers send team requests, and several paths also reset BattlefieldMatchUI's
 * flags.
 */
using UnityEngine;
using System;
using PublicEnum;
using NetProto;

namespace PridaTec
{
	// 选择战场弹出窗
    class BattlefieldWaitingUI : BaseUI
    {
    	/// <summary>
    	/// Holds label references and a region type for one open period. Open makes a new instance
    	/// and Close sets the field to null, so code that can run while the window is closed must
    	/// null-check it, as the scene-change branch of OnEvent does.
    	/// </summary>
    	private class NonPersistenLogicMember
        {
            public void Destory()
            {
            }

            /// <summary>
            /// Shows mPiPeiShiJian as minutes and seconds; Update writes it each frame while
            /// mOpenType is StarPiPei.
            /// </summary>
            public UILabel mPiPeiShiJianLabel;
            /// <summary>
            /// Written once in Open from mYuJiPiPeiShiJian and not refreshed while the window stays
            /// open.
            /// </summary>
            public UILabel mYuJiShiJianLabel;
            /// <summary>
            /// Countdown number on the PiPeiChengGong panel, taken from its DaoJiShi child and
            /// written by Update.
            /// </summary>
            public UILabel mPiPeiChengGongShiJianLabel;
            /// <summary>
            /// Countdown text on the WanFaZhong panel, built from a string-table template with the
            /// whole seconds left.
            /// </summary>
            public UILabel mWanFaZhongPiPeiChengGongShiJianLabel;
            /// <summary>
            /// Starts as ERT_MainCity on every Open and changes only when EN_ENTER_WHAT_CHANGJING
            /// arrives while open; the refuse branch of RequestTeamOpt_Ret reads it to decide
            /// whether to show a prompt.
            /// </summary>
            public ERegionType mCurRegionType = ERegionType.ERT_MainCity;
            public float mCurTimeCount = 0;
        }

        /// <summary>
        /// Phase and timers that survive Close and scene changes, so a reopened window resumes
        /// where it was; any path that ends the phase has to reset these fields itself.
        /// </summary>
        public class PersistenLogicMember
        {
       
            /// <summary>
            /// Seconds, copied from the "info2" parameter of each EN_OPEN_WAIT_UI event and shown
            /// once per Open.
            /// </summary>
            public float mYuJiPiPeiShiJian = 0;
            /// <summary>
            /// Seconds, summed in Update only while mOpenType is StarPiPei; being persistent, it
            /// keeps growing across reopenings until a reset path sets it to 0.
            /// </summary>
            public float mPiPeiShiJian = 0;
            /// <summary>
            /// The phase that Update and the scene-change handler act on; with none neither timer
            /// runs and a scene change does not reopen the window.
            /// </summary>
            public OpenType mOpenType;
            /// <summary>
            /// Length in seconds of the PiPeiChengGong countdown; Open adds it to the current time
            /// to set the deadline, and every write in this code sets it back to 45.
            /// </summary>
            public float mPiPeiChengGongShiJian = 45;
            /// <summary>
            /// Stored by TO_BATTLETEAMREADY; its exParam is echoed in the QueDing and refuse
            /// requests, so both need it set first.
            /// </summary>
            public MsgOneTeamInfo mTeamInfo;
            /// <summary>
            /// Set by TongYiEnter; when the deadline passes, true puts the window back into
            /// StarPiPei instead of ending the phase.
            /// </summary>
            public bool isTongYiEnter = false;
            /// <summary>
            /// Set just before a local cancel or refuse request, so the server's refuse reply takes
            /// the full-reset branch instead of re-queuing.
            /// </summary>
            public bool isJuJueEnter = false;
            /// <summary>
            /// DateTime.MinValue means no deadline yet; Open fills it in only in that case.
            /// </summary>
            public DateTime mJieZhiTongYiShiJian;
        }
        /// <summary>
        /// Prefab name passed to Create2DUI in Open.
        /// </summary>
        private string mUIName = "BattlefieldWaitingUI";

        /// <summary>
        /// Full-screen cover and background, shown only for PiPeiChengGong in the main city.
        /// </summary>
        private string mQuanPingZhuDang = "QuanPingZhuDang";
        private string mBeiJing = "beijing";

        // 玩法中状态
        private string mPiPeiChengGongWanFaZhong = "WanFaZhong";
        private string mWanFaZhongTiShi = "WanFaZhong/TiShi";
        private string mWanFaZhongEnter = "WanFaZhong/Enter";

        // 大厅状态
        private string mDaTing = "DaTing";
        /// <summary>
        /// Both this button and the PiPeiChengGong close button call OnClickClose, which tells them
        /// apart by which panel is active.
        /// </summary>
        private string mCloseDaTing = "DaTing/Close";

        private string mYuJiShiJian = "DaTing/YuJiShiJian";
        private string mPiPeiShiJian = "DaTing/PiPeiShiJian";

        // 匹配成功状态
        private string mPiPeiChengGong = "PiPeiChengGong";

        private string mCloseChengGong = "PiPeiChengGong/Close";

        private string mRenShu = "PiPeiChengGong/RenShu";
        private string mDaoJiShi = "PiPeiChengGong/DaoJiShi";

        /// <summary>
        /// The QueDing button calls TongYiEnter, which hides it after one press.
        /// </summary>
        private string mQueDing = "PiPeiChengGong/QueDing";

        /// <summary>
        /// Parent of slot children named 1 to 10, each with a Label child, updated by
        /// refreshRenShu.
        /// </summary>
        private string mXiaoRen = "PiPeiChengGong/XiaoRen";


        //NonPersistenLogicMember 这个成员会因场景切换而清除
        private NonPersistenLogicMember mNonPersistenLogicMember;
        //PersistenLogicMember 这个成员不会因场景切换而清除，必须在必要的时机清除成员记录防止引发错误
        public PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// Created in Init and kept until UnInit, so the three events below reach OnEvent whether
        /// or not the window is open.
        /// </summary>
        private EventReceiver mEventReceiver;
        //////////////////////////////////////////////////////////////////////////
        /// NonPersistenEvent
        private void RegistNonPersistenEvent()
        {
           
        }
        //////////////////////////////////////////////////////////////////////////
        /// UnRegistNonPersistenEvent
        private void UnRegistNonPersistenEvent()
        {

        }
        //////////////////////////////////////////////////////////////////////////
        /// PersistenEvent
        private void RegistPersistenEvent()
        {
            // These stay registered while closed, so the window can reopen on scene change or open
            // request and reset on reconnect.
            mEventReceiver.RegisterEvent(EEventName.EN_ENTER_WHAT_CHANGJING);
            mEventReceiver.RegisterEvent(EEventName.EN_OPEN_WAIT_UI);
            mEventReceiver.RegisterEvent(EEventName.EN_NET_RECONNECT_SUCCESS_SERVER);
        }

        private void UnRegistPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_ENTER_WHAT_CHANGJING);
            mEventReceiver.UnregisterEvent(EEventName.EN_OPEN_WAIT_UI);
            mEventReceiver.UnregisterEvent(EEventName.EN_NET_RECONNECT_SUCCESS_SERVER);
        }

        /// <summary>
        /// Must run before Open or any event arrives, since both read mPersistenLogicMember.
        /// </summary>
        override public void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));

            RegistPersistenEvent();
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Unregisters before dropping the receiver, so no event reaches OnEvent afterwards; the
        /// persistent state keeps its values.
        /// </summary>
        override public void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public static class NowWaitingMe
        {
            public const int None = 0;  // no flag battle state yet
        }

        /////////////////////////////////////////////////////
        // 打开调用
        public enum OpenType
        {
            /// <summary>
            /// No phase: no timer runs and scene changes leave the window closed.
            /// </summary>
            none,
            /// <summary>
            /// Timer counting up; in the main city the DaTing panel shows it.
            /// </summary>
            StarPiPei,
            /// <summary>
            /// Countdown to mJieZhiTongYiShiJian with the QueDing button or WanFaZhong panel.
            /// </summary>
            PiPeiChengGong,
        }
        /// <summary>
        /// Does nothing if already open, so callers that switch phase call Close first, as OnEvent
        /// does; curTime and mayTime are not read.
        /// </summary>
        public void Open(OpenType type, float curTime = 0f, float mayTime = 0f)
        {
            if (mState == UIModulesState.open)
            {
            	return;
            }
            
            // Fresh holder each time, so its region type is ERT_MainCity whatever region is
            // current.
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1920, UI2DBase.IntractiveWhitSceneType.InValid);
            mUI2DBase.Show();

            // Set before the buttons and panels are set up; RegistUpdate comes last, so Update
            // never runs with unbound labels.
            mState = UIModulesState.open;

            // 绑定按钮
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                  mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseChengGong).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                  mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseDaTing).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                  mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWanFaZhongEnter).gameObject, 1, new UIEventListener.VoidDelegate[] { WanFaZhongOnclick });
            // TongYiEnter reads mTeamInfo, so this button only works once TO_BATTLETEAMREADY has
            // stored it.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this,
                  mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQueDing).gameObject, 1, new UIEventListener.VoidDelegate[] { TongYiEnter });



            // 第二种状态
            if (type == OpenType.StarPiPei)
            {
            	// The region type comes from config for the current region; in the main city only
            	// DaTing shows, elsewhere every panel is hidden, so the timer keeps counting in
            	// Update with nothing on screen.
            	if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == ERegionType.ERT_MainCity)
            	{
	                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaTing).gameObject.SetActive(true);
	                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGong).gameObject.SetActive(false);
	                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGongWanFaZhong).gameObject.SetActive(false);
                	mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQuanPingZhuDang).gameObject.SetActive(false);
                	mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBeiJing).gameObject.SetActive(false);                
                }
                else
                {
	                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaTing).gameObject.SetActive(false);
	                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGong).gameObject.SetActive(false);
	                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGongWanFaZhong).gameObject.SetActive(false);
                	mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQuanPingZhuDang).gameObject.SetActive(false);
                	mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBeiJing).gameObject.SetActive(false);   
                }             
            }

            // 第三种状态
            else
            {
                // Runs on every PiPeiChengGong open, including reopens after a scene change.
                Handheld.Vibrate();
                Debug.Log("匹配成功");
               	// The deadline is set on the first PiPeiChengGong open after a match; a reopen after a
               	// scene change keeps it, so the countdown goes on.
               	if (mPersistenLogicMember.mJieZhiTongYiShiJian == DateTime.MinValue)
               		mPersistenLogicMember.mJieZhiTongYiShiJian = CommonUtils.TimeNow.AddSeconds(mPersistenLogicMember.mPiPeiChengGongShiJian);

            	// The main city gets the PiPeiChengGong panel, the cover, the background and
            	// ZhuDangUI; other regions get only the WanFaZhong panel.
            	if (Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg(PlayState.regionResId).mType == ERegionType.ERT_MainCity)
            	{
            		mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaTing).gameObject.SetActive(false);
	                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGong).gameObject.SetActive(true);
	                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGongWanFaZhong).gameObject.SetActive(false);

	                // 全屏置灰
                	mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQuanPingZhuDang).gameObject.SetActive(true);
                	mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBeiJing).gameObject.SetActive(true);

                	// 底部组队信息
                	Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhuDangUI>().Open();
            	}
                else
                {
                	mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mDaTing).gameObject.SetActive(false);
	                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGong).gameObject.SetActive(false);
	                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mPiPeiChengGongWanFaZhong).gameObject.SetActive(true);

	                // 全屏置灰
                	mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQuanPingZhuDang).gameObject.SetActive(false);
                	mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBeiJing).gameObject.SetActive(false);
                }
            }
            ////////////////////////////
            // 绑定文本

            mNonPersistenLogicMember.mPiPeiShiJianLabel = mUI2DBase.GameObject.transform.FindChild(mPiPeiShiJian).GetComponent<UILabel>();
            // These lookups do not depend on the phase, so every path has to exist in the prefab
            // even when its panel is hidden.
            mNonPersistenLogicMember.mPiPeiChengGongShiJianLabel = mUI2DBase.GameObject.transform.FindChild(mDaoJiShi).GetComponent<UILabel>();

            mNonPersistenLogicMember.mYuJiShiJianLabel = mUI2DBase.GameObject.transform.FindChild(mYuJiShiJian).GetComponent<UILabel>();
            // Example: 125.4 s gives (int)2.09 = 2 and (int)5.4 = 5, shown as "02 : 05"; 6000 s or
            // more gives three-digit minutes.
            mNonPersistenLogicMember.mYuJiShiJianLabel.text = string.Format("{0:D2} : {1:D2}", (int)(mPersistenLogicMember.mYuJiPiPeiShiJian / 60f), (int)(mPersistenLogicMember.mYuJiPiPeiShiJian % 60f));

            mNonPersistenLogicMember.mWanFaZhongPiPeiChengGongShiJianLabel = mUI2DBase.GameObject.transform.FindChild(mWanFaZhongTiShi).GetComponent<UILabel>();

            // Update starts only now that all four labels are bound.
            RegistUpdate();
            RegistNonPersistenEvent();
            OpenPost();
        }
        /////////////////////////////////////////////////////
        //关闭调用
        public override void Close()
        {
            // Closing a window that is not open does nothing, which lets the handlers below call
            // Close without checking.
            if (mState == UIModulesState.open)
            {
                // Update is stopped before the holder is set to null, since Update uses it without
                // a check.
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                //为了取消底部组队信息
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhuDangUI>().Close();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                 
                mState = UIModulesState.close;

                ClosePost();
            }
        }

        // 服务端回包
        public void RequestTeamOpt_Ret(MsgOneTeamInfo msg)
        {

            // msg.Opt is compared with TeamOpt values cast to int; TO_ENTERBATTEL_OK and any
            // unlisted value do nothing here.
            switch (msg.Opt)
            {
                // 匹配玩家数量
                case (int)TeamOpt.TO_UpdateMatchPlayerNum:
                    // Passes exParam on to BattlefieldMatchUI; this window is not touched.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().RefreshNumber(msg.exParam);
                    break;
                case (int)TeamOpt.TO_BATTLETEAMREADY:
                    //匹配到玩家，显示匹配成功界面
                    mPersistenLogicMember.mTeamInfo = msg;
                    // Clearing the deadline makes the next PiPeiChengGong Open start a fresh
                    // 45-second countdown instead of reusing an old one.
                    mPersistenLogicMember.mJieZhiTongYiShiJian = DateTime.MinValue;
                    // The window is reopened through OnEvent, which closes it and opens it in
                    // PiPeiChengGong; since OnEvent copies "info2" into mYuJiPiPeiShiJian, posting
                    // 0 sets that value to 0.
                    Event matchSuccess = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WAIT_UI);
                    matchSuccess.AddParam("info", 0.0f);
                    matchSuccess.AddParam("info2", 0.0f);
                    matchSuccess.AddParam("state", OpenType.PiPeiChengGong);
                    Singleton<EventManager>.GetSingleton().PostEvent(matchSuccess);
                    break;

                case (int)TeamOpt.TO_UpdateAgreeCount:
                    // exParam is passed as the count; refreshRenShu ignores it while the window is
                    // closed.
                    refreshRenShu(msg.exParam);
                    break;

                // 执行拒绝操作
                case (int)TeamOpt.TO_ENTERBATTEL_Refuse:
                // Both refuse codes share one path.
                case (int)TeamOpt.TO_ENTERBATTEL_Refuse_FS:
                    // A refuse after the local cancel or refuse button: phase, timers and team
                    // info return to their starting values and the window closes with no reopen.
                    if (mPersistenLogicMember.isJuJueEnter)
                    {
                        mPersistenLogicMember.isJuJueEnter = false;
                        mPersistenLogicMember.mOpenType = OpenType.none;

                        mPersistenLogicMember.mYuJiPiPeiShiJian = 0f;
                        mPersistenLogicMember.mPiPeiShiJian = 0;
                        mPersistenLogicMember.mPiPeiChengGongShiJian = 45f;

                        mPersistenLogicMember.mTeamInfo = null;
                        Close();
                        return;
                    }
                   // 大厅玩家
                    if (mNonPersistenLogicMember.mCurRegionType == ERegionType.ERT_MainCity)
                    {
                        Event fnTip = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        fnTip.AddParam("MSG", StrTable.getStr(100342u, "Code.txt"));
                        Singleton<EventManager>.GetSingleton().PostEvent(fnTip);
                    }

                    // Closed first so the EN_OPEN_WAIT_UI posted below can open it fresh; the
                    // deadline stays set here, and TO_BATTLETEAMREADY clears it before the next
                    // countdown.
                    Close();
                    mPersistenLogicMember.mOpenType = OpenType.StarPiPei;
                    mPersistenLogicMember.mPiPeiChengGongShiJian = 45;
                    mPersistenLogicMember.isTongYiEnter = false;
                    Event failEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WAIT_UI);
                    failEvent.AddParam("info", 0.0f);
                    // Passes the stored value back, so OnEvent writes the same mYuJiPiPeiShiJian
                    // again.
                    failEvent.AddParam("info2", mPersistenLogicMember.mYuJiPiPeiShiJian);
                    failEvent.AddParam("state", OpenType.StarPiPei);
                    Singleton<EventManager>.GetSingleton().PostEvent(failEvent);
                    break;

                //  执行同意操作
                case (int)PublicEnum.TeamOpt.TO_ENTERBATTEL_OK:
                    break;

                default:
                    break;
            }
        }
        /// <summary>
        /// Handles the events registered in Init, with or without the window open.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eventID = evt.GetName();
            switch (eventID)
            {
                case EEventName.EN_NET_RECONNECT_SUCCESS_SERVER:
                    // Runs the EnterDuoqi reset flagged as a reconnect, which does nothing outside
                    // the main city.
                    EnterDuoqi(true);
                    break;

                case EEventName.EN_ENTER_WHAT_CHANGJING:
                    ERegionType regionType = (ERegionType)evt.GetParam("type");

                    // Stored only while open; a reopen below makes a new holder, so it again
                    // starts from ERT_MainCity.
                    if (mNonPersistenLogicMember != null)
                    {
                        mNonPersistenLogicMember.mCurRegionType = regionType;
                    }

                    // 大厅中继续进行五人匹配
                    if (mPersistenLogicMember.mOpenType == OpenType.StarPiPei && regionType == ERegionType.ERT_MainCity)
                    {
                        // Open is called without Close, so if the window is still open neither
                        // branch changes anything.
                        Open(OpenType.StarPiPei);
                    }

                    // 匹配成功之后切野外
                    if (mPersistenLogicMember.mOpenType == OpenType.PiPeiChengGong)
                    {
                        // PiPeiChengGong reopens in any region, and Open keeps the deadline
                        // already set, so the countdown carries on after the scene change.
                        Open(OpenType.PiPeiChengGong);
                    }
                    break;
                case EEventName.EN_OPEN_WAIT_UI:
                    // State and "info2" are stored before the checks below; if those block the
                    // reopen, a later scene change still reopens in this phase. The "info"
                    // parameter is not read.
                    OpenType state = (OpenType)evt.GetParam("state");
                    float info2 = Convert.ToSingle(evt.GetParam("info2"));

                    mPersistenLogicMember.mYuJiPiPeiShiJian = info2;
                    mPersistenLogicMember.mOpenType = state;

                    // 战场匹配状态中
                    // 搜索好友窗口
                    if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaFindPlayerUI>().mState != UIModulesState.open)
                    {
                        if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().mState != UIModulesState.open)
                        {
                            // 切换状态
                            // 第二个参数并没有使用
                            Close();
                            // Close then Open switches phase, since Open ignores a call while
                            // already open.
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().Open(state);

                        }
                    }
                    break;
            }
            return false;
        }

        /// <summary>
        /// Runs only between Open and Close, because RegistUpdate and UnRegistUpdate bracket it.
        /// </summary>
        public override void Update(float deltaTime)
        {
            // 逻辑数据
            mNonPersistenLogicMember.mCurTimeCount += deltaTime;

            if (mPersistenLogicMember.mOpenType == OpenType.StarPiPei)
            {
                // 匹配时间
                mPersistenLogicMember.mPiPeiShiJian += deltaTime;
                // Same format as the label set in Open; e.g. 59.9 s shows "00 : 59".
                mNonPersistenLogicMember.mPiPeiShiJianLabel.text = string.Format("{0:D2} : {1:D2}", (int)(mPersistenLogicMember.mPiPeiShiJian / 60f), (int)(mPersistenLogicMember.mPiPeiShiJian % 60f));
            }

            if (mPersistenLogicMember.mOpenType == OpenType.PiPeiChengGong)
            {

                // 匹配成功倒计时
                // 小面板倒计时
                double countDowm = (mPersistenLogicMember.mJieZhiTongYiShiJian - CommonUtils.TimeNow).TotalSeconds;
                // The cast truncates toward zero, so 44.7 s left shows 44, and a value such as
                // -0.3 just past the deadline still shows 0 in the frame the branch below runs.
                mNonPersistenLogicMember.mPiPeiChengGongShiJianLabel.text = string.Format("{0}", (int)countDowm);
                mNonPersistenLogicMember.mWanFaZhongPiPeiChengGongShiJianLabel.text = string.Format(StrTable.getStr(100343u, "Code.txt"), (int)countDowm);

                // 时间归0取消匹配
                if (countDowm < 0)
                {
                    // With isTongYiEnter set, StarPiPei is reopened through EN_OPEN_WAIT_UI;
                    // otherwise the phase ends and BattlefieldMatchUI's flags and text are reset.
                    if (mPersistenLogicMember.isTongYiEnter)
                    {
                        mPersistenLogicMember.mPiPeiChengGongShiJian = 45;
                        mPersistenLogicMember.mOpenType = OpenType.StarPiPei;
                        mPersistenLogicMember.isTongYiEnter = false;
                        Event failEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_WAIT_UI);
                        failEvent.AddParam("info", 0.0f);
                        failEvent.AddParam("info2", mPersistenLogicMember.mYuJiPiPeiShiJian);
                        failEvent.AddParam("state", OpenType.StarPiPei);
                        Singleton<EventManager>.GetSingleton().PostEvent(failEvent);
                    }
                    else
                    {
                        mPersistenLogicMember.mPiPeiChengGongShiJian = 45;
                        mPersistenLogicMember.mOpenType = OpenType.none;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.isMatching = false;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = null;
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().GengXinWenZi();

                    }
                                     

                    // Runs in both branches; the holder is null afterwards, and nothing later in
                    // this Update reads it.
                    Close();
                    // Both callbacks only hide the message box.
                    Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100302u, "Code.txt"),
                                                                                     StrTable.getStr(100344u, "Code.txt"),
                                                                                     "",
                                                                                     StrTable.getStr(100176u, "Code.txt"),
                                                                                     (UI2DBase self) =>
                                                                                     {
                                                                                         Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                                     },
                                                                                     (UI2DBase self) =>
                                                                                     {
                                                                                         Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                                     });

                    
                }


            }
        }

        // 切换玩法状态
        private void WanFaZhongOnclick(GameObject go)
        {
            // Setting PiPeiChengGong here means the scene-change handler reopens the
            // PiPeiChengGong panel when the main city loads.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.isMatching = false;
            mPersistenLogicMember.mOpenType = OpenType.PiPeiChengGong;


            // How the region is left depends on its type: most send the back-to-main-city request,
            // some first end a local controller or clean up, SHI_LIAN sends its own message and
            // the grouped types below send nothing.
            ERegionType regionType = Region.getRegionType(PlayState.regionResId);
            switch (regionType)
            {
                case ERegionType.ERT_ARENA:
                    // 手动离开战斗
                    PlayState state = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                    if (state != null)
                    {
                        ArenaController arenaController = state.BattleController as ArenaController;
                        if (arenaController != null)
                        {
                            arenaController.ExitGame();
                        }
                    }

                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
                    break;
                case ERegionType.ERT_RealTime_QIE_CUO:
                    // 手动离开战斗
                    PlayState stateForQieCuo = Singleton<GameStateManager>.GetSingleton().CurrentState as PlayState;
                    if (stateForQieCuo != null)
                    {
                        QieCuoController qieCuoController = stateForQieCuo.BattleController as QieCuoController;
                        if (qieCuoController != null)
                        {
                            qieCuoController.ExitGame();
                        }
                    }

                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
                    break;

                case ERegionType.ERT_PAOKU:
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);                    
                    break;

                case ERegionType.ERT_FB:
                	// Regions that IsRT_TEAMFB accepts send a CMsgBackToMainRegion with isComplete
                	// false and clear MultiPlayerHouseUI's mBackComplete; other ERT_FB regions
                	// send no body.
                	if (Singleton<RelicCfgManager>.GetSingleton().IsRT_TEAMFB((int)PlayState.regionResId))
                	{
                		Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().mPersistenLogicMember.mBackComplete = false;
                		NetProto.CMsgBackToMainRegion backMsg = new NetProto.CMsgBackToMainRegion();
                		backMsg.isComplete = false;
                		Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, backMsg, ENetSession.ENS_C2S);                    
		            }
		            else{
		                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);                    
		            }
                    break;

                case ERegionType.ERT_DAZHUANG:
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);                    
                    break;

                case ERegionType.ERT_ZHAOCHA:
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);                    
                    break;

                case ERegionType.ETR_OUTDOOR:
                    // Each goods entry's model object and mCaiJi object are destroyed before the
                    // list is cleared, since clearing the list only drops the references.
                    for (int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
                    {
                        // 放 goods.cs 析构
                        if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel != null)
                        {
                            GameObject.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mModel.mGameObject);
                        }
                        if (Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi != null)
                        {
                            GameObject.DestroyImmediate(Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].mCaiJi);
                        }
                    }
                    Singleton<SceneGoodsManager>.GetSingleton().allGoods.Clear();

                    // EN_STOP_MAINAIHEART is posted before the back-to-main-city request is sent.
                    Event steEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_STOP_MAINAIHEART);
                    Singleton<EventManager>.GetSingleton().PostEvent(steEvt);
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
                    break;

                case ERegionType.ETR_DuoQi:
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestBackMainCity, null, ENetSession.ENS_C2S);
                    break;

                case ERegionType.ETR_SHI_LIAN:
                    // 试炼离开战斗特殊处理
                    NetProto.MsgActProtos msg = new NetProto.MsgActProtos();
                    msg.act_type = NetProto.eActType.AT_SHI_LIAN;

                    msg.shi_lian = new NetProto.MsgShiLianClientProto();
                    msg.shi_lian.level_id = ShiLianMainUI.Instance().mPersistenLogicMember.mCurChallengeLevel;
                    msg.shi_lian.shi_lian_result = new NetProto.MsgShiLianResult();
                    msg.shi_lian.shi_lian_result.is_exit = true;

                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_C2SMsgActProto, msg, ENetSession.ENS_C2S);

                    break;

                // For these region types only the flags set at the top of the method change.
                case ERegionType.ERT_TeamFB:
                case ERegionType.ERT_SHAMO:
                case ERegionType.ERT_XUKONG:
                case ERegionType.ERT_YINDU:
                case ERegionType.ERT_HUANGYE:
                case ERegionType.ETR_ORE_FIGHT:

                    break;

                default:
                    break;
            }
        }

        // 取消匹配
        private void OnClickClose(GameObject go)
        {

            // The active panel picks the action: DaTing sends a cancel request, PiPeiChengGong
            // sends a refuse request, and anything else just closes the window with no request.
            if (mUI2DBase.GameObject.transform.FindChild(mDaTing).gameObject.activeSelf)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100302u, "Code.txt"),
                                                                        StrTable.getStr(100345u, "Code.txt"),
                                                                        "",
                                                                        StrTable.getStr(100096u, "Code.txt"),
                                                                        StrTable.getStr(100176u, "Code.txt"),
                                                                        (UI2DBase self) =>
                                                                        {
                                                                            // Cancelling the box leaves everything as it was.
                                                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                        },
                                                                        (UI2DBase self) =>
                                                                        {
                                                                            // 匹配解除
                                                                            mPersistenLogicMember.isJuJueEnter = true;
                                                                            // isJuJueEnter, set just above, makes the server's
                                                                            // refuse reply take the full-reset branch of
                                                                            // RequestTeamOpt_Ret.
                                                                            NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                                                                            msg.opt = 17;
                                                                            msg.teamtype = 2;
                                                                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
                                                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                            Close();
                                                                            // With none, a later scene change no longer reopens
                                                                            // the window.
                                                                            mPersistenLogicMember.mOpenType = OpenType.none;
                                                                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().GengXinWenZi();
                                                                        },
                                                                        (UI2DBase self) =>
                                                                        {
                                                                            // The third callback also only hides the box.
                                                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                        });

            }
            else if (mUI2DBase.GameObject.transform.FindChild(mPiPeiChengGong).gameObject.activeSelf)
            {
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100302u, "Code.txt"),
                                                                        StrTable.getStr(100346u, "Code.txt"),
                                                                        "",
                                                                        StrTable.getStr(100096u, "Code.txt"),
                                                                        StrTable.getStr(100176u, "Code.txt"),
                                                                        (UI2DBase self) =>
                                                                        {
                                                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                        },
                                                                        (UI2DBase self) =>
                                                                        {
                                                                            // 不进行战斗
                                                                            mPersistenLogicMember.isJuJueEnter = true;
                                                                            // Echoes the exParam of the stored ready message, so
                                                                            // mTeamInfo must have been set by
                                                                            // TO_BATTLETEAMREADY.
                                                                            NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                                                                            msg.opt = 21;
                                                                            msg.teamtype = 2;
                                                                            msg.exparam = mPersistenLogicMember.mTeamInfo.exParam;
                                                                            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);
                                                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                            // Phase and timers are reset at once, and
                                                                            // BattlefieldMatchUI's flags below, without waiting
                                                                            // for the refuse reply.
                                                                            mPersistenLogicMember.mPiPeiChengGongShiJian = 45;
                                                                            mPersistenLogicMember.mOpenType = OpenType.none;
                                                                            mPersistenLogicMember.mPiPeiShiJian = 0;
                                                                            Close();

                                                                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.isMatching = false;
                                                                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = null;
                                                                        },
                                                                        (UI2DBase self) =>
                                                                        {
                                                                            Singleton<MsgBox>.GetSingleton().Hide(self);
                                                                        });

            }
            else
            {
                // No request is sent and mOpenType is kept, so a later scene change or open event
                // can reopen the window.
                Close();
            }
        }

        // 同意进入点击
        private void TongYiEnter(GameObject go)
        {
            // Set before sending, so if the deadline passes Update puts the window back into
            // StarPiPei rather than ending the phase.
            mPersistenLogicMember.isTongYiEnter = true;
            NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
            msg.opt = 20;
            msg.teamtype = 2;
            msg.exparam = mPersistenLogicMember.mTeamInfo.exParam;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg, ENetSession.ENS_C2S);

            // Hiding both buttons stops a second press and a refuse after this request.
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCloseChengGong).gameObject.SetActive(false);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mQueDing).gameObject.SetActive(false);
        }

        //刷新当前同意战斗的人数
        void refreshRenShu(int count)
        {
            // No count is stored while closed, so a reopened window shows the prefab's slots until
            // the next update arrives.
            if (mState != UIModulesState.open)
            {
                return;
            }

            // Example: count 3 gives slots 1 to 3 the first icon with their labels hidden, and
            // slots 4 to 10 the other icon with labels shown; count 0 resets all ten.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mRenShu).text = count.ToString();
            // 置亮显示同意战斗的人
            for (int index = 1; index <= count; ++index)
            {
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mXiaoRen + "/" + index.ToString()),
                    "JiChuTuBiao5",
                    "5V5_jiuxu");

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXiaoRen + "/" + index.ToString() + "/Label").gameObject.SetActive(false);
            }

            // Together the two loops cover slots 1 to 10 for any count from 0 to 10.
            for (int index = count + 1; index <= 10; ++index)
            {
                CommonUtils.SetIcon(mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mXiaoRen + "/" + index.ToString()),
                    "JiChuTuBiao",
                    "TY_shuxingkuang");

                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXiaoRen + "/" + index.ToString() + "/Label").gameObject.SetActive(true);
            }
        }

        /// <summary>
        /// Resets phase and timers; chonglian true marks a reconnect, which returns at once outside
        /// the main city.
        /// </summary>
        public void EnterDuoqi(bool chonglian = false)
        {
            if ((Region.getCurRegionType() != ERegionType.ERT_MainCity) && (chonglian == true))
            {
                return;
            }
            // Resets phase, timers, team info and isTongYiEnter; the deadline is cleared by the
            // next TO_BATTLETEAMREADY.
            mPersistenLogicMember.mOpenType = OpenType.none;

            mPersistenLogicMember.mYuJiPiPeiShiJian = 0f;
            mPersistenLogicMember.mPiPeiShiJian = 0;
            mPersistenLogicMember.mPiPeiChengGongShiJian = 45f;

            mPersistenLogicMember.mTeamInfo = null;

            mPersistenLogicMember.isTongYiEnter = false;

            // On reconnect, TopUI's ReturnToWhat runs only if this window was open; without a
            // reconnect BattlefieldMatchUI is closed instead.
            if (chonglian)
            {
                // 断线重连
                if (mState == UIModulesState.open)
                {
                    // 异常匹配
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().ReturnToWhat(StrTable.getStr(100300u, "Code.txt"));
                }
            }
            else
            {
                // 闯关匹配
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().Close();
            }




            // Close does nothing if already closed; BattlefieldMatchUI's flags are cleared in both
            // cases.
            Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.isMatching = false;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.mMsgOneTeamInfo = null;
        }
    }
}
