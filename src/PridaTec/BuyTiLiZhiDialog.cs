/*
 * Runs a popup for buying TiLi. Open or OpenEx builds one of two layouts through UIManager, wires
 * the buttons and fills the labels through Refresh. OnClickOk checks the daily limit and the
 * balance before sending a buy request. Update runs each frame while the popup is open and counts
 * down to the next point and to the cap, measured from the moment stored by ResetTime. Close
 * destroys the UI and is the only path back to a closed state.
 */
using UnityEngine;
using System;

namespace PridaTec
{
    /// <summary>
    /// mState gates every UI operation: Refresh and Update do nothing unless it is open, Open and
    /// OpenEx refuse to run twice, and mUI2DBase is set only between opening and Close.
    /// </summary>
    public class  BuyTiLiZhiDialog
    {
        /// <summary>
        /// Open creates mUIName and OpenEx creates mUINameEx, but both share every child path
        /// below, so both layouts must contain all of those paths.
        /// </summary>
        private string mUIName              = "BuyTiLiZhiDialog";
        private string mUINameEx            = "BuyTiLiZhiDialogEx";
        private string mRootName            = "XianShi_5_20";
        /// <summary>
        /// In Open this background node also closes the popup when clicked; both open methods pass
        /// it to the fade-in animation.
        /// </summary>
        private string mBeiJing             = "beijing";

        /// <summary>
        /// Paths are resolved under the created UI's GameObject. If FindChild finds no match it
        /// returns null, and the .gameObject access that follows then throws.
        /// </summary>
        private string mCloseButton         = "XianShi_5_20/CloseBtn";
        private string mReturnButton        = "XianShi_5_20/ReturnBtn";
        private string mOkButton            = "XianShi_5_20/OKBtn";
        /// <summary>
        /// The label and its nested shadow label always receive the same text.
        /// </summary>
        private string mOkButtonText        = "XianShi_5_20/OKBtn/Label";
        private string mOkButtonTextShadow  = "XianShi_5_20/OKBtn/Label/Label";
        private string mNextPointTime       = "XianShi_5_20/NextPointTime";
        private string mAllPointTime        = "XianShi_5_20/AllPointTime";
        private string mHuiFuTimeDelta      = "XianShi_5_20/HuiFuTimeDelta";
        private string mNextPointTimeLabel  = "XianShi_5_20/NextPointTimeLabel";
        private string mAllPointTimeLabel   = "XianShi_5_20/AllPointTimeLabel";
        private string mHuiFuTimeDeltaLabel = "XianShi_5_20/HuiFuTimeDeltaLabel";
        private string mPriceNode           = "XianShi_5_20/PriceNode";
        private string mZuanShiNum          = "XianShi_5_20/PriceNode/ZuanShiNum";
        private string mGainVpNum           = "XianShi_5_20/PriceNode/VpNum";
        private string mHadBuyedToday       = "XianShi_5_20/ToDayHasBuy";
        private string mBuyOverInfo         = "XianShi_5_20/BuyOverInfo";

        private UIModulesState mState;
        /// <summary>
        /// Start of the current recovery interval, written only by ResetTime. Until it is called it
        /// holds DateTime.MinValue, so the elapsed time is huge and the countdown shows zero.
        /// </summary>
        private DateTime mResetTime;
        /// <summary>
        /// True while the timer widgets are hidden, so Update toggles SetActive only when TiLi
        /// crosses the cap, not on every frame.
        /// </summary>
        private bool mHideTimeShow;
        private UI2DBase mUI2DBase;

        /// <summary>
        /// Init and UnInit only change mState and never create or destroy UI.
        /// </summary>
        public void Init()
        {
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            // Returning early avoids creating a second UI and adding the click handlers a second
            // time.
            if (UIModulesState.open == mState)
            {
                return;
            }

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000,UI2DBase.IntractiveWhitSceneType.Default);
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton).gameObject).onClick += OnClickClose;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBeiJing).gameObject).onClick += OnClickClose;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mReturnButton).gameObject).onClick += OnClickReturn;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mOkButton).gameObject).onClick += OnClickOk;
            mUI2DBase.Show("");

            // The state must be open before Refresh runs, because Refresh returns at once in any
            // other state.
            mState = UIModulesState.open;
            mHideTimeShow = false;

            Refresh();

            Singleton<TweenAniUtils>.GetSingleton().PlayBornAniFadeIn(mUI2DBase, mRootName, mBeiJing, null);
        }

        /// <summary>
        /// Same sequence as Open, but for the Ex layout and without the background-click close.
        /// </summary>
        public void OpenEx()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUINameEx, UI2DBase.DepthLevel.Level_1000,UI2DBase.IntractiveWhitSceneType.Default);
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton).gameObject).onClick += OnClickClose;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mReturnButton).gameObject).onClick += OnClickReturn;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mOkButton).gameObject).onClick += OnClickOk;
            mUI2DBase.Show("");

            mState = UIModulesState.open;
            mHideTimeShow = false;

            Refresh();

            Singleton<TweenAniUtils>.GetSingleton().PlayBornAniFadeIn(mUI2DBase, mRootName, mBeiJing, null);
        }

        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                // The UI is hidden, then destroyed, then the reference is cleared. The flag is
                // reset so a later open starts with the timers visible.
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mHideTimeShow = false;
                mState = UIModulesState.close;
            }
        }

        public void OnClickClose(GameObject go)
        {
            Close();
        }

        public void OnClickReturn(GameObject go)
        {
            Close();
        }

        public void OnClickOk(GameObject go)
        {
            // Looks up the price entry for the next purchase of the day. After 2 buys, for
            // example, it fetches entry 3. The entry is read only in the balance branch below.
            BuyTiLi cfg = Singleton<BuyXXXInRMBProperty>.GetSingleton().GetTiLiCfgByDay(PlayState.mainPlayer.Attribute.mBuyTiLiToday + 1);

            // The daily limit is checked before the balance: at the limit the popup opens the VIP
            // UI with TEQUAN instead of showing a price.
            if(Singleton<VipManager>.GetSingleton().BuyVpMaxTimesEveryday <= PlayState.mainPlayer.Attribute.mBuyTiLiToday)
            {
                // 购买次数达到当天上限
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                evt.AddParam("type", VIPUIType.TEQUAN);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
            }
            else if (cfg.RMB > PlayState.mainPlayer.Attribute.mCurRMB)
            {
                // The confirm callback opens the VIP UI with the PAY type and hides the box. The
                // cancel callback only hides the box.
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100455), StrTable.getStr(100360), "", StrTable.getStr(100361), (self) =>
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                    evt.AddParam("type", VIPUIType.PAY);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, (self) =>
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                });
            }
            else
            {
                // The request carries no payload. This method changes no local counts and does not
                // call Refresh.
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgBuyTiLi, null);
            }
        }

        public void ResetTime()
        {
            // Marks now as the start of the recovery interval that Update counts down from.
            mResetTime = CommonUtils.TimeNow;
        }

        public void Refresh()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // The recovery interval is divided by 60 to show it in minutes. For example, 360
            // becomes 6.
            mUI2DBase.GameObject.transform.FindChild(mHuiFuTimeDelta).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100364), (Singleton<GlobalSetup>.GetSingleton().revertOneVpTime/60).ToString());

			BuyTiLi cfg = Singleton<BuyXXXInRMBProperty>.GetSingleton().GetTiLiCfgByDay(PlayState.mainPlayer.Attribute.mBuyTiLiToday + 1);

            // This is the same limit test as in OnClickOk, so the button text matches what a click
            // will do.
            if (Singleton<VipManager>.GetSingleton().BuyVpMaxTimesEveryday <= PlayState.mainPlayer.Attribute.mBuyTiLiToday)
            {
                // 购买次数达到当天上限
                mUI2DBase.GameObject.transform.FindChild(mPriceNode).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mBuyOverInfo).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mOkButtonText).GetComponent<UILabel>().text = StrTable.getStr(100357);
                mUI2DBase.GameObject.transform.FindChild(mOkButtonTextShadow).GetComponent<UILabel>().text = StrTable.getStr(100357);
            }
            else
            {
                // Below the limit, the price node shows the entry's RMB cost and TiLi gain, and
                // the notice is hidden.
                mUI2DBase.GameObject.transform.FindChild(mOkButtonText).GetComponent<UILabel>().text = StrTable.getStr(101282);
                mUI2DBase.GameObject.transform.FindChild(mOkButtonTextShadow).GetComponent<UILabel>().text = StrTable.getStr(101282);
                mUI2DBase.GameObject.transform.FindChild(mPriceNode).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mBuyOverInfo).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mZuanShiNum).gameObject.GetComponent<UILabel>().text = cfg.RMB.ToString();
                mUI2DBase.GameObject.transform.FindChild(mGainVpNum).gameObject.GetComponent<UILabel>().text = cfg.TiLi.ToString();
            }
			
            // Buys left today, clamped at zero. With a max of 5 and 2 bought, the label shows
            // "3/5". If bought exceeds the max, it shows "0/max".
            int totalCount = Singleton<VipManager>.GetSingleton().BuyVpMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyTiLiToday;
            totalCount = totalCount < 0 ? 0 : totalCount;
            mUI2DBase.GameObject.transform.FindChild(mHadBuyedToday).gameObject.GetComponent<UILabel>().text = totalCount.ToString() + "/" + Singleton<VipManager>.GetSingleton().BuyVpMaxTimesEveryday.ToString();
        }

        public void Update(float fDeltaTime)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // When TiLi reaches the cap, the six timer widgets are hidden once and the flag is
            // set.
            if(PlayState.mainPlayer.Attribute.mCurTiLi >= Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit && !mHideTimeShow)
            {
                mHideTimeShow = true;
                mUI2DBase.GameObject.transform.FindChild(mNextPointTime).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mAllPointTime).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mHuiFuTimeDelta).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mNextPointTimeLabel).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mAllPointTimeLabel).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mHuiFuTimeDeltaLabel).gameObject.SetActive(false);
            }

            // When TiLi drops below the cap again, the widgets are shown once and the flag is
            // cleared.
            if(mHideTimeShow == true && PlayState.mainPlayer.Attribute.mCurTiLi < Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit)
            {
                mHideTimeShow = false;
                mUI2DBase.GameObject.transform.FindChild(mNextPointTime).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mAllPointTime).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mHuiFuTimeDelta).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mNextPointTimeLabel).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mAllPointTimeLabel).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mHuiFuTimeDeltaLabel).gameObject.SetActive(true);
            }

            // At or above the cap there is nothing to count down, so the label updates below are
            // skipped.
            if (PlayState.mainPlayer.Attribute.mCurTiLi >= Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit)
            {
                return;
            }

            TimeSpan span = CommonUtils.TimeNow - mResetTime;
            // If the reset time lies in the future, the elapsed span becomes zero so the countdown
            // never exceeds one interval.
            if (mResetTime > CommonUtils.TimeNow)
            {
                span = CommonUtils.TimeNow - CommonUtils.TimeNow;
            }

            // Seconds left until the next point, clamped at 0. With an interval of 300 and 75
            // elapsed, it is 225, which displays as "03:45".
            int nextTime = (int)Singleton<GlobalSetup>.GetSingleton().revertOneVpTime - (int)span.TotalSeconds;
            if (nextTime < 0)
            {
                nextTime = 0;
            }

            mUI2DBase.GameObject.transform.FindChild(mNextPointTime).gameObject.GetComponent<UILabel>().text = string.Format("{0:D2}:{1:D2}", nextTime / 60, nextTime % 60); 

            // All points but the current one take a full interval each, plus the partial one. With
            // a limit of 100, TiLi at 97, an interval of 300 and nextTime 225, the result is
            // 2*300+225 = 825, shown as "00:13:45".
            int allTime = (Singleton<GlobalSetup>.GetSingleton().mJingLiCostumLimit - PlayState.mainPlayer.Attribute.mCurTiLi - 1) * (int)Singleton<GlobalSetup>.GetSingleton().revertOneVpTime + nextTime;
            mUI2DBase.GameObject.transform.FindChild(mAllPointTime).gameObject.GetComponent<UILabel>().text = string.Format("{0:D2}:{1:D2}:{2:D2}", allTime / 3600, allTime % 3600 / 60, allTime % 60);
        }
    }
}
