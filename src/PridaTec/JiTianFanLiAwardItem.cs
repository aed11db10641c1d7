/*
 * Builds one reward row under a UITable for a payment activity where progress is counted in days,
 * and runs that row's claim button and icon tooltips. The constructor creates the row prefab and
 * fills up to four reward slots in order: gold, then diamonds, then goods. It records each slot's
 * quality frame in mIconPressType so OnPressAwardItemIcon can tell which reward was pressed.
 * OnGetAward checks the player's per-subID day count and claimed days, sends the claim message and
 * then ignores clicks. That lasts until RefreshLingQuStatus rebuilds the button from the same
 * player data and clears the wait flag.
 */
using System;
using System.Collections.Generic;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public class JiTianFanLiAwardItem
    {
        /// <summary>
        /// Prefab name and child paths resolved with Transform.FindChild; awardItem is a format
        /// string that takes a slot index.
        /// </summary>
        public static string itemPrefab = "JiTianFanLi_Item";
        public static string title = "Tips/Label";
        public static string awardItem = "Item{0}";
        public static string awardQuality = "DiKuang";
        public static string awardIcon = "Icon";
        public static string awardCount = "Count";
        public static string starLevel = "Stars/{0}";
        public static string suiPian = "SuiPianIcon";
        public static string btnGet = "GainBtn";
        public static string btnLabel = "Label";
        /// <summary>
        /// NGUI colour tag put in front of the claim label only while the reward can be claimed.
        /// </summary>
        public static string colorEnable = "[EECFB2]";

        /// <summary>
        /// Number of Item{n} slots in the prefab; rewards past the fourth slot are not shown.
        /// </summary>
        private static int itemPrefabCount = 4;

        /// <summary>
        /// Static, so the title template is captured from the label of the first row ever built and
        /// reused by every later row.
        /// </summary>
        private static string sTitleLabel = null;

        GameObject mJiTianChongZhiAwardItemPrefab;

        //true,发送领取请求，但服务端还没返回
        private bool mWaitForReturn = false;

        public JiTianFanLiLimitAward mAward
        {
            get;
            private set;
        }

        /// <summary>
        /// Maps each visible slot's quality frame to what it shows: -1 is gold, -2 is diamonds, and
        /// any other value is an index into mAward.goodsAward.
        /// </summary>
        private Dictionary<GameObject, int> mIconPressType = new Dictionary<GameObject, int>();

        public JiTianFanLiAwardItem(UITable parent, JiTianFanLiLimitAward award)
        {
            // With a null parent or award no row is created and mAward stays null, so OnGetAward
            // and RefreshLingQuStatus return at once.
            if (null == parent || null == award)
            {
                return;
            }

            mAward = award;
            mJiTianChongZhiAwardItemPrefab = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(itemPrefab)) as GameObject;
            CommonUtils.AddChild(parent.gameObject, mJiTianChongZhiAwardItemPrefab);

            //称号
            UILabel tmpTitle = mJiTianChongZhiAwardItemPrefab.transform.FindChild(title).GetComponent<UILabel>();
            if (sTitleLabel == null)
            {
                sTitleLabel = tmpTitle.text;
            }
            // The prefab label text acts as a composite format string, and the award's day
            // threshold fills argument 0.
            tmpTitle.text = string.Format(sTitleLabel, award.day);

            //奖励
            GameObject[] rootGO = new GameObject[itemPrefabCount];
            for (int i = 0; i < itemPrefabCount; ++i)
            {
                rootGO[i] = mJiTianChongZhiAwardItemPrefab.transform.FindChild(string.Format(awardItem, i)).gameObject;
                rootGO[i].SetActive(false);
            }
            // Next free slot. Example: gold 500, no diamonds, goods counts [5, 0, 2] fill Item0
            // with gold, Item1 with goods[0] and Item2 with goods[2], and Item3 stays hidden.
            int rootGOIndex = 0;
            //金币
            if (award.jinbiAward > 0)
            {
                rootGO[rootGOIndex].SetActive(true);
                GameObject go = rootGO[rootGOIndex].transform.FindChild(awardQuality).gameObject;
                UIEventListener.Get(go).onPress += OnPressAwardItemIcon;
                mIconPressType.Add(go, -1);
                // Gold and diamonds always use quality 4 for the frame.
                CommonUtils.SetGoodsQualityIcon(go.GetComponent<UISprite>(), 4u);
                CommonUtils.SetIcon(rootGO[rootGOIndex].transform.FindChild(awardIcon).GetComponent<UISprite>(), PublicIconPropertyCfg.GetSingleton().mGoldIconName[0], PublicIconPropertyCfg.GetSingleton().mGoldIconName[1]);
                rootGO[rootGOIndex].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.jinbiAward.ToString();
                rootGO[rootGOIndex].transform.FindChild(suiPian).gameObject.SetActive(false);
                ++rootGOIndex;
            }
            //钻石
            if (award.rmbAward > 0)
            {
                rootGO[rootGOIndex].SetActive(true);
                // The diamond slot sets no Icon sprite, so it keeps whatever sprite the prefab
                // has.
                GameObject go = rootGO[rootGOIndex].transform.FindChild(awardQuality).gameObject;
                UIEventListener.Get(go).onPress += OnPressAwardItemIcon;
                mIconPressType.Add(go, -2);
                CommonUtils.SetGoodsQualityIcon(go.GetComponent<UISprite>(), 4u);
                rootGO[rootGOIndex].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.rmbAward.ToString();
                rootGO[rootGOIndex].transform.FindChild(suiPian).gameObject.SetActive(false);
                ++rootGOIndex;
            }

            //物品
            for (int i = 0; i < award.goodsAward.Count; ++i)
            {
                // Checked before the count test; when gold and diamonds both appear, at most two
                // goods fit.
                if (rootGOIndex >= itemPrefabCount)
                {
                    break;
                }

                // A zero-count entry takes no slot, but i still advances, so the key stored below
                // stays the entry's position in goodsAward.
                if (award.goodsAward[i].mCount > 0)
                {
                    rootGO[rootGOIndex].SetActive(true);

                    GameObject go = rootGO[rootGOIndex].transform.FindChild(awardQuality).gameObject;
                    UIEventListener.Get(go).onPress += OnPressAwardItemIcon;
                    mIconPressType.Add(go, i);
                    CommonUtils.SetGoodsQualityIcon(go.GetComponent<UISprite>(), award.goodsAward[i].mOriName);

                    GameObject goodsIcon = rootGO[rootGOIndex].transform.FindChild(awardIcon).gameObject;
                    GoodsPropertyCfg tmpCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(award.goodsAward[i].mOriName);
                    // Without a config entry, the icon and the fragment marker keep their prefab
                    // state and only the count is written.
                    if (tmpCfg != null)
                    {
                        CommonUtils.SetIcon(goodsIcon.GetComponent<UISprite>(), tmpCfg.mIconAtlasName, tmpCfg.mIconSpriteName);
                        CommonUtils.UpdateSuiPianIcon(tmpCfg, rootGO[rootGOIndex].transform.FindChild(suiPian).gameObject, false);
                    }

                    rootGO[rootGOIndex].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.goodsAward[i].mCount.ToString();
                    ++rootGOIndex;
                }
            }

            UIEventListener.Get(mJiTianChongZhiAwardItemPrefab.transform.FindChild(btnGet).gameObject).onClick += OnGetAward;

            // Sets the initial button look from current player data.
            RefreshLingQuStatus();
        }

        public void OnGetAward(GameObject go)
        {
            // Ignores clicks on an empty item or while a claim request is still unanswered.
            if (null == mAward || mWaitForReturn)
            {
                return;
            }
            //未达成或已领取  
            if ((PlayState.mainPlayer.Attribute.timeDayPayActiveWithDay.ContainsKey(mAward.subID) && PlayState.mainPlayer.Attribute.timeDayPayActiveWithDay[mAward.subID] < mAward.day)
                        || (PlayState.mainPlayer.Attribute.timeDayPayActiveAward.ContainsKey(mAward.subID) && PlayState.mainPlayer.Attribute.timeDayPayActiveAward[mAward.subID].Contains(mAward.day)))
            {
                // Resyncs the button with player data instead of sending; this also clears
                // mWaitForReturn.
                RefreshLingQuStatus();
                return;
            }

            NetProto.CCMsgTimeDayPayActiveAward msg = new NetProto.CCMsgTimeDayPayActiveAward();
            msg.rmbChongZhiDayReq = mAward.day;
            msg.timePayActiveSubId = mAward.subID;

            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgTimeDayPayActiveAward, msg);
            // Only RefreshLingQuStatus clears this flag, so further clicks do nothing until that
            // refresh runs.
            mWaitForReturn = true;
        }

        /// <summary>
        /// Picks one of three button states: reached and claimed, reached but not claimed, or not
        /// reached (this includes no day count for the subID).
        /// </summary>
        public void RefreshLingQuStatus()
        {
            if (null == mAward)
            {
                return;
            }

            // Any refresh counts as the answer to a pending claim and allows clicks again.
            mWaitForReturn = false;
            UISprite goBtn = mJiTianChongZhiAwardItemPrefab.transform.FindChild(btnGet).GetComponent<UISprite>();
            if (PlayState.mainPlayer.Attribute.timeDayPayActiveWithDay.ContainsKey(mAward.subID) &&
                PlayState.mainPlayer.Attribute.timeDayPayActiveWithDay[mAward.subID] >= mAward.day)
            {
                if(PlayState.mainPlayer.Attribute.timeDayPayActiveAward.ContainsKey(mAward.subID)
                    && PlayState.mainPlayer.Attribute.timeDayPayActiveAward[mAward.subID].Contains(mAward.day))
                {
                    // Claimed: Replace drops any "Grey" and appends one, so "X" and "XGrey" both
                    // become "XGrey". The label shows string 100243 and the collider is turned
                    // off.
                    CommonUtils.SetIcon(goBtn, goBtn.atlas.name.Replace("Grey", "") + "Grey", goBtn.spriteName);
                    goBtn.transform.FindChild(btnLabel).GetComponent<UILabel>().text = StrTable.getStr(100243);
                    goBtn.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    // Claimable: the atlas has no "Grey", the label gets the colour tag and the
                    // collider accepts clicks.
                    CommonUtils.SetIcon(goBtn, goBtn.atlas.name.Replace("Grey", ""), goBtn.spriteName);
                    goBtn.transform.FindChild(btnLabel).GetComponent<UILabel>().text = colorEnable + StrTable.getStr(101162);//领取
                    goBtn.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
                // Not reached: the button is greyed like the claimed state but keeps the claim
                // text without the colour tag.
                CommonUtils.SetIcon(goBtn, goBtn.atlas.name.Replace("Grey", "") + "Grey", goBtn.spriteName);
                goBtn.transform.FindChild(btnLabel).GetComponent<UILabel>().text = StrTable.getStr(101162);//领取
                goBtn.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }

        /// <summary>
        /// NGUI press handler; state is true on press and false on release.
        /// </summary>
        public void OnPressAwardItemIcon(GameObject go, bool state)
        {
            if (!state)
            {
               // Release hides only the common tooltip here.
               Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
            }
            else
            {
                int goodsIndex = -100;
                // Frames not registered by the constructor are ignored; the -100 default is
                // overwritten by TryGetValue.
                if (!mIconPressType.TryGetValue(go, out goodsIndex))
                {
                    return;
                }
                if (-1 == goodsIndex)
                {
                    // Gold (-1) and diamonds (-2) show fixed text strings at the mouse position,
                    // with the goods tooltip hidden.
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101264), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    return;
                }
                else if (-2 == goodsIndex)
                {
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101269), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    return;
                }

                // The index is the entry's position in goodsAward. If no config exists for that
                // goods entry, no tooltip is shown.
                GoodsPropertyCfg tmpCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(mAward.goodsAward[goodsIndex].mOriName);
                if (tmpCfg != null)
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(mAward.goodsAward[goodsIndex].mOriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    return;
                }
            }
        }

        public void Destory()
        {
            if (mJiTianChongZhiAwardItemPrefab != null)
            {
                // Removes the row at once. Clearing the map then drops the frame references that
                // tie it to this object.
                GameObject.DestroyImmediate(mJiTianChongZhiAwardItemPrefab);
            }
            mJiTianChongZhiAwardItemPrefab = null;
            mIconPressType.Clear();
        }
    }
}
