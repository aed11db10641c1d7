/*
 * Builds and drives several reward-activity panels in the activity UI: one table driven by a
 * CCMsgQueryDailyUseZuanShiAwardInfo_Ret reply (XHFL), one by a CCMsgQuerySingleChognZhiInfo_Ret
 * reply (DCFL), and the per-subID multi-day and JiTianFanLi tables, plus the MRLC button and
 * tooltip handlers. Each refresh first destroys the table's old rows and clears its lookup
 * dictionary, then instantiates one row prefab per entry and records the row's button (or icon
 * frame) GameObject as a key to an item record. Click handlers later look up the clicked
 * GameObject in those dictionaries to build and send the network request, and press handlers scan
 * the same dictionaries to find what to show in a tooltip. A dictionary therefore only resolves
 * clicks for rows built by the latest refresh.
 */
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{

public partial class ActivityMainUI
{
    /// <summary>
    /// Sets an MRLC claim button to one of three looks: state 1 greys it and disables its collider
    /// under label 100243, state 2 restores the normal atlas, enables the collider and routes
    /// clicks to MRLC_LingQu, state 3 greys and disables it under label 100083. Any other state
    /// value leaves the button untouched.
    /// </summary>
    public void MRLC_RefreshButton( int state, UISprite buttonSprite, UILabel buttonLabel, GameObject buttonGameObject)
    {
        if (1 == state)
        {
            // The grey look is a sibling atlas named with a "Grey" suffix holding the same sprite
            // name, e.g. "Btn" becomes "BtnGrey"; the Contains check keeps a second call from
            // producing "BtnGreyGrey".
            if ( !buttonSprite.atlas.name.Contains( "Grey" ) )
                CommonUtils.SetIcon( buttonSprite, buttonSprite.atlas.name + "Grey" , buttonSprite.spriteName );

            buttonLabel.text = StrTable.getStr( 100243 );
            buttonSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else if( 2 == state )
        {
            // Reverses the grey swap by stripping "Grey" from the atlas name, so "BtnGrey" goes
            // back to "Btn".
            if (buttonSprite.atlas.name.Contains("Grey"))
                CommonUtils.SetIcon(buttonSprite, buttonSprite.atlas.name.Replace("Grey", ""), buttonSprite.spriteName);

            buttonLabel.text = StrTable.getStr( 100083 );
            buttonSprite.gameObject.GetComponent<BoxCollider>().enabled = true;

            // Plain assignment, so calling this repeatedly for the same button leaves a single
            // click handler.
            UIEventListener.Get( buttonGameObject ).onClick = MRLC_LingQu;
        }
        else if( 3 == state )
        {
            if (!buttonSprite.atlas.name.Contains("Grey"))
                CommonUtils.SetIcon(buttonSprite, buttonSprite.atlas.name + "Grey", buttonSprite.spriteName);

            buttonLabel.text = StrTable.getStr( 100083 );
            buttonSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Sends the MRLC claim request for the clicked button, using the mID stored for it as
    /// rmbChongZhiReq; clicks on GameObjects not in mMRLC_LingQuID send nothing.
    /// </summary>
    public void MRLC_LingQu(GameObject obj)
    {
        if (mMRLC_LingQuID.ContainsKey(obj))
        {
            NetProto.CCMsgAwardDailyChongZhiAward info = new NetProto.CCMsgAwardDailyChongZhiAward();
            info.rmbChongZhiReq = mMRLC_LingQuID[obj].mID;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgAwardDailyChongZhiAward, info);
        }
    }
    
    /// <summary>
    /// Press handler for MRLC reward icons: a release hides both tooltips, a press searches every
    /// row's mWuPings for the pressed GameObject.
    /// </summary>
    public void MRLC_WuPing_OnPress(GameObject go, bool state)
    {
        if (!state)
        {
            Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
            return;
        }

        // Linear search over all rows and all their icons; it does not stop at the first match.
        foreach( KeyValuePair<GameObject,MRLC_Item> item1 in mMRLC_LingQuID)
        {
            foreach (KeyValuePair<GameObject, MRLC_Item.WuPing_Item> item2 in item1.Value.mWuPings)
            {
                if ( go == item2.Key )
                {
                    // These two names go to the generic tooltip because they are written as plain
                    // strings, not as goods with a property config.
                    if (item2.Value.mOriName.Equals(StrTable.getStr(100076)) || item2.Value.mOriName.Equals(StrTable.getStr(100048)))//钻石或金币
                    {
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(item2.Value.mOriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                    else if ( Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg( item2.Value.mOriName ) != null )
                    {
                        // Other names get the goods tooltip only if a goods config exists for
                        // them; names without one show nothing.
                        Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show( item2.Value.mOriName, new Vector2( Input.mousePosition.x, Input.mousePosition.y ));
                    }
                }
            }
        }
    }

    /// <summary>
    /// Rebuilds the ACT_REBATE panel from the server reply: one row per awardInfo entry, showing up
    /// to three reward slots and a claim button whose state follows the player's spending today.
    /// Returns without changes if no detail panel of that type exists.
    /// </summary>
    public void RefreshXHFL( NetProto.CCMsgQueryDailyUseZuanShiAwardInfo_Ret info )
    {
        RefreshXFFLTitle();

        ActDetailPanel actDetail = mDetailPanel.Find(delegate(ActDetailPanel m)
        {
            return m.mType == NetProto.ActivityType.ACT_REBATE;
        });

        if (actDetail == null)
            return;

        Transform panelTran = actDetail.mPanel.transform;

        GameObject tableObj = panelTran.FindChild(mXHFL_Table).gameObject;

        // Copies the title table panel's depth onto this table's parent panel so both render at
        // the same depth.
        tableObj.transform.parent.GetComponent<UIPanel>().depth = mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;

        // Shows today's spent total, curDayCostZuanShi, through format string 100166.
        panelTran.FindChild( mXHFL_JE ).gameObject.GetComponent<UILabel>().text = string.Format( StrTable.getStr( 100166 ) , PlayState.mainPlayer.Attribute.curDayCostZuanShi );

        // Cleared together with the old rows below, because each key is a button inside a row that
        // is about to be destroyed.
        mXHFL_LingQuID.Clear();
        // Children are collected first and destroyed afterwards; DestroyImmediate removes a child
        // from the transform at once, so destroying inside the GetChild(i) loop would shift the
        // remaining indexes and skip every other child.
        List<GameObject> destories = new List<GameObject>();
        for (int i = 0; i < tableObj.transform.childCount; i++)
        {
            destories.Add(tableObj.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < destories.Count; i++)
        {
            GameObject.DestroyImmediate(destories[i]);
        }

        destories.Clear();

        for (int i = 0; i < info.awardInfo.Count; i++)
        {
            NetProto.CCMsgDailyUseZuanShiAwardItem item = info.awardInfo[i];

            // Each row is a fresh instance of the mXHFL_Item prefab, filled in below and parented
            // to the table at the end of the loop body.
            GameObject itemObj = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mXHFL_Item)) as GameObject;

            itemObj.transform.FindChild(mXHFL_Item_Tips).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100167), item.rmbCost);

            XHFL_Item xhflItem = new XHFL_Item();
            // The row is identified by its cost threshold, which XHFL_LingQu later sends back as
            // rmbCost.
            xhflItem.mID = item.rmbCost;

            // Reward slots are child nodes named "1", "2", "3" under mXHFL_Item_WuPingNode; this
            // counter names the next free slot.
            int wuPingIndex = 1;

            for (int j = 0; j < item.items.Count; j++)
            {
                NetProto.CCMsgShiningAwardItem itemInfo = item.items[j];

                // Zero-count entries are skipped without using a slot, so the next item takes the
                // same slot number.
                if (itemInfo.count == 0)
                    continue;

                // FindChild returns null for a missing slot name, so .gameObject would throw if
                // the item list needs more slots than the prefab provides.
                GameObject wuPingObj = itemObj.transform.FindChild(mXHFL_Item_WuPingNode + "/" + wuPingIndex.ToString()).gameObject;

                string iocnAltasName = "";
                string iconSprName = "";
                string catergory = "";
                string qualityAtalsName = "";
                uint quality = 0;
                string heChengable = "";
                // GetGoodsInfo fills the ref strings; only the icon atlas and sprite names are
                // used here.
                CommonUtils.GetGoodsInfo(itemInfo.oriName, ref iocnAltasName, ref iconSprName, ref catergory, ref qualityAtalsName, ref quality, ref heChengable);
                CommonUtils.UpdatePinJieKuang(itemInfo.oriName, wuPingObj.transform.FindChild(mXHFL_Item_WuPing_Kuang).GetComponent<UISprite>());
                CommonUtils.SetIcon(wuPingObj.transform.FindChild(mXHFL_Item_WuPing_Icon).GetComponent<UISprite>(), iocnAltasName, iconSprName);
                wuPingObj.transform.FindChild(mXHFL_Item_WuPing_Count).GetComponent<UILabel>().text = itemInfo.count.ToString();
                CommonUtils.UpdateSuiPianIcon(Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(itemInfo.oriName), wuPingObj.transform.FindChild(mXHFL_Item_WuPing_SuiPianIcon).gameObject, false);

                // Shining items reveal the TeXiao texture and show the particle render texture on
                // it.
                if (itemInfo.isShining)
                {
                    // The particle is created once and kept in mGoodsParticle; every shining slot
                    // in every row shares its single render texture.
                    if ( mGoodsParticle == null )
                        mGoodsParticle = Singleton<UIModelManager>.GetSingleton().CreateUIParticle("eff_ui_shouchong_guanghuan", 64, 5, 0, 1);

                    wuPingObj.transform.FindChild(mXHFL_Item_WuPing_TeXiao).gameObject.GetComponent<UITexture>().mainTexture = mGoodsParticle.renderTexture;
                    wuPingObj.transform.FindChild(mXHFL_Item_WuPing_TeXiao).gameObject.SetActive(true);
                }

                wuPingObj.SetActive(true);

                GameObject wuPingKuang = wuPingObj.transform.FindChild(mXHFL_Item_WuPing_Kuang).gameObject;
                // The frame object, not the slot root, is the press target and the key stored in
                // mWuPings, so XHFL_WuPing_OnPress must match against frames.
                UIEventListener.Get(wuPingKuang).onPress += XHFL_WuPing_OnPress;

                xhflItem.mWuPings.Add(wuPingKuang, new XHFL_Item.WuPing_Item(itemInfo.oriName, itemInfo.count));

                wuPingIndex++;
            }

            // The zuanShiAward amount only takes a slot if one of slots 1 to 3 is still free.
            // Example: two non-zero items fill slots 1 and 2, so this reward goes into slot 3 and
            // the counter reaches 4.
            if (wuPingIndex < 4 && item.zuanShiAward > 0)
            {
                GameObject wuPingObj = itemObj.transform.FindChild(mXHFL_Item_WuPingNode + "/" + wuPingIndex.ToString()).gameObject;

                wuPingObj.transform.FindChild(mXHFL_Item_WuPing_Count).GetComponent<UILabel>().text = item.zuanShiAward.ToString();
                wuPingObj.SetActive(true);

                GameObject wuPingKuang = wuPingObj.transform.FindChild(mXHFL_Item_WuPing_Kuang).gameObject;
                UIEventListener.Get(wuPingKuang).onPress += XHFL_WuPing_OnPress;

                // Stored under name string 100076 so the press handler sends it to the generic
                // tooltip.
                xhflItem.mWuPings.Add(wuPingKuang, new XHFL_Item.WuPing_Item(StrTable.getStr(100076), item.zuanShiAward));

                wuPingIndex++;
            }

            // Same slot rule for jinbiAward; in the example above the counter is already 4, so the
            // jinbiAward amount is not shown.
            if (wuPingIndex < 4 && item.jinbiAward > 0)
            {
                GameObject wuPingObj = itemObj.transform.FindChild(mXHFL_Item_WuPingNode + "/" + wuPingIndex.ToString()).gameObject;

                // The icon atlas and sprite come from entries 0 and 1 of mGoldIconName.
                CommonUtils.SetIcon(wuPingObj.transform.FindChild(mXHFL_Item_WuPing_Icon).GetComponent<UISprite>(), Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[0], Singleton<PublicIconPropertyCfg>.GetSingleton().mGoldIconName[1]);
                wuPingObj.transform.FindChild(mXHFL_Item_WuPing_Count).GetComponent<UILabel>().text = item.jinbiAward.ToString();

                wuPingObj.SetActive(true);

                GameObject wuPingKuang = wuPingObj.transform.FindChild(mXHFL_Item_WuPing_Kuang).gameObject;
                UIEventListener.Get(wuPingKuang).onPress += XHFL_WuPing_OnPress;

                xhflItem.mWuPings.Add(wuPingKuang, new XHFL_Item.WuPing_Item(StrTable.getStr(100048), item.jinbiAward));

                wuPingIndex++;
            }

            UISprite buttonSprite = itemObj.transform.FindChild(mXHFL_Item_Button).GetComponent<UISprite>();
            UILabel buttonLabel = itemObj.transform.FindChild(mXHFL_Item_Button_Label).GetComponent<UILabel>();

            // curDayAwardedItems is searched for the cost wrapped in pipes, e.g. "|300|" inside
            // "|100|300|" gives state 1; the pipes stop a cost of 30 from matching inside "|300|".
            if (info.curDayAwardedItems.Contains("|" + info.awardInfo[i].rmbCost.ToString() + "|"))
            {
                XHFL_RefreshButton(1, buttonSprite, buttonLabel, itemObj.transform.FindChild(mXHFL_Item_Button).gameObject);
            }
            else
            {
                // Not yet claimed: state 2 once the spending today reaches the threshold,
                // otherwise state 3. With 600 spent, a 500 row gets state 2 and a 1000 row gets
                // state 3.
                if (info.awardInfo[i].rmbCost <= PlayState.mainPlayer.Attribute.curDayCostZuanShi)
                {
                    XHFL_RefreshButton(2, buttonSprite, buttonLabel, itemObj.transform.FindChild(mXHFL_Item_Button).gameObject);
                }
                else
                {
                    XHFL_RefreshButton(3, buttonSprite, buttonLabel, itemObj.transform.FindChild(mXHFL_Item_Button).gameObject);
                }
            }

            xhflItem.mButtonSprite = buttonSprite;
            xhflItem.mButtonLabel = buttonLabel;

            // The button GameObject is the key that XHFL_LingQu receives as its click argument.
            mXHFL_LingQuID.Add(itemObj.transform.FindChild(mXHFL_Item_Button).gameObject, xhflItem);

            CommonUtils.AddChild(tableObj, itemObj);
        }

        // Reposition lays the new rows out after they have all been added.
        tableObj.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// XHFL counterpart of MRLC_RefreshButton with the same three states, atlas swap and labels;
    /// state 2 routes clicks to XHFL_LingQu.
    /// </summary>
    public void XHFL_RefreshButton(int state, UISprite buttonSprite, UILabel buttonLabel, GameObject buttonGameObject)
    {
        if (1 == state)
        {
            if (!buttonSprite.atlas.name.Contains("Grey"))
                CommonUtils.SetIcon(buttonSprite, buttonSprite.atlas.name + "Grey", buttonSprite.spriteName);

            buttonLabel.text = StrTable.getStr(100243);
            buttonSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
        else if (2 == state)
        {
            if (buttonSprite.atlas.name.Contains("Grey"))
                CommonUtils.SetIcon(buttonSprite, buttonSprite.atlas.name.Replace("Grey", ""), buttonSprite.spriteName);

            buttonLabel.text = StrTable.getStr(100083);
            buttonSprite.gameObject.GetComponent<BoxCollider>().enabled = true;

            UIEventListener.Get(buttonGameObject).onClick = XHFL_LingQu;
        }
        else if (3 == state)
        {
            if (!buttonSprite.atlas.name.Contains("Grey"))
                CommonUtils.SetIcon(buttonSprite, buttonSprite.atlas.name + "Grey", buttonSprite.spriteName);

            buttonLabel.text = StrTable.getStr(100083);
            buttonSprite.gameObject.GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Sends the XHFL claim for the clicked button, with the row's cost threshold as rmbCost;
    /// unknown GameObjects are ignored.
    /// </summary>
    public void XHFL_LingQu(GameObject obj)
    {
        if (mXHFL_LingQuID.ContainsKey(obj))
        {
            NetProto.CCMsgAwardDailyUseZuanShiAward info = new NetProto.CCMsgAwardDailyUseZuanShiAward();
            info.rmbCost = mXHFL_LingQuID[obj].mID;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgAwardDailyUseZuanShiAward, info);
        }
    }

    /// <summary>
    /// XHFL counterpart of MRLC_WuPing_OnPress, searching mXHFL_LingQuID; the zuanShiAward and
    /// jinbiAward slots built in RefreshXHFL carry the two names routed to the generic tooltip.
    /// </summary>
    public void XHFL_WuPing_OnPress(GameObject go, bool state)
    {
        if (!state)
        {
            Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
            return;
        }

        foreach (KeyValuePair<GameObject, XHFL_Item> item1 in mXHFL_LingQuID)
        {
            foreach (KeyValuePair<GameObject, XHFL_Item.WuPing_Item> item2 in item1.Value.mWuPings)
            {
                if (go == item2.Key)
                {
                    if (item2.Value.mOriName.Equals(StrTable.getStr(100076)) || item2.Value.mOriName.Equals(StrTable.getStr(100048)))//钻石或金币
                    {
                        Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(item2.Value.mOriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                    else if (Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(item2.Value.mOriName) != null)
                    {
                        Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(item2.Value.mOriName, new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                    }
                }
            }
        }
    }

    public void RefreshVIPBuyed( string curBoughtVIPGifts )
    {
        // The string is stored before RefreshVipCanBuyItem is called.
        mCurBoughtVIPGifts = curBoughtVIPGifts;
        RefreshVipCanBuyItem();
    }

    /// <summary>
    /// Returns the QFLB row map for subID, or null when that subID has none.
    /// </summary>
    public Dictionary<GameObject, QFLB_Item> GetQFLB_Buy( int subID )
    {
        Dictionary<GameObject, QFLB_Item> ret = null;

        if (!mQFLB_BuyID.TryGetValue(subID, out ret))
            return null;

        return ret;
    }

    /// <summary>
    /// Returns the XSDH row map for subID, or null when that subID has none.
    /// </summary>
    public Dictionary<GameObject, XSDH_Item> GetXSDH_DuiHuan( int subID )
    {
        Dictionary<GameObject, XSDH_Item> ret = null;

        if (!mXSDH_DuiHuanID.TryGetValue(subID, out ret))
            return null;

        return ret;
    }

    /// <summary>
    /// Rebuilds the ACT_SINGLE_CHONGZHI panel from parallel lists in the reply; ID, oriName,
    /// rmbReq, count, timeLeft and canGet are all read at the same index, so every list must be at
    /// least as long as ID.
    /// </summary>
    public void RefreshDCFL( NetProto.CCMsgQuerySingleChognZhiInfo_Ret info )
    {
        RefreshDCFLTitle();

        ActDetailPanel actDetail = mDetailPanel.Find(delegate(ActDetailPanel i)
        {
            return i.mType == NetProto.ActivityType.ACT_SINGLE_CHONGZHI;
        });

        if (actDetail == null)
            return;

        // Same depth matching and destroy-then-rebuild sequence as RefreshXHFL, with
        // mDCFL_ItemInfos cleared alongside the old rows.
        GameObject table = actDetail.mPanel.transform.FindChild(mDCFL_Table).gameObject;

        table.transform.parent.GetComponent<UIPanel>().depth = mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;

        mDCFL_ItemInfos.Clear();

        List<GameObject> destories = new List<GameObject>();

        for (int i = 0; i < table.transform.childCount; i++)
        {
            destories.Add(table.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < destories.Count; i++)
        {
            GameObject.DestroyImmediate(destories[i]);
        }

        destories.Clear();

        for (int i = 0; i < info.ID.Count; i++)
        {
            GoodsPropertyCfg wupCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.oriName[i]);

            // Entries whose goods name has no property config are logged and skipped, so the table
            // can have fewer rows than info.ID.
            if (wupCfg == null)
            {
                Debug.LogException(new System.Exception("找不到物品：" + info.oriName[i]));
                continue;
            }


            GameObject itemObj = GameObject.Instantiate(ResourceControl.ResourceManager.LoadPrefabCareLocal(mDCFL_Item)) as GameObject;

            itemObj.transform.FindChild(mDCFL_Item_RMB_Req).gameObject.GetComponent<UILabel>().text = info.rmbReq[i].ToString();

            UISprite kuang = itemObj.transform.FindChild(mDCFL_Item_Quality).gameObject.GetComponent<UISprite>();
            CommonUtils.SetGoodsQualityIcon(kuang, wupCfg);

            CommonUtils.SetIcon(itemObj.transform.FindChild(mDCFL_Item_Iocn).gameObject.GetComponent<UISprite>(), wupCfg.mIconAtlasName, wupCfg.mIconSpriteName);

            itemObj.transform.FindChild(mDCFL_Item_Count).gameObject.GetComponent<UILabel>().text = info.count[i].ToString();
            // NGUI color tags colour the remaining count green when above zero and red at zero or
            // below, e.g. 3 becomes "[00ff00]3".
            itemObj.transform.FindChild(mDCFL_Item_TimeLeft).gameObject.GetComponent<UILabel>().text = (info.timeLeft[i] > 0 ? "[00ff00]" : "[ff0000]") + info.timeLeft[i].ToString();

            // Exactly one of the three buttons is shown: Get when canGet is true, ChongZhi when
            // not claimable but timeLeft is above zero, and Empty otherwise.
            if ( info.canGet[i] )
            {
                itemObj.transform.FindChild(mDCFL_Item_Btn_ChongZhi).gameObject.SetActive(false);
                itemObj.transform.FindChild(mDCFL_Item_Btn_Empty).gameObject.SetActive(false);

                GameObject btnGet = itemObj.transform.FindChild(mDCFL_Item_Btn_Get).gameObject;
                btnGet.SetActive(true);

                UIEventListener.Get(btnGet).onClick += DCFL_Award;

                // The frame press handler is only attached in the two branches that also store a
                // DCFL_Item, since DCFL_WuPing_OnPress finds the goods name through that record.
                UIEventListener.Get(kuang.gameObject).onPress += DCFL_WuPing_OnPress;

                DCFL_Item item = new DCFL_Item();
                item.ID = info.ID[i];
                item.rmbReq = info.rmbReq[i];
                item.oriName = info.oriName[i];
                item.count = info.count[i];
                item.canGet = info.canGet[i];
                item.timeLeft = info.timeLeft[i];
                item.mWuPingKuangObj = kuang.gameObject;

                // Keyed by the Get button so DCFL_Award can recover the ID from the clicked
                // object.
                mDCFL_ItemInfos.Add(btnGet, item);
            }
            else if (info.timeLeft[i] > 0)
            {
                // The record is keyed by the ChongZhi button; DCFL_Award is not attached to it, so
                // it only opens the pay screen.
                itemObj.transform.FindChild(mDCFL_Item_Btn_Get).gameObject.SetActive(false);
                itemObj.transform.FindChild(mDCFL_Item_Btn_Empty).gameObject.SetActive(false);

                GameObject btnChongZhi = itemObj.transform.FindChild(mDCFL_Item_Btn_ChongZhi).gameObject;
                btnChongZhi.SetActive(true);

                UIEventListener.Get(btnChongZhi).onClick += DCFL_ChongZhi;

                UIEventListener.Get(kuang.gameObject).onPress += DCFL_WuPing_OnPress;

                DCFL_Item item = new DCFL_Item();
                item.ID = info.ID[i];
                item.rmbReq = info.rmbReq[i];
                item.oriName = info.oriName[i];
                item.count = info.count[i];
                item.canGet = info.canGet[i];
                item.timeLeft = info.timeLeft[i];
                item.mWuPingKuangObj = kuang.gameObject;

                mDCFL_ItemInfos.Add(btnChongZhi, item);
            }
            else
            {
                // Empty rows get no dictionary entry and no press handler.
                itemObj.transform.FindChild(mDCFL_Item_Btn_Get).gameObject.SetActive(false);
                itemObj.transform.FindChild(mDCFL_Item_Btn_ChongZhi).gameObject.SetActive(false);
                itemObj.transform.FindChild(mDCFL_Item_Btn_Empty).gameObject.SetActive(true);
            }

            CommonUtils.AddChild(table, itemObj);
        }

        table.GetComponent<UITable>().Reposition();
    }

    /// <summary>
    /// Sends the claim for the clicked Get button's ID; nothing is sent for an unknown button or a
    /// record whose canGet is false.
    /// </summary>
    public void DCFL_Award( GameObject obj )
    {
        DCFL_Item item = null;
        mDCFL_ItemInfos.TryGetValue( obj, out item);

        if ( item == null )
            return;

        if ( !item.canGet )
            return;

        NetProto.CCMsgAwardSingleChognZhi info = new NetProto.CCMsgAwardSingleChognZhi();
        info.ID = item.ID;
        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgAwardSingleChognZhi, info);

        // 点击瞬间先隐藏领取键，等服务器返回消息后，界面另行刷新
        obj.SetActive(false);
    }

    /// <summary>
    /// Does not use the clicked object: it raises EN_OPEN_VIP_UI with type PAY through the event
    /// manager.
    /// </summary>
    public void DCFL_ChongZhi(GameObject obj)
    {
        Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_VIP_UI);
        _event.AddParam("type", VIPUIType.PAY);
        Singleton<EventManager>.GetSingleton().SendEvent(_event);
    }

    /// <summary>
    /// DCFL icon press handler: release hides both tooltips; press shows the goods tooltip for the
    /// row whose stored frame is the pressed object, if its goods config exists.
    /// </summary>
    public void DCFL_WuPing_OnPress( GameObject go, bool state )
    {
        if ( !state )
        {
            Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
            Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
            return;
        }

        foreach (KeyValuePair<GameObject, DCFL_Item> item in mDCFL_ItemInfos)
        {
            if ( go == item.Value.mWuPingKuangObj )
            {
                if ( Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg( item.Value.oriName ) != null )
                {
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show( item.Value.oriName, new Vector2( Input.mousePosition.x, Input.mousePosition.y ));
                }
            }
        }
    }

    /// <summary>
    /// Refreshes the ACT_TIME_TOTALPAY panel for subID: the paid total, the title with the
    /// activity's length in days, and the award rows. Nothing happens if the panel is missing or
    /// inactive.
    /// </summary>
    private void RefreshMulitDayChongZhiGetAward(int subID)
    {
        ActDetailPanel actDetail = mDetailPanel.Find(delegate(ActDetailPanel m)
        {
            return m.mType == NetProto.ActivityType.ACT_TIME_TOTALPAY && m.mSubID == subID;
        });

        if (actDetail == null)
            return;

        if (!actDetail.mPanel.activeSelf)
            return;


        GameObject subPanel = actDetail.mPanel.gameObject;

        if (null == subPanel)
            return;

        UpdateMulityDayTip(subID);

        UILabel leiJiChongZhi = subPanel.transform.FindChild(mMulitDayLeiJiChongZhi).GetComponent<UILabel>();

        // The label's text is cached per subID the first time as a format template, so later
        // refreshes format from the template rather than from the already filled text; without it
        // a template like "{0}" would become "500" and lose its placeholder.
        if (!mMulitDayLeiJiChongZhiFlag.ContainsKey(subID))
            mMulitDayLeiJiChongZhiFlag.Add(subID, leiJiChongZhi.text);

        // A subID with no entry in timePayActiveWithMoney shows 0.
        leiJiChongZhi.text = string.Format(mMulitDayLeiJiChongZhiFlag[subID], PlayState.mainPlayer.Attribute.timePayActiveWithMoney.ContainsKey(subID) ? PlayState.mainPlayer.Attribute.timePayActiveWithMoney[subID] : 0);


        UILabel leiTitle = subPanel.transform.FindChild(mMulitDayLeiTitle).GetComponent<UILabel>();

        if ( !mMulitDayLeiJiChongZhiTitleFlag.ContainsKey(subID))
            mMulitDayLeiJiChongZhiTitleFlag.Add(subID, leiTitle.text);

        // The title is only reformatted when a begin time is configured and a matching end time
        // exists; otherwise it keeps its current text.
        if (Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayChongZhiBeginTime.ContainsKey( subID ) )
        {
            CActivityEndTime endTime = PlayState.mainPlayer.mCompleteMember.activityStatusInfo.mActivityEndTime.Find(delegate(CActivityEndTime m)
            {
                return m.type == NetProto.ActivityType.ACT_TIME_TOTALPAY && m.subID == subID;
            });

            if (endTime != null)
            {
                // The begin time is parsed from a config string, and TimeSpan.Days counts whole
                // days only: a gap of 6 days and 23 hours gives 6.
                System.TimeSpan cp = endTime.endDate - System.DateTime.Parse(Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayChongZhiBeginTime[subID]);
                leiTitle.text = string.Format(mMulitDayLeiJiChongZhiTitleFlag[subID], CommonUtils.GetChineseNumber(cp.Days));
            }
        }

        UITable tableUI = subPanel.transform.FindChild(mMulitDayActivityTable).GetComponent<UITable>();
        tableUI.transform.parent.GetComponent<UIPanel>().depth = mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;

        List<MulitChongZhiAwardItem> items = null;
        if (mMulitDayChongZhiItems.ContainsKey(subID))
        {
            items = mMulitDayChongZhiItems[subID];
        }
        else
        {
            items = new List<MulitChongZhiAwardItem>();
            mMulitDayChongZhiItems.Add(subID, items);
        }

        // Rows from the previous refresh are destroyed and the same list object, kept in
        // mMulitDayChongZhiItems, is refilled.
        for (int i = 0; i < items.Count; i++)
            items[i].Destory();

        items.Clear();

        // One row per configured award for subID; the indexer throws if
        // mMulitDayChongZhiLimitAward has no entry for subID.
        for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayChongZhiLimitAward[subID].Count; i++)
            items.Add(new MulitChongZhiAwardItem(tableUI, Singleton<ActivityPropertyMgr>.GetSingleton().mMulitDayChongZhiLimitAward[subID][i]));

        // Claim status is refreshed only after every row exists, and Reposition runs last to lay
        // them out.
        for (int i = 0; i < items.Count; i++)
            items[i].RefreshLingQuStatus();

        tableUI.Reposition();
    }

    /// <summary>
    /// ACT_TIME_DAYPAY counterpart of RefreshMulitDayChongZhiGetAward: same panel lookup, cached
    /// label template and row rebuild, showing the day count from timeDayPayActiveWithDay (0 when
    /// absent) and no title.
    /// </summary>
    private void RefreshJiTianFanLiGetAward( int subID )
    {
        ActDetailPanel actDetail = mDetailPanel.Find(m =>
        {
            return m.mType == NetProto.ActivityType.ACT_TIME_DAYPAY && m.mSubID == subID;
        });

        if (actDetail == null)
            return;

        if (!actDetail.mPanel.activeSelf)
            return;

        GameObject subPanel = actDetail.mPanel.gameObject;

        if ( null == subPanel )
            return;

        // 提示
        UpdateJiTianFanLiTip(subID);

        // 累计天数
        UILabel leiJiChongZhi = subPanel.transform.FindChild(mJiTianFanLiDayLeiJiChongZhi).GetComponent<UILabel>();

        // Template cached per subID on first use, for the same reason as the multi-day label.
        if (!mJiTianFanLiZhiFlag.ContainsKey(subID))
            mJiTianFanLiZhiFlag.Add(subID, leiJiChongZhi.text);

        leiJiChongZhi.text = string.Format(mJiTianFanLiZhiFlag[subID], PlayState.mainPlayer.Attribute.timeDayPayActiveWithDay.ContainsKey(subID) ? PlayState.mainPlayer.Attribute.timeDayPayActiveWithDay[subID] : 0 );

        UITable tableUI = subPanel.transform.FindChild(mJiTianFanLiActivityTable).GetComponent<UITable>();
        tableUI.transform.parent.GetComponent<UIPanel>().depth = mTitleTableObj.transform.parent.GetComponent<UIPanel>().depth;

        List<JiTianFanLiAwardItem> items = null;
        if (mJiTiFanLiItems.ContainsKey(subID))
        {
            items = mJiTiFanLiItems[subID];
        }
        else
        {
            items = new List<JiTianFanLiAwardItem>();
            mJiTiFanLiItems.Add(subID, items);
        }

        // Old rows are destroyed before the shared list in mJiTiFanLiItems is cleared and
        // refilled.
        for (int i = 0; i < items.Count; i++)
        {
            items[i].Destory();
        }
        items.Clear();

        // Requires a mJiTianFanLiLimitAward entry for subID; the indexer throws otherwise.
        for (int i = 0; i < Singleton<ActivityPropertyMgr>.GetSingleton().mJiTianFanLiLimitAward[subID].Count; i++)
            items.Add(new JiTianFanLiAwardItem(tableUI, Singleton<ActivityPropertyMgr>.GetSingleton().mJiTianFanLiLimitAward[subID][i]));

        for (int i = 0; i < items.Count; i++)
            items[i].RefreshLingQuStatus();

        tableUI.Reposition();
    }
}

}
