/*
 * Builds one reward row for a level-gated fund from a prefab and keeps its button and tooltip
 * handlers. The constructor registers the row in ActivityMainUI.Award under its level, tints the
 * level tip by the main player's level, and picks one of three button states from the passed level
 * and the claimed flag. It then fills up to four reward slots in the order JinBi, ZuanShi, goods.
 * A shared map from slot frame to reward kind lets OnPressAwardItemIcon choose the tooltip. The
 * active button either claims the award or, when the fund has not been bought, opens a purchase
 * prompt.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;

namespace PridaTec
{
    public class OpenServiceFund
    {
        /// <summary>
        /// Format for slot child names, giving Item0 to Item3 for the four slots.
        /// </summary>
        public static string awardItem = "Item{0}";

        public KaiFuFoundAwardColumnInfo AwardInfo;

        private GameObject KaiFuFound;
        private string KaiFuJiJin_Item = "KaiFuJiJin_Item";
        private string mKFJJ_Item_Tips = "tips";
        private string mKFJJ_Item_Button = "GainBtn";
        private string mKFJJ_Item_ButtonGrey = "GainBtnGrey";
        private string mKFJJ_Item_Stars = "Stars/{0}";
        private string mKFJJ_Item_WuPing_Kuang = "DiKuang";
        private string mKFJJ_Item_WuPing_Icon = "Icon";
        private string mKFJJ_Item_WuPing_Count = "Count";
        private string mKFJJ_Item_WuPing_SuiPianIcon = "SuiPianIcon";

        /// <summary>
        /// Fixed number of reward slots in the prefab; rewards beyond this are not shown.
        /// </summary>
        private int itemPrefabCount = 4;
        /// <summary>
        /// Maps each shown slot's frame to what it displays: -1 for JinBi, -2 for ZuanShi, or the
        /// index into activityGoodsAward for goods.
        /// </summary>
        private Dictionary<GameObject, int> mIconPressType = new Dictionary<GameObject, int>();
        public OpenServiceFund(GameObject parent, KaiFuFoundAwardColumnInfo info, uint level)
        {
            AwardInfo = info;

            KaiFuFound = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(KaiFuJiJin_Item)) as GameObject;

            CommonUtils.AddChild(parent.gameObject, KaiFuFound);

            // Registers the row under its needLevel so other code can find it by level.
            ActivityMainUI.Award.Add((uint)info.needLevel, KaiFuFound);

            // The tip colour follows the main player's level, while the button state below follows
            // the level argument.
            if (PlayState.mainPlayer.Attribute.mLevel >= info.needLevel)
            {
                KaiFuFound.transform.FindChild(mKFJJ_Item_Tips).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101235, "Code.txt"), "[00ff00]" + info.needLevel + "[-]");
            }
            else
            {
                KaiFuFound.transform.FindChild(mKFJJ_Item_Tips).GetComponent<UILabel>().text = string.Format(StrTable.getStr(101235, "Code.txt"), "[ff0033]" + info.needLevel + "[-]");
            }

            // Example: needLevel 30, level 35 and not claimed gives the active button; level 25
            // gives the grey button with the same label; a claimed award gives the grey button
            // with a different label.
            if (info.isGot == false && level >= info.needLevel)
            {
                KaiFuFound.transform.FindChild(mKFJJ_Item_ButtonGrey).gameObject.SetActive(false);
                KaiFuFound.transform.FindChild(mKFJJ_Item_Button).gameObject.SetActive(true);
                KaiFuFound.transform.FindChild(mKFJJ_Item_Button).FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(101162, "Code.txt");
                if (Singleton<ActivityPropertyMgr>.GetSingleton().kaiFuFoundTableInfo.isBoughtFound)
                {
                    // Plain assignment replaces any handler already on the button, so only one of
                    // OnGetAward or OnBuy runs, chosen by whether the fund was bought when the row
                    // was built.
                    UIEventListener.Get(KaiFuFound.transform.FindChild(mKFJJ_Item_Button).gameObject).onClick = OnGetAward;
                }
                else
                {
                    UIEventListener.Get(KaiFuFound.transform.FindChild(mKFJJ_Item_Button).gameObject).onClick = OnBuy;
                }

            }

            else if (info.isGot == false && level < info.needLevel)
            {
                KaiFuFound.transform.FindChild(mKFJJ_Item_Button).gameObject.SetActive(false);
                KaiFuFound.transform.FindChild(mKFJJ_Item_ButtonGrey).gameObject.SetActive(true);
                KaiFuFound.transform.FindChild(mKFJJ_Item_ButtonGrey).FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(101162, "Code.txt");
            }
            else if (info.isGot == true)
            {
                KaiFuFound.transform.FindChild(mKFJJ_Item_Button).gameObject.SetActive(false);
                KaiFuFound.transform.FindChild(mKFJJ_Item_ButtonGrey).gameObject.SetActive(true);
                KaiFuFound.transform.FindChild(mKFJJ_Item_ButtonGrey).FindChild("Label").GetComponent<UILabel>().text = StrTable.getStr(100243, "Code.txt");
            }
            GameObject[] _itemGO = new GameObject[itemPrefabCount];

            // Every slot starts hidden and is shown only when filled, so unused slots stay hidden.
            for (int i = 0; i < itemPrefabCount; ++i)
            {
                _itemGO[i] = KaiFuFound.transform.FindChild(string.Format(awardItem, i)).gameObject;
                _itemGO[i].SetActive(false);
            }

            // Next free slot; it advances only when a slot is filled, so rewards pack from the
            // first slot without gaps.
            int itemIndex = 0;
            // JinBi and ZuanShi take at most two slots, so they can never run past the four.
            if (info.JinBi > 0)
            {
                _itemGO[itemIndex].SetActive(true);
                GameObject kuang = _itemGO[itemIndex].transform.FindChild(mKFJJ_Item_WuPing_Kuang).gameObject;
                UIEventListener.Get(kuang).onPress += OnPressAwardItemIcon;
                mIconPressType.Add(kuang, -1);
                CommonUtils.SetGoodsQualityIcon(kuang.GetComponent<UISprite>(), 4);
                CommonUtils.SetIcon(_itemGO[itemIndex].transform.FindChild(mKFJJ_Item_WuPing_Icon).GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1]);
                _itemGO[itemIndex].transform.FindChild(mKFJJ_Item_WuPing_Count).GetComponent<UILabel>().text = info.JinBi.ToString();
                _itemGO[itemIndex].transform.FindChild(mKFJJ_Item_WuPing_SuiPianIcon).gameObject.SetActive(false);
                ++itemIndex;
            }
            if (info.ZuanShi > 0)
            {
                _itemGO[itemIndex].SetActive(true);
                GameObject kuang = _itemGO[itemIndex].transform.FindChild(mKFJJ_Item_WuPing_Kuang).gameObject;
                UIEventListener.Get(kuang).onPress += OnPressAwardItemIcon;
                mIconPressType.Add(kuang, -2);
                CommonUtils.SetGoodsQualityIcon(kuang.GetComponent<UISprite>(), 4);
                _itemGO[itemIndex].transform.FindChild(mKFJJ_Item_WuPing_Count).GetComponent<UILabel>().text = info.ZuanShi.ToString();
                _itemGO[itemIndex].transform.FindChild(mKFJJ_Item_WuPing_SuiPianIcon).gameObject.SetActive(false);
                ++itemIndex;
            }

            // Example: JinBi 100, ZuanShi 0 and goods with counts 0 and 5 fill slot 0 with JinBi
            // and slot 1 with the second goods, stored under key 1 because the key is the list
            // index, not the slot.
            for (int i = 0; i < info.activityGoodsAward.Count; ++i)
            {
                if (itemIndex >= itemPrefabCount) //多于4个的话就不显示
                {
                    break;
                }

                // Goods with a zero count are skipped and take no slot.
                if (info.activityGoodsAward[i].mCount > 0)
                {
                    _itemGO[itemIndex].SetActive(true);
                    GameObject kuang = _itemGO[itemIndex].transform.FindChild(mKFJJ_Item_WuPing_Kuang).gameObject;
                    UIEventListener.Get(kuang).onPress += OnPressAwardItemIcon;
                    mIconPressType.Add(kuang, i);
                    CommonUtils.SetGoodsQualityIcon(kuang.GetComponent<UISprite>(), info.activityGoodsAward[i].mOriName);
                    GameObject icon = _itemGO[itemIndex].transform.FindChild(mKFJJ_Item_WuPing_Icon).gameObject;
                    GoodsPropertyCfg goods = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.activityGoodsAward[i].mOriName);
                    if (goods != null)
                    {
                        CommonUtils.SetIcon(icon.GetComponent<UISprite>(), goods.mIconAtlasName, goods.mIconSpriteName);

                        CommonUtils.UpdateSuiPianIcon(goods, _itemGO[itemIndex].transform.FindChild(mKFJJ_Item_WuPing_SuiPianIcon).gameObject, false); 
                    }
                    _itemGO[itemIndex].transform.FindChild(mKFJJ_Item_WuPing_Count).GetComponent<UILabel>().text = info.activityGoodsAward[i].mCount.ToString();
                    ++itemIndex;
                }
            }
        }

        /// <summary>
        /// The claim request uses the row's needLevel as the award id.
        /// </summary>
        public void OnGetAward(GameObject go)
        {
            NetProto.CCMsgKaiFuFoundGetAward msg = new NetProto.CCMsgKaiFuFoundGetAward();
            msg.awardID = AwardInfo.needLevel;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgKaiFuFoundGetAward, msg, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// Release hides both tooltips; a press on an object not in the map does nothing.
        /// </summary>
        public void OnPressAwardItemIcon(GameObject go, bool state)
        {
            if (!state)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                return;
            }
            int itemIndex = -100;
            if (!mIconPressType.TryGetValue(go, out itemIndex))
            {
                return;
            }
            // JinBi and ZuanShi have no goods config, so they show fixed text in the common
            // tooltip, and the goods tooltip is hidden first so only one tooltip is on screen.
            if (-1 == itemIndex)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101264, "Code.txt"), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                return;
            }
            else if (-2 == itemIndex)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101269, "Code.txt"), new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                return;
            }
            // Goods without a config show no tooltip.
            if (Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(AwardInfo.activityGoodsAward[itemIndex].mOriName) != null)
            {
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(AwardInfo.activityGoodsAward[itemIndex].mOriName,
                                                                                new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                return;
            }
        }
        /// <summary>
        /// Destroys the row object at once and empties the frame map.
        /// </summary>
        public void Destory()
        {
            if (KaiFuFound != null)
                UnityEngine.Object.DestroyImmediate(KaiFuFound);
            mIconPressType.Clear();
        }

        /// <summary>
        /// Runs instead of claiming when the fund has not been bought: the confirm button opens the
        /// VIP window on its pay page and closes the box, and the other button only closes it.
        /// </summary>
        public void OnBuy(GameObject go)
        {
            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(101207, "Code.txt"), StrTable.getStr(101237, "Code.txt"), "", StrTable.getStr(101275, "Code.txt"),
            (UI2DBase self) =>
            {
                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                eve.AddParam("type", VIPUIType.PAY);
                Singleton<EventManager>.GetSingleton().PostEvent(eve);

                Singleton<MsgBox>.GetSingleton().Hide(self);
            },
            (UI2DBase self) =>
            {
                Singleton<MsgBox>.GetSingleton().Hide(self);
            }
            );
        }
    }
}
