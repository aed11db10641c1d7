// Stand-in for the game's server: what the hero-growth replies (bag, summon, runes, seals,
// talents, black market) share: the player's counters and goods as those replies change them,
// each change saved by the caller and pushed to the client as the server's updates, and the
// client's own tables where a reply's price or amount is what a table says.
using System;
using System.Collections.Generic;
using System.IO;
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// Adds (or, negative, takes) an amount of a counter that CCSMsgAttriUpdate names and
        /// tells the client the new value; false, changing nothing, when it would go below 0.
        /// </summary>
        private bool AddAttri(EAttriType type, int amount)
        {
            CMsgDetailPlayerInfo info = Data.Info;
            int value;
            switch (type)
            {
                case EAttriType.EAT_JINBI: value = info.jinbi; break;
                case EAttriType.EAT_RMB: value = info.curRMB; break;
                case EAttriType.EAT_FuWenPow: value = info.FuWenPow; break;
                case EAttriType.EAT_FuWenJingHua: value = info.FuWenJingHua; break;
                case EAttriType.EAT_MO_WEN_JIN_CUI: value = info.mo_li_jin_cui; break;
                case EAttriType.EAT_INBORN_XIN_CHEN: value = info.xin_chen; break;
                case EAttriType.EAT_INBORN_XIN_LING: value = info.xing_ling; break;
                default: throw new ArgumentException("no counter for " + type);
            }
            value += amount;
            if (value < 0)
            {
                return false;
            }
            switch (type)
            {
                case EAttriType.EAT_JINBI: info.jinbi = value; break;
                case EAttriType.EAT_RMB: info.curRMB = value; break;
                case EAttriType.EAT_FuWenPow: info.FuWenPow = value; break;
                case EAttriType.EAT_FuWenJingHua: info.FuWenJingHua = value; break;
                case EAttriType.EAT_MO_WEN_JIN_CUI: info.mo_li_jin_cui = value; break;
                case EAttriType.EAT_INBORN_XIN_CHEN: info.xin_chen = value; break;
                case EAttriType.EAT_INBORN_XIN_LING: info.xing_ling = value; break;
            }
            CCSMsgAttriUpdate update = new CCSMsgAttriUpdate();
            update.type = type;
            update.iValue = value;
            Push(NET_MSG_S2C.NET_CSMsgAttriUpdate, update);
            return true;
        }

        /// <summary>The count of goods the player holds by their table name.</summary>
        private int GoodsCount(string oriName)
        {
            CMsgGoods goods = Data.Info.mGoods.Find(g => g.oriName == oriName);
            return goods == null ? 0 : goods.count;
        }

        /// <summary>
        /// Adds (or takes) goods by their table name and tells the client the new count; false,
        /// changing nothing, when fewer are held than taken.
        /// </summary>
        private bool AddGoods(string oriName, int amount)
        {
            int count = GoodsCount(oriName) + amount;
            if (count < 0)
            {
                return false;
            }
            Data.Info.mGoods.RemoveAll(g => g.oriName == oriName);
            CMsgGoods goods = new CMsgGoods();
            goods.oriName = oriName;
            goods.count = count;
            if (count > 0)
            {
                Data.Info.mGoods.Add(goods);
            }
            Push(NET_MSG_S2C.NET_CSMsgUpdateGoodsCountByOriName, goods);
            return true;
        }

        /// <summary>Adds a hero the player does not have yet (1 star) and tells the client.</summary>
        private void AddHero(int index)
        {
            if (Data.Info.vWuJiangs.Exists(w => w.index == index))
            {
                return;
            }
            CMsgWuJiang hero = new CMsgWuJiang();
            hero.index = index;
            hero.stars = 1;
            Data.Info.vWuJiangs.Add(hero);
            CMsgAddWuJiang add = new CMsgAddWuJiang();
            add.wjInfo = hero;
            add.isClientShow = true;
            Push(NET_MSG_S2C.NET_CCMsgAddWuJiang, add);
        }

        /// <summary>
        /// The data rows of one of the client's "#rows" tables (copied beside the program, see
        /// GameServer.csproj): the fields after the leading "#".
        /// </summary>
        private static List<string[]> ClientRows(string file)
        {
            List<string[]> rows = new List<string[]>();
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "GameData", file)))
            {
                string[] items = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length > 1 && items[0] == "#")
                {
                    rows.Add(items[1..]);
                }
            }
            return rows;
        }

        /// <summary>The GoodsList.txt row of goods by name (fields after "#": 0 name, 6 price, 9 attribute, 10 param1).</summary>
        private static string[] GoodsRow(string oriName)
        {
            return ClientRows("GoodsList.txt").Find(r => r[0] == oriName);
        }
    }
}
