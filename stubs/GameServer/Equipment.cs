// Stand-in for the game's server: the team positions' equipment (job J26): reinforcing a piece one
// stage for the client's KengWeiEquipmentReinforce.txt gold and goods.
using System.Collections.Generic;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>
        /// One reinforce stage more for the next stage's row: the player's level at least its
        /// EquipmentGradeNeed, its gold and the piece type's goods ("goods_count|..."). Anything short,
        /// or no further stage, changes nothing.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgEquipmentReinforce)]
        private void OnEquipmentReinforce(MsgEquipmentIndex request)
        {
            MsgKengWeiInfo position = Data.Info.keng_wei_list.Find(k => k.kw_type == request.kw_index);
            MsgEquipmentInfo piece = position == null ? null : position.kw_equipment_list.Find(e => e.equipment_type == request.equipment_index);
            string[] row = piece == null ? null : TableRows("KengWeiEquipmentReinforce.txt").Find(r => r[0] == (piece.reinforce_level + 1).ToString());
            if (row == null || Data.Info.level < int.Parse(row[1]))
            {
                return;
            }
            // Columns after the stage, the level and the gold: the goods of weapon, hat, coat, shoes,
            // ring and ornament.
            List<KeyValuePair<string, int>> goods = new List<KeyValuePair<string, int>>();
            string need = row[2 + (int)piece.equipment_type];
            if (need != "0")
            {
                foreach (string entry in need.Split('|'))
                {
                    string[] parts = entry.Split('_');
                    goods.Add(new KeyValuePair<string, int>(parts[0], int.Parse(parts[1])));
                }
            }
            if (goods.Exists(g => EquipmentGoodsCount(g.Key) < g.Value) || !ChangeMoney(MoneyType.MT_JinBi, -int.Parse(row[2])))
            {
                return;
            }
            foreach (KeyValuePair<string, int> g in goods)
            {
                ChangeGoods(g.Key, -g.Value);
            }
            piece.reinforce_level++;
            Save();
            MsgEquipmentUpdateAttr update = new MsgEquipmentUpdateAttr();
            update.kw_index = position.kw_type;
            update.equipment_index = piece.equipment_type;
            update.attr_type = EEquipmentAttrType.E_EAT_REINFORCE_LEVEL;
            update.int_value = piece.reinforce_level;
            Reply(NET_MSG_S2C.NET_CSMsgKengWeiEquipmentUpdateAttr, update);
        }

        private int EquipmentGoodsCount(string oriName)
        {
            CMsgGoods goods = Data.Info.mGoods.Find(g => g.oriName == oriName);
            return goods == null ? 0 : goods.count;
        }
    }
}
