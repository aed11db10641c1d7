/*
 * Drives a screen with two entry buttons, one for a 5V5 mode configured by DuoQiZhanCfg and one
 * for a 3V3 mode configured by XiaGuXianFengCfg, plus a shop button. Init creates the event
 * receiver. Open then builds the 2D UI, fills the award and count labels, and parses each mode's
 * open-time and multiplier-time strings into a fresh NonPersistenLogicMember. While the screen is
 * open, Update re-evaluates those windows every half second to lock or unlock the buttons and show
 * multiplier labels. Close tears this down and drops the per-opening state, and the static
 * IsNeedShowRedPoint repeats the multiplier parsing from scratch so it can run while the screen is
 * closed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// 战场招募界面
    /// </summary>
    class BattlefieldEnterUI : BaseUI
    {
        /// <summary>
        /// mUIName is the prefab name passed to Create2DUI. The other strings are child paths below
        /// the UI root that FindChild resolves. The per-mode ones are joined to a button path, so
        /// m5V5EnterBtn + "/" + mLockDesc becomes "5V5Enter/Suo/Label".
        /// </summary>
        private string mUIName = "BattlefieldEnter";
        private string m5V5EnterBtn = "5V5Enter";
        private string m3V3EnterBtn = "3V3Enter";
        private string m1V1EnterBtn = "1V1Enter";
        private string mAwardTodayCount = "JingCard";
        private string mAwardDesc = "JingCard/Desc";
        private string mAwardHuoBi = "JingCard/HuoBi";
        private string mSurplusTime = "SurplusTime";

        /// <summary>
        /// The active flag of this node also acts as the entry gate. The Update methods switch it
        /// on or off, and both enter handlers refuse entry while it is active.
        /// </summary>
        private string mLockState = "Suo";
        private string mLockDesc = "Suo/Label";

        private string mRewardTime = "RewardTime";
        /// <summary>
        /// Joined under a button path, this gives for example "5V5Enter/RewardTime/NowReward". The
        /// node is shown only while the clock is inside a multiplier window.
        /// </summary>
        private string mRewardNowNode = "RewardTime/NowReward";
        private string mOpend = "Opend";

        private string mRewardGetBtn = "RewardGetBtn";
        public BattlefieldEnterUI()
        {
            
        }

        /// <summary>
        /// Static, so it outlives Close and is shared by both enter handlers. While it is true,
        /// entering with the daily count used up first shows a confirm box. That box's confirm
        /// callback overwrites the flag with the box's toggle state, so toggling once and
        /// confirming stores false and later entries skip the box.
        /// </summary>
        public static bool mCiShuYongWanTiShi = true;
        //非持久逻辑成员
        private class NonPersistenLogicMember
        {
            public MsgOneTeamInfo mMsgOneTeamInfo = null;

            /// <summary>
            /// Seconds accumulated since the last window refresh. Update adds each frame's delta
            /// and resets this to 0 once it reaches 0.5.
            /// </summary>
            public float mUpdateTime = 0.0f;

            //开启时间(多个开启时间时会有多个开启时间点)
            public Dictionary<int, List<DateTime>> dictOpenTimeOf5V5 = new Dictionary<int, List<DateTime>>();

            //奖励倍数时间(多个倍数时间时会有多个倍数时间点)
            public Dictionary<int, List<DateTime>> dictRewardTimeOf5v5 = new Dictionary<int, List<DateTime>>();

            //开启时间(多个开启时间时会有多个开启时间点)
            public Dictionary<int, List<DateTime>> dictOpenTimeOf3V3 = new Dictionary<int, List<DateTime>>();

            //奖励倍数时间(多个倍数时间时会有多个倍数时间点)
            public Dictionary<int, List<DateTime>> dictOpenTimeOf3V3DuoBei = new Dictionary<int, List<DateTime>>();
            //开启周天数
            public List<int> listDuoQiWeekday = new List<int>();

            //倍数周天数
            public List<int> listDuoQiWeekdayOfReward = new List<int>();

            //开启周天数
            public List<int> listXiaGuWeekday = new List<int>();

            //倍数周天数
            public List<int> listXiaGuDuoBeiWeekday = new List<int>();

            /// <summary>
            /// Close calls this just before dropping the instance. Open always builds a new
            /// instance, so the parse methods never meet keys left over from an earlier opening.
            /// </summary>
            public void Destory()
            {
                dictOpenTimeOf5V5.Clear();
                dictRewardTimeOf5v5.Clear();
                dictOpenTimeOf3V3.Clear();
            }
        }
        //持久逻辑成员
        public class PersistenLogicMember
        {

        }
        //非持久逻辑成员
        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        //持久逻辑成员
        public PersistenLogicMember mPersistenLogicMember = null;
        //事件接受器
        private EventReceiver mEventReceiver = null;

        //注册非持久性事件
        private void RegistNonPersistenEvent()
        {
            // Only these two events reach OnEvent. They are registered in Open after the UI exists
            // and removed in Close before mUI2DBase is destroyed, because OnEvent writes to
            // mUI2DBase's labels.
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_BATTLETODAY_COUNT);
            mEventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_BATTLETODAY_PRIZE);
        }

        //注销非持久性事件
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_BATTLETODAY_COUNT);
            mEventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_BATTLETODAY_PRIZE);
        }

        //注册持久性事件
        private void RegistPersistenEvent()
        {
           
        }

        //注销持久性事件
        private void UnRegistPersistenEvent()
        {
           
        }

        /// <summary>
        /// Must run before Open. The receiver created here is the one RegistNonPersistenEvent uses,
        /// and it routes every registered event to OnEvent.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();

			mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

			mState = UIModulesState.init;
        }

        /// <summary>
        /// After UnInit the receiver is null, so Open would throw at RegistNonPersistenEvent until
        /// Init runs again.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        //是否需要显示红点
        public static bool IsNeedShowRedPoint()
        {
            // Static and self-contained: it re-reads both configs into local lists and
            // dictionaries instead of using NonPersistenLogicMember, so it can run while the
            // screen is closed. A mode counts only when today's weekday is in that mode's
            // multiplier-day list and the current time lies inside one of its multiplier windows.
            // For 5V5, rewardDate is the only weekday list read here.
            bool isTodayOpen5v5    = false;       //今天是否开启5v5
            bool isTodayOpen3v3    = false;        //今天是否开启3v3
            bool isTodayReward5v5  = false;      //今天是否有5v5多倍奖励
            bool isTodayReward3v3  = false;      //今天是否有3v3多倍奖励

            // A weekday string is one number, or several numbers joined by '_'. Each is compared
            // with (int)DayOfWeek, where Sunday is 0 and Saturday is 6, so "1_3_5" matches Monday,
            // Wednesday and Friday. Any non-numeric entry makes Convert.ToInt32 throw
            // FormatException.
            string todayType5V5 = Singleton<DuoQiZhanCfg>.GetSingleton().rewardDate;
            List<int> listDuoQiWeekdayOfReward = new List<int>();
            if (todayType5V5.Contains("_"))
            {
                string[] arrayDate = todayType5V5.Split('_');
                foreach (string weekday in arrayDate)
                {
                    int nDate = Convert.ToInt32(weekday);
                    listDuoQiWeekdayOfReward.Add(nDate);
                }
            }
            else
            {
                int nDate = Convert.ToInt32(todayType5V5);
                listDuoQiWeekdayOfReward.Add(nDate);
            }
            // The flag is set only when the current day number is in the parsed list. Otherwise
            // the 5V5 window parsing below is skipped entirely.
            if (listDuoQiWeekdayOfReward.Contains((int)CommonUtils.TimeNow.DayOfWeek))
            {
                isTodayOpen5v5 = true;
            }

            // The 3V3 flag is driven by DuoBeiDate and parsed the same way as the 5V5 list above.
            string todayType3V3 = Singleton<XiaGuXianFengCfg>.GetSingleton().DuoBeiDate;
            List<int> listXiaGuWeekdayOfReward = new List<int>();
            if (todayType3V3.Contains("_"))
            {
                string[] arrayDate = todayType3V3.Split('_');
                foreach (string weekday in arrayDate)
                {
                    int nDate = Convert.ToInt32(weekday);
                    listXiaGuWeekdayOfReward.Add(nDate);
                }
            }
            else
            {
                int nDate = Convert.ToInt32(todayType3V3);
                listXiaGuWeekdayOfReward.Add(nDate);
            }
            if (listXiaGuWeekdayOfReward.Contains((int)CommonUtils.TimeNow.DayOfWeek))
            {
                isTodayOpen3v3 = true;
            }

            //如果今天5v5开启
            if (isTodayOpen5v5)
            {
                //开启5v5奖励时间相关配置
                Dictionary<int, List<DateTime>> dictRewardTimeOf5v5 = new Dictionary<int, List<DateTime>>();
                // A window string has the form "H_M:H_M" for start and end, with several windows
                // joined by '|'. For example, "12_00:13_00|20_00:21_30" gives key 0 = 12:00–13:00
                // and key 1 = 20:00–21:30, both dated today from CommonUtils.TimeNow. A single
                // window without '|' is stored under key 1. If the string lacks '_' or ':',
                // nothing is parsed and the loop below finds no window.
                string time = Singleton<DuoQiZhanCfg>.GetSingleton().rewardTime;
                if (time.Contains("_") && time.Contains(":"))
                {
                    if (time.Contains("|"))
                    {
                        string[] TimeArray = time.Split('|');
                        int arrayLength = TimeArray.Length;
                        for (int i = 0; i < arrayLength; i++)
                        {
                            // A '|' entry without '_' is logged and skipped, which leaves a gap in
                            // the keys. Hour or minute values outside DateTime's ranges make the
                            // constructor throw ArgumentOutOfRangeException.
                            if (!TimeArray[i].Contains("_") || !time.Contains(":"))
                            {
                                Debug.LogError("夺旗战开启时间配置有问题，缺少分割符");
                                continue;
                            }
                            // Split(':') yields [start, end]. Each half is then split on '_' into
                            // [hour, minute], and seconds are fixed at 0.
                            string[] arrayState = TimeArray[i].Split(':');
                            string[] arrayStart = arrayState[0].Split('_');
                            string[] arrayEnd = arrayState[1].Split('_');
                            DateTime dtStart = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayStart[0]), Convert.ToInt32(arrayStart[1]), 0);
                            DateTime dtEnd = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayEnd[0]), Convert.ToInt32(arrayEnd[1]), 0);
                            List<DateTime> window = new List<DateTime>();
                            window.Add(dtStart);
                            window.Add(dtEnd);

                            dictRewardTimeOf5v5.Add(i, window);
                        }
                    }
                    else
                    {
                        string[] arrayState = time.Split(':');
                        string[] arrayStart = arrayState[0].Split('_');
                        string[] arrayEnd = arrayState[1].Split('_');
                        DateTime dtStart = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayStart[0]), Convert.ToInt32(arrayStart[1]), 0);
                        DateTime dtEnd = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayEnd[0]), Convert.ToInt32(arrayEnd[1]), 0);
                        List<DateTime> window = new List<DateTime>();
                        window.Add(dtStart);
                        window.Add(dtEnd);

                        dictRewardTimeOf5v5.Add(1, window);
                    }
                }

                foreach (KeyValuePair<int, List<DateTime>> kvp in dictRewardTimeOf5v5)
                {
                    DateTime rewardTimeStart = kvp.Value[0];
                    DateTime rewardTimeEnd = kvp.Value[1];
                    // Both comparisons are inclusive, so the window covers start <= now <= end.
                    // With 20:00–21:30, the time 21:30:00 still matches but 21:30:01 does not. An
                    // end earlier than its start, such as 23_00:01_00, matches no time at all.
                    if ((CommonUtils.TimeNow - rewardTimeStart >= TimeSpan.Zero) && (CommonUtils.TimeNow - rewardTimeEnd <= TimeSpan.Zero))
                    {
                        isTodayReward5v5 = true;
                        break;
                    }
                }
            }

            //如果今天3v3开启
            if (isTodayOpen3v3)
            {
                // Same parsing as the 5V5 block, but from DuoBeiTime. It runs only on days that
                // passed the DuoBeiDate test above.
                Dictionary<int, List<DateTime>> dictOpenTimeOf3V3DuoBei = new Dictionary<int, List<DateTime>>();
                string timeDuo = Singleton<XiaGuXianFengCfg>.GetSingleton().DuoBeiTime;
                if (timeDuo.Contains("_") && timeDuo.Contains(":"))
                {
                    if (timeDuo.Contains("|"))
                    {
                        string[] TimeArray = timeDuo.Split('|');
                        int arrayLength = TimeArray.Length;
                        for (int i = 0; i < arrayLength; i++)
                        {
                            if (!TimeArray[i].Contains("_") || !timeDuo.Contains(":"))
                            {
                                Debug.LogError("夺旗战开启时间配置有问题，缺少分割符");
                                continue;
                            }
                            string[] arrayState = TimeArray[i].Split(':');
                            string[] arrayStart = arrayState[0].Split('_');
                            string[] arrayEnd = arrayState[1].Split('_');
                            DateTime dtStart = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayStart[0]), Convert.ToInt32(arrayStart[1]), 0);
                            DateTime dtEnd = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayEnd[0]), Convert.ToInt32(arrayEnd[1]), 0);

                            List<DateTime> window = new List<DateTime>();
                            window.Add(dtStart);
                            window.Add(dtEnd);

                            dictOpenTimeOf3V3DuoBei.Add(i, window);
                        }
                    }
                    else
                    {
                        string[] arrayState = timeDuo.Split(':');
                        string[] arrayStart = arrayState[0].Split('_');
                        string[] arrayEnd = arrayState[1].Split('_');
                        DateTime dtStart = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayStart[0]), Convert.ToInt32(arrayStart[1]), 0);
                        DateTime dtEnd = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayEnd[0]), Convert.ToInt32(arrayEnd[1]), 0);

                        List<DateTime> window = new List<DateTime>();
                        window.Add(dtStart);
                        window.Add(dtEnd);

                        dictOpenTimeOf3V3DuoBei.Add(1, window);
                    }
                }

                foreach (KeyValuePair<int, List<DateTime>> kvp in dictOpenTimeOf3V3DuoBei)
                {
                    DateTime DuoBeiTimeStart = kvp.Value[0];
                    DateTime DuoBeiTimeEnd = kvp.Value[1];
                    if ((CommonUtils.TimeNow - DuoBeiTimeStart >= TimeSpan.Zero) && (CommonUtils.TimeNow - DuoBeiTimeEnd <= TimeSpan.Zero))
                    {
                        isTodayReward3v3 = true;
                        break;
                    }
                }
            }
            // Checks opening condition 24 with the five-argument ReachCondition overload. The
            // enter handlers check the same id with a three-argument call.
            OpeningCondition oc = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(24);
            // This is the number of daily entries left. With a cap of 5 and 5 joins it is 0, and
            // the method returns false whatever the windows say.
            int todayRewardCount = Singleton<BattlefieldPublicCfg>.GetSingleton().dailyCanGetCount - PlayState.mainPlayer.Attribute.mTodayBattlefieldJoinTime;
            if (CommonUtils.ReachCondition(oc.gKCondition, oc.levelCondition, oc.arenaStage, oc.victoryCount, true) && todayRewardCount > 0)
            {
                // True when at least one mode is on a multiplier day and the clock is inside one
                // of its windows.
                if ((isTodayOpen5v5 && isTodayReward5v5) || (isTodayOpen3v3 && isTodayReward3v3))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                return false;
            }
        }

        //打开界面
        public void Open()
        {
            // Prevents a second Open while already open. Everything below assumes mUI2DBase and
            // the member are created exactly once per opening.
            if (mState == UIModulesState.open)
            {
                return;
            }

            //初始化非持久性数据
            mNonPersistenLogicMember = new NonPersistenLogicMember();

            //初始化UI
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000);
            // The UI must exist before any FindChild below; every label and node lookup in this
            // class goes through mUI2DBase.GameObject.
            mUI2DBase.Show("");

            // Hides every other 2D UI except this one. Close undoes this with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });

            //注册按钮事件
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, m5V5EnterBtn).gameObject, UIButtonDelayMgr.ButtonEvent.OnPress, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnEnter5V5Battle) });
            // The two enter buttons fire on press and the shop button on click, all bound through
            // UIButtonDelayMgr with this module as owner.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, m3V3EnterBtn).gameObject, UIButtonDelayMgr.ButtonEvent.OnPress, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnEnter3V3Battle) });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mRewardGetBtn).gameObject, UIButtonDelayMgr.ButtonEvent.OnClick, new UIEventListener.VoidDelegate[] { new UIEventListener.VoidDelegate(OnClickRewardGet) });

            // awardType selects where the award name and icon come from. Type 2 looks up
            // awardOriName as a goods config. Type 3 parses it as an integer currency id and maps
            // it through HuoBiListMgr. Any other value leaves both widgets as the prefab has them.
            if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 2)
            {
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Singleton<BattlefieldPublicCfg>.GetSingleton().awardOriName);

                // Format string 100299 receives the display name as its only argument. The type 3
                // branch below uses the same format with the currency name.
                mUI2DBase.GameObject.transform.FindChild(mAwardDesc).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100299u, "Code.txt"), cfg.mDisplayName);
                CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mAwardHuoBi).GetComponent<UISprite>(), cfg.mIconAtlasName, cfg.mIconSpriteName);
            }
            else if (Singleton<BattlefieldPublicCfg>.GetSingleton().awardType == 3)
            {
                // Convert.ToInt32 throws FormatException if awardOriName is not numeric for this
                // award type.
                PublicEnum.MoneyType type = Singleton<HuoBiListMgr>.GetSingleton().GetTypeByID(Convert.ToInt32(Singleton<BattlefieldPublicCfg>.GetSingleton().awardOriName));

                HuoBiList huoBiInfo = Singleton<HuoBiListMgr>.GetSingleton().GetInfo(type);

                mUI2DBase.GameObject.transform.FindChild(mAwardDesc).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100299u, "Code.txt"), huoBiInfo.StrName);
                CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mAwardHuoBi).GetComponent<UISprite>(), huoBiInfo.mIconAtlasName, huoBiInfo.mIconSpriteName);
            }
            // NGUI color markup: [FFFF00] colors the weekly prize count yellow and [-] ends the
            // color, giving for example "[FFFF00]3[-] / 10". OnEvent rebuilds this label the same
            // way on EN_MAINPLAYER_BATTLETODAY_PRIZE.
            mUI2DBase.GameObject.transform.FindChild(mAwardTodayCount).GetComponent<UILabel>().text = string.Format("[FFFF00]{0}[-] / {1}", PlayState.mainPlayer.Attribute.mWeekGetBattlePrizeNum, Singleton<BattlefieldPublicCfg>.GetSingleton().everyWeekCanGetCount);

            // Remaining daily entries, clamped at 0, drawn red when 0 and green otherwise. A cap
            // of 5 with 7 joins gives -2, which clamps to 0 and shows "[ff0000]0/5". With 2 joins
            // it shows "[7dff01]3/5".
            int surplus = Singleton<BattlefieldPublicCfg>.GetSingleton().dailyCanGetCount - PlayState.mainPlayer.Attribute.mTodayBattlefieldJoinTime;
            surplus = surplus > 0 ? surplus : 0;
            string surplusColor = surplus == 0 ? "[ff0000]" : "[7dff01]";
            mUI2DBase.GameObject.transform.FindChild(mSurplusTime).GetComponent<UILabel>().text = string.Format("{0}{1}/{2}", surplusColor, surplus, Singleton<BattlefieldPublicCfg>.GetSingleton().dailyCanGetCount);


            // The member Update reads was created above, so it is already in place when
            // RegistUpdate starts the per-frame calls.
            mState = UIModulesState.open;

            //注册更新
            RegistUpdate();

            TopUI top = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>();
            // Routes the top bar's back action to CloseOnClick and lists the currencies shown
            // while this screen is up. Close unregisters it.
            top.RegisterBackEvent(new UIEventListener.VoidDelegate(CloseOnClick), StrTable.getStr(100300u, "Code.txt"), new List<PublicEnum.MoneyType>() { PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_BattlePrize, PublicEnum.MoneyType.MT_JinBi });

            // Parses both modes' configs into the member and paints the lock and multiplier nodes
            // right away, so the first view does not wait for the 0.5 s Update tick.
            OnJudgeEnterState();

            OnJudgeEnterStateXiaGu();
            
            // The shop red point is attached to the shop button's TiShi child and detached again
            // in Close.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<BattlefieldShopRedPoint>().RegisterGameObject(mUI2DBase.GameObject.transform.FindChild("RewardGetBtn/TiShi").gameObject);

            // Registered last, after every label OnEvent touches has been created and filled.
            RegistNonPersistenEvent();

            OpenPost();
        }

        /// <summary>
        /// Does nothing unless the screen is open. Update is unregistered before the member is
        /// nulled because Update reads the member without a check. Events are removed before
        /// mUI2DBase is destroyed because OnEvent writes to its labels.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                //注销更新
                UnRegistUpdate();
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                UnRegistNonPersistenEvent();

                // After this the member is gone, so nothing in this class that touches
                // mNonPersistenLogicMember may run until the next Open.
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                //关闭顶栏按钮
                Singleton<RedPointSystem>.GetSingleton().GetRedPoint<BattlefieldShopRedPoint>().UnRegisterGameObject();
                // The top-bar back event and shop red point are released after the UI is
                // destroyed. The state becomes close before ClosePost runs.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                mState = UIModulesState.close;

                ClosePost("");
            }
        }

        //逻辑处理函数
        bool OnEvent(Event evt)
        {
            // Both cases repeat the label formulas from Open so the counts stay current while the
            // screen is up. The method returns false in every case.
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                // Recomputes the clamped remaining daily count and its red or green color exactly
                // as Open does.
                case EEventName.EN_MAINPLAYER_BATTLETODAY_COUNT:
                    {
                        int surplus = Singleton<BattlefieldPublicCfg>.GetSingleton().dailyCanGetCount - PlayState.mainPlayer.Attribute.mTodayBattlefieldJoinTime;
                        surplus = surplus > 0 ? surplus : 0;
                        string surplusColor = surplus == 0 ? "[ff0000]" : "[7dff01]";
                        mUI2DBase.GameObject.transform.FindChild(mSurplusTime).GetComponent<UILabel>().text = string.Format("{0}{1}/{2}", surplusColor, surplus, Singleton<BattlefieldPublicCfg>.GetSingleton().dailyCanGetCount);
                        break;
                    }
                // Rewrites the weekly prize label with the same markup as Open.
                case EEventName.EN_MAINPLAYER_BATTLETODAY_PRIZE:
                    {
                        mUI2DBase.GameObject.transform.FindChild(mAwardTodayCount).GetComponent<UILabel>().text = string.Format("[FFFF00]{0}[-] / {1}", PlayState.mainPlayer.Attribute.mWeekGetBattlePrizeNum, Singleton<BattlefieldPublicCfg>.GetSingleton().everyWeekCanGetCount);
                        break;
                    }
            }

            return false;
        }

        //事件函数
        public override void Update(float deltaTime)
        {
            // Throttles the four window refreshes to once every 0.5 s. With 0.2 s frames the sum
            // reaches 0.6 on the third frame, the refresh runs, and the counter resets to 0,
            // dropping the extra 0.1 s.
            mNonPersistenLogicMember.mUpdateTime += deltaTime;
            if (mNonPersistenLogicMember.mUpdateTime >= 0.5f)
            {
                UpdateDuoQiOpenTime();
                UpdateDuoQiRewardTime();
                UpdateXiaGuOpenTime();
                UpdateXiaGuDuoBeiTime();
                
                mNonPersistenLogicMember.mUpdateTime = 0.0f;
            }
        }
        /// <summary>
        /// Handles a 5V5 entry press through checks taken in order. First the lock node blocks
        /// entry with a short prompt. Next, opening condition 24 must be met or absent. Then a
        /// non-default open type on XiaGuXianFengWaitingUI leads to a team confirm box instead.
        /// Last, the daily count decides whether a warning box comes before BattlefieldMatchUI
        /// opens.
        /// </summary>
        void OnEnter5V5Battle(GameObject go)
        {
            OpeningCondition oc = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(24);
            // The lock node's activeSelf reflects the last refresh by UpdateDuoQiOpenTime, which
            // turns it on outside open windows and on days with no 5V5.
            if (mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mLockState).gameObject.activeSelf)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100301u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }
            // A null condition lets the player through. A non-null one checks only gKCondition and
            // levelCondition, with 0 as the third argument. If the check fails, the handler ends
            // without any prompt.
            if ((oc != null && CommonUtils.ReachCondition(oc.gKCondition, oc.levelCondition, 0)) || oc == null)
            {
                //如果在小队中，参加战场会自动解除小队
                XiaGuXianFengWaitingUI xiaguUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>();
                // Any open type on the waiting UI's persistent member other than the enum default
                // triggers the confirm box. The handler then returns, so the match UI is not
                // opened in this call.
                if (xiaguUI.mPersistenLogicMember.mOpenType != default(XiaGuXianFengWaitingUI.OpenType))
                {
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100302u, "Code.txt"), StrTable.getStr(100303u, "Code.txt"), "", StrTable.getStr(100304u, "Code.txt"), StrTable.getStr(100305u, "Code.txt"),
                        (UI2DBase self) =>
                        {
                            NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                            msg.opt = 2;
                            msg.teamtype = 3;
                            // The first callback sends MsgTeamOpt with opt 2 and teamtype 3 and
                            // hides the box. The other two callbacks only hide it.
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                            (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            });
                    return;
                }

                // Reached only when the team check passed. At or above the daily cap the player
                // may still enter, and the static flag decides whether a warning comes first.
                if (PlayState.mainPlayer.Attribute.mTodayBattlefieldJoinTime >= Singleton<BattlefieldPublicCfg>.GetSingleton().dailyCanGetCount)
                {
                    if (mCiShuYongWanTiShi)
                    {
                        // The delegates below capture isToday, so the toggle callback and the
                        // confirm callback share one variable. It starts true, each toggle flips
                        // it, and confirm copies its final value into mCiShuYongWanTiShi.
                        bool isToday = true;
                        //dayliy count more
                        Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100302u, "Code.txt"), StrTable.getStr(100306u, "Code.txt"), " ", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"),
                        delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            mCiShuYongWanTiShi = isToday;
                            // Close runs before the match UI opens, so this screen's UI and member
                            // are gone by then. The other two open paths below open the match UI
                            // without closing this screen.
                            Close();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().Open();
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            // Flips the shared flag each time the box's toggle fires, so an even
                            // number of toggles leaves it true.
                            if (isToday)
                            {
                                isToday = false;
                            }
                            else
                            {
                                isToday = true;
                            }
                        }, false, null);
                    }
                    else
                    {
                        
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().Open();
                    }
                }
                else
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().Open();
                }
            }
        }
        /// <summary>
        /// Mirrors OnEnter5V5Battle for the 3V3 button, with roles swapped. The team check reads
        /// BattlefieldMatchUI's mMsgOneTeamInfo, the team operation uses teamtype 2, and every
        /// successful path opens XiaGuXianFengMatchUI.
        /// </summary>
        void OnEnter3V3Battle(GameObject go)
        {
            OpeningCondition oc = Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(24);
            // Gated by the 3V3 lock node, which UpdateXiaGuOpenTime maintains.
            if (mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mLockState).gameObject.activeSelf)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100301u, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }
            if ((oc != null && CommonUtils.ReachCondition(oc.gKCondition, oc.levelCondition, 0)) || oc == null)
            {
                //如果在小队中，参加战场会自动解除小队
                BattlefieldMatchUI battleUI = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>();
                // Any non-null team info on BattlefieldMatchUI's persistent member triggers the
                // confirm box and ends the handler.
                if (battleUI.mPersistenLogicMember.mMsgOneTeamInfo != null)
                {
                    Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100302u, "Code.txt"), StrTable.getStr(100307u, "Code.txt"), "", StrTable.getStr(100304u, "Code.txt"), StrTable.getStr(100305u, "Code.txt"),
                        (UI2DBase self) =>
                        {
                            NetProto.MsgTeamOpt msg = new NetProto.MsgTeamOpt();
                            msg.opt = 2;
                            // Same request shape as the 5V5 path except teamtype is 2.
                            msg.teamtype = 2;
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestTeamOpt, msg);
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                            (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, (UI2DBase self) =>
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            });
                    return;
                }

                if (PlayState.mainPlayer.Attribute.mTodayBattlefieldJoinTime >= Singleton<BattlefieldPublicCfg>.GetSingleton().dailyCanGetCount)
                {
                    if (mCiShuYongWanTiShi)
                    {
                        bool isToday = true;
                        //dayliy count more
                        Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCun(StrTable.getStr(100302u, "Code.txt"), StrTable.getStr(100306u, "Code.txt"), " ", StrTable.getStr(100096u, "Code.txt"), StrTable.getStr(100176u, "Code.txt"),
                        delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            // Stores the toggle result in the shared static flag, so a choice made
                            // here also affects the 5V5 button.
                            mCiShuYongWanTiShi = isToday;
                            Close();
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Open();
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }, delegate(UI2DBase self)
                        {
                            if (isToday)
                            {
                                isToday = false;
                            }
                            else
                            {
                                isToday = true;
                            }
                        }, false, null);
                    }
                    else
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Open();
                    }
                }
                else
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().Open();
                }
            }
        }
        /// <summary>
        /// Shows a short prompt and enters no match.
        /// </summary>
        void OnEnter1V1Battle(GameObject go)
        {
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt.AddParam("MSG", StrTable.getStr(100308u, "Code.txt"));
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }

        void OnClickRewardGet(GameObject go)
        {
            // Opens the shared shop UI with the battle shop type.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().Open(NetProto.EShopType.EST_BATTLE);
        }

        void CloseOnClick(GameObject go)
        {
            Close();
        }
        //队伍操作返回
        public void RequestTeamOpt_Ret(MsgOneTeamInfo msg)
        {
            // Handles team-operation results only while this screen is open. Invite OK and invite
            // refused each show a one-button box, and the refusal formats teamid into its text.
            // TO_CLEAR closes the screen, and other operations are ignored.
            if (mState == UIModulesState.open)
            {
                PublicEnum.TeamOpt opt = (PublicEnum.TeamOpt)msg.Opt;
                switch (opt)
                {
                    case PublicEnum.TeamOpt.TO_Invite_OK:
                        {
                            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026u, "Code.txt"), string.Format(StrTable.getStr(100309u, "Code.txt")), "", StrTable.getStr(100028u, "Code.txt"), delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            });
                            break;
                        }
                    case PublicEnum.TeamOpt.TO_Invite_Refuse:
                        {
                            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026u, "Code.txt"), string.Format(StrTable.getStr(100310u, "Code.txt"), msg.teamid), "", StrTable.getStr(100028u, "Code.txt"), delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            }, delegate(UI2DBase self)
                            {
                                Singleton<MsgBox>.GetSingleton().Hide(self);
                            });
                            break;
                        }
                    case PublicEnum.TeamOpt.TO_CLEAR:
                        {
                            // Closing here runs the full Close teardown, including RestoreHideAll
                            // and the event unregistration.
                            Close();
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Fills the member's 5V5 collections from DuoQiZhanCfg: kaifangTime into
        /// dictOpenTimeOf5V5, kaifangDate into listDuoQiWeekday, rewardTime into
        /// dictRewardTimeOf5v5 and rewardDate into listDuoQiWeekdayOfReward. The formats match
        /// IsNeedShowRedPoint. The DateTimes carry the date of the moment the screen opened and are
        /// not rebuilt by Update, so windows keep that date while the screen stays open.
        /// </summary>
        void OnJudgeEnterState()
        {
            //开启时间相关配置
            string kaifangTime = Singleton<DuoQiZhanCfg>.GetSingleton().kaifangTime;
            if (kaifangTime.Contains("_") && kaifangTime.Contains(":"))
            {
                if (kaifangTime.Contains("|"))
                {
                    string[] TimeArray = kaifangTime.Split('|');
                    int arrayLength = TimeArray.Length;
                    for (int i = 0; i < arrayLength; i++)
                    {
                        // Malformed '|' entries are logged and skipped. The remaining entries keep
                        // their original index as key.
                        if (!TimeArray[i].Contains("_") || !kaifangTime.Contains(":"))
                        {
                            Debug.LogError("夺旗战开启时间配置有问题，缺少分割符");
                            continue;
                        }
                        string[] arrayState = TimeArray[i].Split(':');
                        string[] arrayStart = arrayState[0].Split('_');
                        string[] arrayEnd = arrayState[1].Split('_');
                        DateTime dtStart = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayStart[0]), Convert.ToInt32(arrayStart[1]), 0);
                        DateTime dtEnd = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayEnd[0]), Convert.ToInt32(arrayEnd[1]), 0);
                        List<DateTime> window = new List<DateTime>();
                        window.Add(dtStart);
                        window.Add(dtEnd);

                        // Dictionary.Add throws on a repeated key. Keys here are the '|' index, so
                        // they are distinct within one call, but calling this method twice on the
                        // same member would throw on the second Add.
                        mNonPersistenLogicMember.dictOpenTimeOf5V5.Add(i, window);
                    }
                }
                else
                {
                    string[] arrayState = kaifangTime.Split(':');
                    string[] arrayStart = arrayState[0].Split('_');
                    string[] arrayEnd = arrayState[1].Split('_');
                    DateTime dtStart = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayStart[0]), Convert.ToInt32(arrayStart[1]), 0);
                    DateTime dtEnd = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayEnd[0]), Convert.ToInt32(arrayEnd[1]), 0);
                    List<DateTime> window = new List<DateTime>();
                    window.Add(dtStart);
                    window.Add(dtEnd);

                    // A single window goes under key 1, while a '|' list starts at key 0. The
                    // readers only enumerate these dictionaries, so the key values themselves are
                    // never used.
                    mNonPersistenLogicMember.dictOpenTimeOf5V5.Add(1, window);
                }
            }

            string kaifangDate = Singleton<DuoQiZhanCfg>.GetSingleton().kaifangDate;
            List<int> listDuoQiWeekday = new List<int>();
            if (kaifangDate.Contains("_"))
            {
                string[] arrayDate = kaifangDate.Split('_');
                foreach (string weekday in arrayDate)
                {
                    int nDate = Convert.ToInt32(weekday);
                    listDuoQiWeekday.Add(nDate);
                }
            }
            else
            {
                int nDate = Convert.ToInt32(kaifangDate);
                listDuoQiWeekday.Add(nDate);
            }
            // Replaces the member's list rather than appending to it. Parsing always yields at
            // least one entry.
            mNonPersistenLogicMember.listDuoQiWeekday = listDuoQiWeekday;

            //开启5v5奖励时间相关配置
            string time = Singleton<DuoQiZhanCfg>.GetSingleton().rewardTime;
            // Parsed the same way as kaifangTime above, into the multiplier dictionary.
            if (time.Contains("_") && time.Contains(":"))
            {
                if (time.Contains("|"))
                {
                    string[] TimeArray = time.Split('|');
                    int arrayLength = TimeArray.Length;
                    for (int i = 0; i < arrayLength; i++)
                    {
                        if(!TimeArray[i].Contains("_") || !time.Contains(":"))
                        {
                            Debug.LogError("夺旗战开启时间配置有问题，缺少分割符");
                            continue;
                        }
                        string[] arrayState = TimeArray[i].Split(':');
                        string[] arrayStart = arrayState[0].Split('_');
                        string[] arrayEnd = arrayState[1].Split('_');
                        DateTime dtStart = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayStart[0]), Convert.ToInt32(arrayStart[1]), 0);
                        DateTime dtEnd = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayEnd[0]), Convert.ToInt32(arrayEnd[1]), 0);
                        List<DateTime> window = new List<DateTime>();
                        window.Add(dtStart);
                        window.Add(dtEnd);

                        mNonPersistenLogicMember.dictRewardTimeOf5v5.Add(i, window);
                    }
                }
                else
                {
                    string[] arrayState = time.Split(':');
                    string[] arrayStart = arrayState[0].Split('_');
                    string[] arrayEnd = arrayState[1].Split('_');
                    DateTime dtStart = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayStart[0]), Convert.ToInt32(arrayStart[1]), 0);
                    DateTime dtEnd = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayEnd[0]), Convert.ToInt32(arrayEnd[1]), 0);
                    List<DateTime> window = new List<DateTime>();
                    window.Add(dtStart);
                    window.Add(dtEnd);

                    mNonPersistenLogicMember.dictRewardTimeOf5v5.Add(1, window);
                }
            }
            string rewardDate = Singleton<DuoQiZhanCfg>.GetSingleton().rewardDate;
            List<int> listDuoQiWeekdayOfReward = new List<int>();
            if (rewardDate.Contains("_"))
            {
                string[] arrayDate = rewardDate.Split('_');
                foreach (string weekday in arrayDate)
                {
                    int nDate = Convert.ToInt32(weekday);
                    listDuoQiWeekdayOfReward.Add(nDate);
                }
            }
            else
            {
                int nDate = Convert.ToInt32(rewardDate);
                listDuoQiWeekdayOfReward.Add(nDate);
            }
            // After this, both 5V5 weekday lists are non-empty, so the Count == 0 early returns in
            // the Update methods no longer apply.
            mNonPersistenLogicMember.listDuoQiWeekdayOfReward = listDuoQiWeekdayOfReward;

            // Paints the 5V5 lock and multiplier nodes immediately from the data just parsed.
            UpdateDuoQiOpenTime();
            UpdateDuoQiRewardTime();
            
        }

        /// <summary>
        /// 3V3 counterpart, reading XiaGuXianFengCfg: kaifangTime into dictOpenTimeOf3V3,
        /// DuoBeiTime into dictOpenTimeOf3V3DuoBei, kaifangDate into listXiaGuWeekday and
        /// DuoBeiDate into listXiaGuDuoBeiWeekday. The parsing, key and date rules are the same as
        /// in OnJudgeEnterState.
        /// </summary>
        void OnJudgeEnterStateXiaGu()
        {
            //开启时间相关配置
            string kaifangTime = Singleton<XiaGuXianFengCfg>.GetSingleton().kaifangTime;
            if (kaifangTime.Contains("_") && kaifangTime.Contains(":"))
            {
                if (kaifangTime.Contains("|"))
                {
                    string[] TimeArray = kaifangTime.Split('|');
                    int arrayLength = TimeArray.Length;
                    for (int i = 0; i < arrayLength; i++)
                    {
                        if (!TimeArray[i].Contains("_") || !kaifangTime.Contains(":"))
                        {
                            Debug.LogError("峡谷战开启时间配置有问题，缺少分割符");
                            continue;
                        }
                        string[] arrayState = TimeArray[i].Split(':');
                        string[] arrayStart = arrayState[0].Split('_');
                        string[] arrayEnd = arrayState[1].Split('_');
                        DateTime dtStart = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayStart[0]), Convert.ToInt32(arrayStart[1]), 0);
                        DateTime dtEnd = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayEnd[0]), Convert.ToInt32(arrayEnd[1]), 0);
                        List<DateTime> window = new List<DateTime>();
                        window.Add(dtStart);
                        window.Add(dtEnd);

                        mNonPersistenLogicMember.dictOpenTimeOf3V3.Add(i, window);
                    }
                }
                else
                {
                    string[] arrayState = kaifangTime.Split(':');
                    string[] arrayStart = arrayState[0].Split('_');
                    string[] arrayEnd = arrayState[1].Split('_');
                    DateTime dtStart = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayStart[0]), Convert.ToInt32(arrayStart[1]), 0);
                    DateTime dtEnd = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayEnd[0]), Convert.ToInt32(arrayEnd[1]), 0);
                    List<DateTime> window = new List<DateTime>();
                    window.Add(dtStart);
                    window.Add(dtEnd);

                    mNonPersistenLogicMember.dictOpenTimeOf3V3.Add(1, window);
                }
            }

            // Multiplier windows for 3V3, parsed the same way as the open windows above.
            string timeDuo = Singleton<XiaGuXianFengCfg>.GetSingleton().DuoBeiTime;
            if (timeDuo.Contains("_") && timeDuo.Contains(":"))
            {
                if (timeDuo.Contains("|"))
                {
                    string[] TimeArray = timeDuo.Split('|');
                    int arrayLength = TimeArray.Length;
                    for (int i = 0; i < arrayLength; i++)
                    {
                        if(!TimeArray[i].Contains("_") || !timeDuo.Contains(":"))
                        {
                            Debug.LogError("峡谷战多倍时间配置有问题，缺少分割符");
                            continue;
                        }
                        string[] arrayState = TimeArray[i].Split(':');
                        string[] arrayStart = arrayState[0].Split('_');
                        string[] arrayEnd = arrayState[1].Split('_');
                        DateTime dtStart = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayStart[0]), Convert.ToInt32(arrayStart[1]), 0);
                        DateTime dtEnd = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayEnd[0]), Convert.ToInt32(arrayEnd[1]), 0);

                        List<DateTime> window = new List<DateTime>();
                        window.Add(dtStart);
                        window.Add(dtEnd);

                        mNonPersistenLogicMember.dictOpenTimeOf3V3DuoBei.Add(i, window);
                    }
                }
                else
                {
                    string[] arrayState = timeDuo.Split(':');
                    string[] arrayStart = arrayState[0].Split('_');
                    string[] arrayEnd = arrayState[1].Split('_');
                    DateTime dtStart = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayStart[0]), Convert.ToInt32(arrayStart[1]), 0);
                    DateTime dtEnd = new DateTime(CommonUtils.TimeNow.Year, CommonUtils.TimeNow.Month, CommonUtils.TimeNow.Day, Convert.ToInt32(arrayEnd[0]), Convert.ToInt32(arrayEnd[1]), 0);

                    List<DateTime> window = new List<DateTime>();
                    window.Add(dtStart);
                    window.Add(dtEnd);

                    mNonPersistenLogicMember.dictOpenTimeOf3V3DuoBei.Add(1, window);
                }
            }

            string kaifangDate = Singleton<XiaGuXianFengCfg>.GetSingleton().kaifangDate;
            List<int> listXiaGuWeekday = new List<int>();
            if (kaifangDate.Contains("_"))
            {
                string[] arrayDate = kaifangDate.Split('_');
                foreach (string weekday in arrayDate)
                {
                    int nDate = Convert.ToInt32(weekday);
                    listXiaGuWeekday.Add(nDate);
                }
            }
            else
            {
                int nDate = Convert.ToInt32(kaifangDate);
                listXiaGuWeekday.Add(nDate);
            }
            mNonPersistenLogicMember.listXiaGuWeekday = listXiaGuWeekday;

            string rewardDate = Singleton<XiaGuXianFengCfg>.GetSingleton().DuoBeiDate;
            List<int> listXiaGuWeekdayOfReward = new List<int>();
            if (rewardDate.Contains("_"))
            {
                string[] arrayDate = rewardDate.Split('_');
                foreach (string weekday in arrayDate)
                {
                    int nDate = Convert.ToInt32(weekday);
                    listXiaGuWeekdayOfReward.Add(nDate);
                }
            }
            else
            {
                int nDate = Convert.ToInt32(rewardDate);
                listXiaGuWeekdayOfReward.Add(nDate);
            }
            mNonPersistenLogicMember.listXiaGuDuoBeiWeekday = listXiaGuWeekdayOfReward;

            // Paints the 3V3 nodes right away, after both lists and dictionaries are filled.
            UpdateXiaGuOpenTime();
            UpdateXiaGuDuoBeiTime();
        }
        /// <summary>
        /// 更新夺旗战开启时间
        /// </summary>
        void UpdateDuoQiOpenTime()
        {
            // An empty list means the member has not been filled yet, and the button is left as it
            // is.
            if (mNonPersistenLogicMember.listDuoQiWeekday.Count == 0)
            {
                return;
            }
            // Today is an open day when any listed number equals (int)DayOfWeek. The loop does not
            // stop early, which does not change the result.
            bool isTodayOpen = false;
            foreach (int i in mNonPersistenLogicMember.listDuoQiWeekday)
            {
                if (i == (int)CommonUtils.TimeNow.DayOfWeek)
                {
                    isTodayOpen = true;
                }
            }
            bool isTodayOpen5V5 = false;
            string timeStart = "";
            string timeEnd = "";
            if (isTodayOpen)
            {
                // Chooses what to show in three steps. If now is inside a window, the button
                // unlocks. Otherwise the label shows the first window, in enumeration order, whose
                // end is still ahead. If every window has ended, it shows the last one enumerated.
                // With 12:00–13:00 and 20:00–21:00, both 15:00 and 22:00 show 20:00–21:00.
                if (mNonPersistenLogicMember.dictOpenTimeOf5V5.Count != 0)
                {
                    foreach (KeyValuePair<int, List<DateTime>> kvp in mNonPersistenLogicMember.dictOpenTimeOf5V5)
                    {
                        DateTime startTime = kvp.Value[0];
                        DateTime endTime = kvp.Value[1];
                        if ((CommonUtils.TimeNow - startTime >= TimeSpan.Zero) && (CommonUtils.TimeNow - endTime <= TimeSpan.Zero))
                        {
                            isTodayOpen5V5 = true;
                            break;
                        }
                    }
                    if (!isTodayOpen5V5)
                    {
                        foreach (KeyValuePair<int, List<DateTime>> kvp in mNonPersistenLogicMember.dictOpenTimeOf5V5)
                        {
                            // TimeNow - end <= 0 means the window has not ended yet, whether or
                            // not it has started.
                            if (CommonUtils.TimeNow - kvp.Value[1] <= TimeSpan.Zero)
                            {
                                DateTime startTime = kvp.Value[0];
                                DateTime endTime = kvp.Value[1];
                                timeStart = string.Format("{0:D2}:{1:D2}", kvp.Value[0].Hour, kvp.Value[0].Minute);
                                timeEnd = string.Format("{0:D2}:{1:D2}", kvp.Value[1].Hour, kvp.Value[1].Minute);
                                break;
                            }
                        }
                        if (timeStart == "" || timeEnd == "")
                        {
                            // Walking the whole dictionary leaves the last enumerated window in
                            // these locals. The dictionary is non-empty here, so the defaults are
                            // always overwritten.
                            DateTime startTime = default(DateTime);
                            DateTime endTime = default(DateTime);
                            foreach (KeyValuePair<int, List<DateTime>> kvp in mNonPersistenLogicMember.dictOpenTimeOf5V5)
                            {
                                startTime = kvp.Value[0];
                                endTime = kvp.Value[1];
                            }
                            timeStart = string.Format("{0:D2}:{1:D2}", startTime.Hour, startTime.Minute);
                            timeEnd = string.Format("{0:D2}:{1:D2}", endTime.Hour, endTime.Minute);
                        }
                    }
                }

                // When no window was parsed, isTodayOpen5V5 stays false and the lock text is
                // formatted with two empty strings.
                if(!isTodayOpen5V5)
                {
                    mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mLockState).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mOpend).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mLockDesc).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100311u, "Code.txt"), timeStart, timeEnd);
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mLockState).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mOpend).gameObject.SetActive(true);
                }
                // On an open day the button texture is full white whether or not it is locked. On
                // other days it is dimmed to 0.29 grey.
                mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn).GetComponent<UITexture>().color = new Color(1, 1, 1);
            }
            else
            {
                // The off-day lock text lists every configured open day in config order, using
                // names from CommonUtils.GetChineseWeekday joined with '、'.
                string weekdayStr = "";
                for (int i = 0; i < mNonPersistenLogicMember.listDuoQiWeekday.Count; i++)
                {
                    weekdayStr += CommonUtils.GetChineseWeekday(mNonPersistenLogicMember.listDuoQiWeekday[i]);
                    if (i < mNonPersistenLogicMember.listDuoQiWeekday.Count - 1)
                    {
                        weekdayStr += "、";
                    }
                }
                mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mLockState).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mOpend).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mLockDesc).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100312u, "Code.txt"), weekdayStr);
                mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn).GetComponent<UITexture>().color = new Color(0.29f, 0.29f, 0.29f);
            }
        }
        /// <summary>
        /// 更新夺旗战5v5奖励时间
        /// </summary>
        void UpdateDuoQiRewardTime()
        {
            // Drives the 5V5 multiplier nodes. On a multiplier day, RewardTime is shown with a
            // window and the ratio, and NowReward appears only while the clock is inside a window.
            // On other days RewardTime is hidden. Window choice follows the same three-step rule
            // as UpdateDuoQiOpenTime, and a current window's own times are also captured for the
            // label.
            if (mNonPersistenLogicMember.listDuoQiWeekdayOfReward.Count == 0)
            {
                return;
            }
            bool isTodayOpen = false;
            foreach (int i in mNonPersistenLogicMember.listDuoQiWeekdayOfReward)
            {
                if (i == (int)CommonUtils.TimeNow.DayOfWeek)
                {
                    isTodayOpen = true;
                }
            }
            bool isTodayOpen5V5 = false;
            string timeStart = "";
            string timeEnd = "";
            if (isTodayOpen)
            {
                if (mNonPersistenLogicMember.dictRewardTimeOf5v5.Count != 0)
                {
                    foreach (KeyValuePair<int, List<DateTime>> kvp in mNonPersistenLogicMember.dictRewardTimeOf5v5)
                    {
                        DateTime rewardTimeStart = kvp.Value[0];
                        DateTime rewardTimeEnd = kvp.Value[1];
                        if ((CommonUtils.TimeNow - rewardTimeStart >= TimeSpan.Zero) && (CommonUtils.TimeNow - rewardTimeEnd <= TimeSpan.Zero))
                        {
                            isTodayOpen5V5 = true;
                            timeStart = string.Format("{0:D2}:{1:D2}", kvp.Value[0].Hour, kvp.Value[0].Minute);
                            timeEnd = string.Format("{0:D2}:{1:D2}", kvp.Value[1].Hour, kvp.Value[1].Minute);
                            break;
                        }
                    }
                    if (!isTodayOpen5V5)
                    {
                        foreach (KeyValuePair<int, List<DateTime>> kvp in mNonPersistenLogicMember.dictRewardTimeOf5v5)
                        {
                            if (CommonUtils.TimeNow - kvp.Value[1] <= TimeSpan.Zero)
                            {
                                timeStart = string.Format("{0:D2}:{1:D2}", kvp.Value[0].Hour, kvp.Value[0].Minute);
                                timeEnd = string.Format("{0:D2}:{1:D2}", kvp.Value[1].Hour, kvp.Value[1].Minute);
                                break;
                            }
                        }
                        if (timeStart == "" || timeEnd == "")
                        {
                            DateTime startTime = default(DateTime);
                            DateTime endTime = default(DateTime);
                            foreach (KeyValuePair<int, List<DateTime>> kvp in mNonPersistenLogicMember.dictRewardTimeOf5v5)
                            {
                                startTime = kvp.Value[0];
                                endTime = kvp.Value[1];
                            }
                            timeStart = string.Format("{0:D2}:{1:D2}", startTime.Hour, startTime.Minute);
                            timeEnd = string.Format("{0:D2}:{1:D2}", endTime.Hour, endTime.Minute);
                        }
                    }
                }

                
                // The configured ratio divided by 100 feeds both labels, so a value of 200
                // displays as 2.
                float rewardRrdio = Singleton<DuoQiZhanCfg>.GetSingleton().rewardRrdio / 100;

                if(isTodayOpen5V5)
                {
                    mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mRewardNowNode).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mRewardNowNode).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100313u, "Code.txt"), rewardRrdio);
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mRewardNowNode).gameObject.SetActive(false);
                }
                mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mRewardTime).gameObject.SetActive(true);
                // This label is written on every multiplier day, showing the current window or the
                // next or last one chosen above.
                mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mRewardTime).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100314u, "Code.txt"), timeStart, timeEnd, rewardRrdio);
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(m5V5EnterBtn + "/" + mRewardTime).gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 更新峡谷战开启时间
        /// </summary>
        void UpdateXiaGuOpenTime()
        {
            // Same logic as UpdateDuoQiOpenTime, applied to the 3V3 button using listXiaGuWeekday
            // and dictOpenTimeOf3V3.
            if (mNonPersistenLogicMember.listXiaGuWeekday.Count == 0)
            {
                return;
            }
            bool isTodayOpen = false;
            foreach (int i in mNonPersistenLogicMember.listXiaGuWeekday)
            {
                if (i == (int)CommonUtils.TimeNow.DayOfWeek)
                {
                    isTodayOpen = true;
                }
            }
            bool isTodayOpen3V3 = false;
            string timeStart = "";
            string timeEnd = "";
            if (isTodayOpen)
            {
                if (mNonPersistenLogicMember.dictOpenTimeOf3V3.Count != 0)
                {
                    foreach (KeyValuePair<int, List<DateTime>> kvp in mNonPersistenLogicMember.dictOpenTimeOf3V3)
                    {
                        DateTime startTime = kvp.Value[0];
                        DateTime endTime = kvp.Value[1];
                        if ((CommonUtils.TimeNow - startTime >= TimeSpan.Zero) && (CommonUtils.TimeNow - endTime <= TimeSpan.Zero))
                        {
                            isTodayOpen3V3 = true;
                            break;
                        }
                    }
                    if (!isTodayOpen3V3)
                    {
                        foreach (KeyValuePair<int, List<DateTime>> kvp in mNonPersistenLogicMember.dictOpenTimeOf3V3)
                        {
                            if (CommonUtils.TimeNow - kvp.Value[1] <= TimeSpan.Zero)
                            {
                                DateTime startTime = kvp.Value[0];
                                DateTime endTime = kvp.Value[1];
                                timeStart = string.Format("{0:D2}:{1:D2}", kvp.Value[0].Hour, kvp.Value[0].Minute);
                                timeEnd = string.Format("{0:D2}:{1:D2}", kvp.Value[1].Hour, kvp.Value[1].Minute);
                                break;
                            }
                        }
                        if (timeStart == "" || timeEnd == "")
                        {
                            DateTime startTime = default(DateTime);
                            DateTime endTime = default(DateTime);
                            foreach (KeyValuePair<int, List<DateTime>> kvp in mNonPersistenLogicMember.dictOpenTimeOf3V3)
                            {
                                startTime = kvp.Value[0];
                                endTime = kvp.Value[1];
                            }
                            timeStart = string.Format("{0:D2}:{1:D2}", startTime.Hour, startTime.Minute);
                            timeEnd = string.Format("{0:D2}:{1:D2}", endTime.Hour, endTime.Minute);
                        }
                    }
                }

                // Same lock rule as 5V5. The lock text shows the chosen window, or empty strings
                // if no window was parsed.
                if(!isTodayOpen3V3)
                {
                    mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mLockState).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mOpend).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mLockDesc).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100311u, "Code.txt"), timeStart, timeEnd);
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mLockState).gameObject.SetActive(false);
                    mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mOpend).gameObject.SetActive(true);
                }
                mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn).GetComponent<UITexture>().color = new Color(1, 1, 1);
            }
            else
            {
                string weekdayStr = "";
                for (int i = 0; i < mNonPersistenLogicMember.listXiaGuWeekday.Count; i++)
                {
                    weekdayStr += CommonUtils.GetChineseWeekday(mNonPersistenLogicMember.listXiaGuWeekday[i]);
                    if (i < mNonPersistenLogicMember.listXiaGuWeekday.Count - 1)
                    {
                        weekdayStr += "、";
                    }
                }
                mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mLockState).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mOpend).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mLockDesc).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100312u, "Code.txt"), weekdayStr);
                // Dims the 3V3 button on days that are not in listXiaGuWeekday, matching the 5V5
                // colors.
                mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn).GetComponent<UITexture>().color = new Color(0.29f, 0.29f, 0.29f);
            }
        }
        /// <summary>
        /// 更新峡谷战3v3多倍奖励时间
        /// </summary>
        void UpdateXiaGuDuoBeiTime()
        {
            // Handles the 3V3 multiplier display. On a multiplier day it writes the text of both
            // labels and toggles only NowReward, leaving RewardTime's active state unchanged. On
            // other days RewardTime is hidden. Window choice is the same three-step rule used
            // elsewhere.
            if (mNonPersistenLogicMember.listXiaGuDuoBeiWeekday.Count == 0)
            {
                return;
            }
            bool isTodayOpen = false;
            foreach (int i in mNonPersistenLogicMember.listXiaGuDuoBeiWeekday)
            {
                if (i == (int)CommonUtils.TimeNow.DayOfWeek)
                {
                    isTodayOpen = true;
                }
            }
            bool isTodayOpen3V3 = false;
            string timeStart = "";
            string timeEnd = "";
            if (isTodayOpen)
            {
                if (mNonPersistenLogicMember.dictOpenTimeOf3V3DuoBei.Count != 0)
                {
                    foreach (KeyValuePair<int, List<DateTime>> kvp in mNonPersistenLogicMember.dictOpenTimeOf3V3DuoBei)
                    {
                        DateTime rewardTimeStart = kvp.Value[0];
                        DateTime rewardTimeEnd = kvp.Value[1];
                        if ((CommonUtils.TimeNow - rewardTimeStart >= TimeSpan.Zero) && (CommonUtils.TimeNow - rewardTimeEnd <= TimeSpan.Zero))
                        {
                            timeStart = string.Format("{0:D2}:{1:D2}", kvp.Value[0].Hour, kvp.Value[0].Minute);
                            timeEnd = string.Format("{0:D2}:{1:D2}", kvp.Value[1].Hour, kvp.Value[1].Minute);
                            isTodayOpen3V3 = true;
                            break;
                        }
                    }
                    if (!isTodayOpen3V3)
                    {
                        foreach (KeyValuePair<int, List<DateTime>> kvp in mNonPersistenLogicMember.dictOpenTimeOf3V3DuoBei)
                        {
                            if (CommonUtils.TimeNow - kvp.Value[1] <= TimeSpan.Zero)
                            {
                                timeStart = string.Format("{0:D2}:{1:D2}", kvp.Value[0].Hour, kvp.Value[0].Minute);
                                timeEnd = string.Format("{0:D2}:{1:D2}", kvp.Value[1].Hour, kvp.Value[1].Minute);
                                break;
                            }
                        }
                        if (timeStart == "" || timeEnd == "")
                        {
                            DateTime startTime = default(DateTime);
                            DateTime endTime = default(DateTime);
                            foreach (KeyValuePair<int, List<DateTime>> kvp in mNonPersistenLogicMember.dictOpenTimeOf3V3DuoBei)
                            {
                                startTime = kvp.Value[0];
                                endTime = kvp.Value[1];
                            }
                            timeStart = string.Format("{0:D2}:{1:D2}", startTime.Hour, startTime.Minute);
                            timeEnd = string.Format("{0:D2}:{1:D2}", endTime.Hour, endTime.Minute);
                        }
                    }
                }

                // BeiLv / 100 is integer division, which truncates toward zero: 200 gives 2, and
                // 250 also gives 2.
                int rewardRrdio = Singleton<XiaGuXianFengCfg>.GetSingleton().BeiLv / 100;
                mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mRewardTime).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100315u, "Code.txt"), timeStart, timeEnd, rewardRrdio);
                mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mRewardNowNode).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100313u, "Code.txt"), rewardRrdio);
                // NowReward's text is written even when it is hidden, so it is already correct
                // when a window starts on the next refresh.
                if (!isTodayOpen3V3)
                {
                    mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mRewardNowNode).gameObject.SetActive(false);
                }
                else
                {
                    mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mRewardNowNode).gameObject.SetActive(true);
                }
            }
            else
            {
                // On days outside listXiaGuDuoBeiWeekday only RewardTime is hidden. NowReward
                // keeps the state set by the last refresh on a multiplier day, or the prefab's
                // state if none ran.
                mUI2DBase.GameObject.transform.FindChild(m3V3EnterBtn + "/" + mRewardTime).gameObject.SetActive(false);
            }
        }
    }
}
