/*
 * Runs the dialog for buying stamina with diamonds, together with a live countdown until stamina
 * refills. Open reads the price config for today's next purchase, builds the panel at the
 * requested depth, fills the tip, daily-count, price and gain labels, and binds close, blocker,
 * cancel and buy. It then calls Refresh, registers for updates and calls OpenPost. While the
 * dialog is open, Update hides or shows the recovery timer group whenever stamina crosses
 * mJingLiCostumLimit, and it formats the time to the next point and to full, measured from
 * mResetTime. OnBuyTiLiClick checks diamonds, then the daily limit, then the mixed-currency
 * prompt, before it sends NET_CCMsgBuyTiLi.
 */
using System;
using NetProto;
using UnityEngine;

namespace PridaTec
{
    internal class BuyTiLiUI : BaseUI
    {
        string mUIName = "BuyTiLiZhiDialog";

        string mQuanPinZuDang = "QuanPingZhuDang";
        string mQuXiaoBtn = "DiBan/QuXiaoBtn"; // 取消按钮
        string mBuyBtn = "DiBan/BuyBtn";       // 购买按钮
        string mClose = "Close";
        string mTiShiInfo = "DiBan/TiShiContent";    // 提示文字
        string mDaliyBuyCount = "DiBan/DaliyBuyCount"; //今日还可以购买几次
        string mBuyTiLiRmbLabel = "DiBan/ZuanShi/Count";   //  购买体力所需钻石个数
        string mGetTiLiCountLabel = "DiBan/TiLi/Count";    //  可得体力

        /// <summary>
        /// Parent node of the recovery timer group. Update switches it off while stamina is at or
        /// above the limit.
        /// </summary>
        string mHuiFuTime = "HuiFu";
        string mNextPointTime = "HuiFu/NextPointTime";
        string mAllPointTime = "HuiFu/AllPointTime";
        string mHuiFuTimeDelta = "HuiFu/HuiFuTimeDelta";

        /// <summary>
        /// True while the timer group is hidden. Update uses it so that SetActive runs only when
        /// stamina crosses the limit, not on every frame.
        /// </summary>
        bool mHideTimeShow = false;
        /// <summary>
        /// Set only by ResetTime. Update measures the elapsed time toward the next stamina point
        /// from this moment.
        /// </summary>
        DateTime mResetTime;//计时器从此时刻开始计时

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;
        private EventReceiver mEventReceiver;

        private class NonPersistenLogicMember
        {
            public UILabel mDaliyBuyCountLable;   //每日剩余购买次数文字
            public void Destory()
            {

            }
        }

        //持久数据
        private class PersistenLogicMember
        {

        }

        //非持久事件
        void RegistNonPersistenEvent()
        {

        }

        //注销非持久数据事件
        void UnRegistNonPersistenEvent()
        {

        }

        //注册持久事件
        void RegistPersistenEvent()
        {
        }

        //注销持久数据事件
        void UnRegistPersistenEvent()
        {
        }

        //初始化
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            // Init registers for updates, and Open registers again because Close unregisters them.
            RegistUpdate();
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistUpdate();
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        //界面打开
        public void Open(UI2DBase.DepthLevel depthLevel = UI2DBase.DepthLevel.Level_1000)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            // The config is fetched for purchase number mBuyTiLiToday + 1. For example, after 2
            // purchases today it holds the price and gain of the 3rd.
            BuyTiLi tiLiCfg = Singleton<BuyXXXInRMBProperty>.GetSingleton().GetTiLiCfgByDay(PlayState.mainPlayer.Attribute.mBuyTiLiToday + 1);
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            // Resetting the flag makes the first Update after opening re-evaluate whether the
            // timer group should be hidden.
            mHideTimeShow = false;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,depthLevel, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            mState = UIModulesState.open;

            // The daily-count label is cached here so Refresh can rewrite it without searching the
            // node tree again.
            mNonPersistenLogicMember.mDaliyBuyCountLable = mUI2DBase.GameObject.transform.FindChild(mDaliyBuyCount).GetComponent<UILabel>();

            mUI2DBase.GameObject.transform.FindChild(mTiShiInfo).GetComponent<UILabel>().text = StrTable.getStr(100358);
            // Remaining purchases are the VIP daily maximum minus today's purchases. For example,
            // a maximum of 10 with 3 bought displays 7 of 10.
            mNonPersistenLogicMember.mDaliyBuyCountLable.text = string.Format(StrTable.getStr(100359), Singleton<VipManager>.GetSingleton().BuyVpMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyTiLiToday, Singleton<VipManager>.GetSingleton().BuyVpMaxTimesEveryday);  //"今日剩余次数:{0}/{1}";

            mUI2DBase.GameObject.transform.FindChild(mDaliyBuyCount).gameObject.SetActive(true);

            // The close button, the full-screen blocker and cancel all route to OnCloseClick. Only
            // the buy button reaches OnBuyTiLiClick.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
               this,
               CommonUtils.GetTransform(mUI2DBase.GameObject, mClose).gameObject,
               UIButtonDelayType.Click,
               new UIEventListener.VoidDelegate[] { OnCloseClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
               this,
               CommonUtils.GetTransform(mUI2DBase.GameObject, mQuanPinZuDang).gameObject,
               UIButtonDelayType.Click,
               new UIEventListener.VoidDelegate[] { OnCloseClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                this,
                CommonUtils.GetTransform(mUI2DBase.GameObject, mQuXiaoBtn).gameObject,
                UIButtonDelayType.Click,
                new UIEventListener.VoidDelegate[] { OnCloseClick }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(
                this,
                CommonUtils.GetTransform(mUI2DBase.GameObject, mBuyBtn).gameObject,
                UIButtonDelayType.Click,
                new UIEventListener.VoidDelegate[] { OnBuyTiLiClick }, null, null, false);

            mUI2DBase.GameObject.transform.FindChild(mBuyTiLiRmbLabel).GetComponent<UILabel>().text = tiLiCfg.RMB.ToString();
            mUI2DBase.GameObject.transform.FindChild(mGetTiLiCountLabel).GetComponent<UILabel>().text = tiLiCfg.TiLi.ToString();
            // Refresh returns early unless the state is open, and it writes to the cached label,
            // so it has to run after both of those are set above.
            Refresh();
            RegistUpdate();
            RegistNonPersistenEvent();
            OpenPost();
        }

        //界面关闭
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                // Updates are unregistered first, so Update stops touching the panel before it is
                // destroyed.
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                // The flag is cleared so the next Open starts with the timer group in its default
                // state.
                mHideTimeShow = false;
                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        //消息定义
        bool OnEvent(Event evt)
        {
            return false;
        }

        //界面刷新
        public override void Update(float deltaTime)
        {
            // Update stays registered from Init onward, and this check keeps it from touching a
            // panel that does not exist.
            if (mState != UIModulesState.open)
            {
                return;
            }

            // When stamina reaches the limit the timer group is hidden once, and the flag records
            // that it is hidden.
            if (PlayState.mainPlayer.Attribute.mCurTiLi >= Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit && mHideTimeShow == false)
            {
                mHideTimeShow = true;
                mUI2DBase.GameObject.transform.FindChild(mHuiFuTime).gameObject.SetActive(false);
            }

            // When stamina drops back below the limit the group is shown again, and the flag is
            // cleared.
            if (mHideTimeShow == true && PlayState.mainPlayer.Attribute.mCurTiLi < Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit)
            {
                mHideTimeShow = false;
                mUI2DBase.GameObject.transform.FindChild(mHuiFuTime).gameObject.SetActive(true);
            }

            // Once stamina is at the limit there is nothing to count down, so the labels are left
            // unchanged.
            if (PlayState.mainPlayer.Attribute.mCurTiLi >= Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit)
            {
                return;
            }
            var span = (CommonUtils.TimeNow) - mResetTime;
            if (mResetTime > CommonUtils.TimeNow)
            {
                // If mResetTime lies in the future, the elapsed span is forced to zero, which is
                // the current time minus itself.
                span = CommonUtils.TimeNow - CommonUtils.TimeNow;
            }

            uint nextPointTime = Singleton<GlobalSetup>.GetSingleton().revertOneVpTime;

            // Seconds to the next point are the recovery interval minus the elapsed time. For
            // example, a 300-second interval with 120 seconds elapsed gives 180, which the clamp
            // below keeps from going under 0.
            int nextPointShowTime = (int)nextPointTime - (int)span.TotalSeconds;

            if (nextPointShowTime < 0)
            {
                nextPointShowTime = 0;
            }
            
            // The value is shown as minutes and seconds. For example, 180 seconds becomes 03:00.
            mUI2DBase.GameObject.transform.FindChild(mNextPointTime).gameObject.GetComponent<UILabel>().text = string.Format("{0:D2}:{1:D2}", nextPointShowTime / 60, nextPointShowTime % 60);  //转换成字符串显示


            // Time to full is the whole intervals for every missing point except the current one,
            // plus the current countdown. For example, a limit of 100, stamina of 97, a 300-second
            // interval and 180 seconds left give 2 × 300 + 180 = 780, shown as 00:13:00.
            int allDeltaTime = (Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit - PlayState.mainPlayer.Attribute.mCurTiLi - 1) * (int)nextPointTime + nextPointShowTime;
            mUI2DBase.GameObject.transform.FindChild(mAllPointTime).gameObject.GetComponent<UILabel>().text = string.Format("{0:D2}:{1:D2}:{2:D2}", allDeltaTime /3600, (allDeltaTime%3600) / 60, allDeltaTime % 60);  //转换成字符串显示
        }

        //关闭按钮
        public void OnCloseClick(GameObject go)
        {
            Close();
        }

        //购买体力
        public void OnBuyTiLiClick(GameObject go)
        {
            // 体力表中购买活力的价格
            BuyTiLi tiLiCfg = Singleton<BuyXXXInRMBProperty>.GetSingleton().GetTiLiCfgByDay(PlayState.mainPlayer.Attribute.mBuyTiLiToday + 1);
            //判断钻石数量
            if (tiLiCfg.RMB > PlayState.mainPlayer.Attribute.mCurRMB + PlayState.mainPlayer.Attribute.mCurRealRMB)
            {
                // This check runs when the price exceeds mCurRMB plus mCurRealRMB. A sound plays
                // and a one-button box appears, and the remaining checks are skipped.
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue, 0f);
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(
                    StrTable.getStr(100026), StrTable.getStr(100360), "",
                    StrTable.getStr(100361),
                   self =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                        // The confirm callback hides the box, closes this dialog, and then posts
                        // EN_OPEN_VIP_UI with the PAY type.
                        Close();
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                        evt.AddParam("type", VIPUIType.PAY);
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    },
                    self =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    });
                return;
            }

            //判断购买上限
            if (Singleton<VipManager>.GetSingleton().BuyVpMaxTimesEveryday <= PlayState.mainPlayer.Attribute.mBuyTiLiToday)
            {
                // The daily-limit check runs only after the diamond check. A player who is short
                // of diamonds and has also reached the limit therefore sees the diamond message.
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_005", UISoundManager.UISoundType._continue, 0f);
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(
                    StrTable.getStr(100026), StrTable.getStr(100362), "",
                    StrTable.getStr(100363),
                    self =>
                    {
                        // The confirm callback opens the VIP module directly through
                        // NewUIModulesManager instead of through an event.
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewVIPUISystem>().Open();
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    self =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    });
                return;
            }
            #region 显示混合滴的提示
            //显示混合滴的提示
            if (PlayState.mainPlayer.Attribute.mCurRMB < tiLiCfg.RMB && PlayState.mainPlayer.Attribute.GetAllRMB() >= tiLiCfg.RMB && PlayState.mainPlayer.mCompleteMember.CurUsRDTips)
            {

                // The mixed box appears when current diamonds alone are short but the total covers
                // the price and CurUsRDTips is set. It receives the price and the shortfall, which
                // is price minus mCurRMB. Its second callback sends the purchase.
                Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancleAndBaoCunForBuyGoods(
                    StrTable.getStr(100026),
                    tiLiCfg.RMB,
                    tiLiCfg.RMB - PlayState.mainPlayer.Attribute.mCurRMB,
                    StrTable.getStr(100096),
                    StrTable.getStr(100176),
                    self =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    self =>
                    {
                        // The buy request carries no message body, and the dialog itself is not
                        // closed here.
                        Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyTiLi, null);
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    self =>
                    {
                        Singleton<MsgBox>.GetSingleton().Hide(self);
                    },
                    self =>
                    {
                        // Turning CurUsRDTips off makes later purchases skip this box and send the
                        // request directly.
                        PlayState.mainPlayer.mCompleteMember.CurUsRDTips = !PlayState.mainPlayer.mCompleteMember.CurUsRDTips;
                    });
                return;
            }
            #endregion
            // This is the direct path, reached when current diamonds cover the price or the tip is
            // turned off. The dialog stays open.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyTiLi, null);
        }

        //刷新体力
        public void Refresh()
        {
            // Refresh can be called while the dialog is closed, and in that case it does nothing.
            if (mState != UIModulesState.open)
            {
                return;
            }
            BuyTiLi tiLiCfg = Singleton<BuyXXXInRMBProperty>.GetSingleton().GetTiLiCfgByDay(PlayState.mainPlayer.Attribute.mBuyTiLiToday + 1);
            mUI2DBase.GameObject.transform.FindChild(mBuyTiLiRmbLabel).GetComponent<UILabel>().text = tiLiCfg.RMB.ToString();
            mUI2DBase.GameObject.transform.FindChild(mGetTiLiCountLabel).GetComponent<UILabel>().text = tiLiCfg.TiLi.ToString();
            // The recovery interval is shown in whole minutes by integer division. For example,
            // 330 seconds becomes 5.
            mUI2DBase.GameObject.transform.FindChild(mHuiFuTimeDelta).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100364), (Singleton<GlobalSetup>.GetSingleton().revertOneVpTime / 60).ToString());
            // The daily count is recomputed from the current purchase total, so it stays correct
            // after each purchase.
            mNonPersistenLogicMember.mDaliyBuyCountLable.text = string.Format(StrTable.getStr(100359), Singleton<VipManager>.GetSingleton().BuyVpMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyTiLiToday, Singleton<VipManager>.GetSingleton().BuyVpMaxTimesEveryday);  //"今日剩余次数:{0}/{1}";
        }

        public void ResetTime()
        {
            // Update counts the next-point countdown from the moment set here.
            mResetTime = CommonUtils.TimeNow;
        }
    }
}
