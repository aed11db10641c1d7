/*
 * Builds and plays a result screen for an exchange: each prize in the reply becomes one row, and
 * the rows are revealed one after another. Refresh rebuilds the UI through Close and Open, then
 * fills each row's numbered slots with currencies and award items. It records the filled slots in
 * the row's ActiveOtherGameObject so they animate with staggered delays, and then hides every row.
 * Update, called each frame, activates, positions and scrolls to the row at mCurPos, and moves on
 * once that row's last animated entry has finished scaling. After the last row it shows the close
 * button and the finish panel, restores the frame rate and stops updating.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using ResourceControl;
using NetProto;
using PridaTec;

namespace PridaTec
{
    public class ExchangeResultUI
    {
        string mUIName = "ExchangeResultUI";
        string mItme = "ExchangeResultUIItem";
        /// <summary>
        /// The paths up to finishTexture are searched under the created UI root; BaseNode and the
        /// names after it are searched under each instantiated row or one of its slots.
        /// </summary>
        string mClose = "XianShi_5_20/CloseButton";
        string ScrollView = "XianShi_5_20/ExchangeContent";
        private string mTable = "XianShi_5_20/ExchangeContent/Table";
        private string finishTexture = "XianShi_5_20/Panel";

        string BaseNode = "Base";
        string TimesName = "Base/Name";
        string TimesNameShadow = "Base/Name/Name";

        string mIcon = "ItemIcon";
        string mNum = "ItemNum";
        string mNumShadow = "ItemNum/ItemNum";
        string mSuiPian = "SuiPianIcon";
        string NullAniWidget = "NullAniWidget";

        UIModulesState mState;
        UI2DBase mUI2DBase;
        /// <summary>
        /// Rows in build order; Update reveals them in this order, and mCurPos is the index of the
        /// row currently being revealed.
        /// </summary>
        List<GameObject> mListExchangeAward = new List<GameObject>();
        /// <summary>
        /// Gates Update: Refresh sets it, and it is cleared about four seconds after the last row
        /// is shown, or by Close.
        /// </summary>
        bool mIsUpdate = false;
        bool mIsShowFinish;
        /// <summary>
        /// Maps each filled item slot to its item oriName, so OnPressGoods can show the right
        /// tooltip; both dictionaries are emptied by Close.
        /// </summary>
        public Dictionary<GameObject, string> mAllGoods = new Dictionary<GameObject, string>();
        public Dictionary<GameObject, string> mAllEquipmet = new Dictionary<GameObject, string>();
        int mCurPos = 0;
        /// <summary>
        /// Row height and visible scroll height in UI units, used by Update for row placement and
        /// for deciding how far to scroll.
        /// </summary>
        int itemHight = 153;
        int scrollViewHight = 515; 
        /// <summary>
        /// Total scroll already applied, so each MoveRelative call only moves by the new
        /// difference.
        /// </summary>
        float oldScrollOffset = 0;
        /// <summary>
        /// Time since the last row finished; it drives the finish panel delay and the end of
        /// updating.
        /// </summary>
        float finishTime = 0.0f;
        /// <summary>
        /// Only records the state; no UI exists until Open.
        /// </summary>
        public void Init()
        {
            mState = UIModulesState.init;
        }

        /// <summary>
        /// 实现不初始化方法
        /// </summary>
        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Does nothing if already open; otherwise creates the UI, hooks the close button and
        /// raises the target frame rate to 60 until Close restores it.
        /// </summary>
        public void Open()
        {
            if (UIModulesState.open == mState)
            {
                return;
            }

            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mClose).gameObject).onClick += OnClickClose;
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            GameManager.GetSingleton().SetTargeFrameRate(60);
        }

        /// <summary>
        /// Acts only when open: it resets all reveal progress, destroys the UI and empties the
        /// lists and dictionaries, so the next Refresh starts from nothing.
        /// </summary>
        public void Close()
        {
            if (UIModulesState.open == mState)
            {
                mUI2DBase.Hide();
                mIsUpdate = false;
                mCurPos = 0;
                mIsShowFinish = false;
                oldScrollOffset = 0;
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                GameManager.GetSingleton().ReSetTargeFrameRate();
                mAllGoods.Clear();
                mAllEquipmet.Clear();
                mListExchangeAward.Clear();
                mState = UIModulesState.close;
            }
        }
        public void OnClickClose(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Always closes and reopens first, so each call rebuilds the whole screen; the close
        /// button stays hidden until Update has revealed every row.
        /// </summary>
        public void Refresh(CMsgUpdateLTExchangePrizeRet info)
        {
            Close();
            Open();
            mIsUpdate = true;
            mUI2DBase.GameObject.transform.FindChild(mClose).gameObject.SetActive(false);
            GameObject parentObj = mUI2DBase.GameObject.transform.FindChild(mTable).gameObject;
            GameObject itemPrefab = ResourceManager.LoadPrefabCareLocal(mItme);

            for (int i = 0; i < info.Prize.Count; i++)
            {
                CMsgUpdateLTSJPrize prize = info.Prize[i];

                GameObject itemObj = GameObject.Instantiate(itemPrefab) as GameObject;
                // The title and its shadow label get the same text: a format string from the
                // table, filled with the row's 1-based ordinal from GetChineseNumber.
                itemObj.transform.FindChild(TimesName).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100287, "Code.txt"), CommonUtils.GetChineseNumber(i + 1));
                itemObj.transform.FindChild(TimesNameShadow).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100287, "Code.txt"), CommonUtils.GetChineseNumber(i + 1));
                // propCount is the name of the next free slot child, starting at "1"; each
                // currency that is at least 1 takes one slot, in the fixed order gold, diamonds,
                // tiLi, wnsp, yingPo.
                int propCount = 1;
                // Filled slots in display order; they become the row's staggered animation entries
                // further down.
                List<GameObject> mListChild = new List<GameObject>();
                if (prize.jinBi >= 1)
                {
                    Transform itemChild = itemObj.transform.FindChild(propCount.ToString());
                    // Gold uses the purple frame and the gold icon; the item's shard marker is
                    // hidden because currencies are never shards.
                    string[] iconName = Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJiePurpleIconName;
                    CommonUtils.SetIcon(itemChild.gameObject.GetComponent<UISprite>(), iconName[0], iconName[1]);
                    CommonUtils.SetIcon(itemChild.FindChild(mIcon).gameObject.GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1]);
                    itemChild.FindChild(mNum).gameObject.GetComponent<UILabel>().text = prize.jinBi.ToString();
                    itemChild.FindChild(mNumShadow).gameObject.GetComponent<UILabel>().text = prize.jinBi.ToString();
                    itemChild.FindChild(mSuiPian).gameObject.SetActive(false);
                    mListChild.Add(itemChild.gameObject);
                    propCount++;
                }
                // Diamonds take the next free slot and are animated like the other currencies.
                if (prize.zuanShi >= 1)
                {
                    Transform itemChild = itemObj.transform.FindChild(propCount.ToString());
                    string[] iconName = Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJiePurpleIconName;
                    CommonUtils.SetIcon(itemChild.gameObject.GetComponent<UISprite>(), iconName[0], iconName[1]);
                    itemChild.FindChild(mNum).gameObject.GetComponent<UILabel>().text = prize.zuanShi.ToString();
                    itemChild.FindChild(mNumShadow).gameObject.GetComponent<UILabel>().text = prize.zuanShi.ToString();
                    itemChild.FindChild(mSuiPian).gameObject.SetActive(false);
                    mListChild.Add(itemChild.gameObject);
                    propCount++;
                }
                if (prize.tiLi >= 1)
                {
                    Transform itemChild = itemObj.transform.FindChild(propCount.ToString());
                    // tiLi, wnsp and yingPo each use the blue frame and their own icon from the
                    // icon config.
                    string[] iconName = Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJieBlueIconName;
                    CommonUtils.SetIcon(itemChild.gameObject.GetComponent<UISprite>(), iconName[0], iconName[1]);
                    CommonUtils.SetIcon(itemChild.FindChild(mIcon).gameObject.GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mTiliItem[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mTiliItem[1]);

                    itemChild.FindChild(mNum).gameObject.GetComponent<UILabel>().text = prize.tiLi.ToString();
                    itemChild.FindChild(mNumShadow).gameObject.GetComponent<UILabel>().text = prize.tiLi.ToString();
                    itemChild.FindChild(mSuiPian).gameObject.SetActive(false);
                    mListChild.Add(itemChild.gameObject);
                    propCount++;
                }
                if (prize.wnsp >= 1)
                {
                    Transform itemChild = itemObj.transform.FindChild(propCount.ToString());
                    string[] iconName = Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJieBlueIconName;
                    CommonUtils.SetIcon(itemChild.gameObject.GetComponent<UISprite>(), iconName[0], iconName[1]);
                    CommonUtils.SetIcon(itemChild.FindChild(mIcon).gameObject.GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mWeaponResolveIconDataName[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mWeaponResolveIconDataName[1]);
                    itemChild.FindChild(mNum).gameObject.GetComponent<UILabel>().text = prize.wnsp.ToString();
                    itemChild.FindChild(mNumShadow).gameObject.GetComponent<UILabel>().text = prize.wnsp.ToString();
                    itemChild.FindChild(mSuiPian).gameObject.SetActive(false);
                    mListChild.Add(itemChild.gameObject);
                    propCount++;
                }
                if (prize.yingPo >= 1)
                {
                    Transform itemChild = itemObj.transform.FindChild(propCount.ToString());
                    string[] iconName = Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJieBlueIconName;
                    CommonUtils.SetIcon(itemChild.gameObject.GetComponent<UISprite>(), iconName[0], iconName[1]);
                    CommonUtils.SetIcon(itemChild.FindChild(mIcon).gameObject.GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mYinPoIconName[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mYinPoIconName[1]);
                    itemChild.FindChild(mNum).gameObject.GetComponent<UILabel>().text = prize.yingPo.ToString();
                    itemChild.FindChild(mNumShadow).gameObject.GetComponent<UILabel>().text = prize.yingPo.ToString();
                    itemChild.FindChild(mSuiPian).gameObject.SetActive(false);
                    mListChild.Add(itemChild.gameObject);
                    propCount++;
                }

                // Awards fill the slots left after the currencies, up to slot "5". Example: gold
                // and tiLi present gives propBegin 3, so with four awards j runs 3, 4, 5 and only
                // the first three awards are considered.
                int propBegin = propCount;
                for (int j = propBegin; j < (propBegin + prize.awards.Count) && j <= 5; j++)
                {

                    CCMsgDrawBaoXiangAwrad award = prize.awards[(j - propBegin)];
                    // The slot is found by propCount, not j, so an award that fills no slot leaves
                    // the same slot free for the next award.
                    Transform itemChild = itemObj.transform.FindChild(propCount.ToString());
                    // Type 2 posts an event that opens the hero view, using data that the main
                    // player looks up by roles.index; this branch fills no slot and leaves
                    // propCount unchanged.
                    if (award.type == 2)
                    {
                        WuJiangInfo Data = PlayState.mainPlayer.GetWuJiangDataByID(award.roles.index);
                        Event evtStart = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_SG_VIEW_WUJIANG_UI);
                        evtStart.AddParam("Type", 1);
                        evtStart.AddParam("DisPlayName", Data.WuJiangCfg.strName);
                        evtStart.AddParam("ModeName", Data.WuJiangCfg.strModel);
                        evtStart.AddParam("StarCount", Data.Stars);
                        evtStart.AddParam("WuJiangCfg", Data.WuJiangCfg);
                        evtStart.AddParam("HeroDingWei", Data.WuJiangCfg.mDingWeiDesc);
                        evtStart.AddParam("HeroDesc", Data.WuJiangCfg.mLifeDesc);
                        Singleton<EventManager>.GetSingleton().PostEvent(evtStart);
                    }
                    else if (award.type == 3)
                    {
                        // For type 3, an item whose config is not found is skipped without taking
                        // a slot.
                        GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(award.items.oriName);
                        if (cfg != null)
                        {

                            UISprite itemSprite = itemChild.gameObject.GetComponent<UISprite>();
                            CommonUtils.UpdatePinJieKuang(award.items.oriName, itemSprite);
                            CommonUtils.SetIcon(itemChild.FindChild(mIcon).gameObject.GetComponent<UISprite>(), cfg.mIconAtlasName, cfg.mIconSpriteName);
                            itemChild.FindChild(mNumShadow).gameObject.GetComponent<UILabel>().text = Convert.ToString(award.items.count);
                            itemChild.FindChild(mNum).gameObject.GetComponent<UILabel>().text = Convert.ToString(award.items.count);
                            CommonUtils.UpdateSuiPianIcon(cfg, itemChild.FindChild(mSuiPian).gameObject, false);
                            // Pressing a filled item slot shows its tooltip; the slot is also
                            // added to mAllGoods, which OnPressGoods needs for the lookup.
                            UIEventListener.Get(itemChild.gameObject).onPress = OnPressGoods;
                            mAllGoods.Add(itemChild.gameObject, award.items.oriName);

                            mListChild.Add(itemChild.gameObject);
                            propCount++;
                        }
                    }
                }

                // The arrays get one entry per filled slot plus one trailing NullAniWidget entry.
                // Example: 3 slots give size 4, with delays 0.15, 0.30, 0.45 and the trailing
                // entry also at 0.45.
                ActiveOtherGameObject tAOGO = itemObj.GetComponent<ActiveOtherGameObject>();
                int activeCount = mListChild.Count;
                if (activeCount != 0)
                {
                    Array.Resize(ref tAOGO.NeedActiveObjects, activeCount + 1);
                    Array.Resize(ref tAOGO.mActived, activeCount + 1);
                    Array.Resize(ref tAOGO.DelayTime, activeCount + 1);
                }
                else
                {
                    // A row with no filled slot still gets two NullAniWidget entries at 0.15 s, so
                    // Update has an entry to wait on before it moves past the row.
                    Array.Resize(ref tAOGO.NeedActiveObjects, 2);
                    Array.Resize(ref tAOGO.mActived, 2);
                    Array.Resize(ref tAOGO.DelayTime, 2);
                }
                int nextPos = 0;
                for (; nextPos < mListChild.Count; nextPos++)
                {
                    tAOGO.NeedActiveObjects[nextPos] = mListChild[nextPos];
                    tAOGO.mActived[nextPos] = true;
                    tAOGO.DelayTime[nextPos] = (nextPos + 1) * 0.15f;
                }

                if (activeCount == 0)
                {
                    tAOGO.NeedActiveObjects[0] = itemObj.transform.FindChild(NullAniWidget).gameObject;
                    tAOGO.DelayTime[0] = 0.15f;
                    tAOGO.mActived[0] = true;
                    tAOGO.NeedActiveObjects[1] = itemObj.transform.FindChild(NullAniWidget).gameObject;
                    tAOGO.DelayTime[1] = 0.15f;
                    tAOGO.mActived[1] = true;
                }
                else
                {
                    // The trailing entry uses nextPos rather than nextPos + 1, so it fires
                    // together with the last slot.
                    tAOGO.NeedActiveObjects[nextPos] = itemObj.transform.FindChild(NullAniWidget).gameObject;
                    tAOGO.DelayTime[nextPos] = (nextPos) * 0.15f;
                    tAOGO.mActived[nextPos] = true;
                }

                mListExchangeAward.Add(itemObj);
                CommonUtils.AddChild(parentObj, itemObj);
            }
            // Every row is hidden after building, so Update can reveal the rows one at a time.
            for (int i = 0; i < mListExchangeAward.Count; i++)
            {
                mListExchangeAward[i].SetActive(false);
            }

            // Row colliders stay off while the reveal runs; Update turns them back on after the
            // last row.
            SetDragList(false);
        }

        /// <summary>
        /// Always enables the scroll view component; the argument only switches each row's
        /// BoxCollider on or off.
        /// </summary>
        void SetDragList(bool enable)
        {
            mUI2DBase.GameObject.transform.FindChild(ScrollView).gameObject.GetComponent<UIScrollView>().enabled = true;
            for (int i = 0; i < mListExchangeAward.Count; i++)
            {
                mListExchangeAward[i].GetComponent<BoxCollider>().enabled = enable;
            }
        }
        /// <summary>
        /// Press shows the item tooltip at the mouse position, and release hides it; only slots
        /// registered in mAllGoods get this handler.
        /// </summary>
        private void OnPressGoods(GameObject go, bool state)
        {
            if (state)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(mAllGoods[go], new Vector2(Input.mousePosition.x, Input.mousePosition.y), null);
            }
            else
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
            }
        }

        /// <summary>
        /// Advances the reveal by at most one row per frame and does nothing unless Refresh has
        /// started a reveal.
        /// </summary>
        public void Update(float fDeltaTime)
        {
            if (!mIsUpdate)
            {
                return;
            }

            // All rows shown: show the close button once and restore the frame rate, then after
            // 0.1 s show the finish panel, and after 4 s stop updating.
            if (mCurPos >= mListExchangeAward.Count)
            {
                finishTime += fDeltaTime;
                oldScrollOffset = 0;
                if (!mUI2DBase.GameObject.transform.FindChild(mClose).gameObject.activeSelf)
                {
                    mUI2DBase.GameObject.transform.FindChild(mClose).gameObject.SetActive(true);
                    GameManager.GetSingleton().ReSetTargeFrameRate();
                }
                // This is an if/else-if, so the 4-second stop can only run on a later frame than
                // the one that shows the finish panel.
                if (finishTime > 0.1f && !mIsShowFinish)
                {
                    mUI2DBase.GameObject.transform.FindChild(finishTexture).gameObject.SetActive(true);
                    mIsShowFinish = true;
                }
                else if(finishTime > 4.0f && mIsUpdate)
                {
                    mIsUpdate = false;
                    finishTime = 0.0f;
                }
                return;
            }
            // Each row needs a "size" child with a TweenScale; the first visit activates the row
            // and that child.
            GameObject tempObj = mListExchangeAward[mCurPos];
            Transform tempScale = tempObj.transform.FindChild("size");
            if (!tempObj.activeSelf)
            {
                tempObj.SetActive(true);
                tempScale.gameObject.SetActive(true);
            }

            // The first two rows have fixed positions. From the third row on, y = -153 - 153·(n-1)
            // - 153·scale.y/2; for example, n = 2 with scale 1 gives -382.5.
            if (mCurPos == 0)
            {
                tempObj.transform.localPosition = new Vector3(2.8f, -86.2f, 0.0f);
            }
            else if(mCurPos == 1)
            {
                tempObj.transform.localPosition = new Vector3(2.8f, -239.2f, 0.0f);
            }
            else
            {
                tempObj.transform.localPosition = new Vector3(2.8f, -153.0f - itemHight * (mCurPos - 1) - itemHight * tempScale.localScale.y / 2, 0.0f);
            }
            // Bottom of the current row; for example, n = 3 with scale 1 gives 459 + 153 = 612 >
            // 515, so the content scrolls 97, less whatever was already applied.
            float nextScrollOffset = itemHight * mCurPos + itemHight * tempScale.localScale.y;
            if (nextScrollOffset > scrollViewHight)
            {
                float offset = nextScrollOffset - scrollViewHight;
                UIScrollView scrollView = mUI2DBase.GameObject.transform.FindChild(ScrollView).gameObject.GetComponent<UIScrollView>();
                // The scroll view is enabled only for the move and then disabled again, so the
                // user cannot drag it during the reveal.
                scrollView.enabled = true;
                scrollView.MoveRelative(new Vector3(0, offset - oldScrollOffset, 0));
                scrollView.enabled = false;
                oldScrollOffset = offset;
            }

            // Base is shown only after the row's "size" tween has finished.
            if (!tempScale.gameObject.GetComponent<TweenScale>().enabled && !tempObj.transform.FindChild(BaseNode).gameObject.activeSelf)
            {
                tempObj.transform.FindChild(BaseNode).gameObject.SetActive(true);
            }
            ActiveOtherGameObject AOGO = tempObj.GetComponent<ActiveOtherGameObject>();
            // Finds the first entry not yet active; when i reaches Length, every staggered entry
            // is showing.
            int i = 0;
            for (; i < AOGO.NeedActiveObjects.Length; i++)
            {
                if (!AOGO.NeedActiveObjects[i].activeSelf)
                {
                    break;
                }
            }
            // The row is done when every entry is active and the last entry's scale tween has
            // finished; that last entry is the trailing NullAniWidget built by Refresh.
            if(i != 0 && i == AOGO.NeedActiveObjects.Length && !AOGO.NeedActiveObjects[i-1].GetComponent<TweenScale>().enabled)
            {
                mCurPos++;
                if (mCurPos >= mListExchangeAward.Count)
                {
                    SetDragList(true);
                }
            }
            else if (AOGO.NeedActiveObjects.Length == 0 && !tempScale.gameObject.GetComponent<TweenScale>().enabled)
            {
                mCurPos++;
                if (mCurPos >= mListExchangeAward.Count)
                {
                    SetDragList(true);
                }
            }
        }
    }
}
