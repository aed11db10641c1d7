// Stand-in for the game's server: seals (job J28): smelting seals out of magic essence, and a seal
// put into or taken out of a formation slot's socket. The costs are KengWeiFuMo.txt's; the seals are
// GoodsList.txt's seal goods (property 7), in turn. A socketed seal stays among the goods (the
// client counts the socketed ones out itself).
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

        /// <summary>
        /// The seal goes into the socket (replacing what was there); one moved from another socket
        /// leaves that one.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CSMsgMoWenPutOn)]
        private void OnMoWenPutOn(MsgMoWenPutOn putOn)
        {
            if (GoodsCount(putOn.mw_name) == 0)
            {
                return;
            }
            if (putOn.mw_src_index != null)
            {
                TakeSealOut(putOn.mw_src_index);
            }
            TakeSealOut(putOn.mw_index);
            MsgPutOnFuWenInfo seal = new MsgPutOnFuWenInfo();
            seal.index = putOn.mw_index;
            seal.mw_ori_name = putOn.mw_name;
            Data.Info.mo_wen_sys.list.Add(seal);
            Save();
            PushSocket(putOn.mw_index, MsgMoWenAttrUpdateType.E_MWAT_PUT_ON, putOn.mw_name);
            Reply(NET_MSG_S2C.NET_SCMsgMoWenPutOn_Ret, putOn);
        }

        [Answers(NET_MSG_C2S.NET_CSMsgMoWenTakeOff)]
        private void OnMoWenTakeOff(MsgMoWenPutOn takeOff)
        {
            if (!TakeSealOut(takeOff.mw_index))
            {
                return;
            }
            Save();
            Reply(NET_MSG_S2C.NET_SCMsgMoWenTakeOff_Ret, takeOff);
        }

        /// <summary>Empties a socket and tells the client; false when it held nothing.</summary>
        private bool TakeSealOut(MsgMoWenPosIndex index)
        {
            int removed = Data.Info.mo_wen_sys.list.RemoveAll(s => s.index.kw_index == index.kw_index
                && s.index.mw_pos == index.mw_pos && s.index.page_idx == index.page_idx);
            if (removed > 0)
            {
                PushSocket(index, MsgMoWenAttrUpdateType.E_MWAT_TAKE_OFF, "");
            }
            return removed > 0;
        }

        private void PushSocket(MsgMoWenPosIndex index, MsgMoWenAttrUpdateType type, string seal)
        {
            MsgMoWenAttrUpdate update = new MsgMoWenAttrUpdate();
            update.idx = index;
            update.type = type;
            update.str_value = seal;
            Push(NET_MSG_S2C.NET_CSMsgMoWenAttriUpdate, update);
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
