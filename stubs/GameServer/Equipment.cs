// Stand-in for the game's server: the team positions' equipment (job J26): levelling a piece or all
// of a place's pieces, reinforcing a piece one stage, raising its star, advancing it a step,
// awakening it to the next piece, and crafting goods, each for the gold and goods of the client's
// tables (KengWeiEquipment*.txt, GoodsList.txt, GlobalSetup_CH.txt).
using System.Collections.Generic;
using System.Globalization;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>One level more for a piece (LevelUpPiece), answered with its new level.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgEquipmentUpgrade)]
        private void OnEquipmentUpgrade(MsgEquipmentIndex request)
        {
            MsgEquipmentInfo piece = EquipmentPiece(request);
            if (piece != null && LevelUpPiece(piece))
            {
                ReplyEquipment(piece, EEquipmentAttrType.E_EAT_LEVEL, piece.level);
            }
        }

        /// <summary>
        /// The end of the client's run of one-level steps, each of which was answered as it came: the
        /// client waits for no reply.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgEquipmentUpgradeOneKey)]
        private void OnEquipmentUpgradeOneKey(MsgEquipmentIndex request)
        {
        }

        /// <summary>
        /// Every piece of the place a level at a time, round by round, as far as LevelUpPiece goes:
        /// the client gets each piece's levels before and after (in the place's piece order, as its
        /// result screen draws them), then each raised piece's new level.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgEquipmentUpgradeAll)]
        private void OnEquipmentUpgradeAll(MsgEquipmentIndex request)
        {
            MsgKengWeiInfo position = Data.Info.keng_wei_list.Find(k => k.kw_type == request.kw_index);
            if (position == null)
            {
                return;
            }
            List<MsgEquipmentInfo> pieces = new List<MsgEquipmentInfo>(position.kw_equipment_list);
            pieces.Sort((a, b) => a.equipment_type.CompareTo(b.equipment_type));
            List<int> before = pieces.ConvertAll(piece => piece.level);
            bool any = false;
            bool raised = true;
            while (raised)
            {
                raised = false;
                foreach (MsgEquipmentInfo piece in pieces)
                {
                    raised |= LevelUpPiece(piece);
                }
                any |= raised;
            }
            if (!any)
            {
                return;
            }
            Save();
            MsgEquipmentUpgradeAll all = new MsgEquipmentUpgradeAll();
            for (int i = 0; i < pieces.Count; i++)
            {
                MsgEquipmentUpgradeAll.EquipmentUpgradeAllInfo info = new MsgEquipmentUpgradeAll.EquipmentUpgradeAllInfo();
                info.index = new MsgEquipmentIndex();
                info.index.kw_index = position.kw_type;
                info.index.equipment_index = pieces[i].equipment_type;
                info.old_upgrade_level = before[i];
                info.new_upgrade_level = pieces[i].level;
                info.old_reinforce_level = pieces[i].reinforce_level;
                info.new_reinforce_level = pieces[i].reinforce_level;
                all.equipment_list.Add(info);
            }
            Reply(NET_MSG_S2C.NET_CCMsgEquipmentUpgradeAll_Ret, all);
            for (int i = 0; i < pieces.Count; i++)
            {
                if (pieces[i].level != before[i])
                {
                    ReplyEquipment(pieces[i], EEquipmentAttrType.E_EAT_LEVEL, pieces[i].level);
                }
            }
        }

        /// <summary>
        /// One level more for the gold of KengWeiEquipmentUpgrade.txt's row of the piece's level, while
        /// the table has a next level and the piece stays below its place's level times
        /// EquipmentUpgradeRatio (GlobalSetup_CH.txt), the cap the client's level buttons keep to.
        /// </summary>
        private bool LevelUpPiece(MsgEquipmentInfo piece)
        {
            List<string[]> rows = TableRows("KengWeiEquipmentUpgrade.txt");
            string[] row = rows.Find(r => r[0] == piece.level.ToString());
            MsgKengWeiInfo position = Data.Info.keng_wei_list.Find(k => k.kw_type == piece.kw_index);
            float ratio = float.Parse(ClientSetting("GlobalSetup_CH.txt", "EquipmentUpgradeRatio"), CultureInfo.InvariantCulture);
            if (row == null || !rows.Exists(r => r[0] == (piece.level + 1).ToString()) || position == null
                || piece.level >= position.kw_level * ratio || !ChangeMoney(MoneyType.MT_JinBi, -int.Parse(row[1])))
            {
                return false;
            }
            piece.level++;
            return true;
        }

        /// <summary>
        /// One reinforce stage more for the next stage's row: the player's level at least its
        /// EquipmentGradeNeed, its gold and the piece type's goods ("goods_count|..."). Anything short,
        /// or no further stage, changes nothing.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgEquipmentReinforce)]
        private void OnEquipmentReinforce(MsgEquipmentIndex request)
        {
            MsgEquipmentInfo piece = EquipmentPiece(request);
            string[] row = piece == null ? null : TableRows("KengWeiEquipmentReinforce.txt").Find(r => r[0] == (piece.reinforce_level + 1).ToString());
            if (row == null || Data.Info.level < int.Parse(row[1]))
            {
                return;
            }
            // Columns after the stage, the level and the gold: the goods of weapon, hat, coat, shoes,
            // ring and ornament.
            if (!SpendForEquipment(int.Parse(row[2]), row[2 + (int)piece.equipment_type]))
            {
                return;
            }
            piece.reinforce_level++;
            ReplyEquipment(piece, EEquipmentAttrType.E_EAT_REINFORCE_LEVEL, piece.reinforce_level);
        }

        /// <summary>One star more for the next star's row: its player level, gold and goods.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgEquipmentStarUp)]
        private void OnEquipmentStarUp(MsgEquipmentIndex request)
        {
            MsgEquipmentInfo piece = EquipmentPiece(request);
            string[] row = piece == null ? null : TableRows("KengWeiEquipmentStarUp.txt").Find(r => r[0] == (piece.star_level + 1).ToString());
            if (row == null || Data.Info.level < int.Parse(row[2]) || !SpendForEquipment(int.Parse(row[3]), row[4] + "_" + row[5]))
            {
                return;
            }
            piece.star_level++;
            ReplyEquipment(piece, EEquipmentAttrType.E_EAT_STAR_LEVEL, piece.star_level);
        }

        /// <summary>
        /// One advancement step more within the piece's quality, for its quality's row: gold and
        /// goods, while steps are left.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgEquipmentJinJie)]
        private void OnEquipmentJinJie(MsgEquipmentIndex request)
        {
            MsgEquipmentInfo piece = EquipmentPiece(request);
            string[] row = piece == null ? null : TableRows("KengWeiEquipmentJinJie.txt").Find(r => r[0] == ((int)piece.pin_zhi).ToString());
            if (row == null || piece.jin_jie_level >= int.Parse(row[2]) || !SpendForEquipment(int.Parse(row[3]), row[4] + "_" + row[5]))
            {
                return;
            }
            piece.jin_jie_level++;
            ReplyEquipment(piece, EEquipmentAttrType.E_EAT_JIN_JIE_LEVEL, piece.jin_jie_level);
        }

        /// <summary>
        /// Awakening: the piece becomes the one its row names (AwakenTo), of that row's quality and
        /// without advancement steps, for its quality's awakening gold and the goods of its place and
        /// type ("goods_count|...", ";" between places).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgEquipmentJueXing)]
        private void OnEquipmentJueXing(MsgEquipmentIndex request)
        {
            MsgEquipmentInfo piece = EquipmentPiece(request);
            List<string[]> pieces = TableRows("KengWeiEquipment.txt");
            string[] from = piece == null ? null : pieces.Find(r => r[0] == piece.ori_name);
            string[] to = from == null ? null : pieces.Find(r => r[0] == from[8]);
            string[] row = to == null ? null : TableRows("KengWeiEquipmentAwaken.txt").Find(r => r[0] == ((int)piece.pin_zhi).ToString());
            if (row == null || Data.Info.level < int.Parse(row[1]))
            {
                return;
            }
            string[] places = row[2 + (int)piece.equipment_type].Split(';');
            if (!SpendForEquipment(int.Parse(row[2]), places[(int)piece.kw_index - 1]))
            {
                return;
            }
            piece.ori_name = to[0];
            piece.pin_zhi = (PinZhi)int.Parse(to[6]);
            piece.jin_jie_level = 0;
            Save();
            MsgEquipmentUpdateAttr update = new MsgEquipmentUpdateAttr();
            update.kw_index = piece.kw_index;
            update.equipment_index = piece.equipment_type;
            update.attr_type = EEquipmentAttrType.E_EAT_ORI_NAME;
            update.string_value = piece.ori_name;
            Reply(NET_MSG_S2C.NET_CSMsgKengWeiEquipmentUpdateAttr, update);
        }

        /// <summary>
        /// Crafting: the asked number of the goods, each for its GoodsList.txt recipe (Param1,
        /// "goods_count|...").
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CSMsgComposeGoods)]
        private void OnComposeGoods(MsgComposeGoods request)
        {
            string[] row = TableRows("GoodsList.txt").Find(r => r[0] == request.target_goods_ori_name);
            if (row == null || row[10] == "0" || request.target_goods_cnt <= 0)
            {
                return;
            }
            List<KeyValuePair<string, int>> goods = GoodsList(row[10]);
            if (goods.Exists(g => GoodsCount(g.Key) < g.Value * request.target_goods_cnt))
            {
                return;
            }
            foreach (KeyValuePair<string, int> g in goods)
            {
                ChangeGoods(g.Key, -g.Value * request.target_goods_cnt);
            }
            ChangeGoods(request.target_goods_ori_name, request.target_goods_cnt);
            Save();
            Reply(NET_MSG_S2C.NET_SCMsgComposeGoods_Ret, new MsgCommonRet());
        }

        private MsgEquipmentInfo EquipmentPiece(MsgEquipmentIndex request)
        {
            MsgKengWeiInfo position = Data.Info.keng_wei_list.Find(k => k.kw_type == request.kw_index);
            return position == null ? null : position.kw_equipment_list.Find(e => e.equipment_type == request.equipment_index);
        }

        /// <summary>Takes the gold and the goods ("goods_count|...", "0" for none), as SpendGoldAndGoods.</summary>
        private bool SpendForEquipment(int gold, string need)
        {
            return SpendGoldAndGoods(gold, GoodsList(need));
        }

        private static List<KeyValuePair<string, int>> GoodsList(string need)
        {
            List<KeyValuePair<string, int>> goods = new List<KeyValuePair<string, int>>();
            if (need != "0")
            {
                foreach (string entry in need.Split('|'))
                {
                    string[] parts = entry.Split('_');
                    goods.Add(new KeyValuePair<string, int>(parts[0], int.Parse(parts[1])));
                }
            }
            return goods;
        }

        private void ReplyEquipment(MsgEquipmentInfo piece, EEquipmentAttrType attr, int value)
        {
            Save();
            MsgEquipmentUpdateAttr update = new MsgEquipmentUpdateAttr();
            update.kw_index = piece.kw_index;
            update.equipment_index = piece.equipment_type;
            update.attr_type = attr;
            update.int_value = value;
            Reply(NET_MSG_S2C.NET_CSMsgKengWeiEquipmentUpdateAttr, update);
        }

    }
}
