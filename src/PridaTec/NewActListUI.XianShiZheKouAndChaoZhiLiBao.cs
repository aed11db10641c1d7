/*
 * Drives two activity panels of NewActListUI: a limited-time discount shop and a value-pack shop.
 * Each panel keeps the latest player purchase snapshot from the server. UpDateSysData swaps in a
 * new snapshot and compares it with the old one to pop a prize dialog for what was just bought.
 * UpDateUI then refreshes row labels and buttons from the stored snapshot, finding each row by a
 * child name equal to its item id, so row naming and lookup must stay in step. Discount purchases
 * go through ButtonOnClick, which checks personal and server-wide limits before opening the
 * purchase dialog with the largest allowed quantity.
 */
using System;
using System.Collections.Generic;
using PridaTec;
using UnityEngine;
using System.Security.Cryptography;
using PridaTec;
using NetProto;

namespace PridaTec 
{
    public partial class NewActListUI : BaseUI
    {
        //限时折扣
        private partial class XianShiZheKou
        {
            /// <summary>
            /// Tooltip press handler for hero rewards. The name of the pressed object's third
            /// ancestor is split on '*', and element 1 is taken as the hero config id. Pressing
            /// shows the hero name in its quality color at the mouse; releasing hides it.
            /// </summary>
            void ItemOnPress1(GameObject obj, bool state)
            {
                // The name needs at least two '*'-separated parts, or mStr[1] throws
                // IndexOutOfRangeException.
                string[] mStr = obj.transform.parent.parent.parent.name.Split('*');
                if (state)
                {
                    WuJiangPropertyCfg cfgTmp = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Convert.ToUInt32(mStr[1]));
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Show(CommonUtils.QualityTextColor(cfgTmp.strName, cfgTmp.mPinZhi), new Vector2(Input.mousePosition.x, Input.mousePosition.y), 0);
                }
                else
                {
                    Singleton<UIModulesManager>.GetSingleton().CommonTooltip.Hide();
                }
            }

            /// <summary>
            /// Same lookup as ItemOnPress1, but element 1 is passed as a string id straight to the
            /// goods tooltip.
            /// </summary>
            void ItemOnPress2(GameObject obj, bool state)
            {
                string[] mStr = obj.transform.parent.parent.parent.name.Split('*');
                if (state)
                {
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Show(mStr[1], new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }
                else
                {
                    Singleton<UIModulesManager>.GetSingleton().WuPingTooltip.Hide();
                }
            }

            /// <summary>
            /// Same pattern for currency rewards, using the currency tooltip.
            /// </summary>
            void ItemOnPress3(GameObject obj, bool state)
            {
                string[] mStr = obj.transform.parent.parent.parent.name.Split('*');
                if (state)
                {
                    Singleton<UIModulesManager>.GetSingleton().HuoBiTooltip.Show(mStr[1], new Vector2(Input.mousePosition.x, Input.mousePosition.y));
                }
                else
                {
                    Singleton<UIModulesManager>.GetSingleton().HuoBiTooltip.Hide();
                }
            }

            /// <summary>
            /// Item keys are '*'-separated: element 0 is the reward type, 1 the raw id and 2 the
            /// per-purchase count. For example, "2*1001*5" gives type 2, name "1001" and count 5.
            /// int.Parse throws on a non-numeric part.
            /// </summary>
            public int getType(string a)
            {
                return int.Parse(a.Split('*')[0]);
            }

            public string getOriName(string a)
            {
                return a.Split('*')[1];
            }

            public int getCount(string a)
            {
                return int.Parse(a.Split('*')[2]);
            }

            /// <summary>
            /// Replaces the stored snapshot and, for each item whose player_cnt rose, opens a prize
            /// dialog with the amount just bought. The old snapshot is dereferenced, so one must
            /// already be stored before the first call.
            /// </summary>
            public void UpDateSysData(MsgYYActTimeOffShopPlayerData RechargeData)
            {
                MsgYYActTimeOffShopPlayerData previousData = mRechargeData;
                mRechargeData = RechargeData;
                for (int i = 0; i < previousData.yy_act_timeoffshop.Count; i++)
                {
                    for (int j = 0; j < mRechargeData.yy_act_timeoffshop.Count; j++)
                    {
                        // Items are matched by key string. Only an increase counts, so an equal or
                        // lower count shows nothing.
                        if (previousData.yy_act_timeoffshop[i].item == mRechargeData.yy_act_timeoffshop[j].item && mRechargeData.yy_act_timeoffshop[j].player_cnt > previousData.yy_act_timeoffshop[i].player_cnt)
                        {
                            int type = getType(previousData.yy_act_timeoffshop[i].item);
                            string oriName = getOriName(previousData.yy_act_timeoffshop[i].item);
                            int count = getCount(previousData.yy_act_timeoffshop[i].item);

                            List<PrizeDialog.PrizeItemInfo> mPrizeInfo = new List<PrizeDialog.PrizeItemInfo>();
                            PrizeDialog.PrizeItemInfo prizeItem = new PrizeDialog.PrizeItemInfo();
                            // Type 1 is a hero, 2 is goods, and any other value is treated as
                            // currency.
                            if (type == 1)
                            {
                                prizeItem.mType = RewardLibrary.AnyItemType.WuJiang;
                            }
                            else if (type == 2)
                            {
                                prizeItem.mType = RewardLibrary.AnyItemType.Goods;
                            }
                            else
                            {
                                prizeItem.mType = RewardLibrary.AnyItemType.DaiBi;
                            }

                            // The amount is the per-purchase count times the purchases since the
                            // last snapshot: "2*1001*5" with player_cnt going from 1 to 3 gives 5
                            // * 2 = 10.
                            prizeItem.mNum = count * (mRechargeData.yy_act_timeoffshop[j].player_cnt - previousData.yy_act_timeoffshop[i].player_cnt);
                            prizeItem.mID = oriName;

                            mPrizeInfo.Add(prizeItem);
                            // Open is called inside the loop, so each changed item triggers its
                            // own call with a one-entry list.
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(mPrizeInfo);
                        }
                    }
                }
            }

            /// <summary>
            /// Condition-count updates are accepted and ignored.
            /// </summary>
            public void UpDateSysInfo(MsgYYActCondCnt info)
            {

            }

            /// <summary>
            /// Refreshes every configured row that has matching player data. The buy button is
            /// greyed and its collider disabled once the applicable limit is used up, and both
            /// counters are rewritten. Rows are found as the table child named after goodid.
            /// </summary>
            public void UpDateUI()
            {
                for (int i = 0; i < RewardEverydayInfo.Count; i++)
                {
                    for (int j = 0; j < mRechargeData.yy_act_timeoffshop.Count; j++)
                    {
                        if (RewardEverydayInfo[i].goodid == mRechargeData.yy_act_timeoffshop[j].item)
                        {
                            int playerlimit = RewardEverydayInfo[i].playerLimit;
                            int globaLimit = RewardEverydayInfo[i].globalLimit;

                            // The four cases are mutually exclusive on which limits are positive;
                            // a limit of zero or less does not apply. Personal-only case: the
                            // button turns off when player_cnt reaches playerLimit, e.g. limit 3
                            // with 3 bought leaves 0.
                            if (RewardEverydayInfo[i].playerLimit > 0 && RewardEverydayInfo[i].globalLimit <= 0)
                            {
                                if ((playerlimit - mRechargeData.yy_act_timeoffshop[j].player_cnt) <= 0)
                                {
                                    CommonUtils.BrightGreyIcon(mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<UISprite>(), false);
                                    mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<BoxCollider>().enabled = false;
                                }
                                else
                                {
                                    CommonUtils.BrightGreyIcon(mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<UISprite>(), true);
                                    mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<BoxCollider>().enabled = true;
                                }
                            }

                            // Server-wide-only case: compares global_cnt with globalLimit the same
                            // way.
                            if (RewardEverydayInfo[i].playerLimit <= 0 && RewardEverydayInfo[i].globalLimit > 0)
                            {
                                if ((globaLimit - mRechargeData.yy_act_timeoffshop[j].global_cnt) <= 0)
                                {
                                    CommonUtils.BrightGreyIcon(mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<UISprite>(), false);
                                    mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<BoxCollider>().enabled = false;
                                }
                                else
                                {
                                    CommonUtils.BrightGreyIcon(mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<UISprite>(), true);
                                    mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<BoxCollider>().enabled = true;
                                }
                            }

                            // Both limits set: either one being used up disables the button.
                            if (RewardEverydayInfo[i].playerLimit > 0 && RewardEverydayInfo[i].globalLimit > 0)
                            {
                                if ((globaLimit - mRechargeData.yy_act_timeoffshop[j].global_cnt) <= 0 || (playerlimit - mRechargeData.yy_act_timeoffshop[j].player_cnt) <= 0)
                                {
                                    CommonUtils.BrightGreyIcon(mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<UISprite>(), false);
                                    mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<BoxCollider>().enabled = false;
                                }
                                else
                                {
                                    CommonUtils.BrightGreyIcon(mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<UISprite>(), true);
                                    mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<BoxCollider>().enabled = true;
                                }
                            }

                            // No limits: the button is always enabled.
                            if (RewardEverydayInfo[i].globalLimit <= 0 && RewardEverydayInfo[i].playerLimit <= 0)
                            {
                                CommonUtils.BrightGreyIcon(mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<UISprite>(), true);
                                mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGouMai).GetComponent<BoxCollider>().enabled = true;
                            }

                            // The server-wide label shows globalLimit minus global_cnt. The
                            // personal label shows remaining/limit, e.g. "1[-]/3[-]" for limit 3
                            // with 2 bought; "[-]" is the NGUI tag that closes a color.
                            mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mQuanFuCount).GetComponent<UILabel>().text = ((RewardEverydayInfo[i].globalLimit - mRechargeData.yy_act_timeoffshop[j].global_cnt)).ToString();
                            mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].goodid.ToString()).transform.FindChild(mGeRenCount).GetComponent<UILabel>().text = string.Format("{0}[-]/{1}[-]", (RewardEverydayInfo[i].playerLimit - mRechargeData.yy_act_timeoffshop[j].player_cnt), RewardEverydayInfo[i].playerLimit);
                        }
                    }
                }
            }

            /// <summary>
            /// Buy-button handler. The button's grandparent is the row, named after goodid, so the
            /// row name identifies the item. It picks the same limit case as UpDateUI, then either
            /// posts a short prompt or opens the purchase dialog with the largest quantity still
            /// allowed, the price and the activity id.
            /// </summary>
            void ButtonOnClick(GameObject go)
            {
                string id = go.transform.parent.parent.name;
                for (int i = 0; i < RewardEverydayInfo.Count; i++)
                {
                    if (id == RewardEverydayInfo[i].goodid)
                    {
                        int playerlimit = RewardEverydayInfo[i].playerLimit;
                        int globaLimit = RewardEverydayInfo[i].globalLimit;

                        // Each case needs a stored snapshot with at least one entry; otherwise the
                        // click does nothing.
                        if (RewardEverydayInfo[i].playerLimit > 0 && RewardEverydayInfo[i].globalLimit <= 0 && mRechargeData != null && mRechargeData.yy_act_timeoffshop.Count > 0)
                        {
                            // Player data for this item is looked up by key; limit minus count
                            // gives the quantity still allowed.
                            MsgYYActTimeOffShopData mData = mRechargeData.yy_act_timeoffshop.Find(x => x.item == id);
                            // When the personal limit is used up, prompt string 100799 is posted
                            // instead of opening the dialog.
                            if ((playerlimit - mData.player_cnt) <= 0)
                            {
                                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                eve.AddParam("MSG", StrTable.getStr(100799, "Code.txt"));
                                Singleton<EventManager>.GetSingleton().PostEvent(eve);
                            }
                            else
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MeiRiZheKouGouMaiUI>().Open(mData.item, (playerlimit - mData.player_cnt), RewardEverydayInfo[i].price, YYActInfo.actid);
                            }
                        }

                        if (RewardEverydayInfo[i].globalLimit > 0 && RewardEverydayInfo[i].playerLimit <= 0 && mRechargeData != null && mRechargeData.yy_act_timeoffshop.Count > 0)
                        {
                            MsgYYActTimeOffShopData mData = mRechargeData.yy_act_timeoffshop.Find(x => x.item == id);
                            // When server-wide stock is used up, prompt 100800 is posted.
                            if ((globaLimit - mData.global_cnt) <= 0)
                            {
                                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                eve.AddParam("MSG", StrTable.getStr(100800, "Code.txt"));
                                Singleton<EventManager>.GetSingleton().PostEvent(eve);
                            }
                            else
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MeiRiZheKouGouMaiUI>().Open(mData.item, (globaLimit - mData.global_cnt), RewardEverydayInfo[i].price, YYActInfo.actid);
                            }
                        }

                        if (RewardEverydayInfo[i].globalLimit > 0 && RewardEverydayInfo[i].playerLimit > 0 && mRechargeData != null && mRechargeData.yy_act_timeoffshop.Count > 0)
                        {
                            MsgYYActTimeOffShopData mData = mRechargeData.yy_act_timeoffshop.Find(x => x.item == id);
                            // With both limits, the personal limit is checked first. When it is
                            // used up, the message depends on global_cnt: 100801 when it is zero
                            // or less, otherwise 100799.
                            if ((playerlimit - mData.player_cnt) <= 0)
                            {
                                if (mData.global_cnt <= 0)
                                {
                                    Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                    eve.AddParam("MSG", StrTable.getStr(100801, "Code.txt"));
                                    Singleton<EventManager>.GetSingleton().PostEvent(eve);
                                }
                                else
                                {
                                    Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                    eve.AddParam("MSG", StrTable.getStr(100799, "Code.txt"));
                                    Singleton<EventManager>.GetSingleton().PostEvent(eve);
                                }
                            }
                            else if ((globaLimit - mData.global_cnt) <= 0)
                            {
                                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                eve.AddParam("MSG", StrTable.getStr(100801, "Code.txt"));
                                Singleton<EventManager>.GetSingleton().PostEvent(eve);
                            }
                            else
                            {
                                // The quantity is the smaller remainder. Personal limit 5 with 2
                                // bought leaves 3; server limit 10 with 8 bought leaves 2; the
                                // dialog opens with 2.
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MeiRiZheKouGouMaiUI>().Open(mData.item, (playerlimit - mData.player_cnt) < (globaLimit - mData.global_cnt) ? (playerlimit - mData.player_cnt) : (globaLimit - mData.global_cnt), RewardEverydayInfo[i].price, YYActInfo.actid);
                            }
                        }

                        if (RewardEverydayInfo[i].globalLimit <= 0 && RewardEverydayInfo[i].playerLimit <= 0 && mRechargeData != null && mRechargeData.yy_act_timeoffshop.Count > 0)
                        {
                            MsgYYActTimeOffShopData mData = mRechargeData.yy_act_timeoffshop.Find(x => x.item == id);
                            // With no limits, the quantity cap is passed as 100.
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MeiRiZheKouGouMaiUI>().Open(mData.item, 100, RewardEverydayInfo[i].price, YYActInfo.actid);
                        }
                    }
                }
            }


            /// <summary>
            /// Turns award configs into prize entries, mapping type 1 to hero, 2 to goods and any
            /// other value to currency. All entries go into one prize dialog; an empty list still
            /// opens the dialog with no entries.
            /// </summary>
            public void GetRewardSuccess(List<MsgActGoodsCfg> ActGoods)
            {
                List<PrizeDialog.PrizeItemInfo> mPrizeInfo = new List<PrizeDialog.PrizeItemInfo>();
                for (int i = 0; i < ActGoods.Count; i++)
                {
                    MsgActGoodsCfg goodsCfg = ActGoods[i];
                    PrizeDialog.PrizeItemInfo prizeItem = new PrizeDialog.PrizeItemInfo();
                    if (goodsCfg.type == 1)
                    {
                        prizeItem.mType = RewardLibrary.AnyItemType.WuJiang;
                    }
                    else if (goodsCfg.type == 2)
                    {
                        prizeItem.mType = RewardLibrary.AnyItemType.Goods;
                    }
                    else
                    {
                        prizeItem.mType = RewardLibrary.AnyItemType.DaiBi;
                    }

                    prizeItem.mNum = goodsCfg.count;
                    prizeItem.mID = goodsCfg.name;
                    mPrizeInfo.Add(prizeItem);
                }
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(mPrizeInfo);
            }

            public void UpDate()
            {
                // Remaining time is the activity end minus now. Only days, hours and minutes are
                // formatted into string 100796, so seconds are dropped.
                TimeSpan dt = Singleton<ActivityManager>.GetSingleton().GetActivityEndTime(YYActInfo) - CommonUtils.TimeNow;
                CommonUtils.GetComponent<UILabel>(NodePerNode, mActTime).text = string.Format(StrTable.getStr(100796, "Code.txt"), dt.Days, dt.Hours, dt.Minutes);
            }
        }

        private partial class ChaoZhiLiBao
        {
            /// <summary>
            /// Owning UI, passed on to item icons and to the button binder.
            /// </summary>
            BaseUI mBaseUI;
            /// <summary>
            /// Activity config; its is_daily flag controls the daily marker.
            /// </summary>
            MsgYYActCfg YYActInfo;
            MsgYYActBuyGoodsCfg mActInfo;
            public string desc;
            /// <summary>
            /// Latest purchase-times snapshot; UpDateSysData swaps it and compares the new one
            /// against the old.
            /// </summary>
            MsgYYActBuyGoodsPlayerData mRechargeData;

            GameObject NodePerNode;
            YYACTChaoZhiLiBao mMsgContinueActCfg;
            UITable mUITable;

            /// <summary>
            /// Sub-module name used to create the panel node.
            /// </summary>
            private string mName = "ChaoZhiLiBao";

            /// <summary>
            /// The first three paths are relative to the panel node and the rest to each row. They
            /// must match the prefab hierarchy, or FindChild returns null.
            /// </summary>
            private string mActTime = "Top/Time";
            private string mIsDaily = "Top/Time/Daily";
            private string mTable = "ScrollView/Table";
            private string mItem = "ChaoZhiLiBaoItem";
            private string mGetGoods = "GetGoods";
            private string mChargeNum = "ChangeNum";
            private string mGouMai = "Btn";
            private string mJiaGe = "Btn/Number";
            private string isRmb = "Btn/Rmb";
            private string isHongZuan = "Btn/HongZuan";
            private string isLanZuan = "Btn/LanZuan";

            /// <summary>
            /// Working copy of the configured packs in config order; row i and entry i describe the
            /// same pack.
            /// </summary>
            private List<MsgYYActBuyGoodsCfg.MsgYYActBuyGoodsCfgItem> RewardEverydayInfo = new List<MsgYYActBuyGoodsCfg.MsgYYActBuyGoodsCfgItem>();

            /// <summary>
            /// Builds the panel: replaces any existing "Node" child of the owner with a fresh
            /// sub-module, then copies the pack list. It instantiates one row per pack and fills in
            /// its awards, remaining count, price, currency icon and buy button. cfg must be a
            /// YYACTChaoZhiLiBao, since its fields are read right away.
            /// </summary>
            public ChaoZhiLiBao(BaseUI BaseUI, YYActBase cfg)
            {
                mBaseUI = BaseUI;
                mMsgContinueActCfg = cfg as YYACTChaoZhiLiBao;
                YYActInfo = mMsgContinueActCfg.ActCfg;
                mActInfo = YYActInfo.yy_act_buy_goods;
                // The old node is destroyed immediately, so the new sub-module is the only "Node"
                // child from this point on.
                if (CommonUtils.GetGameObject(BaseUI.mUI2DBase, "Node") != null)
                {
                    UnityEngine.Object.DestroyImmediate(CommonUtils.GetGameObject(BaseUI.mUI2DBase, "Node"));
                }

                NodePerNode = BaseUI.mUI2DBase.AddSubModule(mName, "Node", null, true);
                NodePerNode.transform.localPosition = new Vector3(0, 0, 0);

                mRechargeData = mMsgContinueActCfg.mMsgYYActBuyGoodsPlayerData;
                RewardEverydayInfo.Clear();
                RewardEverydayInfo.AddRange(mActInfo.cfg_item_list);
                // The daily marker is shown only for daily activities.
                if (YYActInfo.is_daily)
                {
                    CommonUtils.GetGameObject(NodePerNode, mIsDaily).SetActive(true);
                }
                else
                {
                    CommonUtils.GetGameObject(NodePerNode, mIsDaily).SetActive(false);
                }
                mUITable = CommonUtils.GetGameObject(NodePerNode, mTable).GetComponent<UITable>();
                mUITable.padding.x = 5f;
                // The row prefab is loaded once and cloned for each pack.
                GameObject RefPerNode = ResourceControl.ResourceManager.loadImmediateCareLocal(mItem, typeof(GameObject), ResourceControl.ResourceType.PREFAB, "Resources", ResourceControl.AssetBundleFileExistLevel.Level1).Asset as GameObject;
                for (int i = 0; i < RewardEverydayInfo.Count; i++)
                {
                    GameObject row = NGUITools.AddChild(mUITable.gameObject, RefPerNode);
                    // Each row is named by pack id so UpDateUI can find it with FindChild.
                    row.name = RewardEverydayInfo[i].id.ToString();
                    List<MsgActGoodsCfg> ActGoods = RewardEverydayInfo[i].award_list;
                    for (int j = 0; j < ActGoods.Count; j++)
                    {
                        // Award slots are premade children named "0", "1" and so on under
                        // GetGoods, and slot j is enabled for award j. If a pack has more awards
                        // than slots, FindChild returns null for the extra one.
                        GameObject Icon = row.transform.FindChild(mGetGoods + "/" + j).gameObject;
                        Icon.SetActive(true);
                        AnyItemInfo info = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo() as AnyItemInfo;
                        info.FillData((RewardLibrary.AnyItemType)ActGoods[j].type, ActGoods[j].name, ActGoods[j].count);
                        info.mDefaultOnPressEnable = true;
                        new AnyItemUI(mBaseUI, Icon, info);
                    }

                    // Times bought: the last entry with this pack id wins, and the count stays 0
                    // when there is none.
                    int mCount = 0;
                    for (int j = 0; j < mRechargeData.times_list.Count; j++)
                    {
                        if (mRechargeData.times_list[j].id == RewardEverydayInfo[i].id)
                        {
                            mCount = (int)mRechargeData.times_list[j].times;
                        }
                    }

                    // The label shows remaining/limit: green ([00ff00ff]) while purchases remain
                    // and red ([ff0000ff]) otherwise. Limit 3 with 1 bought shows green "2/3".
                    if (RewardEverydayInfo[i].buy_times_limits - mCount > 0)
                    {
                        row.transform.FindChild(mChargeNum).GetComponent<UILabel>().text = "[00ff" + "00ff" + "]" + ((RewardEverydayInfo[i].buy_times_limits - mCount)) + "/" + (RewardEverydayInfo[i].buy_times_limits).ToString();
                    }
                    else
                    {
                        row.transform.FindChild(mChargeNum).GetComponent<UILabel>().text = "[ff00" + "00ff" + "]" + ((RewardEverydayInfo[i].buy_times_limits - mCount)) + "/" + (RewardEverydayInfo[i].buy_times_limits).ToString();
                    }

                    row.transform.FindChild(mJiaGe).GetComponent<UILabel>().text = RewardEverydayInfo[i].cost_money.ToString();

                    // One currency icon is shown for each of the three listed money types; any
                    // other type leaves the prefab's icons as they are.
                    if (RewardEverydayInfo[i].cost_money_type == MsgYYActBuyGoodsCfg.E_YYActBuyGoodsCostMoneyType.E_CMT_RMB)
                    {
                        row.transform.FindChild(isRmb).gameObject.SetActive(true);
                        row.transform.FindChild(isHongZuan).gameObject.SetActive(false);
                        row.transform.FindChild(isLanZuan).gameObject.SetActive(false);
                    }

                    if (RewardEverydayInfo[i].cost_money_type == MsgYYActBuyGoodsCfg.E_YYActBuyGoodsCostMoneyType.E_CMT_RED)
                    {
                        row.transform.FindChild(isRmb).gameObject.SetActive(false);
                        row.transform.FindChild(isHongZuan).gameObject.SetActive(true);
                        row.transform.FindChild(isLanZuan).gameObject.SetActive(false);
                    }

                    if (RewardEverydayInfo[i].cost_money_type == MsgYYActBuyGoodsCfg.E_YYActBuyGoodsCostMoneyType.E_CMT_BLUE)
                    {
                        row.transform.FindChild(isRmb).gameObject.SetActive(false);
                        row.transform.FindChild(isHongZuan).gameObject.SetActive(false);
                        row.transform.FindChild(isLanZuan).gameObject.SetActive(true);
                    }

                    // Clicks on the buy button go through the delay manager to ButtonOnClick.
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, row.transform.FindChild(mGouMai).gameObject, UIButtonDelayMgr.DelayStyle.CLICK, new UIEventListener.VoidDelegate[] { ButtonOnClick }, null, null, false);
                }
            }

            /// <summary>
            /// Swaps in the new snapshot and, for each pack whose times went up, shows its award
            /// list once through GetRewardSuccess, whatever the size of the increase: going from 1
            /// to 3 shows the list once. A previous snapshot must already be stored.
            /// </summary>
            public void UpDateSysData(MsgYYActBuyGoodsPlayerData RechargeData)
            {
                MsgYYActBuyGoodsPlayerData previousData = mRechargeData;
                mRechargeData = RechargeData;
                for (int i = 0; i < RewardEverydayInfo.Count; i++)
                {
                    int earlyCount = 0;
                    for (int j = 0; j < previousData.times_list.Count; j++)
                    {
                        if (previousData.times_list[j].id == RewardEverydayInfo[i].id)
                        {
                            earlyCount = (int)previousData.times_list[j].times;
                        }
                    }

                    int afterCount = 0;
                    for (int j = 0; j < mRechargeData.times_list.Count; j++)
                    {
                        if (mRechargeData.times_list[j].id == RewardEverydayInfo[i].id)
                        {
                            afterCount = (int)mRechargeData.times_list[j].times;
                        }
                    }

                    if (afterCount - earlyCount > 0)
                    {
                        GetRewardSuccess(RewardEverydayInfo[i].award_list);
                    }
                }
            }

            /// <summary>
            /// Condition-count updates are accepted and ignored.
            /// </summary>
            public void UpDateSysInfo(MsgYYActCondCnt info)
            {

            }

            /// <summary>
            /// Rewrites each row's remaining counter from the stored snapshot; button state is not
            /// touched here. Unlike the constructor, it adds up all entries with the pack id, so
            /// entries of 1 and 2 for one id give 3 bought.
            /// </summary>
            public void UpDateUI()
            {
                for (int i = 0; i < RewardEverydayInfo.Count; i++)
                {
                    int mCount = 0;
                    for (int j = 0; j < mRechargeData.times_list.Count; j++)
                    {
                        if (mRechargeData.times_list[j].id == RewardEverydayInfo[i].id)
                        {
                            mCount += (int)mRechargeData.times_list[j].times;
                        }
                    }

                    if (RewardEverydayInfo[i].buy_times_limits - mCount > 0)
                    {
                        mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].id.ToString()).transform.FindChild(mChargeNum).GetComponent<UILabel>().text = "[00ff" + "00ff" + "]" + (RewardEverydayInfo[i].buy_times_limits - mCount).ToString() + "/" + (RewardEverydayInfo[i].buy_times_limits).ToString();
                    }
                    else
                    {
                        mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].id.ToString()).transform.FindChild(mChargeNum).GetComponent<UILabel>().text = "[ff00" + "00ff" + "]" + (RewardEverydayInfo[i].buy_times_limits - mCount).ToString() + "/" + (RewardEverydayInfo[i].buy_times_limits).ToString();
                    }
                }
            }
        }
    }
}
