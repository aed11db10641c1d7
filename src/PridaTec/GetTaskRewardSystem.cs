/*
 * Shows a reward popup for the entries in the static CurrentInfo, and once EN_REWARD_CONFIRM
 * arrives it turns each reward into a short prompt. The popup uses a one-item layout or a
 * scrolling multi-item layout. Callers fill CurrentInfo and call Open, which builds a fresh 2D UI,
 * binds the close and confirm buttons, fills it through Refresh and fades it in. Clicks go to
 * CurrentInfo's CloseHandle or ComfirmHandle, and pressing a reward shows a tooltip found through
 * the object-to-name map in NonPersistenLogicMember. Close destroys the UI, drops that map and
 * clears CurrentInfo, so each opening needs freshly filled data; Init must run first so the
 * confirm event is registered.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using PridaTec;

namespace PridaTec
{
    /// <summary>
    /// Lifecycle is Init, then any number of Open and Close pairs, then UnInit, with mState moving
    /// through the matching UIModulesState values.
    /// </summary>
    public class GetTaskRewardSystem
    {
        /// <summary>
        /// Stops Open from reopening and Close from closing twice, and keeps OnEvent from acting
        /// while no window exists.
        /// </summary>
        private UIModulesState mState;
        /// <summary>
        /// Created in Init and dropped in UnInit; it forwards EN_REWARD_CONFIRM to OnEvent.
        /// </summary>
        private EventReceiver mEventReceiver;
        /// <summary>
        /// Name passed to Create2DUI when Open builds the window.
        /// </summary>
        private string mUIName = "RenWuWuPingHuoDe";
        /// <summary>
        /// Path of a node under the UI root whose click is bound to CloseOnClick, alongside the two
        /// close buttons.
        /// </summary>
        private string mQuanPingZhuDang = "QuanPingZhuDang";
        /// <summary>
        /// Node that PlayBornAniFadeIn animates when the window opens; the layout paths below all
        /// start under it.
        /// </summary>
        private string mRootName = "XianShi_5_20";

        /// <summary>
        /// Shared input for the popup: mAllPrice, mTitleName, mConfirmName, mConfirmGrey and the
        /// handles must be set before Open. Being static, it is cleared by Close for every reader.
        /// </summary>
        public static GetTaskRewardSystemInfo CurrentInfo = new GetTaskRewardSystemInfo();
        /// <summary>
        /// The live window, set by Open and nulled by Close; every FindChild path in BindEvent and
        /// Refresh is resolved against its GameObject.
        /// </summary>
        private UI2DBase mUI2DBase;
        /// <summary>
        /// Per-opening state, recreated in Open so press lookups never see objects from an earlier
        /// window.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        //需要的节点
        private string mOneType = "XianShi_5_20/YiGe";
        /// <summary>
        /// Paths for the one-reward layout, relative to the UI root; under the goods node sit the
        /// normal, special and WuJiang slots, and Refresh activates one of them for the reward's
        /// kind.
        /// </summary>
        private string mOneType_Title = "XianShi_5_20/YiGe/Title";
        private string mOneType_ConfirmSprite = "XianShi_5_20/YiGe/QueDing";
        private string mOneType_ConfirmLabel = "XianShi_5_20/YiGe/QueDing/Label";
        private string mOneType_Close = "XianShi_5_20/YiGe/GuanBi";
        private string mOneType_Confirm = "XianShi_5_20/YiGe/QueDing";
        private string mOneType_Goods = "XianShi_5_20/YiGe/WuPing";
        private string mOneType_GoodsName = "XianShi_5_20/YiGe/WuPing/MingCheng";
        private string mOneType_GoodsCount = "XianShi_5_20/YiGe/WuPing/ShuLiang";
        private string mOneType_GoodsNormal = "XianShi_5_20/YiGe/WuPing/WuPing";
        private string mOneType_GoodsNormal_PinJieKuang = "XianShi_5_20/YiGe/WuPing/WuPing/PinJieKuang";
        private string mOneType_GoodsNormal_SuiPianIcon = "XianShi_5_20/YiGe/WuPing/WuPing/SuiPianIcon";
        private string mOneType_GoodsNormal_Icon = "XianShi_5_20/YiGe/WuPing/WuPing/TuBiao";
        /// <summary>
        /// Format path whose {0} receives a star number counted from 1, so star 2 becomes
        /// .../XinJi/2.
        /// </summary>
        private string mOneType_GoodsNormal_Star = "XianShi_5_20/YiGe/WuPing/WuPing/XinJi/{0}";
        private string mOneType_GoodsSpecial = "XianShi_5_20/YiGe/WuPing/TeShu";
        private string mOneType_GoodsSpecial_Glod = "XianShi_5_20/YiGe/WuPing/TeShu/JinBi";
        private string mOneType_GoodsSpecial_RMB = "XianShi_5_20/YiGe/WuPing/TeShu/ZuanShi";
        private string mOneType_GoodsSpecial_EXP = "XianShi_5_20/YiGe/WuPing/TeShu/JinYan";
        private string mOneType_GoodsSpecial_WNSP = "XianShi_5_20/YiGe/WuPing/TeShu/WNSP";
        private string mOneType_GoodsSpecial_JJCJF = "XianShi_5_20/YiGe/WuPing/TeShu/JJCJF";
        private string mOneType_GoodsSpecial_TiLi = "XianShi_5_20/YiGe/WuPing/TeShu/TiLi";
        private string mOneType_GoodsSpecial_YinPo = "XianShi_5_20/YiGe/WuPing/TeShu/YinPo";
        private string mOneType_GoodsWuJiang = "XianShi_5_20/YiGe/WuPing/WuJiang";
        private string mOneType_GoodsWuJiang_PinJie = "XianShi_5_20/YiGe/WuPing/WuJiang/PinJieKuang";
        private string mOneType_GoodsWuJiang_Head = "XianShi_5_20/YiGe/WuPing/WuJiang/TouXiang";
        /// <summary>
        /// Stars here are children named 1, 2, 3 and so on, appended with a slash rather than
        /// through a format string.
        /// </summary>
        private string mOneType_GoodsWuJiang_Star = "XianShi_5_20/YiGe/WuPing/WuJiang/XinJi";

        /// <summary>
        /// Paths for the layout used when there are two or more rewards.
        /// </summary>
        private string mMultiType = "XianShi_5_20/DuoGe";
        private string mMultiType_Title = "XianShi_5_20/DuoGe/Title";
        private string mMultiType_ConfirmSprite = "XianShi_5_20/DuoGe/QueDing";
        private string mMultiType_ConfirmLabel = "XianShi_5_20/DuoGe/QueDing/Label";
        private string mMultiType_Close = "XianShi_5_20/DuoGe/GuanBi";
        private string mMultiType_Confirm = "XianShi_5_20/DuoGe/QueDing";
        /// <summary>
        /// Grid used for three or more rewards; Refresh chooses between this one and the two-reward
        /// grid on the next line.
        /// </summary>
        private string mMultiType_Container_Multi = "XianShi_5_20/DuoGe/Scroll View_DuoGe/RongQi";
        private string mMultiType_Container_Two = "XianShi_5_20/DuoGe/Scroll View_LiangGe/RongQi";

        /// <summary>
        /// Prefab name loaded in the multi layout; the paths after it are relative to each
        /// instantiated copy, not to the UI root.
        /// </summary>
        private string mRewardItem = "RenWuWuPingHuoDe_WuPingItem";
        private string mRewardItem_GoodsName = "MingCheng";
        private string mRewardItem_GoodsCount = "ShuLiang";
        private string mRewardItem_GoodsNormal = "WuPing";
        private string mRewardItem_GoodsNormal_PinJieKuang = "WuPing/PinJieKuang";
        private string mRewardItem_GoodsNormal_Icon = "WuPing/TuBiao";
        private string mRewardItem_GoodsNormal_Star = "WuPing/XinJi/{0}";
        private string mRewardItem_GoodsNormal_SuiPianIcon = "WuPing/SuiPianIcon";
        private string mRewardItem_GoodsSpecial = "TeShu";
        private string mRewardItem_GoodsSpecial_Glod = "TeShu/JinBi";
        private string mRewardItem_GoodsSpecial_RMB = "TeShu/ZuanShi";
        private string mRewardItem_GoodsSpecial_EXP = "TeShu/JinYan";
        private string mRewardItem_GoodsSpecial_WNSP = "TeShu/WNSP";
        private string mRewardItem_GoodsSpecial_JJCJF = "TeShu/JJCJF";
        private string mRewardItem_GoodsSpecial_TiLi = "TeShu/TiLi";
        private string mRewardItem_GoodsSpecial_YinPo = "TeShu/YinPo";
        private string mRewardItem_GoodsWuJiang = "WuJiang";
        private string mRewardItem_GoodsWuJiang_PinJie = "WuJiang/PinJieKuang";
        private string mRewardItem_GoodsWuJiang_Head = "WuJiang/TouXiang";
        private string mRewardItem_GoodsWuJiang_Star = "WuJiang/XinJi";




        public void Init()
        {
            // OnEvent is the callback for every event this receiver gets, and only
            // EN_REWARD_CONFIRM is registered.
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_REWARD_CONFIRM);
            mState = UIModulesState.init;
        }

        /// <summary>
        /// Unregisters the event but does not call Close, so a window still open here stays on
        /// screen while mState is overwritten.
        /// </summary>
        public void UnInit()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_REWARD_CONFIRM);
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Has no per-frame work; the popup reacts only to clicks and events.
        /// </summary>
        public void Update()
        {

        }

        /// <summary>
        /// CurrentInfo must already be filled, because Refresh reads it straight away.
        /// </summary>
        public void Open()
        {
            // A second Open while open returns early and leaves the existing window and its
            // content as they are.
            if (UIModulesState.open == mState)
            {
                return;
            }
            // A new map each time, so the Add calls in Refresh cannot collide with keys from an
            // earlier opening.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            // Handlers attach to the UI just created, so they do not pile up across openings.
            BindEvent();

            // Content is built before Show so the window never appears unfilled. With an empty
            // mAllPrice, Refresh returns early and the window is still shown and marked open.
            Refresh();

            mUI2DBase.Show("");

            // The fade starts after Show, so the animated root is already visible.
            TweenAniUtils.GetSingleton().PlayBornAniFadeIn(mUI2DBase, mRootName, null, null);

            // The state is set last, so OnEvent ignores the confirm event until the window is
            // fully built.
            mState = UIModulesState.open;
        }

        /// <summary>
        /// Only an open window is torn down; calling Close again does nothing.
        /// </summary>
        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                // Both tooltips are hidden here because the release that normally hides them comes
                // from reward objects that are about to be destroyed.
                UIModulesManager.GetSingleton().CommonTooltip.Hide();
                UIModulesManager.GetSingleton().WuPingTooltip.Hide();

                mNonPersistenLogicMember = null;
                // Resets the shared info, so the caller must fill it again before the next Open.
                CurrentInfo.Clear();

                mUI2DBase.Hide();
                // Destroying the UI also discards every instantiated reward item and the listeners
                // bound to it.
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// The three close targets share CloseOnClick and both confirm buttons share
        /// ConfirmOnClick, so the buttons behave the same whichever layout Refresh activates.
        /// </summary>
        private void BindEvent()
        {
            global::UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mOneType_Close).gameObject).onClick += CloseOnClick;
            global::UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mMultiType_Close).gameObject).onClick += CloseOnClick;
            global::UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mQuanPingZhuDang).gameObject).onClick += CloseOnClick;

            global::UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mOneType_Confirm).gameObject).onClick += ConfirmOnClick;
            global::UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mMultiType_Confirm).gameObject).onClick += ConfirmOnClick;
        }

        /// <summary>
        /// Levels every reward, sorts the list, then fills either the one-item layout or the
        /// multi-item grid. Each reward kind is recognised by comparing mName with string-table
        /// entries; a name that matches none of them is treated as ordinary goods or equipment.
        /// </summary>
        private void Refresh()
        {
            // mLevel must be computed before sorting, because the comparison below reads it.
            for (int i = 0; i < CurrentInfo.mAllPrice.Count; i++)
            {
                CurrentInfo.mAllPrice[i].calcuteLevel();
            }

            // Subtracting a from b sorts by mLevel in descending order: levels 3, 5, 1 become 5,
            // 3, 1. The highest-level reward comes first, and it is the one the single layout
            // shows.
            CurrentInfo.mAllPrice.Sort((GetTaskRewardSystemInfo.PriceItem a, GetTaskRewardSystemInfo.PriceItem b) =>
            {
                return b.mLevel - a.mLevel;
            });

            // Checked after sorting; an empty list is logged together with the title and neither
            // layout is activated.
            if (CurrentInfo.mAllPrice.Count == 0)
            {
                Debug.LogException(new Exception("the reward is null!!! 并且title是: " + CurrentInfo.mTitleName));
                return;
            }
            // Exactly one reward uses the YiGe layout; every other non-zero count goes to the
            // DuoGe branch.
            if (1 == CurrentInfo.mAllPrice.Count)
            {
                mUI2DBase.GameObject.transform.FindChild(mOneType).gameObject.SetActive(true);
                // The count label and its Shadow child both get an x prefix, so mCount 5 reads x5.
                mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsCount).gameObject.GetComponent<UILabel>().text = "x" + CurrentInfo.mAllPrice[0].mCount.ToString();
                mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsCount + "/Shadow").gameObject.GetComponent<UILabel>().text = "x" + CurrentInfo.mAllPrice[0].mCount.ToString();
                // Each special name gets its own colored text from CommonUtils and activates the
                // special container plus the matching icon child.
                if (StrTable.getStr(100048u, "Code.txt") == CurrentInfo.mAllPrice[0].mName)
                {
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.JinBiColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.JinBiColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial_Glod).gameObject.SetActive(true);
                }
                else if (StrTable.getStr(100076u, "Code.txt") == CurrentInfo.mAllPrice[0].mName)
                {
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.RMBColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.RMBColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial_RMB).gameObject.SetActive(true);
                }
                else if (StrTable.getStr(100075u, "Code.txt") == CurrentInfo.mAllPrice[0].mName)
                {
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.JinYanColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.JinYanColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial_EXP).gameObject.SetActive(true);
                }
                else if (StrTable.getStr(100077u, "Code.txt") == CurrentInfo.mAllPrice[0].mName)
                {
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.WNSPColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.WNSPColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial_WNSP).gameObject.SetActive(true);
                }
                else if (StrTable.getStr(100050u, "Code.txt") == CurrentInfo.mAllPrice[0].mName)
                {
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.JJCJFColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.JJCJFColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial_JJCJF).gameObject.SetActive(true);
                }
                else if (StrTable.getStr(100049u, "Code.txt") == CurrentInfo.mAllPrice[0].mName)
                {
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.TiLiFColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.TiLiFColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial_TiLi).gameObject.SetActive(true);
                }
                else if (StrTable.getStr(100078u, "Code.txt") == CurrentInfo.mAllPrice[0].mName)
                {
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.YinPoColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.YinPoColorText();
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial).gameObject.SetActive(true);
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsSpecial_YinPo).gameObject.SetActive(true);
                }
                else if (StrTable.getStr(100179u, "Code.txt") == CurrentInfo.mAllPrice[0].mName)
                {
                    // WuJiang rewards are looked up in the main player's data by mWuJiangIndex
                    // rather than by mName, and show that entry's big-head sprite.
                    WuJiangInfo wuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(CurrentInfo.mAllPrice[0].mWuJiangIndex);
                    CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsWuJiang_Head).gameObject.GetComponent<UISprite>(), wuJiangInfo.WuJiangCfg.uBigHeadAtalsName, wuJiangInfo.WuJiangCfg.uBigHeadSpriteName);
                    // Only as many stars as GetStarViewCount returns are updated and shown;
                    // children past that count keep their prefab state.
                    int count = WuJiangUpStarProperty.GetStarViewCount(wuJiangInfo.Stars);
                    for (int i = 1; i <= count; i++)
                    {
                        WuJiangUpStarProperty.UpdateWuJiangStarIcon(wuJiangInfo.Stars, i, mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsWuJiang_Star + "/" + (i).ToString()).gameObject.GetComponent<UISprite>(), false);
                        mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsWuJiang_Star + "/" + i.ToString()).gameObject.SetActive(true);
                    }
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsWuJiang).gameObject.SetActive(true);
                }
                else
                {
                    // Branch for ordinary goods or equipment. It activates the normal slot, then
                    // fills the name, quality frame, icon, fragment marker and stars from mName.
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsNormal).gameObject.SetActive(true);
                    // atlasName and spriteName start empty and hold whatever GetGoodsInfo writes
                    // back through ref.
                    string atlasName = "";
                    string spriteName = "";
                    uint _quality = 0;
                    string _name = "";
                    bool isGoods = CommonUtils.GetGoodsInfo(CurrentInfo.mAllPrice[0].mName, ref atlasName, ref spriteName, ref _quality, ref _name);
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.GoodsOrEquipColorText(CurrentInfo.mAllPrice[0].mName);
                    mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.GoodsOrEquipColorTextShadow(CurrentInfo.mAllPrice[0].mName);
                    // The quality frame is drawn only when GetGoodsInfo returns true.
                    if (isGoods)
                    {
                        CommonUtils.SetGoodsQualityIcon(mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsNormal_PinJieKuang).gameObject.GetComponent<UISprite>(), CurrentInfo.mAllPrice[0].mName);
                    }
                    // The icon is set whether or not GetGoodsInfo returned true.
                    CommonUtils.SetIcon(mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsNormal_Icon).gameObject.GetComponent<UISprite>(), atlasName, spriteName);
                    CommonUtils.UpdateSuiPianIcon(GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(CurrentInfo.mAllPrice[0].mName), mUI2DBase.GameObject.transform.FindChild(mOneType_GoodsNormal_SuiPianIcon).gameObject, false);
                    // Stars are switched on from 1 up to mStar. For example, mStar 2 activates
                    // .../WuPing/WuPing/XinJi/1 and .../XinJi/2, and mStar 0 activates none.
                    for (int i = 1; i <= CurrentInfo.mAllPrice[0].mStar; ++i)
                    {
                        CommonUtils.GetGameObject(mUI2DBase, string.Format(mOneType_GoodsNormal_Star, i)).SetActive(true);
                    }
                }
                CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mOneType_Title, "Shadow", CurrentInfo.mTitleName);
                // An empty mConfirmName keeps the button text the prefab already has.
                if ("" != CurrentInfo.mConfirmName)
                {
                    CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mOneType_ConfirmLabel, "Shadow", CurrentInfo.mConfirmName);
                }

                // Greying swaps to an atlas named after the current one plus Grey and keeps the
                // sprite, so an atlas called X becomes XGrey. The collider is then disabled so
                // clicks never reach ConfirmOnClick.
                if (CurrentInfo.mConfirmGrey)
                {
                    UISprite sp = mUI2DBase.GameObject.transform.FindChild(mOneType_ConfirmSprite).gameObject.GetComponent<UISprite>();
                    CommonUtils.SetIcon(sp, sp.atlas.name + "Grey", sp.spriteName);
                    mUI2DBase.GameObject.transform.FindChild(mOneType_ConfirmSprite).gameObject.GetComponent<BoxCollider>().enabled = false;
                }
                // Registers the goods node for tooltip lookup; the key is the same node that gets
                // the press listener on the next line.
                mNonPersistenLogicMember.mWuPings.Add(mUI2DBase.GameObject.transform.FindChild(mOneType_Goods).gameObject, CurrentInfo.mAllPrice[0].mName);
                global::UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mOneType_Goods).gameObject).onPress += WuPingOnPress;
            }
            else
            {
                // Two or more rewards: the same per-kind filling as above, repeated on one prefab
                // copy per reward inside a grid.
                mUI2DBase.GameObject.transform.FindChild(mMultiType).gameObject.SetActive(true);

                string str = "";
                // Exactly two rewards use the LiangGe scroll view and three or more use the DuoGe
                // one; str keeps the chosen grid path for the AddChild and Reposition calls below.
                if (2 == CurrentInfo.mAllPrice.Count)
                {
                    str = mMultiType_Container_Two;
                }
                else
                {
                    str = mMultiType_Container_Multi;
                }
                // The grid is found by its path, but it is its parent scroll view that gets
                // activated.
                mUI2DBase.GameObject.transform.FindChild(str).gameObject.transform.parent.gameObject.SetActive(true);

                // Same greying as the single layout, applied to the DuoGe confirm button.
                if (CurrentInfo.mConfirmGrey)
                {
                    UISprite sp = mUI2DBase.GameObject.transform.FindChild(mMultiType_ConfirmSprite).gameObject.GetComponent<UISprite>();
                    CommonUtils.SetIcon(sp, sp.atlas.name + "Grey", sp.spriteName);
                    mUI2DBase.GameObject.transform.FindChild(mMultiType_ConfirmSprite).gameObject.GetComponent<BoxCollider>().enabled = false;
                }

                // Loaded once before the loop and instantiated once per reward.
                GameObject Item = ResourceControl.ResourceManager.LoadPrefabCareLocal(mRewardItem);

                for (int i = 0; i < CurrentInfo.mAllPrice.Count; i++)
                {
                    // Each copy is a new object and is not attached to the window until AddChild
                    // below.
                    GameObject ItemIns = GameObject.Instantiate(Item) as GameObject;
                    GetTaskRewardSystemInfo.PriceItem mpi = CurrentInfo.mAllPrice[i];
                    ItemIns.transform.FindChild(mRewardItem_GoodsCount).gameObject.GetComponent<UILabel>().text = "x" + mpi.mCount.ToString();
                    ItemIns.transform.FindChild(mRewardItem_GoodsCount + "/Shadow").gameObject.GetComponent<UILabel>().text = "x" + mpi.mCount.ToString();
                    // The same name tests in the same order as the single layout, applied to this
                    // copy's own child paths.
                    if (StrTable.getStr(100048u, "Code.txt") == mpi.mName)
                    {
                        ItemIns.transform.FindChild(mRewardItem_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.JinBiColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.JinBiColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial).gameObject.SetActive(true);
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial_Glod).gameObject.SetActive(true);
                    }
                    else if (StrTable.getStr(100076u, "Code.txt") == mpi.mName)
                    {
                        ItemIns.transform.FindChild(mRewardItem_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.RMBColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.RMBColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial).gameObject.SetActive(true);
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial_RMB).gameObject.SetActive(true);
                    }
                    else if (StrTable.getStr(100075u, "Code.txt") == mpi.mName)
                    {
                        ItemIns.transform.FindChild(mRewardItem_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.JinYanColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.JinYanColorText(); 
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial).gameObject.SetActive(true);
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial_EXP).gameObject.SetActive(true);
                    }
                    else if (StrTable.getStr(100077u, "Code.txt") == mpi.mName)
                    {
                        ItemIns.transform.FindChild(mRewardItem_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.WNSPColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.WNSPColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial).gameObject.SetActive(true);
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial_WNSP).gameObject.SetActive(true);
                    }
                    else if (StrTable.getStr(100050u, "Code.txt") == mpi.mName)
                    {
                        ItemIns.transform.FindChild(mRewardItem_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.JJCJFColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.JJCJFColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial).gameObject.SetActive(true);
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial_JJCJF).gameObject.SetActive(true);
                    }
                    else if (StrTable.getStr(100049u, "Code.txt") == mpi.mName)
                    {
                        ItemIns.transform.FindChild(mRewardItem_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.TiLiFColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.TiLiFColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial).gameObject.SetActive(true);
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial_TiLi).gameObject.SetActive(true);
                    }
                    else if (StrTable.getStr(100078u, "Code.txt") == mpi.mName)
                    {
                        ItemIns.transform.FindChild(mRewardItem_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.YinPoColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.YinPoColorText();
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial).gameObject.SetActive(true);
                        ItemIns.transform.FindChild(mRewardItem_GoodsSpecial_YinPo).gameObject.SetActive(true);
                    }
                    else if (StrTable.getStr(100179u, "Code.txt") == mpi.mName)
                    {
                        WuJiangInfo wuJiangInfo = PlayState.mainPlayer.GetWuJiangDataByID(mpi.mWuJiangIndex);
                        // The multi item also shows the configured WuJiang name, which the single
                        // layout leaves unset.
                        CommonUtils.SetLabelWithShadow(ItemIns, mRewardItem_GoodsName, "Shadow", wuJiangInfo.WuJiangCfg.strName, 1);
                        CommonUtils.SetIcon(ItemIns.transform.FindChild(mRewardItem_GoodsWuJiang_Head).gameObject.GetComponent<UISprite>(), wuJiangInfo.WuJiangCfg.uBigHeadAtalsName, wuJiangInfo.WuJiangCfg.uBigHeadSpriteName);
                        // Same star handling as the single layout, counted with j so it does not
                        // clash with the outer loop's i.
                        int count = WuJiangUpStarProperty.GetStarViewCount(wuJiangInfo.Stars);
                        for (int j = 1; j <= count; j++)
                        {
                            WuJiangUpStarProperty.UpdateWuJiangStarIcon(wuJiangInfo.Stars, j, ItemIns.transform.FindChild(mRewardItem_GoodsWuJiang_Star + "/" + (j).ToString()).gameObject.GetComponent<UISprite>(), false);
                            ItemIns.transform.FindChild(mRewardItem_GoodsWuJiang_Star + "/" + j.ToString()).gameObject.SetActive(true);
                        }
                        ItemIns.transform.FindChild(mRewardItem_GoodsWuJiang).gameObject.SetActive(true);
                    }
                    else
                    {
                        // Fallback for ordinary goods or equipment, filled the same way as the
                        // single layout.
                        ItemIns.transform.FindChild(mRewardItem_GoodsNormal).gameObject.SetActive(true);
                        string atlasName = "";
                        string spriteName = "";
                        uint _quality = 0;
                        string _name = "";
                        bool isGoods = CommonUtils.GetGoodsInfo(mpi.mName, ref atlasName, ref spriteName, ref _quality, ref _name);
                        ItemIns.transform.FindChild(mRewardItem_GoodsName).gameObject.GetComponent<UILabel>().text = CommonUtils.GoodsOrEquipColorText(mpi.mName);
                        ItemIns.transform.FindChild(mRewardItem_GoodsName + "/Shadow").gameObject.GetComponent<UILabel>().text = CommonUtils.GoodsOrEquipColorTextShadow(mpi.mName);
                        if (isGoods)
                        {
                            CommonUtils.SetGoodsQualityIcon(ItemIns.transform.FindChild(mRewardItem_GoodsNormal_PinJieKuang).gameObject.GetComponent<UISprite>(), mpi.mName);
                        }
                        CommonUtils.SetIcon(ItemIns.transform.FindChild(mRewardItem_GoodsNormal_Icon).gameObject.GetComponent<UISprite>(), atlasName, spriteName);
                        CommonUtils.UpdateSuiPianIcon(GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mpi.mName), ItemIns.transform.FindChild(mRewardItem_GoodsNormal_SuiPianIcon).gameObject, false);
                        // mStar stars are activated from 1 upward through the format path, so
                        // mStar 0 shows none.
                        for (int j = 1; j <= mpi.mStar; ++j)
                        {
                            CommonUtils.GetGameObject(ItemIns, string.Format(mRewardItem_GoodsNormal_Star, j)).SetActive(true);
                        }
                    }
                    // AddChild places the copy under the chosen grid; positions are fixed by
                    // Reposition once the loop ends.
                    CommonUtils.AddChild(mUI2DBase.GameObject.transform.FindChild(str).gameObject, ItemIns);
                    // Title and confirm text are rewritten on every pass with the same values,
                    // which gives the same result as setting them once.
                    CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mMultiType_Title, "Shadow", CurrentInfo.mTitleName);
                    if ("" != CurrentInfo.mConfirmName)
                    {
                        CommonUtils.SetLabelWithShadow(mUI2DBase.GameObject, mMultiType_ConfirmLabel, "Shadow", CurrentInfo.mConfirmName);
                    }
                    // Each instance is its own key, so two rewards with the same name do not
                    // collide in the map.
                    mNonPersistenLogicMember.mWuPings.Add(ItemIns, mpi.mName);
                    global::UIEventListener.Get(ItemIns).onPress += WuPingOnPress;
                }
                // Called once every item has been added, so the grid lays out the whole set in one
                // pass.
                mUI2DBase.GameObject.transform.FindChild(str).gameObject.GetComponent<UIGrid>().Reposition();
            }
        }

        /// <summary>
        /// A CloseHandle replaces the default: when one is set this window is not closed here, and
        /// the handle decides what happens.
        /// </summary>
        private void CloseOnClick(GameObject obj)
        {
			if(CurrentInfo.CloseHandle != null)
			{
				 CurrentInfo.CloseHandle();
			}
			else
			{
				Close();
			}       
        }

        /// <summary>
        /// With no ComfirmHandle a confirm click does nothing; the window still closes when OnEvent
        /// receives EN_REWARD_CONFIRM.
        /// </summary>
        private void ConfirmOnClick(GameObject obj)
        {
            if (CurrentInfo.ComfirmHandle != null)
            {
                CurrentInfo.ComfirmHandle();
            }
        }

        //奖励物品打开tips
        private void WuPingOnPress(GameObject obj, bool state)
        {
            // state is true on press and false on release, so a tooltip stays up while the reward
            // is held and hides when it is let go. Objects missing from the map are ignored.
            if (mNonPersistenLogicMember.mWuPings.ContainsKey(obj))
            {
                string goodsname = mNonPersistenLogicMember.mWuPings[obj];
                // Special names, WuJiang included, use the common tooltip. Any other name needs a
                // goods property config, otherwise no tooltip is shown.
                if (StrTable.getStr(100048u, "Code.txt") == goodsname || StrTable.getStr(100076u, "Code.txt") == goodsname ||
                    StrTable.getStr(100075u, "Code.txt") == goodsname || StrTable.getStr(100077u, "Code.txt") == goodsname ||
                    StrTable.getStr(100050u, "Code.txt") == goodsname || StrTable.getStr(100049u, "Code.txt") == goodsname ||
                    StrTable.getStr(100179u, "Code.txt") == goodsname)
                {
                    if (state)
                    {
                        // The tooltip is placed at the current Input.mousePosition, not at the
                        // pressed object's position.
                        UIModulesManager.GetSingleton().CommonTooltip.Show(goodsname, new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0.0f);
                    }
                    else
                    {
                        UIModulesManager.GetSingleton().CommonTooltip.Hide();
                    }
                }
                else
                {
                    if (GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(goodsname) != null)
                    {
                        if (state)
                        {
                            UIModulesManager.GetSingleton().WuPingTooltip.Show(goodsname, new Vector2(Input.mousePosition.x, Input.mousePosition.y), null);
                        }
                        else
                        {
                            UIModulesManager.GetSingleton().WuPingTooltip.Hide();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Acts on EN_REWARD_CONFIRM only while the window is open and returns true in every case.
        /// DealWaveWord must run before Close, because Close clears the shared info that
        /// DealWaveWord reads.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (UIModulesState.open == mState)
            {
                EEventName name = evt.GetName();
                if (name == EEventName.EN_REWARD_CONFIRM)
                {
                    DealWaveWord(CurrentInfo.mAllPrice);
                    Close();
                }
            }
            return true;
        }

        /// <summary>
        /// Posts one EN_SHORTPROMPT_SHOW_MSG event per reward, in list order, and an empty list
        /// posts nothing. Each event's MSG parameter is built by the CommonUtils helper for that
        /// reward kind from mCount. Being public and static, it can be called without an open
        /// window.
        /// </summary>
        public static void DealWaveWord(List<GetTaskRewardSystemInfo.PriceItem> allPrice)
        {
            for (int i = 0; i < allPrice.Count; i++)
            {
                GetTaskRewardSystemInfo.PriceItem priceItem = allPrice[i];
                // Same name tests in the same order as Refresh; the first match wins, and an
                // unmatched name falls through to the goods-or-equipment text.
                if (StrTable.getStr(100048u, "Code.txt") == priceItem.mName)
                {
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", CommonUtils.GetJinBiColorText(priceItem.mCount));
                    EventManager.GetSingleton().PostEvent(evt);
                }
                else if (StrTable.getStr(100076u, "Code.txt") == priceItem.mName)
                {
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", CommonUtils.GetRMBColorText(priceItem.mCount));
                    EventManager.GetSingleton().PostEvent(evt);
                }
                else if (StrTable.getStr(100075u, "Code.txt") == priceItem.mName)
                {
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", CommonUtils.GetJinYanColorText(priceItem.mCount));
                    EventManager.GetSingleton().PostEvent(evt);
                }
                else if (StrTable.getStr(100077u, "Code.txt") == priceItem.mName)
                {
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", CommonUtils.GetWNSPColorText(priceItem.mCount));
                    EventManager.GetSingleton().PostEvent(evt);
                }
                else if (StrTable.getStr(100050u, "Code.txt") == priceItem.mName)
                {
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", CommonUtils.GetJJCJFColorText(priceItem.mCount));
                    EventManager.GetSingleton().PostEvent(evt);
                }
                else if (StrTable.getStr(100049u, "Code.txt") == priceItem.mName)
                {
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", CommonUtils.GetTiLiColorText(priceItem.mCount));
                    EventManager.GetSingleton().PostEvent(evt);
                }
                else if (StrTable.getStr(100078u, "Code.txt") == priceItem.mName)
                {
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", CommonUtils.GetYinPoColorText(priceItem.mCount));
                    EventManager.GetSingleton().PostEvent(evt);
                }
                else if (StrTable.getStr(100179u, "Code.txt") == priceItem.mName)
                {
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    // The WuJiang prompt is built from the player's data, looked up by
                    // mWuJiangIndex, together with the count.
                    evt.AddParam("MSG", CommonUtils.GetWuJiangColorText(PlayState.mainPlayer.GetWuJiangDataByID(priceItem.mWuJiangIndex), priceItem.mCount));
                    EventManager.GetSingleton().PostEvent(evt);
                }
                else
                {
                    // Fallback for any name that matched no string-table entry above.
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", CommonUtils.GetGoodsOrEquipColorText(priceItem.mName, priceItem.mCount));
                    EventManager.GetSingleton().PostEvent(evt);
                }
            }
        }

        /// <summary>
        /// Holds state that lives only as long as one opened window.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Maps each pressable reward object to its mName; Refresh fills it and WuPingOnPress
            /// reads it.
            /// </summary>
            public Dictionary<GameObject, string> mWuPings = new Dictionary<GameObject, string>();
        }
    }
}
