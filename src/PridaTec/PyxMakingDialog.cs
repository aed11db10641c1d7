/*
 * Shows one item in a dialog that either breaks it down (types 0 and 1) or makes more of it from
 * the player's essence (type 2), and lets the player pick a quantity. Open builds the UI, wires
 * the buttons, marks the dialog open and then calls Refresh, which reads the owned count and lays
 * out the controls for the mode. The quantity buttons and RefreshNumShow keep mCurNum within what
 * the stock or essence allows. Clicks send a network request. MakeServerReturn and
 * FenJieServerReturn redraw the dialog, play an effect and show a prompt. Close undoes all of this
 * and resets the shared counters.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProto;


namespace PridaTec
{
    public class PyxMakingDialog : BaseUI
    {
        string mUIName = "PyxMakingDialog";
        string mCloseBtn = "XianShi/Close";
        string mTitle = "XianShi/Title";

        string mNum = "XianShi/Pyx/OwnedNum";
        string mName = "XianShi/Pyx/Name";
        string mLevel = "XianShi/Pyx/Level";
        string mIcon = "XianShi/Pyx/Icon";
        string mEffect = "XianShi/Pyx/Effect";

        string mMakingCost = "XianShi/Pyx/MakingCost";
        string mFenJieHuoDe = "XianShi/Pyx/FenJieHuoDe";

        string mMakingBtn = "XianShi/Pyx/MakingBtn";
        string mFenJieBtn = "XianShi/Pyx/FenJieBtn";

        string mPyxLabel = "XianShi/Pyx/Label";
        string mPyxJCLabel = "XianShi/Pyx/LabelCost";
        string mPyxLimitEffect = "XianShi/Pyx/LimitEffect";

        string mPyxNum = "XianShi/Pyx/Num";
        string mAdd = "XianShi/Pyx/Add";
        string mReduce = "XianShi/Pyx/Reduce";
        string mMax = "XianShi/Pyx/Max";

        /// <summary>
        /// Quantity the player has chosen. It starts at 1, and Close sets it back to 1.
        /// RefreshNumShow and the Add, Reduce and Max handlers keep it within range.
        /// </summary>
        int mCurNum = 1;


        public string mOriName;
        NGUIParticle mNGUIEffect;
        /// <summary>
        /// Type 2 is the making mode. Refresh shows the break button only for types 0 and 1, and
        /// the make button only for type 2.
        /// </summary>
        int mType;//0：从魔印背包1：从装备魔印
        UILabel mNumLabel;
        /// <summary>
        /// Stock that Refresh counts for the current mode. It caps the quantity in break modes and
        /// decides whether the break button is usable.
        /// </summary>
        int mGoodsCount = 0;

        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        //传入索引值
        public void Open(string oriName, int type)
        {
            // A second Open while the dialog is open is ignored, so the first item and type stay.
            if (mState == UIModulesState.open)
            {
                return;
            }

            mType = type;

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1500, UI2DBase.IntractiveWhitSceneType.Default);

            //关闭按钮事件
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GameObject.transform.FindChild(mCloseBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose });

            mOriName = oriName;

            // The effect holder and the quantity label are cached here because PlayEffect, Close
            // and the quantity handlers use them later without looking them up again.
            mNGUIEffect = mUI2DBase.GameObject.transform.FindChild(mEffect).gameObject.GetComponent<NGUIParticle>();
            mNumLabel = mUI2DBase.FindChild(mPyxNum).gameObject.GetComponent<UILabel>();

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mMakingBtn).gameObject).onClick = OnClickMake;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mFenJieBtn).gameObject).onClick = OnClickFenJie;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mAdd).gameObject).onClick = OnClickAdd;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mReduce).gameObject).onClick = OnClickReduce;
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mMax).gameObject).onClick = OnClickMax;

            mUI2DBase.Show("");

            // The state must be open before Refresh runs, because Refresh returns early unless the
            // dialog is open.
            mState = UIModulesState.open;

            Refresh();

            RegistUpdate();

            //返回按钮
            if (mType == 0 || mType == 1)
            {
                // Types 0 and 1 register the back button with one title string, and type 2 with
                // another. Any other type registers no back event.
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(OnClickClose, StrTable.getStr(100931), new List<PublicEnum.MoneyType>() { PublicEnum.MoneyType.MT_MLJC, PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_JinBi });
            }
            else if (mType == 2)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(OnClickClose, StrTable.getStr(100932), new List<PublicEnum.MoneyType>() { PublicEnum.MoneyType.MT_MLJC, PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_JinBi });
            }

            OpenPost();
        }

        public override void Close()
        {
            // Close does nothing unless the dialog is open, so calling it twice is harmless.
            if (mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();

                // Returns any playing particle to the pool before the UI that holds it is
                // destroyed.
                if (mNGUIEffect.mInstance != null)
                {
                    Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mNGUIEffect.mInstance);
                    mNGUIEffect.UnHandleMatche();
                }

                // Resets the per-session values so that the next Open starts with quantity 1 and
                // an empty count.
                mNumLabel = null;
                mGoodsCount = 0;
                mCurNum = 1;

                mOriName = string.Empty;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                UnRegistUpdate();

                mState = UIModulesState.close;

                ClosePost("");
            }
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Keeps at most one effect attached: any current instance goes back to the pool before a
        /// new one is fetched and attached.
        /// </summary>
        void PlayEffect(string effectName)
        {
            //删掉粒子
            if (mNGUIEffect.mInstance != null)
            {
                Singleton<ParticlePoolManager>.GetSingleton().RetrieveInstant(mNGUIEffect.mInstance);
                mNGUIEffect.UnHandleMatche();
            }

            //创建粒子
            GameObject go = Singleton<ParticlePoolManager>.GetSingleton().getParticleGameModelInstant(effectName, false).ParticleGO;
            mNGUIEffect.HandleMatche(go);
        }

        /// <summary>
        /// Redraws the whole dialog for the current item and mode, then calls RefreshNumShow so the
        /// quantity controls match the new stock.
        /// </summary>
        void Refresh()
        {
            // Does nothing before Open has run or after Close has cleared the item name.
            if (mState != UIModulesState.open || mOriName == string.Empty)
            {
                return;
            }

            //标题
            if (mType == 0 || mType == 1)
            {
                // Break modes show the break button and its yield label and hide the make button
                // and its cost label. Type 2 below does the reverse.
                mUI2DBase.FindChild(mTitle).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100933);
                //魔印获得
                mUI2DBase.FindChild(mPyxLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100934);

                //魔印精粹获得
                mUI2DBase.FindChild(mPyxJCLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100935);

                mUI2DBase.FindChild(mFenJieBtn).gameObject.SetActive(true);
                mUI2DBase.FindChild(mFenJieHuoDe).gameObject.SetActive(true);

                mUI2DBase.FindChild(mMakingBtn).gameObject.SetActive(false);
                mUI2DBase.FindChild(mMakingCost).gameObject.SetActive(false);
            }
            else if (mType == 2)
            {
                mUI2DBase.FindChild(mTitle).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100936);
                //精造消耗
                mUI2DBase.FindChild(mPyxLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100937);

                //魔印精粹
                mUI2DBase.FindChild(mPyxJCLabel).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100938);

                mUI2DBase.FindChild(mFenJieBtn).gameObject.SetActive(false);
                mUI2DBase.FindChild(mFenJieHuoDe).gameObject.SetActive(false);

                mUI2DBase.FindChild(mMakingBtn).gameObject.SetActive(true);
                mUI2DBase.FindChild(mMakingCost).gameObject.SetActive(true);
            }

            // This configuration gives the icon, name, level and limit flag shown below.
            GoodsPropertyCfg info = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);
            MainPlayerGoodsInfo subInfo = null;

            if (mType == 2)
            {
                // In making mode the count adds the number of this item inlaid across all
                // formations to the count held in the bag.
                PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(mOriName, out subInfo);
                if (subInfo != null)
                {
                    mGoodsCount = subInfo.mCount;
                }
                mGoodsCount += PyxInfo.GetAllFormationInlayCount(mOriName, eFormationType.FORMATION_TYPE_NONE);
                mUI2DBase.GameObject.transform.FindChild(mNum).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100939), mGoodsCount);
            }
            else if (mType == 1)
            {
                // Type 1 counts only the copies inlaid in formations, because that is the stock it
                // breaks down.
                mGoodsCount = PyxInfo.GetAllFormationInlayCount(mOriName, eFormationType.FORMATION_TYPE_NONE);

                mUI2DBase.GameObject.transform.FindChild(mNum).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100940), mGoodsCount);
            }
            else if (mType == 0)
            {
                // Type 0 counts only the bag and falls back to 0 when the bag has no entry for
                // this item.
                PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(mOriName, out subInfo);
                if (subInfo != null)
                {
                    mGoodsCount = subInfo.mCount;
                }
                else
                {
                    mGoodsCount = 0;
                }

                mUI2DBase.GameObject.transform.FindChild(mNum).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100940), mGoodsCount);
            }

            //分解按钮
            if (mGoodsCount == 0)
            {
                // With nothing to break down, the break button is made unclickable (collider and
                // button both off) and drawn grey.
                BoxCollider boxCollider = mUI2DBase.GameObject.transform.FindChild(mFenJieBtn).gameObject.GetComponent<BoxCollider>();
                boxCollider.enabled = false;
                UIButton uiButton = mUI2DBase.GameObject.transform.FindChild(mFenJieBtn).gameObject.GetComponent<UIButton>();
                uiButton.enabled = false;
                CommonUtils.NewGreyIcon(mUI2DBase.GameObject.transform.FindChild(mFenJieBtn).gameObject.GetComponent<UISprite>());
            }
            else
            {
                BoxCollider boxCollider = mUI2DBase.GameObject.transform.FindChild(mFenJieBtn).gameObject.GetComponent<BoxCollider>();
                boxCollider.enabled = true;
                UIButton uiButton = mUI2DBase.GameObject.transform.FindChild(mFenJieBtn).gameObject.GetComponent<UIButton>();
                uiButton.enabled = true;

                // The icon is not brightened while the button is held down, so a refresh during a
                // press leaves the pressed look alone.
                if (uiButton.state != UIButtonColor.State.Pressed)
                {
                    CommonUtils.NewBrightIcon(mUI2DBase.GameObject.transform.FindChild(mFenJieBtn).gameObject.GetComponent<UISprite>());
                }
            }

            CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mIcon).gameObject.GetComponent<UISprite>(), info.mIconAtlasName, info.mIconSpriteName);
            mUI2DBase.GameObject.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = info.mDisplayName;
            mUI2DBase.GameObject.transform.FindChild(mLevel).gameObject.GetComponent<UILabel>().text = string.Format("Lv. {0}", info.mMoYinCfg.level);

            // The limit effect is shown only for items whose limit is above 0.
            if (info != null && info.mMoYinCfg.limit > 0)
            {
                mUI2DBase.FindChild(mPyxLimitEffect).gameObject.SetActive(true);
            }
            else
            {
                mUI2DBase.FindChild(mPyxLimitEffect).gameObject.SetActive(false);
            }

            RefreshNumShow();
        }

        void OnClickAdd(GameObject go)
        {
            if (mType == 0 || mType == 1)
            {
                // In break modes the quantity can never go above the stock.
                if (mCurNum + 1 <= mGoodsCount)
                {
                    mCurNum++;
                    mNumLabel.text = Convert.ToString(mCurNum);

                    RefreshNumShow();
                }
            }
            else if (mType == 2)
            {
                GoodsPropertyCfg info = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);
                // In making mode the cap is the essence divided by the cost of one, using integer
                // division, but never below 1. For example, 250 essence at a cost of 100 gives 2,
                // and 50 essence gives 1.
                int maxCount = Math.Max(1, PlayState.mainPlayer.Attribute.mMoLiJinCui / info.mMoYinCfg.makeCost);
                if(mCurNum + 1 <= maxCount)
                {
                    mCurNum++;
                    mNumLabel.text = Convert.ToString(mCurNum);

                    RefreshNumShow();
                }
            }
        }

        void OnClickReduce(GameObject go)
        {
            // The quantity never goes below 1 through this button.
            if (mCurNum >= 2)
            {
                mCurNum--;
                mNumLabel.text = Convert.ToString(mCurNum);

                RefreshNumShow();
            }
        }

        void OnClickMax(GameObject go)
        {
            if (mType == 0 || mType == 1)
            {
                // In break modes Max jumps to the full stock, which is 0 when nothing is owned.
                mCurNum = mGoodsCount;
            }
            else
            {
                GoodsPropertyCfg info = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);
                // Any type other than 0 or 1 uses the making cap from OnClickAdd.
                mCurNum = Math.Max(1, PlayState.mainPlayer.Attribute.mMoLiJinCui / info.mMoYinCfg.makeCost);
            }
            mNumLabel.text = Convert.ToString(mCurNum);

            RefreshNumShow();
        }

        void RefreshNumShow()
        {
            GoodsPropertyCfg info = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);

            // In break modes the quantity is capped at the stock, so with zero stock the label and
            // yield read 0.
            if (mType == 0 || mType == 1)
            {
                if (mCurNum > mGoodsCount)
                {
                    mCurNum = mGoodsCount;
                    mNumLabel.text = Convert.ToString(mCurNum);
                }
            }
            Transform trans = mUI2DBase.FindChild(mReduce);
            // Reduce is disabled at 1 or below, which matches the floor that OnClickReduce keeps.
            if (mCurNum <= 1)
            {
                trans.gameObject.GetComponent<BoxCollider>().enabled = false;
                trans.gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            }
            else
            {
                trans.gameObject.GetComponent<BoxCollider>().enabled = true;
                trans.gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            }

            trans = mUI2DBase.FindChild(mAdd);
            // Add is enabled only when one more unit still fits. In break modes it must stay
            // within the stock. In making mode the essence must cover cost × (mCurNum + 1). For
            // example, with a cost of 100, 250 essence and quantity 2, 300 is more than 250, so
            // Add is disabled.
            if ((mCurNum + 1 <= mGoodsCount) && (mType == 0 || mType == 1) ||
                (mType == 2 && ((PlayState.mainPlayer.Attribute.mMoLiJinCui >= (info.mMoYinCfg.makeCost * (mCurNum + 1))))))
            {
                trans.gameObject.GetComponent<BoxCollider>().enabled = true;
                trans.gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Normal, true);
            }
            else
            {
                trans.gameObject.GetComponent<BoxCollider>().enabled = false;
                trans.gameObject.GetComponent<UIButton>().SetState(UIButtonColor.State.Disabled, true);
            }

            // The cost label shows the total for the chosen quantity. The [FF0000] color tag is
            // added when the essence cannot pay for even a single unit.
            if (PlayState.mainPlayer.Attribute.mMoLiJinCui < info.mMoYinCfg.makeCost)
            {
                mUI2DBase.GameObject.transform.FindChild(mMakingCost).gameObject.GetComponent<UILabel>().text = string.Format("[FF0000]{0}", info.mMoYinCfg.makeCost * mCurNum);
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mMakingCost).gameObject.GetComponent<UILabel>().text = string.Format("{0}", info.mMoYinCfg.makeCost * mCurNum);
            }

            // The yield row is looked up by key 1 for items with no limit and key 2 otherwise,
            // together with the item level. The label shows that per-unit yield times the
            // quantity.
            KWPyxUpgradeProperty pxyUpgradeInfo = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoUpgradeProperty(info.mMoYinCfg.limit == 0 ? 1 : 2, info.mMoYinCfg.level);
            mUI2DBase.GameObject.transform.FindChild(mFenJieHuoDe).gameObject.GetComponent<UILabel>().text = string.Format("{0}", pxyUpgradeInfo.toJinCui * mCurNum);
        }

        void OnClickMake(GameObject go)
        {
            GoodsPropertyCfg info = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);

            // The request is blocked, with a short prompt, only when the essence cannot pay for
            // one unit. The quantity itself is already capped by the Add and Max buttons.
            if (PlayState.mainPlayer.Attribute.mMoLiJinCui < info.mMoYinCfg.makeCost)
            {
                Event evnt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evnt.AddParam("MSG", StrTable.getStr(100941));
                Singleton<EventManager>.GetSingleton().PostEvent(evnt);
                return;
            }

            // Asks the server to make mCurNum copies of this item.
            MsgMoWenUpgrade info_p = new MsgMoWenUpgrade();
            info_p.mw_name = mOriName;
            info_p.mw_count = mCurNum;

            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgMoWenMake, info_p, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Handles the server's make result. It is ignored if the dialog has been closed in the
        /// meantime.
        /// </summary>
        public void MakeServerReturn(MsgMoWenUpgrade info)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // Finishes any guide step that points at the make button.
            GuideUI.Instance().GuideEnd(mUI2DBase.FindChild(mMakingBtn).gameObject.GetInstanceID());

            // Refreshes first, so the counts and cost labels reflect the new essence and stock
            // before the effect and prompt appear.
            Refresh();

            //播特效
            PlayEffect("eff_ui_lw_mowenzhizuo_zhizuo");

            //播放音效
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_041");

            GoodsPropertyCfg info_r = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);
            if (info_r != null)
            {
                // The prompt uses the count from the server message, not the local quantity.
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(string.Format(StrTable.getStr(100942), info.mw_count, info_r.mDisplayName));
            }
        }

        /// <summary>
        /// Sends a break request for mCurNum copies of the current item as a one-item list.
        /// </summary>
        void OnClickFenJie(GameObject go)
        {
            // Type 1 sends the request for inlaid items and type 0 the bag request. Type 2 sends
            // nothing, as its break button is hidden.
            if (mType == 1)
            {
                MsgMoWenResolve info_p = new MsgMoWenResolve();
                MsgMoWenResolve.MsgMoWenResolveItem info_sub = new MsgMoWenResolve.MsgMoWenResolveItem();
                // The item is added before its fields are filled in. This works because the list
                // holds that same object.
                info_p.resolve_list.Add(info_sub);

                info_sub.mw_name = mOriName;
                info_sub.mw_count = mCurNum;

                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgMoWenResolveFromPutOn, info_p);
            }
            else if (mType == 0)
            {
                MsgMoWenResolve info_p = new MsgMoWenResolve();
                MsgMoWenResolve.MsgMoWenResolveItem info_sub = new MsgMoWenResolve.MsgMoWenResolveItem();
                info_p.resolve_list.Add(info_sub);

                info_sub.mw_name = mOriName;
                info_sub.mw_count = mCurNum;

                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgMoWenResolve, info_p);
            }
        }

        /// <summary>
        /// Handles the server's break result. It is ignored if the dialog has been closed in the
        /// meantime.
        /// </summary>
        public void FenJieServerReturn()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            Refresh();

            //播特效
            PlayEffect("eff_ui_lw_mowenzhizuo_fenjie");

            //播放音效
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_042");

            GoodsPropertyCfg info_p = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mOriName);
            if (info_p != null)
            {
                // Uses the same yield lookup as RefreshNumShow, but the prompt shows the per-unit
                // yield and is not multiplied by the quantity.
                KWPyxUpgradeProperty pxyUpgradeInfo = Singleton<KengWeiPyxPropertyMgr>.GetSingleton().GetKWFuMoUpgradeProperty(info_p.mMoYinCfg.limit == 0 ? 1 : 2, info_p.mMoYinCfg.level);
                Singleton<ShortPromptInDaTingSystem>.GetSingleton().PopShortPrompt(string.Format(StrTable.getStr(100943), pxyUpgradeInfo.toJinCui));
            }
        }
    }
}
