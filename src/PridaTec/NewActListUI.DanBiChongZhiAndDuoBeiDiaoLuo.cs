/*
 * Builds and refreshes three activity panels that NewActListUI nests as private classes,
 * DanBiChongZhi, DuoBeiDiaoLuo and XianShiZheKou. Each constructor casts the passed YYActBase to
 * its own config type, destroys any child named Node under BaseUI.mUI2DBase, loads its prefab in
 * that slot, and shows the countdown label only when the activity's endtime is non-empty.
 * DanBiChongZhi creates one row per tier and gives each button a state based on the player's
 * finish list. A click on a claimable tier sends a request to the server. When new player data
 * arrives, UpDateSysData opens the prize dialog for the newly claimed tier and UpDateUI restyles
 * the buttons. DuoBeiDiaoLuo only shows a description and a button that opens the level screen,
 * and XianShiZheKou fills one shop row per cell with icon, limits, prices and discount, while each
 * panel's UpDate rewrites the remaining-time text.
 */
using UnityEngine;
using System.Collections.Generic;
using ResourceControl;
using NetProto;
using global::System;
using static PridaTec.RewardLibrary;

namespace PridaTec
{ 
    public partial class NewActListUI:BaseUI
    {
        //连续单笔充值
        private partial class DanBiChongZhi
        {
            //界面的显示状态
            private enum gettype
            {
                /// <summary>
                /// Chosen when the player's finish list has no entry with the tier's id; a click in
                /// this state opens the VIP module.
                /// </summary>
                none,               //未达成
                /// <summary>
                /// Chosen when a finish entry with the tier's id has is_get set; a click only shows
                /// a short prompt.
                /// </summary>
                lingguole,          //已领取
                /// <summary>
                /// Chosen when a finish entry with the tier's id exists but is_get is false; this
                /// is the only state whose click sends a claim message.
                /// </summary>
                kelengqu,           //可领取
            }

            //预设的名字
            private string mName = "MeiRiChongZhi";
            //子节点的名字
            //活动到期时间
            private string mActTime = "Top/Time";
            /// <summary>
            /// Path under the loaded prefab to the UITable that holds one row per tier; UpDateUI
            /// later finds rows under this table by their id-named GameObjects.
            /// </summary>
            private string mTable = "ScrollView/Table";
            /// <summary>
            /// Row prefab, loaded once and instantiated once per tier.
            /// </summary>
            private string mItem = "MeiRiChongZhiItem";
            /// <summary>
            /// Reward icon prefab, instantiated once per reward inside each row's own nested table.
            /// </summary>
            private string mJiangLiItem = "RewardGoodsItem";

            /// <summary>
            /// Sorted copy of the tier list; row order and every lookup by tier id in UpDateSysData
            /// and UpDateUI go through this list, not the config list.
            /// </summary>
            private List<MsgYYActCondCfgItem> RewardEverydayInfo = new List<MsgYYActCondCfgItem>();
            /// <summary>
            /// Builds the whole panel in one pass: reads config and player data from cfg, loads the
            /// prefab, sorts tiers, then for each tier creates a row with its button state, picture
            /// and reward icons. cfg must be a YYACTDanBiChongZhi, because the result of the as
            /// cast is dereferenced right away and any other type gives null there.
            /// </summary>
            public DanBiChongZhi(BaseUI BaseUI, YYActBase cfg)
            {
                mBaseUI = BaseUI;
                mMsgContinueActCfg = cfg as YYACTDanBiChongZhi;
                YYActInfo = mMsgContinueActCfg.ActCfg;
                mActInfo = YYActInfo.yy_act_cond_cfg;
                //gameObject 加载预设
                if (CommonUtils.GetGameObject(BaseUI.mUI2DBase, "Node") != null)
                {
                    // DestroyImmediate is used rather than Destroy because Destroy waits until the
                    // end of the frame, and the old Node would still be present when the new sub
                    // module with the same name is added below.
                    UnityEngine.GameObject.DestroyImmediate(CommonUtils.GetGameObject(BaseUI.mUI2DBase, "Node"));
                }
                // The new prefab instance is named Node and kept in NodePerNode; every later child
                // lookup in this class starts from it.
                NodePerNode = BaseUI.mUI2DBase.AddSubModule(mName, "Node", null, true);
                // Reset to the parent's origin so the panel sits where its parent is.
                NodePerNode.transform.localPosition= new Vector3(0, 0, 0);
                //玩家的操作数据
                mRechargeData = mMsgContinueActCfg.mMsgYYActDanBiZhongZhiData;

                //排序
                RewardEverydayInfo.Clear();
                // AddRange copies only the list, so the Sort below reorders this list and leaves
                // cfg_item_list in its config order.
                RewardEverydayInfo.AddRange(mActInfo.cfg_item_list);
                // Comparison sorts by target_type in descending order: tiers with target_type 3,
                // 1, 2 come out as 3, 2, 1. Ties return 0 and List.Sort is not stable, so tiers
                // with equal target_type may appear in any order.
                RewardEverydayInfo.Sort(delegate(MsgYYActCondCfgItem a, MsgYYActCondCfgItem b)
                    {
                       if (a.target_type > b.target_type)
                           return -1;
                       else if (a.target_type < b.target_type)
                           return 1;
                       else 
                           return 0;
                    });

                //设置结束时间
                if (YYActInfo.endtime == "")
                {
                    // An empty endtime hides the countdown, and UpDate skips writing the label in
                    // the same case, so the two checks must stay in step.
                    CommonUtils.GetGameObject(NodePerNode, mActTime).SetActive(false);
                }
                else
                {
                    // Any non-empty endtime shows the label; its text is only filled by UpDate.
                    CommonUtils.GetGameObject(NodePerNode, mActTime).SetActive(true);
                }
                //属性的收集
                mUITable = CommonUtils.GetGameObject(NodePerNode, mTable).GetComponent<UITable>();
                // Horizontal padding between rows in the tier table.
                mUITable.padding.x = 5;
                //加载资源(子)
                GameObject ZiItem = ResourceManager.loadImmediateCareLocal(mItem, typeof(UnityEngine.GameObject), ResourceType.PREFAB, "Resources", AssetBundleFileExistLevel.Level1).Asset as GameObject;
                GameObject ZiItemJiangLi = ResourceManager.loadImmediateCareLocal(mJiangLiItem, typeof(UnityEngine.GameObject), ResourceType.PREFAB, "Resources", AssetBundleFileExistLevel.Level1).Asset as GameObject;
                for (int i = 0; i < RewardEverydayInfo.Count; i++)
                {
                    // The row is named after the tier id (next lines): ButtonOnClick parses its
                    // button's parent name back into the id, and UpDateUI finds the row with
                    // FindChild on that id string, so the name must stay the plain id.
                    GameObject go=NGUITools.AddChild(mUITable.gameObject, ZiItem);
                    //和表的id对应名字
                    go.name = RewardEverydayInfo[i].id.ToString();

                    // Description and target value come straight from the tier config;
                    // target_param is shown as its plain number.
                    go.transform.FindChild("MiaoSu").GetComponent<UILabel>().text = RewardEverydayInfo[i].target_name;
                    go.transform.FindChild("Number").GetComponent<UILabel>().text = RewardEverydayInfo[i].target_param.ToString();
                    // The state starts as none and is changed only by a matching finish entry
                    // below.
                    gettype Get = gettype.none;
                    //表值和已经进行的值相等
                    if (mRechargeData != null && mRechargeData.finish_data_list.Count > 0)
                    {
                        // Every entry is scanned with no break, so if several finish entries share
                        // the tier id, the last one decides the state.
                        for (int j = 0; j < mRechargeData.finish_data_list.Count; j++)
                        {
                            if (RewardEverydayInfo[i].id == mRechargeData.finish_data_list[j].id)
                            {
                                if (mRechargeData.finish_data_list[j].is_get)
                                {
                                    Get = gettype.lingguole;
                                }
                                else
                                {
                                    Get = gettype.kelengqu;
                                }
                            }
                        }
                    }
                    //未达成
                    if (Get == gettype.none)
                    {
                        // Each of the three states sets its own atlas, sprite and label string;
                        // UpDateUI and ButtonOnClick derive the same state in the same way, so any
                        // change to the rules must be made in all three places.
                        CommonUtils.SetIcon(go.transform.FindChild("AnNiu").GetComponent<UISprite>(), "JiChuTuBiao", "TY_anniu02");
                        go.transform.FindChild("AnNiu/Label").GetComponent<UILabel>().text = StrTable.getStr(100361);
                    } 
                    //已领取
                    if (Get == gettype.lingguole)
                    {
                        CommonUtils.SetIcon(go.transform.FindChild("AnNiu").GetComponent<UISprite>(), "JiChuTuBiao5", "RW_yiwancheng");
                        go.transform.FindChild("AnNiu/Label").GetComponent<UILabel>().text = StrTable.getStr(100243);
                    }
                    //可领取
                    if (Get == gettype.kelengqu)
                    {
                        CommonUtils.SetIcon(go.transform.FindChild("AnNiu").GetComponent<UISprite>(), "JiChuTuBiao", "TY_anniu01");
                        go.transform.FindChild("AnNiu/Label").GetComponent<UILabel>().text = StrTable.getStr(100242);
                    }
                    // Binds the row's button to ButtonOnClick with the default click delay; the
                    // handler gets the button object, whose parent is the row.
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, go.transform.FindChild("AnNiu").gameObject, UIButtonDelay.EventDelayTime.DefaultTime, new UIEventListener.VoidDelegate[] { ButtonOnClick }, null, null, false);

                    //image
                    if (RewardEverydayInfo[i].id == 1)
                    {
                        // Only tier ids 1, 2 and 3 get a picture, each with a main and an alpha
                        // texture; any other id keeps whatever texture the row prefab already has.
                        CommonUtils.SetUIMainTexture(go.transform.FindChild("Texture").GetComponent<UITexture>(), "CZ_06");
                        CommonUtils.SetUIAlphaTexture(go.transform.FindChild("Texture").GetComponent<UITexture>(), "CZ_06_Alpha");
                    }
                    if (RewardEverydayInfo[i].id == 2)
                    {
                        CommonUtils.SetUIMainTexture(go.transform.FindChild("Texture").GetComponent<UITexture>(), "CZ_05");
                        CommonUtils.SetUIAlphaTexture(go.transform.FindChild("Texture").GetComponent<UITexture>(), "CZ_05_Alpha");
                    }
                    if (RewardEverydayInfo[i].id == 3)
                    {
                        CommonUtils.SetUIMainTexture(go.transform.FindChild("Texture").GetComponent<UITexture>(), "CZ_04");
                        CommonUtils.SetUIAlphaTexture(go.transform.FindChild("Texture").GetComponent<UITexture>(), "CZ_04_Alpha");
                     }

                    //Reward
                   List<MsgActGoodsCfg> Reward = new List<MsgActGoodsCfg>();
                   // Only the first entry of award_list_2 is shown; a tier with an empty
                   // award_list_2 gets no reward icons, and UpDateSysData applies the same rule
                   // when it fills the prize dialog.
                   if (RewardEverydayInfo[i].award_list_2.Count > 0)
                    {
                        Reward.AddRange(RewardEverydayInfo[i].award_list_2[0].award_list);
                    }

                   // Each row has its own nested scroll view and table for reward icons, separate
                   // from the tier table.
                   UITable mUITable2 = go.transform.FindChild("ScrollViewList/Table").GetComponent<UITable>();
                   for (int k = 0; k < Reward.Count; k++)
                     {
                         GameObject rewardIcon = NGUITools.AddChild(mUITable2.gameObject, ZiItemJiangLi);
                         MsgActGoodsCfg ActGoodsCfgItems = Reward[k];
                         // Reward icons are drawn at 90 percent of the prefab's size.
                         rewardIcon.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
                         // UIDragScrollView forwards drags on the icon to the UIScrollView on the
                         // table's parent, so the row's reward list can still be scrolled while
                         // the drag starts on an icon.
                         rewardIcon.AddComponent<UIDragScrollView>().scrollView = mUITable2.transform.parent.GetComponent<UIScrollView>();
                         AnyItemInfo mAnyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                         // Reward type 1 maps to WuJiang and 2 to Goods; every other value,
                         // including 0, falls through to DaiBi. GetRewardSuccess uses the same
                         // mapping.
                         if (ActGoodsCfgItems.type == 1)
                             mAnyItemInfo.FillData(AnyItemType.WuJiang, ActGoodsCfgItems.name, ActGoodsCfgItems.count);
                         else if (ActGoodsCfgItems.type == 2)
                             mAnyItemInfo.FillData(AnyItemType.Goods, ActGoodsCfgItems.name, ActGoodsCfgItems.count);
                         else
                             mAnyItemInfo.FillData(AnyItemType.DaiBi,ActGoodsCfgItems.name, ActGoodsCfgItems.count);

                        //设置为空不显示数量
                        mAnyItemInfo.mName=null;

                         // AnyItemUI draws mAnyItemInfo into rewardIcon; the count was cleared
                         // through mName just above.
                         AnyItemUI mAnyItemUI = new AnyItemUI(mBaseUI, rewardIcon, mAnyItemInfo);
                     }
                }

            }

            //刷新数据后调用
            public void UpDateSysData(MsgYYActCondPlayerData RechargeData)
            {
                // The previous data is held so it can be compared with the incoming data; this
                // method must run before the old snapshot is lost, and a null old snapshot is
                // treated as having no entries.
                MsgYYActCondPlayerData previousData = mRechargeData;
                // From here on, the rest of the class sees the new data.
                mRechargeData = RechargeData;
                //取出新领取的值
                int newlyClaimedId=0;
                // Old and new entries are paired by index, so the new list must hold at least as
                // many entries as the old one, in the same order. If several entries flip, the
                // last one's id wins. Example: old is_get false, false, true and new true, true,
                // true give the id of the entry at index 1.
                for (int i = 0; previousData != null && i < previousData.finish_data_list.Count; i++)
                {
                    if (mRechargeData.finish_data_list[i].is_get == true&&previousData.finish_data_list[i].is_get==false)
                    {
                        newlyClaimedId = mRechargeData.finish_data_list[i].id;
                    }
                }
                //判断是否领取     
                //如果领取就发发奖励
                List<MsgActGoodsCfg> ActGoods = new List<MsgActGoodsCfg>();
                // Finds the tier whose id matches the newly claimed one in the sorted list.
                for (int i = 0; i < RewardEverydayInfo.Count; i++)
                {
                    // newlyClaimedId stays 0 when nothing changed, so no reward dialog opens unless
                    // some tier has an id of 0.
                    if (newlyClaimedId == RewardEverydayInfo[i].id)
                    {
                        if (RewardEverydayInfo[i].award_list_2.Count > 0)
                        {
                            // ActGoods is created once outside the loop, so each GetRewardSuccess
                            // call gets every item gathered so far in this call.
                            ActGoods.AddRange(RewardEverydayInfo[i].award_list_2[0].award_list);
                            GetRewardSuccess(ActGoods);
                        }

                    }
                }

            }

            //刷新信息后
            public void UpDateSysInfo(MsgYYActCondCnt info)
            {
            }

            //刷新数据
            public void UpDateUI()
            {
                // Repeats the constructor's state rule for each tier, but restyles existing rows
                // found by id under mUITable instead of creating them. Pictures and rewards are
                // left alone. Call it after mRechargeData has been replaced, for example after
                // UpDateSysData.
                for (int i = 0; i < RewardEverydayInfo.Count; i++)
                {
                    gettype Get = gettype.none;
                    //表值和已经进行的值相等
                    if (mRechargeData != null && mRechargeData.finish_data_list.Count > 0)
                    {
                        for (int j = 0; j < mRechargeData.finish_data_list.Count; j++)
                        {
                            if (RewardEverydayInfo[i].id == mRechargeData.finish_data_list[j].id)
                            {
                                if (mRechargeData.finish_data_list[j].is_get)
                                {
                                    Get = gettype.lingguole;
                                }
                                else
                                {
                                    Get = gettype.kelengqu;
                                }
                            }
                        }
                    }
                    //未达成
                    if (Get == gettype.none)
                    {
                        // FindChild with the tier id string returns the row created in the
                        // constructor; a row renamed or removed since then would no longer be
                        // found.
                        CommonUtils.SetIcon(mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].id.ToString()).transform.FindChild("AnNiu").GetComponent<UISprite>(), "JiChuTuBiao", "TY_anniu02");
                        mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].id.ToString()).transform.FindChild("AnNiu/Label").GetComponent<UILabel>().text = StrTable.getStr(100361);
                    } 
                    //已领取
                    if (Get == gettype.lingguole)
                    {
                        CommonUtils.SetIcon(mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].id.ToString()).transform.FindChild("AnNiu").GetComponent<UISprite>(), "JiChuTuBiao5", "RW_yiwancheng");
                        mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].id.ToString()).transform.FindChild("AnNiu/Label").GetComponent<UILabel>().text = StrTable.getStr(100243);
                    }
                    //可领取
                    if (Get == gettype.kelengqu)
                    {
                        CommonUtils.SetIcon(mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].id.ToString()).transform.FindChild("AnNiu").GetComponent<UISprite>(), "JiChuTuBiao", "TY_anniu01");
                        mUITable.gameObject.transform.FindChild(RewardEverydayInfo[i].id.ToString()).transform.FindChild("AnNiu/Label").GetComponent<UILabel>().text = StrTable.getStr(100242);
                    }
                }
             
            }

            //按钮点击
            private void ButtonOnClick(GameObject go)
            {
                //0表示未达成
                int id= int.Parse(go.transform.parent.name);
                // The id comes from the row name set in the constructor; int.Parse throws a
                // FormatException if that name is not a plain integer.
                gettype Get = gettype.none;
                // The state is computed from the current mRechargeData, so a click reflects the
                // latest data passed to UpDateSysData, not the data at construction.
                if (mRechargeData != null && mRechargeData.finish_data_list.Count > 0)
                {
                    for (int i = 0; i < mRechargeData.finish_data_list.Count; i++)
                    {
                        if (mRechargeData.finish_data_list[i].id == id)
                        {
                            if (mRechargeData.finish_data_list[i].is_get)
                            {
                                Get = gettype.lingguole;
                            }
                            else
                            {
                                Get = gettype.kelengqu;
                            }
                        }
                    }
                }
                //未达成,打开vip
                if(Get==gettype.none)
                {
                    // An unreached tier opens the VIP module instead of sending anything to the
                    // server.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewVIPUISystem>().Open();
                }
                if (Get == gettype.lingguole)
                {
                    // An already claimed tier posts a short prompt event whose MSG parameter is
                    // the localized string.
                    Event e = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    e.AddParam("MSG", StrTable.getStr(100797));
                    Singleton<EventManager>.GetSingleton().PostEvent(e);
                }
                //可领去
                if (Get== gettype.kelengqu)
                {
                    //发送给服务器
                    MsgYYActProto mMsgYYActProto = new MsgYYActProto();
                    //id活动的id
                    mMsgYYActProto.id=YYActInfo.actid;
                    // The request carries two ids: the activity's actid on the outer message and
                    // the tier id, parsed again from the row name, on yy_act_cond.
                    mMsgYYActProto.yy_act_cond = new MsgYYCondActOnProto();
                    mMsgYYActProto.yy_act_cond.id= int.Parse(go.transform.parent.name);
                    //发消息
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMSG_YY_ACT, mMsgYYActProto, ENetSession.ENS_C2S);
                }

            }

            //领奖成功
            public void GetRewardSuccess(List<MsgActGoodsCfg> ActGoods)
            {
                // Converts each goods config into a PrizeItemInfo: type uses the same 1 and 2
                // mapping as the reward icons with all other values as DaiBi, count becomes mNum
                // and name becomes mID, and the whole list is handed to the prize dialog in one
                // Open call.
                PrizeDialog mPrizeDialog = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>();
                List<PrizeDialog.PrizeItemInfo> muList = new List<PrizeDialog.PrizeItemInfo>();
                for (int i = 0; i < ActGoods.Count; i++)
                {
                    MsgActGoodsCfg ActGoodsCfgItems = ActGoods[i];
                    PrizeDialog.PrizeItemInfo mPrizeItemInfo = new PrizeDialog.PrizeItemInfo();
                    if (ActGoodsCfgItems.type == 1)
                        mPrizeItemInfo.mType = RewardLibrary.AnyItemType.WuJiang;
                    else if(ActGoodsCfgItems.type == 2)
                        mPrizeItemInfo.mType = RewardLibrary.AnyItemType.Goods;
                    else
                        mPrizeItemInfo.mType = RewardLibrary.AnyItemType.DaiBi;
                    mPrizeItemInfo.mNum = ActGoodsCfgItems.count;
                    mPrizeItemInfo.mID = ActGoodsCfgItems.name;
                    muList.Add(mPrizeItemInfo);
                }

                // Opens the dialog with the built list; the other arguments are passed as fixed
                // values.
                mPrizeDialog.Open(muList,null,
                    false, false, "");
            }

            //更新倒计时
            public void UpDate()
            {
           
                // Skipped when endtime is empty, matching the hidden label from the constructor.
                if (YYActInfo.endtime != "")
                {
                    // Remaining time is the activity end time from ActivityManager minus
                    // CommonUtils.TimeNow, recomputed on every call.
                    TimeSpan timespan = Singleton<ActivityManager>.GetSingleton().GetActivityEndTime(mMsgContinueActCfg.ActCfg) - CommonUtils.TimeNow;
                
                    // Above 24 hours the label gets days and hours, otherwise hours and minutes.
                    // Example: 30 h 15 min left gives Days 1 and Hours 6; 5 h 40 min left gives
                    // Hours 5 and Minutes 40.
                    if (timespan.TotalHours > 24)
                    {
                        CommonUtils.GetComponent<UILabel>(NodePerNode, mActTime).text = string.Format(StrTable.getStr(100088), timespan.Days, timespan.Hours);
                    }
                    else
                    {
                        CommonUtils.GetComponent<UILabel>(NodePerNode, mActTime).text = string.Format(StrTable.getStr(100066), timespan.Hours, timespan.Minutes);
                    }
                }

              
            }
           

        }
        
        //多倍掉落
        private class DuoBeiDiaoLuo
        {
            /// <summary>
            /// Owner UI, passed to UIButtonDelayMgr when binding the go button.
            /// </summary>
            private BaseUI mBaseUI;
            
            //连续充值活动
            //msg_continue_act_cfg
            private MsgYYActCfg YYActInfo = null;
            //活动基础信息
            //yy_act_multi_drop
            private MsgYYActMultiDropAllCfg mActInfo = null;
             /// <summary>
             /// Root of this panel's prefab instance; all child lookups here start from it.
             /// </summary>
             private GameObject NodePerNode;
            //连续充值活动配置信息
            private YYACTDuoBeiDiaoLuo mMsgDuoBeiDiaoLuoActCfg;
            //预设的名字
            private string mName = "DuoBeiDiaoLuo";
            //子节点的名字
            //活动到期时间
            private string mActTime = "Top/Time";
            /// <summary>
            /// Child paths under NodePerNode for the go button and the description label.
            /// </summary>
            private string mGoBtn = "GoBtn";
            private string mDes = "Des";
            /// <summary>
            /// Loads the panel in place of any existing Node, sets the countdown visibility, fills
            /// the description and binds the go button. cfg must be a YYACTDuoBeiDiaoLuo, since the
            /// cast result is dereferenced at once.
            /// </summary>
            public DuoBeiDiaoLuo( BaseUI BaseUI, YYActBase cfg)
            {
                mBaseUI = BaseUI;
                mMsgDuoBeiDiaoLuoActCfg = cfg as YYACTDuoBeiDiaoLuo;
                YYActInfo = mMsgDuoBeiDiaoLuoActCfg.ActCfg;
                mActInfo = YYActInfo.yy_act_multi_drop;
                //gameObject 加载预设
                if (CommonUtils.GetGameObject(BaseUI.mUI2DBase, "Node") != null)
                    GameObject.DestroyImmediate(CommonUtils.GetGameObject(BaseUI.mUI2DBase, "Node"));
                // Same replacement as in DanBiChongZhi: the old Node is removed before the new one
                // is added under the same name.
                NodePerNode=BaseUI.mUI2DBase.AddSubModule(mName, "Node", null, true);
                NodePerNode.transform.localPosition = new Vector3(0, 0, 0);
                //设置结束时间
                if (YYActInfo.endtime == "")
                {
                     CommonUtils.GetGameObject(NodePerNode, mActTime).SetActive(false);
                }
                else
                {
                     CommonUtils.GetGameObject(NodePerNode, mActTime).SetActive(true);
                }
            
                //描述
                CommonUtils.GetComponent<UILabel>(NodePerNode, mDes).text = mMsgDuoBeiDiaoLuoActCfg.ActCfg.act_desc;
                // The button is bound with NoDelay, unlike the tier buttons, which use the default
                // delay.
                Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, NodePerNode.transform.FindChild(mGoBtn).gameObject, UIButtonDelay.EventDelayTime.NoDelay, new UIEventListener.VoidDelegate[] { GoZhangJieUIOkClick }, null, null, false);

               
            }
            //关卡界面
            void GoZhangJieUIOkClick(GameObject go)
            {
                // Opens the level screen in normal mode with fixed arguments; the click object is
                // not used.
                ChapterGuanKaControl.OpenGuanKa(ChapterGuanKaControl.OpenGuanKaType.Normal,1, 1, NetProto.EFBRegionLevel.EFBRL_NORMAL);
            }
            //刷新数据后调用
            public void UpDateSysData(MsgYYActCondPlayerData RechargeData)
            {
               
            }

            //刷新信息后
            public void UpDateSysInfo(MsgYYActCondCnt info)
            {
               
            }

            //刷新数据
            public void UpDateUI()
            {
               
            }
            //更新倒计时
            public void UpDate()
            {
           
                // Same countdown rule as DanBiChongZhi.UpDate, reading the end time from this
                // panel's own config.
                if (YYActInfo.endtime != "")
                {
                    TimeSpan timespan = Singleton<ActivityManager>.GetSingleton().GetActivityEndTime(mMsgDuoBeiDiaoLuoActCfg.ActCfg) - CommonUtils.TimeNow;
                
                    if (timespan.TotalHours > 24)
                    {
                        CommonUtils.GetComponent<UILabel>(NodePerNode, mActTime).text = string.Format(StrTable.getStr(100088), timespan.Days, timespan.Hours);
                    }
                    else
                    {
                        CommonUtils.GetComponent<UILabel>(NodePerNode, mActTime).text = string.Format(StrTable.getStr(100066), timespan.Hours, timespan.Minutes);
                    }
                }
              
            }
        }

        //限时折扣
        private partial class XianShiZheKou
        {
            /// <summary>
            /// Owner UI, passed to UIButtonDelayMgr when binding each buy button.
            /// </summary>
            private BaseUI mBaseUI;

            //连续充值活动
            //msg_continue_act_cfg
            private MsgYYActCfg YYActInfo = null;
            //活动基础信息
            //yy_act_multi_drop
            private MsgYYActTimeOffShopCfg mActInfo = null;
            //玩家的登录信息
            //msay_continue_act_player_data
            private MsgYYActTimeOffShopPlayerData mRechargeData;
             /// <summary>
             /// Root of this panel's prefab instance; all row lookups start from its table.
             /// </summary>
             private GameObject NodePerNode;
            //连续充值活动配置信息
            private YYACTXianShiZheKou mMsgContinueActCfg;
            //属性的收集
            private UITable mUITable;
            //预设的名字
            private string mName = "XianShiZheKou";
            //子节点的名字
            //活动到期时间
            private string mActTime = "Top/Time";
           
            /// <summary>
            /// Path to the table that holds one row per shop cell, and the name of the row prefab.
            /// </summary>
            private string mTable = "ScrollView/Table";
            private string mItem = "XianShiZheKou_Item";
            /// <summary>
            /// Paths under each row: the UP group holds the name, the two prices and the item frame
            /// with icon, discount, count and fragment mark.
            /// </summary>
            private string mGoodsName = "UP/Name";
            private string mYuanJia = "UP/YuanJia/Label";
            private string mXianJia = "UP/XianJia/Label";
            private string mPingZhi = "UP/WuPing";
            private string mIcon = "UP/WuPing/Icon";
            private string mZheKou = "UP/WuPing/ZheKou";
            private string mCount = "UP/WuPing/Count";
            private string mSuiPian = "UP/WuPing/SuiPian";
            /// <summary>
            /// Paths for the sold-out node and the Down group, which holds the server-wide limit,
            /// the personal limit and the buy button.
            /// </summary>
            private string mShouQing = "ShouQing";
            private string mDown = "Down";
            private string mQuanFu = "Down/QuanFu";
            private string mQuanFuCount = "Down/QuanFu/Label";
            private string mGeRen = "Down/GeRen";
            private string mGeRenCount = "Down/GeRen/Label";
            private string mGouMai = "Down/GouMai";

            /// <summary>
            /// Shop cells in config order; unlike the tier list, it is not sorted.
            /// </summary>
            private List<MsgTimeOffShopCell> RewardEverydayInfo = new List<MsgTimeOffShopCell>();
            /// <summary>
            /// Loads the panel, then builds one row per shop cell with item display, limits,
            /// prices, discount and a buy button, and finally runs UpDateUI. cfg must be a
            /// YYACTXianShiZheKou, since the cast result is dereferenced at once.
            /// </summary>
            public XianShiZheKou(BaseUI BaseUI, YYActBase cfg)
            {
                mBaseUI = BaseUI;
                mMsgContinueActCfg = cfg as YYACTXianShiZheKou;
                YYActInfo = mMsgContinueActCfg.ActCfg;
                mActInfo = YYActInfo.yy_act_timeoffshop;
                //gameObject 加载预设
                if (CommonUtils.GetGameObject(BaseUI.mUI2DBase, "Node") != null)
                {
                    UnityEngine.GameObject.DestroyImmediate(CommonUtils.GetGameObject(BaseUI.mUI2DBase, "Node"));
                }
                NodePerNode = BaseUI.mUI2DBase.AddSubModule(mName, "Node", null, true);
                NodePerNode.transform.localPosition= new Vector3(0, 0, 0);
                //玩家的操作数据
                mRechargeData = mMsgContinueActCfg.mMsgYYActXianShiZheKouData;

                RewardEverydayInfo.Clear();
                // Copies the cells from the config so that the rows follow the config order.
                RewardEverydayInfo.AddRange(mActInfo.item);
                


                //设置结束时间
                if (YYActInfo.endtime == "")
                {
                    CommonUtils.GetGameObject(NodePerNode, mActTime).SetActive(false);
                }
                else
                {
                    CommonUtils.GetGameObject(NodePerNode, mActTime).SetActive(true);
                }
                //属性的收集
                mUITable = CommonUtils.GetGameObject(NodePerNode, mTable).GetComponent<UITable>();
                mUITable.padding.x = 5;
                //加载资源(子)
                GameObject ZiItem = ResourceManager.loadImmediateCareLocal(mItem, typeof(UnityEngine.GameObject), ResourceType.PREFAB, "Resources", AssetBundleFileExistLevel.Level1).Asset as GameObject;
                for (int i = 0; i < RewardEverydayInfo.Count; i++)
                {
                    // The row is named after goodid, the same id-as-name scheme the tier rows use.
                    GameObject go=NGUITools.AddChild(mUITable.gameObject, ZiItem);
                    //和表的id对应名字
                    go.name = RewardEverydayInfo[i].goodid.ToString();
                    // type selects the display branch: 1 reads a WuJiang config, 2 a goods config
                    // and 3 a currency entry; with any other value, name, frame and icon stay as
                    // in the prefab.
                    int type = getType(RewardEverydayInfo[i].goodid);
                    string Name = getOriName(RewardEverydayInfo[i].goodid);
                    int goodsCount = getCount(RewardEverydayInfo[i].goodid);
                    go.transform.FindChild(mCount).GetComponent<UILabel>().text = goodsCount.ToString();
                    if (type == 1)
                    {
                        // For type 1 the name must be a numeric string. A missing config skips the
                        // rest of the iteration, so that row gets no limits, prices or buy
                        // binding.
                        WuJiangPropertyCfg mWuCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(uint.Parse(Name));
                        if (mWuCfg == null)
                            continue;
                        CommonUtils.SetIcon(go.transform.FindChild(mPingZhi).GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName(mWuCfg.mPinZhi), AnyItemUI.GetPinJieSpriteName(mWuCfg.mPinZhi));
                        CommonUtils.SetIcon(go.transform.FindChild(mIcon).GetComponent<UISprite>(), mWuCfg.uBigHeadAtalsName, mWuCfg.uBigHeadSpriteName);
                        go.transform.FindChild(mGoodsName).GetComponent<UILabel>().text = CommonUtils.QualityTextColor(mWuCfg.strName, mWuCfg.mPinZhi);
                        UIEventListener.Get(go.transform.FindChild(mIcon).gameObject).onPress = ItemOnPress1;

                    }
                    // For type 2 the goods config found by name is used directly, with no null
                    // check before its fields are read.
                    if (type == 2)
                    {
                        GoodsPropertyCfg mGoodCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Name);
                        CommonUtils.SetIcon(go.transform.FindChild(mPingZhi).GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName((PinZhi)mGoodCfg.mQuality), AnyItemUI.GetPinJieSpriteName((PinZhi)mGoodCfg.mQuality));
                        CommonUtils.SetIcon(go.transform.FindChild(mIcon).GetComponent<UISprite>(), mGoodCfg.mIconAtlasName, mGoodCfg.mIconSpriteName);
                        go.transform.FindChild(mGoodsName).GetComponent<UILabel>().text = CommonUtils.GoodsOrEquipColorText(Name);
                        // The fragment mark is shown only for the two fragment attributes and
                        // hidden for every other goods attribute.
                        if (mGoodCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_EQUIPMENT_JUEXING_MATERIAL_SUIPIAN || mGoodCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                        {
                            go.transform.FindChild(mSuiPian).gameObject.SetActive(true);
                           

                        }
                        else
                        {
                            go.transform.FindChild(mSuiPian).gameObject.SetActive(false);
                        }
                        UIEventListener.Get(go.transform.FindChild(mIcon).gameObject).onPress = ItemOnPress2;
                    }
                    if (type == 3)
                    {
                        // For type 3 the name is parsed as an integer and cast to MoneyType to
                        // look up the currency entry.
                        HuoBiList mHuoBi = Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(Name));
                        CommonUtils.SetIcon(go.transform.FindChild(mPingZhi).GetComponent<UISprite>(), AnyItemUI.GetPinJieAltasName((PinZhi)mHuoBi.mPinZhi), AnyItemUI.GetPinJieSpriteName((PinZhi)mHuoBi.mPinZhi));
                        CommonUtils.SetIcon(go.transform.FindChild(mIcon).GetComponent<UISprite>(), mHuoBi.mIconAtlasName, mHuoBi.mIconSpriteName);
                        go.transform.FindChild(mGoodsName).GetComponent<UILabel>().text = CommonUtils.QualityTextColor(mHuoBi.StrName, (PinZhi)mHuoBi.mPinZhi);
                        UIEventListener.Get(go.transform.FindChild(mIcon).gameObject).onPress = ItemOnPress3;
                    }
                    //全服限量
                    if (RewardEverydayInfo[i].globalLimit == 0)
                    {
                        // A globalLimit of 0 hides the server-wide limit group entirely.
                        go.transform.FindChild(mQuanFu).gameObject.SetActive(false);
                    }
                    else
                    {
                        go.transform.FindChild(mQuanFu).gameObject.SetActive(true);
                        int globalSoldCount = 0;
                        // The sold count comes from the last matching entry for this goodid, and
                        // stays 0 when none matches, which shows the full limit.
                        for (int j = 0; j < mRechargeData.yy_act_timeoffshop.Count; j++)
                        {
                            if (RewardEverydayInfo[i].goodid == mRechargeData.yy_act_timeoffshop[j].item)
                            {
                                globalSoldCount = mRechargeData.yy_act_timeoffshop[j].global_cnt;
                            }
                        }
                        // Shows how many remain server-wide: with globalLimit 100 and global_cnt
                        // 37 the label reads 63.
                        go.transform.FindChild(mQuanFuCount).GetComponent<UILabel>().text = (RewardEverydayInfo[i].globalLimit - globalSoldCount).ToString();
                    }
                    //个人限量
                    if (RewardEverydayInfo[i].playerLimit == 0)
                    {
                        go.transform.FindChild(mGeRen).gameObject.SetActive(false);
                    }
                    else
                    {
                        go.transform.FindChild(mGeRen).gameObject.SetActive(true);
                        int playerBoughtCount = 0;
                        for (int j = 0; j < mRechargeData.yy_act_timeoffshop.Count; j++)
                        {
                            if (RewardEverydayInfo[i].goodid == mRechargeData.yy_act_timeoffshop[j].item)
                            {
                                playerBoughtCount = mRechargeData.yy_act_timeoffshop[j].player_cnt;
                            }
                        }
                        // Shows remaining over limit, each followed by NGUI's [-] tag, which
                        // closes a color tag: with playerLimit 5 and player_cnt 2 the text is
                        // 3[-]/5[-].
                        go.transform.FindChild(mGeRenCount).GetComponent<UILabel>().text = ((RewardEverydayInfo[i].playerLimit - playerBoughtCount)) + "[-]" + "/" + RewardEverydayInfo[i].playerLimit + "[-]";
                    }

                    // Original and current prices are shown as plain integers.
                    go.transform.FindChild(mYuanJia).GetComponent<UILabel>().text = RewardEverydayInfo[i].oldprice.ToString();
                    go.transform.FindChild(mXianJia).GetComponent<UILabel>().text = RewardEverydayInfo[i].price.ToString();
                    // The discount is price divided by oldprice, rounded to one decimal through a
                    // string, then multiplied by 10. Example: price 30 and oldprice 100 give 0.3,
                    // then 3, which goes into the localized format string.
                    go.transform.FindChild(mZheKou).GetComponent<UILabel>().text = string.Format(StrTable.getStr(100798), float.Parse(((float)RewardEverydayInfo[i].price / (float)RewardEverydayInfo[i].oldprice).ToString("0.0")) * 10);
                    // Binds the row's buy button, with the default delay, to this class's
                    // ButtonOnClick.
                    Singleton<UIButtonDelayMgr>.GetSingleton().Bind(mBaseUI, go.transform.FindChild(mGouMai).gameObject, UIButtonDelay.EventDelayTime.DefaultTime, new UIEventListener.VoidDelegate[] { ButtonOnClick }, null, null, false);
                }

                // Runs only after every row exists under mUITable.
                UpDateUI();
            }
        }
    }
}
