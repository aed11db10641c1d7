/*
 * Builds one row of a level-reward list in an NGUI panel by adding a prefab under a parent and
 * filling up to four reward slots: gold first, then diamonds, then goods entries whose count is
 * positive. Each shown slot gets a press handler and a code in mIconPressType, which
 * OnPressAwardItemIcon later uses to pick a tooltip. InitLingQuStatus sets the claim button from
 * the player level and the claimed flag, and RefreshLingQuStatus changes it again when a claim
 * result arrives. Clicking the button sends a claim request keyed by needLevel if the VIP level is
 * high enough, and otherwise opens a dialog that leads to the VIP UI.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec{
    public class GradeAwardItem
    {
        /// <summary>
        /// Prefab name and child paths passed to FindChild; mItemStr and mItemStarsStr are format
        /// patterns that take an index.
        /// </summary>
        public static string mGradeAwardItemStr = "GradeAwardItem";
        public static string mGainBtnStr = "GainBtn";
        public static string mGainBtnLabelStr = "Label";
        public static string mGainBtnLabelShadowStr = "Label/Label";
        public static string mTipsLabelStr = "Tips/Label";
        /// <summary>
        /// Formatted with 0 to goodCount-1, giving Item0 through Item3.
        /// </summary>
        public static string mItemStr = "Item{0}";
        public static string mItemIconStr = "Icon";
        public static string mItemLevelStr = "Level";
        public static string mItemStarsStr = "Stars/{0}";
        public static string mItemSuiPianIconStr = "SuiPianIcon";

        /// <summary>
        /// The instance created in the constructor; it stays null if the constructor returns early,
        /// and Destroy resets it to null.
        /// </summary>
        private GameObject itemGameObject;
        /// <summary>
        /// Minimum VIP level compared against the player's in OnGainBtnCallback before a claim is
        /// sent.
        /// </summary>
        private int needVIPLevel;
        public GradeAwardInfoItem itemInfo;
        /// <summary>
        /// Maps each shown slot object to a code: -1 for gold, -2 for diamonds, otherwise an index
        /// into itemInfo.goodsAward.
        /// </summary>
        private Dictionary<GameObject, int> mIconPressType = new Dictionary<GameObject, int>();

        /// <summary>
        /// Number of slots in the prefab, which caps how many rewards one row can show.
        /// </summary>
        private static int goodCount = 4;

        public GradeAwardItem(GameObject parent,GradeAwardInfoItem item,int vipLevel)
        {
            // If either argument is null nothing is built and itemInfo and itemGameObject stay
            // null, although every other method dereferences both.
            if (parent == null || item == null)
                return;

            itemInfo = item;
            needVIPLevel = vipLevel;

            itemGameObject = NGUITools.AddChild(parent, ResourceControl.ResourceManager.LoadPrefabCareLocal(mGradeAwardItemStr));

            UILabel tipsLabel = itemGameObject.transform.FindChild(mTipsLabelStr).gameObject.GetComponent<UILabel>();

            string str = null;

            // The level number uses NGUI color markup: green once the player has reached it, red
            // before. For example, needLevel 30 and player level 25 gives "[FF0000]30[-]".
            if (PlayState.mainPlayer.Attribute.mLevel >= item.needLevel)
            {
                str = string.Format(StrTable.getStr(101235u, "Code.txt"), "[00FF00]" + item.needLevel + "[-]");//"达到{0}级可领取";
            }
            else
            {
                str = string.Format(StrTable.getStr(101235u, "Code.txt"), "[FF0000]" + item.needLevel + "[-]");//"达到{0}级可领取";
            }

            tipsLabel.text = str;

            GameObject[] items = new GameObject[goodCount];

            // All slots are hidden first, so any slot not filled below stays hidden.
            for(int i = 0;i < items.Length;i++)
            {
                items[i] = itemGameObject.transform.FindChild(string.Format(mItemStr,i)).gameObject;
                items[i].SetActive(false);
            }

            // Index of the next free slot. Gold and diamonds take at most two slots, so they need
            // no bounds check, but the goods loop does.
            int itemIndex = 0;

            //首先是显示金币和钻石
            if(item.GoldCount > 0)
            {
                items[itemIndex].SetActive(true);
                UIEventListener.Get(items[itemIndex]).onPress += OnPressAwardItemIcon;
                mIconPressType.Add(items[itemIndex], -1);
                // Gold and diamonds always use quality frame 4, while goods use the quality of
                // their own item name.
                CommonUtils.SetGoodsQualityIcon(items[itemIndex].GetComponent<UISprite>(), 4);

                CommonUtils.SetIcon(items[itemIndex].transform.FindChild(mItemIconStr).gameObject.GetComponent<UISprite>(),
                PublicIconPropertyCfg.GetSingleton().mGoldIconName[0], PublicIconPropertyCfg.GetSingleton().mGoldIconName[1]);

                items[itemIndex].transform.FindChild(mItemLevelStr).gameObject.GetComponent<UILabel>().text = item.GoldCount.ToString();
                items[itemIndex].transform.FindChild(mItemSuiPianIconStr).gameObject.SetActive(false);
                itemIndex++;
            }

            if(item.DiamondCount > 0)
            {
                items[itemIndex].SetActive(true);
                UIEventListener.Get(items[itemIndex]).onPress += OnPressAwardItemIcon;
                mIconPressType.Add(items[itemIndex], -2);
                CommonUtils.SetGoodsQualityIcon(items[itemIndex].GetComponent<UISprite>(), 4);

                items[itemIndex].transform.FindChild(mItemLevelStr).gameObject.GetComponent<UILabel>().text = item.DiamondCount.ToString();
                items[itemIndex].transform.FindChild(mItemSuiPianIconStr).gameObject.SetActive(false);
                itemIndex++;       
            }

            // Entries with a zero count take no slot, but the stored code is the list index i and
            // not the slot. With gold only and counts [0,5,3,2], slot 1 gets code 1, slot 2 gets
            // code 2, slot 3 gets code 3, and the loop then ends.
            for(int i = 0;i < item.goodsAward.Count;i++)
            {
                if (itemIndex >= goodCount)
                    break;
                if(item.goodsAward[i].mCount >0)
                {
                    items[itemIndex].SetActive(true);
                    UIEventListener.Get(items[itemIndex]).onPress += OnPressAwardItemIcon;
                    mIconPressType.Add(items[itemIndex], i);
                    CommonUtils.SetGoodsQualityIcon(items[itemIndex].GetComponent<UISprite>(), item.goodsAward[i].mOriName);
                    GameObject itemIcon = items[itemIndex].transform.FindChild(mItemIconStr).gameObject;

                    GoodsPropertyCfg cfg = GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(item.goodsAward[i].mOriName);

                    // Without a config entry the prefab's icon and fragment marker are kept, but
                    // the count is still written.
                    if (cfg != null)
                    {
                        CommonUtils.SetIcon(itemIcon.GetComponent<UISprite>(), cfg.mIconAtlasName, cfg.mIconSpriteName);
                        CommonUtils.UpdateSuiPianIcon(cfg, items[itemIndex].transform.FindChild(mItemSuiPianIconStr).gameObject, false);
                    }
                    items[itemIndex].transform.FindChild(mItemLevelStr).GetComponent<UILabel>().text = item.goodsAward[i].mCount.ToString();

                    itemIndex++;
                }
            }

            //按钮事件
            UIEventListener.Get(itemGameObject.transform.FindChild(mGainBtnStr).gameObject).onClick += OnGainBtnCallback;
            // Runs after the slots are built so the button shows the right state as soon as the
            // row appears.
            InitLingQuStatus();

        }

        /// <summary>
        /// Three states: reachable and unclaimed (normal atlas, claimable), not yet reachable
        /// (grey, disabled), already claimed (grey, disabled, claimed text). "Grey" is removed
        /// before it is appended, so an atlas named "CommonGrey" becomes "Common" and then
        /// "CommonGrey" again, never "CommonGreyGrey".
        /// </summary>
        public void InitLingQuStatus()
        {
            //如果达到了条件且没领取
            if ((PlayState.mainPlayer.Attribute.mLevel >= itemInfo.needLevel) && !itemInfo.isGetAward)
            {
                UISprite sprite = itemGameObject.transform.FindChild(mGainBtnStr).gameObject.GetComponent<UISprite>();
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", ""), sprite.spriteName);
                sprite.transform.FindChild(mGainBtnLabelStr).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101162u,"Code.txt");//"领取";
                sprite.transform.FindChild(mGainBtnLabelShadowStr).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101162u, "Code.txt");
                // The collider decides whether clicks reach OnGainBtnCallback, so disabling it is
                // what blocks a claim.
                sprite.gameObject.GetComponent<BoxCollider>().enabled = true;

            }
            //如果没达到条件也没领取
            else if(!itemInfo.isGetAward)
            {
                UISprite sprite = itemGameObject.transform.FindChild(mGainBtnStr).gameObject.GetComponent<UISprite>();
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", "") + "Grey", sprite.spriteName);
                sprite.transform.FindChild(mGainBtnLabelStr).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101162u, "Code.txt");
                sprite.transform.FindChild(mGainBtnLabelShadowStr).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101162u, "Code.txt");
                sprite.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            //如果已经领取过了
            else
            {
                UISprite sprite = itemGameObject.transform.FindChild(mGainBtnStr).gameObject.GetComponent<UISprite>();
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", "") + "Grey", sprite.spriteName);
                sprite.transform.FindChild(mGainBtnLabelStr).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100243u, "Code.txt");
                sprite.transform.FindChild(mGainBtnLabelShadowStr).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100243u, "Code.txt");
                sprite.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
        }

        //当领取回来领取成功后，领取按钮置灰
        public void RefreshLingQuStatus(GradeAwardGetResultInfo info)
        {
            // itemID is matched against needLevel because OnGainBtnCallback sends needLevel as the
            // award ID. Any other result, including one for a different row or a failed one, takes
            // the else branch and makes this button claimable, whatever the player's level or the
            // claimed flag.
            if(info.itemID == itemInfo.needLevel && info.isSuccess == true)
            {
                UISprite sprite = itemGameObject.transform.FindChild(mGainBtnStr).gameObject.GetComponent<UISprite>();
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", "") + "Grey", sprite.spriteName);
                sprite.transform.FindChild(mGainBtnLabelStr).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100243u, "Code.txt");//已领取
                sprite.transform.FindChild(mGainBtnLabelShadowStr).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100243u, "Code.txt");//已领取
                sprite.gameObject.GetComponent<BoxCollider>().enabled = false;
            }
            else
            {
                UISprite sprite = itemGameObject.transform.FindChild(mGainBtnStr).gameObject.GetComponent<UISprite>();
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", ""), sprite.spriteName);
                sprite.transform.FindChild(mGainBtnLabelStr).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101162u, "Code.txt");
                sprite.transform.FindChild(mGainBtnLabelShadowStr).gameObject.GetComponent<UILabel>().text = StrTable.getStr(101162u, "Code.txt");
                sprite.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
        }

        /// <summary>
        /// Wired to NGUI onPress: state is true on press and false on release. Release hides both
        /// tooltips.
        /// </summary>
        public void OnPressAwardItemIcon(GameObject obj, bool state)
        {
            if (!state)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
            }
            else
            {
                int ret = -100;
                // Objects that have no entry in the map are ignored.
                if (!mIconPressType.TryGetValue(obj, out ret))
                {
                    return;
                }
                if (ret == -1)
                {
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                    // Gold and diamond tooltips are text at the mouse position, and the item
                    // tooltip is hidden first so only one shows.
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101264u, "Code.txt"), new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0.0f);
                }
                else if (ret == -2)
                {
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101269u, "Code.txt"), new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0.0f);
                }
                else if (GoodsPropertyCfgMgr.GetSingleton().GetPropertyCfg(itemInfo.goodsAward[ret].mOriName) != null)
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(itemInfo.goodsAward[ret].mOriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y), null);
                }
            }
        }

        public void OnGainBtnCallback(GameObject obj)
        {
            // Only the VIP level is checked here; the level condition is enforced by the button's
            // collider state.
            if(PlayState.mainPlayer.Attribute.mVIPLevel >= needVIPLevel)
            {
                NetProto.CCMsgGetDengJiAward info = new NetProto.CCMsgGetDengJiAward();
                info.awardID = itemInfo.needLevel;

                // The button is not changed here; only RefreshLingQuStatus changes it after a
                // result.
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgGetDengJiAward,
                    info, ENetSession.ENS_C2S);
            }
            else
            {
                // The confirm callback opens the VIP UI and the cancel callback only closes the
                // dialog; each closes the dialog through the instance it receives.
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(101207u, "Code.txt"),   //"领取失败"
                        StrTable.getStr(101252u, "Code.txt"),                                               //"您的VIP等级不足，前往VIP界面查看哪些特权还可以领取。"
                        null,
                        StrTable.getStr(100099u, "Code.txt"),                                               //"确定"
                        (MsgBox.VoidDelegate)delegate(UI2DBase self)                                 //确定委托
                        {
                            VIPUIType viptype = VIPUIType.PAY;
                            // Players with VIP rewards go to the privileges tab, and all others go
                            // to the payment tab; the starting value is overwritten in both
                            // branches.
                            if (PlayState.mainPlayer.hasVIPRewards())
                            {
                                viptype = VIPUIType.TEQUAN;
                                
                            }
                            else
                            {
                                viptype = VIPUIType.PAY;
                            }
                            // The tab type is set before Open so the VIP UI opens on that tab.
                            Singleton<UIModulesManager>.GetSingleton().VIPUISystem.mCurVIPUIType = viptype;
                            Singleton<UIModulesManager>.GetSingleton().VIPUISystem.Open();
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        },
                        (MsgBox.VoidDelegate)delegate(UI2DBase self)                                 //取消委托
                        {
                            Singleton<MsgBox>.GetSingleton().Hide(self);
                        }
                    );
            }

        }

        /// <summary>
        /// Removes the row at once and clears the slot map so it holds no destroyed objects. The
        /// listeners go with the slot objects, and a second call does nothing more.
        /// </summary>
        public void Destroy()
        {
            if (itemGameObject != null)
            {
                GameObject.DestroyImmediate(itemGameObject);
            } 
            itemGameObject = null;
            mIconPressType.Clear();
        }
    }
}
