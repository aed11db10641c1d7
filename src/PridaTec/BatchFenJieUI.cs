/*
 * Drives a batch-breakdown panel where the player picks whole categories of owned goods that have
 * a MoYin config and sends them to the server in one resolve message. Open builds the panel and a
 * PersistenLogicMember that holds all per-open state, and Close clears it, so the handlers read
 * that object and should only run while the panel is open. Goods fall into two modes by their
 * config's limit value. Each mode has its own list of per-category ItemInfo rows and its own list
 * of selected category ids, and an optional level filter from the popup narrows both. Refresh runs
 * RefreshPopupList, RefreshInfo and RefreshSelect in that order, and the selection handlers end by
 * recomputing totals through RefreshSelect.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    // 批量分解以及模式分页
    public class BatchFenJieUI : BaseUI
    {
        /// <summary>
        /// Bundles every piece of state that lives between Open and Close: the picker panel
        /// widgets, the level filter, the per-mode category rows and the per-mode selected category
        /// ids. Selection is kept per category, not per good, so the selected lists hold category
        /// ids and each ItemInfo stands for all owned goods of one category.
        /// </summary>
        private class PersistenLogicMember
        {
            public Transform mSelectContent;                    // 二级界面
            public UIScrollView mUIScrollView;                  // 二级界面 ScrollView

            public bool mSelectAll;

            public UIPopupList mUIPopupList;                    // 下拉菜单    
            public UIWrapContent mWrap;

            /// <summary>
            /// Zero means no level filter; any other value keeps only goods whose MoYin level
            /// equals it.
            /// </summary>
            public int mSelectLevel;                            // 筛选等级
            /// <summary>
            /// Category ids picked in the common mode, that is goods whose config limit is zero;
            /// RefreshInfo drops ids that no longer have a row.
            /// </summary>
            public List<int> mSelectCommonCategory;             // 已选择category
            public List<int> mSelectLimitCategory;              // 已选择category

            public Transform mTransCategoryCommon;
            public Transform mTransCategoryLimit;

            /// <summary>
            /// Row objects currently in the picker; index i holds the row whose GameObject is named
            /// i, which WrapCallBack relies on, and entry 0 is mOriItem itself.
            /// </summary>
            public List<BatchFenJieItem> mListSelectItem;       // 二级界面 物品列表
            public List<BatchFenJieItem.ItemInfo> mListCommonItemInfo;     // 当前二级界面物品数据
            public List<BatchFenJieItem.ItemInfo> mListLimitItemInfo;     // 当前二级界面物品数据
            /// <summary>
            /// Template row found under the wrap at Open; it is reused as row 0 and cloned for the
            /// rest, and OnClickSelectClose never destroys it.
            /// </summary>
            public BatchFenJieItem mOriItem;                    // 原始数据

            /// <summary>
            /// True while the picker shows the limit mode opened from Category1; it chooses which
            /// row list and selected list the handlers act on.
            /// </summary>
            public bool mCurIsLimit;

            /// <summary>
            /// Sum of the counts of selected rows in both modes, rebuilt from zero by each
            /// RefreshSelect.
            /// </summary>
            public int allCount;
            /// <summary>
            /// Gain of the current selection, summed by RefreshSelect from per-level config values
            /// times owned counts.
            /// </summary>
            public int toJinCui;

            public PersistenLogicMember()
            {
                mSelectLevel = 0;
                mSelectAll = false;
                mSelectCommonCategory = new List<int>();
                mSelectLimitCategory = new List<int>();
                mTransCategoryCommon = null;
                mTransCategoryLimit = null;
                mListSelectItem = new List<BatchFenJieItem>();
                mListCommonItemInfo = new List<BatchFenJieItem.ItemInfo>();
                mListLimitItemInfo = new List<BatchFenJieItem.ItemInfo>();
                allCount = 0;
                toJinCui = 0;
            }

            /// <summary>
            /// Empties and drops the row lists and sets the selected lists to null, so ServerReturn
            /// and WrapCallBack check that mState is open before touching them.
            /// </summary>
            public void Destory()
            {
                mSelectAll = false;
                mSelectContent = null;
                mUIScrollView = null;
                mUIPopupList = null;
                mWrap = null;

                mListSelectItem.Clear();
                mListSelectItem = null;
                mListCommonItemInfo.Clear();
                mListCommonItemInfo = null;
                mListLimitItemInfo.Clear();
                mListLimitItemInfo = null;

                mSelectCommonCategory = null;
                mSelectLimitCategory = null;

                allCount = 0;
                toJinCui = 0;
            }
        }

        PersistenLogicMember mPersistenLogicMember = null;

        /// <summary>
        /// Local y positions of the picker, the first for the common mode and the second for the
        /// limit mode, applied in OnClickCategory.
        /// </summary>
        private const float SelectYPos1 = 38.5f;
        private const float SelectYPos2 = -21;

        private string mUIName = "BatchFenJieUI";

        /// <summary>
        /// Child paths under the 2D UI root; the Category and Category1 names are also compared
        /// with the clicked object's name to choose the mode.
        /// </summary>
        private string mSelectContent = "SelectContent";
        private string mWrap = "SelectContent/ScrollView/Wrap";
        private string mSelContentClose = "SelectContent/QPZD";

        private string mPopList = "PopupList";
        private string mCategory1 = "Category";
        private string mSelectCommon = "Category/Selected";

        /// <summary>
        /// Labels inside each category button that RefreshSelect fills with the number of selected
        /// categories, or empties when there are none.
        /// </summary>
        private string mSelectLimit = "Category1/Selected";
        private string mCategory2 = "Category1";

        private string mNeedFenJie = "NeedFenJie";

        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        #region logic
        /// <summary>
        /// A second Open while already open does nothing; otherwise it creates the 2D UI at a fixed
        /// depth level, finds the widgets by path and wires the handlers before showing.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
                return;

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910);

            // 初始化PersistMember
            UIPopupList pUIPopupList = mUI2DBase.FindChild(mPopList).gameObject.GetComponent<UIPopupList>();
            pUIPopupList.atlas = CommonUtils.LoadAtlas("JiChuTuBiao");
            // A fresh state object is made on each Open, so selections from an earlier session are
            // not kept.
            mPersistenLogicMember = new PersistenLogicMember();
            mPersistenLogicMember.mUIPopupList = pUIPopupList;
            mPersistenLogicMember.mTransCategoryCommon = mUI2DBase.FindChild(mCategory1);
            mPersistenLogicMember.mTransCategoryLimit = mUI2DBase.FindChild(mCategory2);
            // The template row gets OnClickSelect as its callback, as every clone made in
            // OnClickCategory does.
            mPersistenLogicMember.mOriItem = new BatchFenJieItem(this, mUI2DBase.FindChild(mWrap).FindChild("Item").gameObject, new BatchFenJieItem.SelectCategoryDelegate(OnClickSelect));
            mPersistenLogicMember.mWrap = mUI2DBase.FindChild(mWrap).gameObject.GetComponent<UIWrapContent>();
            mPersistenLogicMember.mSelectContent = mUI2DBase.FindChild(mSelectContent);
            mPersistenLogicMember.mUIScrollView = mPersistenLogicMember.mSelectContent.transform.FindChild("ScrollView").gameObject.GetComponent<UIScrollView>();

            // 绑定回调函数
            EventDelegate.Add(pUIPopupList.onChange, new EventDelegate(SelectTagChange));
            UIEventListener.Get(mUI2DBase.FindChild(mSelContentClose).gameObject).onClick = OnClickSelectClose;
            UIEventListener.Get(mUI2DBase.FindChild("OK").gameObject).onClick = OnClickOK;
            UIEventListener.Get(mUI2DBase.FindChild("Close").gameObject).onClick = OnClickClose;
            // Both category buttons share OnClickCategory, which tells them apart by GameObject
            // name.
            UIEventListener.Get(mUI2DBase.FindChild(mCategory1).gameObject).onClick = OnClickCategory;
            UIEventListener.Get(mUI2DBase.FindChild(mCategory2).gameObject).onClick = OnClickCategory;
            // Clicking the picker's background element toggles select-all for the current mode.
            UIEventListener.Get(mPersistenLogicMember.mSelectContent.FindChild("DiBan").gameObject).onClick = OnClickSelectAll;

            mUI2DBase.Show("");
            mState = UIModulesState.open;

            // mCurIsLimit starts false, so this fills the level popup, builds the common-mode rows
            // and computes the totals.
            Refresh();
        }

        /// <summary>
        /// Only acts when open: the state is cleared first, then the UI is hidden and destroyed,
        /// and mUI2DBase is nulled so a later Open builds it anew.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                mPersistenLogicMember.Destory();
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Toggles select-all for the current mode. When the row count equals the selected-id count
        /// it clears the selection; otherwise it selects every category. Example: 5 rows with 3
        /// selected gives pAllTag true, so the 2 missing ids are added and all 5 rows are flagged.
        /// </summary>
        void OnClickSelectAll(GameObject go)
        {
            bool pAllTag = false;
            if (mPersistenLogicMember.mCurIsLimit)
            {
                if (mPersistenLogicMember.mListLimitItemInfo.Count == mPersistenLogicMember.mSelectLimitCategory.Count)
                    pAllTag = false;
                else
                    pAllTag = true;
            }
            else
            {
                if (mPersistenLogicMember.mListCommonItemInfo.Count == mPersistenLogicMember.mSelectCommonCategory.Count)
                    pAllTag = false;
                else
                    pAllTag = true;
            }

            // The mark and label show the state just chosen: string entry 100291 goes with the
            // visible mark and 100292 with the hidden one, as in OnClickSelect and
            // OnClickCategory.
            mPersistenLogicMember.mSelectContent.FindChild(BatchFenJieItem.mSelect).gameObject.SetActive(pAllTag);
            if (pAllTag)
            {
                mPersistenLogicMember.mSelectContent.FindChild("Name").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100291);
            }
            else
            {
                mPersistenLogicMember.mSelectContent.FindChild("Name").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100292);
            }


            if (mPersistenLogicMember.mCurIsLimit)
            {
                for (int i = 0; i < mPersistenLogicMember.mListLimitItemInfo.Count; ++i)
                {
                    mPersistenLogicMember.mListLimitItemInfo[i].isSelect = pAllTag;
                    // 加入或移除category
                    if (pAllTag)
                    {
                        // The Contains check keeps each category id at most once in the selected
                        // list.
                        if (!mPersistenLogicMember.mSelectLimitCategory.Contains(mPersistenLogicMember.mListLimitItemInfo[i].category))
                            mPersistenLogicMember.mSelectLimitCategory.Add(mPersistenLogicMember.mListLimitItemInfo[i].category);
                    }
                }
                // Deselecting clears the whole list for this mode and leaves the other mode's
                // selection untouched.
                if (!pAllTag)
                    mPersistenLogicMember.mSelectLimitCategory.Clear();
            }
            else
            {
                for (int i = 0; i < mPersistenLogicMember.mListCommonItemInfo.Count; ++i)
                {
                    mPersistenLogicMember.mListCommonItemInfo[i].isSelect = pAllTag;
                    // 加入或移除category
                    if (pAllTag)
                    {
                        if (!mPersistenLogicMember.mSelectCommonCategory.Contains(mPersistenLogicMember.mListCommonItemInfo[i].category))
                            mPersistenLogicMember.mSelectCommonCategory.Add(mPersistenLogicMember.mListCommonItemInfo[i].category);
                    }
                }
                if (!pAllTag)
                    mPersistenLogicMember.mSelectCommonCategory.Clear();
            }

            // After the flags change, each row in the picker is refreshed with a null argument,
            // before the totals are recomputed.
            for (int i = 0; i < mPersistenLogicMember.mListSelectItem.Count; ++i)
            {
                mPersistenLogicMember.mListSelectItem[i].Refresh(null);
            }

            RefreshSelect();
        }

        /// <summary>
        /// Builds the message from the inventory, not from the row lists. A good is sent with its
        /// whole owned count when it has a MoYin config, passes the level filter, and has its
        /// category selected in the mode given by its limit value: zero means common, any other
        /// value means limit.
        /// </summary>
        void OnClickOK(GameObject go)
        {
            MsgMoWenResolve pMsg = new MsgMoWenResolve();
            foreach (KeyValuePair<string, MainPlayerGoodsInfo> goods in PlayState.mainPlayer.Attribute.mGoodsList)
            {
                GoodsPropertyCfg pGoodsCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(goods.Key);
                if (goods.Value.mCount <= 0 || pGoodsCfg == null || pGoodsCfg.mMoYinCfg == null)
                    continue;
                if (mPersistenLogicMember.mSelectLevel != 0 && mPersistenLogicMember.mSelectLevel != pGoodsCfg.mMoYinCfg.level)
                    continue;
                if (pGoodsCfg.mMoYinCfg.limit == 0)
                {
                    if (!mPersistenLogicMember.mSelectCommonCategory.Contains(pGoodsCfg.mMoYinCfg.category))
                        continue;
                }
                else
                {
                    if (!mPersistenLogicMember.mSelectLimitCategory.Contains(pGoodsCfg.mMoYinCfg.category))
                        continue;
                }

                MsgMoWenResolve.MsgMoWenResolveItem pSendItem = new MsgMoWenResolve.MsgMoWenResolveItem();
                pSendItem.mw_name = goods.Key;
                pSendItem.mw_count = goods.Value.mCount;
                pMsg.resolve_list.Add(pSendItem);
            }

            // When nothing matched, a short prompt is shown and no message is sent.
            if (pMsg.resolve_list.Count == 0)
            {
                ShortPromptInDaTingSystem.GetSingleton().PopShortPrompt(StrTable.getStr(100293));
                return;
            }
            // The panel and the selection are left as they are here; ServerReturn is what clears
            // the selection.
            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CSMsgMoWenResolve, pMsg);
        }

        /// <summary>
        /// Resets both modes to no selection and rebuilds everything through Refresh; the mState
        /// check keeps it away from state that Close has released.
        /// </summary>
        public void ServerReturn()
        {
            if (mState == UIModulesState.open)
            {
                mPersistenLogicMember.mSelectCommonCategory.Clear();
                mPersistenLogicMember.mSelectLimitCategory.Clear();
                for (int i = 0; i < mPersistenLogicMember.mListCommonItemInfo.Count; ++i)
                {
                    mPersistenLogicMember.mListCommonItemInfo[i].isSelect = false;
                }
                for (int i = 0; i < mPersistenLogicMember.mListLimitItemInfo.Count; ++i)
                {
                    mPersistenLogicMember.mListLimitItemInfo[i].isSelect = false;
                }
                Refresh();
            }
        }

        /// <summary>
        /// Reads the row's isSelect to add or remove its category. The mode comes from the good's
        /// config, looked up by the row's name, rather than from mCurIsLimit.
        /// </summary>
        void OnClickSelect(BatchFenJieItem.ItemInfo itemInfo)
        {
            GoodsPropertyCfg cfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(itemInfo.name);
            if (cfg.mMoYinCfg.limit != 0)
            {
                // 加入或移除category
                if (itemInfo.isSelect && !mPersistenLogicMember.mSelectLimitCategory.Contains(itemInfo.category))
                    mPersistenLogicMember.mSelectLimitCategory.Add(itemInfo.category);
                else if (!itemInfo.isSelect && mPersistenLogicMember.mSelectLimitCategory.Contains(itemInfo.category))
                    mPersistenLogicMember.mSelectLimitCategory.Remove(itemInfo.category);
            }
            else if (cfg.mMoYinCfg.limit == 0)
            {
                // 加入或移除category
                if (itemInfo.isSelect && !mPersistenLogicMember.mSelectCommonCategory.Contains(itemInfo.category))
                    mPersistenLogicMember.mSelectCommonCategory.Add(itemInfo.category);
                else if (!itemInfo.isSelect && mPersistenLogicMember.mSelectCommonCategory.Contains(itemInfo.category))
                    mPersistenLogicMember.mSelectCommonCategory.Remove(itemInfo.category);
            }

            // Totals are updated first. Then the select-all mark is matched to the current mode,
            // shown only when the number of selected ids equals the number of rows.
            RefreshSelect();

            if (mPersistenLogicMember.mCurIsLimit)
            {
                // 刷新是否全选
                if (mPersistenLogicMember.mListLimitItemInfo.Count == mPersistenLogicMember.mSelectLimitCategory.Count)
                {
                    mPersistenLogicMember.mSelectContent.FindChild("Name").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100291);
                    mPersistenLogicMember.mSelectContent.FindChild(BatchFenJieItem.mSelect).gameObject.SetActive(true);
                }
                else
                {
                    mPersistenLogicMember.mSelectContent.FindChild("Name").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100292);
                    mPersistenLogicMember.mSelectContent.FindChild(BatchFenJieItem.mSelect).gameObject.SetActive(false);
                }
            }
            else
            {
                // 刷新是否全选
                if (mPersistenLogicMember.mListCommonItemInfo.Count == mPersistenLogicMember.mSelectCommonCategory.Count)
                {
                    mPersistenLogicMember.mSelectContent.FindChild("Name").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100291);
                    mPersistenLogicMember.mSelectContent.FindChild(BatchFenJieItem.mSelect).gameObject.SetActive(true);
                }
                else
                {
                    mPersistenLogicMember.mSelectContent.FindChild("Name").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100292);
                    mPersistenLogicMember.mSelectContent.FindChild(BatchFenJieItem.mSelect).gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// Destroys each cloned row but keeps the template and gives it back the name Item it had
        /// before OnClickCategory renamed it 0, then hides the picker and resets the scroll
        /// position.
        /// </summary>
        void OnClickSelectClose(GameObject go)
        {
            for (int i = 0; i < mPersistenLogicMember.mListSelectItem.Count; ++i)
            {
                if (mPersistenLogicMember.mListSelectItem[i] != mPersistenLogicMember.mOriItem)
                    mPersistenLogicMember.mListSelectItem[i].Destory();
            }
            mPersistenLogicMember.mListSelectItem.Clear();
            mPersistenLogicMember.mOriItem.mRoot.name = "Item";
            mPersistenLogicMember.mSelectContent.gameObject.SetActive(false);
            mPersistenLogicMember.mUIScrollView.ResetPosition();
        }

        // 刷新分解信息
        void RefreshSelect()
        {
            // Both totals restart at zero. allCount sums the counts of rows in both modes whose
            // category is selected, using the row lists as RefreshInfo last built them.
            mPersistenLogicMember.allCount = 0;
            mPersistenLogicMember.toJinCui = 0;
            // Each category button shows the size of its selected list through format entry
            // 100294, or an empty label when nothing is chosen.
            if(mPersistenLogicMember.mSelectCommonCategory.Count > 0)
                mUI2DBase.FindChild(mSelectCommon).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100294), mPersistenLogicMember.mSelectCommonCategory.Count);
            else
                mUI2DBase.FindChild(mSelectCommon).gameObject.GetComponent<UILabel>().text = "";
            if (mPersistenLogicMember.mSelectLimitCategory.Count > 0)
                mUI2DBase.FindChild(mSelectLimit).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100294), mPersistenLogicMember.mSelectLimitCategory.Count);
            else
                mUI2DBase.FindChild(mSelectLimit).gameObject.GetComponent<UILabel>().text = "";
            for (int i = 0; i < mPersistenLogicMember.mListCommonItemInfo.Count; ++i)
            {
                if (mPersistenLogicMember.mSelectCommonCategory.Contains(mPersistenLogicMember.mListCommonItemInfo[i].category))
                    mPersistenLogicMember.allCount += mPersistenLogicMember.mListCommonItemInfo[i].count;
            }
            for (int i = 0; i < mPersistenLogicMember.mListLimitItemInfo.Count; ++i)
            {
                if (mPersistenLogicMember.mSelectLimitCategory.Contains(mPersistenLogicMember.mListLimitItemInfo[i].category))
                    mPersistenLogicMember.allCount += mPersistenLogicMember.mListLimitItemInfo[i].count;
            }

            // The gain uses the same filters as OnClickOK, so it covers exactly the goods a
            // confirm would send.
            foreach (KeyValuePair<string, MainPlayerGoodsInfo> goods in PlayState.mainPlayer.Attribute.mGoodsList)
            {
                GoodsPropertyCfg pGoodsCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(goods.Key);
                if (goods.Value.mCount <= 0 || pGoodsCfg == null || pGoodsCfg.mMoYinCfg == null)
                    continue;
                if (mPersistenLogicMember.mSelectLevel != 0 && mPersistenLogicMember.mSelectLevel != pGoodsCfg.mMoYinCfg.level)
                    continue;
                if(pGoodsCfg.mMoYinCfg.limit == 0)
                {
                    if (!mPersistenLogicMember.mSelectCommonCategory.Contains(pGoodsCfg.mMoYinCfg.category))
                        continue;
                }
                else
                {
                    if (!mPersistenLogicMember.mSelectLimitCategory.Contains(pGoodsCfg.mMoYinCfg.category))
                        continue;
                }
                // The per-level config is looked up with 1 for goods whose limit is zero and 2 for
                // the rest, and its toJinCui is multiplied by the owned count. Example: 4 goods
                // whose level entry gives 25 add 100.
                KWPyxUpgradeProperty pPropertyCfg = KengWeiPyxPropertyMgr.GetSingleton().GetKWFuMoUpgradeProperty(pGoodsCfg.mMoYinCfg.limit == 0 ? 1 : 2, pGoodsCfg.mMoYinCfg.level);
                mPersistenLogicMember.toJinCui += pPropertyCfg.toJinCui * goods.Value.mCount;
            }

            // The count label uses format entry 100295; the gain label shows toJinCui after
            // TopUI.GetZhuanhuan, with a plus sign in front.
            mUI2DBase.FindChild(mNeedFenJie).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100295), mPersistenLogicMember.allCount);

            // 增益
            mUI2DBase.FindChild("Gain").gameObject.GetComponent<UILabel>().text = string.Format("+{0}", TopUI.GetZhuanhuan(mPersistenLogicMember.toJinCui));
        }

        /// <summary>
        /// Rebuilds the current mode's row list from the inventory, merging goods of one category
        /// into a single row. That row's count is the sum and its name comes from the first good
        /// met. A new row starts selected if its category is already in that mode's selected list,
        /// and isAll also rebuilds the other mode.
        /// </summary>
        void RefreshInfo(bool isAll = false)
        {
            List<int> vCategory;
            List<BatchFenJieItem.ItemInfo> listItemInfo;
            if (mPersistenLogicMember.mCurIsLimit)
            {
                vCategory = mPersistenLogicMember.mSelectLimitCategory;
                listItemInfo = mPersistenLogicMember.mListLimitItemInfo;
            }
            else
            {
                vCategory = mPersistenLogicMember.mSelectCommonCategory;
                listItemInfo = mPersistenLogicMember.mListCommonItemInfo;
            }
            listItemInfo.Clear();

            foreach (KeyValuePair<string, MainPlayerGoodsInfo> goods in PlayState.mainPlayer.Attribute.mGoodsList)
            {
                GoodsPropertyCfg goodsCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(goods.Key);
                if (goods.Value.mCount <= 0 || goodsCfg == null || goodsCfg.mMoYinCfg == null)
                    continue;
                // Limit mode keeps only goods whose limit is above zero, and common mode keeps
                // zero and below; for example, limit 3 goes to the limit list and 0 to the common
                // list.
                if (mPersistenLogicMember.mCurIsLimit ? goodsCfg.mMoYinCfg.limit <= 0 : goodsCfg.mMoYinCfg.limit > 0)
                    continue;
                if (mPersistenLogicMember.mSelectLevel != 0 && mPersistenLogicMember.mSelectLevel != goodsCfg.mMoYinCfg.level)
                    continue;

                // A linear search per good: a category already met in this loop gets its count
                // increased instead of a second row.
                BatchFenJieItem.ItemInfo info = listItemInfo.Find(delegate(BatchFenJieItem.ItemInfo itemInfo) { return itemInfo.category == goodsCfg.mMoYinCfg.category;});
                if (info != null)
                {
                    info.count += goods.Value.mCount;
                }
                else
                {
                    listItemInfo.Add(new BatchFenJieItem.ItemInfo(goodsCfg.mOriginalName, goods.Value.mCount, goodsCfg.mMoYinCfg.category, vCategory.Contains(goodsCfg.mMoYinCfg.category)));
                }
            }

            // The same pass runs for the other mode with the mode test inverted; SelectTagChange
            // needs it because a level change affects the rows of both modes.
            if (isAll)
            {
                if (mPersistenLogicMember.mCurIsLimit)
                {
                    vCategory = mPersistenLogicMember.mSelectCommonCategory;
                    listItemInfo = mPersistenLogicMember.mListCommonItemInfo;
                }
                else
                {
                    vCategory = mPersistenLogicMember.mSelectLimitCategory;
                    listItemInfo = mPersistenLogicMember.mListLimitItemInfo;
                }
                listItemInfo.Clear();

                foreach (KeyValuePair<string, MainPlayerGoodsInfo> goods in PlayState.mainPlayer.Attribute.mGoodsList)
                {
                    GoodsPropertyCfg goodsCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(goods.Key);
                    if (goods.Value.mCount <= 0 || goodsCfg == null || goodsCfg.mMoYinCfg == null)
                        continue;
                    if (mPersistenLogicMember.mCurIsLimit ? goodsCfg.mMoYinCfg.limit > 0 : goodsCfg.mMoYinCfg.limit <= 0)
                        continue;
                    if (mPersistenLogicMember.mSelectLevel != 0 && mPersistenLogicMember.mSelectLevel != goodsCfg.mMoYinCfg.level)
                        continue;

                    BatchFenJieItem.ItemInfo info = listItemInfo.Find(delegate(BatchFenJieItem.ItemInfo itemInfo) { return itemInfo.category == goodsCfg.mMoYinCfg.category; });
                    if (info != null)
                    {
                        info.count += goods.Value.mCount;
                    }
                    else
                    {
                        listItemInfo.Add(new BatchFenJieItem.ItemInfo(goodsCfg.mOriginalName, goods.Value.mCount, goodsCfg.mMoYinCfg.category, vCategory.Contains(goodsCfg.mMoYinCfg.category)));
                    }
                }
            }


            // Selected ids with no row left are removed, for example when a category's last good
            // is gone or the level filter hides it. The loop walks backward so RemoveAt does not
            // skip the next entry, and both modes are checked against their current lists.
            for (int i = mPersistenLogicMember.mSelectLimitCategory.Count - 1; i >= 0; --i)
            {
                if (mPersistenLogicMember.mListLimitItemInfo.Find(delegate(BatchFenJieItem.ItemInfo itemInfo) { return itemInfo.category == mPersistenLogicMember.mSelectLimitCategory[i]; }) == null)
                    mPersistenLogicMember.mSelectLimitCategory.RemoveAt(i);
            }
            for (int i = mPersistenLogicMember.mSelectCommonCategory.Count - 1; i >= 0; --i)
            {
                if (mPersistenLogicMember.mListCommonItemInfo.Find(delegate(BatchFenJieItem.ItemInfo itemInfo) { return itemInfo.category == mPersistenLogicMember.mSelectCommonCategory[i]; }) == null)
                    mPersistenLogicMember.mSelectCommonCategory.RemoveAt(i);
            }
        }

        // 点击物品类型 打开二级界面
        void OnClickCategory(GameObject go)
        {
            // The mode comes from the clicked button's name: Category1 opens the limit mode, and
            // anything else opens the common mode. The current mode's rows are rebuilt first so
            // the picker reflects the inventory as it is now.
            mPersistenLogicMember.mCurIsLimit = false;
            if (go.name == mCategory2)
                mPersistenLogicMember.mCurIsLimit = true;


            RefreshInfo();

            List<BatchFenJieItem.ItemInfo> listItemInfo;
            if (mPersistenLogicMember.mCurIsLimit)
                listItemInfo = mPersistenLogicMember.mListLimitItemInfo;
            else
                listItemInfo = mPersistenLogicMember.mListCommonItemInfo;

            // With no rows, a mode-specific prompt is shown and the picker stays closed.
            if (listItemInfo.Count == 0)
            {
                if (mPersistenLogicMember.mCurIsLimit)
                {
                    ShortPromptInDaTingSystem.GetSingleton().PopShortPrompt(StrTable.getStr(100296));
                    return;
                }
                else
                {
                    ShortPromptInDaTingSystem.GetSingleton().PopShortPrompt(StrTable.getStr(100297));
                    return;
                }
            }

            // 清理

            mPersistenLogicMember.mListSelectItem.Clear();

            // The wrap indexes rows with negative real indices, from 0 down to 1 minus the row
            // count, and WrapCallBack negates them. Example: 12 rows give minIndex -11, and real
            // index -5 shows row 5.
            mPersistenLogicMember.mWrap.minIndex = -listItemInfo.Count + 1;
            mPersistenLogicMember.mWrap.maxIndex = 0;
            mPersistenLogicMember.mWrap.onInitializeItem = WrapCallBack;

            // 最多八个 多了continue 滚动
            int shownCount = listItemInfo.Count > 8 ? 8 : listItemInfo.Count;

            // 根据个数设定大小 默认一个38
            if (shownCount > 1)
                mPersistenLogicMember.mSelectContent.gameObject.GetComponent<UISprite>().height = 38 + (shownCount - 1) * 30;

            // At most eight row objects are made, and further rows are reached by scrolling. The
            // panel height is 38 plus 30 per extra row, so 3 rows give 98 and eight or more give
            // 248; a single row keeps whatever height it had. The template becomes row 0.
            BatchFenJieItem firstItem = mPersistenLogicMember.mOriItem;
            firstItem.Refresh(listItemInfo[0]);
            firstItem.mRoot.name = "0";
            mPersistenLogicMember.mListSelectItem.Add(firstItem);
            for (int i = 1; i < shownCount; ++i)
            {
                // Each clone is named by its index so WrapCallBack can map a GameObject back to
                // its slot in mListSelectItem; each also gets its own OnClickSelect callback.
                GameObject rowObject = GameObject.Instantiate(mPersistenLogicMember.mOriItem.mRoot);
                rowObject.name = Convert.ToString(i);

                BatchFenJieItem rowItem = new BatchFenJieItem(this, rowObject, new BatchFenJieItem.SelectCategoryDelegate(OnClickSelect));
                rowItem.Refresh(listItemInfo[i]);
                CommonUtils.AddChild(mPersistenLogicMember.mWrap.gameObject, rowObject);
                mPersistenLogicMember.mListSelectItem.Add(rowItem);
            }
            // Invoke with zero delay calls the wrap's SortAlphabetically by name through Unity's
            // Invoke; the names 0 to 7 are single digits, so alphabetical order matches index
            // order.
            mPersistenLogicMember.mWrap.Invoke("SortAlphabetically", 0);
            // The picker is shown, then moved to SelectYPos2 in limit mode or SelectYPos1 in
            // common mode, keeping its x and z.
            mPersistenLogicMember.mSelectContent.gameObject.SetActive(true);

            // 调整位置
            if (mPersistenLogicMember.mCurIsLimit)
                mPersistenLogicMember.mSelectContent.localPosition = new Vector3(mPersistenLogicMember.mSelectContent.localPosition.x, SelectYPos2, mPersistenLogicMember.mSelectContent.localPosition.z);
            else
                mPersistenLogicMember.mSelectContent.localPosition = new Vector3(mPersistenLogicMember.mSelectContent.localPosition.x, SelectYPos1, mPersistenLogicMember.mSelectContent.localPosition.z);


            // 刷新是否全选
            if(mPersistenLogicMember.mCurIsLimit)
            {
                // Same select-all test as OnClickSelect, so the mark reflects selections kept from
                // earlier openings of the picker.
                if (mPersistenLogicMember.mListLimitItemInfo.Count == mPersistenLogicMember.mSelectLimitCategory.Count)
                {
                    mPersistenLogicMember.mSelectContent.FindChild("Name").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100291);
                    mPersistenLogicMember.mSelectContent.FindChild(BatchFenJieItem.mSelect).gameObject.SetActive(true);
                }
                else
                {
                    mPersistenLogicMember.mSelectContent.FindChild("Name").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100292);
                    mPersistenLogicMember.mSelectContent.FindChild(BatchFenJieItem.mSelect).gameObject.SetActive(false);
                }
            }
            else
            {
                if (mPersistenLogicMember.mListCommonItemInfo.Count == mPersistenLogicMember.mSelectCommonCategory.Count)
                {
                    mPersistenLogicMember.mSelectContent.FindChild("Name").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100291);
                    mPersistenLogicMember.mSelectContent.FindChild(BatchFenJieItem.mSelect).gameObject.SetActive(true);
                }
                else
                {
                    mPersistenLogicMember.mSelectContent.FindChild("Name").gameObject.GetComponent<UILabel>().text = StrTable.getStr(100292);
                    mPersistenLogicMember.mSelectContent.FindChild(BatchFenJieItem.mSelect).gameObject.SetActive(false);
                }
            }
        }

        // WrapContent回调
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // Called by the wrap when it moves a row object, and skipped after Close. The row is
            // found by parsing the GameObject's name and bound to the entry at the negated real
            // index; indices past the end of the list are ignored.
            if (mState == UIModulesState.open)
            {
                List<BatchFenJieItem.ItemInfo> listItemInfo;
                if (mPersistenLogicMember.mCurIsLimit)
                    listItemInfo = mPersistenLogicMember.mListLimitItemInfo;
                else
                    listItemInfo = mPersistenLogicMember.mListCommonItemInfo;

                if (-realIndex < listItemInfo.Count)
                {
                    mPersistenLogicMember.mListSelectItem[Convert.ToInt32(go.name)].Refresh(listItemInfo[-realIndex]);
                }
            }
        }

        /// <summary>
        /// Lists every distinct MoYin level among owned goods, sorted ascending, after an entry
        /// from string 100298 that SelectTagChange maps to level 0. The popup value is reset to
        /// that entry. Example: owned levels 3, 1, 3 give the entries Lv.1 and Lv.3.
        /// </summary>
        void RefreshPopupList()
        {
            List<int> vLevel = new List<int>();
            foreach (KeyValuePair<string, MainPlayerGoodsInfo> goods in PlayState.mainPlayer.Attribute.mGoodsList)
            {
                GoodsPropertyCfg goodsCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(goods.Key);
                if(goodsCfg != null && goodsCfg.mMoYinCfg != null && !vLevel.Contains(goodsCfg.mMoYinCfg.level) && goods.Value.mCount > 0)
                    vLevel.Add(goodsCfg.mMoYinCfg.level);
            }
            mPersistenLogicMember.mUIPopupList.Clear();
            mPersistenLogicMember.mUIPopupList.AddItem(StrTable.getStr(100298));
            vLevel.Sort(delegate(int a, int b)
            {
                if (a > b)
                    return 1;
                else if (a < b)
                    return -1;
                else
                    return 0;
            });
            for (int i = 0; i < vLevel.Count; ++i)
            {
                mPersistenLogicMember.mUIPopupList.AddItem(string.Format("Lv.{0}", vLevel[i]));
            }
            mPersistenLogicMember.mUIPopupList.value = StrTable.getStr(100298);
        }

        // 筛选某个等级
        void SelectTagChange()
        {
            // Every other entry has the form Lv.N, so dropping the first three characters leaves
            // N; Lv.12 gives 12.
            if (UIPopupList.current.value == StrTable.getStr(100298))
            {
                mPersistenLogicMember.mSelectLevel = 0;
            }
            else
            {
                mPersistenLogicMember.mSelectLevel = Convert.ToInt32(UIPopupList.current.value.Substring(3));
            }

            // With isAll, both modes' rows are rebuilt under the new filter before the totals,
            // since RefreshSelect counts rows from both lists.
            RefreshInfo(true);

            RefreshSelect();
        }

        /// <summary>
        /// RefreshSelect reads the rows that RefreshInfo builds, so it must run after it.
        /// </summary>
        public void Refresh()
        {
            RefreshPopupList();
            RefreshInfo();
            RefreshSelect();
        }
        #endregion
    }
}
