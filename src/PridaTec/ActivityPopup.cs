/*
 * Drives a purchasable offer popup. Refresh reads the shared activityPopupInfo from
 * ActivityPropertyMgr and fills the background, description, old and new price labels, up to four
 * reward slots and a row of progress tabs into the UI object held in m2DBase. RefreshGold,
 * RefreshDiamond and RefreshGoodsList each draw one reward into a slot and record in
 * mGoodsListGameObject what that slot shows, so OnPressItem can choose the right tooltip.
 * BuyOnClick closes the popup, then either copies the offer into curPopupInfo and asks the player
 * to confirm a buy request to the server, or offers to open the VIP pay screen. Refresh does
 * nothing until m2DBase refers to a live UI object, and Close destroys that object and clears the
 * reference.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ResourceControl;
namespace PridaTec
{
    public class ActivityPopup
    {
        /// <summary>
        /// Lifecycle marker written by Init, UnInit and Close; nothing in this class reads it.
        /// </summary>
        private UIModulesState mState;
        /// <summary>
        /// Instance of the popup UI. Every path string below is looked up under its transform, and
        /// while it is null Refresh returns at once.
        /// </summary>
        private UI2DBase m2DBase;
        private string mUIName = "ActivityPopup";


        /// <summary>
        /// Child paths relative to the popup root, passed to FindChild. Each must match the UI
        /// hierarchy, or FindChild returns null and the GetComponent call that follows throws.
        /// </summary>
        private string mDescStr = "desc" ;
        private string mBackgroundTextureStr = "mainBackground";
        private string mOldPriceStr = "priceBackground/oldPrice" ;
        private string mNewPriceStr = "priceBackground/newPrice";

        private string mBuyBtnStr = "BuyBtn";
        private string mCloseStr = "guanbi";
        /// <summary>
        /// Anchor groups for layouts of one, two or three rewards. Refresh appends "/1" to "/4" to
        /// pick the anchor whose position a slot is moved to.
        /// </summary>
        private string mgoodsPosition_1Str = "goodsPosition/goods_1";
        private string mgoodsPosition_2Str ="goodsPosition/goods_2";
        private string mgoodsPosition_3Str = "goodsPosition/goods_3";
        /// <summary>
        /// Format string for the reward slots. Refresh fills {0} with 0 to maxGoodCount - 1, giving
        /// goodsList/Item0 to goodsList/Item3.
        /// </summary>
        private string mGoodsListStr = "goodsList/Item{0}";

        /// <summary>
        /// Tab row parents. Refresh appends a 1-based tab number and uses the double row when
        /// maxNum is even, the single row when it is odd.
        /// </summary>
        private string mSingleTabsListStr = "SingleTabsList/" ;
        private string mDoubleTabsListStr = "DoubleTabsList/";

        /// <summary>
        /// Paths inside one reward slot, used by the slot fill methods.
        /// </summary>
        private string mItemIconStr = "Icon" ;
        private string mItemCountStr = "Count";
        private string mItemStarsStr = "Stars/{0}" ;
        private string mItemSuiPianStr = "SuiPianIcon";

        /// <summary>
        /// Number of reward slots; caps how many rewards Refresh can show.
        /// </summary>
        private int maxGoodCount = 4;
        /// <summary>
        /// Maps each filled slot to what it shows: -1 for gold, -2 for diamonds, otherwise the
        /// index into activityPopupGoodsList. An entry is overwritten when the same slot is filled
        /// again but is never removed, so a slot hidden by a later Refresh keeps its old value.
        /// </summary>
        private Dictionary<GameObject,int> mGoodsListGameObject = new Dictionary<GameObject,int>();

        public ActivityPopup()
        {
        }

        public void Init()
        {
            mState = UIModulesState.init;
        }

        public void UnInit()
        {
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
        }

        public void Close()
        {
            // Hides and destroys the UI before dropping the reference, so a later Refresh returns
            // early; a second call only resets mState.
            if( m2DBase != null )
            {
                m2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(m2DBase);
                m2DBase = null;
            }
            mState = UIModulesState.close;
        }

        /// <summary>
        /// Rewrites every label, slot and tab from the current activityPopupInfo into the existing
        /// UI object.
        /// </summary>
        public void Refresh()
        {
            ActivityPopupInfo info = Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo;

            // With no live UI object there is nothing to fill, so the method stops before any
            // FindChild call.
            if( m2DBase == null || m2DBase.GameObject == null )
                return;

            if (info != null && info.picName != null){
                UITexture tex = m2DBase.GameObject.transform.FindChild (mBackgroundTextureStr).GetComponent<UITexture>();
                // Loads the background texture synchronously by name and swaps it into the
                // UITexture.
                ResourceUnit r = ResourceManager.loadImmediate (info.picName, typeof(Texture2D), ResourceType.ASSET, "Resources", AssetBundleFileExistLevel.Level1);
                tex.mainTexture = r.Asset as Texture;
            }
            // A desc of "0" counts as no description and leaves the label's current text.
            if (info.desc != null && !info.desc.Equals ("0")) {
                m2DBase.GameObject.transform.FindChild (mDescStr).GetComponent<UILabel> ().text = info.desc;
            }
            // Each price label is a localized prefix from Code.txt followed by the raw number.
            m2DBase.GameObject.transform.FindChild(mOldPriceStr).GetComponent<UILabel>().text = StrTable.getStr(101275U, "Code.txt") + info.oldPrice.ToString();
            m2DBase.GameObject.transform.FindChild(mNewPriceStr).GetComponent<UILabel>().text = StrTable.getStr(101276U, "Code.txt") + info.newPrice.ToString();


            // All four slots are found and hidden first, so only the slots filled below end up
            // visible.
            GameObject[] goods = new GameObject[maxGoodCount];
            for (int index = 0; index < goods.Length; index++) {
                goods [index] = m2DBase.GameObject.transform.FindChild(String.Format(mGoodsListStr,index)).gameObject;
                goods [index].SetActive (false);
            }
            // The total counts every list entry, including those with mCount of 0 or less that the
            // loops below skip, plus one each for gold and diamonds; it only selects the layout.
            // Example: two listed goods, gold 500 and diamonds 0 give 3, so the three-anchor
            // layout is used.
            int goodsTotalCount = info.activityPopupGoodsList.Count;
            if (info.goldCount > 0)
                goodsTotalCount++;
            if (info.diamondCount > 0)
                goodsTotalCount++;
            if (goodsTotalCount == 1) {
                // One reward: whatever fills slot 0 is moved to the single anchor goods_1/1.
                int ishow = 0;
                if (info.goldCount > 0) {
                    RefreshGold (goods [ishow], info.goldCount);
                    goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_1Str + "/1").gameObject.transform.position;
                    ishow++;
                }
                if (info.diamondCount > 0) {
                    RefreshDiamond (goods [ishow], info.diamondCount );
                    goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_1Str + "/1").gameObject.transform.position;
                    ishow++;
                }
                // Listed goods follow gold and diamonds. ishow is the next free slot, and the cap
                // keeps it inside the goods array.
                for (int index = 0; index < info.activityPopupGoodsList.Count; index++) {
                    if (ishow >= maxGoodCount)
                        break;
                    if (info.activityPopupGoodsList[index].mCount > 0) {
                        RefreshGoodsList (goods [ishow], info.activityPopupGoodsList [index],index);
                        goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_1Str + "/1").gameObject.transform.position;
                        ishow++;
                    }

                }
            }else if (goodsTotalCount == 2) {
                // Two rewards: the first one placed goes to goods_2/1 and the second to goods_2/2,
                // whether each is gold, diamonds or a listed good. Example: diamonds 10 plus one
                // listed good put the diamonds at /1 and the good at /2.
                int ishow = 0;
                // oishow counts how many items are already placed, so the next item
                // takes the next anchor, /1 or /2.
                int oishow = 0;
                if (info.goldCount > 0) {
                    RefreshGold (goods [ishow], info.goldCount);
                    goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_2Str + "/1").gameObject.transform.position;
                    oishow++;
                    ishow++;
                }
                if (info.diamondCount > 0) {
                    RefreshDiamond (goods [ishow], info.diamondCount);
                    if(oishow == 0)
                        goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_2Str + "/1").gameObject.transform.position;
                    else
                        goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_2Str + "/2").gameObject.transform.position;
                    oishow++;
                    ishow++;
                }
                for (int index = 0; index < info.activityPopupGoodsList.Count; index++) {
                    if (ishow >= maxGoodCount)
                        break;
                    if (info.activityPopupGoodsList[index].mCount > 0) {
                        RefreshGoodsList (goods [ishow], info.activityPopupGoodsList [index],index);

                        if(oishow == 0)
                            goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_2Str + "/1").gameObject.transform.position;
                        else
                            goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_2Str + "/2").gameObject.transform.position;
                        ishow++;
                        oishow++;
                    }

                }
            }else if (goodsTotalCount == 3){
                // Three rewards: anchors goods_3/1 to /3 are used in placement order. Gold and
                // diamonds can take only the first two, and a listed good falls back to /4 once
                // three items are placed.
                int ishow = 0;
                int oishow = 0;
                if (info.goldCount > 0) {
                    RefreshGold (goods [ishow], info.goldCount);
                    goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_3Str + "/1").gameObject.transform.position;
                    oishow++;
                    ishow++;
                }
                if (info.diamondCount > 0) {
                    RefreshDiamond (goods [ishow], info.diamondCount);
                    if(oishow == 0)
                        goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_3Str + "/1").gameObject.transform.position;
                    else
                        goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_3Str + "/2").gameObject.transform.position;
                    oishow++;
                    ishow++;
                }
                for (int index = 0; index < info.activityPopupGoodsList.Count; index++) {
                    if (ishow >= maxGoodCount)
                        break;
                    if (info.activityPopupGoodsList[index].mCount > 0) {
                        RefreshGoodsList (goods [ishow], info.activityPopupGoodsList [index],index);

                        if(oishow == 0)
                            goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_3Str + "/1").gameObject.transform.position;
                        else if(oishow == 1)
                            goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_3Str + "/2").gameObject.transform.position;
                        else if(oishow == 2)
                            goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_3Str + "/3").gameObject.transform.position;
                        else
                            goods [ishow].transform.position = m2DBase.GameObject.transform.FindChild (this.mgoodsPosition_3Str + "/4").gameObject.transform.position;

                        ishow++;
                        oishow++;
                    }
                }
            }else{
                // Zero rewards, or four and more: slots are filled in order but not moved, so they
                // keep the positions set in the UI layout.
                int ishow = 0;
                if (info.goldCount > 0) {
                    RefreshGold (goods [ishow], info.goldCount);
                    ishow++;
                }
                if (info.diamondCount > 0) {
                    RefreshDiamond (goods [ishow], info.diamondCount);
                    ishow++;
                }
                for (int index = 0; index < info.activityPopupGoodsList.Count; index++) {
                    if (ishow >= maxGoodCount)
                        break;
                    if (info.activityPopupGoodsList[index].mCount > 0) {
                        RefreshGoodsList (goods [ishow], info.activityPopupGoodsList [index],index);
                        ishow++;
                    }
                }
            }

            // An even maxNum, zero included, uses the double tab row and an odd one the single
            // row. Example: maxNum 4 and curNum 1 activate DoubleTabsList/1 to /4 and change the
            // sprite of DoubleTabsList/2.
            if (((Convert.ToDouble(Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.maxNum) % 2 )== 0)) {
                for (int index = 1; index <= Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.maxNum; index++) {
                    m2DBase.GameObject.transform.FindChild (mDoubleTabsListStr + index).gameObject.SetActive (true);
                }
                // curNum counts from 0 while tab names count from 1, hence the +1.
                int idx = Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.curNum + 1;
                m2DBase.GameObject.transform.FindChild (mDoubleTabsListStr + idx).GetComponent<UISprite>().spriteName = "12345";
            } else {
                for (int index = 1; index <= Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.maxNum; index++) {
                    m2DBase.GameObject.transform.FindChild (mSingleTabsListStr + index).gameObject.SetActive (true);
                }
                int idx = Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.curNum + 1;
                m2DBase.GameObject.transform.FindChild (mSingleTabsListStr + idx).GetComponent<UISprite>().spriteName = "12345";
            }
        }

        /// <summary>
        /// Fills a slot as the gold reward with quality frame 4U, the public gold icon and the
        /// amount. The -1 map value tells OnPressItem to show the gold tooltip.
        /// </summary>
        private void RefreshGold( GameObject obj, int goldCount ){
            obj.SetActive (true);
            UIEventListener.Get (obj).onPress += OnPressItem;
            mGoodsListGameObject[obj] = -1;

            CommonUtils.SetGoodsQualityIcon(obj.GetComponent<UISprite>(), 4U);
            // The two entries of mGoldIconName go into SetIcon's two name arguments, in the same
            // order as the atlas and sprite names in RefreshGoodsList.
            CommonUtils.SetIcon( obj.transform.FindChild(mItemIconStr).GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1] );
            obj.transform.FindChild(mItemCountStr).GetComponent<UILabel>().text = goldCount.ToString();

            // Currency slots always have the fragment marker hidden.
            obj.transform.FindChild (mItemSuiPianStr).gameObject.SetActive (false);
        }

        /// <summary>
        /// Works like RefreshGold with -2 as the map value, but sets no icon sprite, so the Icon
        /// child keeps whatever sprite it already shows.
        /// </summary>
        private void RefreshDiamond( GameObject obj, int diamondCount ){
            obj.SetActive (true);
            UIEventListener.Get (obj).onPress += OnPressItem;
            mGoodsListGameObject[obj] = -2;

            CommonUtils.SetGoodsQualityIcon(obj.GetComponent<UISprite>(), 4U);
            obj.transform.FindChild(mItemCountStr).GetComponent<UILabel>().text = diamondCount.ToString();

            obj.transform.FindChild (mItemSuiPianStr).gameObject.SetActive (false);
        }

        /// <summary>
        /// Fills a slot from one listed reward; the stored index lets OnPressItem find the same
        /// entry in activityPopupGoodsList later. If the goods config is missing, the icon and
        /// fragment marker stay as they were and only the frame and count change.
        /// </summary>
        private void RefreshGoodsList( GameObject obj, ActivityGoodsAward info, int index){
            obj.SetActive (true);
            UIEventListener.Get (obj).onPress += OnPressItem;
            mGoodsListGameObject[obj] = index;

            CommonUtils.SetGoodsQualityIcon(obj.GetComponent<UISprite>(),info.mOriName);
            GameObject iconObj = obj.transform.FindChild(mItemIconStr).gameObject;
            GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg( info.mOriName );
            if( cfg != null )
            {
                CommonUtils.SetIcon( iconObj.GetComponent<UISprite>(), cfg.mIconAtlasName, cfg.mIconSpriteName );
                CommonUtils.UpdateSuiPianIcon(cfg, obj.transform.FindChild (mItemSuiPianStr).gameObject, false);
            }
            obj.transform.FindChild(mItemCountStr).GetComponent<UILabel>().text = info.mCount.ToString();
        }

        private void BuyOnClick(GameObject obj)
        {
            // The popup is closed first; everything below reads only the shared singletons, not
            // m2DBase.
            Singleton<UIModulesManager>.GetSingleton().ActivityPopup.Close();
            
            MainPlayerAttribute mPlayer = PlayState.mainPlayer.Attribute;
            // The buy confirmation is offered only when a player attribute exists and mCurRMB is
            // at least newPrice.
            if (mPlayer != null && mPlayer.mCurRMB >= Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.newPrice )
            {
                
                // Deep-copies the offer into curPopupInfo, with new ActivityGoodsAward objects,
                // before the confirm box opens. Confirming then resets activityPopupInfo, so
                // curPopupInfo is what still holds the bought offer. The copy is made even if the
                // player later cancels.
                Singleton<ActivityPropertyMgr>.GetSingleton().curPopupInfo.Reset ();
                Singleton<ActivityPropertyMgr>.GetSingleton().curPopupInfo.oldPrice = Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.oldPrice;
                Singleton<ActivityPropertyMgr>.GetSingleton().curPopupInfo.newPrice = Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.newPrice ;
                Singleton<ActivityPropertyMgr>.GetSingleton().curPopupInfo.goldCount = Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.goldCount;
                Singleton<ActivityPropertyMgr>.GetSingleton().curPopupInfo.diamondCount = Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.diamondCount;
                Singleton<ActivityPropertyMgr>.GetSingleton().curPopupInfo.maxNum = Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.maxNum;
                Singleton<ActivityPropertyMgr>.GetSingleton().curPopupInfo.curNum = Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.curNum;
                Singleton<ActivityPropertyMgr>.GetSingleton().curPopupInfo.picName = Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.picName;
                Singleton<ActivityPropertyMgr>.GetSingleton().curPopupInfo.desc = Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.desc;
                for (int index = 0; index < Singleton<ActivityPropertyMgr>.GetSingleton ().activityPopupInfo.activityPopupGoodsList.Count; index++) {
                    ActivityGoodsAward agz = new ActivityGoodsAward (Singleton<ActivityPropertyMgr>.GetSingleton ().activityPopupInfo.activityPopupGoodsList [index].mOriName, Singleton<ActivityPropertyMgr>.GetSingleton ().activityPopupInfo.activityPopupGoodsList [index].mCount);
                    Singleton<ActivityPropertyMgr>.GetSingleton ().curPopupInfo.activityPopupGoodsList.Add (agz);
                }
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026U, "Code.txt"), StrTable.getStr(101277U, "Code.txt"), "", StrTable.getStr(100176U, "Code.txt"), 
                    (vs) => {
                    Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.Reset ();
                    // The buy request carries no payload.
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestFirstEnterActivityBuy, null, ENetSession.ENS_C2S);
                    Singleton<MsgBox>.GetSingleton().Hide(vs);
                } , 
                    (vs) => {
                    Singleton<MsgBox>.GetSingleton().Hide(vs); });
            }else
            {
                
                // No player attribute, or not enough currency: the confirm button posts
                // EN_OPEN_VIP_UI with type PAY to open the pay page.
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026U, "Code.txt"), StrTable.getStr(100055U, "Code.txt"), "", StrTable.getStr(100361U, "Code.txt"), 
                    (vs) => {
                    Event @event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                    @event.AddParam("type", VIPUIType.PAY);
                    Singleton<EventManager>.GetSingleton().PostEvent(@event);
                    Singleton<MsgBox>.GetSingleton().Hide(vs);
                } , 
                    (vs) => {
                    Singleton<MsgBox>.GetSingleton().Hide(vs);});
            }
        }

        private void CloseOnClick(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Tooltip handler for reward slots. A release hides both tooltips; a press looks the slot
        /// up in mGoodsListGameObject and ignores slots that were never filled.
        /// </summary>
        private void OnPressItem( GameObject g, bool state ){
            if (state == false) {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                return;
            }
            int index = -100;
            if (!mGoodsListGameObject.TryGetValue(g,out index))
            {
                return;
            }
            // Gold and diamonds show a fixed text in the common tooltip at the mouse position, and
            // the item tooltip is hidden so only one tooltip is visible.
            if (index == -1) {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101264U, "Code.txt"), new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0f);
                return;
            }
            if (index == -2) {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101269U, "Code.txt"), new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0f);
                return;
            }
            // Any other value is an index into activityPopupGoodsList as it stood when the slot
            // was filled. The item tooltip opens only when the goods config for that entry exists.
            if (Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg( Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.activityPopupGoodsList[index].mOriName ) != null)
            {
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(Singleton<ActivityPropertyMgr>.GetSingleton().activityPopupInfo.activityPopupGoodsList[index].mOriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y), null);
                return;
            }
            
        }


    }
}
