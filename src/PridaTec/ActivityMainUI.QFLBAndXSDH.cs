/*
 * Drives part of the activity window: the first-recharge button, its reward tooltips and 3D model,
 * the activity countdown labels, and three server-fed reward tables (QFLB, XSDH and MRLC). Each
 * Refresh method takes a server reply and finds the matching panel in mDetailPanel. It destroys
 * the table's old cells, builds one prefab cell per entry, and records each clickable child
 * GameObject in a lookup dictionary: per subID in mQFLB_BuyID or mXSDH_DuiHuanID, or in the single
 * mMRLC_LingQuID. The click and press handlers search those dictionaries for the GameObject NGUI
 * passes them, so they resolve nothing until the matching Refresh has run. QFLB_Buy and
 * XSDH_DuiHuan check local counts and mCurRMB before sending a buy message through NetworkManager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using ProtoBuf;
using NetProto;

namespace PridaTec
{
    public partial class ActivityMainUI
    {
        /// <summary>
        /// Has two outcomes. A player who has never recharged gets the VIP window opened on its PAY
        /// page through an event. Otherwise, if a first-recharge amount is configured and the award
        /// is still unclaimed, the first-recharge panel's button is turned into a greyed,
        /// unclickable button with new label text.
        /// </summary>
        public void SC_ButtonOnClick(GameObject obj)
        {
            if (!PlayState.mainPlayer.Attribute.mHas1stChongZhi)
            {//没充值过
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                evt.AddParam("type", VIPUIType.PAY);
                Singleton<EventManager>.GetSingleton().SendEvent(evt);
            }
            else
            {
                // Both conditions must hold. If the configured first-recharge amount is 0 or less,
                // or the award was already taken, the click changes nothing.
                if (UserPayCfg.GetCur1stChongZhiRMB() > 0 && !PlayState.mainPlayer.Attribute.mHasGet1stChongZhiAward)
                {
                    ActDetailPanel chongDetailPanel = mDetailPanel.Find(m => m.mType == ActivityType.ACT_1ST_CHONGZHI);
                    if (chongDetailPanel == null)
                    {
                        // The first-recharge detail panel may not have been built, in which case
                        // there is nothing to grey out.
                        return;
                    }
                    // Both child paths must exist under the panel; a missing child makes FindChild
                    // return null and the .gameObject access throws.
                    UISprite chongzhiButtonSprite = chongDetailPanel.mPanel.transform.FindChild(mSC_Button).gameObject.GetComponent<UISprite>();
                    UILabel chongzhiButtonLabel = chongDetailPanel.mPanel.transform.FindChild(mSC_ButtonMisoShu).gameObject.GetComponent<UILabel>();
                    // Greying works by switching to an atlas whose name is the current one plus
                    // "Grey". The Contains check stops a repeat click from asking for "XGreyGrey"
                    // when the atlas is already "XGrey".
                    if (!chongzhiButtonSprite.atlas.name.Contains("Grey"))
                    {
                        CommonUtils.SetIcon(chongzhiButtonSprite, chongzhiButtonSprite.atlas.name + "Grey", chongzhiButtonSprite.spriteName);
                    }
                    // Removing the handler and disabling the collider together keep the button
                    // from firing again, since NGUI needs the collider to receive clicks. Only
                    // code that re-enables both can restore it.
                    UIEventListener.Get(chongzhiButtonSprite.gameObject).onClick = null;
                    chongzhiButtonSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
                    chongzhiButtonLabel.text = StrTable.getStr(100243, "Code.txt");
                }
            }
        }

        public void OnClick1stChongZhiAward(GameObject obj)
        {
            _1stTipItem item = m1stTipItems.Find(x => x.go == obj);
        }

        /// <summary>
        /// NGUI calls this with state true on press and false on release. Release hides both
        /// tooltip kinds, so a tooltip is shown only while the finger or mouse is held down.
        /// </summary>
        public void OnPress1stChongZhiAward(GameObject obj, bool state)
        {
            if (!state)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                return;
            }
            // Press targets are matched by GameObject against m1stTipItems; a press on anything
            // not registered there does nothing.
            _1stTipItem item = m1stTipItems.Find(x => x.go == obj);
            if (item == null)
            {
                return;
            }
            // "RMB" and "JB" are special reward names with no goods config, so they get
            // string-table text in the common tooltip and are checked before the goods config
            // lookup. Any other name is shown only if GoodsPropertyCfgMgr knows it.
            if (item.oriName == "RMB")
            {
                // The tooltip is placed at the current mouse position, dropping its z component.
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101269, "Code.txt"), new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0);
            }
            else if (item.oriName == "JB")
            {
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(StrTable.getStr(101264, "Code.txt"), new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0);
            }
            else if (Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(item.oriName) != null)
            {
                //物品属性表
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(item.oriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
            }
        }
        
        void OnDrag1stChongZhiUI3DModel(GameObject obj, Vector2 delta)
        {
            // Turns the model by half the horizontal drag, negated: a 10-pixel drag to the right
            // passes -5 to RotateAroundY.
            mSC_3DModle.RotateAroundY(-delta.x * 0.5f);
        }

        void OnClick1stChongZhiUI3DModel(GameObject obj)
        {
            mSC_3DModle.PlayClickedEffect();
        }

        /// <summary>
        /// 刷新所有倒计时
        /// </summary>
        void RefreshCountDown()
        {
            // Skips all work unless the window is open, so closed panels keep whatever text they
            // last showed.
            if (mState != UIModulesState.open)
            {
                return;
            }
            for (int i = 0; i < mDetailPanel.Count; i++)
            {
                ActDetailPanel panel = mDetailPanel[i];
                // Panels of these two activity types are left out of this countdown pass.
                if (panel.mType == ActivityType.ACT_3_DAY_CHONGZHI ||
                    panel.mType == ActivityType.ACT_KAIFU_FOUND)
                {
                    continue;
                }
                Transform countDownT = panel.mPanel.transform.FindChild(countDownTime);
                if (null == countDownT)
                {
                    continue;
                }
                UILabel countDownLabel = countDownT.GetComponent<UILabel>();
                if (null == countDownLabel)
                {
                    continue;
                }
                // Each label's original text serves as a format template. The first time a panel
                // type is seen, that text is stored in countDownTimeFlagString before being
                // overwritten with a formatted countdown. Later calls must reuse the stored copy,
                // because the label then holds countdown text and not the template.
                string countDownTemplate = "";
                if (!countDownTimeFlagString.TryGetValue(panel.mType, out countDownTemplate))
                {
                    // The template is keyed by activity type only. Two panels of the same type
                    // with different subIDs therefore both use the template captured from
                    // whichever one came first in mDetailPanel.
                    countDownTimeFlagString.Add(panel.mType, countDownLabel.text);
                    // Reads back the entry just added so countDownTemplate holds the template on
                    // this first pass too.
                    if (!countDownTimeFlagString.TryGetValue(panel.mType, out countDownTemplate))
                    {
                        continue;
                    }
                }
                // End times are matched on both type and subID, unlike the template cache above.
                CActivityEndTime activityEndTime = PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mActivityEndTime.
                    Find(m => m.type == panel.mType && m.subID == panel.mSubID);
                if (activityEndTime == null)
                {
                    // With no end time known, the label is hidden. Nothing in this method sets it
                    // active again; later passes only update the text of an inactive label.
                    countDownLabel.gameObject.SetActive(false);
                    continue;
                }
                countDownLabel.text = activityEndTime.GetEndTimeCountDown(countDownTemplate);//更新倒计时
            }
        }

        /// <summary>
        /// 刷新全服限购信息
        /// </summary>        
        public void RefreshQFLB(CCMsgRequestQuanFuXianGouLiBaoInfo_Ret info)
        {
            // Only the gift-buy panel with the reply's subID is rebuilt; panels of other subIDs
            // keep their cells and dictionaries.
            ActDetailPanel actDetailPanel = mDetailPanel.Find(m => m.mType == ActivityType.ACT_GIFT_BUY && m.mSubID == info.subID);
            if (actDetailPanel == null)
            {
                return;
            }            
            Transform actPanelT = actDetailPanel.mPanel.transform;
            GameObject tableObj = actPanelT.FindChild(mQFLB_Table).gameObject;
            // Gives the table's clipping panel the same depth as the title table's panel, so the
            // rebuilt cells draw at that level.
            tableObj.transform.parent.GetComponent<UIPanel>().depth = mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;
            Dictionary<GameObject, QFLB_Item> dic = GetQFLB_Buy(info.subID);
            // The first reply for a subID creates its empty button dictionary in mQFLB_BuyID, then
            // reads it back through GetQFLB_Buy. If that still yields null, the refresh stops
            // before touching any cells.
            if (dic == null)
            {
                mQFLB_BuyID.Add(info.subID, new Dictionary<GameObject, QFLB_Item>());
                dic = GetQFLB_Buy(info.subID);
                if (dic == null)
                {
                    return;
                }
            }
            // Emptied before the old cells are destroyed, so QFLB_Buy cannot match a button that
            // no longer exists.
            dic.Clear();
            //清理cell            
            var cellList = new List<GameObject>();
            // Children are copied to a list first because DestroyImmediate detaches a child at
            // once. Destroying inside a childCount loop would shift later children down and skip
            // every second one.
            for (int i = 0; i < tableObj.transform.childCount; i++)
            {
                cellList.Add(tableObj.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < cellList.Count; i++)
            {
                GameObject.DestroyImmediate(cellList[i]);
            }
            cellList.Clear();

            //购买次数
            actPanelT.FindChild(mQFLB_RestCount).gameObject.GetComponent<UILabel>().text = StrTable.getStr(100110, "Code.txt") + info.playerLeftBuyTimes;
            // Remaining buys are cached per subID for QFLB_Buy, which refuses to buy when the
            // count is 0 or less, or when no count was ever stored.
            mQFLB_BuyCount[info.subID] = info.playerLeftBuyTimes;
            //添加cell
            for (int i = 0; i < info.goodsOriName.Count; i++)
            {
                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.goodsOriName[i]);
                // An unknown goods name is logged and skipped. The index i still advances, so
                // later cells keep their server index in mID and in the parallel price and amount
                // lists.
                if (cfg == null)
                {
                    Debug.LogException(new Exception("找物品：" + info.goodsOriName[i]));
                    continue;
                }
                GameObject itemObj = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mQFLB_Item)) as GameObject;//item
                //品阶框
                CommonUtils.UpdatePinJieKuang(info.goodsOriName[i], itemObj.transform.FindChild(mQFLB_Item_BaoXiang_Kuang).gameObject.GetComponent<UISprite>());                
                CommonUtils.SetIcon(itemObj.transform.FindChild(mQFLB_Item_BaoXiang_Icon).gameObject.GetComponent<UISprite>(), cfg.mIconAtlasName, cfg.mIconSpriteName);//icon
                CommonUtils.UpdateSuiPianIcon(cfg, itemObj.transform.FindChild(mQFLB_Item_BaoXiang_SuiPian).gameObject, false);//碎片
                itemObj.transform.FindChild(mQFLB_Item_MiaoShu).gameObject.GetComponent<UILabel>().text = CommonUtils.GoodsOrEquipColorText(info.goodsOriName[i]);
                // liBaoLeftAmount and libaoPrices are read at the same index as goodsOriName. Only
                // entries with stock left get a buy node, a buy handler, a tooltip press handler
                // and a dictionary entry. Sold-out cells show the sold-out node and react to
                // neither click nor press.
                if (info.liBaoLeftAmount[i] > 0)
                {//购买
                    itemObj.transform.FindChild(MQFLB_Item_BuyNode).gameObject.SetActive(true);
                    itemObj.transform.FindChild(MQFLB_Item_BuyNode_JiaGe).gameObject.GetComponent<UILabel>().text = info.libaoPrices[i].ToString();
                    itemObj.transform.FindChild(MQFLB_Item_BuyNode_ShuLiang).gameObject.GetComponent<UILabel>().text = info.liBaoLeftAmount[i].ToString();
                    UIEventListener.Get(itemObj.transform.FindChild(MQFLB_Item_BuyNode_GainBtn).gameObject).onClick += QFLB_Buy;
                    UIEventListener.Get(itemObj.transform.FindChild(mQFLB_Item_BaoXiang_Kuang).gameObject).onPress += QFLB_WuPing_OnPress;
                    QFLB_Item layer = new QFLB_Item();
                    // mID is the entry's position in the server lists, sent back as liBaoIndex
                    // when buying, e.g. the third gift sends 2.
                    layer.mID = i;
                    layer.mPrice = info.libaoPrices[i];
                    layer.mOriName = info.goodsOriName[i];
                    layer.mWuPingKuangObj = itemObj.transform.FindChild(mQFLB_Item_BaoXiang_Kuang).gameObject;
                    // Keyed by the buy button because that is the GameObject QFLB_Buy receives
                    // from NGUI.
                    dic.Add(itemObj.transform.FindChild(MQFLB_Item_BuyNode_GainBtn).gameObject, layer);
                }
                else
                {//售完
                    itemObj.transform.FindChild(MQFLB_Item_ShouWanNode).gameObject.SetActive(true);
                }
                CommonUtils.AddChild(tableObj, itemObj);
            }

            UITable uitable = tableObj.GetComponent<UITable>();
            // Lays the freshly added cells out; without it the new children would sit at their
            // prefab positions.
            uitable.Reposition();
        }

        /// <summary>
        /// 限购礼包，购买
        /// </summary>
        /// <param name="obj"></param>
        public void QFLB_Buy(GameObject obj)
        {
            // Finds which subID dictionary holds the clicked button to recover both the gift and
            // its subID.
            QFLB_Item clickedGift = null;
            int key = 0;            
            foreach (var list in mQFLB_BuyID)
            {
                // The inner break leaves only the inner loop; this check stops the outer loop on
                // its next pass once a match is stored.
                if (key != 0 && clickedGift != null)
                {
                    break;
                }
                foreach (var item in list.Value)
                {
                    if (item.Key == obj)
                    {
                        key = list.Key;
                        clickedGift = item.Value;
                        break;
                    }
                }
            }
            // A key of 0 doubles as "not found", so a gift filed under subID 0 or below is never
            // bought here.
            if (clickedGift == null || key <= 0)
            {
                return;
            }
            if (!mQFLB_BuyCount.ContainsKey(key))
            {//购买次数
                return;
            }
            // With no buys left, a one-button message box is shown whose confirm opens the VIP
            // window on its privilege page and closes the box. Cancel just closes it.
            if (mQFLB_BuyCount[key] <= 0)
            {                
                Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(
                   StrTable.getStr(100026, "Code.txt"), StrTable.getStr(100948, "Code.txt"), "", StrTable.getStr(100357, "Code.txt"),
                   (self) => {
                       Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
                       evt.AddParam("type", VIPUIType.TEQUAN);
                       Singleton<EventManager>.GetSingleton().SendEvent(evt);
                       Singleton<MsgBox>.GetSingleton().Hide(self);
                   },
                   (self) => { Singleton<MsgBox>.GetSingleton().Hide(self); });
                return;
            }
            // Price is compared with the player's current RMB balance. A shortfall shows the
            // lack-of-RMB message at the given depth instead of sending anything.
            if (clickedGift.mPrice > PlayState.mainPlayer.Attribute.mCurRMB)
            {
                CommonUtils.RMBLackMsg(clickedGift.mPrice, PridaTec.UI2DBase.DepthLevel.Level_1900);
                return;
            }
            // Sends the gift index and subID only. No local count or cell changes here; the table
            // reflects the purchase only when RefreshQFLB runs again.
            CCMsgBuyQuanFuXianGouLiBao req = new CCMsgBuyQuanFuXianGouLiBao();
            req.liBaoIndex = clickedGift.mID;
            req.subID = key;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyQuanFuXianGouLiBao, req, ENetSession.ENS_C2S);
        }

        /// <summary>
        /// 限购礼包，物品
        /// </summary>
        /// <param name="go"></param>
        /// <param name="state"></param>
        public void QFLB_WuPing_OnPress(GameObject go, bool state)
        {
            // Release hides both tooltips, as in OnPress1stChongZhiAward.
            if (!state)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                return;
            }                        
            // Searches every subID's entries for the pressed frame. Only frames of in-stock gifts
            // were registered, and the tooltip opens only if the goods name has a config.
            foreach (var list in mQFLB_BuyID)
            {
                foreach (var item in list.Value)
                {
                    if (go == item.Value.mWuPingKuangObj && Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(item.Value.mOriName) != null)
                    {
                        if (state)
                        {
                            Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(item.Value.mOriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// 限时兑换，刷新
        /// </summary>
        /// <param name="info"></param>
        public void RefreshXSDH(CCMsgRequestXianShiDuiHuanInfo_Ret info)
        {
            // Only the exchange panel with the reply's subID is rebuilt, found the same way as in
            // RefreshQFLB.
            ActDetailPanel actDetailPanel = mDetailPanel.Find(m => m.mType == ActivityType.ACT_EXCHANGE && m.mSubID == info.subID);
            if (actDetailPanel == null)
            {
                return;
            }            
            GameObject tableObj = actDetailPanel.mPanel.transform.FindChild(mXSDH_Table).gameObject;
            tableObj.transform.parent.GetComponent<UIPanel>().depth = mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;
            Dictionary<GameObject, XSDH_Item> dic = GetXSDH_DuiHuan(info.subID);
            // Creates the subID's empty dictionary in mXSDH_DuiHuanID on first use, mirroring
            // RefreshQFLB.
            if (dic == null)
            {
                mXSDH_DuiHuanID.Add(info.subID, new Dictionary<GameObject, XSDH_Item>());
                dic = GetXSDH_DuiHuan(info.subID);
                if (dic == null)
                {
                    return;
                }
            }
            dic.Clear();
            //清理cell            
            var cellList = new List<GameObject>();
            // Children are collected before destroying, for the same index-shift reason as in
            // RefreshQFLB.
            for (int i = 0; i < tableObj.transform.childCount; i++)
            {
                cellList.Add(tableObj.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < cellList.Count; i++)
            {
                GameObject.DestroyImmediate(cellList[i]);
            }
            cellList.Clear();
            //添加cell
            for (int i = 0; i < info.goodsOriName.Count; i++)
            {
                // Unlike RefreshQFLB, there is no config check before a cell is built. Every name
                // in goodsOriName gets a cell, and needRmb, count and leftDuiHuantimes are read at
                // the same index.
                GameObject itemObj = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mXSDH_Item)) as GameObject;//item
                UILabel rmbTagL = itemObj.transform.FindChild(mXSDH_RMBCount).GetComponent<UILabel>();
                rmbTagL.text = info.needRmb[i].ToString();
                string atlas = "";
                string icon = "";
                string strBack = "";
                string pinzhi = "";
                uint kuangType1 = 0;
                string kuangType2 = "";
                // GetGoodsInfo fills the ref strings; only atlas and icon are used below.
                CommonUtils.GetGoodsInfo(info.goodsOriName[i], ref atlas, ref icon, ref strBack, ref pinzhi, ref kuangType1, ref kuangType2);
                CommonUtils.UpdatePinJieKuang(info.goodsOriName[i], itemObj.transform.FindChild(mXSDH_WuPing_Kuang).GetComponent<UISprite>());                
                CommonUtils.SetIcon(itemObj.transform.FindChild(mXSDH_WuPing_Icon).GetComponent<UISprite>(), atlas, icon);
                UILabel itemNumL = itemObj.transform.FindChild(mXSDH_WuPing_Count).GetComponent<UILabel>();
                itemNumL.text = info.count[i].ToString();
                CommonUtils.UpdateSuiPianIcon(Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.goodsOriName[i]), itemObj.transform.FindChild(mXSDH_WuPing_SuiPian).gameObject, false);
                UILabel restCountL = itemObj.transform.FindChild(mXSDH_WuPing_RestCount).GetComponent<UILabel>();
                restCountL.text = StrTable.getStr(100109, "Code.txt") + info.leftDuiHuantimes[i].ToString();
                // Every entry, including one with no exchanges left, is registered with its
                // exchange button. XSDH_DuiHuan rejects exhausted entries at click time instead.
                XSDH_Item layer = new XSDH_Item();
                layer.mItem = itemObj;
                layer.mOriName = info.goodsOriName[i];
                // mID is the position in the server lists and is sent back as ItemIndex.
                layer.mID = i;
                layer.mCostRMB = info.needRmb[i];
                layer.mRestCount = info.leftDuiHuantimes[i];
                layer.mCount = info.count[i];
                layer.mWuPingKuangObj = itemObj.transform.FindChild(mXSDH_WuPing_Kuang).gameObject;
                dic.Add(itemObj.transform.FindChild(mXSDH_WuPing_DuiHuan).gameObject, layer);
                UIEventListener.Get(itemObj.transform.FindChild(mXSDH_WuPing_DuiHuan).gameObject).onClick += XSDH_DuiHuan;
                UIEventListener.Get(itemObj.transform.FindChild(mXSDH_WuPing_Kuang).gameObject).onPress += XSDH_WuPing_OnPress;
                CommonUtils.AddChild(tableObj, itemObj);
            }

            UITable uitable = tableObj.GetComponent<UITable>();
            uitable.Reposition();
        }

        /// <summary>
        /// 限时兑换，兑换
        /// </summary>
        /// <param name="obj"></param>
        public void XSDH_DuiHuan(GameObject obj)
        {
            XSDH_Item clickedExchange = null;
            int key = 0;            
            foreach (var list in mXSDH_DuiHuanID)
            {
                // Once a match is stored this holds on the next outer pass, so the search ends at
                // the first dictionary containing the button.
                if (null != clickedExchange && key >= 0)
                {
                    break;
                }
                foreach (var item in list.Value)
                {
                    if (item.Key == obj)
                    {
                        clickedExchange = item.Value;
                        key = list.Key;
                        break;
                    }
                }
            }
            // As in QFLB_Buy, subID 0 doubles as "not found" and is rejected.
            if (clickedExchange == null || key <= 0)
            {
                return;
            }
            // No exchanges left posts a short prompt through the event system and sends nothing.
            if (clickedExchange.mRestCount <= 0)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100111, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }
            // RMB is checked against mCostRMB, the per-entry price captured at refresh time, not a
            // fresh server value.
            if (clickedExchange.mCostRMB > PlayState.mainPlayer.Attribute.mCurRMB)
            {
                CommonUtils.RMBLackMsg(clickedExchange.mCostRMB, PridaTec.UI2DBase.DepthLevel.Level_1900);
                return;
            }
            // Carries only the index and subID; the displayed rest count changes only on the next
            // RefreshXSDH.
            CCMsgBuyXianShiDuiHuanItem req = new CCMsgBuyXianShiDuiHuanItem();
            req.ItemIndex = clickedExchange.mID;
            req.subID = key;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgBuyXianShiDuiHuanItem, req, ENetSession.ENS_C2S);
        }


        /// <summary>
        /// 限时兑换，物品
        /// </summary>
        /// <param name="go"></param>
        /// <param name="state"></param>
        public void XSDH_WuPing_OnPress(GameObject go, bool state)
        {
            // Release hides both tooltips; a press shows the item tooltip for a registered frame
            // whose goods name has a config.
            if (!state)
            {
                Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                return;
            }
            foreach (var list in mXSDH_DuiHuanID)
            {
                foreach (var item in list.Value)
                {
                    if (go == item.Value.mWuPingKuangObj && Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(item.Value.mOriName) != null)
                    {
                        if (state)
                        {
                            Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(item.Value.mOriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// 每日累充，刷新
        /// </summary>
        /// <param name="info"></param>
        public void RefreshMRLC( CCMsgQueryDailyChongZhiAwardInfo_Ret info)
        {
            // The title is refreshed first, so it updates even when the daily-recharge panel is
            // absent and the method returns early.
            RefreshMRLCTitle();
            // Matched by type alone, since this activity uses one panel and a single dictionary,
            // mMRLC_LingQuID, rather than one per subID.
            ActDetailPanel actDetailPanel = mDetailPanel.Find(m => m.mType == ActivityType.ACT_DAILY_CHONGZHI);            
            if (actDetailPanel == null)
            {
                return;
            }            
            Transform actTransform = actDetailPanel.mPanel.transform;
            GameObject tableObj = actTransform.FindChild(mMRLC_Table).gameObject;
            tableObj.transform.parent.GetComponent<UIPanel>().depth = mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;
            // Shows today's recharged amount in the string-table format.
            actTransform.FindChild(mMRLC_JE).gameObject.GetComponent<UILabel>().text = string.Format(StrTable.getStr(100986, "Code.txt"), PlayState.mainPlayer.Attribute.curDayChongZhiRmb);
            // Cleared before the old cells are destroyed so no stale button maps to a removed
            // cell.
            mMRLC_LingQuID.Clear();
            //清理cell            
            var cells = new List<GameObject>();
            for (int i = 0; i < tableObj.transform.childCount; i++)
            {
                cells.Add(tableObj.transform.GetChild(i).gameObject);
            }
            for (int i = 0; i < cells.Count; i++)
            {
                GameObject.DestroyImmediate(cells[i]);
            }
            cells.Clear();
            //添加cell
            for (int i = 0; i < info.awardInfo.Count; i++)
            {
                CCMsgDailyChongZhiAwardItem award = info.awardInfo[i];
                GameObject itemObj = GameObject.Instantiate(ResourceManager.LoadPrefabCareLocal(mMRLC_Item)) as GameObject;//item
                itemObj.transform.FindChild(mMRLC_Item_Tips).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100987, "Code.txt"), award.rmbChongZhiReq.ToString());
                MRLC_Item layer = new MRLC_Item();
                // mID holds the recharge threshold, not the list index, unlike the QFLB and XSDH
                // items.
                layer.mID = award.rmbChongZhiReq;                
                // Reward slots are child nodes found by path WuPingNode/1, WuPingNode/2 and so on.
                // slot counts up from 1 as rewards are placed, and the prefab needs a node for
                // each slot number reached.
                int slot = 1;
                for (int j = 0; j < award.items.Count; j++)
                {
                    CCMsgShiningAwardItem item = award.items[j];
                    // A zero-count item is skipped without using a slot: counts [0, 5] put the
                    // 5-count item in slot 1 and move slot to 2.
                    if (item.count == 0)
                    {                        
                        continue;
                    }
                    GameObject wuPingItemObj = itemObj.transform.FindChild(mMRLC_Item_WuPingNode + "/" +slot.ToString()).gameObject;
                    string atlas = "";
                    string icon = "";
                    string strBack = "";
                    string pinzhi = "";
                    uint kuangType1 = 0;
                    string kuangType2 = "";
                    CommonUtils.GetGoodsInfo(item.oriName, ref atlas, ref icon, ref strBack, ref pinzhi, ref kuangType1, ref kuangType2);
                    CommonUtils.UpdatePinJieKuang(item.oriName, wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_Kuang).GetComponent<UISprite>());
                    
                    CommonUtils.SetIcon(wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_Icon).GetComponent<UISprite>(), atlas, icon);
                    wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_Count).GetComponent<UILabel>().text = item.count.ToString();
                    CommonUtils.UpdateSuiPianIcon(Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(item.oriName), wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_SuiPianIcon).gameObject, false);
                    if (item.isShining)
                    {
                        // One particle is created lazily and reused. Every shining slot in every
                        // cell shows the same render texture, and later refreshes reuse the same
                        // particle.
                        if (mGoodsParticle == null)
                        {//特效
                            mGoodsParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_shouchong_guanghuan", 64, 5, 0);
                        }
                        wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_TeXiao).gameObject.GetComponent<UITexture>().mainTexture = mGoodsParticle.renderTexture;
                        wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_TeXiao).gameObject.SetActive(true);
                    }                   
                    wuPingItemObj.SetActive(true);

                    UIEventListener.Get(wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_Kuang).gameObject).onPress += MRLC_WuPing_OnPress;                    
                    layer.mWuPings.Add(wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_Kuang).gameObject, new MRLC_Item.WuPing_Item(item.oriName, item.count));
                    slot++;
                }

                // Diamonds take the next free slot only if one of slots 1–3 remains and the amount
                // is positive. With three items shown, slot is 4 and neither diamonds nor gold
                // appear.
                if (slot < 4 && award.zuanShiAward > 0)
                {
                    GameObject wuPingItemObj = itemObj.transform.FindChild(mMRLC_Item_WuPingNode + "/" + slot.ToString()).gameObject;
                    wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_Count).GetComponent<UILabel>().text = award.zuanShiAward.ToString();
                    wuPingItemObj.SetActive(true);
                    UIEventListener.Get(wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_Kuang).gameObject).onPress += MRLC_WuPing_OnPress;
                    // The tooltip entry uses a string-table name and the diamond amount, not a
                    // goods name.
                    layer.mWuPings.Add(wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_Kuang).gameObject, new MRLC_Item.WuPing_Item(StrTable.getStr(100076, "Code.txt"), award.zuanShiAward));                    
                    slot++;
                }


                // Gold follows diamonds: two items plus diamonds leave slot 4, so gold is dropped
                // even when jinbiAward is positive.
                if (slot < 4 && award.jinbiAward > 0)
                {
                    GameObject wuPingItemObj = itemObj.transform.FindChild(mMRLC_Item_WuPingNode + "/" + slot.ToString()).gameObject;
                    // The gold icon comes from mGoldIconName, with element 0 used as the atlas and
                    // element 1 as the sprite.
                    CommonUtils.SetIcon(wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_Icon).GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1]);
                    wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_Count).GetComponent<UILabel>().text = award.jinbiAward.ToString();
                    wuPingItemObj.SetActive(true);
                    UIEventListener.Get(wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_Kuang).gameObject).onPress += MRLC_WuPing_OnPress;
                    layer.mWuPings.Add(wuPingItemObj.transform.FindChild(mMRLC_Item_WuPing_Kuang).gameObject, new MRLC_Item.WuPing_Item(StrTable.getStr(100048, "Code.txt"), award.jinbiAward));                    
                    slot++;
                }

                UISprite lingQuButtonSprite = itemObj.transform.FindChild(mMRLC_Item_Button).GetComponent<UISprite>();
                UILabel lingQuButtonLabel = itemObj.transform.FindChild(mMRLC_Item_Button_Label).GetComponent<UILabel>();
                // curDayAwardedItems is searched for the threshold wrapped in '|' characters, so
                // the match covers whole numbers only. In "|60|300|", threshold 60 finds "|60|"
                // and counts as claimed, while threshold 6 looks for "|6|" and does not.
                if (info.curDayAwardedItems.Contains("|" + info.awardInfo[i].rmbChongZhiReq.ToString() + "|"))
                {//已领取
                    // State 1 marks a claimed reward. The unclaimed case splits into state 2,
                    // where today's recharge reaches the threshold, and state 3, where it does
                    // not.
                    MRLC_RefreshButton(1, lingQuButtonSprite, lingQuButtonLabel, itemObj.transform.FindChild(mMRLC_Item_Button).gameObject);
                }
                else
                {
                    // The threshold comparison is inclusive: a threshold of 100 is claimable once
                    // today's recharge equals 100.
                    if (info.awardInfo[i].rmbChongZhiReq <= PlayState.mainPlayer.Attribute.curDayChongZhiRmb)
                    {//可领取
                        MRLC_RefreshButton(2, lingQuButtonSprite, lingQuButtonLabel, itemObj.transform.FindChild(mMRLC_Item_Button).gameObject);
                    }
                    else
                    {
                        MRLC_RefreshButton(3, lingQuButtonSprite, lingQuButtonLabel, itemObj.transform.FindChild(mMRLC_Item_Button).gameObject);
                    }
                }
                layer.mButtonSprite = lingQuButtonSprite;
                layer.mButtonLabel = lingQuButtonLabel;
                // Keyed by the claim button, with the button sprite and label stored so a handler
                // can restyle the button later without searching the cell again.
                mMRLC_LingQuID.Add(itemObj.transform.FindChild(mMRLC_Item_Button).gameObject, layer);
                CommonUtils.AddChild(tableObj, itemObj);
            }

            UITable uitable = tableObj.GetComponent<UITable>();
            // Lays out the rebuilt cells, as in the other two refresh methods.
            uitable.Reposition();
        }

    }
}
