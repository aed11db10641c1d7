// Stand-in for the game's server: the battlefields' matching and fight server as far as the
// client's messages need answers (jobs J45 flag battle, J46 canyon). Queueing finds a match at
// once; agreeing enters the mode's region with the player alone on team 0; the client's result
// at the end of its time is answered with the player's line of the scoreboard (nothing was
// fought here, so no kills, flags or power) and the mode's table's reward for not winning, paid
// in the currency Battlefield.txt names (awardOriName, the result screen shows it) and counted
// with the match against the day's matches and the week's prize.
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        private const int DuoQiRegion = 431;
        private const int XiaGuRegion = 441;

        /// <summary>Queueing (TO_ENTERQUEUE) for a battlefield: the expected wait, then the match found.</summary>
        private void EnterBattleQueue(MsgTeamOpt request)
        {
            MsgTeamEnterFightReginTime wait = new MsgTeamEnterFightReginTime();
            wait.optplayerid = Data.Info.guid;
            wait.time = 10;
            Reply(NET_MSG_S2C.NET_S2CMsgTeamEnterFightReginTime, wait);
            MsgOneTeamInfo found = new MsgOneTeamInfo();
            found.Opt = (int)TeamOpt.TO_BATTLETEAMREADY;
            found.teamtype = request.teamtype;
            found.leaderid = Data.Info.guid;
            found.exParam = 1;
            found.TeamPlayer.Add(TeamMember(1));
            Push(NET_MSG_S2C.NET_CCMsgRequestTeamOpt_Ret, found);
        }

        /// <summary>Agreeing to the match found: the mode's region with the player's fighters.</summary>
        private void EnterBattle(int teamType)
        {
            bool duoQi = teamType == (int)eTeamType.eTT_BATTLE_DUOQI;
            if (duoQi)
            {
                CCMsgDuoQiTeamID team = new CCMsgDuoQiTeamID();
                team.teamid = 0;
                team.playerguid = Data.Info.guid;
                Reply(NET_MSG_S2C.NET_S2CMsgCreateDuoQiReginSeccess, team);
            }
            int region = duoQi ? DuoQiRegion : XiaGuRegion;
            SendFighters(region, duoQi ? (int)ERegionType.ETR_DuoQi : (int)ERegionType.ETR_XIAGU,
                duoQi ? eFormationType.FORMATION_TYPE_BATTLE : eFormationType.FORMATION_TYPE_BATTLE_XIAGU);
            CCMsgChangeRegion change = new CCMsgChangeRegion();
            change.region_res_id = region;
            Reply(NET_MSG_S2C.NET_CSMsgChangeRegionRet, change);
        }

        /// <summary>The flag battle's end (its time out): the scoreboard, flags 0 to 0.</summary>
        [AnswersAct(NET_MSG_C2S.NET_MSG_RESULT, eActType.AT_BATTLE_DUOQI)]
        private void OnDuoQiResult(MsgActResult result)
        {
            CMsgDuoQiResult board = new CMsgDuoQiResult();
            CMsgDuoQiPlayer player = new CMsgDuoQiPlayer();
            player.playerid = Data.Info.guid;
            player.playername = Data.Name;
            player.playerres = TeamMember(1).resid;
            player.wujiangstar = TeamMember(1).star;
            player.bOnline = true;
            player.battleprizenum = BattlePrize(int.Parse(TableValue("DuoQiZhan.txt", "lotteryOfLose")));
            board.playerinfo.Add(player);
            Reply(NET_MSG_S2C.NET_CCMsgDuoQiResult, board);
            CountBattle(player.battleprizenum);
        }

        /// <summary>The canyon's end: the client's result with the player's line of the scoreboard.</summary>
        [AnswersAct(NET_MSG_C2S.NET_MSG_RESULT, eActType.AT_BATTLE_XIAGU)]
        private void OnXiaGuResult(MsgActResult result)
        {
            MSgXiaGuResultPlayerInfo player = new MSgXiaGuResultPlayerInfo();
            player.playerid = Data.Info.guid;
            player.playername = Data.Name;
            player.wjIndex = TeamMember(1).resid;
            player.wjstar = TeamMember(1).star;
            player.bOnline = true;
            player.iswin = result.xiagu.winteamid == 0;
            player.battleprizenum = BattlePrize(int.Parse(TableValue("XiaGu.txt", player.iswin ? "lotteryOfWin" : "lotteryOfLose")));
            result.xiagu.playerinfo.Add(player);
            Reply(NET_MSG_S2C.NET_S2CMsgActResult, result);
            CountBattle(player.battleprizenum);
        }

        /// <summary>
        /// A match's prize: the mode's table's, none once Battlefield.txt's matches of the day
        /// (dailyCanGetCount) or prize of the week (everyWeekCanGetCount) are used up.
        /// </summary>
        private int BattlePrize(int prize)
        {
            bool used = Data.Info.TodayBattleCount >= int.Parse(TableValue("Battlefield.txt", "dailyCanGetCount"))
                || Data.Info.gettodaybattleprizenum >= int.Parse(TableValue("Battlefield.txt", "everyWeekCanGetCount"));
            return used ? 0 : prize;
        }

        /// <summary>
        /// After the result: one match more today, the prize paid and counted for the week. The
        /// counts come after the result, as the flag battle's result screen adds the prize to the
        /// week's count itself and the server's count then stands.
        /// </summary>
        private void CountBattle(int prize)
        {
            Data.Info.TodayBattleCount++;
            Data.Info.gettodaybattleprizenum += prize;
            ChangeMoney((MoneyType)int.Parse(TableValue("Battlefield.txt", "awardOriName")), prize);
            PushAttri(EAttriType.EAT_TODAY_BATTLECOUNT, Data.Info.TodayBattleCount);
            PushAttri(EAttriType.EAT_TODAY_BATTLEPRIZENUM, Data.Info.gettodaybattleprizenum);
            Save();
        }
    }
}
