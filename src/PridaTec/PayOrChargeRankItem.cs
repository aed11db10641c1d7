/*
 * Builds one read-only reward row for a ranking activity: a rank title, an optional glow and up to
 * four reward slots, with tooltips on press. The constructor formats the title from the activity
 * type and the rank range, then fills slots in order: gold, then diamonds, then goods. It keeps
 * each slot frame's reward code in mIconPressType, which OnPressAwardItemIcon reads to pick the
 * tooltip. The row has no claim button, and Destory removes it.
 */
using System.Collections.Generic;
using ResourceControl;
using UnityEngine;

namespace PridaTec
{
    public class PayOrChargeRankItem
    {
        /// <summary>
        /// Prefab name and child paths; awardItem takes the slot index.
        /// </summary>
        public static string itemPrefab = "RankPayOrChargeItem";
        public static string title = "PaiMing";
        public static string awardItem = "Item{0}";
        public static string awardQuality = "DiKuang";
        public static string awardIcon = "Icon";
        public static string awardCount = "Count";
        public static string starLevel = "Stars/{0}";
        public static string suiPian = "SuiPianIcon";
        public static string light = "Guang";

        /// <summary>
        /// Per instance, read from this row's own title label before it is overwritten.
        /// </summary>
        private string sTitleLabel;

        /// <summary>
        /// Number of reward slots in the prefab.
        /// </summary>
        private int itemPrefabCount = 4;

        GameObject mItem;

        public RankPayOrChargeInfo mAward
        {
            get;
            private set;
        }

        /// <summary>
        /// Quality frame to reward code: -1 gold, -2 diamonds, otherwise the index in
        /// mAward.goodsAward.
        /// </summary>
        private Dictionary<GameObject, int> mIconPressType = new Dictionary<GameObject, int>();

        public PayOrChargeRankItem(UITable parent, RankPayOrChargeInfo award, NetProto.ActivityType activityType)
        {
            // Null input leaves no row and a null mAward.
            if (null == parent || null == award)
            {
                return;
            }

            mAward = award;
            mItem = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(itemPrefab)) as GameObject;
            CommonUtils.AddChild(parent.gameObject, mItem);

            //称号
            UILabel tmpTitle = mItem.transform.FindChild(title).GetComponent<UILabel>();
            if (sTitleLabel == null)
            {
                sTitleLabel = tmpTitle.text;
            }
            // A gap of more than one gives a range. For example, upRank 3 and rank 10 give "4~10",
            // while upRank 3 and rank 4 give "4".
            string rankText = award.rank - award.upRank > 1 ? (award.upRank + 1).ToString() + "~" + award.rank.ToString() : award.rank.ToString();
            // Argument 0 is the activity name, chosen from two strings by activity type, and
            // argument 1 is the rank text.
            tmpTitle.text = string.Format(sTitleLabel, 
                activityType == NetProto.ActivityType.ACT_TIME_RANKPAY ? StrTable.getStr(101270) : StrTable.getStr(100361),
                rankText);

            //奖励
            GameObject[] rootGO = new GameObject[itemPrefabCount];
            for (int i = 0; i < itemPrefabCount; ++i)
            {
                rootGO[i] = mItem.transform.FindChild(string.Format(awardItem, i)).gameObject;
                rootGO[i].SetActive(false);
            }
            //光效
            mItem.transform.FindChild(light).gameObject.SetActive(activityType == NetProto.ActivityType.ACT_TIME_RANKPAY);

            int rootGOIndex = 0;

            //金币
            if (award.jinbiAward > 0)
            {
                rootGO[rootGOIndex].SetActive(true);
                GameObject go = rootGO[rootGOIndex].transform.FindChild(awardQuality).gameObject;
                UIEventListener.Get(go).onPress += OnPressAwardItemIcon;
                mIconPressType.Add(go, -1);
                // Gold and diamonds use the fixed quality 4.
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
                // No more rewards once four slots are filled.
                if (rootGOIndex >= itemPrefabCount)
                {
                    break;
                }

                // Zero-count goods take no slot, but the map key still uses the list index i.
                if (award.goodsAward[i].mCount > 0)
                {
                    rootGO[rootGOIndex].SetActive(true);

                    GameObject go = rootGO[rootGOIndex].transform.FindChild(awardQuality).gameObject;
                    UIEventListener.Get(go).onPress += OnPressAwardItemIcon;
                    mIconPressType.Add(go, i);
                    CommonUtils.SetGoodsQualityIcon(go.GetComponent<UISprite>(), award.goodsAward[i].mOriName);

                    GameObject goodsIcon = rootGO[rootGOIndex].transform.FindChild(awardIcon).gameObject;
                    GoodsPropertyCfg tmpCfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(award.goodsAward[i].mOriName);
                    // Without a config entry, only the count is written.
                    if (tmpCfg != null)
                    {
                        CommonUtils.SetIcon(goodsIcon.GetComponent<UISprite>(), tmpCfg.mIconAtlasName, tmpCfg.mIconSpriteName);
                        CommonUtils.UpdateSuiPianIcon(tmpCfg, rootGO[rootGOIndex].transform.FindChild(suiPian).gameObject, false);
                    }

                    rootGO[rootGOIndex].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.goodsAward[i].mCount.ToString();
                    ++rootGOIndex;
                }
            }
        }

        /// <summary>
        /// state is true while pressed; release hides both tooltips.
        /// </summary>
        public void OnPressAwardItemIcon(GameObject go, bool state)
        {
            if (!state)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
            }
            else
            {
                int goodsIndex = -100;
                // Unregistered frames are ignored.
                if (!mIconPressType.TryGetValue(go, out goodsIndex))
                {
                    return;
                }
                // Gold and diamonds show fixed text strings at the pointer position.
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

                // Goods open the goods tooltip only when a config entry exists.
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
            if (mItem != null)
            {
                // Destroys the row at once, then drops the references to it and to its frames.
                GameObject.DestroyImmediate(mItem);
            }
            mItem = null;
            mIconPressType.Clear();
        }
    }
}
