// Stand-in for the game's server: recruitment (job J30): single and ten draws from the moon pool
// (summon tickets) and the sun pool (its ticket, else diamonds), with the heroes the client's card
// pool table (CardPool.txt) lists for the pool, in its order.
using System;
using System.Collections.Generic;
using System.Globalization;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        // Key messages the client acknowledges carry a number of their own.
        private int mLastKeyMsg;

        /// <summary>The card pools' state as CCPlayerCardBaoXiangUpdate tells it.</summary>
        private void PushCardPool()
        {
            MsgCardBaoXiang pool = Data.Info.card_bao_xiang;
            CCPlayerCardBaoXiangUpdate update = new CCPlayerCardBaoXiangUpdate();
            update.mBDGetCardTimes = pool.bd_count;
            update.mBDPoolExp = pool.exp;
            update.mBDPoolLevel = pool.level;
            update.mLastRDGetCardTime = pool.rd_time;
            update.mRDTodayGetCardTimes = pool.rd_today;
            update.mTodayGetCardTimes = pool.bd_count + pool.rd_count;
            Push(NET_MSG_S2C.NET_CCPlayerCardBaoXiangUpdate, update);
        }

        /// <summary>
        /// Type 1 (moon) takes CheckCardByBuleForArch tickets a card and adds BuleForCheckCardUpExp
        /// to the pool, which moves to the next grade at that grade's UpgradeExpLimit; type 2 (sun)
        /// takes its ticket, else BaseConsumeForRed diamonds (a ten draw: the last price, ten times,
        /// less RedCheckZheKou). The cards are the pool's heroes in turn, from the count drawn so
        /// far (GainHero). Type 3 is the arena's points chest (Arena.cs).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestOpenCardBaoXiang)]
        private void OnOpenCardBaoXiang(CCMsgOpenCardBaoXiang open)
        {
            Dictionary<string, string> settings = CardPoolSettings();
            MsgCardBaoXiang pool = Data.Info.card_bao_xiang;
            int cards = open.lianchou ? int.Parse(settings[open.type == 1 ? "BuleCheckTimes" : "RedCheckTimes"]) : 1;
            if (open.type == 1)
            {
                if (!TakeGoods(settings["BuleCallCardForFreeGoodsID"], cards * int.Parse(settings["CheckCardByBuleForArch"])))
                {
                    return;
                }
            }
            else if (open.type == 2)
            {
                if (!TakeGoods(settings["RedCallCardForFreeGoodsID"], cards) && !SpendDiamonds(RedDrawPrice(settings, pool, cards)))
                {
                    return;
                }
            }
            else if (open.type == 3)
            {
                OpenArenaChest();
                return;
            }
            else
            {
                return;
            }

            List<int> heroes = PoolHeroes(open.type, open.type == 1 ? Math.Max(pool.level, 1) : int.MaxValue);
            CCMsgOpenCardBaoXiang_Ret ret = new CCMsgOpenCardBaoXiang_Ret();
            for (int i = 0; i < cards; i++)
            {
                int drawn = open.type == 1 ? pool.bd_count++ : pool.rd_count++;
                int index = heroes[drawn % heroes.Count];
                GainHero(index);
                CCMsgCardInfo card = new CCMsgCardInfo();
                card.WuJiangID = index;
                card.Count = 1;
                ret.info.Add(card);
            }
            if (open.type == 1)
            {
                pool.exp += cards * int.Parse(settings["BuleForCheckCardUpExp"]);
                string[] grade = PoolRow(1, pool.level);
                string[] next = PoolRow(1, pool.level + 1);
                if (grade != null && next != null && pool.exp >= int.Parse(grade[4]))
                {
                    pool.exp -= int.Parse(grade[4]);
                    pool.level++;
                }
            }
            else
            {
                pool.rd_today += cards;
                pool.rd_time = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            }
            Save();
            PushCardPool();
            ret.guid = ++mLastKeyMsg;
            ret.opttype = open.type;
            Reply(NET_MSG_S2C.NET_CCMsgRequestOpenCardBaoXiang_Ret, ret);
        }

        private static int RedDrawPrice(Dictionary<string, string> settings, MsgCardBaoXiang pool, int cards)
        {
            string[] prices = settings["BaseConsumeForRed"].Split('|');
            if (cards == 1)
            {
                return int.Parse(prices[Math.Min(pool.rd_today, prices.Length - 1)]);
            }
            return (int)(int.Parse(prices[prices.Length - 1]) * cards * (int.Parse(settings["RedCheckZheKou"]) / 10000.0));
        }

        /// <summary>CardPool.txt's settings, the "# name value" rows.</summary>
        private static Dictionary<string, string> CardPoolSettings()
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            foreach (string[] row in TableRows("CardPool.txt"))
            {
                if (row.Length == 2)
                {
                    settings[row[0]] = row[1];
                }
            }
            return settings;
        }

        /// <summary>A pool's row (type, grade, heroes, cards, exp to the next grade, ...), or null.</summary>
        private static string[] PoolRow(int type, int grade)
        {
            return TableRows("CardPool.txt").Find(r => r.Length == 12 && r[0] == type.ToString() && r[1] == grade.ToString());
        }

        /// <summary>The heroes of a pool's grades up to the one given, in the table's order.</summary>
        private static List<int> PoolHeroes(int type, int grade)
        {
            List<int> heroes = new List<int>();
            foreach (string[] row in TableRows("CardPool.txt"))
            {
                if (row.Length == 12 && row[0] == type.ToString() && int.Parse(row[1]) <= grade && row[2] != "0")
                {
                    foreach (string hero in row[2].Split('|'))
                    {
                        heroes.Add(int.Parse(hero.Split(':')[0]));
                    }
                }
            }
            return heroes;
        }
    }
}
