/*
 * Confirmation dialog for raising a character's star level. Open creates the UI, binds two cancel
 * targets and the confirm button, and Refresh fills a current panel and an after-upgrade panel
 * from CurrentInfo, which the caller must fill before Open. The gold cost comes from
 * mUpStarNeedJinBiCount at index star + 1. Three attributes are computed for star and star + 1
 * from temporary WuJiangInfo objects, and their difference is shown. Confirm rechecks the gold,
 * sends NET_CCMsgUpWuJiangStar, and closes right away.
 */
using System;
using UnityEngine;

namespace PridaTec
{
    public class WuJiangUpgradeStarConfirmInfo
    {
        /// <summary>
        /// Star and level are displayed; mWuJiangProperty provides the head icon, the attribute
        /// base and the id sent to the server.
        /// </summary>
        public int mWuJiangStar;
        public int mWuJiangLevel;
        public string mWuJiangGuid;
        public WuJiangPropertyCfg mWuJiangProperty;
    }

    public class WuJiangUpgradeStarConfirmSystem
    {
        private UIModulesState mState = UIModulesState.init;
        private UI2DBase mUI2DBase = null;
        private string mUIName = "ShengXinQueRen";
        private string mUpgradeStarConfirmCurAttr = "XianShi_5_20/DangQian";
        private string mUpgradeStarConfirmAfterAttr = "XianShi_5_20/ShengXingHou";
        private string mGoldCost = "XianShi_5_20/JinBiXiaoHao";
        private string mPinJie = "WuJiang/PinJie";
        private string mHead = "WuJiang/TouXiang";
        private string mStar = "WuJiang/XinJi";
        private string mLevel = "WuJiang/DengJi";
        private string mAgilityLable = "ShuXing/WuLiChengZhang";
        private string mZhiLiLable = "ShuXing/ZhiLiChengZhang";
        private string mStrengthLable = "ShuXing/TiZhiChengZhang";
        private string mAgilityAdd = "ZhengJia/WuLiJiaCheng";
        private string mZhiLiAdd = "ZhengJia/ZhiLiJiaCheng";
        private string mStrengthAdd = "ZhengJia/TiZhiJiaCheng";
        private string mSuiPainBiLi = "XianShi_5_20/SuiPianBiLi";
        private string mSuiPiabBiLiLabel = "XianShi_5_20/SuiPianBiLi/BiLi";
        private string mSuiPiabBiLiSlider = "XianShi_5_20/SuiPianBiLi/Slider";
        private string mTitlePrompt = "XianShi_5_20/biaoti";
        private string mUpgradeStarButton = "XianShi_5_20/QuRenShengXing";
        private string mUpgradeStarButtonPrompt = "XianShi_5_20/QuRenShengXing/Label";
        private string mCloseButton = "XianShi_5_20/GuanBi";
        private string mCloseButton2 = "QuanPingZhuDang";
        /// <summary>
        /// Wraps OnEvent; it is created in Init and set to null in UnInit.
        /// </summary>
        private EventReceiver mEventReceiver = null;

        /// <summary>
        /// Unlike the success panel's static CurrentInfo, this is an instance field, so the caller
        /// fills it on this system's object.
        /// </summary>
        public WuJiangUpgradeStarConfirmInfo CurrentInfo = new WuJiangUpgradeStarConfirmInfo();

        public void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Update()
        {

        }

        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }
            // Handlers are attached to the UI that Create2DUI returns, before Refresh and Show, so
            // the buttons respond as soon as the dialog appears.
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton).gameObject).onClick += CancelOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mCloseButton2).gameObject).onClick += CancelOnClick;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mUpgradeStarButton).gameObject).onClick += UpgradeStarOnClick;
            Refresh();
            mUI2DBase.Show();
            mState = UIModulesState.open;
        }

        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        private void Refresh()
        {
            UILabel mUpgradeStarConfirmGoldCost = mUI2DBase.GameObject.transform.FindChild(mGoldCost).gameObject.GetComponent<UILabel>();
            // The cost is read at index star + 1, the price of reaching the next star. Example: at
            // star 4, entry 5 is read. If star + 1 is past the end of the array, an
            // IndexOutOfRangeException is thrown.
            uint needCoin = Singleton<WuJiangUpStarProperty>.GetSingleton().mUpStarNeedJinBiCount[CurrentInfo.mWuJiangStar + 1];
            mUpgradeStarConfirmGoldCost.text = needCoin.ToString();
            // Red marks a cost the player cannot pay right now; UpgradeStarOnClick checks the same
            // condition again when the button is clicked.
            if (PlayState.mainPlayer.Attribute.mCurJinBi < needCoin)
            {
                mUpgradeStarConfirmGoldCost.color = Color.red;
            }
            else
            {
                mUpgradeStarConfirmGoldCost.color = Color.white;
            }
            // 当前属性数据
            // 武将
            GameObject mUpgradeStarConfirmCurAttrGo = mUI2DBase.GameObject.transform.FindChild(mUpgradeStarConfirmCurAttr).gameObject;
            CommonUtils.SetIcon(mUpgradeStarConfirmCurAttrGo.transform.FindChild(mHead).gameObject.GetComponent<UISprite>(), CurrentInfo.mWuJiangProperty.uBigHeadAtalsName, CurrentInfo.mWuJiangProperty.uBigHeadSpriteName);
            // 星级
            for (int starNum = 1; starNum <= WuJiangUpStarProperty.GetStarViewCount(CurrentInfo.mWuJiangStar); ++starNum)
            {
                WuJiangUpStarProperty.UpdateWuJiangStarIcon(CurrentInfo.mWuJiangStar, starNum, mUpgradeStarConfirmCurAttrGo.transform.FindChild(mStar + "/" + starNum.ToString()).gameObject.GetComponent<UISprite>());
                mUpgradeStarConfirmCurAttrGo.transform.FindChild(mStar + "/" + starNum.ToString()).gameObject.SetActive(true);
            }
            // 等级
            CommonUtils.SetLabelWithShadow(mUpgradeStarConfirmCurAttrGo, mLevel, "Shadow", "Lv." + CurrentInfo.mWuJiangLevel.ToString());
            // 计算实时属性值
            WuJiangInfo wuJiangInfo = new WuJiangInfo(CurrentInfo.mWuJiangProperty, CurrentInfo.mWuJiangStar);
            float nCurrentAGI = WuJiang.CalculateMinRui(wuJiangInfo);
            float nCurrentWIT = WuJiang.CalculateLingWu(wuJiangInfo);
            float nCurrentWIL = WuJiang.CalculateJianRen(wuJiangInfo);
            // 计算属性值
            mUpgradeStarConfirmCurAttrGo.transform.FindChild(mAgilityLable).gameObject.GetComponent<UILabel>().text = nCurrentAGI.ToString("F1");
            mUpgradeStarConfirmCurAttrGo.transform.FindChild(mZhiLiLable).gameObject.GetComponent<UILabel>().text = nCurrentWIT.ToString("F1");
            mUpgradeStarConfirmCurAttrGo.transform.FindChild(mStrengthLable).gameObject.GetComponent<UILabel>().text = nCurrentWIL.ToString("F1");
            
            // 显示升级后的效果
            GameObject mUpgradeStarConfirmAfterAttrGo = mUI2DBase.GameObject.transform.FindChild(mUpgradeStarConfirmAfterAttr).gameObject;
            CommonUtils.SetIcon(mUpgradeStarConfirmAfterAttrGo.transform.FindChild(mHead).gameObject.GetComponent<UISprite>(), CurrentInfo.mWuJiangProperty.uBigHeadAtalsName, CurrentInfo.mWuJiangProperty.uBigHeadSpriteName);
            // 星级
            for (int starNum = 1; starNum <= WuJiangUpStarProperty.GetStarViewCount(CurrentInfo.mWuJiangStar+1); ++starNum)
            {
                WuJiangUpStarProperty.UpdateWuJiangStarIcon(CurrentInfo.mWuJiangStar + 1, starNum, mUpgradeStarConfirmAfterAttrGo.transform.FindChild(mStar + "/" + starNum.ToString()).gameObject.GetComponent<UISprite>());
                mUpgradeStarConfirmAfterAttrGo.transform.FindChild(mStar + "/" + starNum.ToString()).gameObject.SetActive(true);
            }
            // 等级
            CommonUtils.SetLabelWithShadow(mUpgradeStarConfirmAfterAttrGo, mLevel, "Shadow", "Lv." + CurrentInfo.mWuJiangLevel.ToString());
            // 计算属性值
            WuJiangInfo nextWuJiangInfo = new WuJiangInfo(CurrentInfo.mWuJiangProperty, CurrentInfo.mWuJiangStar + 1);
            float nNextAGI = WuJiang.CalculateMinRui(nextWuJiangInfo);
            float nNextWIT = WuJiang.CalculateLingWu(nextWuJiangInfo);
            float nNextWIL = WuJiang.CalculateJianRen(nextWuJiangInfo);
            mUpgradeStarConfirmAfterAttrGo.transform.FindChild(mAgilityLable).gameObject.GetComponent<UILabel>().text = nNextAGI.ToString("F1");
            mUpgradeStarConfirmAfterAttrGo.transform.FindChild(mZhiLiLable).gameObject.GetComponent<UILabel>().text = nNextWIT.ToString("F1");
            mUpgradeStarConfirmAfterAttrGo.transform.FindChild(mStrengthLable).gameObject.GetComponent<UILabel>().text = nNextWIL.ToString("F1");
            // Each gain is next minus current, shown in parentheses. Example: 10.0 going to 12.5
            // shows "(2.5)".
            mUpgradeStarConfirmAfterAttrGo.transform.FindChild(mAgilityAdd).gameObject.GetComponent<UILabel>().text = "(" + (nNextAGI - nCurrentAGI).ToString("F1") + ")";
            mUpgradeStarConfirmAfterAttrGo.transform.FindChild(mZhiLiAdd).gameObject.GetComponent<UILabel>().text = "(" + (nNextWIT - nCurrentWIT).ToString("F1") + ")";
            mUpgradeStarConfirmAfterAttrGo.transform.FindChild(mStrengthAdd).gameObject.GetComponent<UILabel>().text = "(" + (nNextWIL - nCurrentWIL).ToString("F1") + ")";
            
            // Stars 0, 5, 10 and so on use string entries 101196/101197; every other star uses
            // 101195/101198 for the title and button text.
            if (CurrentInfo.mWuJiangStar % 5 == 0)
            {
                CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mTitlePrompt, "Label", StrTable.getStr(101196u, "Code.txt"));
                CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mUpgradeStarButtonPrompt, "Label", StrTable.getStr(101197u, "Code.txt"));
            }
            else
            {
                CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mTitlePrompt, "Label", StrTable.getStr(101195u, "Code.txt"));
                CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mUpgradeStarButtonPrompt, "Label", StrTable.getStr(101198u, "Code.txt"));
            }
        }

        void UpgradeStarOnClick(GameObject obj)
        {
            // The cost is read again at click time, because gold may have changed since Refresh.
            // When gold is short, JinBiLackMsg opens at depth 1920, above this depth-1000 dialog,
            // and the dialog stays open.
            uint needCoin = Singleton<WuJiangUpStarProperty>.GetSingleton().mUpStarNeedJinBiCount[CurrentInfo.mWuJiangStar + 1];
            //检查金币是否足够
            if (PlayState.mainPlayer.Attribute.mCurJinBi < needCoin)
            {
                CommonUtils.JinBiLackMsg((int)needCoin, UI2DBase.DepthLevel.Level_1920);
                return;
            }

            // The request carries the config's uId as WuJiangIndex, not mWuJiangGuid. The dialog
            // closes right after sending and does not wait for a reply.
            NetProto.CCMsgWuJiangIndex msg = new NetProto.CCMsgWuJiangIndex();
            msg.WuJiangIndex = (int)CurrentInfo.mWuJiangProperty.uId;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgUpWuJiangStar, msg, ENetSession.ENS_C2S);
            Close();
        }

        void CancelOnClick(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Every event id falls to the default case and returns true.
        /// </summary>
        bool OnEvent(Event evt)
        {//处理事件
            switch (evt.mID)
            {
                default:
                    return true;
            }
        }
    }
}
