/*
 * Builds one row of a VIP reward list under a UITable. The constructor instantiates the row
 * prefab, writes the title, fills up to four reward slots and wires the tooltip presses and the
 * claim button. Eligibility means the VIP level reaches award.vip, except that vip 1001 compares
 * the privilege-card end time with now and 1003 checks the supreme-card flag. A reward counts as
 * claimed when the player's set for subID contains award.vip. OnGetAward sends a claim only when
 * the reward is eligible and unclaimed, and RefreshLingQuStatus redraws the button and accepts
 * clicks again.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    public class VIPAwardItem
    {
        /// <summary>
        /// Set only when the constructor gets a non-null parent and award; every public method
        /// returns early while it is null.
        /// </summary>
        public VIPAwardInfo mAward { get; private set; }

        /// <summary>
        /// Prefab loaded and instantiated once per row.
        /// </summary>
        public static string itemPrefab = "ActVIP_Item";
        public static string title = "Tips/Label";
        public static string awardItem = "Item{0}";
        public static string awardQuality = "DiKuang";  //唯品背景icon
        public static string awardIcon = "Icon";        //唯品图标icon
        public static string awardCount = "Count";      //唯品数量
        public static string starLevel = "Stars/{0}";//星级的父物体
        public static string suiPian = "SuiPianIcon";   //碎片图标
        public static string btnGet = "GainBtn";        //领取按钮
        public static string btnLabel = "Label";        //领取按钮label
        public static string colorEnable = "[EECFB2]";  //btnGet可用颜色值
        

        /// <summary>
        /// Number of reward slots; the currencies take the first slots and goods fill only what
        /// remains.
        /// </summary>
        private static int itemPrefabCount = 4;
        
        //绑定物体，当是奖励物体（右键按时提示来源）
        private Dictionary<GameObject, int> mIconPressType = new Dictionary<GameObject,int>();//-1->金币图标 -2->龙钻图标

        private GameObject mItem;

        /// <summary>
        /// Static and shared by all rows: the prefab's original title template, captured before the
        /// label is first overwritten, so every later row formats from the template and not from
        /// another row's text.
        /// </summary>
        private static string sTitleLabel = null;

        /// <summary>
        /// True between sending a claim and the next RefreshLingQuStatus; OnGetAward ignores clicks
        /// while it is set.
        /// </summary>
        private bool mWaitForReturn = false;//等待服务器返回

        public VIPAwardItem(UITable parent, VIPAwardInfo award)
        {
            // Either null leaves mItem and mAward null, so the other methods return at once and
            // Destory has nothing to remove.
            if (null == parent || null == award)
                return;

            mAward = award;

            //instantiate
            mItem = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(itemPrefab)) as GameObject;
            CommonUtils.AddChild(parent.gameObject, mItem);

            //title
            UILabel l = mItem.transform.FindChild(title).GetComponent<UILabel>();
            if (null == sTitleLabel)
            {
                sTitleLabel = l.text;
            }
            // The template's {0} gets award.vip; the two special values then replace the whole
            // title with fixed strings.
            l.text = string.Format(sTitleLabel, award.vip);
            if (1001 == award.vip)
            {
                l.text = StrTable.getStr(101271u, "Code.txt");
            }
            else if (1003 == award.vip)
            {
                l.text = StrTable.getStr(101272u, "Code.txt");
            }

            //奖励4格
            GameObject[] awardItemPrefab = new GameObject[itemPrefabCount];
            for (int i = 0; i < itemPrefabCount; ++i)
            {
                // Slots are direct children of the row named Item0 to Item3.
                awardItemPrefab[i] = mItem.transform.FindChild(string.Format(awardItem, i)).gameObject;
                awardItemPrefab[i].SetActive(false);
            }

            // Next free slot: gold takes slot 0 when present, the second currency the next one,
            // then goods. Example: no gold, one currency and four goods with counts fill slots 0
            // to 3, and the fourth good is dropped.
            int currItemIndex = 0;
            //奖励物品
            //金币
            if (award.jinbiAward > 0)
            {
                awardItemPrefab[currItemIndex].SetActive(true);
                GameObject bg = awardItemPrefab[currItemIndex].transform.FindChild(awardQuality).gameObject;

                //advice add 物品提示
                UIEventListener.Get(bg).onPress += OnPressAwardItemIcon;
                // Keys are slot backgrounds; -1 and -2 mark the two currencies, and any other
                // value is an index into goodsAward.
                mIconPressType.Add(bg, -1);//金币

                CommonUtils.SetGoodsQualityIcon(bg.GetComponent<UISprite>(), 4);
                CommonUtils.SetIcon(awardItemPrefab[currItemIndex].transform.FindChild(awardIcon).GetComponent<UISprite>(),
                    Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0],
                    Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1]);
                awardItemPrefab[currItemIndex].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.jinbiAward.ToString();

                awardItemPrefab[currItemIndex].transform.FindChild(suiPian).gameObject.SetActive(false);

                ++currItemIndex;
            }
            //龙钻
            if (award.rmbAward > 0)
            {
                awardItemPrefab[currItemIndex].SetActive(true);
                GameObject bg = awardItemPrefab[currItemIndex].transform.FindChild(awardQuality).gameObject;

                //advice add 物品提示
                UIEventListener.Get(bg).onPress += OnPressAwardItemIcon;
                mIconPressType.Add(bg, -2);//龙钻

                CommonUtils.SetGoodsQualityIcon(bg.GetComponent<UISprite>(), 4);
                awardItemPrefab[currItemIndex].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.rmbAward.ToString();

                awardItemPrefab[currItemIndex].transform.FindChild(suiPian).gameObject.SetActive(false);

                ++currItemIndex;
            }
            // Goods with a zero count use no slot. The list index i is stored so the tooltip can
            // find the item in goodsAward.
            for (int i = 0; i < award.goodsAward.Count;++i)
            {
                if (currItemIndex >= itemPrefabCount)
                    break;
                if (award.goodsAward[i].mCount > 0)
                {
                    awardItemPrefab[currItemIndex].SetActive(true);
                    GameObject bg = awardItemPrefab[currItemIndex].transform.FindChild(awardQuality).gameObject;

                    //advice add 物品提示
                    UIEventListener.Get(bg).onPress += OnPressAwardItemIcon;
                    mIconPressType.Add(bg, i);//物品

                    CommonUtils.SetGoodsQualityIcon(bg.GetComponent<UISprite>(), award.goodsAward[i].mOriName);

                    GameObject goodsIcon = awardItemPrefab[currItemIndex].transform.FindChild(awardIcon).gameObject;
                    GoodsPropertyCfg pro = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(award.goodsAward[i].mOriName);
                    // Without a goods config, the icon and fragment marker keep what the prefab
                    // had; the count is still written.
                    if (pro != null)
                    {
                        CommonUtils.SetIcon(goodsIcon.GetComponent<UISprite>(), pro.mIconAtlasName, pro.mIconSpriteName);
                        CommonUtils.UpdateSuiPianIcon(pro, awardItemPrefab[currItemIndex].transform.FindChild(suiPian).gameObject, false);
                    }
                    awardItemPrefab[currItemIndex].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.goodsAward[i].mCount.ToString();

                    ++currItemIndex;
                }
            }

            //领取按钮
            UIEventListener.Get(mItem.transform.FindChild(btnGet).gameObject).onClick += OnGetAward;

           // Sets the initial button state and clears mWaitForReturn.
           RefreshLingQuStatus();
        }

        /// <summary>
        /// Example: an award.vip of 5 with player level 4 is not eligible, so the button is only
        /// redrawn. With level 6 and a subID set lacking 5, the claim is sent and mWaitForReturn is
        /// set.
        /// </summary>
        public void OnGetAward(GameObject go)
        {
            if (null == mAward || mWaitForReturn)
                return;

            bool condition = false;
            // Same eligibility test as in RefreshLingQuStatus; the two must change together, or
            // the button state and the click check disagree.
            if (1001 == mAward.vip)
            {
                condition = PlayState.mainPlayer.Attribute.mTeQuanCardEndTime > CommonUtils.TimeNow;//特权卡
            }
            else if (1003 == mAward.vip)
            {
                condition = PlayState.mainPlayer.Attribute.mHasBoughtZhiZunCard;//至尊卡
            }
            else
            {
                condition = PlayState.mainPlayer.Attribute.mVIPLevel >= mAward.vip;
            }
            //未达到vip等级 || 已领取
            if (false == condition || 
                (PlayState.mainPlayer.Attribute.timeVipActivityAward.ContainsKey(mAward.subID) && PlayState.mainPlayer.Attribute.timeVipActivityAward[mAward.subID].Contains(mAward.vip)))
            {
                RefreshLingQuStatus();
                return;
            }

            CCMsgTimeVipActivityAward msg = new CCMsgTimeVipActivityAward();
            msg.vipReq = mAward.vip;
            msg.timeVipActivitySubId = mAward.subID;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeVipActivityAward, msg, ENetSession.ENS_C2S);
            mWaitForReturn = true;
        }

        /// <summary>
        /// Redraws the button and is where a pending claim is treated as answered. Eligible and
        /// claimed gives a grey button with a different label and no collider. Eligible and
        /// unclaimed gives the normal atlas, the coloured label and an enabled collider. Not
        /// eligible gives the grey button with the normal label.
        /// </summary>
        public void RefreshLingQuStatus()
        {
            if (null == mAward)
                return;

            mWaitForReturn = false;//服务器已返回

            UISprite sprite = mItem.transform.FindChild(btnGet).GetComponent<UISprite>();
            //vip不足或已领取
            bool condition = false;
            if (1001 == mAward.vip)
            {
                condition = PlayState.mainPlayer.Attribute.mTeQuanCardEndTime > CommonUtils.TimeNow;//特权卡
            }
            else if(1003 == mAward.vip)
            {
                condition = PlayState.mainPlayer.Attribute.mHasBoughtZhiZunCard;//至尊卡
            }
            else
            {
                condition = PlayState.mainPlayer.Attribute.mVIPLevel >= mAward.vip;
            }

            if (condition)
            {
                if (PlayState.mainPlayer.Attribute.timeVipActivityAward.ContainsKey(mAward.subID) && PlayState.mainPlayer.Attribute.timeVipActivityAward[mAward.subID].Contains(mAward.vip))
                {
                    // Stripping Grey and then optionally appending it toggles between an atlas and
                    // its Grey variant, whichever is current, e.g. X and XGrey.
                    CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", "") + "Grey", sprite.spriteName);
                    sprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = StrTable.getStr(100243u, "Code.txt");
                    sprite.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", ""), sprite.spriteName);
                    sprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = colorEnable + StrTable.getStr(101162u, "Code.txt");
                    sprite.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", "") + "Grey", sprite.spriteName);
                sprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = StrTable.getStr(101162u, "Code.txt");
                sprite.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }

        ////右键按时的奖励物品提示
        public void OnPressAwardItemIcon(GameObject go, bool state)
        {
            // A release hides both tooltips, whichever one was open.
            if (false == state)//release
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                return;
            }

            int pressObjType = -100;
            if (false == mIconPressType.TryGetValue(go, out pressObjType))
                return;

            // Currency slots show the text tooltip and hide the item one. Goods slots do the
            // opposite, and only when the item has a goods config.
            if (-1 == pressObjType)//金币
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101264u, "Code.txt"), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            else if (-2 == pressObjType)//龙钻
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101269u, "Code.txt"), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
            else if (null != Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mAward.goodsAward[pressObjType].mOriName))//物品
            {
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(mAward.goodsAward[pressObjType].mOriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
        }

        /// <summary>
        /// Removes the row this instance instantiated immediately rather than at the end of the
        /// frame, then clears the slot map.
        /// </summary>
        public void Destory()
        {
            if (mItem != null)
                GameObject.DestroyImmediate(mItem);
            mItem = null;
            mIconPressType.Clear();
        }
    }
}
