/*
 * Holds the current limited-time exchange activity and reacts to its server updates. UnPacket
 * clears both prize lists, copies the packet's scalar fields and rebuilds the ExchangePrize and
 * ExchangeRankPrize entries in packet order. It then adjusts open windows: a closed activity shows
 * a prompt and closes both exchange windows, and an open one refreshes the ExchangeInATime window.
 * The main hall entry is updated whenever that hall is open.
 */
using System.Collections.Generic;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    /// <summary>
    /// One exchange prize row; these defaults hold only until UnPacket overwrites all six fields.
    /// </summary>
    public class ExchangePrize
    {
        public string oriName = "";
        public int star = 1;
        public int xunzhangLevel = 1;
        public int xunzhangNum = 1;
        public int rongyuNum = 1;
        public int goodsNum = 0;
    }

    /// <summary>
    /// One rank reward row, copied field by field from the packet; LimitCnt takes the packet's
    /// RankLimit.
    /// </summary>
    public class ExchangeRankPrize
    {
        public int JinBi;
        public int Rmb;
        public int YingPo;
        public string Goods1Name;
        public int Goods1Num;
        public string Goods2Name;
        public int Goods2Num;
        public int LimitCnt;
    }

    public class ExchangeInATimeInfo
    {
        public bool IsOpenExchange = false;

        public string tokenOriname = "";
        public int onceSpend = 0;
        public int tenSpend = 0;
        public int oncetokencost = 0;
        public int tentokencost = 0;

        public string rongyuName = "";
        public List<string> xunzhangName = null;
        /// <summary>
        /// Placeholder text until the first update; UnPacket copies endtime in as a string without
        /// parsing it.
        /// </summary>
        public string endTime = "1980-00-00 00:00:00";

        public int myExchangeRank = 0;

        public List<ExchangePrize> listExchangePrize = new List<ExchangePrize>();
        public List<ExchangeRankPrize> listExhangeRankPrize = new List<ExchangeRankPrize>();

        public void UnPacket(CMsgUpdateLTExchangeInfo info)
        {
            // The lists are cleared first, so each update replaces the previous prize set instead
            // of adding to it.
            listExchangePrize.Clear();
            listExhangeRankPrize.Clear();

            // Only an activeonoff value of 1 counts as open; any other value closes the activity.
            IsOpenExchange = info.activeonoff == 1 ? true : false;
            onceSpend = (int)info.oncermbcost;
            tenSpend = (int)info.tenrmbcost;
            tokenOriname = info.tokenname;
            oncetokencost = (int)info.oncetokencost;
            tentokencost = (int)info.tentokencost;
            rongyuName = info.honourname;
            xunzhangName = info.medalname;
            endTime = info.endtime;
            myExchangeRank = info.rankid;

            for (int i = 0; i < info.Prize.Count; i++)
            {
                var ep = new ExchangePrize();
                ep.oriName = info.Prize[i].moriname;
                ep.goodsNum = (int)(info.Prize[i].goodsnum);
                ep.rongyuNum = (int)(info.Prize[i].honournum);
                ep.star = (int)(info.Prize[i].goodsstar);
                ep.xunzhangLevel = (int)(info.Prize[i].medallevel);
                ep.xunzhangNum = (int)(info.Prize[i].medalnum);
                listExchangePrize.Add(ep);
            }

            for (int i = 0; i < info.RankPrize.Count; i++)
            {
                var rankp = new ExchangeRankPrize();
                rankp.JinBi = info.RankPrize[i].JinBi;
                rankp.Rmb = info.RankPrize[i].Rmb;
                rankp.YingPo = info.RankPrize[i].YingPo;
                rankp.Goods1Name = info.RankPrize[i].Goods1Name;
                rankp.Goods1Num = info.RankPrize[i].Goods1Num;
                rankp.Goods2Name = info.RankPrize[i].Goods2Name;
                rankp.Goods2Num = info.RankPrize[i].Goods2Num;
                rankp.LimitCnt = info.RankPrize[i].RankLimit;
                listExhangeRankPrize.Add(rankp);
            }

            // UI handling runs after every field is filled, so Refresh and the entry update read
            // the new data. When the activity is closed, prompt string 100069 from Code.txt is
            // posted only if one of the two exchange windows is open, and both windows are then
            // closed.
            if(!IsOpenExchange)
            {
                if (Singleton<UIModulesManager>.GetSingleton().ExchangeGoods.IsOpen()
                    || Singleton<UIModulesManager>.GetSingleton().ExchangeInATime.IsOpen())
                {
                    var evtMSg = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evtMSg.AddParam("MSG", StrTable.getStr(100069, "Code.txt"));
                    Singleton<EventManager>.GetSingleton().PostEvent(evtMSg);

                    Singleton<UIModulesManager>.GetSingleton().ExchangeGoods.Close();
                    Singleton<UIModulesManager>.GetSingleton().ExchangeInATime.Close();
                }                
            }
            else
            {
                if (Singleton<UIModulesManager>.GetSingleton().ExchangeInATime.IsOpen())
                {
                    Singleton<UIModulesManager>.GetSingleton().ExchangeInATime.Refresh();
                }
            }
            // Runs whether the activity is open or closed, so the hall entry follows
            // IsOpenExchange.
            if(Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.State == UIModulesState.open)
            {
                Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.UpdateExchangeInATimeEntry();
            }
           
        }
    }
}
