/*
 * Two UI row classes each create a prefab under a UITable, fill its labels and reward slots from
 * an award record, and wire a claim-button handler and icon press handlers. The top labels' format
 * strings are read from the first instantiated prefab into static fields, and every later row
 * reuses them. On a click, OnGetAward reads per-player counters from
 * PlayState.mainPlayer.Attribute. It then either sends a claim request and sets a wait flag, or
 * sends the player to another screen. RefreshLingQuStatus recomputes the button look and is the
 * only place the wait flag is cleared, so clicks are ignored between a send and the next refresh.
 * Destory removes the instantiated row.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    /// <summary>
    /// 单充选大礼 礼物项
    /// </summary>
    public class SingleChargeSelectAwardItem
    {
        /// <summary>
        /// Name of the prefab instantiated for each row; the strings below are child paths passed
        /// to FindChild, with {0} filled by a slot or button index.
        /// </summary>
        public static string itemPrefab = "OptionPayOrCharge_Item";
        /// <summary>
        /// Filled with the slot index 0 to itemPrefabCount - 1, giving "Item0" to "Item2".
        /// </summary>
        public static string awardItem = "Item{0}";
        public static string awardQuality = "DiKuang";
        public static string awardIcon = "Icon";
        public static string awardCount = "Count";
        public static string starLevel = "Stars/{0}";
        public static string suiPian = "SuiPianIcon";
        /// <summary>
        /// Filled with k, so button k belongs to the k-th goodsAward entry of the row.
        /// </summary>
        public static string btnGet = "GainBtn{0}";
        public static string btnLabel = "Label";
        /// <summary>
        /// Put in front of StrTable text on enabled button labels only; the fully used label gets
        /// no prefix.
        /// </summary>
        public static string colorEnable = "[EECFB2]";

        /// <summary>
        /// The child label's prefab text acts as a format string whose {0} receives moneyDeal.
        /// </summary>
        public static string chargeNum = "miaoshu"; //充值次数
        /// <summary>
        /// The child label's prefab text acts as a format string whose {0} receives the remaining
        /// count.
        /// </summary>
        public static string lastCount = "cishu"; //充值次数

        /// <summary>
        /// Number of reward slots the prefab has; the constructor looks up and hides exactly this
        /// many.
        /// </summary>
        private static int itemPrefabCount = 3;
         
        /// <summary>
        /// Static, so shared by every row: the template is captured from the first row built and
        /// reused by all later rows, because each row overwrites its own label with formatted text.
        /// </summary>
        static private string sMiaoshuLabel = null;
        static private string sLastCountLabel = null;

        /// <summary>
        /// Stays null when the constructor returns early, and every public handler returns at once
        /// in that case.
        /// </summary>
        public SingleChargeSelectAwardInfo mAward { get; private set; }
        GameObject mItem;

        

        /// <summary>
        /// If parent or award is null, nothing is built and mAward and mItem stay null.
        /// </summary>
        public SingleChargeSelectAwardItem(UITable parent, SingleChargeSelectAwardInfo award)
        {
            if (null == parent || null == award)
            {
                return;
            }
                
            mAward = award;

            // The loaded prefab is only a template; Instantiate makes the per-row copy that is
            // filled in below.
            mItem = Object.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(itemPrefab)) as GameObject;

            CommonUtils.AddChild(parent.gameObject, mItem);

            UILabel miaoshuLabel = mItem.transform.FindChild(chargeNum).GetComponent<UILabel>();
            if (sMiaoshuLabel == null)
            {
                sMiaoshuLabel = miaoshuLabel.text;
            }
            // For example, a template with {0} and a moneyDeal of 30 shows 30 in that spot.
            miaoshuLabel.text = string.Format(sMiaoshuLabel,award.moneyDeal);

            UILabel lastCountLabel = mItem.transform.FindChild(lastCount).GetComponent<UILabel>();
            if (sLastCountLabel == null)
            {
                sLastCountLabel = lastCountLabel.text;
            }
            // The counter is a two-level dictionary keyed by subID, then moneyDeal; if either key
            // is missing, the count stays 0.
            int haveGetCounts = 0;  //已购买次数
            if (PlayState.mainPlayer.Attribute.timeOptionalChargeActivityHaveAwardNum.ContainsKey(mAward.subID) &&
                PlayState.mainPlayer.Attribute.timeOptionalChargeActivityHaveAwardNum[mAward.subID].ContainsKey(mAward.moneyDeal))
            {
                haveGetCounts = PlayState.mainPlayer.Attribute.timeOptionalChargeActivityHaveAwardNum[mAward.subID][mAward.moneyDeal];
            }
            // Remaining claims are canGetNum minus the claims already made, e.g. 3 - 1 = 2,
            // formatted into the captured template.
            lastCountLabel.text = string.Format(sLastCountLabel, award.canGetNum - haveGetCounts);

            //还原完成
            GameObject[] itemObj = new GameObject[itemPrefabCount];
            // Every slot is hidden first, so slots beyond the number of reward entries stay
            // hidden.
            for (int i = 0; i < itemPrefabCount; ++i)
            {
                itemObj[i] = mItem.transform.FindChild(string.Format(awardItem, i)).gameObject; 
                itemObj[i].SetActive(false);
            }

            // Entry k fills slot k and button k. Only the first positive kind is shown, in the
            // order jinbi, rmb, then goods.
            for (int k = 0; k < award.goodsAward.Count; ++k)
            {
                SingleChargeSelectAwardGoodsInfo goods = award.goodsAward[k];

                if (goods.jinbiAward > 0)
                {
                    itemObj[k].SetActive(true);
                    GameObject dikuang = itemObj[k].transform.FindChild(awardQuality).gameObject;
                    UIEventListener.Get(dikuang).onPress += OnPressAwardItemIcon;
                    // Maps this icon to the entry's awardSubId so OnPressAwardItemIcon can find
                    // the entry again; Dictionary.Add throws if the same key is added twice.
                    mIconPressType.Add(dikuang, goods.awardSubId);
                    CommonUtils.SetGoodsQualityIcon(dikuang.GetComponent<UISprite>(), (uint)ItemQualityColor.ItemQuality_Purple);
                    // The gold icon's atlas and sprite names are entries 0 and 1 of the config
                    // array.
                    CommonUtils.SetIcon(itemObj[k].transform.FindChild(awardIcon).GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1]);
                    itemObj[k].transform.FindChild(awardCount).GetComponent<UILabel>().text = goods.jinbiAward.ToString();
                    itemObj[k].transform.FindChild(suiPian).gameObject.SetActive(false);
                }
                else if (goods.rmbAward > 0)
                {
                    itemObj[k].SetActive(true);
                    GameObject dikuang = itemObj[k].transform.FindChild(awardQuality).gameObject;
                    UIEventListener.Get(dikuang).onPress += OnPressAwardItemIcon;
                    mIconPressType.Add(dikuang, goods.awardSubId);
                    CommonUtils.SetGoodsQualityIcon(dikuang.GetComponent<UISprite>(), (uint)ItemQualityColor.ItemQuality_Purple);
                    // This branch sets no icon sprite, so the slot keeps whatever icon the prefab
                    // has.
                    itemObj[k].transform.FindChild(awardCount).GetComponent<UILabel>().text = goods.rmbAward.ToString();
                    itemObj[k].transform.FindChild(suiPian).gameObject.SetActive(false);
                }
                else if (goods.goodsAward != null && goods.goodsAward.mCount > 0)
                {
                    itemObj[k].SetActive(true);
                    GameObject dikuang = itemObj[k].transform.FindChild(awardQuality).gameObject;
                    UIEventListener.Get(dikuang).onPress += OnPressAwardItemIcon;
                    mIconPressType.Add(dikuang, goods.awardSubId);
                    // For goods, the quality frame is chosen from the goods name instead of a
                    // fixed purple quality.
                    CommonUtils.SetGoodsQualityIcon(dikuang.GetComponent<UISprite>(), goods.goodsAward.mOriName);

                    GameObject icon = itemObj[k].transform.FindChild(awardIcon).gameObject;
                    GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goods.goodsAward.mOriName);
                    // With no config found, the icon and SuiPianIcon are left unchanged, but the
                    // count is still written.
                    if (cfg != null)
                    {
                        CommonUtils.SetIcon(icon.GetComponent<UISprite>(), cfg.mIconAtlasName, cfg.mIconSpriteName);
                        CommonUtils.UpdateSuiPianIcon(cfg, itemObj[k].transform.FindChild(suiPian).gameObject);//碎片信息更新
                    }
                    

                    itemObj[k].transform.FindChild(awardCount).GetComponent<UILabel>().text = goods.goodsAward.mCount.ToString();
                }
                else
                {
                    // Only logs the exception and does not throw. The slot stays hidden, but the
                    // button for this entry is still activated below.
                    UnityEngine.Debug.LogException(new System.Exception("单次充值 选取大礼 配置错误"));
                }

                // Activated for every entry, so the number of visible buttons equals
                // goodsAward.Count.
                GameObject lingquBtn = mItem.transform.FindChild(string.Format(btnGet, k)).gameObject;
                lingquBtn.SetActive(true);
                // OnGetAward reads this map to learn which choice a button stands for.
                mGbtType.Add(lingquBtn, goods.awardSubId);
                UIEventListener.Get(lingquBtn).onClick += OnGetAward;
            }

            // Sets the first button look and clears mWaitForReturn.
            RefreshLingQuStatus();
        }

        /// <summary>
        /// Icon-to-awardSubId and button-to-awardSubId maps, both filled in the constructor.
        /// </summary>
        Dictionary<GameObject, int> mIconPressType = new Dictionary<GameObject, int>();
        Dictionary<GameObject, int> mGbtType = new Dictionary<GameObject, int>();
        /// <summary>
        /// Set after a claim is sent; while true, OnGetAward ignores all buttons of this row until
        /// RefreshLingQuStatus runs.
        /// </summary>
        bool mWaitForReturn = false;        //等待服务器发信息

        /// <summary>
        /// The counters are per row, not per choice. Fully used rows are only refreshed; rows with
        /// no unclaimed entitlement open the pay screen; otherwise the chosen awardSubId is
        /// requested.
        /// </summary>
        public void OnGetAward(GameObject go)
        {
            if (mAward == null || mWaitForReturn)
                return;

            int awardSubID = -100;
            if (!mGbtType.TryGetValue(go, out awardSubID))
            {
                return;
            }

            // Number of claims the player is entitled to for this subID and moneyDeal, or 0 if
            // either key is missing.
            int canHuoDeAwardNum = 0;
            if (PlayState.mainPlayer.Attribute.timeOptionalChargeActivityCouldAwardNum.ContainsKey(mAward.subID) &&
                PlayState.mainPlayer.Attribute.timeOptionalChargeActivityCouldAwardNum[mAward.subID].ContainsKey(mAward.moneyDeal))
            {
                canHuoDeAwardNum = PlayState.mainPlayer.Attribute.timeOptionalChargeActivityCouldAwardNum[mAward.subID][mAward.moneyDeal];
            }

            int haveGetCounts = 0;  //已购买次数
            if (PlayState.mainPlayer.Attribute.timeOptionalChargeActivityHaveAwardNum.ContainsKey(mAward.subID) &&
                PlayState.mainPlayer.Attribute.timeOptionalChargeActivityHaveAwardNum[mAward.subID].ContainsKey(mAward.moneyDeal))
            {
                haveGetCounts = PlayState.mainPlayer.Attribute.timeOptionalChargeActivityHaveAwardNum[mAward.subID][mAward.moneyDeal];
            }

            // All used when canGetNum, claims made and entitlement are equal, e.g. 3, 3, 3; the
            // click only refreshes the button.
            if (mAward.canGetNum == haveGetCounts && haveGetCounts == canHuoDeAwardNum) //全部都领完
            {
                RefreshLingQuStatus();
                return;
            }

            // Claims have caught up with entitlement but canGetNum is not used up, e.g. made 1,
            // entitled 1, canGetNum 3. The VIP UI is opened on its PAY view.
            if (haveGetCounts >= canHuoDeAwardNum)//打开充值界面
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                //vip界面打开的时候 当前显示的是 充值奖励界面
                evt.AddParam("type", VIPUIType.PAY);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
                return;
            }
            
            //领取
            NetProto.CCMsgTimeOptionalActivityAward send = new NetProto.CCMsgTimeOptionalActivityAward() { dealMoney = mAward.moneyDeal, awardSubId = awardSubID, timeOptionalActivitySubId = mAward.subID };
            // The request carries the row's moneyDeal and subID plus the chosen awardSubId; one
            // pending request blocks every choice in this row.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgTimeOptionalChargeActivityAward, send, ENetSession.ENS_C2S);
            mWaitForReturn = true;
        }

        //按钮状态变化
        public void RefreshLingQuStatus()
        {
            // Does nothing for a row whose constructor returned early. Otherwise it clears the
            // wait flag and gives every button the same one of three looks from the same counters
            // OnGetAward uses.
            if(mAward == null)
                return ;

            mWaitForReturn = false;

            int canHuoDeAwardNum = 0;
            if (PlayState.mainPlayer.Attribute.timeOptionalChargeActivityCouldAwardNum.ContainsKey(mAward.subID) &&
                PlayState.mainPlayer.Attribute.timeOptionalChargeActivityCouldAwardNum[mAward.subID].ContainsKey(mAward.moneyDeal))
            {
                canHuoDeAwardNum = PlayState.mainPlayer.Attribute.timeOptionalChargeActivityCouldAwardNum[mAward.subID][mAward.moneyDeal];
            }

            int haveGetCounts = 0;  //已购买次数
            if (PlayState.mainPlayer.Attribute.timeOptionalChargeActivityHaveAwardNum.ContainsKey(mAward.subID) &&
                PlayState.mainPlayer.Attribute.timeOptionalChargeActivityHaveAwardNum[mAward.subID].ContainsKey(mAward.moneyDeal))
            {
                haveGetCounts = PlayState.mainPlayer.Attribute.timeOptionalChargeActivityHaveAwardNum[mAward.subID][mAward.moneyDeal];
            }

            // Both FindChild lookups use the same path, so sprite and uiButton belong to the same
            // button object.
            for (int k = 0; k < mAward.goodsAward.Count; ++k)
            {
                UISprite sprite = mItem.transform.FindChild(string.Format(btnGet, k)).GetComponent<UISprite>();
                UIButton uiButton = mItem.transform.FindChild(string.Format(btnGet, k)).GetComponent<UIButton>();
                // Fully used: grey atlas, StrTable 101273 text and a disabled collider, so the
                // button no longer takes clicks.
                if (mAward.canGetNum == haveGetCounts && haveGetCounts == canHuoDeAwardNum)
                {
                    // Removing "Grey" before adding it keeps repeated refreshes from stacking the
                    // suffix: "XGrey" becomes "X", then "XGrey" again.
                    CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", "") + "Grey", "anniu1");
                    uiButton.normalSprite = "anniu1";
                    uiButton.pressedSprite = "anniu1_down";
                    sprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = StrTable.getStr(101273);
                    sprite.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
                else if (haveGetCounts < canHuoDeAwardNum)
                {
                    // Unclaimed entitlement remains: normal atlas, "anniu1" sprites and a prefixed
                    // StrTable 101162 label; a click sends the claim.
                    CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", ""), "anniu1");
                    uiButton.normalSprite = "anniu1";
                    uiButton.pressedSprite = "anniu1_down";
                    sprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = colorEnable + StrTable.getStr(101162);
                    sprite.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
                }
                else
                {
                    // Remaining case, claims made at or above entitlement but not all used:
                    // "anniu3" sprites, and a click opens the pay screen.
                    CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", ""), "anniu3");
                    uiButton.normalSprite = "anniu3";
                    uiButton.pressedSprite = "anniu3_down";
                    sprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = colorEnable + StrTable.getStr(101274);
                    sprite.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
                }
            }
        }

        /// <summary>
        /// On press-down this shows a tooltip for the gift under the icon. On release it hides
        /// both tooltips.
        /// </summary>
        public void OnPressAwardItemIcon(GameObject go, bool state)
        {
            if (!state)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                return;
            }
            // Any press on a key not in the map is ignored; the found awardSubId is then matched
            // with List.Find, which returns the first entry with that id.
            int index = -100;
            if (!mIconPressType.TryGetValue(go, out index)) {
                return;
            }

            SingleChargeSelectAwardGoodsInfo goods = mAward.goodsAward.Find(
                delegate(SingleChargeSelectAwardGoodsInfo info) {return info.awardSubId == index;});

            if (goods == null)
            {
                return ;
            }

            // Checks the kinds in the constructor's order, so the tooltip matches the kind shown
            // in the slot.
            if (goods.jinbiAward > 0)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101264), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            else if (goods.rmbAward > 0)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101269), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            else 
            {
                // For goods, the goods tooltip is shown only when a config exists for the name;
                // otherwise neither tooltip changes on press.
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(goods.goodsAward.mOriName);
                if (cfg != null)
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(goods.goodsAward.mOriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }
            }
        }

        /// <summary>
        /// 删除ui
        /// </summary>
        public void Destory()
        {
            // DestroyImmediate removes the row at once instead of at the end of the frame; the
            // icon map is cleared, but mAward stays set.
            if (mItem != null)
            {
                GameObject.DestroyImmediate(mItem);
            }
            mItem = null;
            mIconPressType.Clear();
        }
    }

    /// <summary>
    /// 限时购买获得大礼包 特价商品
    /// </summary>
    public class BuyAppointGoodsGetAwardItem
    {
        /// <summary>
        /// Prefab name and child paths for this row; unlike the class above, it has one claim
        /// button named "GainBtn" with no index.
        /// </summary>
        public static string itemPrefab = "LimitBuy_Item";
        public static string title = "Tips/Label";
        public static string count = "CiShu";
        public static string awardItem = "Item{0}";
        public static string awardQuality = "DiKuang";
        public static string awardIcon = "Icon";
        public static string awardCount = "Count";
        public static string starLevel = "Stars/{0}";
        public static string suiPian = "SuiPianIcon";
        public static string btnGet = "GainBtn";
        public static string btnLabel = "Label";
        public static string colorEnable = "[EECFB2]";
        
        /// <summary>
        /// This prefab has four reward slots.
        /// </summary>
        private static int itemPrefabCount = 4;

        /// <summary>
        /// Static templates captured from the first row built, in the same way as in the class
        /// above.
        /// </summary>
        static private string sTitleLabel = null;
        static private string sCountLabel = null;
        
        public BuyAppointGoodsInfo mAward { get; private set; }
        GameObject mItem;

        /// <summary>
        /// If parent or award is null, nothing is built and all handlers return at once.
        /// </summary>
        public BuyAppointGoodsGetAwardItem(UITable parent, BuyAppointGoodsInfo award)
        {
            if (null == parent || null == award)
            {
                return;
            }
            
            mAward = award;

            mItem = Object.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(itemPrefab)) as GameObject;

            CommonUtils.AddChild(parent.gameObject, mItem);

            UILabel titleLabel = mItem.transform.FindChild(title).GetComponent<UILabel>();
            if (sTitleLabel == null)
            {
                sTitleLabel = titleLabel.text;
            }
            // Template {0} receives the colored goods name for buyGoodId and {1} receives the
            // required amount buyGoodNum.
            titleLabel.text = string.Format(sTitleLabel, CommonUtils.GoodsOrEquipColorText(award.buyGoodId), award.buyGoodNum);


            // Amount bought so far, from a dictionary keyed by subID, then buyGoodId, or 0 if
            // either key is missing.
            int haveBuyNum = 0;
            if (PlayState.mainPlayer.Attribute.timeLimitBuyActivityWithNum.ContainsKey(award.subID) &&
                PlayState.mainPlayer.Attribute.timeLimitBuyActivityWithNum[award.subID].ContainsKey(award.buyGoodId))
            {
                haveBuyNum = PlayState.mainPlayer.Attribute.timeLimitBuyActivityWithNum[award.subID][award.buyGoodId];
            }

            UILabel countLabel = mItem.transform.FindChild(count).GetComponent<UILabel>();
            if (sCountLabel == null)
            {
                sCountLabel = countLabel.text;
            }
            // The shown amount is capped at the target, e.g. 7 bought with a target of 5 shows
            // "5/5".
            int tempShow = haveBuyNum;
            if (tempShow > award.buyGoodNum)
            {
                tempShow = award.buyGoodNum;
            }
            // {0} is one of two color tags, chosen by whether the target is reached, and {1} is
            // "shown/target" followed by the closing "[-]", e.g. "2/5[-]".
            countLabel.text = string.Format(sCountLabel,  haveBuyNum >= award.buyGoodNum ? "[00ff00]" : "[ff0000]" , 
                tempShow.ToString() + "/" + award.buyGoodNum.ToString()+"[-]");

            //还原完成
            GameObject[] itemObj = new GameObject[itemPrefabCount];
            for (int i = 0; i < itemPrefabCount; ++i)
            {
                itemObj[i] = mItem.transform.FindChild(string.Format(awardItem, i)).gameObject; 
                itemObj[i].SetActive(false);
            }
            // index is the next free slot; jinbi takes one slot first, rmb the next, and goods
            // fill the rest.
            int index = 0;
            if (award.jinbiAward > 0)
            {
                itemObj[index].SetActive(true);
                GameObject dikuang = itemObj[index].transform.FindChild(awardQuality).gameObject;
                UIEventListener.Get(dikuang).onPress += OnPressAwardItemIcon;
                // Keys -1 and -2 mark the jinbi and rmb slots; goods use their list index, which
                // is never negative. OnPressAwardItemIcon branches on these values.
                mIconPressType.Add(dikuang, -1);
                CommonUtils.SetGoodsQualityIcon(dikuang.GetComponent<UISprite>(), (uint)ItemQualityColor.ItemQuality_Purple);
                CommonUtils.SetIcon(itemObj[index].transform.FindChild(awardIcon).GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1]);
                itemObj[index].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.jinbiAward.ToString();
                itemObj[index].transform.FindChild(suiPian).gameObject.SetActive(false);
                ++index;
            }

            if (award.rmbAward > 0)
            {
                itemObj[index].SetActive(true);
                GameObject dikuang = itemObj[index].transform.FindChild(awardQuality).gameObject;
                UIEventListener.Get(dikuang).onPress += OnPressAwardItemIcon;
                mIconPressType.Add(dikuang, -2);
                CommonUtils.SetGoodsQualityIcon(dikuang.GetComponent<UISprite>(), (uint)ItemQualityColor.ItemQuality_Purple);
                itemObj[index].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.rmbAward.ToString();
                itemObj[index].transform.FindChild(suiPian).gameObject.SetActive(false);
                ++index;
            }

            // Stops once all four slots are used, e.g. with jinbi and rmb present at most two
            // goods appear. Entries with mCount 0 are skipped and use no slot.
            for (int k = 0; k < award.goodsAward.Count; ++k)
            {
                if (index >= itemPrefabCount)
                {
                    break;
                }
                if (award.goodsAward[k].mCount > 0)
                {
                    itemObj[index].SetActive(true);
                    GameObject dikuang = itemObj[index].transform.FindChild(awardQuality).gameObject;
                    UIEventListener.Get(dikuang).onPress += OnPressAwardItemIcon;
                    // The list index k is stored rather than the slot index, because skipped
                    // entries make the two differ and the tooltip reads goodsAward[k].
                    mIconPressType.Add(dikuang, k);
                    CommonUtils.SetGoodsQualityIcon(dikuang.GetComponent<UISprite>(), award.goodsAward[k].mOriName);

                    GameObject icon = itemObj[index].transform.FindChild(awardIcon).gameObject;
                    GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(award.goodsAward[k].mOriName);
                    if (cfg != null)
                    {
                        CommonUtils.SetIcon(icon.GetComponent<UISprite>(), cfg.mIconAtlasName, cfg.mIconSpriteName);
                        CommonUtils.UpdateSuiPianIcon(cfg, itemObj[index].transform.FindChild(suiPian).gameObject);//碎片信息更新
                    }
                    

                    itemObj[index].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.goodsAward[k].mCount.ToString();
                    ++index;
                }
            }

            // The one button covers the whole row, so no per-button map is needed.
            GameObject lingquBtn = mItem.transform.FindChild(btnGet).gameObject;
            UIEventListener.Get(lingquBtn).onClick += OnGetAward;

            RefreshLingQuStatus();
        }

        Dictionary<GameObject, int> mIconPressType = new Dictionary<GameObject, int>();
        /// <summary>
        /// Set after a claim is sent and cleared only by RefreshLingQuStatus, which blocks repeat
        /// clicks until then.
        /// </summary>
        bool mWaitForReturn = false;        //等待服务器发信息

        /// <summary>
        /// Three outcomes: already claimed only refreshes, below the buy target redirects,
        /// otherwise a claim is sent.
        /// </summary>
        public void OnGetAward(GameObject go)
        {
            if (mAward == null || mWaitForReturn)
                return;
            //是否已获得该大礼
            if (PlayState.mainPlayer.Attribute.timeLimitBuyActivityAward.ContainsKey(mAward.subID) &&
                PlayState.mainPlayer.Attribute.timeLimitBuyActivityAward[mAward.subID].Contains(string.Format("{0},{1}", mAward.buyGoodId, mAward.buyGoodNum)))
            {
                // Claimed state is a string "buyGoodId,buyGoodNum" held under subID, e.g.
                // "1001,5", and must match this row's own formatting exactly.
                RefreshLingQuStatus();
                return;
            }

            int haveBuyNum = 0;
            if (PlayState.mainPlayer.Attribute.timeLimitBuyActivityWithNum.ContainsKey(mAward.subID) &&
                PlayState.mainPlayer.Attribute.timeLimitBuyActivityWithNum[mAward.subID].ContainsKey(mAward.buyGoodId))
            {
                haveBuyNum = PlayState.mainPlayer.Attribute.timeLimitBuyActivityWithNum[mAward.subID][mAward.buyGoodId];
            }

            //若未达到  去充值
            if (haveBuyNum < mAward.buyGoodNum)
            {
                // showType is split on '_' into actionID and clickEvent, e.g. "12_3" gives 12 and
                // 3. Parts after the second are ignored, missing parts stay 0, and a non-numeric
                // part makes Convert.ToInt32 throw.
                int actionID = 0;
                int clickEvent = 0;
                string[] showTypeParts = mAward.showType.Split('_');
                for (int k = 0; k < showTypeParts.Length; ++k)
                {
                    if (k == 0)
                    {
                        actionID = System.Convert.ToInt32(showTypeParts[0]);
                    }
                    else if (1 == k)
                    {
                        clickEvent = System.Convert.ToInt32(showTypeParts[1]);
                    }
                    else
                    {
                        break;
                    }
                }
                // actionID 1000 opens the normal shop instead of an activity tab, after a level
                // check.
                if (actionID == 1000)
                {
                    // With an unsigned level, only level 0 fails this check; the prompt text gets
                    // "1" as its argument.
                    if (PlayState.mainPlayer.Attribute.mLevel < 1u) 
                    {
                        Event showEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        showEvt.AddParam("MSG", string.Format(StrTable.getStr(100169), 1.ToString()));
                        Singleton<EventManager>.GetSingleton().PostEvent(showEvt);
                        return;
                    }
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_NORMALSHOP_UI);
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    return;
                }

                // Any other actionID is cast to ActivityType and given to the activity main UI
                // with clickEvent.
                Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.PointTitleList((NetProto.ActivityType)actionID, clickEvent);
                return;
            }
            
            //领取
            NetProto.CCMsgTimeLimitBuyActivityAward send = new NetProto.CCMsgTimeLimitBuyActivityAward(){ goodsId = mAward.buyGoodId, goodsNum = mAward.buyGoodNum, timeLimitBuyActivitySubId = mAward.subID };
            // The request names the goods, the required amount and the activity subID.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgTimeLimitBuyActivityAward, send, ENetSession.ENS_C2S);
            mWaitForReturn = true;
        }

        //按钮状态变化
        public void RefreshLingQuStatus()
        {
            // Three states, from the same claimed set and bought count that OnGetAward uses; the
            // button's sprite name is kept, and only its atlas and label change.
            if(mAward == null)
                return ;

            mWaitForReturn = false;
            UISprite sprite = mItem.transform.FindChild(btnGet).GetComponent<UISprite>();
            if (PlayState.mainPlayer.Attribute.timeLimitBuyActivityAward.ContainsKey(mAward.subID) &&
                PlayState.mainPlayer.Attribute.timeLimitBuyActivityAward[mAward.subID].Contains(string.Format("{0},{1}", mAward.buyGoodId, mAward.buyGoodNum)))
            {
                // Claimed: grey atlas, StrTable 100243 text and a disabled collider, and the
                // purchase counter is hidden.
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", "") + "Grey", sprite.spriteName);
                sprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = StrTable.getStr(100243);
                sprite.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
                mItem.transform.FindChild(count).gameObject.SetActive(false);
                return;
            }

            // Shown again here because the claimed branch hides it.
            mItem.transform.FindChild(count).gameObject.SetActive(true);
            int haveBuyNum = 0;
            if (PlayState.mainPlayer.Attribute.timeLimitBuyActivityWithNum.ContainsKey(mAward.subID) &&
                PlayState.mainPlayer.Attribute.timeLimitBuyActivityWithNum[mAward.subID].ContainsKey(mAward.buyGoodId))
            {
                haveBuyNum = PlayState.mainPlayer.Attribute.timeLimitBuyActivityWithNum[mAward.subID][mAward.buyGoodId];
            }
            // Below the target the label uses StrTable 101275, and the collider stays enabled so a
            // click goes to the redirect in OnGetAward.
            if (haveBuyNum < mAward.buyGoodNum)
            {
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", ""), sprite.spriteName);
                sprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = colorEnable + StrTable.getStr(101275);
                sprite.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                // Target reached but not claimed: same atlas with StrTable 101162 text, and a
                // click sends the claim.
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", ""), sprite.spriteName);
                sprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = colorEnable + StrTable.getStr(101162);
                sprite.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }

        /// <summary>
        /// Release hides both tooltips; press picks a tooltip from the key stored for the icon.
        /// </summary>
        public void OnPressAwardItemIcon(GameObject go, bool state)
        {
            if (!state)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                return;
            }
            int index = -100;
            if (!mIconPressType.TryGetValue(go, out index))
            {
                return;
            }

            if (-1 == index)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101264), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            else if (-2 == index)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101269), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            else
            {
                // index is the goodsAward list index stored by the constructor, not the slot
                // number.
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mAward.goodsAward[index].mOriName);
                if (cfg != null)
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(mAward.goodsAward[index].mOriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }
            }
        }

        /// <summary>
        /// 删除ui
        /// </summary>
        public void Destory()
        {
            // Removes the row at once and clears the icon map; mAward stays set.
            if (mItem != null)
            {
                GameObject.DestroyImmediate(mItem);
            }
            mItem = null;
            mIconPressType.Clear();
        }
    }
}
