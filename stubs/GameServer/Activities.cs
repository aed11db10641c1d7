// Stand-in for the game's server: the operations activities (jobs J52, J53): claiming a goal's
// rewards (seven-day, first-charge, goal and single-charge events), buying a limited-discount or
// bargain pack, drawing the limited hero and the treasure bowl, the fight-power ranking, the
// hub's daily stamina, a pushed offer, the novice privilege and the double-charge cards. The activities and the player's progress in them are the player file's ActCfg
// and yyactdata; a goal is claimable when the player's data lists it finished. The goals' progress
// that the player's data holds (level, logins, stages ...) is counted as the player enters.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class PlayerData
    {
        /// <summary>The days the player has entered the game on (Activities.cs CountLogin), the last one's date.</summary>
        public int LoginDays;
        public string LastLoginDay = "";

        /// <summary>The novice privilege: its daily prizes, and the player's state in it (sent as the hall opens).</summary>
        public CCMsgActivityNovicePrivilegeCfg NovicePrivilegeCfg;
        public CCMsgActivityNovicePrivilegeInfo NovicePrivilege;

        /// <summary>The player's double-charge cards, shown once a session as the hall opens.</summary>
        public CCMsgDoubleChargeCard DoubleChargeCards;
    }

    public partial class StandInServer
    {
        /// <summary>One operation on an activity: a claim or a purchase, by the activity's kind.</summary>
        [Answers(NET_MSG_C2S.NET_C2SMSG_YY_ACT)]
        private void OnYYAct(MsgYYActProto request)
        {
            MsgYYActCfg cfg = Data.Info.ActCfg.Find(c => c.actid == request.id);
            MsgPlayerOneYYActData data = Data.Info.yyactdata.data.Find(d => d.actid == request.id);
            if (cfg == null || data == null)
            {
                return;
            }
            MsgYYActProto ret = new MsgYYActProto();
            ret.id = request.id;
            if (request.yy_act_7_days != null)
            {
                ret.yy_act_7_days = ClaimGoal(cfg.yy_act_7_days_cfg.cfg, data.yy_act_7_days_player_data, request.yy_act_7_days.id);
            }
            else if (request.yy_act_first_charge != null)
            {
                ret.yy_act_first_charge = ClaimGoal(cfg.yy_act_first_charge.cfg, data.yy_act_first_charge_player_data.player_data, request.yy_act_first_charge.id);
            }
            else if (request.yy_act_special_cond != null)
            {
                ret.yy_act_special_cond = ClaimGoal(cfg.yy_act_special_cond_cfg.cfg, data.yy_act_special_cond_player_data, request.yy_act_special_cond.id);
            }
            else if (request.yy_xssj != null)
            {
                ret.yy_xssj = LimitHero(cfg.yy_act_xssj, data.yy_xssj, request.yy_xssj);
                if (ret.yy_xssj == null)
                {
                    return;
                }
            }
            else if (request.yy_act_timeoffshop_player_data != null)
            {
                if (!BuyTimeOff(cfg.yy_act_timeoffshop, data.yy_act_timeoffshop_data, request.yy_act_timeoffshop_player_data))
                {
                    return;
                }
                ret.yy_act_timeoffshop_player_data = data.yy_act_timeoffshop_data;
            }
            else if (request.yy_act_cond != null)
            {
                ret.yy_act_cond = ClaimGoal(cfg.yy_act_cond_cfg, data.yy_act_cond_player_data, request.yy_act_cond.id);
            }
            else if (request.yy_act_buy_goods_player_data != null)
            {
                if (!BuyPack(cfg.yy_act_buy_goods, data.yy_act_buy_goods_player_data, request.yy_act_buy_goods_player_data.id))
                {
                    return;
                }
                ret.yy_act_buy_goods_player_data = data.yy_act_buy_goods_player_data;
            }
            else if (request.yy_ju_bao_pen != null)
            {
                ret.yy_ju_bao_pen = DrawJuBaoPen(cfg.yy_ju_bao_pen_cfg, data.yy_ju_bao_pen, request.yy_ju_bao_pen.id);
                if (ret.yy_ju_bao_pen == null)
                {
                    return;
                }
            }
            else if (cfg.yy_ju_bao_pen_cfg != null)
            {
                // A request with nothing in it: the bowl's recent draws.
                ret.ju_bao_pen_rank = cfg.yy_ju_bao_pen_cfg.yy_ju_bao_pen_rank ?? new MsgYYJuBaoPenRank();
            }
            else if (cfg.yy_act_playerpower_RL != null)
            {
                // A request with nothing in it: the fight-power ranking (the board of Rank.cs).
                ret.yy_act_playerpowerRL = new MsgYYPlayerPowerRL();
                foreach (MsgRankItem item in PlayerBoard(eRankType.RT_FIGHT_V).items)
                {
                    ret.yy_act_playerpowerRL.rank.Add(item.rank);
                    ret.yy_act_playerpowerRL.guid.Add((int)item.guid);
                    ret.yy_act_playerpowerRL.name.Add(item.name);
                    ret.yy_act_playerpowerRL.level.Add(item.level);
                    ret.yy_act_playerpowerRL.power.Add(item.score);
                }
            }
            else
            {
                return;
            }
            Save();
            Reply(NET_MSG_S2C.NET_S2CMSG_YY_ACT, ret);
        }

        /// <summary>
        /// A bargain pack (YYACT_BuyGoods) within its limit, for its price in blue or red diamonds
        /// as it names; its goods are given and the purchase counted. A pack for money goes through
        /// the pay request instead (Pay.cs) and stays unpaid.
        /// </summary>
        private bool BuyPack(MsgYYActBuyGoodsCfg cfg, MsgYYActBuyGoodsPlayerData player, uint id)
        {
            MsgYYActBuyGoodsCfg.MsgYYActBuyGoodsCfgItem item = cfg.cfg_item_list.Find(i => i.id == id);
            MsgYYActBuyGoodsPlayerData.TimesItem bought = player.times_list.Find(t => t.id == id);
            MoneyType money = item != null && item.cost_money_type == MsgYYActBuyGoodsCfg.E_YYActBuyGoodsCostMoneyType.E_CMT_RED ? MoneyType.MT_RedDiamond : MoneyType.MT_BlueDiamond;
            if (item == null || item.cost_money_type == MsgYYActBuyGoodsCfg.E_YYActBuyGoodsCostMoneyType.E_CMT_RMB
                || (bought != null && bought.times >= item.buy_times_limits) || !ChangeMoney(money, -(int)item.cost_money))
            {
                return false;
            }
            if (bought == null)
            {
                bought = new MsgYYActBuyGoodsPlayerData.TimesItem();
                bought.id = id;
                player.times_list.Add(bought);
            }
            bought.times++;
            item.award_list.ForEach(GiveReward);
            return true;
        }

        /// <summary>
        /// The treasure bowl's next turn (the list's entry at the turns taken), at or above its VIP
        /// level, for its price in diamonds: it gives back the price and a bonus in blue diamonds,
        /// a percent drawn from one of its ranges (begin to end, picked by weight; the screen shows
        /// the highest end as the most to win); the draw heads the bowl's recent draws (five kept).
        /// </summary>
        private MsgYYActJuBaoPenPlayerData DrawJuBaoPen(MsgJuBaoPenCfg cfg, MsgYYActJuBaoPenPlayerData player, int id)
        {
            MsgJuBaoPenCfgItem turn = player.times < cfg.ju_bao_pen_list.Count ? cfg.ju_bao_pen_list[player.times] : null;
            if (turn == null || turn.id != id || turn.need_vip > int.Parse(VipRow()[0]) || !SpendDiamonds(turn.cost_money))
            {
                return null;
            }
            int bonus = DrawRatio(turn.add_ratio_list);
            player.times++;
            player.get_money = turn.cost_money + turn.cost_money * bonus / 100;
            ChangeMoney(MoneyType.MT_BlueDiamond, player.get_money);
            cfg.yy_ju_bao_pen_rank = cfg.yy_ju_bao_pen_rank ?? new MsgYYJuBaoPenRank();
            MsgJuBaoPenRankItem draw = new MsgJuBaoPenRankItem();
            draw.player_name = Data.Name;
            draw.add_money = player.get_money;
            cfg.yy_ju_bao_pen_rank.yy_ju_bao_pen_rank.Add(draw);
            while (cfg.yy_ju_bao_pen_rank.yy_ju_bao_pen_rank.Count > 5)
            {
                cfg.yy_ju_bao_pen_rank.yy_ju_bao_pen_rank.RemoveAt(0);
            }
            MsgYYActJuBaoPenPlayerData ret = new MsgYYActJuBaoPenPlayerData();
            ret.id = id;
            ret.times = player.times;
            ret.get_money = player.get_money;
            ret.error_type = ErrorType.E_ET_SUCCESS;
            return ret;
        }

        /// <summary>A percent from the ranges: a range by its weight, then a whole percent within it.</summary>
        private static int DrawRatio(List<MsgJuBaoPenCfgItem.MsgAddRatioInfo> ranges)
        {
            int total = 0;
            ranges.ForEach(r => total += r.weight);
            int pick = total > 0 ? Random.Shared.Next(total) : 0;
            foreach (MsgJuBaoPenCfgItem.MsgAddRatioInfo range in ranges)
            {
                if (pick < range.weight)
                {
                    return Random.Shared.Next(range.begin, range.end + 1);
                }
                pick -= range.weight;
            }
            return 0;
        }

        /// <summary>
        /// A finished, unclaimed goal is marked claimed and its rewards given; any other id changes
        /// nothing and says why.
        /// </summary>
        private MsgYYCondActOnProto ClaimGoal(MsgYYActCondCfg cfg, MsgYYActCondPlayerData player, int id)
        {
            MsgYYCondActOnProto ret = new MsgYYCondActOnProto();
            ret.id = id;
            ret.player_data = player;
            MsgYYActCondCfgItem item = cfg.cfg_item_list.Find(i => i.id == id);
            MsgYYActCondPlayerData.FinishData finish = player.finish_data_list.Find(f => f.id == id);
            if (item == null)
            {
                ret.error_type = E_YYAct_OnProto_ErrorType.E_YY_OP_ET_ID_ERROR;
            }
            else if (finish == null)
            {
                ret.error_type = E_YYAct_OnProto_ErrorType.E_YY_OP_ET_NOT_FINISH;
            }
            else if (finish.is_get)
            {
                ret.error_type = E_YYAct_OnProto_ErrorType.E_YY_OP_ET_ALREADY_GET;
            }
            else
            {
                finish.is_get = true;
                item.award_list.ForEach(GiveReward);
                ret.error_type = E_YYAct_OnProto_ErrorType.E_YY_OP_ET_SUCCESS;
            }
            return ret;
        }

        /// <summary>
        /// A number of one discounted pack (goods_res_name "type*name*count") at its price, within
        /// the player's and the server-wide limits (0: none); the packs' goods are given.
        /// </summary>
        private bool BuyTimeOff(MsgYYActTimeOffShopCfg cfg, MsgYYActTimeOffShopPlayerData player, MsgYYActTimeOffShopPlayerData buy)
        {
            MsgTimeOffShopCell cell = cfg.item.Find(c => c.goodid == buy.goods_res_name);
            MsgYYActTimeOffShopData bought = player.yy_act_timeoffshop.Find(b => b.item == buy.goods_res_name);
            if (cell == null || bought == null || buy.goods_count <= 0
                || (cell.playerLimit > 0 && bought.player_cnt + buy.goods_count > cell.playerLimit)
                || (cell.globalLimit > 0 && bought.global_cnt + buy.goods_count > cell.globalLimit)
                || !SpendDiamonds(cell.price * buy.goods_count))
            {
                return false;
            }
            bought.player_cnt += buy.goods_count;
            bought.global_cnt += buy.goods_count;
            string[] goods = cell.goodid.Split('*');
            GiveReward(ActGoods(int.Parse(goods[0]), goods[1], int.Parse(goods[2]) * buy.goods_count));
            return true;
        }

        // Points a draw of the limited hero gives, and the ranking's version (the client asks
        // again when it changes).
        private const int LimitHeroPoints = 10;
        private int mRankingVersion;

        /// <summary>
        /// The limited hero (its hero in strPicOrModel): the ranking (the one player), a draw
        /// (free once its cool-down has passed, else for its price) or ten, each a card of the
        /// hero and some points, or a point chest once its points are reached.
        /// </summary>
        private MsgYYXSSJ LimitHero(MsgXSSJCfg cfg, MsgYYXSSJ player, MsgYYXSSJ request)
        {
            MsgYYXSSJ ret = new MsgYYXSSJ();
            ret.opt = request.opt;
            int draws = 0;
            switch ((MsgYYXSSJ.XSSJOpt)request.opt)
            {
                case MsgYYXSSJ.XSSJOpt.XSSJOPT_QUERY:
                    if (player.jifen > 0)
                    {
                        MsgXSSJRankItem me = new MsgXSSJRankItem();
                        me.guid = Data.DynId;
                        me.player_name = Data.Name;
                        me.jifen = player.jifen;
                        me.rankid = 1;
                        ret.rank_list.Add(me);
                    }
                    ret.param = ++mRankingVersion;
                    return ret;
                case MsgYYXSSJ.XSSJOpt.XSSJOPT_ONCE:
                    DateTime now = DateTime.Now;
                    if (string.IsNullOrEmpty(player.lastfreetime)
                        || DateTime.Parse(player.lastfreetime, CultureInfo.InvariantCulture).AddSeconds(cfg.freecostcd) <= now)
                    {
                        player.lastfreetime = now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    }
                    else if (!SpendDiamonds(cfg.oncecost))
                    {
                        return null;
                    }
                    draws = 1;
                    break;
                case MsgYYXSSJ.XSSJOpt.XSSJOPT_TEN:
                    if (!SpendDiamonds(cfg.tencost))
                    {
                        return null;
                    }
                    draws = 10;
                    break;
                case MsgYYXSSJ.XSSJOpt.XSSJOPT_PRIZE:
                    MsgXSSJPrize chest = cfg.prize.Find(p => p.needjifen == request.param);
                    if (chest == null || player.jifen < chest.needjifen || player.getprize.Contains(chest.needjifen))
                    {
                        return null;
                    }
                    player.getprize.Add(chest.needjifen);
                    chest.award_list.ForEach(GiveReward);
                    ret.param = chest.needjifen;
                    return ret;
                default:
                    return null;
            }
            int hero = int.Parse(cfg.strPicOrModel);
            CCMsgOpenBaoXiangToClint drawn = new CCMsgOpenBaoXiangToClint();
            for (int i = 0; i < draws; i++)
            {
                GiveHeroCard(hero);
                CCMsgOpenBaoXiang_Ret card = new CCMsgOpenBaoXiang_Ret();
                card.award_list.Add(ActGoods(1, cfg.strPicOrModel, 1));
                drawn.prize.Add(card);
            }
            player.jifen += draws * LimitHeroPoints;
            ret.jifen = player.jifen;
            ret.lastfreetime = player.lastfreetime;
            ret.param = -1;
            Push(NET_MSG_S2C.NET_CCMsgRequestXSSJBaoXiangRet, drawn);
            return ret;
        }

        /// <summary>
        /// The next-day hero (SecondLoginDayPrize.txt's hero), once: a card of him when he is held.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgPrizeSecondLoginDayWJ)]
        private void OnPrizeSecondLoginDay()
        {
            if (!Data.Info.DrawSecondDayLoginEnable || Data.Info.isDrawSecondDayLoginPrized)
            {
                return;
            }
            Data.Info.isDrawSecondDayLoginPrized = true;
            // The table's lines are "ISOpen <value>" and "HeroID <value>".
            string hero = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "GameData", "SecondLoginDayPrize.txt"))[1].Split('\t')[1];
            GiveHeroCard(int.Parse(hero));
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgPrizeSecondLoginDayWJ_Ret, new CCMsgPrizeSecondLoginDayWJ_Ret());
        }

        /// <summary>One card of a hero the player holds.</summary>
        private void GiveHeroCard(int index)
        {
            CMsgWuJiang hero = Data.Info.vWuJiangs.Find(w => w.index == index);
            if (hero == null)
            {
                return;
            }
            hero.cardnum++;
            CCSMsgWuJiangAttriUpdate update = new CCSMsgWuJiangAttriUpdate();
            update.Index = index;
            update.Type = EWuJiangAttriType.EWJAT_CARDNUM;
            update.iValue = hero.cardnum;
            Push(NET_MSG_S2C.NET_CSMsgWuJiangAttriUpdate, update);
        }

        /// <summary>
        /// A stamina window of GetTiLi.txt (id): taken once a day; opt 1 buys a missed one at its
        /// diamond price. Whether the window is open is the client's to show.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestGetTiLi)]
        private void OnGetTiLi(CCMsgGetTiLi get)
        {
            string[] row = TableRows("GetTiLi.txt").Find(r => int.Parse(r[0]) == get.id);
            if (row == null || Data.Info.gettiid.Contains(get.id) || (get.opt == 1 && !SpendDiamonds(int.Parse(row[4]))))
            {
                return;
            }
            Data.Info.gettiid.Add(get.id);
            ChangeMoney(MoneyType.MT_TILI, int.Parse(row[3]));
            Save();
            CCMsgeGetTiLiRet ret = new CCMsgeGetTiLiRet();
            ret.tili = int.Parse(row[3]);
            ret.gettiid.AddRange(Data.Info.gettiid);
            Reply(NET_MSG_S2C.NET_CCMsgRequestGetTiLi_Ret, ret);
        }

        // The connection the waiting offer and the double-charge cards were last pushed to: once a session.
        private object mOfferPushedTo;

        /// <summary>
        /// The hall asks for the activities' updates when it opens; the activities stay as the
        /// player file has them. The novice privilege is sent, and a waiting offer and the
        /// double-charge cards are pushed (once a session).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgRequestUpdateActCfg)]
        private void OnRequestUpdateActCfg()
        {
            if (Data.NovicePrivilegeCfg != null && Data.NovicePrivilege != null)
            {
                // The config first: the client reads it as the player's state arrives.
                Reply(NET_MSG_S2C.NET_CCMsgNovicePrivilegeCfg, Data.NovicePrivilegeCfg);
                Reply(NET_MSG_S2C.NET_CCMsgNovicePrivilegeInfo, Data.NovicePrivilege);
            }
            if (mOfferPushedTo == mReplyTo)
            {
                return;
            }
            mOfferPushedTo = mReplyTo;
            if (Data.TuiSong != null && Data.TuiSong.ID != 0)
            {
                Reply(NET_MSG_S2C.NET_CCMsgUpdateTuiSongInfo, Data.TuiSong);
            }
            if (Data.DoubleChargeCards != null && Data.DoubleChargeCards.DoubleChargeCard.Count > 0)
            {
                Reply(NET_MSG_S2C.NET_CCMsgPopDoubleChargeCard, Data.DoubleChargeCards);
            }
        }

        /// <summary>
        /// The novice privilege's prize of the day (prizeday), once a day when the player's total
        /// reaches its charge: the day's prize as the screen shows it (the last of that day); the
        /// player's state is sent again.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgNovicePrivilege_GetPrize)]
        private void OnNovicePrivilegeGetPrize()
        {
            CCMsgActivityNovicePrivilegeInfo info = Data.NovicePrivilege;
            CCMsgNovicePrivilegeDaliyPrize prize = null;
            if (Data.NovicePrivilegeCfg != null && info != null && info.prizeday > 0 && !info.todayHasPrized)
            {
                prize = Data.NovicePrivilegeCfg.daliyPrize.FindLast(d => d.day == info.prizeday);
            }
            if (prize == null || prize.chargevalue > info.totalchargedvalue)
            {
                return;
            }
            prize.goodslist.ForEach(g => GiveReward(ActGoods(g.goodstype, g.goodsname, g.goodscount)));
            info.todayHasPrized = true;
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgNovicePrivilegeInfo, info);
        }

        /// <summary>
        /// The waiting offer, for its price in red diamonds; its goods are given and it is gone.
        /// An offer sold for money goes through the pay request instead.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestTuiSongBuy)]
        private void OnTuiSongBuy(CMsgTuiSongBuy buy)
        {
            CCMsgTuiSongInfo offer = Data.TuiSong;
            if (offer == null || offer.ID != buy.buyid || offer.RMBGoodsID != 0 || !ChangeMoney(MoneyType.MT_RedDiamond, -offer.newPrice))
            {
                return;
            }
            offer.GoodsInfo.ForEach(g => ChangeGoods(g.oriName, g.count));
            Data.TuiSong = null;
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgRequestTuisSongBuy_Ret, null);
        }

        /// <summary>
        /// After a charge of some diamonds: the first-charge events count the charge and the
        /// diamonds, their goals reached (32: first charge, 33: second, 20: diamonds charged) are
        /// finished, and the client is told.
        /// </summary>
        private void CountFirstCharge(int diamonds)
        {
            foreach (MsgYYActCfg cfg in Data.Info.ActCfg)
            {
                MsgPlayerOneYYActData data = Data.Info.yyactdata.data.Find(d => d.actid == cfg.actid);
                if (cfg.yy_act_first_charge == null || data == null || data.yy_act_first_charge_player_data == null)
                {
                    continue;
                }
                MsgYYActFirstChargePlayerData charge = data.yy_act_first_charge_player_data;
                charge.charge_times++;
                MsgYYActCondCnt total = charge.player_data.total_cnt_list.Find(c => c.target_type == 20);
                if (total == null)
                {
                    total = new MsgYYActCondCnt();
                    total.target_type = 20;
                    charge.player_data.total_cnt_list.Add(total);
                }
                total.target_param += diamonds;
                foreach (MsgYYActCondCfgItem item in cfg.yy_act_first_charge.cfg.cfg_item_list)
                {
                    bool reached = item.target_type == 32 ? charge.charge_times >= 1
                        : item.target_type == 33 ? charge.charge_times >= 2
                        : item.target_type == 20 && total.target_param >= item.target_param;
                    if (reached && !charge.player_data.finish_data_list.Exists(f => f.id == item.id))
                    {
                        MsgYYActCondPlayerData.FinishData finish = new MsgYYActCondPlayerData.FinishData();
                        finish.id = item.id;
                        charge.player_data.finish_data_list.Add(finish);
                    }
                }
                MsgYYActProto update = new MsgYYActProto();
                update.id = cfg.actid;
                update.yy_act_cond_cnt = total;
                update.yy_act_first_charge = new MsgYYCondActOnProto();
                update.yy_act_first_charge.player_data = charge.player_data;
                Push(NET_MSG_S2C.NET_S2CMSG_YY_ACT, update);
            }
        }

        /// <summary>An entry into the game: the first of a day counts one login day more.</summary>
        private void CountLogin()
        {
            string today = DateTime.Today.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
            if (Data.LastLoginDay != today)
            {
                Data.LastLoginDay = today;
                Data.LoginDays++;
            }
        }

        /// <summary>
        /// The goal events' (seven-day, special goals) progress where the player's data holds it:
        /// each such goal's counter is set, and a goal reached (on the seven-day event, one of its
        /// days so far: open_time up to cur_day) is finished.
        /// </summary>
        private void CountGoals()
        {
            foreach (MsgYYActCfg cfg in Data.Info.ActCfg)
            {
                MsgPlayerOneYYActData data = Data.Info.yyactdata.data.Find(d => d.actid == cfg.actid);
                if (data == null)
                {
                    continue;
                }
                if (cfg.yy_act_7_days_cfg != null && data.yy_act_7_days_player_data != null)
                {
                    CountGoals(cfg.yy_act_7_days_cfg.cfg, data.yy_act_7_days_player_data, data.yy_act_7_days_player_data.cur_day);
                }
                if (cfg.yy_act_special_cond_cfg != null && data.yy_act_special_cond_player_data != null)
                {
                    CountGoals(cfg.yy_act_special_cond_cfg.cfg, data.yy_act_special_cond_player_data, int.MaxValue);
                }
            }
        }

        private void CountGoals(MsgYYActCondCfg cfg, MsgYYActCondPlayerData player, int day)
        {
            foreach (MsgYYActCondCfgItem item in cfg.cfg_item_list)
            {
                long value;
                if (!GoalValue(item.target_type, out value))
                {
                    continue;
                }
                MsgYYActCondCnt count = player.total_cnt_list.Find(c => c.target_type == item.target_type);
                if (count == null)
                {
                    count = new MsgYYActCondCnt();
                    count.target_type = item.target_type;
                    player.total_cnt_list.Add(count);
                }
                count.target_param = value;
                if (value >= item.target_param && item.open_time <= day && !player.finish_data_list.Exists(f => f.id == item.id))
                {
                    MsgYYActCondPlayerData.FinishData finish = new MsgYYActCondPlayerData.FinishData();
                    finish.id = item.id;
                    player.finish_data_list.Add(finish);
                }
            }
        }

        /// <summary>
        /// A goal type's value from the player's data (E_YYAct_TargetType): logged in (1), the
        /// level (2), the fight power (18), the normal and elite stages cleared (22, 23), the days
        /// logged in (24), the tower's highest floor cleared (31); false for the others.
        /// </summary>
        private bool GoalValue(int type, out long value)
        {
            switch ((msg_php.E_YYAct_TargetType)type)
            {
                case msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN:
                    value = 1;
                    return true;
                case msg_php.E_YYAct_TargetType.E_YY_TT_PLAYER_LEVEL:
                    value = Data.Info.level;
                    return true;
                case msg_php.E_YYAct_TargetType.E_YY_TT_FIGHT_POWER:
                    value = FightPower();
                    return true;
                case msg_php.E_YYAct_TargetType.E_YY_TT_FINISH_NORMAL_FB_CNT:
                    value = Data.Info.FBStar.FindAll(f => f.res_id_and_level % 10 == 1 && f.star > 0).Count;
                    return true;
                case msg_php.E_YYAct_TargetType.E_YY_TT_FINISH_JINYING_FB_CNT:
                    value = Data.Info.FBStar.FindAll(f => f.res_id_and_level % 10 == 2 && f.star > 0).Count;
                    return true;
                case msg_php.E_YYAct_TargetType.E_YY_TT_LOGIN_ADD_UP:
                    value = Data.LoginDays;
                    return true;
                case msg_php.E_YYAct_TargetType.E_YY_TT_SHI_LIAN_MAX_LEVEL:
                    value = 0;
                    foreach (MsgShiLianLevelPlayerData floor in Data.Info.act_data.shi_lian.level_data)
                    {
                        value = Math.Max(value, floor.id);
                    }
                    return true;
                default:
                    value = 0;
                    return false;
            }
        }
    }
}
