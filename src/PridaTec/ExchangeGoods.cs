/*
 * Shows an exchange window where the main player trades held items for prizes listed in
 * exchangeInATimeInfo. Open creates the UI and hooks up the close button and five level toggles.
 * Refresh rebuilds the held counts and one row for each prize that matches the level filter. It
 * records each row's exchange button and DiKuang frame in two dictionaries, which the click and
 * press handlers use to find the row's prize. OnClickExchange checks both required balances
 * locally before it sends the exchange request to the server.
 */
using UnityEngine;
using PridaTec;
using ProtoBuf;
using System;
using System.Collections.Generic;
using NetProto;
using ResourceControl;

namespace PridaTec
{
	public class ExchangeGoods
	{
        string mUIName = "ExchangeGoods";
        string mClose = "XianShi_5_20/CloseBtn";
        string mRongYuValue = "XianShi_5_20/MyRongYuValue";
        string mOwner = "XianShi_5_20/Exchange";
        string mNum = "Num";
        string mIcon = "Icon";
        string mStar = "Star";
        string mExchangeTable = "XianShi_5_20/ScrollView/Table";
        string mExchangeSroll = "XianShi_5_20/ScrollView";
        string mExchangeItem = "ExchangeGoodsItem";
        string mDiKuang = "DiKuang";
        string mName = "Name";
        string mSpend1 = "Spend/1";
        string mSpend2 = "Spend/2";
        string mSpendIcon2 = "Spend/2/Icon";
        string mExchangeBtn = "ExchangeBtn";
        string mSuiPian = "SuiPian";

        /// <summary>
        /// Maps each row's exchange button to its prize so OnClickExchange knows which prize was
        /// clicked. Refresh rebuilds it and Close empties it, because the button objects are
        /// destroyed along with their rows.
        /// </summary>
        Dictionary<GameObject,ExchangePrize> exchangeObject = new Dictionary<GameObject,ExchangePrize>();
        /// <summary>
        /// Maps each row's DiKuang frame to its prize, for OnPressGoods to look up the tooltip
        /// item.
        /// </summary>
        Dictionary<GameObject, ExchangePrize> exchangeGoodsItem = new Dictionary<GameObject, ExchangePrize>();

        UIModulesState mState;
        UI2DBase mUI2DBase;

        /// <summary>
        /// Level filter for the list: 0 shows every prize; any other value shows only prizes whose
        /// xunzhangLevel equals it. It is set from the name of the selected toggle.
        /// </summary>
        int mCurSelectLevel = 0;

        public void Init(){
            mState = UIModulesState.init;
        }

        public void UnInit(){
             mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Does nothing if the window is already open. Open builds the UI but adds no rows; rows
        /// appear only after Refresh runs, either called directly or from a toggle change.
        /// </summary>
        public void Open() {

            if (mState == UIModulesState.open)
                return;
            
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName,UI2DBase.DepthLevel.Level_1000);

            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mClose).gameObject).onClick += OnClickClose;

            // The toggle children are named 1 to 5, and a change on any of them runs
            // ToggleGroupButtonChange.
            for (int i = 1; i <= 5; i++)
            {
                mUI2DBase.GameObject.transform.FindChild(mOwner + "/" + i).gameObject.GetComponent<UIToggle>().onChange.Add(new EventDelegate(ToggleGroupButtonChange));
            }
            mUI2DBase.Show();

            mState = UIModulesState.open;
               
        }

        public bool IsOpen(){
            return mState == UIModulesState.open;
        }

             
        public void Close(){
            
            // Acts only while the window is open, so a second Close call does nothing.
            if (mState == UIModulesState.open)
            {
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                exchangeObject.Clear();
                exchangeGoodsItem.Clear();
                // Resetting the filter means the next opening lists every level until a toggle is
                // chosen.
                mCurSelectLevel = 0;

                mState = UIModulesState.close;
            }
           
        }

        public void OnClickClose(GameObject go)
        {
            Close();
        }
        /// <summary>
        /// Runs when a row's exchange button is clicked; objects not in exchangeObject are ignored.
        /// </summary>
        public void OnClickExchange(GameObject go)
        {
           
            if (exchangeObject.ContainsKey(go))
            {
                ExchangePrize prize = exchangeObject[go];

                 MainPlayerGoodsInfo item = null;
                PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.rongyuName, out item);
                // A missing item counts as too few. For example, with rongyuNum 50 and a held
                // count of 30, the StrTable 100281 prompt is posted and nothing is sent.
                if (item == null || item.mCount < prize.rongyuNum)
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", StrTable.getStr(100281));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    return;
                }

                // xunzhangLevel is 1-based, so level 2 reads xunzhangName[1]. The player's count
                // of that item must reach the prize's xunzhangNum.
                string xunzhangName = PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.xunzhangName[prize.xunzhangLevel - 1];
                item = null;
                PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(xunzhangName, out item);

                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(xunzhangName);

                if (item == null || item.mCount < prize.xunzhangNum)
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    // The prompt puts that item's display name in front of StrTable 100282.
                    evt.AddParam("MSG", cfg.mDisplayName + StrTable.getStr(100282));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    return;
                }

               
                // Both checks passed, so the request names the prize by its oriName. After
                // sending, WaitSever is called on the clicked button's UIWaitSeverButton.
                CCMsgLTExchangeGoods send = new CCMsgLTExchangeGoods();
                send.GoodsName = prize.oriName;

                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestLTExchangeGoods, send);

                go.GetComponent<UIWaitSeverButton>().WaitSever();
            }
        }

        /// <summary>
        /// Pressing a row's DiKuang frame shows the item tooltip at the mouse position, and
        /// releasing it hides the tooltip. Prizes with no config entry show nothing.
        /// </summary>
        void OnPressGoods(GameObject go, bool state)
        {
            if (exchangeGoodsItem.ContainsKey(go))
            {
                ExchangePrize prize = exchangeGoodsItem[go];
                GoodsPropertyCfg item = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(prize.oriName);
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
        /// Every toggle in the group fires on a change, including the one being switched off. Only
        /// the newly active toggle that raised this call gets past the check, so Refresh runs once
        /// per selection.
        /// </summary>
        void ToggleGroupButtonChange()
        {
          

            UIToggle activeToggle = UIToggle.GetActiveToggle(8);
            if (activeToggle == null ||
             		activeToggle.value == false ||
              		UIToggle.current != activeToggle)
                return;

            // The toggle's object name is the level number, so toggle 3 sets the filter to 3.
            mCurSelectLevel = Convert.ToInt32(activeToggle.gameObject.name);

            // The scroll view is reset to its starting position before the list is rebuilt.
            mUI2DBase.GameObject.transform.FindChild(mExchangeSroll).gameObject.GetComponent<UIScrollView>().ResetPosition();

            Refresh();
        }

        /// <summary>
        /// Rebuilds everything from PlayState.mainPlayer data. It returns early when the window is
        /// not open, because mUI2DBase is null after Close.
        /// </summary>
        public void Refresh()
        {
           

            if (mState != UIModulesState.open)
                return;

            // The old rows are destroyed below, so their dictionary entries are dropped first.
            exchangeObject.Clear();
            exchangeGoodsItem.Clear();
           
            CommonUtils.DestoryAllChildGameObject(mUI2DBase.GameObject.transform.FindChild(mExchangeTable).gameObject);

            MainPlayerGoodsInfo item = null;
            PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.rongyuName, out item);
            int count = item == null ? 0 : item.mCount;

            mUI2DBase.GameObject.transform.FindChild(mRongYuValue).gameObject.GetComponent<UILabel>().text = count.ToString() ;

            Transform owner = mUI2DBase.GameObject.transform.FindChild(mOwner);
            // Fills up to five level slots with the held count of each xunzhang item. It stops
            // early when fewer names are listed; for example, three names leave slots 4 and 5 as
            // they were.
            for (int i = 1; i <= 5; i++)
            {
                Transform temp = owner.FindChild(i.ToString());
                if (i > PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.xunzhangName.Count)
                    break;

                item = null;
                PlayState.mainPlayer.Attribute.mGoodsList.TryGetValue(PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.xunzhangName[i - 1], out item);

                CommonUtils.SetIcon(temp.FindChild(mIcon).gameObject.GetComponent<UISprite>(), 
                    Singleton<PublicIconPropertyCfg>.GetSingleton().mXunZhangIconName[i - 1, 0],
                    Singleton<PublicIconPropertyCfg>.GetSingleton().mXunZhangIconName[i - 1, 1]);

                temp.FindChild(mNum).gameObject.GetComponent<UILabel>().text = "X" + (item == null ? 0 : item.mCount); 
            }

            // The row prefab is loaded once and cloned for each prize shown.
            GameObject exchangeIitem = ResourceManager.LoadPrefabCareLocal(mExchangeItem) as GameObject;

            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.listExchangePrize.Count; i++)
            {
                ExchangePrize prize = PlayState.mainPlayer.mCompleteMember.exchangeInATimeInfo.listExchangePrize[i];

                if (mCurSelectLevel == 0 || prize.xunzhangLevel == mCurSelectLevel)
                {
                   
                    GameObject go = GameObject.Instantiate(exchangeIitem) as GameObject;

                    GoodsPropertyCfg info = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(prize.oriName);
                    // Without a config entry, the row keeps the prefab's icon, name and frame, but
                    // its costs, stars and button are still set.
                    if (info != null)
                    {
                        CommonUtils.SetIcon(go.transform.FindChild(mIcon).gameObject.GetComponent<UISprite>(),
                            info.mIconAtlasName,
                            info.mIconSpriteName);

                        go.transform.FindChild(mName).gameObject.GetComponent<UILabel>().text = info.mDisplayName;

						CommonUtils.UpdatePinJieKuang(info.mOriginalName, go.transform.FindChild(mDiKuang).gameObject.GetComponent<UISprite>());

                        CommonUtils.UpdateSuiPianIcon(info, go.transform.FindChild(mSuiPian).gameObject, false);
                    }

                    Transform starTransform = go.transform.FindChild(mStar);
                    // Star children 1 to 5 are shown up to prize.star. For example, a star value
                    // of 3 shows stars 1 to 3 and hides 4 and 5.
                    for (int j = 1; j <= 5; j++)
                    {
                        if (j <= prize.star)
                            starTransform.FindChild(j.ToString()).gameObject.SetActive(true);
                        else
                            starTransform.FindChild(j.ToString()).gameObject.SetActive(false);
                    }

                    go.transform.FindChild(mSpend1).gameObject.GetComponent<UILabel>().text = prize.rongyuNum.ToString();
                    go.transform.FindChild(mSpend2).gameObject.GetComponent<UILabel>().text = prize.xunzhangNum.ToString();

                    // The second cost icon comes from row xunzhangLevel - 1 of mXunZhangIconName,
                    // the same row used for that level's slot icon above.
                    CommonUtils.SetIcon(go.transform.FindChild(mSpendIcon2).gameObject.GetComponent<UISprite>(), 
                        Singleton<PublicIconPropertyCfg>.GetSingleton().mXunZhangIconName[prize.xunzhangLevel - 1, 0],
                        Singleton<PublicIconPropertyCfg>.GetSingleton().mXunZhangIconName[prize.xunzhangLevel - 1, 1]);

                    go.transform.FindChild(mNum).gameObject.GetComponent<UILabel>().text = prize.goodsNum.ToString();
                    // Assignment replaces any earlier handler on the fresh clone's button.
                    UIEventListener.Get(go.transform.FindChild(mExchangeBtn).gameObject).onClick = OnClickExchange;

                    exchangeObject.Add(go.transform.FindChild(mExchangeBtn).gameObject, prize);

                    UIEventListener.Get(go.transform.FindChild(mDiKuang).gameObject).onPress = OnPressGoods;
                    exchangeGoodsItem.Add(go.transform.FindChild(mDiKuang).gameObject, prize);

                    CommonUtils.AddChild(mUI2DBase.GameObject.transform.FindChild(mExchangeTable).gameObject, go);

                }
            }

			// Tells the UITable to lay out the rows that were just added.
			mUI2DBase.GameObject.transform.FindChild(mExchangeTable).gameObject.GetComponent<UITable>().repositionNow = true;

        }

		
	}
}
