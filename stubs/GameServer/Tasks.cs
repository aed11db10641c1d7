// Stand-in for the game's server: daily and one-time tasks, the activity chests (NewTaskSystem) and
// the stage goal (JieDuanMuBiaoUI). Progress is the player file's; what a claim gives is what the
// client's DailyTaskConfig.txt, OnceTaskConfig.txt, RewardLibrary.txt and StagePrize.txt say.
using System.Collections.Generic;
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        /// <summary>The first section of DailyTaskConfig.txt (the tasks) or the second (the chests).</summary>
        private static List<string[]> DailyTaskRows(bool chests)
        {
            List<string[]> rows = TableRows("DailyTaskConfig.txt");
            int end = rows.FindIndex(r => r[0] == "End");
            return chests ? rows.GetRange(end + 1, rows.Count - end - 1) : rows.GetRange(0, end);
        }

        /// <summary>Gives the reward groups ("type_id_num_rate" or 0) of a RewardLibrary.txt row.</summary>
        private List<MsgActGoodsCfg> GiveRewardLibrary(int id)
        {
            List<MsgActGoodsCfg> given = new List<MsgActGoodsCfg>();
            string[] row = TableRows("RewardLibrary.txt").Find(r => int.Parse(r[0]) == id);
            for (int i = 1; i < row.Length; i++)
            {
                foreach (string reward in row[i].Split(';'))
                {
                    string[] parts = reward.Split('_');
                    if (parts.Length < 3)
                    {
                        continue;
                    }
                    MsgActGoodsCfg goods = new MsgActGoodsCfg();
                    goods.type = int.Parse(parts[0]);
                    goods.name = parts[1];
                    goods.count = int.Parse(parts[2]);
                    GiveReward(goods);
                    given.Add(goods);
                }
            }
            return given;
        }

        /// <summary>Gives a task row's reward columns: groups of type, name, count from a column on.</summary>
        private void GiveTaskGoods(string[] row, int first, int groups)
        {
            for (int i = 0; i < groups; i++)
            {
                MsgActGoodsCfg goods = new MsgActGoodsCfg();
                goods.type = int.Parse(row[first + 3 * i]);
                goods.name = row[first + 3 * i + 1];
                goods.count = int.Parse(row[first + 3 * i + 2]);
                if (goods.count > 0)
                {
                    // In the task tables every type but 3 (currency) is goods.
                    goods.type = goods.type == 3 ? 3 : 2;
                    GiveReward(goods);
                }
            }
        }

        /// <summary>
        /// Claims a finished daily task (task 0: every finished one): its experience, goods and
        /// activity points.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgPrizeOneDailyTask)]
        private void OnPrizeOneDailyTask(CCMsgPrizeOneTask prize)
        {
            CCMsgRequestDailyTask_Ret ret = new CCMsgRequestDailyTask_Ret();
            foreach (string[] row in DailyTaskRows(false))
            {
                int id = int.Parse(row[0]);
                CDailyTaskInfo task = Data.Info.dailytaskinfo.Find(t => t.taskId == id);
                if ((prize.taskId != 0 && prize.taskId != id) || task == null || task.isPrized || task.finishTimes < int.Parse(row[9]))
                {
                    continue;
                }
                task.isPrized = true;
                GainExp(int.Parse(row[12]));
                GiveTaskGoods(row, 13, 4);
                Data.Info.HuoYue += int.Parse(row[11]);
                ret.dailyTaskInfo.Add(task);
            }
            if (ret.dailyTaskInfo.Count == 0)
            {
                return;
            }
            CCSMsgAttriUpdate huoYue = new CCSMsgAttriUpdate();
            huoYue.type = EAttriType.EAT_HuoYUE;
            huoYue.iValue = Data.Info.HuoYue;
            Push(NET_MSG_S2C.NET_CSMsgAttriUpdate, huoYue);
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgUpdateDailyTask, ret);
        }

        /// <summary>
        /// Claims a one-time task the client found done (task 0: every one it holds): its rewards,
        /// and the task is marked deleted. Whether it is done is the client's reading of the player.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgPrizeOneOnceTask)]
        private void OnPrizeOneOnceTask(CCMsgPrizeOneTask prize)
        {
            CCMsgRequestOnceTask_Ret ret = new CCMsgRequestOnceTask_Ret();
            foreach (string[] row in TableRows("OnceTaskConfig.txt"))
            {
                int id = int.Parse(row[0]);
                COnceTaskInfo task = Data.Info.oncetaskinfo.Find(t => t.taskId == id);
                if ((prize.taskId != 0 && prize.taskId != id) || task == null || task.delete)
                {
                    continue;
                }
                task.delete = true;
                GainExp(int.Parse(row[10]));
                GiveTaskGoods(row, 11, 4);
                ret.onceTaskInfo.Add(task);
            }
            if (ret.onceTaskInfo.Count == 0)
            {
                return;
            }
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgUpdateOnceTask, ret);
        }

        /// <summary>Opens the activity chest of a threshold: its RewardLibrary.txt row, once.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestHuoYuePrize)]
        private void OnRequestHuoYuePrize(MsgHuoYuePrize prize)
        {
            string[] chest = DailyTaskRows(true).Find(r => int.Parse(r[0]) == prize.huoyue);
            if (chest == null || Data.Info.HuoYue < prize.huoyue || Data.Info.GetHuoYuePrize.Contains(prize.huoyue))
            {
                return;
            }
            Data.Info.GetHuoYuePrize.Add(prize.huoyue);
            GiveRewardLibrary(int.Parse(chest[1]));
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgRequestHuoYuePrize_Ret, prize);
        }

        /// <summary>Claims the current stage goal's reward (its StagePrize.txt row's reward id).</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestGetStagePrize)]
        private void OnRequestGetStagePrize()
        {
            string[] stage = TableRows("StagePrize.txt").Find(r => int.Parse(r[0]) == Data.Info.mCurStagePrizeID);
            if (stage == null || !Data.Info.mCurStageOpen || Data.Info.mGetCurStagePrize)
            {
                return;
            }
            Data.Info.mGetCurStagePrize = true;
            CCMsgOpenBaoXiang_Ret ret = new CCMsgOpenBaoXiang_Ret();
            ret.award_list.AddRange(GiveRewardLibrary(int.Parse(stage[3])));
            Save();
            CMsgStagePrizeInfo info = new CMsgStagePrizeInfo();
            info.mCurStagePrizeID = Data.Info.mCurStagePrizeID;
            info.mGetCurStagePrize = true;
            info.mCurStageOpen = Data.Info.mCurStageOpen;
            info.mCurStageValue = Data.Info.mCurStageValue;
            Push(NET_MSG_S2C.NET_CCMsgUpdateStagePrizeInfo, info);
            Reply(NET_MSG_S2C.NET_CCMsgRequestGetStagePrize_Ret, ret);
        }
    }
}
