// Stand-in for the game's server: seals (job J28): smelting seals out of magic essence. The costs
// are KengWeiFuMo.txt's; the seals are GoodsList.txt's seal goods (property 7), in turn.
using System.Collections.Generic;
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>One smelt (or PyxSmeltMultiCnt) for PyxSmeltCostJinCui essence each, a seal each.</summary>
        [Answers(NET_MSG_C2S.NET_CSMsgMoWenRongLian)]
        private void OnMoWenRongLian(MsgMoWenRongLian smelt)
        {
            Dictionary<string, string> settings = new Dictionary<string, string>();
            foreach (string[] row in KeyValueRows("KengWeiFuMo.txt"))
            {
                settings[row[0]] = row[1];
            }
            int count = smelt.only_one ? 1 : int.Parse(settings["PyxSmeltMultiCnt"]);
            if (!AddAttri(EAttriType.EAT_MO_WEN_JIN_CUI, -count * int.Parse(settings["PyxSmeltCostJinCui"])))
            {
                return;
            }
            List<string[]> seals = TableRows("GoodsList.txt").FindAll(r => r[9] == "7");
            MsgPutOnMoWenList sys = Data.Info.mo_wen_sys;
            MsgMoWenRongLianRet ret = new MsgMoWenRongLianRet();
            for (int i = 0; i < count; i++)
            {
                string seal = seals[(int)(sys.rong_lian_times++ % seals.Count)][0];
                ChangeGoods(seal, 1);
                CMsgGoods goods = new CMsgGoods();
                goods.oriName = seal;
                goods.count = 1;
                ret.goods_list.Add(goods);
            }
            Save();
            ret.rong_lian_times = sys.rong_lian_times;
            Reply(NET_MSG_S2C.NET_SCMsgMoWenRongLian_Ret, ret);
        }

        /// <summary>The "key&lt;TAB&gt;value" lines of one of the client's tables.</summary>
        private static List<string[]> KeyValueRows(string file)
        {
            List<string[]> rows = new List<string[]>();
            foreach (string line in System.IO.File.ReadAllLines(System.IO.Path.Combine(System.AppContext.BaseDirectory, "GameData", file)))
            {
                string[] items = line.Split('\t');
                if (items.Length == 2)
                {
                    rows.Add(items);
                }
            }
            return rows;
        }
    }
}
