/*
 * Shows the result of a sweep as a vertical list of reward rows, revealed one at a time. Refresh
 * on the dialog rebuilds the UI and creates one SaoDangDialogItem per round, an optional row for
 * extra goods, and a final total row that merges all of them. Update then plays each row's fade
 * and scale tweens in turn and scrolls the list as it grows. Once every row is shown, a finish
 * animation plays, after which dragging and the Ok and Continue buttons are enabled. In Link mode
 * the dialog also tracks how much of one target goods is still needed and lowers that count as
 * rows appear.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{
    public class SaoDangDialogItem : SubBaseUI
    {
        /// <summary>
        /// Child paths looked up under the row's root object; the goods slots themselves are the
        /// children named "0" through "6".
        /// </summary>
        string mBase = "Base";
        string mTitle = "Base/Name";
        string mExp = "ExpAddLabel";
        string mJinBi = "JinBiAddLabel";
        string mTishi = "TiShi";
        string mSize = "size";
        string mTotal = "Total";

        /// <summary>
        /// Child whose TweenScale runs the grow animation and whose scaled widget height GetHeight
        /// reports.
        /// </summary>
        Transform mTranSize;

        /// <summary>
        /// One entry per goods slot on show. Each entry holds an AnyItemInfo taken from
        /// AnyItemInfoManager, which is handed back through DeleteAnyItemInfo before the entry is
        /// dropped, both here and in every Refresh.
        /// </summary>
        public List<AnyItemUI> mItemUI;
        public SaoDangDialogItem( BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
            mTranSize = mRoot.transform.FindChild(mSize);
            mItemUI = new List<AnyItemUI>();
        }

        /// <summary>
        /// Returns every slot's item info to the manager and destroys the slot UI, then detaches
        /// the root from its parent and destroys it at once, before the base cleanup runs.
        /// </summary>
        public override void Destory()
        {
            for (int i = 0; i < mItemUI.Count; ++i)
            {
                Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mItemUI[i].mAynItemInfo);
                mItemUI[i].Destory();
            }
            mItemUI = null;

            mRoot.transform.parent = null;
            MonoBehaviour.DestroyImmediate(mRoot);

            base.Destory();
        }

        /// <summary>
        /// Fills a per-round row with that round's gold, experience and a title formatted with
        /// index, which the dialog passes as 1-based. The hint shows only when the round has
        /// neither goods nor equipment, so equipment awards affect only the hint and get no slot.
        /// Base is shown and Total hidden, then one slot is filled per goods award, starting at
        /// slot 0.
        /// </summary>
        public void Refresh(NetProto.CCMsgSaoDangBaseAward info, int index)
        {
            // Item infos from an earlier refresh go back to the manager first, so a row can be
            // refreshed again without keeping stale infos alive.
            for (int i = 0; i < mItemUI.Count; ++i )
            {
                Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mItemUI[i].mAynItemInfo);
            }
            mItemUI.Clear();

            mRoot.transform.FindChild(mJinBi).gameObject.GetComponent<UILabel>().text = info.jinbi.ToString();
            mRoot.transform.FindChild(mExp).gameObject.GetComponent<UILabel>().text = string.Format("{0} EXP", info.grpExp);
            mRoot.transform.FindChild(mTitle).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100972), index.ToString());

            CommonUtils.VisableByRot(mRoot.transform.FindChild(mTishi).gameObject, info.goodsAward.Count == 0 && info.equipAward.Count == 0);
            CommonUtils.VisableByRot(mRoot.transform.FindChild(mTotal).gameObject, false);
            CommonUtils.VisableByRot(mRoot.transform.FindChild(mBase).gameObject, true);
            // All seven slots are hidden first, so slots from an earlier refresh with more goods
            // do not stay visible.
            for (int i = 0; i < 7; ++i )
            {
                CommonUtils.VisableByRot(mRoot.transform.FindChild(i.ToString()).gameObject, false);
            }

            int k = 0;
            // k advances in step with i and names the slot child, so goods award i lands in slot
            // "i".
            for (int i = 0; i < info.goodsAward.Count; ++i, ++k)
            {
                AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                GoodsPropertyCfg goodCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.goodsAward[i].oriName);
                anyItemInfo.FillData(RewardLibrary.AnyItemType.Goods, goodCfg.mOriginalName, info.goodsAward[i].count);
                anyItemInfo.mName = null;

                Transform trans = mRoot.transform.FindChild(k.ToString());
                GameObject go = trans.gameObject;
                CommonUtils.VisableByRot(go, true);
                mItemUI.Add(new AnyItemUI(mBaseUI, go, anyItemInfo));
            }

            // Clearing both flags makes the dialog's Update start this row's animation again from
            // PlayBorn.
            mIsAniPlayFnish = false;
            mIsAniPlayBegin = false;
        }

        /// <summary>
        /// Fills the extra-goods row. The gold and experience labels are hidden, the title is a
        /// fixed string, and goods i goes into slot "i".
        /// </summary>
        public void Refresh(List<NetProto.CMsgGoods> info)
        {
            for (int i = 0; i < mItemUI.Count; ++i)
            {
                Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mItemUI[i].mAynItemInfo);
            }
            mItemUI.Clear();

            CommonUtils.VisableByRot(mRoot.transform.FindChild(mJinBi).gameObject, false);
            CommonUtils.VisableByRot(mRoot.transform.FindChild(mExp).gameObject, false);
            mRoot.transform.FindChild(mTitle).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100973);
            mRoot.transform.FindChild(mTishi).gameObject.SetActive(info.Count == 0);

            CommonUtils.VisableByRot(mRoot.transform.FindChild(mTishi).gameObject, info.Count == 0);
            CommonUtils.VisableByRot(mRoot.transform.FindChild(mTotal).gameObject, false);  
            CommonUtils.VisableByRot(mRoot.transform.FindChild(mBase).gameObject, true);
            for (int i = 0; i < 7; ++i)
            {
                CommonUtils.VisableByRot(mRoot.transform.FindChild(i.ToString()).gameObject, false);
            }

            for (int i = 0; i < info.Count; ++i)
            {
                AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();

                GoodsPropertyCfg goodCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info[i].oriName);
                anyItemInfo.FillData(RewardLibrary.AnyItemType.Goods, goodCfg.mOriginalName, info[i].count);
                anyItemInfo.mName = null;

                Transform trans = mRoot.transform.FindChild(i.ToString());
                GameObject go = trans.gameObject;
                CommonUtils.VisableByRot(go, true);
                mItemUI.Add(new AnyItemUI(mBaseUI, go, anyItemInfo));
            }

            mIsAniPlayFnish = false;
            mIsAniPlayBegin = false;
        }

        /// <summary>
        /// Fills the total row by summing gold and experience over every round and merging goods by
        /// oriName across all rounds and the extra awards. Example: round 1 gives 100 gold and A×2,
        /// round 2 gives 150 gold, A×3 and B×1, and the extras give A×1; the row then shows 250
        /// gold, A×6 and B×1, with goods in order of first appearance.
        /// </summary>
        public void Refresh(NetProto.CCMsgSaoDangResult info)
        {
            for( int i = 0; i < mItemUI.Count; ++i )
            {
                Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mItemUI[i].mAynItemInfo);
            }
            mItemUI.Clear();

            List<MainPlayerGoodsInfo> goodsList = new List<MainPlayerGoodsInfo>();
            int jinbi = 0;
            int init = 0;
            for (int i = 0; i < info.baseAwards.Count; ++i)
            {
                jinbi += info.baseAwards[i].jinbi;
                init += info.baseAwards[i].grpExp;

                for (int j = 0; j < info.baseAwards[i].goodsAward.Count; ++j)
                {
                    // Linear search; ending with k equal to goodsList.Count means this oriName has
                    // not been seen yet.
                    int k = 0;
                    for (; k < goodsList.Count; ++k)
                    {
                        if (info.baseAwards[i].goodsAward[j].oriName == goodsList[k].mOriName)
                            break;
                    }

                    if (k == goodsList.Count)
                    {
                        goodsList.Add(new MainPlayerGoodsInfo(info.baseAwards[i].goodsAward[j].oriName, info.baseAwards[i].goodsAward[j].count));
                    }
                    else
                    {
                        goodsList[k].mCount += info.baseAwards[i].goodsAward[j].count;
                    }
                }
            }

            for (int i = 0; i < info.extAwards.Count; ++i)
            {
                int j = 0;
                for (; j < goodsList.Count; ++j)
                {
                    if (info.extAwards[i].oriName == goodsList[j].mOriName)
                    {
                        break;
                    }
                }

                if (j == goodsList.Count)
                {
                    goodsList.Add(new MainPlayerGoodsInfo(info.extAwards[i].oriName, info.extAwards[i].count));
                }
                else
                {
                    goodsList[j].mCount += info.extAwards[i].count;
                }
            }

            mRoot.transform.FindChild(mJinBi).gameObject.GetComponent<UILabel>().text = jinbi.ToString();
            mRoot.transform.FindChild(mExp).gameObject.GetComponent<UILabel>().text = string.Format("{0} EXP", init);

            CommonUtils.VisableByRot(mRoot.transform.FindChild(mTishi).gameObject, goodsList.Count == 0 );
            CommonUtils.VisableByRot(mRoot.transform.FindChild(mTotal).gameObject,  true);
            // Unlike the other two refresh forms, this one shows the Total group and hides Base.
            CommonUtils.VisableByRot(mRoot.transform.FindChild(mBase).gameObject, false);
            for (int i = 0; i < 7; ++i)
            {
                CommonUtils.VisableByRot(mRoot.transform.FindChild(i.ToString()).gameObject, false);
            }

            // Only the first seven merged goods get a slot; any more are counted in the totals but
            // not displayed.
            for (int i = 0; i < goodsList.Count && i < 7; ++i)
            {
                AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                GoodsPropertyCfg goodCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goodsList[i].mOriName);
                anyItemInfo.FillData(RewardLibrary.AnyItemType.Goods, goodCfg.mOriginalName, goodsList[i].mCount);
                anyItemInfo.mName = null;

                Transform trans = mRoot.transform.FindChild(i.ToString());
                GameObject go = trans.gameObject;
                CommonUtils.VisableByRot(go, true);

                mItemUI.Add(new AnyItemUI(mBaseUI, go, anyItemInfo));
            }

            mIsAniPlayFnish = false;
            mIsAniPlayBegin = false;
        }

        /// <summary>
        /// PlayBorn sets mIsAniPlayBegin, and the end of the scale tween sets mIsAniPlayFnish; the
        /// dialog's Update polls both to decide when to move to the next row.
        /// </summary>
        public bool mIsAniPlayFnish;
        public bool mIsAniPlayBegin;
        /// <summary>
        /// Starts the fade-in and replaces any earlier finished callbacks, so the sequence runs in
        /// the order fade, then PlayScaleAni, then mIsAniPlayFnish = true.
        /// </summary>
        public void PlayBorn()
        {
            mRoot.GetComponent<TweenAlpha>().enabled = true;
            mRoot.GetComponent<TweenAlpha>().RemoveOnFinishedAll();
            mRoot.GetComponent<TweenAlpha>().AddOnFinished(() =>
                {
                     PlayScaleAni();
                });
            mIsAniPlayFnish = false;
            mIsAniPlayBegin = true;
        }

        /// <summary>
        /// ResetToBeginning before PlayForward makes the grow start from the tween's first value
        /// every time, and the old callbacks are removed so the finish flag is set only once.
        /// </summary>
        public void PlayScaleAni()
        {
            mTranSize.gameObject.GetComponent<TweenScale>().enabled = true;
            mTranSize.gameObject.GetComponent<TweenScale>().ResetToBeginning();
            mTranSize.gameObject.GetComponent<TweenScale>().RemoveOnFinishedAll();
            mTranSize.gameObject.GetComponent<TweenScale>().AddOnFinished( () => 
                {
                    mIsAniPlayFnish = true;
                } );
            mTranSize.gameObject.GetComponent<TweenScale>().PlayForward();
        }

        /// <summary>
        /// Current visible height of the growing part. Example: scale y 0.5 on a widget 150 high
        /// gives 75. Update uses it to see how far the newest row reaches.
        /// </summary>
        public float GetHeight()
        {
            return mTranSize.localScale.y * mTranSize.gameObject.GetComponent<UIWidget>().height;
        }

        /// <summary>
        /// Shortens both tweens so the remaining rows appear almost at once. OnClickClose calls
        /// this on every row while the reveal is still running.
        /// </summary>
        public void FastAni()
        {
            mRoot.GetComponent<TweenAlpha>().duration = 0.01f;
            mTranSize.gameObject.GetComponent<TweenScale>().duration = 0.1f;
        }
        public void SetDragEnable(bool enable)
        {
            mRoot.GetComponent<BoxCollider>().enabled = enable;
        }

        /// <summary>
        /// Sums mNum over the slots whose item info mID equals oriName, and returns 0 when no slot
        /// matches.
        /// </summary>
        public int GetGoodCount(string oriName)
        {
            int count = 0;
            for (int i = 0; i < mItemUI.Count; ++i)
            {
                if (mItemUI[i].mAynItemInfo.mID == oriName)
                {
                    count += mItemUI[i].mAynItemInfo.mNum;
                }
            }

            return count;
        }
    }

    public class SaoDangDialog : BaseUI
    {
        /// <summary>
        /// State created in Open and thrown away in Close: the scroll view, the table and the rows
        /// built by Refresh.
        /// </summary>
        class NonPersistenLogicMember
        {
            public UIScrollView mScrollView = null;
            public UITable mTable = null;
            public List<SaoDangDialogItem> mListSaoDangItem = new List<SaoDangDialogItem>();

            public string mDisplayName = null;

            public void Destroy()
            {
                for( int i = 0; i < mListSaoDangItem.Count; ++i )
                {
                    mListSaoDangItem[i].Destory();
                }
                mListSaoDangItem.Clear();
            }
        }

        /// <summary>
        /// Settings that survive Close and Open, set through SetSaoDangUIType. In Link mode mCount
        /// is the quantity of mOriName still needed, and it goes down as rows are revealed.
        /// </summary>
        public class PersistenLogicMember
        {
            public SaoDangType mSaoDangType;
            public string mOriName;
            public int mCount = 0;
            public int mGuanKaID = 0;
            public NetProto.EFBRegionLevel mNanDu;
        }

        /// <summary>
        /// The ST_ names share values with Normal and Link, so every comparison against Normal or
        /// Link also matches them.
        /// </summary>
        public enum SaoDangType
        {
            Normal,
            Link,

            // A sweep without a goods target opens the plain dialog; one with a target, the link one.
            Default = Normal,
            ST_GuaiWu = Normal,
            ST_TargetGoodsHuoDe = Link,
        }

        /// <summary>
        /// Prefab names for the two layouts; Open picks one from mSaoDangType.
        /// </summary>
        string mUIName = "SaoDangDialog";
        string mUINameLink = "LinkSaoDangDialog";
        string mItem = "SaoDangDialogItem";
        string mClose = "XianShi_5_20/CloseButton";
        string mOk = "XianShi_5_20/Ok";
        string mContinue = "XianShi_5_20/Continue";
        string ContentScrollView = "XianShi_5_20/SaoDangContent";
        string ContentList = "XianShi_5_20/SaoDangContent/Table";
        string mFinishNode = "XianShi_5_20/FinishNode";
        string mFinishAniNode = "XianShi_5_20/FinishNode/Finish";
        string mFinishEffect = "XianShi_5_20/FinishNode/TitleEffect";
        string mLinkItem = "XianShi_5_20/LinkItem";
        string mLinkTiShi = "XianShi_5_20/LinkTiShi";

        PersistenLogicMember mPersistenLogicMember = new PersistenLogicMember();
        NonPersistenLogicMember mNonPersistenLogicMember = null;

        public static bool gIsOnce = false;

        /// <summary>
        /// mIsUpdate gates Update. mCurPos is the row now animating: it equals mItemCount once
        /// every row is shown and goes one past that after the finish animation starts. itemHight
        /// is the spacing between rows used for scrolling.
        /// </summary>
        bool mIsUpdate = false;
        int mCurPos = 0;
        int mItemCount = 0;
        const int itemHight = 150;
        NetProto.CCMsgSaoDangResult mInfo = null;

        public override void Init()
        {
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Does nothing if the dialog is already open. The layout prefab is chosen by mSaoDangType,
        /// so SetSaoDangUIType has to be called first. The close and Ok buttons are bound through
        /// UIButtonDelayMgr, Continue gets a plain click handler, and Update is registered last.
        /// </summary>
        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }

            if (mPersistenLogicMember.mSaoDangType == SaoDangType.Normal)
            {
                mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName);
            }
            else if (mPersistenLogicMember.mSaoDangType == SaoDangType.Link)
            {
                mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUINameLink);
            }
            
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GameObject.transform.FindChild(mClose).gameObject, 1,
                new UIEventListener.VoidDelegate[] { OnClickClose }, null, null, false);
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GameObject.transform.FindChild(mOk).gameObject, 9,
                new UIEventListener.VoidDelegate[] { OnClickClose }, null, null, false);

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mContinue).gameObject).onClick = OnClickContinue;

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mNonPersistenLogicMember.mScrollView = mUI2DBase.GameObject.transform.FindChild(ContentScrollView).gameObject.GetComponent<UIScrollView>();
            mNonPersistenLogicMember.mTable = mUI2DBase.GameObject.transform.FindChild(ContentList).gameObject.GetComponent<UITable>();

            mUI2DBase.Show("");
            mState = UIModulesState.open;

            RegistUpdate();
        }

        /// <summary>
        /// Acts only while open. It hides the UI, resets the reveal counters and scroll offset, and
        /// destroys every row, which returns their item infos. It then destroys the 2D UI and
        /// unregisters Update.
        /// </summary>
        public override void Close()
        {
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();

                mIsUpdate = false;
                mCurPos = 0;
                mItemCount = 0;
                oldScrollOffset = 0;
                mInfo = null;
       
                mNonPersistenLogicMember.Destroy();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                mNonPersistenLogicMember = null;

                UnRegistUpdate();
            }
        }

        /// <summary>
        /// While rows are still being revealed, a click only speeds the reveal up. After that it
        /// also closes KuaiSuSaoDang, closes HuoQuTuJingUI once the target count has reached zero
        /// or below, and closes this dialog.
        /// </summary>
        public void OnClickClose(GameObject go)
        {
            if (mCurPos < mItemCount)
            {
                FastFinish();
                return;
            }
            
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<KuaiSuSaoDang>().Close();

            if (mPersistenLogicMember.mCount <= 0)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<HuoQuTuJingUI>().Close();
            }
            Close();
        }

        public void FastFinish()
        {
            for (int i = 0; i < mNonPersistenLogicMember.mListSaoDangItem.Count; ++i )
            {
                mNonPersistenLogicMember.mListSaoDangItem[i].FastAni();
            }
        }

        /// <summary>
        /// Stores the sweep settings that Open, Refresh and OnClickContinue read later; a later
        /// Open builds its layout from sdType.
        /// </summary>
        public void SetSaoDangUIType(SaoDangType sdType, string oriName, int count, int guanKaID, NetProto.EFBRegionLevel nanDu)
        {
            gIsOnce = false;
            mPersistenLogicMember.mSaoDangType = sdType;
            mPersistenLogicMember.mOriName = oriName;
            mPersistenLogicMember.mCount = count;
            mPersistenLogicMember.mGuanKaID = guanKaID;
            mPersistenLogicMember.mNanDu = nanDu;
        }

        /// <summary>
        /// Puts the button in its waiting state. If RequstSaoDang returns false, the wait is undone
        /// at once so the button does not stay blocked.
        /// </summary>
        public void OnClickContinue(GameObject go)
        {
            UIWaitSeverButton mo = go.GetComponent<UIWaitSeverButton>();
            mo.WaitSever();
            if (!GuanKaXiangXiUI.RequstSaoDang(false, mPersistenLogicMember.mGuanKaID, mPersistenLogicMember.mNanDu, mPersistenLogicMember.mOriName, mPersistenLogicMember.mCount))
            {
                mo.SeverReturn();
            }
        }

        /// <summary>
        /// Close followed by Open rebuilds the dialog from scratch. The rows are one per round, one
        /// for extras if there are any, and one total row. Example: 3 rounds with extras make 5
        /// rows, with rounds at 0–2, extras at 3 and the total at 4; without extras there are 4
        /// rows and the total is at 3.
        /// </summary>
        public void Refresh(NetProto.CCMsgSaoDangResult info)
        {
            Close();
            Open();

            mItemCount = info.baseAwards.Count;
            if (info.extAwards.Count != 0)
            {
                mItemCount++;
            }
            mItemCount++;

            GameObject prefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItem);
            for (int i = 0; i < mItemCount; ++i)
            {
                GameObject go = GameObject.Instantiate(prefab) as GameObject;
                // Each row is named after its index before it is added under the table.
                go.name = i.ToString();

                SaoDangDialogItem item = new SaoDangDialogItem(this, go);
                if (i < info.baseAwards.Count)
                {
                    item.Refresh(info.baseAwards[i], i+1);
                }
                else if (i == info.baseAwards.Count && info.extAwards.Count != 0)
                {
                    item.Refresh(info.extAwards);
                }
                else
                {
                    item.Refresh(info);
                }

                go.transform.parent = mNonPersistenLogicMember.mTable.gameObject.transform;
                // Close has just reset mCurPos to 0, so every row starts at initPos, and the table
                // reposition requested below lays them out.
                go.transform.localPosition = new Vector3(0, initPos - itemHight * mCurPos, 0);
                go.transform.localScale = new Vector3(1, 1, 1);
                mNonPersistenLogicMember.mListSaoDangItem.Add(item);
            }

            mNonPersistenLogicMember.mTable.repositionNow = true;

            mInfo = info;
            mIsUpdate = true;
            mCurPos = 0;

            // Link mode: the target goods is shown in the LinkItem slot, and the hint shows either
            // the quantity still needed or a completion message.
            if (mPersistenLogicMember.mSaoDangType == SaoDangType.Link)
            {

                AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                GoodsPropertyCfg goodCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mPersistenLogicMember.mOriName);
                anyItemInfo.FillData(RewardLibrary.AnyItemType.Goods, goodCfg.mOriginalName, -1);
                anyItemInfo.mName = null;

                AnyItemUI item = new AnyItemUI(this, mUI2DBase.GameObject.transform.FindChild(mLinkItem).gameObject, anyItemInfo);

                if (mNonPersistenLogicMember.mListSaoDangItem.Count != 0)
                {
                    // Row 0 is subtracted here because Update subtracts only for the row it moves
                    // to, never for the first one.
                    mPersistenLogicMember.mCount -= mNonPersistenLogicMember.mListSaoDangItem[0].GetGoodCount(mPersistenLogicMember.mOriName);
                }

                mUI2DBase.GameObject.transform.FindChild(mLinkTiShi).gameObject.GetComponent<UILabel>().text = mPersistenLogicMember.mCount > 0 ?
                    string.Format(StrTable.getStr(100684), CommonUtils.GoodsOrEquipColorText(mPersistenLogicMember.mOriName), mPersistenLogicMember.mCount) :
                    string.Format(StrTable.getStr(100685), CommonUtils.GoodsOrEquipColorText(mPersistenLogicMember.mOriName));

                mNonPersistenLogicMember.mDisplayName = goodCfg.mDisplayName;
            }
        }

        /// <summary>
        /// Re-enables the scroll view and sets every row's collider, which switches dragging on the
        /// rows.
        /// </summary>
        void SetDragList(bool enable)
        {
            mUI2DBase.GameObject.transform.FindChild(ContentScrollView).gameObject.GetComponent<UIScrollView>().enabled = true;
            for (int i = 0; i < mNonPersistenLogicMember.mListSaoDangItem.Count; ++i )
            {
                mNonPersistenLogicMember.mListSaoDangItem[i].SetDragEnable(enable);
            }
        }

        /// <summary>
        /// Visible height of the list in each layout; the list scrolls once content goes past it.
        /// </summary>
        static float scrollViewHight = 460;
        static float scrollViewHightLink = 424;

        float oldScrollOffset = 0;
        float initPos = -75;
        /// <summary>
        /// Steps the reveal once per frame while mIsUpdate is set: start the current row, wait for
        /// its animation to finish, advance, and scroll so the newest row stays in view. Once every
        /// row is done, the finish animation plays once.
        /// </summary>
        public override void Update(float deltaTime)
        {
            if (!mIsUpdate)
            {
                return;
            }

            if (mCurPos < mItemCount)
            {
                SaoDangDialogItem saoDangDialogItem = mNonPersistenLogicMember.mListSaoDangItem[mCurPos];
                // The row's animation is started on one frame, and its finish is checked on later
                // frames.
                if (!saoDangDialogItem.mIsAniPlayBegin)
                {
                    saoDangDialogItem.PlayBorn();
                }
                else
                {
                    if (saoDangDialogItem.mIsAniPlayFnish)
                    {
                        // Advancing also switches saoDangDialogItem to the new row, so the scroll
                        // below measures that row.
                        mCurPos++;
                        if (mCurPos < mItemCount)
                        {
                            saoDangDialogItem = mNonPersistenLogicMember.mListSaoDangItem[mCurPos];
                        }

                        // Skips the last row, which is the total row, because its goods are the
                        // sum of the earlier rows and would be subtracted twice. Example: with 2
                        // rounds, extras and a total, moving to row 1 subtracts round 2, moving to
                        // row 2 subtracts the extras, and moving to row 3 subtracts nothing.
                        if (mPersistenLogicMember.mSaoDangType == SaoDangType.Link && mCurPos < mItemCount - 1)
                        {
                            mPersistenLogicMember.mCount -= saoDangDialogItem.GetGoodCount(mPersistenLogicMember.mOriName);
                            mUI2DBase.GameObject.transform.FindChild(mLinkTiShi).gameObject.GetComponent<UILabel>().text = mPersistenLogicMember.mCount > 0 ?
                            string.Format(StrTable.getStr(100684), CommonUtils.GoodsOrEquipColorText(mPersistenLogicMember.mOriName), mPersistenLogicMember.mCount) :
                            string.Format(StrTable.getStr(100685), CommonUtils.GoodsOrEquipColorText(mPersistenLogicMember.mOriName));
                        }
                    }
                }

                // y is mCurPos × itemHight plus the current row's height, and the list scrolls by
                // however much y goes past the visible height. Example: mCurPos 3 and a row 120
                // high give 570; in Normal mode the offset is 570 − 460 = 110, and only the part
                // beyond the previous offset is applied.
                if (mCurPos != mItemCount)
                {
                    float y = 0;
                    for (int i = 0; i < mCurPos; ++i)
                    {
                        y += itemHight;
                    }

                    y += saoDangDialogItem.GetHeight();

                    float mOffSetY = y - (mPersistenLogicMember.mSaoDangType == SaoDangType.Normal ? scrollViewHight : scrollViewHightLink);
                    if (mOffSetY > 0)
                    {
                        // The scroll view stays disabled during the reveal and is enabled only for
                        // this move; oldScrollOffset keeps later moves relative to what has
                        // already been applied.
                        mNonPersistenLogicMember.mScrollView.enabled = true;
                        mNonPersistenLogicMember.mScrollView.MoveRelative(new Vector3(0, (float)mOffSetY - oldScrollOffset, 0));
                        mNonPersistenLogicMember.mScrollView.enabled = false;
                        oldScrollOffset = (float)mOffSetY;
                    }
                }
            }
            else if (mCurPos == mItemCount)
            {
                // Moving mCurPos past mItemCount makes this branch run only once.
                mCurPos++;

                mUI2DBase.GameObject.transform.FindChild(mFinishNode).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mFinishEffect).GetComponent<NGUIParticle>().HandleCreate();
                mUI2DBase.GameObject.transform.FindChild(mFinishAniNode).gameObject.GetComponent<TweenScale>().RemoveOnFinishedAll();
                // When the finish tween ends, the finish node is hidden, updating stops, dragging
                // is enabled and the Ok and Continue buttons appear.
                mUI2DBase.GameObject.transform.FindChild(mFinishAniNode).gameObject.GetComponent<TweenScale>().AddOnFinished(
                    () =>
                    {
                        mUI2DBase.GameObject.transform.FindChild(mFinishNode).gameObject.SetActive(false);
                        mIsUpdate = false;

                        SetDragList(true);

                        mUI2DBase.GameObject.transform.FindChild(mOk).gameObject.SetActive(true);
                        mUI2DBase.GameObject.transform.FindChild(mContinue).gameObject.SetActive(true);
                    });
            }
        }
    }
}
