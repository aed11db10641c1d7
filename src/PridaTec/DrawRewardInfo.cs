/*
 * Holds draw-related state as public fields with no behaviour. Every field except
 * mMsgDrawRewardPlayer starts at its default value, so LotteryTickets and LotteryTicketsNum stay
 * null until they are assigned.
 */
using System.Collections.Generic;
using NetProto;

namespace PridaTec
{
    public class DrawRewardInfo
    {
        public bool isSingle;
        public CCMsgOpenBaoXiangToClint AllAwardsNew;
        public int PlayerID;
        public int RewardsPoolTotalZuanShi;
        public string PlayerName;
        public List<int> LotteryTickets;
        public List<int> LotteryTicketsNum;
        public int ZSFreeDrawCount;
        public int DrawnZuanShiOnceCnt;
        public bool ZSFirstDraw;
        public List<MsgDrawRewardRankPlayer> mMsgDrawRewardPlayer = new List<MsgDrawRewardRankPlayer>();
    }
}
