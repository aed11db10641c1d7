// Stand-in for the game's server: guild tasks (job J50). The tasks are the player's
// (Info.union_task); what a task needs, its rewards and its stars are the client's UnionTask.txt,
// RewardLibrary.txt and UnionBuildingUpgrade.txt (the task building's free rerolls).
using System.Collections.Generic;
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        [Answers(NET_MSG_C2S.NET_CCMsgRequestUnionTaskList)]
        private void OnRequestUnionTaskList()
        {
            Reply(NET_MSG_S2C.NET_CCMsgUpdateUnionTaskList, Data.Info.union_task);
        }

        /// <summary>
        /// A reroll gives the task one star more (up to six). It is free while the day's rerolls
        /// last (the task building's row), then costs UnionTask.txt's diamonds.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestRandomTaskStar)]
        private void OnRequestRandomTaskStar(MsgRandomTaskStar reroll)
        {
            CMsgUoionTask task = Data.Info.union_task.tasklist.Find(t => t.id == reroll.taskid);
            UnionData union = MyUnion();
            if (task == null || union == null || task.star >= 6)
            {
                return;
            }
            MsgUnionBuildingInfo building = union.Buildings.building_list.Find(b => b.type == EUnionBuildingType.E_UBT_TASK);
            string[] row = building == null ? null : TableRows("UnionBuildingUpgrade.txt").Find(r => r[0] == "3" && r[1] == building.level.ToString());
            int free = row == null ? 0 : int.Parse(row[5]);
            if (Data.Info.CurRandomStarFreeTime < free)
            {
                Data.Info.CurRandomStarFreeTime++;
                PushAttri(EAttriType.EAT_UNIONTASK_RANDOMFREETIME, Data.Info.CurRandomStarFreeTime);
            }
            else if (!SpendDiamonds(int.Parse(TableRows("UnionTask.txt")[0][1])))
            {
                return;
            }
            task.star++;
            Save();
            CMsgUnionTaskRandomStar ret = new CMsgUnionTaskRandomStar();
            ret.taskid = task.id;
            ret.star = task.star;
            ret.roomtype = task.roomtype;
            Reply(NET_MSG_S2C.NET_CCMsgRequestRandomTaskStar_Ret, ret);
        }

        /// <summary>
        /// A task done (its count reaches UnionTask.txt's need) gives its base reward scaled by the
        /// star's ratio (ten-thousandths) and, at six stars, its extra reward.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestUnionTaskPrize)]
        private void OnRequestUnionTaskPrize(CMsgRequesstUnionTaskPrize claim)
        {
            CMsgUoionTask task = Data.Info.union_task.tasklist.Find(t => t.id == claim.id);
            List<string[]> rows = TableRows("UnionTask.txt");
            string[] content = task == null ? null : rows.FindLast(r => r.Length >= 8 && r[0] == task.id.ToString() && r[1] == task.roomtype.ToString());
            if (content == null || task.getprize || task.count < int.Parse(content[4]))
            {
                return;
            }
            string[] stars = rows.Find(r => r.Length == 2 && r[0] == task.star.ToString());
            CMsgUnionTaskPrize ret = new CMsgUnionTaskPrize();
            ret.taskid = task.id;
            ret.getprize = true;
            ret.Prize = new CCMsgOpenBaoXiang_Ret();
            GiveTaskReward(content[5], int.Parse(stars[1]), ret.Prize);
            if (task.star == 6)
            {
                GiveTaskReward(content[6], 10000, ret.Prize);
            }
            task.getprize = true;
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgRequestUnionTaskPrize_Ret, ret);
        }

        /// <summary>Gives a RewardLibrary.txt reward, each amount times ratio/10000, and lists it.</summary>
        private void GiveTaskReward(string id, int ratio, CCMsgOpenBaoXiang_Ret prize)
        {
            string[] row = TableRows("RewardLibrary.txt").Find(r => r[0] == id);
            for (int column = 1; row != null && column < row.Length; column++)
            {
                foreach (string entry in row[column].Split(';'))
                {
                    string[] parts = entry.Split('_');
                    if (parts.Length < 3)
                    {
                        continue;
                    }
                    MsgActGoodsCfg reward = new MsgActGoodsCfg();
                    reward.type = int.Parse(parts[0]);
                    reward.name = parts[1];
                    reward.count = (int)(int.Parse(parts[2]) * (ratio / 10000f));
                    GiveReward(reward);
                    prize.award_list.Add(reward);
                }
            }
        }
    }
}
