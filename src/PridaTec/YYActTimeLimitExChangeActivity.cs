/*
 * Drives the limited-time exchange activity, in which configured entries trade required goods for
 * reward goods. It keeps the configuration and the player's per-entry exchange counts and
 * recomputes the red point whenever player data or an exchange reply arrives. A reply naming a
 * configured entry opens a prize dialog listing that entry's rewards, and every reply posts an
 * exchange event with the updated data. Configuration must be parsed first, because the red-point
 * table is written under its activity id.
 */
using NetProto;
using System;
using System.Collections.Generic;
using UnityEngine;
using msg_php;
using static PridaTec.RewardLibrary;

/// <summary>
/// 限时兑换活动
/// </summary>

namespace PridaTec
{
    public class YYActTimeLimitExChangeActivity : YYActBase
    {

        //活动配置
        public MsgYYActCfg ActCfg;

        //玩家兑换的数据
        public MsgYYActGoodsExhangePlayerData mMsgYYActGoodsExhangePlayerDataa;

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
                // Stored even when the sub-message is null; the red point then comes out false.
                mMsgYYActGoodsExhangePlayerDataa = playerData.yy_act_goods_exchange_player_data;

                Singleton<ActivityManager>.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();
            }
            else
            {
                Singleton<ActivityManager>.GetSingleton().mYYActRedPointState[ActCfg.actid] = false;  
            }

            // Posted whether or not player data was given.
            var msg100 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.YYACT_TimeLimitExChangeRDPOINT);
            Singleton<EventManager>.GetSingleton().PostEvent(msg100); 
        }

        public override void OnProto(MsgYYActProto info)
        {
            if (info.yy_act_goods_exchange != null)
            {
                // Replaces the stored data before the red point is recomputed, so the counts
                // include the exchange this reply reports.
                mMsgYYActGoodsExhangePlayerDataa = info.yy_act_goods_exchange.player_data;
                int id = info.yy_act_goods_exchange.id;
                Singleton<ActivityManager>.GetSingleton().mYYActRedPointState[ActCfg.actid] = RefreshRedPoint();  

                // Looks up the configured entry by the reply's id; cfg stays null when no entry
                // matches.
                MsgYYActGoodsExchangeItem cfg = null;
                for(int i = 0; i < ActCfg.yy_act_goods_exchange.cfg_list.Count; i++)
                {
                    if (ActCfg.yy_act_goods_exchange.cfg_list[i].id == info.yy_act_goods_exchange.id)
                    {
                        cfg = ActCfg.yy_act_goods_exchange.cfg_list[i]; 
                        break;
                    }
                }
                // An id of 0 or an unknown id opens no prize dialog, while the exchange event
                // below is still posted.
                if(cfg != null && id != 0)
                {
                    List<PrizeDialog.PrizeItemInfo> rewardList = new List<PrizeDialog.PrizeItemInfo>();
                    // Each reward in goods_to becomes a prize item, using name as its id, count as
                    // its quantity and type cast to an item type.
                    for(int i = 0;i < cfg.goods_to.Count;++i)
                    {
                        MsgActGoodsCfg vitem = cfg.goods_to[i];
                        PrizeDialog.PrizeItemInfo vinfo = new PrizeDialog.PrizeItemInfo();
                        vinfo.mID = vitem.name;
                        vinfo.mNum = vitem.count;
                        vinfo.mType = (AnyItemType)vitem.type;
                        rewardList.Add(vinfo);
                    }
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(rewardList);
                }
                var msg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.YYACT_GOODSEXCHANGESUCCSS);
                // Sends the stored player data, which at this point is the reply's own.
                msg.AddParam("playerdata", mMsgYYActGoodsExhangePlayerDataa);
                Singleton<EventManager>.GetSingleton().PostEvent(msg);
            }
        }

        //刷新红点
        public bool RefreshRedPoint()
        {
            if(ActCfg == null)
            {
              return false;;
            }

            if(ActCfg.yy_act_goods_exchange == null)
            {
                return false;;
            }

            if(mMsgYYActGoodsExhangePlayerDataa == null)
            {
                return false;;
            }

            // An entry lights the red point when the player meets its level and VIP requirements,
            // has used fewer exchanges than allowed and holds every required good. Example:
            // need_level 10, need_vip 0, times 3, player level 12, 2 uses so far and enough goods
            // returns true; with 3 uses that entry is skipped.
            for(int i = 0; i < ActCfg.yy_act_goods_exchange.cfg_list.Count; i++)
            {
                MsgYYActGoodsExchangeItem cfg = ActCfg.yy_act_goods_exchange.cfg_list[i];
                if (PlayState.mainPlayer.Attribute.mLevel >= cfg.need_level && PlayState.mainPlayer.Attribute.mVIPLevel >= cfg.need_vip)
                {
                    int usedTimes = CurCondIsExTimes(cfg);
                    bool isEnough = IsCurActAllGoodsIsEnough(cfg);
                    if (usedTimes < cfg.times && isEnough)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        //判断一个物品是否足够
        private bool IsCurCondNumEnough(MsgActGoodsCfg cfg)
        {
            // A good is enough when the held amount for its type and name is at least the required
            // count, so an equal count passes.
            if (CommonUtils.GetAnyNumByType((AnyItemType)cfg.type, cfg.name) < cfg.count)
            {
                return false;
            }
            return true;
        }

        //判断当前这条活动需要的物品是否满足
        private bool IsCurActAllGoodsIsEnough(MsgYYActGoodsExchangeItem info)
        {
            // Stops at the first good that falls short; an entry with no required goods counts as
            // enough.
            for(int i = 0;i < info.goods_from.Count; i++)
            {
                if (!IsCurCondNumEnough(info.goods_from[i]))
                {
                    return false;
                }
            }
            return true;
        }



        //判断当前这个条件限制次数
        private int CurCondIsExTimes(MsgYYActGoodsExchangeItem info)
        {
            // Returns the times of the first record with the entry's id; no record means the entry
            // was never exchanged, so the count is 0.
            for(int i = 0;i < mMsgYYActGoodsExhangePlayerDataa.data_list.Count; i++)
            {
                if(mMsgYYActGoodsExhangePlayerDataa.data_list[i].id == info.id)
                {
                    return mMsgYYActGoodsExhangePlayerDataa.data_list[i].times;
                }
            }
            return 0;
        }

        public override YYActivityType GetYYActType()
        {
            return YYActivityType.YYACT_GOODS_EXCHANGE;
        }

    }
}
