/*
 * Keeps client-side state for a set of server-run timed activities, one YYActBase subclass per
 * activity type reported by GetYYActType. Each class takes its config through OnParseCfg, a full
 * player snapshot through OnPlayerData and per-action server replies through OnProto, plus counter
 * updates through OnProtoCond in some classes. It caches the relevant sub-message and notifies the
 * rest of the client by posting EventManager events or by calling UI modules from
 * NewUIModulesManager directly. Several classes also compute a red-point flag and store it in
 * ActivityManager's mYYActRedPointState under the config's actid. Those classes read ActCfg.actid,
 * so OnParseCfg must run before OnPlayerData or OnProto, or they throw on a null config.
 */
using System;
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    //////////////////////////////////////////////////////////////////////////
    public class YYACTTemplate : YYActBase
    {
        /// <summary>
        /// Set only by OnParseCfg and null until then; the template reads nothing else.
        /// </summary>
        public MsgYYActCfg ActCfg = null;
       
        public override void OnProtoCond(MsgYYActCondCnt data)
        { 
        }
        public override void OnParseCfg(MsgYYActCfg cfg)
        { 
            ActCfg = cfg;
        }
        public override void OnPlayerData(MsgPlayerOneYYActData playerData) 
        { 
        
        }
        public override void OnProto(MsgYYActProto info) 
        {
        }
        public override msg_php.YYActivityType GetYYActType()
        {
            // Reports YYACT_NONE, so this class matches no real activity type.
            return msg_php.YYActivityType.YYACT_NONE;
        }
    }

    //////////////////////////////////////////////////////////////////////////

    public class YYACTSpecialRecharge : YYActBase
    {
        /// <summary>
        /// Config from OnParseCfg; RefreshRedPoint returns false while it is null, but OnPlayerData
        /// and OnProto dereference it directly.
        /// </summary>
        public MsgYYActCfg ActCfg = null;
        /// <summary>
        /// Progress counters indexed directly by target_type, so any target_type outside 0 to 38
        /// throws IndexOutOfRangeException; an entry keeps its last value until a newer message
        /// names the same target_type.
        /// </summary>
        public int[] mMsgYYActCondCnt = new int[39];
        /// <summary>
        /// Replaced on every full sync, but by OnProto only when the reply carries finished
        /// entries; RefreshRedPoint derives the red point from it.
        /// </summary>
        public MsgYYActCondPlayerData mMsgYYActCondPlayerData = null;


        /// <summary>
        /// Updates one counter slot, then posts the raw incoming message rather than the whole
        /// counter array.
        /// </summary>
        public override void OnProtoCond(MsgYYActCondCnt data)
        {
            if (data != null)
            {
                mMsgYYActCondCnt[data.target_type] = (int)data.target_param;

                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACT_SPECIALRECHARGECond);
                evt.AddParam("mMsgYYActCondCnt", data);
                EventManager.GetSingleton().PostEvent(evt);
            }
          
        }
        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            ActCfg = cfg;
        }
        /// <summary>
        /// Full sync: caches the sub-message, copies its totals into the counter array, then stores
        /// and posts the red-point state. A null yy_act_special_cond_player_data throws in the
        /// loop.
        /// </summary>
        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {
            if (playerData != null)
            {
                mMsgYYActCondPlayerData = playerData.yy_act_special_cond_player_data;

                for (int i = 0; i < mMsgYYActCondPlayerData.total_cnt_list.Count; i++)
                {
                    mMsgYYActCondCnt[mMsgYYActCondPlayerData.total_cnt_list[i].target_type] = (int)mMsgYYActCondPlayerData.total_cnt_list[i].target_param;
                }

                // RefreshRedPoint runs twice here, once for the shared table and once for the
                // event; both read the same cached state, so they give the same value.
                ActivityManager.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACT_SPECIALRECHERDPOINT);
                evt.AddParam("state", this.RefreshRedPoint());
                EventManager.GetSingleton().PostEvent(evt);
            }
        }
        /// <summary>
        /// Handles a reply in two independent steps: first the player-data refresh with its event,
        /// then, on success, the reward dialog for the claimed item.
        /// </summary>
        public override void OnProto(MsgYYActProto info)
        {
            if (info.yy_act_special_cond != null)
            {
                if (info.yy_act_special_cond.player_data != null)
                {
                    // An update with an empty finish list keeps the previously cached finish
                    // states and red point, while its totals below are still written into the
                    // counters.
                    if (info.yy_act_special_cond.player_data.finish_data_list.Count > 0)
                    {
                        mMsgYYActCondPlayerData = info.yy_act_special_cond.player_data;
                        ActivityManager.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();
                    }

                    for (int i = 0; i < info.yy_act_special_cond.player_data.total_cnt_list.Count; i++)
                    {
                        mMsgYYActCondCnt[info.yy_act_special_cond.player_data.total_cnt_list[i].target_type] = (int)info.yy_act_special_cond.player_data.total_cnt_list[i].target_param;
                    }

                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACT_SPECIALRECHARGEFINISHMIS);
                    evt.AddParam("playerdata", info.yy_act_special_cond.player_data);
                    // Passes the counter array itself, not a copy, so later counter updates are
                    // visible through the reference a listener kept.
                    evt.AddParam("mMsgYYActCondCnt", this.mMsgYYActCondCnt);
                    EventManager.GetSingleton().PostEvent(evt);
                }

                // Checked whether or not player_data was present, so the success event can carry a
                // null "playerdata" parameter.
                if (info.yy_act_special_cond.error_type == E_YYAct_OnProto_ErrorType.E_YY_OP_ET_SUCCESS)
                {
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACT_SPECIALRECHARGESUS);
                    evt.AddParam("playerdata", info.yy_act_special_cond.player_data);
                    EventManager.GetSingleton().PostEvent(evt);

                    // Linear search for the config item whose id matches the claimed id; the first
                    // match opens the dialog and breaks, and with no match no dialog opens.
                    for (int i = 0; i < ActCfg.yy_act_special_cond_cfg.cfg.cfg_item_list.Count; i++)
                    {
                        if (info.yy_act_special_cond.id == ActCfg.yy_act_special_cond_cfg.cfg.cfg_item_list[i].id)
                        {
                            // Copies the configured award list so the loop below reads a separate
                            // list.
                            List<MsgActGoodsCfg> awardList = new List<MsgActGoodsCfg>(ActCfg.yy_act_special_cond_cfg.cfg.cfg_item_list[i].award_list);

                            List<PrizeDialog.PrizeItemInfo> prizelist = new List<PrizeDialog.PrizeItemInfo>();
                            for (int j = 0; j < awardList.Count; j++)
                            {
                                PrizeDialog.PrizeItemInfo itemInfo = new PrizeDialog.PrizeItemInfo();
                                MsgActGoodsCfg award = awardList[j];
                                // Each configured award becomes one dialog entry: type cast to the
                                // reward enum, count as the number, and name used as the item ID.
                                itemInfo.mType = (RewardLibrary.AnyItemType)award.type;
                                itemInfo.mNum = award.count;
                                itemInfo.mID = award.name;
                                prizelist.Add(itemInfo);
                            }
                            PrizeDialog pd = NewUIModulesManager.GetSingleton().GetUIModules<PrizeDialog>();
                            pd.Open(prizelist, (PrizeDialog.ConfirmDelegate)null, false, false, "");
                            break;
                        }
                    }
                }

            }
        }
        public override msg_php.YYActivityType GetYYActType()
        {
            return msg_php.YYActivityType.YYACT_SPECIAL_COND;
        }
        /// <summary>
        /// True as soon as one finish entry has is_get false. For example, entries with is_get true
        /// then false give true at the second; an empty list, or a missing config or data, gives
        /// false.
        /// </summary>
        public bool RefreshRedPoint()
        {
            if (ActCfg == null)
                return false;

            if (mMsgYYActCondPlayerData == null)
                return false;
            bool result = false;
            for (int i = 0; i < mMsgYYActCondPlayerData.finish_data_list.Count; i++)
            {
                if (mMsgYYActCondPlayerData.finish_data_list[i].is_get == false)
                {
                    result = true;
                    break;
                }
            }
            return result;
        }
    }
    //////////////////////////////////////////////////////////////////////////

    public class YYACTJuBaoPeng : YYActBase
    {
        public MsgYYActCfg ActCfg = null;
        /// <summary>
        /// Per-player state; its times field is the index of the next tier in ju_bao_pen_list that
        /// RefreshRedPoint checks.
        /// </summary>
        public MsgYYActJuBaoPenPlayerData mMsgYYActJuBaoPenPlayerData = null;
        /// <summary>
        /// Local rank list, replaced wholesale by a rank message and extended with the player's own
        /// entry after a successful attempt; the same list object is sent with both rank events.
        /// </summary>
        public List<MsgJuBaoPenRankItem> mMsgJuBaoPenRankItem = new List<MsgJuBaoPenRankItem>();
        public override void OnProtoCond(MsgYYActCondCnt data)
        {
        }
        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            this.ActCfg = cfg;
        }
        /// <summary>
        /// Caches the sub-message and stores the red point; the posted event carries no parameters,
        /// so listeners read the shared table.
        /// </summary>
        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {
            if (playerData != null)
            {
                mMsgYYActJuBaoPenPlayerData = playerData.yy_ju_bao_pen;
                ActivityManager.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();

                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACT_JUBAOPENRDPOINT);
                EventManager.GetSingleton().PostEvent(evt);
            }
        }
        /// <summary>
        /// Rank data is processed before the player result, so when one message carries both, the
        /// player's own entry is appended to the fresh rank list.
        /// </summary>
        public override void OnProto(MsgYYActProto info) 
        {
            if (info.ju_bao_pen_rank != null)
            {
                // Cleared and refilled in server order so the list mirrors the latest rank
                // message.
                mMsgJuBaoPenRankItem.Clear();
                for (int i = 0; i < info.ju_bao_pen_rank.yy_ju_bao_pen_rank.Count; i++)
				{
					mMsgJuBaoPenRankItem.Add(info.ju_bao_pen_rank.yy_ju_bao_pen_rank[i]);
				}

				Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_JUBAOPENRANK);
				evt.AddParam("Rank", mMsgJuBaoPenRankItem);
				EventManager.GetSingleton().PostEvent(evt);
            
            }

            if (info.yy_ju_bao_pen != null)
            {
                mMsgYYActJuBaoPenPlayerData = info.yy_ju_bao_pen;
                // The red point is recomputed from the new data whatever error_type says; only the
                // rank append and success event depend on success.
                ActivityManager.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();
                if (info.yy_ju_bao_pen.error_type == global::NetProto.ErrorType.E_ET_SUCCESS)
                {
                        MsgJuBaoPenRankItem ownRankItem = new MsgJuBaoPenRankItem();
                        // Drops just the first entry before appending. For example, 5 entries
                        // become 4, then 5 after the add; with 7 entries it becomes 6, then 7.
                        if (mMsgJuBaoPenRankItem.Count >= 5)
                        {
                            mMsgJuBaoPenRankItem.RemoveRange(0,1);
                        }
                        // The new entry takes the local player's name, and add_money comes from
                        // the get_money reported in the reply.
                        ownRankItem.player_name = PlayState.mainPlayer.Attribute.mName ;
                        ownRankItem.add_money = info.yy_ju_bao_pen.get_money;
                        mMsgJuBaoPenRankItem.Add(ownRankItem);

                        
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_JUBAOPENSUCCESS);
                    evt.AddParam("Money", info.yy_ju_bao_pen.get_money);
                    evt.AddParam("info", info.yy_ju_bao_pen);
                    evt.AddParam("Rank", mMsgJuBaoPenRankItem);
                    EventManager.GetSingleton().PostEvent(evt);

                }
            }

               
        }
        public override msg_php.YYActivityType GetYYActType()
        {
            return msg_php.YYActivityType.YYACT_JuBaoPen;
        }
        /// <summary>
        /// True only while the activity has begun and not ended, a next tier exists at index times,
        /// and the player meets that tier's VIP level and can pay its cost_money from GetAllRMB().
        /// </summary>
        public bool RefreshRedPoint()
        {
            if (this.ActCfg == null)
                return false;
           
            if (mMsgYYActJuBaoPenPlayerData == null)
                return false;
            if (ActivityManager.GetSingleton().IsBeginThisActivity(this.ActCfg) == false
                || ActivityManager.GetSingleton().IsEndThisActivity(this.ActCfg) == true)
                return false;

            bool result = false;

            // The times bound guards the list index. For example, times 2 with 5 tiers checks tier
            // 2, while times 5 means every tier is used and gives false.
            if (mMsgYYActJuBaoPenPlayerData != null &&
                mMsgYYActJuBaoPenPlayerData.times < this.ActCfg.yy_ju_bao_pen_cfg.ju_bao_pen_list.Count)
            {
                MsgJuBaoPenCfgItem itemcfg = this.ActCfg.yy_ju_bao_pen_cfg.ju_bao_pen_list[mMsgYYActJuBaoPenPlayerData.times];
                if (PlayState.mainPlayer.Attribute.mVIPLevel >= itemcfg.need_vip
                    && PlayState.mainPlayer.Attribute.GetAllRMB() >= itemcfg.cost_money)
                {
                    result = true;
                }
            }
            else
            { 
                result = false;
            }
            return result;
        }
    }
    //7日签到
    //////////////////////////////////////////////////////////////////////////
    public class MsgYYActCfg7Days : YYActBase
    {
        public MsgYYActCfg ActCfg = null;
        /// <summary>
        /// Same counter scheme as the special-recharge class: indexed by target_type, so values
        /// outside 0 to 38 throw.
        /// </summary>
        public int[] mMsgYYActCondCnt = new int[39];
        /// <summary>
        /// Holds the seven-day condition data, though the name refers to another message type.
        /// </summary>
        public MsgYYActCondPlayerData mMsgPlayerOneYYActData = null;

        public override void OnProtoCond(MsgYYActCondCnt data)
        {
            if (data != null)
            {
                mMsgYYActCondCnt[data.target_type] = (int)data.target_param;
            }
        }
        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            ActCfg = cfg;
        }
        /// <summary>
        /// Caches data and counters only; this class stores no red point and posts no event on
        /// sync.
        /// </summary>
        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {
            if (playerData != null)
            {
                mMsgPlayerOneYYActData = playerData.yy_act_7_days_player_data;
                for (int i = 0; i < mMsgPlayerOneYYActData.total_cnt_list.Count; i++)
                {
                    mMsgYYActCondCnt[mMsgPlayerOneYYActData.total_cnt_list[i].target_type] = (int)mMsgPlayerOneYYActData.total_cnt_list[i].target_param;
                }
            }
        }
        /// <summary>
        /// In code order, the reward event for the claimed id is posted before the player data and
        /// counters are updated.
        /// </summary>
        public override void OnProto(MsgYYActProto info)
        {
            if (info.yy_act_7_days != null)
            {
                if (info.yy_act_7_days.error_type == E_YYAct_OnProto_ErrorType.E_YY_OP_ET_SUCCESS)
                {
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.SevenDaysActGetReward);
                    evt.AddParam("id", info.yy_act_7_days.id);
                    EventManager.GetSingleton().PostEvent(evt);
                }
                if (info.yy_act_7_days.player_data != null)
                {
                    // An empty finish list leaves the cached finish data unchanged, as in the
                    // special-recharge class.
                    if (info.yy_act_7_days.player_data.finish_data_list.Count > 0)
                    {
                        mMsgPlayerOneYYActData = info.yy_act_7_days.player_data;
                    }

                    for (int i = 0; i < info.yy_act_7_days.player_data.total_cnt_list.Count; i++)
                    {
                        mMsgYYActCondCnt[info.yy_act_7_days.player_data.total_cnt_list[i].target_type] = (int)info.yy_act_7_days.player_data.total_cnt_list[i].target_param;
                    }
                    // Both UI modules are called directly with the incoming player_data, even when
                    // it was not cached because its finish list was empty.
                    NewUIModulesManager.GetSingleton().GetUIModules<SevenDaysPartyUI>().UpdateOnFinish(info.yy_act_7_days.player_data);
                    NewUIModulesManager.GetSingleton().GetUIModules<NewDaTingMainUISystem>().QiTianLeRedPoint();
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACTSEVENDAYPART);
                    EventManager.GetSingleton().PostEvent(evt);
                }
            }
        }
        /// <summary>
        /// First asks SevenDaysPartyUI about each of the 7 days (indices 0 to 6); any day reporting
        /// true returns true.
        /// </summary>
        public bool RefreshRedPoint()
        {
            if (ActCfg == null)
                return false;
            if (mMsgPlayerOneYYActData == null)
                return false;
            if (ActivityManager.GetSingleton().IsBeginThisActivity(ActCfg) == false
                 || ActivityManager.GetSingleton().IsEndThisActivity(ActCfg) == true)
                return false;

            // Assumes yy_act_7_days_cfg and its inner cfg are present; a missing one throws here.
            List<MsgYYActCondCfgItem> cfgItems = ActCfg.yy_act_7_days_cfg.cfg.cfg_item_list;


            for (int day = 0; day < 7; day++)
            {
                if (SevenDaysPartyUI.SevenDaysPointForDays(day) == true)
                    return true;
            }

            // Only config items with target_type 8 or 9 count. The first such item that has a
            // finish entry decides the result: true if unclaimed, false if claimed, so later items
            // are not checked.
            for (int i = 0; i < cfgItems.Count; i++)
            {
                for (int j = 0; j < mMsgPlayerOneYYActData.finish_data_list.Count; j++)
                {
                    if (cfgItems[i].target_type == 9 || cfgItems[i].target_type == 8)
                    {
                        if (cfgItems[i].id == mMsgPlayerOneYYActData.finish_data_list[j].id)
                        {
                            if (mMsgPlayerOneYYActData.finish_data_list[j].is_get == true)
                                return false;
                            else
                                return true;
                        }
                    }
                }
            }
            return false;
        }
        public override msg_php.YYActivityType GetYYActType()
        {
            return msg_php.YYActivityType.YYACT_7_DAYS;
        }

    }
    //////////////////////////////////////////////////////////////////////////
    /// <summary>
    /// 连续充值
    /// </summary>
    public class MsgContinueActCfg : YYActBase
    {
        public MsgYYActCfg ActCfg = null;

        /// <summary>
        /// Replaced unconditionally by every sync and every reply.
        /// </summary>
        public MsgContinuousRechargePlayerData mMsgPlayerOneYYActData = null;

        public override void OnProtoCond(MsgYYActCondCnt data)
        {
        }
        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            ActCfg = cfg;
        }
        /// <summary>
        /// Unlike most classes here, this method does not check playerData for null before reading
        /// it.
        /// </summary>
        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {
            mMsgPlayerOneYYActData = playerData.ContinuousRechargePlayerData;
            ActivityManager.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();
            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACT_CONTINUERECHARGERDPOINT);
            EventManager.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Assumes data.ContinuousRecharge is present and overwrites the cache even when its inner
        /// data is null, after which RefreshRedPoint returns false.
        /// </summary>
        public override void OnProto(MsgYYActProto data)
        {
            mMsgPlayerOneYYActData = data.ContinuousRecharge.data;
            ActivityManager.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();
            Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACT_CONTINUERECHARGE);
            evt.AddParam("MsgContinuousRechargePlayerData", mMsgPlayerOneYYActData);
            EventManager.GetSingleton().PostEvent(evt);
        }

        /// <summary>
        /// Returns false outside the activity window or once RechangeDayCount passes
        /// EndPrizeDayCount, then branches on whether today's prize was already taken.
        /// </summary>
        public bool RefreshRedPoint()
        {
            if (ActCfg == null)
                return false;
            if (mMsgPlayerOneYYActData == null)
                return false;
            if (ActivityManager.GetSingleton().IsBeginThisActivity(ActCfg) == false
                 || ActivityManager.GetSingleton().IsEndThisActivity(ActCfg) == true)
                return false;
            if (mMsgPlayerOneYYActData.RechangeDayCount > ActCfg.ContinuousRecharge.EndPrizeDayCount)
                return false;
            // After today's claim, the red point shows only for an unclaimed final prize. For
            // example, EndPrizeDayCount 7, GetPrizeCount 7 and GetEndPrize 0 give true;
            // GetPrizeCount 4 gives false.
            if (mMsgPlayerOneYYActData.GetPrizeToday > 0)
            {//如果今天领过了
                if (ActCfg.ContinuousRecharge.EndPrizeDayCount == mMsgPlayerOneYYActData.GetPrizeCount) //如果领完了 豪华大礼包
                {
                    if (mMsgPlayerOneYYActData.GetEndPrize < 1) //没领
                        return true;
                    else
                        return false;
                }
                else//没有领完
                {
                    return false;
                }
            }
            else //没有领过
            {
                // The tier index is the number of prizes already taken, and the Count check guards
                // that index.
                if (mMsgPlayerOneYYActData.GetPrizeCount < ActCfg.ContinuousRecharge.PrizeEveryDay.Count &&
                   mMsgPlayerOneYYActData.CurDayChargeZuanShi >= ActCfg.ContinuousRecharge.PrizeEveryDay[mMsgPlayerOneYYActData.GetPrizeCount].needchargezuanshi)
                {
                    if (mMsgPlayerOneYYActData.GetPrizeCount + 1 == ActCfg.ContinuousRecharge.EndPrizeDayCount)
                    {
                        return true;
                    }

                }
            }

            // Reached only from the not-claimed-today branch, because the claimed-today branch
            // returns on every path. For example, GetPrizeCount 3, CurDayChargeZuanShi 100 and
            // PrizeEveryDay[3].needchargezuanshi 60 give true.
            if (mMsgPlayerOneYYActData.GetPrizeToday < 1)
            {
                if (mMsgPlayerOneYYActData.GetPrizeCount < ActCfg.ContinuousRecharge.PrizeEveryDay.Count &&
                mMsgPlayerOneYYActData.CurDayChargeZuanShi >= ActCfg.ContinuousRecharge.PrizeEveryDay[mMsgPlayerOneYYActData.GetPrizeCount].needchargezuanshi)
                {
                    return true;
                }
            }
            return false;
        }
        public override msg_php.YYActivityType GetYYActType()
        {
            return msg_php.YYActivityType.YYACT_ContinuousRecharge;
        }

    }

    ///////////////////////////////////////////////////////////////////

    /// <summary>
    /// 首次充值
    /// </summary>
    public class MsgFirstActCfg : YYActBase
    {
        public MsgYYActCfg ActCfg = null;
        /// <summary>
        /// Filled only by OnProto, with target_type used directly as the index, so values outside 0
        /// to 31 throw.
        /// </summary>
        public int[] mMsgYYActCondCnt = new int[32];
        public MsgYYActFirstChargePlayerData mMsgPlayerOneYYActData = null;

        public override void OnProtoCond(MsgYYActCondCnt data)
        {
        }
        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            ActCfg = cfg;
        }
        /// <summary>
        /// Does not check playerData for null, and reads player_data without a check; only entries
        /// with target_type 20 are forwarded to FirstChargeActivityUI.UpdateChargeValue.
        /// </summary>
        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {
            mMsgPlayerOneYYActData = playerData.yy_act_first_charge_player_data;
            if (mMsgPlayerOneYYActData != null)
            {
                for (int i = 0; i < mMsgPlayerOneYYActData.player_data.total_cnt_list.Count; i++)
                {
                    if (mMsgPlayerOneYYActData.player_data.total_cnt_list[i].target_type == 20)
                    {
                        NewUIModulesManager.GetSingleton().GetUIModules<FirstChargeActivityUI>().UpdateChargeValue(mMsgPlayerOneYYActData.player_data.total_cnt_list[i].target_param);
                    }
                }
            }
        }
        /// <summary>
        /// Without a prior sync, creates an empty placeholder and resets the UI's mNowChargePrice
        /// to 0, so the rest of the method always has a cache to write into.
        /// </summary>
        public override void OnProto(MsgYYActProto data)
        {
            if (mMsgPlayerOneYYActData == null)
            {
                mMsgPlayerOneYYActData = new MsgYYActFirstChargePlayerData();
                mMsgPlayerOneYYActData.charge_times = 0;
                mMsgPlayerOneYYActData.player_data = new MsgYYActCondPlayerData();
                NewUIModulesManager.GetSingleton().GetUIModules<FirstChargeActivityUI>().mPersistenLogicMember.mNowChargePrice = 0;
            }

            // A counter message with target_type 20 updates the UI charge value directly, without
            // touching the counter array.
            if (data.yy_act_cond_cnt != null)
            {
                if (data.yy_act_cond_cnt.target_type == 20)
                {
                    NewUIModulesManager.GetSingleton().GetUIModules<FirstChargeActivityUI>().UpdateChargeValue(data.yy_act_cond_cnt.target_param);
                }
            }

            if (data.yy_act_first_charge != null)
            {
                if (data.yy_act_first_charge.error_type == E_YYAct_OnProto_ErrorType.E_YY_OP_ET_SUCCESS)
                {
                    Event evt = EventManager.GetSingleton().CreateEvent(EEventName.EN_FIRST_CHARGE_GET_REWARD);
                    evt.AddParam("id", data.yy_act_first_charge.id);
                    EventManager.GetSingleton().PostEvent(evt);
                }
                // Finished entries replace the cached player_data only when the list is non-empty,
                // but the UI always receives the incoming data.
                if (data.yy_act_first_charge.player_data != null)
                {
                    if (data.yy_act_first_charge.player_data.finish_data_list.Count > 0 && mMsgPlayerOneYYActData != null)
                    {
                        mMsgPlayerOneYYActData.player_data = data.yy_act_first_charge.player_data;
                    }

                    for (int i = 0; i < data.yy_act_first_charge.player_data.total_cnt_list.Count; i++)
                    {
                        mMsgYYActCondCnt[data.yy_act_first_charge.player_data.total_cnt_list[i].target_type] = (int)data.yy_act_first_charge.player_data.total_cnt_list[i].target_param;
                    }
                    NewUIModulesManager.GetSingleton().GetUIModules<FirstChargeActivityUI>().UpdateChargeData(data.yy_act_first_charge.player_data);

                }
            }
        }
        public override msg_php.YYActivityType GetYYActType()
        {
            return msg_php.YYActivityType.YYACT_FIRST_CHARGE;
        }

    }

    ///////////////////////////////////////////////////////////////////
    public class YYACTDanBiChongZhi : YYActBase
    {
        public MsgYYActCfg ActCfg = null;
        public MsgYYActCondPlayerData mMsgYYActDanBiZhongZhiData = null;
        public override void OnProtoCond(MsgYYActCondCnt data)
        {
        }
        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            ActCfg = cfg;
        }
        /// <summary>
        /// Needs ActCfg in both branches, since a null snapshot still clears this activity's red
        /// point.
        /// </summary>
        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {
            if (playerData != null)
            {
                mMsgYYActDanBiZhongZhiData = playerData.yy_act_cond_player_data;
                ActivityManager.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();
            }
            else
            {
                ActivityManager.GetSingleton().mYYActRedPointState[ActCfg.actid] = false;
            }
        }
        /// <summary>
        /// Replaces the cache from the yy_act_cond reply, even with a null player_data, which then
        /// makes the red point false.
        /// </summary>
        public override void OnProto(MsgYYActProto info)
        {
            if (info.yy_act_cond != null)
            {
                mMsgYYActDanBiZhongZhiData = info.yy_act_cond.player_data;
                ActivityManager.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACT_MEIRIDANBICHONGZHI);
                evt.AddParam("info", mMsgYYActDanBiZhongZhiData);
                EventManager.GetSingleton().PostEvent(evt);
            }
        }
        /// <summary>
        /// Same rule as the special-recharge class: any finish entry with is_get false shows the
        /// red point.
        /// </summary>
        public bool RefreshRedPoint()
        {
            if (ActCfg == null)
                return false;
            if (mMsgYYActDanBiZhongZhiData == null)
                return false;
            for (int i = 0; i < mMsgYYActDanBiZhongZhiData.finish_data_list.Count; i++)
            {
                if (mMsgYYActDanBiZhongZhiData.finish_data_list[i].is_get == false)
                {
                    return true;
                }
            }
            return false;
        }
        public override msg_php.YYActivityType GetYYActType()
        {
            return msg_php.YYActivityType.YYACT_CHARGE_VALUE;
        }
    }

    ///////////////////////////////////////////////////////////////////
    public class YYACTDuoBeiDiaoLuo : YYActBase
    {
        public MsgYYActCfg ActCfg = null;

        public override void OnProtoCond(MsgYYActCondCnt data)
        {
        }
        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            ActCfg = cfg;
        }
        /// <summary>
        /// RefreshRedPoint returns a constant false, so both branches store false.
        /// </summary>
        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {
            if (playerData != null)
            {
                ActivityManager.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();
            }
            else
            {
                ActivityManager.GetSingleton().mYYActRedPointState[ActCfg.actid] = false;
            }
        }
        public override void OnProto(MsgYYActProto info)
        {
            // Reacts to the same yy_act_cond field as the single-charge class but keeps no data;
            // the event has no parameters.
            if (info.yy_act_cond != null)
            {
                ActivityManager.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACT_DUOBEIDIAOLUO);
                EventManager.GetSingleton().PostEvent(evt);
            }
        }
        public bool RefreshRedPoint()
        {
            return false;
        }
        public override msg_php.YYActivityType GetYYActType()
        {
            return msg_php.YYActivityType.YYACT_DOUBLE_DROP;
        }
    }

    ///////////////////////////////////////////////////////////////////
    public class YYACTXianShiZheKou : YYActBase
    {
        public MsgYYActCfg ActCfg = null;

        public MsgYYActTimeOffShopPlayerData mMsgYYActXianShiZheKouData = null;
        public override void OnProtoCond(MsgYYActCondCnt data)
        {

        }
        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            ActCfg = cfg;
        }
        /// <summary>
        /// Caches the shop data only; this activity stores no red point.
        /// </summary>
        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {
            if (playerData != null)
            {
                mMsgYYActXianShiZheKouData = playerData.yy_act_timeoffshop_data;
            }
        }
        /// <summary>
        /// Replaces the cache and posts it as "info" whenever the reply has shop player data.
        /// </summary>
        public override void OnProto(MsgYYActProto info)
        {
            if (info.yy_act_timeoffshop_player_data != null)
            {
                mMsgYYActXianShiZheKouData = info.yy_act_timeoffshop_player_data;
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACT_XIANSHIZHEKOU);
                evt.AddParam("info", mMsgYYActXianShiZheKouData);
                EventManager.GetSingleton().PostEvent(evt);
            }
        }
        public override msg_php.YYActivityType GetYYActType()
        {
            return msg_php.YYActivityType.YYACT_TimeOff;
        }
    }

    ///////////////////////////////////////////////////////////////////
    public class YYACTChaoZhiLiBao : YYActBase
    {
        public MsgYYActCfg ActCfg = null;
        public MsgYYActBuyGoodsPlayerData mMsgYYActBuyGoodsPlayerData = null;
        public override void OnProtoCond(MsgYYActCondCnt data)
        {
            
        }
        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            ActCfg = cfg;
        }
        /// <summary>
        /// Caches the purchase data only; no red point or event on sync.
        /// </summary>
        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {
            if (playerData != null)
            {
                mMsgYYActBuyGoodsPlayerData = playerData.yy_act_buy_goods_player_data;
            }
        }
        /// <summary>
        /// Replaces the cache and posts it as "info" whenever the reply has purchase data.
        /// </summary>
        public override void OnProto(MsgYYActProto info)
        {
            if (info.yy_act_buy_goods_player_data != null)
            {
                mMsgYYActBuyGoodsPlayerData = info.yy_act_buy_goods_player_data;
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACT_CHAOZHILIBAO);
                evt.AddParam("info", mMsgYYActBuyGoodsPlayerData);
                EventManager.GetSingleton().PostEvent(evt);
            }
        }
        public override msg_php.YYActivityType GetYYActType()
        {
            return msg_php.YYActivityType.YYACT_BuyGoods;
        }
    }

    ///////////////////////////////////////////////////////////////////
    public class FightPowRankActivity : YYActBase
    {
        public MsgYYActCfg ActCfg = null;
        public MsgYYPlayerPowerRL mMsgYYPlayerPowerRL = null;
        public override void OnProtoCond(MsgYYActCondCnt data)
        {

        }
        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            ActCfg = cfg;
        }
        /// <summary>
        /// The snapshot is ignored; rank data arrives only through OnProto.
        /// </summary>
        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {

        }
        /// <summary>
        /// The event has no parameters, so listeners read mMsgYYPlayerPowerRL from this object.
        /// </summary>
        public override void OnProto(MsgYYActProto info)
        {
            if (info.yy_act_playerpowerRL != null)
            {
                mMsgYYPlayerPowerRL = info.yy_act_playerpowerRL;
                Event evt = EventManager.GetSingleton().CreateEvent(EEventName.YYACT_FIGHTRANKSUCC);
                EventManager.GetSingleton().PostEvent(evt);
            }
        }
        public override msg_php.YYActivityType GetYYActType()
        {
            return msg_php.YYActivityType.YYACT_PlayerPower_RankList;
        }
    }

    ///////////////////////////////////////////////////////////////////
    public class YYACTLimitShenJiang : YYActBase
    {
        public MsgYYActCfg ActCfg = null;
        public MsgYYXSSJ mMsgYYXSSJData = null;

        public override void OnProtoCond(MsgYYActCondCnt data)
        {

        }
        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            ActCfg = cfg;
        }
        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {
            if (playerData != null)
            {
                // Set only from the full snapshot, because OnProto forwards updates to the UI
                // without caching them.
                mMsgYYXSSJData = playerData.yy_xssj;
            }
        }
        public override void OnProto(MsgYYActProto info)
        {
            if (info.yy_xssj != null)
            {
                // Passes the reply straight to LimitShenJiangActivityUI, leaving mMsgYYXSSJData at
                // its sync-time value.
                NewUIModulesManager.GetSingleton().GetUIModules<LimitShenJiangActivityUI>().YYActDataUpdate(info.yy_xssj);
            }
        }
        public override msg_php.YYActivityType GetYYActType()
        {
            return msg_php.YYActivityType.YYACT_XIANSHISHENJIANG;
        }
    }
}
