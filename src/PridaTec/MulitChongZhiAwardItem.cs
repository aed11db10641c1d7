/*
 * Builds one reward row for a payment activity whose thresholds are recharge amounts, and runs
 * that row's claim button and icon tooltips. The constructor creates the row prefab, puts the
 * amount into the title and fills up to four slots in order: gold, then diamonds, then goods. It
 * keeps each slot frame's reward code in mIconPressType for OnPressAwardItemIcon. OnGetAward
 * compares the player's per-subID paid amount and claimed amounts with chongZhiRMB and sends a
 * claim. It then waits for RefreshLingQuStatus, which restyles the button and allows clicks again.
 */
using System;
using System.Collections.Generic;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public class MulitChongZhiAwardItem
    {
        /// <summary>
        /// Prefab name and child paths looked up under the row; awardItem takes the slot index as
        /// {0}.
        /// </summary>
        public static string itemPrefab = "ChouZhiSongHaoLi_Item";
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
        /// Colour tag added to the claim label only when the reward is claimable.
        /// </summary>
        public static string colorEnable = "[EECFB2]";

        /// <summary>
        /// Slot count in the prefab; rewards that do not fit are dropped.
        /// </summary>
        private static int itemPrefabCount = 4;

        /// <summary>
        /// Static: the first row built captures the template from its label, and all later rows of
        /// this type format from it.
        /// </summary>
        private static string sTitleLabel = null;

        GameObject mMulitDayChongZhiAwardItemPrefab;

        //true,发送领取请求，但服务端还没返回
        private bool mWaitForReturn = false;

        public MulitDayChongZhiLimitAward mAward
        {
            get;
            private set;
        }

        /// <summary>
        /// Quality frame to reward code: -1 for gold, -2 for diamonds, otherwise the position in
        /// mAward.goodsAward.
        /// </summary>
        private Dictionary<GameObject, int> mIconPressType = new Dictionary<GameObject, int>();

        public MulitChongZhiAwardItem(UITable parent, MulitDayChongZhiLimitAward award)
        {
            // With missing input no prefab is created; because mAward stays null, the button
            // methods return early.
            if (null == parent || null == award)
            {
                return;
            }

            mAward = award;
            mMulitDayChongZhiAwardItemPrefab = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(itemPrefab)) as GameObject;
            CommonUtils.AddChild(parent.gameObject, mMulitDayChongZhiAwardItemPrefab);

            //称号
            UILabel tmpTitle = mMulitDayChongZhiAwardItemPrefab.transform.FindChild(title).GetComponent<UILabel>();
            if (sTitleLabel == null)
            {
                sTitleLabel = tmpTitle.text;
            }
            // The label's own text is the format string, and argument 0 is the required recharge
            // amount.
            tmpTitle.text = string.Format(sTitleLabel, award.chongZhiRMB);

            //奖励
            GameObject[] rootGO = new GameObject[itemPrefabCount];
            for (int i = 0; i < itemPrefabCount; ++i)
            {
                rootGO[i] = mMulitDayChongZhiAwardItemPrefab.transform.FindChild(string.Format(awardItem, i)).gameObject;
                rootGO[i].SetActive(false);
            }
            // Example: no gold, diamonds 100, goods counts [0, 3] put diamonds in Item0 and
            // goods[1] in Item1, registered as -2 and 1.
            int rootGOIndex = 0;

            //金币
            if(award.jinbiAward > 0)
            {
                rootGO[rootGOIndex].SetActive(true);
                GameObject go = rootGO[rootGOIndex].transform.FindChild(awardQuality).gameObject;
                UIEventListener.Get(go).onPress += OnPressAwardItemIcon;
                mIconPressType.Add(go, -1);
                // Gold and diamond frames both use the fixed quality 4.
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
                // Stops filling once all four slots are taken.
                if (rootGOIndex >= itemPrefabCount)
                {
                    break;
                }

                // Entries with zero count are skipped, while i keeps counting list positions for
                // the map key.
                if (award.goodsAward[i].mCount > 0)
                {
                    rootGO[rootGOIndex].SetActive(true);

                    GameObject go = rootGO[rootGOIndex].transform.FindChild(awardQuality).gameObject;
                    UIEventListener.Get(go).onPress += OnPressAwardItemIcon;
                    mIconPressType.Add(go, i);
                    CommonUtils.SetGoodsQualityIcon(go.GetComponent<UISprite>(), award.goodsAward[i].mOriName);

                    GameObject goodsIcon = rootGO[rootGOIndex].transform.FindChild(awardIcon).gameObject;
                    GoodsPropertyCfg tmpCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(award.goodsAward[i].mOriName);
                    // Without goods config the slot shows only its count over the prefab's icon.
                    if (tmpCfg != null)
                    {
                        CommonUtils.SetIcon(goodsIcon.GetComponent<UISprite>(), tmpCfg.mIconAtlasName, tmpCfg.mIconSpriteName);
                        CommonUtils.UpdateSuiPianIcon(tmpCfg, rootGO[rootGOIndex].transform.FindChild(suiPian).gameObject, false);
                    }

                    rootGO[rootGOIndex].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.goodsAward[i].mCount.ToString();
                    ++rootGOIndex;
                }
            }

            UIEventListener.Get(mMulitDayChongZhiAwardItemPrefab.transform.FindChild(btnGet).gameObject).onClick += OnGetAward;

            // Applies the button state for the current player data.
            RefreshLingQuStatus();
        }

        public void OnGetAward(GameObject go)
        {
            // Ignores clicks without an award and while waiting on an earlier claim.
            if (null == mAward || mWaitForReturn)
            {
                return;
            }
            //未达成或已领取  
            if ((PlayState.mainPlayer.Attribute.timePayActiveWithMoney.ContainsKey(mAward.subID) && PlayState.mainPlayer.Attribute.timePayActiveWithMoney[mAward.subID] < mAward.chongZhiRMB)
                || (PlayState.mainPlayer.Attribute.timePayActiveAward.ContainsKey(mAward.subID) && PlayState.mainPlayer.Attribute.timePayActiveAward[mAward.subID].Contains(mAward.chongZhiRMB)))
            {
                // Restyles the button rather than sending; this also clears the wait flag.
                RefreshLingQuStatus();
                return;
            }

            NetProto.CCMsgTimePayActiveAward msg = new NetProto.CCMsgTimePayActiveAward();
            msg.rmbChongZhiReq = mAward.chongZhiRMB;
            msg.timePayActiveSubId = mAward.subID;

            NetworkManager.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgTimePayActiveAward, msg);
            // Later clicks are ignored until RefreshLingQuStatus runs.
            mWaitForReturn = true;
        }

        /// <summary>
        /// Chooses greyed "claimed", active "claim" or greyed "claim" from the player's paid amount
        /// and claimed list for subID.
        /// </summary>
        public void RefreshLingQuStatus()
        {
            if (null == mAward)
            {
                return;
            }

            // A refresh ends any pending claim wait.
            mWaitForReturn = false;
            UISprite goBtn = mMulitDayChongZhiAwardItemPrefab.transform.FindChild(btnGet).GetComponent<UISprite>();
            if (PlayState.mainPlayer.Attribute.timePayActiveWithMoney.ContainsKey(mAward.subID) &&
                PlayState.mainPlayer.Attribute.timePayActiveWithMoney[mAward.subID] >= mAward.chongZhiRMB)
            {
                if(PlayState.mainPlayer.Attribute.timePayActiveAward.ContainsKey(mAward.subID)
                    && PlayState.mainPlayer.Attribute.timePayActiveAward[mAward.subID].Contains(mAward.chongZhiRMB))
                {
                    // Greyed look: stripping then appending "Grey" yields a single suffix whether
                    // or not the atlas was already grey.
                    CommonUtils.SetIcon(goBtn, goBtn.atlas.name.Replace("Grey", "") + "Grey", goBtn.spriteName);
                    goBtn.transform.FindChild(btnLabel).GetComponent<UILabel>().text = StrTable.getStr(100243);
                    goBtn.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
                }
                else
                {
                    // Only this branch turns the collider on, so the button can be clicked only
                    // when claimable.
                    CommonUtils.SetIcon(goBtn, goBtn.atlas.name.Replace("Grey", ""), goBtn.spriteName);
                    goBtn.transform.FindChild(btnLabel).GetComponent<UILabel>().text = colorEnable + StrTable.getStr(101162);//领取
                    goBtn.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
                }
            }
            else
            {
                // Covers amounts below the threshold and a subID with no paid amount recorded.
                CommonUtils.SetIcon(goBtn, goBtn.atlas.name.Replace("Grey", "") + "Grey", goBtn.spriteName);
                goBtn.transform.FindChild(btnLabel).GetComponent<UILabel>().text = StrTable.getStr(101162);//领取
                goBtn.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }

        /// <summary>
        /// Called with state true on press and false on release.
        /// </summary>
        public void OnPressAwardItemIcon(GameObject go, bool state)
        {
            if (!state)
            {
               // Release hides both tooltips.
               Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
               Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
            }
            else
            {
                int goodsIndex = -100;
                // Presses on frames not in the map do nothing.
                if (!mIconPressType.TryGetValue(go, out goodsIndex))
                {
                    return;
                }
                // Gold and diamonds get fixed text in the common tooltip, and the goods tooltip is
                // closed.
                if (-1 == goodsIndex)
                {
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

                // goodsIndex points back into goodsAward, so the right entry is found even when
                // zero-count entries were skipped.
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
            if (mMulitDayChongZhiAwardItemPrefab != null)
            {
                // Destroys the row at once; the map is cleared after.
                GameObject.DestroyImmediate(mMulitDayChongZhiAwardItemPrefab);
            }
            mIconPressType.Clear();
        }
    }
}
