/*
 * Builds one row of a multi-day spending reward list from a MulitDayXiaoFeiLimitAward and keeps
 * its claim button in step with the main player's spending and claim records. The constructor
 * instantiates the row prefab under a UITable, fills up to four reward slots, and wires NGUI press
 * and click events. A press on a reward icon shows a tooltip, and a click on the claim button
 * sends a claim request. RefreshLingQuStatus redraws the button and clears the pending-request
 * flag that OnGetAward sets, so it is the only thing that allows another request.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ResourceControl;

namespace PridaTec
{
    public class MulitXioaFeiAwardItem
    {
        public static string itemPrefab = "MulitDayXiaoFei_Item";

        public static string title = "Tips/Label";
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
        /// The prefab holds this many reward slots, named Item0 to Item3. Rewards past the last
        /// slot are not shown.
        /// </summary>
        private static int itemPrefabCount = 4; //物品最大显示个数

        /// <summary>
        /// Shared by every instance: it keeps the title text of the first row built and uses it as
        /// the format template for all rows.
        /// </summary>
        private static string sTitleLabel = null;

        public MulitDayXiaoFeiLimitAward mAward { get; private set; }
        /// <summary>
        /// Maps each slot's quality-frame object to what it shows: -1 for the gold reward, -2 for
        /// the rmb reward, or the reward's index in goodsAward. OnPressAwardItemIcon uses this to
        /// pick a tooltip.
        /// </summary>
        private Dictionary<UnityEngine.GameObject, int> mIconPressType = new Dictionary<UnityEngine.GameObject, int>();
        private UnityEngine.GameObject mMulitDayXiaoFeiAwardItemPrefab = null;

        /// <summary>
        /// Set once a claim request is sent, so repeated clicks send nothing more until
        /// RefreshLingQuStatus clears it.
        /// </summary>
        private bool mWaitForReturn = false;

        public MulitXioaFeiAwardItem(UITable parent, MulitDayXiaoFeiLimitAward award)
        {
            if (null == parent || award == null)
            {
                // With either argument null nothing is built and mAward stays null, so every
                // public method on this instance returns early.
                return;
            }

            mAward = award;
            mMulitDayXiaoFeiAwardItemPrefab = UnityEngine.GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(itemPrefab)) as UnityEngine.GameObject;
            CommonUtils.AddChild(parent.gameObject, mMulitDayXiaoFeiAwardItemPrefab);

            //消费多少钻石
            UILabel titleLabel = mMulitDayXiaoFeiAwardItemPrefab.transform.FindChild(title).GetComponent<UILabel>();
            if (sTitleLabel == null)
            {
                // Each row is built from a fresh prefab, so the first row reads the unformatted
                // template. For example, if the template holds {0} and xiaoFeiRMB is 500, the
                // title shows 500 in that place.
                sTitleLabel = titleLabel.text;
            }
            titleLabel.text = string.Format(sTitleLabel, award.xiaoFeiRMB);

            //奖励
            UnityEngine.GameObject[] itemObj = new UnityEngine.GameObject[itemPrefabCount];
            for (int i = 0; i < itemPrefabCount; i++)
            {
                itemObj[i] = mMulitDayXiaoFeiAwardItemPrefab.transform.FindChild(string.Format(awardItem, i)).gameObject;
                // Every slot starts hidden. Only slots that get a reward are turned back on, so
                // unused slots stay hidden.
                itemObj[i].SetActive(false);
            }
            // Next free slot. Gold goes first, then rmb, then goods, so the slot order follows
            // that order.
            int showItemIdx = 0;
            if (award.jinbiAward > 0)
            {
                itemObj[showItemIdx].SetActive(true);
                UnityEngine.GameObject icon = itemObj[showItemIdx].transform.FindChild(awardQuality).gameObject;
                UIEventListener.Get(icon).onPress += OnPressAwardItemIcon;
                mIconPressType.Add(icon, -1);
                // Gold uses a fixed quality value and the gold icon names from
                // PublicIconPropertyCfg. It has no fragment badge.
                CommonUtils.SetGoodsQualityIcon(icon.GetComponent<UISprite>(), 4u);
                CommonUtils.SetIcon(itemObj[showItemIdx].transform.FindChild(awardIcon).GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1]);
                itemObj[showItemIdx].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.jinbiAward.ToString();
                itemObj[showItemIdx].transform.FindChild(suiPian).gameObject.SetActive(false);
                showItemIdx++;
            }

            if (award.rmbAward > 0)
            {
                itemObj[showItemIdx].SetActive(true);
                UnityEngine.GameObject icon = itemObj[showItemIdx].transform.FindChild(awardQuality).gameObject;
                UIEventListener.Get(icon).onPress += OnPressAwardItemIcon;
                mIconPressType.Add(icon, -2);
                // Unlike gold, the rmb slot sets no Icon sprite, so the prefab's own sprite stays
                // in place.
                CommonUtils.SetGoodsQualityIcon(icon.GetComponent<UISprite>(), 4u);
                itemObj[showItemIdx].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.rmbAward.ToString();
                itemObj[showItemIdx].transform.FindChild(suiPian).gameObject.SetActive(false);
                showItemIdx++;
            }

            for (int i = 0; i < award.goodsAward.Count; i++)
            {
                // Stop once all slots are used, so any remaining goods are not shown.
                if (showItemIdx >= itemPrefabCount)
                {
                    break;
                }
                if (award.goodsAward[i].mCount > 0)
                {
                    itemObj[showItemIdx].SetActive(true);

                    UnityEngine.GameObject icon = itemObj[showItemIdx].transform.FindChild(awardQuality).gameObject;
                    UIEventListener.Get(icon).onPress += OnPressAwardItemIcon;
                    // The key is the index in goodsAward, not the slot index. For example, with
                    // gold present and goods counts [2, 0, 5], slot 1 gets key 0, the zero-count
                    // item is skipped, and slot 2 gets key 2.
                    mIconPressType.Add(icon, i);
                    CommonUtils.SetGoodsQualityIcon(icon.GetComponent<UISprite>(), award.goodsAward[i].mOriName);

                    UnityEngine.GameObject gic = itemObj[showItemIdx].transform.FindChild(awardIcon).gameObject;
                    GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(award.goodsAward[i].mOriName);
                    // If the item has no config, the frame and count are still shown, but the Icon
                    // sprite and fragment badge keep their prefab state.
                    if (cfg != null)
                    {
                        CommonUtils.SetIcon(gic.GetComponent<UISprite>(), cfg.mIconAtlasName, cfg.mIconSpriteName);
                        CommonUtils.UpdateSuiPianIcon(cfg, itemObj[showItemIdx].transform.FindChild(suiPian).gameObject, false);
                    }

                    itemObj[showItemIdx].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.goodsAward[i].mCount.ToString();
                    showItemIdx++;
                }
            }

            UIEventListener btnGetListener = UIEventListener.Get(mMulitDayXiaoFeiAwardItemPrefab.transform.FindChild(btnGet).gameObject);
            btnGetListener.onClick += OnGetAward;

            RefreshLingQuStatus();
        }

        public void OnGetAward(UnityEngine.GameObject go)
        {
            if (mAward == null || mWaitForReturn)
            {
                return;
            }

            // Checks the player's records before sending. If spending for this subID is below the
            // threshold, or this threshold is already in the claimed list, only the button is
            // redrawn. When the subID has no spending entry at all, this check does not block the
            // request.
            if ((PlayState.mainPlayer.Attribute.timeConsumeActiveWithZuanShi.ContainsKey(mAward.subID) &&
                PlayState.mainPlayer.Attribute.timeConsumeActiveWithZuanShi[mAward.subID] < mAward.xiaoFeiRMB) ||
                (PlayState.mainPlayer.Attribute.timeConsumeActiveAward.ContainsKey(mAward.subID) && PlayState.mainPlayer.Attribute.timeConsumeActiveAward[mAward.subID].Contains(mAward.xiaoFeiRMB)))
            {
                RefreshLingQuStatus();
                return;
            }

            NetProto.CCMsgTimeConsumeActiveAward request = new NetProto.CCMsgTimeConsumeActiveAward();
            request.consumeZuanShiReq = mAward.xiaoFeiRMB;
            request.timeConsumeActiveSubId = mAward.subID;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgTimeConsumeActiveAward, request, ENetSession.ENS_C2S);

            // Set after sending. It is cleared only by RefreshLingQuStatus.
            mWaitForReturn = true;
        }

        public void RefreshLingQuStatus()
        {
            if (mAward == null)
            {
                return;
            }

            // Clearing the flag here means any redraw, including the early one in OnGetAward,
            // allows another request.
            mWaitForReturn = false;

            UISprite gainBtnSprite = mMulitDayXiaoFeiAwardItemPrefab.transform.FindChild(btnGet).GetComponent<UISprite>();

            if (PlayState.mainPlayer.Attribute.timeConsumeActiveWithZuanShi.ContainsKey(mAward.subID) &&
              PlayState.mainPlayer.Attribute.timeConsumeActiveWithZuanShi[mAward.subID] >= mAward.xiaoFeiRMB)
            {
                if (PlayState.mainPlayer.Attribute.timeConsumeActiveAward.ContainsKey(mAward.subID) && PlayState.mainPlayer.Attribute.timeConsumeActiveAward[mAward.subID].Contains(mAward.xiaoFeiRMB))
                {
                    // Replace then append keeps a single suffix: "Common" becomes "CommonGrey",
                    // and "CommonGrey" stays "CommonGrey" instead of doubling. This branch means
                    // the threshold was reached and the reward already claimed, so the collider is
                    // turned off to block clicks.
                    CommonUtils.SetIcon(gainBtnSprite, gainBtnSprite.atlas.name.Replace("Grey", "") + "Grey", gainBtnSprite.spriteName);
                    gainBtnSprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = StrTable.getStr(100243);

                    gainBtnSprite.transform.gameObject.GetComponent<UnityEngine.BoxCollider>().enabled = false;
                }
                else
                {
                    CommonUtils.SetIcon(gainBtnSprite, gainBtnSprite.atlas.name.Replace("Grey", ""), gainBtnSprite.spriteName);
                    // Threshold reached but not yet claimed: the atlas loses its Grey suffix, the
                    // label gets the NGUI colour prefix, and the collider is turned on.
                    gainBtnSprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = colorEnable + StrTable.getStr(101162);

                    gainBtnSprite.transform.gameObject.GetComponent<UnityEngine.BoxCollider>().enabled = true;
                }
            }
            else
            {
                // Threshold not reached, or there is no spending entry: the same label as the
                // claimable state but with no colour prefix, a grey atlas, and clicks disabled.
                CommonUtils.SetIcon(gainBtnSprite, gainBtnSprite.atlas.name.Replace("Grey", "") + "Grey", gainBtnSprite.spriteName);
                gainBtnSprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = StrTable.getStr(101162);

                gainBtnSprite.transform.gameObject.GetComponent<UnityEngine.BoxCollider>().enabled = false;
            }
        }

        public void OnPressAwardItemIcon(UnityEngine.GameObject go, bool state)
        {
            if (!state)
            {
                // When the press is released, both tooltips are hidden, whichever one was showing.
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                return;
            }

            int goodsIdx = -100;
            // Objects that are not in the map, for example ones from another row, show nothing.
            if (!mIconPressType.TryGetValue(go, out goodsIdx))
            {
                return;
            }

            if (-1 == goodsIdx)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                // Each tooltip case hides the other tooltip first, so only one is visible at the
                // mouse position.
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101264), new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y), 0);
                return;
            }

            if (-2 == goodsIdx)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101269), new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y), 0);
                return;
            }

            // Goods without a config show no tooltip on press.
            if (Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mAward.goodsAward[goodsIdx].mOriName) != null)
            {
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(mAward.goodsAward[goodsIdx].mOriName, new UnityEngine.Vector2(UnityEngine.Input.mousePosition.x, UnityEngine.Input.mousePosition.y));
                return;
            }
        }

        public void Destory()
        {
            if (mMulitDayXiaoFeiAwardItemPrefab != null)
            {
                // Removes the row's UI at once. The map is then cleared so it no longer refers to
                // the destroyed icons.
                UnityEngine.GameObject.DestroyImmediate(mMulitDayXiaoFeiAwardItemPrefab);
            }

            mIconPressType.Clear();
        }
    }
}
