/*
 * Fills a panel for a time-limited hero activity. The constructor writes the hero's name and
 * activity text, shows a rotatable 3D model, lays out up to four reward slots, and wires the
 * tooltip presses and the claim button. OnGetAward sends a claim only while the player's bought
 * count for the activity's subID exceeds the claimed count. It then ignores clicks until
 * RefreshLingQuStatus runs again and redraws the button from the player attributes. Each reward
 * slot records in mIconPressType what it shows, so OnPressAwardItemIcon can pick the matching
 * tooltip.
 */
using UnityEngine;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    public class CallWuJiangPlane
    {
        /// <summary>
        /// Set only when the constructor gets a non-null award; every public method returns early
        /// while it is null.
        /// </summary>
        public CallWuJiangGetAwardInfo mAward { get; private set; }

        /// <summary>
        /// Slot children are found as JiangPing/Item0 to JiangPing/Item3, matching itemPrefabCount.
        /// </summary>
        public static string awardItem = "Item{0}";
        public static string awardQuality = "DiKuang";  //唯品背景icon
        public static string awardIcon = "Icon";        //唯品图标icon
        public static string awardCount = "Count";      //唯品数量
        public static string starLevel = "Stars/{0}";//星级的父物体
        public static string suiPian = "SuiPianIcon";   //碎片图标
        public static string btnGet = "LingQu";         //领取按钮
        public static string btnLabel = "Label";        //领取按钮label
        public static string colorEnable = "[EECFB2]";  //btnGet可用颜色值

        public static string mRestCount = "ShengYuCiShu";
        public static string mPromptLabel = "HuoDongShuoMing";
        public static string mWJModel = "LeftDiBan/RoleModel";
        public static string mWJModelControl = "LeftDiBan/RoleModelControl";
        public static string mWJStar = "LeftDiBan/Star{0}";   //{0}->star level
        public static string mWJName = "LeftDiBan/RoleName";

        /// <summary>
        /// Number of reward slots; the currencies take the first slots and goods fill only what
        /// remains.
        /// </summary>
        private static int itemPrefabCount = 4;
        
        /// <summary>
        /// Static, so shared by all instances: each holds the prefab's original format string. It
        /// is captured before the label is first overwritten, so later refreshes and later panels
        /// format from the template rather than from already-formatted text.
        /// </summary>
        private static string sTitleLabel = null;
        private static string sPromptLabel = null;

        //绑定物体，当是奖励物体（右键按时提示来源）
        private Dictionary<GameObject, int> mIconPressType = new Dictionary<GameObject,int>();//-1->金币图标 -2->龙钻图标

        /// <summary>
        /// Null when no hero config was found; the drag and click handlers are only hooked when the
        /// model is created.
        /// </summary>
        private UIModel m3DModle;
        /// <summary>
        /// OnClick3DModel plays these in turn and wraps back to the first.
        /// </summary>
        private readonly string[] arrAni = new string[] { "LJ_Attack_1", "Victory" };
        private int aniIndex = 0;

        private GameObject mPanel;

        /// <summary>
        /// True between sending a claim and the next RefreshLingQuStatus; OnGetAward ignores clicks
        /// while it is set.
        /// </summary>
        private bool mWaitForReturn = false;//等待服务器返回

        public CallWuJiangPlane(GameObject panel, CallWuJiangGetAwardInfo award)
        {
            // With a null award nothing is assigned, so mAward stays null and the other methods do
            // nothing.
            if (null == award)
                return;

            mPanel = panel;
            mAward = award;

            WuJiangPropertyCfg pro = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)award.wuJiangIndex);
            // A missing config is logged but not fatal: the name falls back to a table string and
            // the 3D model is skipped.
            if (null == pro)
            {
                UnityEngine.Debug.LogException(new System.Exception("找不到武将: " + award.wuJiangIndex));
            }

            //左侧 标题
            UILabel l = mPanel.transform.FindChild(mPromptLabel).GetComponent<UILabel>();
            if (null == sPromptLabel)
            {
                sPromptLabel = l.text;
            }
            // The template's {0} receives the activity description and {1} the hero name, or the
            // fallback string.
            l.text = string.Format(sPromptLabel, award.describe, (pro == null ? StrTable.getStr(100711u, "Code.txt") : pro.strName));

            //奖励4格
            GameObject[] awardItemPrefab = new GameObject[itemPrefabCount];
            // All slots start hidden; only those filled below are shown again.
            for (int i = 0; i < itemPrefabCount; ++i)
            {
                awardItemPrefab[i] = panel.transform.FindChild("JiangPing/" + string.Format(awardItem, i)).gameObject;
                awardItemPrefab[i].SetActive(false);
            }

            //左侧 武将信息
            mPanel.transform.FindChild(mWJName).GetComponent<UILabel>().text = (pro == null ? StrTable.getStr(100711u, "Code.txt") : pro.strName);

            //3D model
            if (null != pro)
            {
                // Renders the hero model offscreen; its render texture is what the UITexture below
                // displays.
                m3DModle = Singleton<UIModelManager>.GetSingleton().CreateUIModel(pro.strModel, null, 1024);
                mPanel.transform.FindChild(mWJModel).GetComponent<UITexture>().mainTexture = m3DModle.renderTexture;

                UIEventListener.Get(mPanel.transform.FindChild(mWJModelControl).gameObject).onDrag = OnDrag3DModel;
                UIEventListener.Get(mPanel.transform.FindChild(mWJModelControl).gameObject).onClick = OnClick3DModel;
            }

            // Next free slot: gold takes slot 0 when present, the second currency the next one,
            // then goods. Example: gold, currency and three goods with counts fill slots 0 to 3,
            // and the third good is dropped.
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

                // Both currencies use quality 4 for the background frame.
                CommonUtils.SetGoodsQualityIcon(bg.GetComponent<UISprite>(), 4);
                CommonUtils.SetIcon(awardItemPrefab[currItemIndex].transform.FindChild(awardIcon).GetComponent<UISprite>(),
                    Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0],
                    Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1]);
                awardItemPrefab[currItemIndex].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.jinbiAward.ToString();

                // Currency slots hide the fragment marker left over from the prefab.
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
            // Goods with a zero count are skipped without using a slot. The list index i, not the
            // slot index, is stored so the tooltip can find the item in goodsAward.
            for (int i = 0; i < award.goodsAward.Count; ++i)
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
                    GoodsPropertyCfg pro2 = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(award.goodsAward[i].mOriName);
                    // Without a goods config, the icon and fragment marker keep what the prefab
                    // had; the count is still written.
                    if (pro2 != null)
                    {
                        CommonUtils.SetIcon(goodsIcon.GetComponent<UISprite>(), pro2.mIconAtlasName, pro2.mIconSpriteName);
                        CommonUtils.UpdateSuiPianIcon(pro2, awardItemPrefab[currItemIndex].transform.FindChild(suiPian).gameObject, false);
                    }
                    awardItemPrefab[currItemIndex].transform.FindChild(awardCount).GetComponent<UILabel>().text = award.goodsAward[i].mCount.ToString();

                    ++currItemIndex;
                }
            }

            //领取按钮
            UIEventListener.Get(panel.transform.FindChild(btnGet).gameObject).onClick = OnGetAward;

            //领取物品剩余数量
            RefreshLingQuStatus();
        }

        /// <summary>
        /// Reads the bought count from timeWujiangActivityWithNum and the claimed count from
        /// timeWujiangActivityAward for this subID, each 0 when absent. Example: bought 2 and
        /// claimed 2 gives 0, so no message is sent and the button is only redrawn. Bought 3 and
        /// claimed 1 sends the claim and sets mWaitForReturn.
        /// </summary>
        public void OnGetAward(GameObject go)
        {
            if (null == mAward || mWaitForReturn)
                return;

            int buyItemNumber = 0;
            int orginalItemNumber = 0;
            if (PlayState.mainPlayer.Attribute.timeWujiangActivityWithNum.ContainsKey(mAward.subID))
            {
                buyItemNumber = PlayState.mainPlayer.Attribute.timeWujiangActivityWithNum[mAward.subID];
            }
            if (PlayState.mainPlayer.Attribute.timeWujiangActivityAward.ContainsKey(mAward.subID))
            {
                orginalItemNumber = PlayState.mainPlayer.Attribute.timeWujiangActivityAward[mAward.subID];
            }
            if (buyItemNumber - orginalItemNumber < 1)
            {
                RefreshLingQuStatus();
                return;
            }

            CCMsgTimeWujiangActivityAward msg = new CCMsgTimeWujiangActivityAward();
            msg.wujiangIndex = mAward.wuJiangIndex;
            msg.timeTimeWujiangActivitySubId = mAward.subID;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgTimeWujiangActivityAward, msg, ENetSession.ENS_C2S);
            mWaitForReturn = true;
        }

        /// <summary>
        /// Redraws the button from the player attributes and is where a pending claim is treated as
        /// answered. Bought minus claimed above 0 gives the normal atlas, the coloured label and an
        /// enabled collider; otherwise the button gets the Grey atlas and a disabled collider.
        /// </summary>
        public void RefreshLingQuStatus()
        {
            if (null == mAward)
                return;

            mWaitForReturn = false;//服务器已返回

            UISprite sprite = mPanel.transform.FindChild(btnGet).GetComponent<UISprite>();
            
            int buyItemNumber = 0;
            int originalItemNumber = 0;
            if (PlayState.mainPlayer.Attribute.timeWujiangActivityWithNum.ContainsKey(mAward.subID))
            {
                buyItemNumber = PlayState.mainPlayer.Attribute.timeWujiangActivityWithNum[mAward.subID];
            }
            if (PlayState.mainPlayer.Attribute.timeWujiangActivityAward.ContainsKey(mAward.subID))
            {
                originalItemNumber = PlayState.mainPlayer.Attribute.timeWujiangActivityAward[mAward.subID];
            }

            if (buyItemNumber - originalItemNumber > 0)
            {
                // Stripping Grey and then optionally appending it toggles between an atlas and its
                // Grey variant, whichever is current, e.g. X and XGrey.
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", ""), sprite.spriteName);
                sprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = colorEnable + StrTable.getStr(101162u, "Code.txt");
                sprite.transform.gameObject.GetComponent<BoxCollider>().enabled = true;
            }
            else
            {
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", "") + "Grey", sprite.spriteName);
                sprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = StrTable.getStr(101162u, "Code.txt");
                sprite.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
            }

            // Checked after the claimable branch so it wins: with a max of 3 and 3 claimed, the
            // button is grey with a different label even if more were bought.
            if (mAward.mMaxCount - originalItemNumber == 0)
            {
                CommonUtils.SetIcon(sprite, sprite.atlas.name.Replace("Grey", "") + "Grey", sprite.spriteName);
                sprite.transform.FindChild(btnLabel).GetComponent<UILabel>().text = StrTable.getStr(100472u, "Code.txt");
                sprite.transform.gameObject.GetComponent<BoxCollider>().enabled = false;
            }

            UILabel l = mPanel.transform.FindChild(mRestCount).GetComponent<UILabel>();
            if (null == sTitleLabel)
            {
                sTitleLabel = l.text;
            }
            // Shows the claims left: a max of 5 with 1 claimed prints 4.
            l.text = string.Format(sTitleLabel, mAward.mMaxCount - originalItemNumber);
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

            // Presses on objects not registered in the constructor are ignored.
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

        void OnDrag3DModel(GameObject obj,Vector2 delta)
        {
            // A horizontal drag turns the model around Y by half the distance with the sign
            // reversed: a drag of 10 to the right gives -5.
            m3DModle.RotateAroundY((-delta.x * 0.5f));
        }

        void OnClick3DModel(GameObject obj)
        {
            // The index cycles 0, 1, 0, and so on over arrAni.
            m3DModle.PlayAnimation(arrAni[aniIndex]);
            ++aniIndex;
            if (aniIndex >= arrAni.Length)
                aniIndex = 0;
        }

        /// <summary>
        /// Releases the model render and clears the slot map; the panel itself is not destroyed,
        /// since the caller supplied it.
        /// </summary>
        public void Destory()
        {
            if (null != m3DModle)
                Singleton<UIModelManager>.GetSingleton().RemoveUIRender(m3DModle);
            
            m3DModle = null;
            mIconPressType.Clear();
        }
    }
}
