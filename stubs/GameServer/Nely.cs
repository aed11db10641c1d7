// Stand-in for the game's server: the daily challenges (NELY): drawing the mode, the ranking,
// entering a mode's region at the difficulty the client's NierDifficulty.txt names (with
// spot-the-difference's monsters from its RegionLogic library), a sweep, buying tickets at the
// price of its NierShop.txt.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NetProto;

namespace GameServer
{
    public partial class PlayerData
    {
        /// <summary>The daily challenges' last mode drawn, kept when a play or a sweep clears the drawn one.</summary>
        public int LastDailyActType;
    }

    public partial class StandInServer
    {
        /// <summary>
        /// A draw gives the next mode after the last one drawn (parkour, boss damage,
        /// spot-the-difference, then parkour again); a redraw (optType 1) costs the diamonds of
        /// NierShop.txt's redraw line.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestDailyActType)]
        private void OnRequestDailyActType(MsgRequestDailyActType request)
        {
            if (request.optType == 1 && !SpendDiamonds(int.Parse(NierShopValue(13))))
            {
                return;
            }
            Data.LastDailyActType = Data.LastDailyActType % 3 + 1;
            Data.Info.CurDailyActType = Data.LastDailyActType;
            Save();
            CMsgDailyuActType ret = new CMsgDailyuActType();
            ret.type = (DailyActivityType)Data.Info.CurDailyActType;
            ret.MostScore.AddRange(Data.Info.MostScore);
            Reply(NET_MSG_S2C.NET_CCMsgRequestDAilyActType_Ret, ret);
        }

        [Answers(NET_MSG_C2S.NET_CCMsgRequestDailyActRankList)]
        private void OnRequestDailyActRankList(MsgRequestDailyActRankLsit request)
        {
            MsgDailyActRankData ret = new MsgDailyActRankData();
            ret.type = request.type;
            ret.rank_list = RankList(eRankType.RT_DAILYACT);
            Reply(NET_MSG_S2C.NET_CCMsgRequestDailyActRankList_Ret, ret);
        }

        /// <summary>
        /// A challenge takes a ticket and changes to the region of its mode and difficulty. A sweep
        /// (SaoDang) takes a ticket and the diamonds of NierScore.txt's "@ SaoDang" line (the cost
        /// the client confirms) and is answered at once as a sweep's result (type 1) with the
        /// difficulty's best mark (MostScore).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestEnterDailyActRegion)]
        private void OnRequestEnterDailyActRegion(MsgRequestEnterDailyActRegion request)
        {
            string[] row = TableRows("NierDifficulty.txt").Find(r => r[0] == ((int)request.Type).ToString() && r[1] == ((int)request.Level).ToString());
            if (row == null || Data.Info.DailyActTicket <= 0 || (request.SaoDang && !SpendDiamonds(int.Parse(TableValue("NierScore.txt", "SaoDang")))))
            {
                return;
            }
            Data.Info.DailyActTicket--;
            Data.Info.CurDailyActType = 0;
            Save();
            PushAttri(EAttriType.EAT_DailyActTicket, Data.Info.DailyActTicket);
            if (request.SaoDang)
            {
                CCMsgResultDailyActToclinet swept = new CCMsgResultDailyActToclinet();
                swept.type = 1;
                swept.Mark = Data.Info.MostScore[(int)request.Level];
                Reply(NET_MSG_S2C.NET_CCMsgResultDailyActRegion_Ret, swept);
                return;
            }
            // The modes' regions and lineups: parkour 23, boss damage 24, spot the difference 25.
            switch (request.Type)
            {
                case DailyActivityType.E_DAT_PAOKU:
                    SendFighters(int.Parse(row[3]), 23, eFormationType.FORMATION_TYPE_PAOKU);
                    break;
                case DailyActivityType.E_DAT_DAZHUANG:
                    SendFighters(int.Parse(row[3]), 24, eFormationType.FORMATION_TYPE_DAZHUANG);
                    break;
                default:
                    PushRandomMonsters(119 + (int)request.Level, int.Parse(row[3]));
                    SendFighters(int.Parse(row[3]), 25, eFormationType.FORMATION_TYPE_ZHAOCHA);
                    break;
            }
            CCMsgChangeRegion ret = new CCMsgChangeRegion();
            ret.region_res_id = int.Parse(row[3]);
            Reply(NET_MSG_S2C.NET_CSMsgChangeRegionRet, ret);
        }

        /// <summary>
        /// A challenge's end as the client saw it (a run out of time, a fall too many, ...): the
        /// result as sent, with no score of the server's own, and the time of the play (the next
        /// waits NierShop's WanFaCD from it).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgResultDailyActRegion)]
        private void OnResultDailyActRegion(CCMsgResultDailyAct result)
        {
            CCMsgResultDailyActToclinet ret = new CCMsgResultDailyActToclinet();
            ret.type = 0;
            ret.result = (int)result.result;
            ret.lastplaytime = Now();
            Data.Info.LastDailyPlayTime = ret.lastplaytime;
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgResultDailyActRegion_Ret, ret);
        }

        /// <summary>
        /// Spot-the-difference's monsters (6530) for each wave of the region's logic: the first
        /// plain monster of the difficulty's library (GameData/RegionLogic/120_gk.xml for
        /// difficulty 1, ...) in every place but the last, which takes its look-alike of Replace.
        /// </summary>
        private void PushRandomMonsters(int library, int region)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "GameData", "RegionLogic");
            XElement random = XDocument.Load(Path.Combine(dir, library + "_gk.xml")).Root.Element("RandomMonsetr");
            XElement plain = random.Element("library").Element("monster");
            XElement lookAlike = random.Element("Replace").Elements("monster").First(m => (string)m.Attribute("id") == (string)plain.Attribute("replaceID"));
            MsgRandomMonsterArea monsters = new MsgRandomMonsterArea();
            monsters.guid = (ulong)++mLastKeyMsg;
            foreach (XElement area in XDocument.Load(Path.Combine(dir, region + "_gk.xml")).Descendants("Area"))
            {
                foreach (XElement wave in area.Elements("Difficulty").Elements("MonsterWave"))
                {
                    MsgRandomMonsterArea.AreaMonsters one = new MsgRandomMonsterArea.AreaMonsters();
                    one.area_id = (int)area.Attribute("Id");
                    one.monster_wave_id = (int)wave.Attribute("Id");
                    for (int i = 1; i < wave.Elements("monster").Count(); i++)
                    {
                        one.common_monster_list.Add((string)plain.Attribute("name"));
                    }
                    one.special_monster_list.Add((string)lookAlike.Attribute("name"));
                    monsters.area_list.Add(one);
                }
            }
            Push(NET_MSG_S2C.NET_SCMsgSyncRandomMonsterToClient, monsters);
        }

        /// <summary>Tickets cost the diamonds of NierShop.txt's ticket price line each.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgBuyDailyActTicket)]
        private void OnBuyDailyActTicket(MsgBuyDailyActTicket request)
        {
            if (request.TicketNum <= 0 || !SpendDiamonds(request.TicketNum * int.Parse(NierShopValue(17))))
            {
                return;
            }
            Data.Info.DailyActTicket += request.TicketNum;
            Data.Info.BuyDailyaActTicketCount += request.TicketNum;
            Save();
            PushAttri(EAttriType.EAT_DailyActTicket, Data.Info.DailyActTicket);
            PushAttri(EAttriType.EAT_BuyDailyActTicketCount, Data.Info.BuyDailyaActTicketCount);
        }

        /// <summary>
        /// Goods of the points shop (shop_type 0 the old goods, 1 the new) for points: the
        /// stock goes down, the points are spent and the goods given.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestBuyDailyActShopGoods)]
        private void OnBuyDailyActShopGoods(MsgBuyDailyActShopGoods request)
        {
            List<MsgDailyActShopGoods> shop = request.shop_type == 0 ? Data.Info.oldShopGoods : Data.Info.newShopGoods;
            MsgDailyActShopGoods goods = shop.Find(g => g.goodsName == request.goods_ori_name);
            if (goods == null || request.goods_num <= 0 || request.goods_num > goods.StockNum
                || Data.Info.DailyActScore < goods.cost * request.goods_num)
            {
                return;
            }
            goods.StockNum -= request.goods_num;
            Data.Info.DailyActScore -= goods.cost * request.goods_num;
            PushAttri(EAttriType.EAT_DailyActScore, Data.Info.DailyActScore);
            ChangeGoods(goods.goodsName, request.goods_num);
            Save();
            MsgBuyDailyActShopGoods ret = new MsgBuyDailyActShopGoods();
            ret.shop_type = request.shop_type;
            ret.goods_ori_name = goods.goodsName;
            ret.goods_num = goods.StockNum;
            Reply(NET_MSG_S2C.NET_CCMsgUpdateDailyActShopGoods, ret);
        }

        /// <summary>The value of a line of NierShop.txt's head, counted from 0 (the client reads them by position).</summary>
        private static string NierShopValue(int line)
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "GameData", "NierShop.txt"));
            return lines[line].Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries)[1];
        }
    }
}
