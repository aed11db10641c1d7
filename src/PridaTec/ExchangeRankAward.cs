/*
 * Shows a ranking window with the main player's own rank from exchangeInATimeInfo and one row per
 * entry in listExhangeRankPrize. Open creates the UI and wires the close button. Refresh runs only
 * while the window is open, and it destroys and rebuilds the rows. Each row has five numbered
 * reward slots, filled in a fixed order. The DiKuang frames of goods rewards are recorded in
 * awardItem so that OnPressGoods can show a tooltip for the pressed item.
 */
using UnityEngine;
using PridaTec;
using ProtoBuf;
using NetProto;
using System.Collections.Generic;
using ResourceControl;

namespace PridaTec
{
	public class ExchangeRankAward
	{
        string mUIName = "ExchangeRankAward";
        string mClose = "XianShi_5_20/CloseBtn";
        string mMyRank = "XianShi_5_20/MyRank";
        string mTable = "XianShi_5_20/ScrollView/Table";
        string mUnRank = "XianShi_5_20/UnRank";
        string mItemName = "ExchangeAwardItem";
        string mRankLabel = "Rank";
        string mDikuang = "DiKuang";
        string mIcon = "Icon";
        string mNum = "Num";
        string mSuiPian = "SuiPian";

        /// <summary>
        /// Maps each goods reward's DiKuang frame to the goods name used for the config lookup. It
        /// is cleared on Open and at the start of every Refresh, before the rows are rebuilt.
        /// </summary>
        Dictionary<GameObject,string> awardItem = new Dictionary<GameObject, string>();

        UIModulesState mState;
        UI2DBase mUI2DBase;
        
        public void Init(){
            mState = UIModulesState.init;
        }

        public void UnInit(){
             mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Does nothing if the window is already open. No rows exist until Refresh builds them.
        /// </summary>
        public void Open() {

            if (mState == UIModulesState.open)
                return;
            
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,UI2DBase.DepthLevel.Level_1000);

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mClose).gameObject).onClick += OnClickClose;

            awardItem.Clear();

            mUI2DBase.Show();

            mState = UIModulesState.open;
               
        }

             
        public void Close(){
            
            // Acts only while the window is open, so a repeated call does nothing.
            if (mState == UIModulesState.open)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI (mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        public void  OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// A press shows the tooltip for the mapped goods at the mouse position, and a release
        /// hides it. Frames not in awardItem and names without a config entry are ignored.
        /// </summary>
        private void OnPressGoods(GameObject go, bool state)
        {
            if (awardItem.ContainsKey(go))
            {
                GoodsPropertyCfg item = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(awardItem[go]);
                if (null != item)
                {
                    if (state)
                        Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(item.mOriginalName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    else
                        Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                }

            }
        }

        /// <summary>
        /// Returns early when the window is not open, because mUI2DBase is null after Close.
        /// </summary>
        public void Refresh()
        {
            if (mState != UIModulesState.open)
                return;

            awardItem.Clear();

            CommonUtils.DestoryAllChildGameObject(mUI2DBase.GameObject.transform.FindChild(mTable).gameObject);

            int myrank = PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.myExchangeRank;
            // A rank of 0 means the player is unranked: the MyRank group is hidden and UnRank is
            // shown.
            if (myrank == 0)
            {
                mUI2DBase.GameObject.transform.FindChild(mMyRank).gameObject.SetActive(false);
                mUI2DBase.GameObject.transform.FindChild(mUnRank).gameObject.SetActive(true);
            }
            else
            {
                mUI2DBase.GameObject.transform.FindChild(mMyRank).gameObject.SetActive(true);
                mUI2DBase.GameObject.transform.FindChild(mUnRank).gameObject.SetActive(false);

                // The rank is drawn by SetTextureNumber, with the MyRank children 4, 3, 2 and 1
                // passed in that order.
                CommonUtils.SetTextureNumber(myrank,
                    mUI2DBase.GameObject.transform.FindChild(mMyRank + "/" + 4).gameObject,
                    mUI2DBase.GameObject.transform.FindChild(mMyRank + "/" + 3).gameObject, 
                    mUI2DBase.GameObject.transform.FindChild(mMyRank + "/" + 2).gameObject, 
                    mUI2DBase.GameObject.transform.FindChild(mMyRank + "/" + 1).gameObject);

            }

            // The row prefab is loaded once and cloned for each rank row.
            GameObject item = ResourceManager.LoadPrefabCareLocal(mItemName) as GameObject;

            for(int i = 0;i < PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.listExhangeRankPrize.Count; i++)
            {
                ExchangeRankPrize prize = PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.listExhangeRankPrize[i];

                GameObject go = GameObject.Instantiate(item) as GameObject;

                // Rows follow list order, so entry i is labelled with rank i + 1 through the
                // format string StrTable 100286.
                go.transform.FindChild(mRankLabel).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100286), (i + 1).ToString());

                // Index of the next free reward slot. Rewards fill slots in the order JinBi, Rmb,
                // YingPo, Goods1, Goods2, skipping any with a count of zero; for example, a reward
                // of only JinBi and Goods1 uses slots 1 and 2.
                int showICount = 1;
                if (prize.JinBi > 0)
                {
                    Transform temp = go.transform.FindChild(showICount.ToString());
                    temp.gameObject.SetActive(true);

                    // The first three rewards use fixed frames: mPingJiePurpleIconName here and
                    // for Rmb, and mPingJieBlueIconName for YingPo. Goods rewards use
                    // SetGoodsQualityIcon instead.
                    string[] iconKuang = Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJiePurpleIconName;
                    CommonUtils.SetIcon(temp.FindChild(mDikuang).gameObject.GetComponent<UISprite>(), iconKuang[0], iconKuang[1]);

                    CommonUtils.SetIcon(temp.FindChild(mIcon).gameObject.GetComponent<UISprite>(),
                        Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0],
                        Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1]);

                    temp.FindChild(mNum).gameObject.GetComponent<UILabel>().text = prize.JinBi.ToString();

                    temp.FindChild(mSuiPian).gameObject.SetActive(false);

                    showICount += 1;
                }

                // This slot gets a frame and a count but no SetIcon call for its Icon sprite.
                if (prize.Rmb > 0)
                {
                    Transform temp = go.transform.FindChild(showICount.ToString());
                    temp.gameObject.SetActive(true);

                    string[] iconKuang = Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJiePurpleIconName;
                    CommonUtils.SetIcon(temp.FindChild(mDikuang).gameObject.GetComponent<UISprite>(), iconKuang[0], iconKuang[1]);
                    
                    temp.FindChild(mNum).gameObject.GetComponent<UILabel>().text = prize.Rmb.ToString();

                    temp.FindChild(mSuiPian).gameObject.SetActive(false);

                    showICount += 1;
                }

                if (prize.YingPo > 0)
                {
                    Transform temp = go.transform.FindChild(showICount.ToString());
                    temp.gameObject.SetActive(true);

                    string[] iconKuang = Singleton<PublicIconPropertyCfg>.GetSingleton().mPingJieBlueIconName;
                    CommonUtils.SetIcon(temp.FindChild(mDikuang).gameObject.GetComponent<UISprite>(), iconKuang[0], iconKuang[1]);

                    CommonUtils.SetIcon(temp.FindChild(mIcon).gameObject.GetComponent<UISprite>(),
                        Singleton<PublicIconPropertyCfg>.GetSingleton().mYinPoIconName[0],
                        Singleton<PublicIconPropertyCfg>.GetSingleton().mYinPoIconName[1]);
                    
                    temp.FindChild(mNum).gameObject.GetComponent<UILabel>().text = prize.YingPo.ToString();

                    temp.FindChild(mSuiPian).gameObject.SetActive(false);

                    showICount += 1;
                }

                // If a goods name has no config entry, the slot is activated but showICount does
                // not advance. The next reward then reuses that slot, or, if there is none, the
                // hiding loop below turns it off.
                if (prize.Goods1Num > 0)
                {
                    Transform temp = go.transform.FindChild(showICount.ToString());
                    temp.gameObject.SetActive(true);

                   
                    GoodsPropertyCfg info = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg( prize.Goods1Name);
                    if (info != null)
                    {
                        CommonUtils.SetGoodsQualityIcon(temp.FindChild(mDikuang).gameObject.GetComponent<UISprite>(), info);

                        CommonUtils.SetIcon(temp.FindChild(mIcon).gameObject.GetComponent<UISprite>(),
                            info.mIconAtlasName,
                            info.mIconSpriteName);

                        temp.FindChild(mNum).gameObject.GetComponent<UILabel>().text = prize.Goods1Num.ToString();

                        CommonUtils.UpdateSuiPianIcon(info, temp.FindChild(mSuiPian).gameObject, false);

                        showICount += 1;
                    }
                    
                    // Only goods rewards register for the tooltip; the first three reward slots
                    // get no press handler.
                    if (info != null)
                    {
                        UIEventListener.Get(temp.FindChild(mDikuang).gameObject).onPress = OnPressGoods;
                        awardItem.Add(temp.FindChild(mDikuang).gameObject, prize.Goods1Name);
                    }
                }

                
                // The second goods reward is handled the same way as Goods1, including the case of
                // a missing config entry.
                if (prize.Goods2Num > 0)
                {
                    Transform temp = go.transform.FindChild(showICount.ToString());
                    temp.gameObject.SetActive(true);


                    GoodsPropertyCfg info = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(prize.Goods2Name);
                    if (info != null)
                    {
                        CommonUtils.SetGoodsQualityIcon(temp.FindChild(mDikuang).gameObject.GetComponent<UISprite>(), info);

                        CommonUtils.SetIcon(temp.FindChild(mIcon).gameObject.GetComponent<UISprite>(),
                            info.mIconAtlasName,
                            info.mIconSpriteName);

                        temp.FindChild(mNum).gameObject.GetComponent<UILabel>().text = prize.Goods2Num.ToString();

                        CommonUtils.UpdateSuiPianIcon(info, temp.FindChild(mSuiPian).gameObject, false);

                        showICount += 1;
                    }

                    if (info != null)
                    {
                        UIEventListener.Get(temp.FindChild(mDikuang).gameObject).onPress = OnPressGoods;
                        awardItem.Add(temp.FindChild(mDikuang).gameObject, prize.Goods2Name);
                    }
                }
                
                // Hides every slot after the last filled one, up to slot 5; when all five rewards
                // are present, this loop does nothing.
                for (;showICount <= 5;showICount++)
                {
                    Transform temp = go.transform.FindChild(showICount.ToString());
                    temp.gameObject.SetActive(false);
                }

                CommonUtils.AddChild(mUI2DBase.GameObject.transform.FindChild(mTable).gameObject,go);
                // Reposition is requested after each row is added, so the final layout includes
                // every row.
                mUI2DBase.GameObject.transform.FindChild(mTable).gameObject.GetComponent<UITable>().repositionNow = true;
            }
        }
	}
}
