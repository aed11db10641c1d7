/*
 * Shows the arena ranking-reward window, which has a daily tab and a season tab. Init creates the
 * event receiver, so it must run before Open. Open builds the 2D UI and binds the three buttons.
 * It then fills the player's current daily reward, the best-rank and current-rank labels and the
 * refresh-time text, and builds both scrolling reward lists. Both lists recycle at most ten row
 * objects through UIWrapContent callbacks. The state used while the window is open lives in a
 * holder that Open creates and Close drops.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using NetProto;

namespace PridaTec
{
    internal class JJCPaiMingJiangLiUI : BaseUI
    {        
        private string mUIName = "JJCPaiMingJiangLi";
        private string mClose = "Close";
        private string mMeiRiBtn = "MeiRiYeQian";
        private string mSaiJiBtn = "SaiJiYeQian";
        private string mMeiRi = "MeiRi";
        private string mSaiJi = "SaiJi";
        private string mBestPaiMing = "MeiRi/ZuiGaoPaiMing";
        private string mCurPaiMing = "MeiRi/DangQianPaiMing";
        private string mTimeRefresh = "MeiRi/Time";
        private string mCurJiangLi = "MeiRi/Reward";
        private string mWrapMeiRi = "MeiRi/ScrollView/Wrap";
        private string mWrapSaiJi = "SaiJi/ScrollView/Wrap";
        private string mItem = "JJCPaiMingJiangLi_Item";
        /// <summary>
        /// Per-opening state. A new instance is built on every Open, so the two config lists are
        /// fetched from JJCPaiMingCfgMgr again each time the window opens.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public JJCPaiMingCfg mCurJiangLiCfg;
            public List<JJCPaiMingCfg> mMeiRiJiangLiList = Singleton<JJCPaiMingCfgMgr>.GetSingleton().MeiRiJiangLiList;
            public List<JJCPaiMingCfg> mSaiJiJiangLiList = Singleton<JJCPaiMingCfgMgr>.GetSingleton().SaiJiJiangLiList;
            /// <summary>
            /// Row pools for the two lists. Entry i belongs to the GameObject named i+1, and the
            /// wrap callbacks rely on that name to find the entry.
            /// </summary>
            public List<JJCPaiMingJiangLiItem> mItemsMeiRi = new List<JJCPaiMingJiangLiItem>();
            public List<JJCPaiMingJiangLiItem> mItemsSaiJi = new List<JJCPaiMingJiangLiItem>();
            public void Destory()
            {
                
            }
        };
        public class PersistenLogicMember
        {

        };
        /// <summary>
        /// Null until Open and again after Close; the wrap callbacks check mState before reading
        /// it.
        /// </summary>
        NonPersistenLogicMember mNonPersistenLogicMember;
        PersistenLogicMember mPersistenLogicMember;
        EventReceiver mEventReceiver;

        private void RegistNonPersistenEvent()
        {
            // Registered in Open and unregistered in Close, so the pair stays matched across
            // repeated open and close cycles.
            mEventReceiver.RegisterEvent(EEventName.EN_GETRealRmbShopGoodsID);
        }
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_GETRealRmbShopGoodsID);
        }
        private void RegistPersistenEvent()
        {
        }
        private void UnRegistPersistenEvent()
        {
        }
        /// <summary>
        /// Creates the receiver that Open's RegistNonPersistenEvent uses. Calling Open before Init
        /// would use a null receiver.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(this.OnEvent);

            RegistPersistenEvent();
            
            mState = UIModulesState.init;
        }
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
          
        }

        public void Open()
        {
            // Guards against a second Open, which would otherwise create a second 2D UI and
            // another row pool.
            if (mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();

            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mClose).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickClose });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mMeiRiBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickMeiRi });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mSaiJiBtn).gameObject, 1, new UIEventListener.VoidDelegate[] { OnClickSaiJi });

            // Set before the lists are filled below, because WrapCallBack and WrapCallBack1 ignore
            // any call unless the state is open.
            mState = UIModulesState.open;
            // Looks up the daily reward row for the offline arena rank. When no row matches, the
            // result is null and the reward block is skipped.
            mNonPersistenLogicMember.mCurJiangLiCfg=Singleton<JJCPaiMingCfgMgr>.GetSingleton().GetMeiRiCfgByPaiMing(PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCRank);
            if (mNonPersistenLogicMember.mCurJiangLiCfg != null)
            {
                int rewardCount = mNonPersistenLogicMember.mCurJiangLiCfg.jiangli.Count;
                // Centres the reward icons by shifting them 50 units for each slot under four.
                // Four rewards give x = -50, two give x = 50 and one gives x = 100; y stays at
                // 112.
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCurJiangLi).localPosition = new Vector3(-50 + (4 - rewardCount) * 50,112, 0);
                for (int loop = 0; loop < mNonPersistenLogicMember.mCurJiangLiCfg.jiangli.Count; loop++)
                {
                    AnyItemInfo tempItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                    tempItemInfo.FillData(mNonPersistenLogicMember.mCurJiangLiCfg.jiangli[loop].mType, mNonPersistenLogicMember.mCurJiangLiCfg.jiangli[loop].mID, mNonPersistenLogicMember.mCurJiangLiCfg.jiangli[loop].mNum);
                    // Reward slots are children named by their loop index ("0", "1", …). Only as
                    // many slots as there are rewards are activated here.
                    AnyItemUI ui = new AnyItemUI(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCurJiangLi + "/" + loop).gameObject, tempItemInfo);
                    mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCurJiangLi + "/" + loop).gameObject.SetActive(true);
                }
            }

            // A best rank of -1 or 0 counts as no record and shows a fixed string-table text
            // instead of a number.
            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCMax == -1
                || PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCMax == 0)
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBestPaiMing).text=StrTable.getStr(100524);
            }
            else
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mBestPaiMing).text =PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCMax.ToString();
            }

            if (PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCRank == -1
                || PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCRank == 0)
            {
                // The current rank uses the same -1/0 check, and the fallback text is placed into
                // the 101416 template in place of the rank.
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mCurPaiMing).text = string.Format(StrTable.getStr(101416),StrTable.getStr(100524));
            }
            else
            {
                mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mCurPaiMing).text = string.Format(StrTable.getStr(101416),PlayState.mainPlayer.mCompleteMember.mArenaInfo.mLiXianJJCRank);
            }
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mTimeRefresh).text = string.Format(StrTable.getStr(101417), Singleton<JJCPaiMingCfgMgr>.GetSingleton().MeiRiTime);
            RegistUpdate();
            RefreshMeiRiJiangLi();
            RefreshSaiJiJiangLi();
            RegistNonPersistenEvent();
            OpenPost();
        }

        //////////每日排名奖励
        public void RefreshMeiRiJiangLi()
        {
            // Fills the daily list with the same steps as the season list below. UIWrapContent
            // walks realIndex from 0 down to minIndex, so -realIndex is the position in the config
            // list.
            List<JJCPaiMingCfg> mJiangLiList = mNonPersistenLogicMember.mMeiRiJiangLiList;

            Transform mTransform = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapMeiRi);

            UIWrapContent mWrapContent = mTransform.gameObject.GetComponent<UIWrapContent>();
            // A range of -(Count-1) to 0 covers the whole list. For example, 25 entries give
            // minIndex -24, and realIndex -24 maps to entry 24. An empty list gives minIndex 1 and
            // no rows.
            mWrapContent.minIndex =-(mJiangLiList.Count)+1;
            mWrapContent.maxIndex = 0;
            mWrapContent.onInitializeItem = WrapCallBack;

            GameObject itemPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItem);

            // Creates at most 10 row objects however long the list is; the wrap content reuses
            // them as the list scrolls.
            int rowCount = ((mJiangLiList.Count > 10) ? 10 : mJiangLiList.Count);
            // Drops surplus rows from the end only. This keeps every remaining row's name equal to
            // its pool index + 1.
            while (mNonPersistenLogicMember.mItemsMeiRi.Count > rowCount)
            {
                mNonPersistenLogicMember.mItemsMeiRi[mNonPersistenLogicMember.mItemsMeiRi.Count - 1].Destory();
                mNonPersistenLogicMember.mItemsMeiRi.RemoveAt(mNonPersistenLogicMember.mItemsMeiRi.Count - 1);
            }

            for (int i = 0; i < rowCount; i++)
            {
                JJCPaiMingJiangLiItem item = null;
                if (mNonPersistenLogicMember.mItemsMeiRi.Count <= i)
                {
                    GameObject go = (GameObject)GameObject.Instantiate(itemPrefab);
                    // The 1-based name is used when the rows are sorted and also by WrapCallBack,
                    // which turns it back into a pool index.
                    go.name = (i + 1).ToString();
                    item = new JJCPaiMingJiangLiItem(this, go);
                    CommonUtils.AddChild(mTransform.gameObject, go);
                    mNonPersistenLogicMember.mItemsMeiRi.Add(item);
                }
                else
                {
                    item = mNonPersistenLogicMember.mItemsMeiRi[i];
                }
                // Rows first show the first rowCount entries; scrolling later moves them through
                // WrapCallBack.
                item.Refresh(mJiangLiList[i]);
            }
            mWrapContent.SortAlphabetically();
            // Sorts now, then schedules a second sort with Unity's Invoke, which runs after this
            // call returns instead of inside it.
            mWrapContent.Invoke("SortAlphabetically", 0.0f);
            // Puts the scroll view back at its start after the rows change.
            mTransform.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Called by UIWrapContent when a row is moved to a new position. For example, row "3"
        /// moved to realIndex -12 refreshes mItemsMeiRi[2] with entry 12.
        /// </summary>
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // After Close the holder is null, so late callbacks must stop here.
            if (mState != UIModulesState.open) return;

            // Skips positions past the end of the list.
            if (-realIndex >= mNonPersistenLogicMember.mMeiRiJiangLiList.Count)
            {
                return;
            }

            mNonPersistenLogicMember.mItemsMeiRi[Convert.ToInt32(go.name) - 1].Refresh(mNonPersistenLogicMember.mMeiRiJiangLiList[-realIndex]);
        }

        //////////赛季排名奖励
        public void RefreshSaiJiJiangLi()
        {
            // Same steps as RefreshMeiRiJiangLi, but uses the season list, its own row pool and
            // WrapCallBack1.
            List<JJCPaiMingCfg> mJiangLiList1 = mNonPersistenLogicMember.mSaiJiJiangLiList;
            Transform mTransform1 = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mWrapSaiJi);

            UIWrapContent mWrapContent = mTransform1.gameObject.GetComponent<UIWrapContent>();
            // Gives the same negative index range as the daily list: -(Count-1) to 0.
            mWrapContent.minIndex = -(mJiangLiList1.Count) + 1;
            mWrapContent.maxIndex = 0;
            mWrapContent.onInitializeItem = WrapCallBack1;

            GameObject itemPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mItem);

            // Creates at most 10 rows, which the wrap content recycles as the list scrolls.
            int rowCount = ((mJiangLiList1.Count > 10) ? 10 : mJiangLiList1.Count);
            while (mNonPersistenLogicMember.mItemsSaiJi.Count > rowCount)
            {
                mNonPersistenLogicMember.mItemsSaiJi[mNonPersistenLogicMember.mItemsSaiJi.Count - 1].Destory();
                mNonPersistenLogicMember.mItemsSaiJi.RemoveAt(mNonPersistenLogicMember.mItemsSaiJi.Count - 1);
            }

            for (int i = 0; i < rowCount; i++)
            {
                JJCPaiMingJiangLiItem item = null;
                if (mNonPersistenLogicMember.mItemsSaiJi.Count <= i)
                {
                    GameObject go = (GameObject)GameObject.Instantiate(itemPrefab);
                    // The 1-based name is read back by WrapCallBack1 to find this row's pool
                    // entry.
                    go.name = (i + 1).ToString();
                    item = new JJCPaiMingJiangLiItem(this, go);
                    CommonUtils.AddChild(mTransform1.gameObject, go);
                    mNonPersistenLogicMember.mItemsSaiJi.Add(item);
                }
                else
                {
                    item = mNonPersistenLogicMember.mItemsSaiJi[i];
                }
                item.Refresh(mJiangLiList1[i]);
            }
            mWrapContent.SortAlphabetically();
            // Sorts now, then schedules a second sort with Unity's Invoke, which runs after this
            // call returns.
            mWrapContent.Invoke("SortAlphabetically", 0.0f);
            mTransform1.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        }

        /// <summary>
        /// Same mapping as WrapCallBack, for season rows: the pool index comes from the GameObject
        /// name and the list entry comes from -realIndex.
        /// </summary>
        void WrapCallBack1(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState != UIModulesState.open) return;

            if (-realIndex >= mNonPersistenLogicMember.mSaiJiJiangLiList.Count)
            {
                return;
            }

            mNonPersistenLogicMember.mItemsSaiJi[Convert.ToInt32(go.name) - 1].Refresh(mNonPersistenLogicMember.mSaiJiJiangLiList[-realIndex]);
        }

        /// <summary>
        /// Does anything only while open. Update and events are unregistered before the per-open
        /// state is dropped, then the UI is hidden and destroyed and ClosePost runs last.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();

                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;

                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
                ClosePost("");
            }
        }


        /// <summary>
        /// Acts only while the window is open and returns false in every case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            if (mState == UIModulesState.open)
            {
                switch (evt.GetName())
                {
                    case EEventName.EN_GETRealRmbShopGoodsID:
                        {
                            NetProto.CCMsgYuanBaoShop_Return info = evt.GetParam("info") as NetProto.CCMsgYuanBaoShop_Return;
                            break;
                        }

                    // Marks the player as having bought real-money goods, then shows the reward
                    // popup from the event's info parameter.
                    case EEventName.EN_OPENNEWBAGBAOXIANG_RET:
                        PlayState.mainPlayer.Attribute.isBuyRealRMBShopGoods = true;
                        CommonUtils.ShowRewardCommon(evt.GetParam("info") as NetProto.CCMsgOpenBaoXiang_Ret);
                        break;
                    case EEventName.EN_GetTeQuanKaPrize_RET:
                    case EEventName.EN_GetTeQuanKaOnePrize:
                        {
                            CommonUtils.ShowRewardCommon(evt.GetParam("info") as NetProto.CCMsgOpenBaoXiang_Ret);
                            break;
                        }
                }
            }
            return false;
        }
        public override void Update(float deltaTime)
        {
            
        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Switches tabs by swapping the two tab sprites and toggling the panels. Both lists stay
        /// filled; only their visibility changes.
        /// </summary>
        private void OnClickMeiRi(GameObject go)
        {
            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mMeiRiBtn).spriteName = "HY_yeqian02";
            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mSaiJiBtn).spriteName = "HY_yeqian01";
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMeiRi).gameObject.SetActive(true);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaiJi).gameObject.SetActive(false);
        }

        /// <summary>
        /// The mirror of OnClickMeiRi: the season tab gets the "02" sprite and its panel is shown.
        /// </summary>
        private void OnClickSaiJi(GameObject go)
        {
            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mMeiRiBtn).spriteName = "HY_yeqian01";
            mUI2DBase.GetComponent<UISprite>(mUI2DBase.GameObject.transform, mSaiJiBtn).spriteName = "HY_yeqian02";
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mMeiRi).gameObject.SetActive(false);
            mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mSaiJi).gameObject.SetActive(true);
        }


        private void OnClickGouMai(GameObject go)
        {
            // Reads the order value from the parent's name. For example, a parent named "97" gives
            // paiXu 3, which selects the card info passed to YKGouMaiUI.
            int paiXu = 100 - int.Parse(go.transform.parent.name);
            int id = Singleton<TeQuanKaPropertyMgr>.GetSingleton().GetTeQuanKaInfoByPaiXu(paiXu).ID;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<YKGouMaiUI>().Open(id);
        }

        private void OnClickLingQu(GameObject go)
        {
            
            // Shows a short prompt by posting an event whose MSG parameter is string-table text
            // 100609.
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            evt.AddParam("MSG", StrTable.getStr(100609));
            Singleton<EventManager>.GetSingleton().PostEvent(evt);
        }
    }
}
