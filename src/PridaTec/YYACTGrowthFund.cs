/*
 * Tracks the growth fund activity: its configuration, per-condition progress counts, the player's
 * fund data and whether the fund was bought. Configuration must be parsed before player data or
 * protocol replies arrive, because both write the shared red-point table under the configured
 * activity id. Each player data update or fund reply recomputes the red point from the stored
 * player data and posts an event so views can refresh.
 */
using NetProto;
using UnityEngine;
using msg_php;

/// <summary>
/// 成长基金
/// </summary>
namespace PridaTec
{
    public class YYACTGrowthFund : YYActBase
    {
        //活动配置
        public MsgYYActCfg ActCfg;

        //关卡等活动的条件容器
        public int[] mMsgYYActCondCnt = new int[(int)ConditionType.CT_Max];

        //玩家成长基金数据
        public MsgYYActCondPlayerData mMsgYYActCondPlayerData;

        //是否已经购买成长基金开关
        public bool IsBuy;

        public override void OnProtoCond(MsgYYActCondCnt data)
        {
            if (data == null)
            {
                return;
            }
            // Replaces the stored count rather than adding to it, casting the server value to int.
            mMsgYYActCondCnt[data.target_type] = (int)data.target_param;
        }

        public override void OnParseCfg(MsgYYActCfg cfg)
        {
            ActCfg = cfg;
        }

        public override void OnPlayerData(MsgPlayerOneYYActData playerData)
        {
            if (playerData != null)
            {
                // Expects the growth fund sub-message to be present whenever playerData is
                // non-null.
                mMsgYYActCondPlayerData = playerData.yy_act_growth_fund_player_data.player_data;
                IsBuy = playerData.yy_act_growth_fund_player_data.is_buy;
                // Seeds the condition counts from the player's totals so they are current before
                // any later condition message.
                for (int i = 0; i < mMsgYYActCondPlayerData.total_cnt_list.Count; i++)
                {
                    mMsgYYActCondCnt[mMsgYYActCondPlayerData.total_cnt_list[i].target_type] = (int)mMsgYYActCondPlayerData.total_cnt_list[i].target_param;
                }
                // A red point is shown when any finished step still has an unclaimed reward.
                Singleton<ActivityManager>.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();  
            }
            else
            {
                // With no player data the red point is cleared, but the event below is still
                // posted.
                Singleton<ActivityManager>.GetSingleton().mYYActRedPointState[ActCfg.actid] = false;  
            }
            var msg100 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.YYACT_GrowthFundERDPOINT);
            Singleton<EventManager>.GetSingleton().PostEvent(msg100);
        }

        public override void OnProto(MsgYYActProto info)
        {
            //购买成长基金结果处理
            if (info.yy_act_growth_fund != null)
            {
                // The reply carries the whole updated player data, which replaces the stored copy
                // before the red point and counts are recomputed.
                mMsgYYActCondPlayerData = info.yy_act_growth_fund.player_data;
                Singleton<ActivityManager>.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();  
                for (int i = 0; i < mMsgYYActCondPlayerData.total_cnt_list.Count; i++)
                {
                    mMsgYYActCondCnt[mMsgYYActCondPlayerData.total_cnt_list[i].target_type] = (int)mMsgYYActCondPlayerData.total_cnt_list[i].target_param;
                }
                if (info.yy_act_growth_fund.error_type == E_YYAct_OnProto_ErrorType.E_YY_OP_ET_SUCCESS)
                {
                    //购买成长基金直接弹结功能
                    if (info.yy_act_growth_fund.param == 1)
                    {
                        IsBuy = true;
                        Event msg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.YYACT_GROWTHFUNBUYORGETSUCCESS);
                        msg.AddParam("playerdata", info.yy_act_growth_fund.player_data);
                        msg.AddParam("getnum", info.yy_act_growth_fund.param);
                        Singleton<EventManager>.GetSingleton().PostEvent(msg);
                    }
                    else
                    {
                        // Finds the configured step with the reply's id and reports its first
                        // award, so a matched step needs a non-empty award list; an unmatched id
                        // posts nothing.
                        for (int i = 0; i < ActCfg.yy_act_growth_fund.cfg.cfg_item_list.Count; i++)
                        {
                            if (ActCfg.yy_act_growth_fund.cfg.cfg_item_list[i].id == info.yy_act_growth_fund.id)
                            {
                                Event msg1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.YYACT_GROWTHFUNBUYORGETSUCCESS);
                                msg1.AddParam("playerdata", info.yy_act_growth_fund.player_data);
                                msg1.AddParam("getnum", ActCfg.yy_act_growth_fund.cfg.cfg_item_list[i].award_list[0].count);
                                msg1.AddParam("mMsgActGoodsCfg", ActCfg.yy_act_growth_fund.cfg.cfg_item_list[i].award_list[0]);
                                Singleton<EventManager>.GetSingleton().PostEvent(msg1);
                                break;
                            }
                        }
                    }
                }
                // Posted for every growth fund reply, including unsuccessful ones, so the red
                // point view always re-reads the state.
                var msg100 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.YYACT_GrowthFundREFRESHERDPOINT);
                Singleton<EventManager>.GetSingleton().PostEvent(msg100);
            }
        }

        //刷新红点
        public bool RefreshRedPoint()
        {
            // Both the configuration and the player data must be present, otherwise there is no
            // red point.
            if (ActCfg == null)
            {
                return false;;
            }
            if (mMsgYYActCondPlayerData == null)
            {
                return false;;
            }

            // Example: finish entries with is_get true then false return true at the second entry;
            // an empty list returns false.
            for (int i = 0; i < mMsgYYActCondPlayerData.finish_data_list.Count; i++)
            {
                if (mMsgYYActCondPlayerData.finish_data_list[i].is_get == false)
                {
                    return true;
                }
            }
            return false;
        }

        public override YYActivityType GetYYActType()
        {
            return YYActivityType.YYACT_GROWTH_FUND;
        }
    }
}
