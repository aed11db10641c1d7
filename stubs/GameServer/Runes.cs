// Stand-in for the game's server: runes (job J27): collecting the rune energy, its diamond
// and stone speed-ups, levelling a rune, and which rune bonus each formation slot uses (stored as sent).
// Amounts and prices are FuWen.txt's (its sections end with "# end": 1 settings, 2 energy by player
// level and speed-up prices by count, 4 the levels' player level, energy and essence).
using System;
using System.Collections.Generic;
using System.Globalization;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        private const string RuneTime = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// opt 4 collects the filled vessel; opt 1 pays diamonds for the time left (the count's
        /// price per ZuanShiFenZhong minutes) and collects at once; opt 2 does that for as many
        /// collections as the VIP row's daily ones leave (at most 5), each after the first priced
        /// for a whole ShouHuoShiJian hours (FuwenJiasuUI's GetMore). Each collection gives the
        /// player level's energy, is counted and starts the vessel again. opt 3 uses GoodsNum of a
        /// speed-up stone (JiaSuWuPin1/2): the vessel started earlier by the stones' minutes
        /// (GoodsList.txt's param1). The vessel fills in ShouHuoShiJian hours.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgrequestFuWenPowOpt)]
        private void OnFuWenPowOpt(MsgFuWenPowOpt opt)
        {
            CMsgDetailPlayerInfo info = Data.Info;
            DateTime start = DateTime.ParseExact(info.FuWenPowStartTime, RuneTime, CultureInfo.InvariantCulture);
            TimeSpan left = start + TimeSpan.FromHours(int.Parse(RuneSetting("ShouHuoShiJian"))) - DateTime.Now;
            if (opt.opt == 3)
            {
                string[] stone = TableRows("GoodsList.txt").Find(r => r[0] == opt.GoodsName);
                if ((opt.GoodsName != RuneSetting("JiaSuWuPin1") && opt.GoodsName != RuneSetting("JiaSuWuPin2"))
                    || opt.GoodsNum < 0 || (opt.GoodsNum > 0 && !TakeGoods(opt.GoodsName, opt.GoodsNum)))
                {
                    return;
                }
                info.FuWenPowStartTime = start.AddMinutes(-opt.GoodsNum * int.Parse(stone[10])).ToString(RuneTime, CultureInfo.InvariantCulture);
                Save();
                ReplyFuWenPow();
                return;
            }
            int times = opt.opt == 2 ? Math.Min(5, int.Parse(VipRow()[8]) - info.GetFuWenPowCount) : 1;
            if (opt.opt == 1 || (opt.opt == 2 && times > 0))
            {
                int minutes = Math.Max(0, left.Hours * 60 + left.Minutes);
                long price = 0;
                for (int i = 0; i < times; i++)
                {
                    string[] row = RuneSection(2).Find(r => r[0] == (info.UseZuanShiChongNengCount + 1 + i).ToString());
                    price += int.Parse(row[1]) * (i == 0 ? minutes : int.Parse(RuneSetting("ShouHuoShiJian")) * 60);
                }
                if (!SpendDiamonds((int)Math.Ceiling(price / double.Parse(RuneSetting("ZuanShiFenZhong")))))
                {
                    return;
                }
                info.UseZuanShiChongNengCount += times;
            }
            else if (opt.opt != 4 || left > TimeSpan.Zero)
            {
                return;
            }
            string[] energy = RuneSection(2).Find(r => r[0] == info.level.ToString());
            AddAttri(EAttriType.EAT_FuWenPow, energy == null ? 0 : times * int.Parse(energy[1]));
            info.GetFuWenPowCount += times;
            info.FuWenPowStartTime = DateTime.Now.ToString(RuneTime, CultureInfo.InvariantCulture);
            Save();
            ReplyFuWenPow();
        }

        /// <summary>The vessel's start and the day's counts, as the client keeps them.</summary>
        private void ReplyFuWenPow()
        {
            CMsgDetailPlayerInfo info = Data.Info;
            MsgUpdataFuWenPowData ret = new MsgUpdataFuWenPowData();
            ret.startTime = info.FuWenPowStartTime;
            ret.UseZuanShiChongNengCount = info.UseZuanShiChongNengCount;
            ret.GetFuWenPowCount = info.GetFuWenPowCount;
            ret.fwhelpedcount = info.FWHelpedCount;
            Reply(NET_MSG_S2C.NET_CCMsgrequestFuWenPowOpt_Ret, ret);
        }

        /// <summary>One level more for the rune at Pos, for its level row's energy and essence.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgrequestFuWenLevelup)]
        private void OnFuWenLevelup(MsgFuWenLevelUp levelUp)
        {
            List<int> levels = Data.Info.FuWenLevel;
            int pos = (int)levelUp.Pos;
            if (pos < 1 || pos > levels.Count)
            {
                return;
            }
            string[] row = RuneSection(4).Find(r => r[0] == levels[pos - 1].ToString());
            if (row == null || RuneSection(4).Find(r => r[0] == (levels[pos - 1] + 1).ToString()) == null
                || Data.Info.FuWenPow < int.Parse(row[2]) || Data.Info.FuWenJingHua < int.Parse(row[3]))
            {
                return;
            }
            AddAttri(EAttriType.EAT_FuWenPow, -int.Parse(row[2]));
            AddAttri(EAttriType.EAT_FuWenJingHua, -int.Parse(row[3]));
            levels[pos - 1]++;
            Save();
            MsgFuWenLevelUp ret = new MsgFuWenLevelUp();
            ret.Pos = levelUp.Pos;
            ret.level = levels[pos - 1];
            Reply(NET_MSG_S2C.NET_CCMsgrequestFuWenLevelup_Ret, ret);
        }

        /// <summary>The bonuses a formation slot's runes use in one line-up, stored as sent and echoed.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgrequestKenWeiFuWenAttr)]
        private void OnKenWeiFuWenAttr(MsgKenWeiFuWenAttr attr)
        {
            MsgKengWeiInfo position = Data.Info.keng_wei_list.Find(k => (int)k.kw_type == attr.kenweiid);
            if (position == null)
            {
                return;
            }
            CMsgFuWenAttr stored = position.fuwenattr.Find(f => f.type == attr.type);
            if (stored == null)
            {
                stored = new CMsgFuWenAttr();
                stored.type = attr.type;
                position.fuwenattr.Add(stored);
            }
            stored.fuwenattrid.Clear();
            attr.Attr.Sort((a, b) => a.Pos.CompareTo(b.Pos));
            foreach (MsgFuWenAttr one in attr.Attr)
            {
                stored.fuwenattrid.Add(one.attrid);
            }
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgUpdateKenWeiFuWenAttri, attr);
        }

        /// <summary>The rows of one "# end"-ended section of FuWen.txt (1-based).</summary>
        private static List<string[]> RuneSection(int section)
        {
            List<string[]> rows = new List<string[]>();
            int current = 1;
            foreach (string[] row in TableRows("FuWen.txt"))
            {
                if (row[0] == "end")
                {
                    current++;
                }
                else if (current == section)
                {
                    rows.Add(row);
                }
            }
            return rows;
        }

        private static string RuneSetting(string name)
        {
            return RuneSection(1).Find(r => r[0] == name)[1];
        }
    }
}
