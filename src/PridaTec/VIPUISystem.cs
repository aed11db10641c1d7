/*
 * Drives a VIP window with two tabs: one pages through VIP levels to show their perks and a claim
 * button, and the other lists top-up offers. Init registers event handlers, and Open builds the UI
 * and caches its widgets, so Open must come before any refresh does anything. RefreshTeQuan and
 * RefreshChongZhi both go through RefreshVipTitle for the shared level and progress header. Events
 * from other systems re-enter through OnEvent and change nothing unless the window is open. A
 * static flag, cleared by a server event or by a two-second timeout in Update, blocks a second
 * top-up request while one is pending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// Widget references stay null until Open resolves them from the created UI and are dropped
    /// again in Close, so the refresh methods check mState before touching them.
    /// </summary>
    public class VIPUISystem
    {
        /// <summary>
        /// Lifecycle guard: Open returns early when the value is open, and Close, OnEvent, Update
        /// and the refresh methods act only while it is open.
        /// </summary>
        private UIModulesState mState;

        private UILabel mDiscription0Label;
        private UILabel mDiscription1Label;

        private UIScrollView mVIPDiscriptionItemScrollView;
        private UITable mVIPDiscriptionItemTable;

        private UIProgressBar mProgressBar;
        private UILabel mProgressBiLiLabel;

        private UISprite mRewardGoods1Sprite;
        private UISprite mRewardGoods1PinZhi;
        private UILabel mRewardGoods1Name;
        private UILabel mRewardGoods1Count;

        private UISprite mRewardGoods2Sprite;
        private UISprite mRewardGoods2PinZhi;
        private UILabel mRewardGoods2Name;
        private UILabel mRewardGoods2Count;

        private UISprite mRewardGoods3Sprite;
        private UISprite mRewardGoods3PinZhi;
        private UILabel mRewardGoods3Name;
        private UILabel mRewardGoods3Count;

        private UISprite mRewardGoods4Sprite;
        private UISprite mRewardGoods4PinZhi;
        private UILabel mRewardGoods4Name;
        private UILabel mRewardGoods4Count;

        private UILabel mDiscription2Label;
        private UILabel mDiscription2_2Label;

        /// <summary>
        /// Name passed to UIManager.Create2DUI in Open to instantiate the window.
        /// </summary>
        private string mVipUIName = "VIP";

        private string mCloseButtonStr = "Close";

        private string mVIPDiscriptionItem = "VIPDiscriptionItem";

        /// <summary>
        /// Slash-separated child paths resolved with FindChild from the window root, except
        /// mPinZhi, mDiscription2_2 and the "Label" and "Count" names, which are looked up under an
        /// already found child.
        /// </summary>
        private string mDiscription0 = "VIPTeQuan/Discription0";
        private string mDiscription1 = "VIPTeQuan/Discription1";

        private string mVIPDiscriptionItemScrollViewName = "VIPTeQuan/Scroll View";
        private string mVIPDiscriptionItemTableName = "VIPTeQuan/Scroll View/Table";

        private string mProgress = "Progress";
        private string mProgressBiLi = "Progress/bili";

        /// <summary>
        /// Prefix only, completed with a slot number 1 to 4 in RefreshTeQuan, so it must match the
        /// four mRewardGoodsN paths below.
        /// </summary>
        private string mRewardGoodsStr = "VIPTeQuan/RewardGoods";
        private string mRewardGoods1 = "VIPTeQuan/RewardGoods1";
        private string mPinZhi = "PinZhi";
        private string mRewardGoods2 = "VIPTeQuan/RewardGoods2";
        private string mRewardGoods3 = "VIPTeQuan/RewardGoods3";
        private string mRewardGoods4 = "VIPTeQuan/RewardGoods4";

        private string mDiscription2 = "Discription2";
        private string mDiscription2_2 ="Discription2_2";

        private string mFrontButtonStr = "VIPTeQuan/FrontButton";
        private string mNextButtonStr = "VIPTeQuan/NextButton";

        private string mFrontLabelStr = "VIPTeQuan/FrontLabel";
        private string mNextLabelStr = "VIPTeQuan/NextLabel";

        private string mLingQuButtonStr = "VIPTeQuan/LingQuButton";

        private string mVipLevelLabelStr = "VipLevelLabel";

        private string mBiaoQian_VIPTeQuan_WeiXuanZhongStr = "BiaoQian_VIPTeQuan_WeiXuanZhong";
        private string mBiaoQian_ChongZhi_WeiXuanZhongStr = "BiaoQian_ChongZhi_WeiXuanZhong";

        private string mNormalBg = "Back2";

        private string mChongZhiTableStr = "VIPChongZhi/liebiao/Table";
        private string mChongZhiBg = "BackShouChong2";

        private string mShouChongTip = "BackShouChong2/shouChongTiShi";
        /// <summary>
        /// Top-up rows and perk-card rows currently shown in the top-up table; RefreshChongZhi
        /// destroys and clears both before rebuilding.
        /// </summary>
        List<VIPChongZhiItem> mChongZhiItems = new List<VIPChongZhiItem>();
        List<VIPTeQuanCardItem> mTeQuanItems = new List<VIPTeQuanCardItem>();

        private UnityEngine.GameObject mFrontButton;
        private UnityEngine.GameObject mNextButton;

        private UILabel mFrontLabel;
        private UILabel mNextLabel;

        private UnityEngine.GameObject mLingQuButton;

        private UILabel mVipLevelLabel;

        private UIToggle mBiaoQian_ChongZhi_WeiXuanZhong;
        private UIToggle mBiaoQian_VIPTeQuan_WeiXuanZhong;

        private UITable mChongZhiTable;

        private EventReceiver eventReceiver;

        /// <summary>
        /// Public so a caller can choose which tab Open selects; Open reads it only once, after the
        /// widgets are cached.
        /// </summary>
        public VIPUIType mCurVIPUIType = VIPUIType.TEQUAN;

        private UI2DBase mVIPUI;

        /// <summary>
        /// Maps a reward slot's GameObject name, such as the last path segment of mRewardGoods1, to
        /// the goods shown in it, so OnRewardGoodsPressed can find what was pressed; RefreshTeQuan
        /// clears and refills it on each page change.
        /// </summary>
        private Dictionary<string, VipManager.RewardGoods> mRewardGoods = new Dictionary<string, VipManager.RewardGoods>();

        /// <summary>
        /// Static, so it is shared by every instance; true while a top-up request is in flight and
        /// blocks further EN_ClICK_CHONG_ZHI_ITEM requests.
        /// </summary>
        public static bool mWaitChongZhiServerBack = false;

        /// <summary>
        /// VIP level whose perk page is displayed, kept between 1 and VipManager.VIPMaxLevel by the
        /// Front and Next handlers.
        /// </summary>
        private int mCurShowVIPLevel;

        /// <summary>
        /// Seconds spent waiting for a top-up reply; Update clears the wait flag once it reaches 2.
        /// </summary>
        private float waitTime = 0.0f;
        /// <summary>
        /// Resets the window to a not-yet-created state and subscribes OnEvent to the five events
        /// it handles; it must run before Open for those events to arrive.
        /// </summary>
        public void Init()
        {
            mVIPUI = null;
            mState = UIModulesState.init;
            eventReceiver = new EventReceiver(OnEvent);
            eventReceiver.RegisterEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
            eventReceiver.RegisterEvent(EEventName.EN_REFRESH_VIP_TEQUAN_UI);
            eventReceiver.RegisterEvent(EEventName.EN_UPDATE_USER_PAY_INFO);
            eventReceiver.RegisterEvent(EEventName.EN_ClICK_CHONG_ZHI_ITEM);
            eventReceiver.RegisterEvent(EEventName.EN_REFRESH_CHONG_ZHI_UI_TABLE);
        }

        /// <summary>
        /// Unsubscribes the same five events Init registered; Init must have run first, because
        /// eventReceiver is created there.
        /// </summary>
        public void unInit()
        {
            mState = UIModulesState.unInit;
            eventReceiver.UnregisterEvent(EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE);
            eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_VIP_TEQUAN_UI);
            eventReceiver.UnregisterEvent(EEventName.EN_UPDATE_USER_PAY_INFO);
            eventReceiver.UnregisterEvent(EEventName.EN_ClICK_CHONG_ZHI_ITEM);
            eventReceiver.UnregisterEvent(EEventName.EN_REFRESH_CHONG_ZHI_UI_TABLE);
        }

        /// <summary>
        /// Calling it again while open does nothing, so widgets and click handlers are not looked
        /// up and attached twice.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Every later FindChild assumes these paths exist in the created prefab; each lookup
            // dereferences its result without a null check.
            mVIPUI = Singleton<UIManager>.GetSingleton().Create2DUI(mVipUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            mDiscription0Label = mVIPUI.GameObject.transform.FindChild(mDiscription0).gameObject.GetComponent<UILabel>();
            mDiscription1Label = mVIPUI.GameObject.transform.FindChild(mDiscription1).gameObject.GetComponent<UILabel>();
            mVIPDiscriptionItemScrollView = mVIPUI.GameObject.transform.FindChild(mVIPDiscriptionItemScrollViewName).gameObject.GetComponent<UIScrollView>();
            mVIPDiscriptionItemTable = mVIPUI.GameObject.transform.FindChild(mVIPDiscriptionItemTableName).gameObject.GetComponent<UITable>();
            mProgressBar = mVIPUI.GameObject.transform.FindChild(mProgress).gameObject.GetComponent<UIProgressBar>();
            mProgressBiLiLabel = mVIPUI.GameObject.transform.FindChild(mProgressBiLi).gameObject.GetComponent<UILabel>();
            mRewardGoods1Sprite = mVIPUI.GameObject.transform.FindChild(mRewardGoods1).gameObject.GetComponent<UISprite>();
            // Each of the four reward slots gets the same press handler, which tells slots apart
            // by GameObject name through mRewardGoods.
            UIEventListener.Get(mRewardGoods1Sprite.gameObject).onPress += OnRewardGoodsPressed;
            mRewardGoods1PinZhi = mRewardGoods1Sprite.transform.FindChild(mPinZhi).gameObject.GetComponent<UISprite>();
            mRewardGoods1Name = mRewardGoods1Sprite.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
            mRewardGoods1Count = mRewardGoods1Sprite.transform.FindChild("Count").gameObject.GetComponent<UILabel>();
            mRewardGoods2Sprite = mVIPUI.GameObject.transform.FindChild(mRewardGoods2).gameObject.GetComponent<UISprite>();
            UIEventListener.Get(mRewardGoods2Sprite.gameObject).onPress += OnRewardGoodsPressed;
            mRewardGoods2PinZhi = mRewardGoods2Sprite.transform.FindChild(mPinZhi).gameObject.GetComponent<UISprite>();
            mRewardGoods2Name = mRewardGoods2Sprite.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
            mRewardGoods2Count = mRewardGoods2Sprite.transform.FindChild("Count").gameObject.GetComponent<UILabel>();
            mRewardGoods3Sprite = mVIPUI.GameObject.transform.FindChild(mRewardGoods3).gameObject.GetComponent<UISprite>();
            UIEventListener.Get(mRewardGoods3Sprite.gameObject).onPress += OnRewardGoodsPressed;
            mRewardGoods3PinZhi = mRewardGoods3Sprite.transform.FindChild(mPinZhi).gameObject.GetComponent<UISprite>();
            mRewardGoods3Name = mRewardGoods3Sprite.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
            mRewardGoods3Count = mRewardGoods3Sprite.transform.FindChild("Count").gameObject.GetComponent<UILabel>();
            mRewardGoods4Sprite = mVIPUI.GameObject.transform.FindChild(mRewardGoods4).gameObject.GetComponent<UISprite>();
            UIEventListener.Get(mRewardGoods4Sprite.gameObject).onPress += OnRewardGoodsPressed;
            mRewardGoods4PinZhi = mRewardGoods4Sprite.transform.FindChild(mPinZhi).gameObject.GetComponent<UISprite>();
            mRewardGoods4Name = mRewardGoods4Sprite.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
            mRewardGoods4Count = mRewardGoods4Sprite.transform.FindChild("Count").gameObject.GetComponent<UILabel>();
            mDiscription2Label = mVIPUI.GameObject.transform.FindChild(mDiscription2).gameObject.GetComponent<UILabel>();
            mDiscription2_2Label = mDiscription2Label.transform.FindChild(mDiscription2_2).gameObject.GetComponent<UILabel>();
            
            mFrontButton = mVIPUI.GameObject.transform.FindChild(mFrontButtonStr).gameObject;
            mNextButton = mVIPUI.GameObject.transform.FindChild(mNextButtonStr).gameObject;

            mFrontLabel = mVIPUI.GameObject.transform.FindChild(mFrontLabelStr).gameObject.GetComponent<UILabel>();
            mNextLabel = mVIPUI.GameObject.transform.FindChild(mNextLabelStr).gameObject.GetComponent<UILabel>();

            mLingQuButton = mVIPUI.GameObject.transform.FindChild(mLingQuButtonStr).gameObject;

            mVipLevelLabel = mVIPUI.GameObject.transform.FindChild(mVipLevelLabelStr).gameObject.GetComponent<UILabel>();
            

            mBiaoQian_ChongZhi_WeiXuanZhong = mVIPUI.GameObject.transform.FindChild(mBiaoQian_ChongZhi_WeiXuanZhongStr).gameObject.GetComponent<UIToggle>();
            // NGUI toggles fire onChange when switched on and when switched off, so both handlers
            // check their toggle's value before refreshing.
            mBiaoQian_ChongZhi_WeiXuanZhong.onChange.Add(new EventDelegate(OnChongZhiBiaoQianClicked));
            mBiaoQian_VIPTeQuan_WeiXuanZhong = mVIPUI.GameObject.transform.FindChild(mBiaoQian_VIPTeQuan_WeiXuanZhongStr).gameObject.GetComponent<UIToggle>();
            mBiaoQian_VIPTeQuan_WeiXuanZhong.onChange.Add(new EventDelegate(OnTeQuanBiaoQianClicked));
            UIEventListener.Get(mVIPUI.GameObject.transform.FindChild(mCloseButtonStr).gameObject).onClick += OnCloseClicked;
            UIEventListener.Get(mFrontButton).onClick += OnFrontClicked;
            UIEventListener.Get(mNextButton).onClick += OnNextClicked;
            UIEventListener.Get(mLingQuButton).onClick += OnLingQuButtonClicked;

            mChongZhiTable = mVIPUI.GameObject.transform.FindChild(mChongZhiTableStr).gameObject.GetComponent<UITable>();
            // The state has to be open before the calls below, because RefreshTeQuan,
            // RefreshChongZhi and RefreshVipTitle return at once otherwise.
            mState = UIModulesState.open;

            CalCulateCurShowVIPLevel();

            // Setting the toggle values here can itself trigger the onChange handlers added above,
            // so the matching tab may refresh more than once during Open.
            switch (mCurVIPUIType)
            {
                case VIPUIType.PAY:
                    mBiaoQian_ChongZhi_WeiXuanZhong.value = true;
                    mBiaoQian_VIPTeQuan_WeiXuanZhong.value = false;
                    RefreshChongZhi();
                    break;
                case VIPUIType.TEQUAN:
                    mBiaoQian_ChongZhi_WeiXuanZhong.value = false;
                    mBiaoQian_VIPTeQuan_WeiXuanZhong.value = true;
                    RefreshTeQuan(mCurShowVIPLevel);
                    break;
            }
            mVIPUI.Show("");
        }

        /// <summary>
        /// Picks the page to show: the player's level plus one, capped at the maximum, unless a
        /// lower level still has an unclaimed reward. Example: at VIP 3 with a maximum of 10, the
        /// start is 4; if level 2's reward was never claimed, the loop stops at i = 2 and shows 2,
        /// and if levels 1 to 4 are all claimed it stays at 4.
        /// </summary>
        private void CalCulateCurShowVIPLevel()
        {
            mCurShowVIPLevel = PlayState.mainPlayer.Attribute.mVIPLevel;
            if (mCurShowVIPLevel < Singleton<VipManager>.GetSingleton().VIPMaxLevel)
            {
                ++mCurShowVIPLevel;
            }
            // Scans upward from level 1 and stops at the first unclaimed level, so the oldest
            // pending reward wins.
            for (int i = 1; i <= mCurShowVIPLevel; ++i)
            {
                if (!PlayState.mainPlayer.Attribute.isRewardGoodsGeted(i))
                {
                    mCurShowVIPLevel = i;
                    break;
                }
            }
            
        }

        /// <summary>
        /// Does nothing unless the window is open; otherwise it destroys the UI, drops widget
        /// references and resets the shared top-up wait flag and timer so a later Open starts
        /// without a pending request.
        /// </summary>
        public void Close()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            mChongZhiItems.Clear();

            mVIPUI.Hide();
            Singleton<UIManager>.GetSingleton().Destory2DUI(mVIPUI);
            mVIPUI = null;
            mChongZhiTable = null;
            mDiscription0Label = null;
            mVIPDiscriptionItemScrollView = null;
            mVIPDiscriptionItemTable = null;
            mProgressBar = null;
            mProgressBiLiLabel = null;
            mRewardGoods1Sprite = null;
            mRewardGoods2Sprite = null;
            mRewardGoods3Sprite = null;
            mRewardGoods4Sprite = null;
            mDiscription2Label = null;
            mWaitChongZhiServerBack = false;
            waitTime = 0.0f;
            mState = UIModulesState.close;
        }

        /// <summary>
        /// Shows the perk page for the given level: navigation arrows, claim button state,
        /// description rows and reward slots. Its callers always pass mCurShowVIPLevel, which is
        /// also the value written into mDiscription0Label below.
        /// </summary>
        private void RefreshTeQuan(int level)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            // The perk tab and the top-up tab use different backgrounds, and each refresh turns on
            // its own and hides the other.
            mVIPUI.GameObject.transform.FindChild(mNormalBg).gameObject.SetActive(true);
            mVIPUI.GameObject.transform.FindChild(mChongZhiBg).gameObject.SetActive(false);

            // At the top level there is no next page, so the Next arrow and its label are hidden;
            // otherwise the label shows a prefix string plus level + 1, for example level 4 gives
            // the prefix followed by 5.
            if (level == Singleton<VipManager>.GetSingleton().VIPMaxLevel)
            {
                mNextButton.SetActive(false);
                mNextLabel.gameObject.SetActive(false);
            }
            else
            {
                mNextLabel.gameObject.SetActive(true);
                mNextLabel.text = StrTable.getStr(101160, "Code.txt") + (level + 1).ToString();
                mNextButton.SetActive(true);
            }
            // Levels start at 1, so the Front arrow is hidden on page 1 or lower.
            if (level <= 1)
            {
                mFrontButton.SetActive(false);
                mFrontLabel.gameObject.SetActive(false);
            }
            else
            {
                mFrontLabel.gameObject.SetActive(true);
                mFrontLabel.text = StrTable.getStr(101160, "Code.txt") + (level - 1).ToString();
                mFrontButton.SetActive(true);
            }

            RefreshVipTitle();

            // Compares the page level with the player's VIP level from VipManager; a level not yet
            // reached shows a formatted hint instead of the claim button.
            if (level > Singleton<VipManager>.GetSingleton().GetVIPLevel())
            {
                mLingQuButton.SetActive(false);
                mDiscription1Label.gameObject.SetActive(true);
                mDiscription1Label.text = string.Format(StrTable.getStr(101161, "Code.txt"), level);
            }
            else
            {
                mLingQuButton.SetActive(true);
                mDiscription1Label.gameObject.SetActive(false);
                UISprite tempSprite = mLingQuButton.GetComponent<UISprite>();
                if (PlayState.mainPlayer.Attribute.isRewardGoodsGeted(level))
                {
                    // Strips any "Grey" from the current atlas name before appending it, so
                    // repeated refreshes give "XGrey" and not "XGreyGrey"; the else branch strips
                    // it to restore the normal atlas.
                    string tempIconAtlasName = tempSprite.atlas.name.Replace("Grey", "");
                    CommonUtils.SetIcon(tempSprite, tempIconAtlasName + "Grey", tempSprite.spriteName);
                    mLingQuButton.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100243, "Code.txt");
					mLingQuButton.transform.FindChild("Label/Label").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100243, "Code.txt");
                    // Turning off the collider keeps an already claimed reward from being clicked,
                    // while the greyed sprite and text only change how it looks.
                    mLingQuButton.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    CommonUtils.SetIcon(tempSprite, tempSprite.atlas.name.Replace("Grey", ""), tempSprite.spriteName);
                    mLingQuButton.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = StrTable.getStr(101162, "Code.txt");
					mLingQuButton.transform.FindChild("Label/Label").gameObject.GetComponent<UILabel>().text = StrTable.getStr(101162, "Code.txt");
                    mLingQuButton.GetComponent<Collider>().enabled =  true;
                }
               
            }

            // The description table is rebuilt from scratch on each page change, so old rows are
            // destroyed and the name-to-goods map is emptied before new content is added.
            CommonUtils.DestoryAllChildGameObject(mVIPDiscriptionItemTable.gameObject);
            mRewardGoods.Clear();
            mDiscription0Label.text = string.Format("{0}", mCurShowVIPLevel);
            
            // The first row shows the diamond total needed for this level through the LabelEmotion
            // child, with the plain Label hidden; the rows after it show the configured perk lines
            // in order.
            string tempString = string.Format(StrTable.getStr(101163, "Code.txt"), Singleton<VipManager>.GetSingleton().GetZuanShiNeedsCount(level));
            GameObject tempPrefab = ResourceManager.LoadPrefabCareLocal(mVIPDiscriptionItem);
            GameObject tempDiscriptionItem = NGUITools.AddChild(mVIPDiscriptionItemTable.gameObject, tempPrefab);
            tempDiscriptionItem.transform.FindChild("Label").gameObject.SetActive(false);
            tempDiscriptionItem.transform.FindChild("LabelEmotion").gameObject.SetActive(true);
            tempDiscriptionItem.transform.FindChild("LabelEmotion").GetComponent<UILabel>().text = tempString;
            // Assumes VIPDesMgr has a config for every level from 1 to the maximum, since the
            // result is dereferenced without a check.
            List<string> tempDiscriptionList = Singleton<VIPDesMgr>.GetSingleton().GetVIPDesCfg(level).mVIPDes;
            
            for (int i = 0; i < tempDiscriptionList.Count; ++i)
            {
                tempPrefab = ResourceManager.LoadPrefabCareLocal(mVIPDiscriptionItem);
                GameObject tempGameObject = NGUITools.AddChild(mVIPDiscriptionItemTable.gameObject, tempPrefab);
                UILabel tempLabel = tempGameObject.transform.FindChild("Label").GetComponent<UILabel>();
                tempLabel.text = tempDiscriptionList[i];
            }
            // The table is laid out before the scroll view resets, so the reset uses the new
            // content bounds and the list starts at its top.
            mVIPDiscriptionItemTable.Reposition();
            mVIPDiscriptionItemScrollView.ResetPosition();

            List<VipManager.RewardGoods> tempList = new List<VipManager.RewardGoods>();
            // For each goods entry the slot with the same 1-based number is filled with icon,
            // quality frame, colored name and count, and stars are cleared; the count label
            // appears only for more than one item.
            for (int i = 0; i < tempList.Count; ++i)
            {
                UISprite tempGoodsSprite = mVIPUI.GameObject.transform.FindChild(mRewardGoodsStr + (i + 1)).gameObject.GetComponent<UISprite>();
                UISprite tempPinzhi = tempGoodsSprite.transform.FindChild(mPinZhi).gameObject.GetComponent<UISprite>();
                UILabel tempName = tempGoodsSprite.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
                UILabel tempCount = tempGoodsSprite.transform.FindChild("Count").gameObject.GetComponent<UILabel>();
                tempGoodsSprite.gameObject.SetActive(true);
                GoodsPropertyCfg tempGoodsCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(tempList[i].mGoodsName);
                if (null != tempGoodsCfg)
                {
                    CommonUtils.SetIcon(tempGoodsSprite, tempGoodsCfg.mIconAtlasName, tempGoodsCfg.mIconSpriteName);
                    CommonUtils.SetGoodsQualityIcon(tempPinzhi, tempGoodsCfg);
                    SetStar(tempGoodsSprite.gameObject, 0);
                }
                tempName.text = CommonUtils.GoodsOrEquipColorText(tempList[i].mGoodsName);
                if (tempList[i].mGoodsCount > 1)
                {
                    tempCount.gameObject.SetActive(true);
                    tempCount.text = tempList[i].mGoodsCount.ToString();
                }
                else
                {
                    tempCount.gameObject.SetActive(false);
                }
                
                // Registers the slot under its GameObject name for the press tooltip;
                // Dictionary.Add throws on a duplicate key, which is why mRewardGoods is cleared
                // earlier in this method.
                mRewardGoods.Add(tempGoodsSprite.name, tempList[i]);
            }
            // Slots numbered above the list count, up to the fixed four, are hidden so a level
            // with fewer rewards shows no leftover icons from a previous page.
            if (tempList.Count < 4)
            {
                for (int i = tempList.Count + 1; i <= 4; ++i)
                {
                    string tempGoodsName = mRewardGoodsStr + (i);
                    UISprite tempGoodsSprite = mVIPUI.GameObject.transform.FindChild(tempGoodsName).gameObject.GetComponent<UISprite>();
                    tempGoodsSprite.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Expects children named "1" to "5" and turns on those up to star; star 0 hides all five,
        /// and a value of 5 or more shows all of them.
        /// </summary>
        private void SetStar(GameObject gameObject, int star)
        {
            for (int i = 1; i <= 5; ++i)
            {
                if (i <= star)
                {
                    gameObject.transform.FindChild("" + i).gameObject.SetActive(true);
                }
                else
                {
                    gameObject.transform.FindChild("" + i).gameObject.SetActive(false);
                }
            }
        }

    
        /// <summary>
        /// Always returns true. Anything arriving while the window is not open is ignored, because
        /// the widgets it would touch are null then.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            
            if (mState != UIModulesState.open)
            {
                return true;
            }
            switch (evt.GetName())
            {
                // A diamond purchase can raise the VIP level, so the page to show is worked out
                // again before redrawing.
                case EEventName.EN_MAINPLAYER_BUYZUANSHI_UPDATE:
                    {
                        CalCulateCurShowVIPLevel();
                        RefreshTeQuan(mCurShowVIPLevel);
                    }
                    break;
                case EEventName.EN_REFRESH_VIP_TEQUAN_UI:
                    {
                        // Ends the waiting state that OnLingQuButtonClicked put the claim button
                        // into, then redraws the page so the claimed look applies.
                        mLingQuButton.GetComponent<UIWaitSeverButton>().SeverReturn();
                        RefreshTeQuan(mCurShowVIPLevel);
                    }
                    break;
                case EEventName.EN_UPDATE_USER_PAY_INFO:
                    {
                        if (mState != UIModulesState.open)
                        {
                            break;
                        }
                        RefreshChongZhi();
                        // A pay-info update counts as the server's answer to the pending top-up
                        // request and clears the flag.
                        mWaitChongZhiServerBack = false;
                    }
                    break;
                case EEventName.EN_ClICK_CHONG_ZHI_ITEM:
                    {
                        // Only one top-up request may be outstanding; the flag is cleared by the
                        // pay-info event or after two seconds in Update.
                        if (mWaitChongZhiServerBack)
                        {
                            break;
                        }
                        // The clicked row passes its pay ID as an event parameter; an ID with no
                        // pay config is ignored, and the flag is left unset so later clicks still
                        // work.
                        UserPayCfg tempUserPayCfg = UserPayCfg.GetPayCfg(Convert.ToUInt32(evt.GetParam(VIPChongZhiItem.payIDParam)));
                        if(tempUserPayCfg == null)
                        {
                            break;
                        }
                        mWaitChongZhiServerBack = true;
                        CCMsgSdkPayIdAsk msg = new CCMsgSdkPayIdAsk();
                        msg.orderType = (int)tempUserPayCfg.ID;
                        msg.orderPriceRMB = (int)tempUserPayCfg.rmbCount;
                        // Asks the server for an order with this pay config's ID and price; the
                        // price is cast to int before sending.
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgSdkPayIdAsk, msg, ENetSession.ENS_C2S);
                        
                    }
                    break;
                case EEventName.EN_REFRESH_CHONG_ZHI_UI_TABLE:
                    {
                        // Posted at the end of RefreshChongZhi; repositionNow makes the NGUI table
                        // lay out the newly added rows on its next update, not straight away.
                        mChongZhiTable.repositionNow = true;
                    }
                    break;
                default:
                    break;
            }
            return true;
        }
        public void OnCloseClicked(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Moves one page down but not below 1; it still redraws when the page is already at 1.
        /// </summary>
        public void OnFrontClicked(GameObject go)
        {
            if(mCurShowVIPLevel > 1)
                mCurShowVIPLevel--;
            RefreshTeQuan(mCurShowVIPLevel);
        }

        /// <summary>
        /// Moves one page up but not past VIPMaxLevel; it redraws even when nothing changed.
        /// </summary>
        public void OnNextClicked(GameObject go)
        {
            if (mCurShowVIPLevel < Singleton<VipManager>.GetSingleton().VIPMaxLevel)
                mCurShowVIPLevel++;
            RefreshTeQuan(mCurShowVIPLevel);
        }

        /// <summary>
        /// NGUI calls this with state true on press and false on release, so holding a reward slot
        /// shows the item tooltip at the pointer and letting go hides it. Slots not in
        /// mRewardGoods, or goods without a property config, do nothing.
        /// </summary>
        public void OnRewardGoodsPressed(GameObject go, bool state)
        {
            VipManager.RewardGoods tempGoods;
            if (mRewardGoods.TryGetValue(go.name, out tempGoods))
            {
                if (Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(tempGoods.mGoodsName) == null)
                {
                    return;
                }
                if (state)
                {
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(tempGoods.mGoodsName, new Vector2(Input.mousePosition.x, Input.mousePosition.y), null);
                }
                else
                {
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                }
            }
        }

        /// <summary>
        /// Sends the claim request only for an unclaimed page, but always puts the button into its
        /// waiting state, which EN_REFRESH_VIP_TEQUAN_UI later ends.
        /// </summary>
        public void OnLingQuButtonClicked(GameObject go)
        {
            if(!PlayState.mainPlayer.Attribute.isRewardGoodsGeted(mCurShowVIPLevel))
            {
                CCMsgPriceVIPLevelAward msg = new CCMsgPriceVIPLevelAward();
                msg.priceLevel = mCurShowVIPLevel;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgPriceVIPLevelAward, msg, ENetSession.ENS_C2S);
            }
            go.GetComponent<UIWaitSeverButton>().WaitSever();
        }

        /// <summary>
        /// Refreshes only when this toggle becomes selected, not when it is cleared by the other
        /// tab.
        /// </summary>
        public void OnChongZhiBiaoQianClicked()
        {
            if (mBiaoQian_ChongZhi_WeiXuanZhong.value)
            RefreshChongZhi();
        }

        public void OnTeQuanBiaoQianClicked()
        {
            // Recomputes the page when the perk tab is selected, so switching back jumps to the
            // lowest unclaimed level and not the last viewed page.
            if (mBiaoQian_VIPTeQuan_WeiXuanZhong.value)
            {
                CalCulateCurShowVIPLevel();
                RefreshTeQuan(mCurShowVIPLevel);
            }
        }

        /// <summary>
        /// Rebuilds the top-up tab: it shows the top-up background, shows the first top-up hint
        /// while the player has no first top-up, then recreates one row per purchasable offer in
        /// sorted order.
        /// </summary>
        public void RefreshChongZhi()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            RefreshVipTitle();

            mVIPUI.GameObject.transform.FindChild(mNormalBg).gameObject.SetActive(false);
            mVIPUI.GameObject.transform.FindChild(mChongZhiBg).gameObject.SetActive(true);
            mVIPUI.GameObject.transform.FindChild(mShouChongTip).gameObject.SetActive(!(PlayState.mainPlayer.Attribute.mHas1stChongZhi));
            // Rows from an earlier build are destroyed before new ones are added to the same
            // table, so repeated refreshes do not stack duplicates.
            for (int i = 0; i < mChongZhiItems.Count; ++i)
            {
                mChongZhiItems[i].DestroySelf();
            }
            mChongZhiItems.Clear();
            for (int i = 0; i < mTeQuanItems.Count; ++i)
            {
                mTeQuanItems[i].DestroySelf();
            }
            mTeQuanItems.Clear();
			
			List<UserPayCfg> tempUserPayCfgList = UserPayCfg.GetCurBuyList();
            bool tempIs1stChongZhi = !(PlayState.mainPlayer.Attribute.mHas1stChongZhi);
            // Orders offers with recommended ones first; after the first top-up, offers with a
            // larger extra diamond award that has time left come next; then higher Type values
            // come first, and cheaper offers come before dearer ones. Example: two non-recommended
            // offers of the same Type with no active bonus, priced 6 and 30, sort as 6 then 30.
            tempUserPayCfgList.Sort((UserPayCfg a, UserPayCfg b) =>
            {
                if (a.IsRecommand && !b.IsRecommand)
                {
                    return -1;
                }
                if (!a.IsRecommand && b.IsRecommand)
                {
                    return 1;
                }
                // Before the first top-up, extra awards are skipped in the ordering, so bonuses do
                // not affect it.
                if (!tempIs1stChongZhi)
                {
                    uint atempAwardCount = 0;
                    if (a.GetExtAwardTimeLeft() > 0)
                        atempAwardCount = a.ZuanShiExtAward;
                    uint btempAwardCount = 0;
                    if (b.GetExtAwardTimeLeft() > 0)
                        btempAwardCount = b.ZuanShiExtAward;
                    if (atempAwardCount > btempAwardCount)
                    {
                        return -1;
                    }
                    else if (atempAwardCount < btempAwardCount)
                    {
                        return 1;
                    }
                }
                if (a.Type > b.Type)
                {
                    return -1;
                }
                else if (a.Type < b.Type)
                {
                    return 1;
                }
                if (a.rmbCount < b.rmbCount)
                {
                    return -1;
                }
                else
                {
                    return 1;
                }
            });


            // Diamond offers always get a row. Other offer types appear only while perk cards are
            // enabled for the player, and the UPT_ZHIZUNKA card is left out once the player has
            // bought it.
            for (int i = 0; i < tempUserPayCfgList.Count; ++i)
            {
                if (tempUserPayCfgList[i].Type == PublicEnum.UserPayGoodsType.UPT_ZUANSHI)
                {
                    mChongZhiItems.Add(new VIPChongZhiItem(mChongZhiTable, tempUserPayCfgList[i]));
                }
                else if (PlayState.mainPlayer.Attribute.mTeQuanCardEnabled)
                {
                    if (!PlayState.mainPlayer.Attribute.mHasBoughtZhiZunCard || tempUserPayCfgList[i].Type != PublicEnum.UserPayGoodsType.UPT_ZHIZUNKA)
                        mTeQuanItems.Add(new VIPTeQuanCardItem(mChongZhiTable, tempUserPayCfgList[i]));
                }
            }
            
            // Layout is deferred through an event, which OnEvent turns into a table reposition.
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_CHONG_ZHI_UI_TABLE));
        }

        /// <summary>
        /// Fills the shared header with the VIP level and progress toward the next level, and hides
        /// the progress parts at the top level. Example: at VIP 2 with thresholds of 100 for level
        /// 2 and 300 for level 3 and 150 diamonds bought, progress is 50 of 200, so the bar is
        /// 0.25, the text reads "50/200", 150 are still needed and the next level shown is 3.
        /// </summary>
        private void RefreshVipTitle()
        {
            if (mState != UIModulesState.open)
            {
                return;
            }

            mVipLevelLabel.text = Singleton<VipManager>.GetSingleton().GetVIPLevel().ToString();
            if (PlayState.mainPlayer.Attribute.mVIPLevel == Singleton<VipManager>.GetSingleton().VIPMaxLevel )
            {
                mDiscription2Label.gameObject.SetActive(false);
                mProgressBar.gameObject.SetActive(false);
            }
            else
            {
                mDiscription2Label.gameObject.SetActive(true);
                mProgressBar.gameObject.SetActive(true);

                int tempGetVipLevel = PlayState.mainPlayer.Attribute.mVIPLevel;
                // Diamonds bought beyond the current level's threshold, clamped at 0 so the bar
                // never goes negative.
                int tempCurZuanShi = PlayState.mainPlayer.Attribute.mCurBuyZuanShi - Singleton<VipManager>.GetSingleton().GetZuanShiNeedsCount(tempGetVipLevel);
                if (tempCurZuanShi < 0)
                {
                    tempCurZuanShi = 0;
                }

                // Diamonds still missing for the next level: the gap between the two thresholds
                // minus what is already earned in this level.
                int tempNextLevelNeedZuanShi = Singleton<VipManager>.GetSingleton().GetZuanShiNeedsCount(PlayState.mainPlayer.Attribute.mVIPLevel + 1) -
                    Singleton<VipManager>.GetSingleton().GetZuanShiNeedsCount(PlayState.mainPlayer.Attribute.mVIPLevel) -
                    tempCurZuanShi;

                mProgressBar.value = tempCurZuanShi /
                        (float)(Singleton<VipManager>.GetSingleton().GetZuanShiNeedsCount(PlayState.mainPlayer.Attribute.mVIPLevel + 1) -
                        Singleton<VipManager>.GetSingleton().GetZuanShiNeedsCount(PlayState.mainPlayer.Attribute.mVIPLevel));
                mProgressBiLiLabel.text = tempCurZuanShi +
                        "/" +
                        (Singleton<VipManager>.GetSingleton().GetZuanShiNeedsCount(PlayState.mainPlayer.Attribute.mVIPLevel + 1) -
                        Singleton<VipManager>.GetSingleton().GetZuanShiNeedsCount(PlayState.mainPlayer.Attribute.mVIPLevel))
                    ;
                // "N0" formats with group separators and no decimals, using the current culture.
                mDiscription2Label.text = tempNextLevelNeedZuanShi.ToString("N0");
                mDiscription2_2Label.text = (PlayState.mainPlayer.Attribute.mVIPLevel + 1).ToString();
            }
            
        }

        /// <summary>
        /// Expected to be called every frame with the frame time. While a top-up request is pending
        /// it adds up the elapsed time and clears the flag after two seconds, so a missing reply
        /// does not block top-up clicks for good. When nothing is pending, the timer is reset.
        /// </summary>
        public void Update(float deltaTime)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            if (mWaitChongZhiServerBack)
            {
                waitTime += deltaTime;
                if (waitTime >= 2.0f)
                {
                    mWaitChongZhiServerBack = false;
                }
            }
            else
            {
                waitTime = 0;
            }
            
        }
    }
}
