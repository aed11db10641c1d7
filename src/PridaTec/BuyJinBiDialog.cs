/*
 * Runs the gold-purchase dialog. Open creates the panel, hooks the close button and background to
 * Close, marks the state open, fills the labels through Refresh and plays a fade-in. Refresh reads
 * the daily limit from VipManager and the player's purchases today to show the remaining count,
 * the next price and which button caption to use. WaitSever and SeverReturn forward to the
 * UIWaitSeverButton on the buy button, so they need the panel open. Close destroys the panel and
 * clears the stored purchase replies.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    public class BuyJinBiDialog
    {
        private string mUIName = "BuyJinBiDialog";
        private string mRootName = "XianShi_5_20";
        private string mBeiJing = "beijing";
        private string mCloseBtn = "XianShi_5_20/CloseBtn";
        private string mGainBtn = "XianShi_5_20/BuyBtn";
        private string mGainText = "XianShi_5_20/BuyBtn/Label";
        private string mGainTextShadow = "XianShi_5_20/BuyBtn/Label/Label";
        private string mItem = "BuyJinBiItem";
        private string mBaoJiEffect = "XianShi_5_20/BaoJi";
        private string mBaoJiText = "XianShi_5_20/BaoJi/Label";
        private string mBaoJiTextShadow = "XianShi_5_20/BaoJi/Label/Label";
        private string mGainCiShu = "XianShi_5_20/TodayCanGain";
        private string mRMBNum = "XianShi_5_20/ZuanShiNum";
        private string mJinBiNum = "XianShi_5_20/JinBiNum";
        private string mTips = "XianShi_5_20/Tips";
        private string mTable = "XianShi_5_20/Tips/ScrollView/Table";

        private string mUseRMB = "RMB";
        private string mGainJinBi = "JinBi";
        private string mBaoJi = "BaoJi";


        private string mBuyOverInfo = "XianShi_5_20/BuyOverInfo";

        private List<CCMsgBuyJinBi_Ret> mListBuyJinBi = new List<CCMsgBuyJinBi_Ret>();

        private UIModulesState mState;
        private UI2DBase mUI2DBase;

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
            if (UIModulesState.open == mState)
            { return; }   // 已经打开了

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseBtn).gameObject).onClick += OnClickClose;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mBeiJing).gameObject).onClick += OnClickClose;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mGainBtn).gameObject);

            mUI2DBase.Show("");
            // The state must be open before Refresh runs, since Refresh returns immediately
            // otherwise.
            mState = UIModulesState.open;

            // 刷新数据。
            Refresh();
            // flash界面出现
            Singleton<TweenAniUtils>.GetSingleton().PlayBornAniFadeIn(mUI2DBase, mRootName, mBeiJing, null);
        }

        public void Close()
        {
            if (UIModulesState.open == mState)
            {
				mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                // The stored purchase replies are emptied along with the panel, so a reopened
                // dialog starts without old entries.
                mListBuyJinBi.Clear();
                mState = UIModulesState.close;
            }
        }

        public void OnClickClose(GameObject go)
        {
            Close();
        }

        public void OnClickGain(GameObject go)
        {
        }

        /// <summary>
        /// Dereferences mUI2DBase, so calling this while the dialog is closed throws a null
        /// reference.
        /// </summary>
        public void WaitSever()
        {
            ((UIWaitSeverButton)(mUI2DBase.GameObject.transform.FindChild(mGainBtn).gameObject.GetComponent(typeof(UIWaitSeverButton)))).WaitSever();
        }

        public void SeverReturn()
        {
            ((UIWaitSeverButton)(mUI2DBase.GameObject.transform.FindChild(mGainBtn).gameObject.GetComponent(typeof(UIWaitSeverButton)))).SeverReturn();
        }

        public void Refresh()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // Remaining purchases equal the daily maximum minus purchases made today, clamped at
            // zero; for example, a maximum of 10 with 12 already bought gives -2, shown as 0.
            int bjTimes = Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday - PlayState.mainPlayer.Attribute.mBuyJinBiToday;
            bjTimes = bjTimes < 0 ? 0 : bjTimes;
            // The label shows remaining over maximum, for example 7/10.
            mUI2DBase.GameObject.transform.FindChild(mGainCiShu).gameObject.GetComponent<UILabel>().text = bjTimes.ToString() + "/" + Singleton<VipManager>.GetSingleton().BuyJinBiMaxTimesEveryday.ToString();

            // The price lookup uses the next purchase number, so 3 bought today reads the config
            // for the 4th; when no config exists, the price label keeps its previous text.
            BuyJinBi buyJinBiCfg = Singleton<BuyXXXInRMBProperty>.GetSingleton().GetJinBiCfgByDay(PlayState.mainPlayer.Attribute.mBuyJinBiToday + 1);
            if (buyJinBiCfg != null)
            {
                mUI2DBase.GameObject.transform.FindChild(mRMBNum).gameObject.GetComponent<UILabel>().text = buyJinBiCfg.RMB.ToString();
            }

            // With no purchases left, the sold-out notice replaces the remaining-count label and
            // the button caption switches to string 100357; otherwise the reverse happens and the
            // caption is 101281.
            if (bjTimes <= 0)
            {
                mUI2DBase.GameObject.transform.FindChild(mBuyOverInfo).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mGainCiShu).gameObject.SetActive(false);

                // The caption and its shadow label get the same string so the two layers stay in
                // sync.
                mUI2DBase.GameObject.transform.FindChild(mGainText).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100357u, "Code.txt");
                mUI2DBase.GameObject.transform.FindChild(mGainTextShadow).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100357u, "Code.txt");
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mBuyOverInfo).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mGainCiShu).gameObject.SetActive(true);

                mUI2DBase.GameObject.transform.FindChild(mGainText).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101281u, "Code.txt");
                mUI2DBase.GameObject.transform.FindChild(mGainTextShadow).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101281u, "Code.txt");
            }
        }
    }
}
