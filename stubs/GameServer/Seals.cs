// Stand-in for the game's server: seals (job J28): smelting seals out of magic essence, a seal put
// into or taken out of a formation slot's socket (or a line-up's sockets filled at once), and a
// seal upgraded with others' experience. The smelt's costs are KengWeiFuMo.txt's and its seals
// GoodsList.txt's seal goods (property 7), in turn; experience and gold are KengWeiFuMoUpgrade.txt's.
// A socketed seal stays among the goods (the client counts the socketed ones out itself).
using System;
using System.Collections.Generic;
using NetProto;
using PublicEnum;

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

        /// <summary>
        /// Fills a line-up's open sockets (KengWeiFuMoOpen.txt's player level) as the client's
        /// PyxInfo.IsHasPyxCanInlay finds a seal fit: one held and not yet in this line-up, whose
        /// category is in no other socket of the place, under its category's limit in the
        /// line-up, into an empty socket or over a lower seal of its category; the highest level
        /// goes in. The reply lists the sockets filled.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CSMsgMoWenAutoReplace)]
        private void OnMoWenAutoReplace(MsgMoWenCopy copy)
        {
            List<MsgPutOnFuWenInfo> sockets = Data.Info.mo_wen_sys.list;
            int page = (int)copy.type;
            MsgPutOnMoWenList ret = new MsgPutOnMoWenList();
            foreach (string[] open in TableRows("KengWeiFuMoOpen.txt"))
            {
                eFormationJob job = (eFormationJob)int.Parse(open[0]);
                int pos = int.Parse(open[1]);
                if (Data.Info.level < int.Parse(open[2]) || !Data.Info.keng_wei_list.Exists(k => k.kw_type == job))
                {
                    continue;
                }
                List<MsgPutOnFuWenInfo> line = sockets.FindAll(o => o.index.page_idx == page);
                MsgPutOnFuWenInfo current = line.Find(o => o.index.kw_index == job && o.index.mw_pos == pos);
                string best = null;
                foreach (string[] row in TableRows("GoodsList.txt").FindAll(r => r[9] == "7"))
                {
                    string[] param = SealParam(row[0]);
                    Func<MsgPutOnFuWenInfo, bool> sameKind = o => SealParam(o.mw_ori_name)[0] == param[0];
                    if (GoodsCount(row[0]) <= line.FindAll(o => o.mw_ori_name == row[0]).Count
                        || (param[3] != "0" && line.FindAll(o => sameKind(o) && o != current).Count >= int.Parse(param[3]))
                        || line.Exists(o => o.index.kw_index == job && o.index.mw_pos != pos && sameKind(o))
                        || (current != null && (!sameKind(current) || int.Parse(SealParam(current.mw_ori_name)[1]) >= int.Parse(param[1])))
                        || (best != null && int.Parse(SealParam(best)[1]) >= int.Parse(param[1])))
                    {
                        continue;
                    }
                    best = row[0];
                }
                if (best == null)
                {
                    continue;
                }
                MsgMoWenPosIndex index = new MsgMoWenPosIndex();
                index.page_idx = page;
                index.kw_index = job;
                index.mw_pos = pos;
                TakeSealOut(index);
                MsgPutOnFuWenInfo seal = new MsgPutOnFuWenInfo();
                seal.index = index;
                seal.mw_ori_name = best;
                sockets.Add(seal);
                PushSocket(index, MsgMoWenAttrUpdateType.E_MWAT_PUT_ON, best);
                ret.list.Add(seal);
            }
            Save();
            ret.mw_exp_by_level_list.AddRange(Data.Info.mo_wen_sys.mw_exp_by_level_list);
            ret.rong_lian_times = Data.Info.mo_wen_sys.rong_lian_times;
            Reply(NET_MSG_S2C.NET_CSMsgMoWenAutoReplace_Ret, ret);
        }

        /// <summary>
        /// The materials go and their table experience (with a kind's stored experience when its
        /// last one goes) is added to the target's kind; each full level's experience turns the
        /// target into its next seal for the level's gold, the rest is stored, paid at the level's
        /// gold rate (as the client reckons the cost); past a level-up to the last seal the rest
        /// is neither paid nor stored, as the client shows it.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CSMsgMoWenUpdate)]
        private void OnMoWenUpdate(MsgMoWenUpgradeByExp upgrade)
        {
            string target = upgrade.dest_mw_name;
            List<MsgMoWenUpgradeByExp.MoWenCnt> materials = upgrade.src_mw_cnt_list;
            if (GoodsCount(target) == 0 || materials.Exists(m => GoodsCount(m.mw_name) < m.mw_cnt + (m.mw_name == target ? 1 : 0)))
            {
                return;
            }
            long had = SealExp(target);
            long exp = had;
            foreach (MsgMoWenUpgradeByExp.MoWenCnt material in materials)
            {
                exp += SealUpgradeRow(material.mw_name)[6] * material.mw_cnt
                    + (GoodsCount(material.mw_name) == material.mw_cnt ? SealExp(material.mw_name) : 0);
            }
            string result = target;
            int[] row = SealUpgradeRow(result);
            long gold = -had * row[2] / row[5];
            while (exp >= row[5] && SealParam(result)[2] != "0")
            {
                exp -= row[5];
                gold += row[2];
                result = SealParam(result)[2];
                row = SealUpgradeRow(result);
            }
            if (result != target && SealParam(result)[2] == "0")
            {
                exp = 0;
            }
            gold += exp * row[2] / row[5];
            if (!ChangeMoney(MoneyType.MT_JinBi, -(int)gold))
            {
                return;
            }
            List<MsgMoWenExpInfo> stored = Data.Info.mo_wen_sys.mw_exp_by_level_list;
            foreach (MsgMoWenUpgradeByExp.MoWenCnt material in materials)
            {
                if (GoodsCount(material.mw_name) == material.mw_cnt)
                {
                    stored.RemoveAll(e => IsSealKind(e, material.mw_name));
                }
                ChangeGoods(material.mw_name, -(int)material.mw_cnt);
            }
            stored.RemoveAll(e => IsSealKind(e, target));
            ChangeGoods(target, -1);
            ChangeGoods(result, 1);
            if (exp > 0)
            {
                MsgMoWenExpInfo left = new MsgMoWenExpInfo();
                left.mw_type = int.Parse(SealParam(result)[0]);
                left.mw_level = int.Parse(SealParam(result)[1]);
                left.mw_exp_by_lv = exp;
                stored.Add(left);
            }
            Save();
            MsgPutOnMoWenList ret = new MsgPutOnMoWenList();
            ret.mw_exp_by_level_list.AddRange(stored);
            ret.rong_lian_times = Data.Info.mo_wen_sys.rong_lian_times;
            ret.dst_mw_name = result;
            Reply(NET_MSG_S2C.NET_SCMsgMoWenUpdate_Ret, ret);
        }

        /// <summary>A seal's GoodsList.txt parameter: category, level, next seal, limit, make cost.</summary>
        private static string[] SealParam(string seal)
        {
            return TableRows("GoodsList.txt").Find(r => r[0] == seal)[11].Split('_');
        }

        /// <summary>The KengWeiFuMoUpgrade.txt row of a seal's level (type 1 unlimited, 2 limited).</summary>
        private static int[] SealUpgradeRow(string seal)
        {
            string[] param = SealParam(seal);
            string type = param[3] == "0" ? "1" : "2";
            string[] row = TableRows("KengWeiFuMoUpgrade.txt").Find(r => r[0] == type && r[1] == param[1]);
            return Array.ConvertAll(row, c => int.Parse(c.Split('_')[0]));
        }

        /// <summary>The experience stored for a seal's kind (its category and level).</summary>
        private long SealExp(string seal)
        {
            MsgMoWenExpInfo stored = Data.Info.mo_wen_sys.mw_exp_by_level_list.Find(e => IsSealKind(e, seal));
            return stored == null ? 0 : stored.mw_exp_by_lv;
        }

        private static bool IsSealKind(MsgMoWenExpInfo exp, string seal)
        {
            string[] param = SealParam(seal);
            return exp.mw_type.ToString() == param[0] && exp.mw_level.ToString() == param[1];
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
