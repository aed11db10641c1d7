// Stand-in for the game's server: teams (team dungeons and the battlefields). Other players' open
// rooms are the player file's Teams; the player's own team lives while the server runs. A team
// changes only as its requests ask (an invited friend or guild mate comes in at once); the
// battlefields' queue is in Battlefield.cs.
using System.Collections.Generic;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        // The team the player leads or joined, null when none.
        private MsgOneTeamInfo mTeam;
        private int mLastTeamId = 100;

        [Answers(NET_MSG_C2S.NET_CCMsgRequestTeamList)]
        private void OnRequestTeamList(MsgRequestTeamList request)
        {
            MsgTeamList list = new MsgTeamList();
            list.targetid = request.targetid;
            list.oneTeam.AddRange(Data.Teams.FindAll(t => t.targetid == request.targetid));
            Reply(NET_MSG_S2C.NET_CCMsgUpdateTeamList, list);
        }

        [Answers(NET_MSG_C2S.NET_CCMsgRequestTeamOpt)]
        private void OnRequestTeamOpt(MsgTeamOpt request)
        {
            switch ((TeamOpt)request.opt)
            {
                case TeamOpt.TO_CREATE:
                    mTeam = new MsgOneTeamInfo();
                    mTeam.teamid = ++mLastTeamId;
                    mTeam.leaderid = Data.Info.guid;
                    mTeam.leadername = Data.Name;
                    mTeam.targetid = request.targetid;
                    mTeam.teamtype = request.teamtype;
                    mTeam.TeamPlayer.Add(TeamMember(1));
                    // The leader counts as ready (the start checks every member's state, the
                    // leader's own included, and the leader has no ready button).
                    mTeam.TeamPlayer[0].state = 1;
                    break;
                case TeamOpt.TO_ENTERQUEUE:
                    EnterBattleQueue(request);
                    return;
                case TeamOpt.TO_ENTERBATTEL_OK:
                    EnterBattle(request.teamtype);
                    return;
                case TeamOpt.TO_Invite when request.teamtype == (int)eTeamType.eTT_BATTLE_XIAGU:
                    // The canyon's agreeing to the match found (ServerTeamOpt.Re_Enter, this number).
                    EnterBattle(request.teamtype);
                    return;
                case TeamOpt.TO_Invite:
                    // The invited friend or guild mate takes the invitation and comes in ready at
                    // the next free place; the team comes back as an update.
                    MsgFriendInfo friend = Friends.friends.Find(f => f.guid == (uint)request.targetplayerid);
                    UnionData union = friend == null ? MyUnion() : null;
                    CUnionMemberInfo mate = union != null ? union.Detail.MemberInfo.MemberInfo.Find(m => m.Guid == request.targetplayerid) : null;
                    if (mTeam == null || (friend == null && mate == null) || mTeam.TeamPlayer.Count >= 3 || mTeam.TeamPlayer.Exists(p => p.playerid == request.targetplayerid))
                    {
                        return;
                    }
                    MsgTeamPlayerInfo invited = new MsgTeamPlayerInfo();
                    invited.playerid = request.targetplayerid;
                    invited.playername = friend != null ? friend.name : mate.Name;
                    invited.level = friend != null ? friend.level : mate.Level;
                    invited.resid = friend != null ? friend.res_id : mate.ResId;
                    invited.fightpow = friend != null ? friend.fight_value : mate.fight_power;
                    invited.star = 1;
                    invited.state = 1;
                    invited.pos = 1;
                    while (mTeam.TeamPlayer.Exists(p => p.pos == invited.pos))
                    {
                        invited.pos++;
                    }
                    mTeam.TeamPlayer.Add(invited);
                    mTeam.Opt = (int)TeamOpt.TO_UPDATE;
                    mTeam.optplayerid = Data.Info.guid;
                    Reply(NET_MSG_S2C.NET_CCMsgRequestTeamOpt_Ret, mTeam);
                    return;
                case TeamOpt.TO_ADD:
                    // Joining an open room (TO_ENTER and TO_JOIN are this number): its members as
                    // the list shows them, and the player; the room comes back as an update.
                    MsgOneTeamBaseInfo room = Data.Teams.Find(t => t.teamid == request.teamid);
                    if (room == null || room.playerinfo.Count >= 3)
                    {
                        return;
                    }
                    mTeam = new MsgOneTeamInfo();
                    mTeam.teamid = room.teamid;
                    mTeam.leaderid = room.leaderid;
                    mTeam.leadername = room.leadername;
                    mTeam.targetid = room.targetid;
                    mTeam.teamtype = request.teamtype;
                    foreach (MsgTeamPlayerBaseInfo member in room.playerinfo)
                    {
                        MsgTeamPlayerInfo player = new MsgTeamPlayerInfo();
                        player.playerid = member.pos == 1 ? room.leaderid : room.leaderid + member.pos;
                        player.playername = member.pos == 1 ? room.leadername : room.leadername + member.pos;
                        player.level = member.level;
                        player.resid = member.resid;
                        player.star = member.star;
                        player.pos = member.pos;
                        mTeam.TeamPlayer.Add(player);
                    }
                    mTeam.TeamPlayer.Add(TeamMember(room.playerinfo.Count + 1));
                    mTeam.Opt = (int)TeamOpt.TO_UPDATE;
                    mTeam.optplayerid = Data.Info.guid;
                    Reply(NET_MSG_S2C.NET_CCMsgRequestTeamOpt_Ret, mTeam);
                    return;
                case TeamOpt.TO_EXIT:
                    if (mTeam == null)
                    {
                        return;
                    }
                    // A member leaves the team; the leader's leaving ends it.
                    mTeam.TeamPlayer.RemoveAll(p => p.playerid == Data.Info.guid);
                    mTeam.Opt = (int)(mTeam.leaderid == Data.Info.guid ? TeamOpt.TO_DESTORY : TeamOpt.TO_EXIT);
                    mTeam.optplayerid = Data.Info.guid;
                    Reply(NET_MSG_S2C.NET_CCMsgRequestTeamOpt_Ret, mTeam);
                    mTeam = null;
                    return;
                case TeamOpt.TO_RequestTeamList_Close:
                    // The lobby's back: the room list is left, which the lobby closes on.
                    MsgOneTeamInfo closed = new MsgOneTeamInfo();
                    closed.Opt = (int)TeamOpt.TO_CLEAR;
                    closed.teamtype = request.teamtype;
                    closed.optplayerid = Data.Info.guid;
                    Reply(NET_MSG_S2C.NET_CCMsgRequestTeamOpt_Ret, closed);
                    return;
                default:
                    Log("no answer for team operation " + (TeamOpt)request.opt);
                    return;
            }
            mTeam.Opt = request.opt;
            mTeam.optplayerid = Data.Info.guid;
            Reply(NET_MSG_S2C.NET_CCMsgRequestTeamOpt_Ret, mTeam);
        }

        /// <summary>A member's change (ready or not, ...): stored for the member and sent back as sent.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestChangeOneTeamPlayerInfo)]
        private void OnRequestChangeOneTeamPlayerInfo(MsgChangeTeamPlayerInfo request)
        {
            MsgTeamPlayerInfo member = mTeam != null ? mTeam.TeamPlayer.Find(p => p.playerid == request.optplayerid) : null;
            if (member == null)
            {
                return;
            }
            foreach (MsgTeamPlayerChangeInfo change in request.info)
            {
                if (change.valuetype == ChangeTeamPlayerInfoType.CTPIT_State)
                {
                    member.state = change.value;
                }
            }
            Reply(NET_MSG_S2C.NET_CCMsgChangeOneTeamPlayerInfoToClient, request);
        }

        /// <summary>
        /// The leader starts the team's dungeon: the fighters (the player's team dungeon lineup)
        /// and the region of the team's relic (RelicList.txt's Param).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestEnterTeamFB)]
        private void OnRequestEnterTeamFB(MsgEnterTeamFB request)
        {
            string[] relic = mTeam != null ? TableRows("RelicList.txt").Find(r => r[0] == mTeam.targetid.ToString()) : null;
            if (relic == null)
            {
                return;
            }
            int region = int.Parse(relic[2]);
            SendFighters(region, (int)PublicEnum.ERegionType.ERT_TeamFB, eFormationType.FORMATION_TYPE_TEAM_FB);
            CCMsgChangeRegion change = new CCMsgChangeRegion();
            change.region_res_id = region;
            Reply(NET_MSG_S2C.NET_CSMsgChangeRegionRet, change);
        }

        /// <summary>
        /// A team dungeon's result (sent with no activity type): answered as sent, the team's
        /// win value and players echoed back.
        /// </summary>
        [AnswersAct(NET_MSG_C2S.NET_MSG_RESULT, eActType.ACT_NULL)]
        private void OnTeamFBResult(MsgActResult result)
        {
            Reply(NET_MSG_S2C.NET_S2CMsgActResult, result);
        }

        /// <summary>The player as a team member at a place (1-3), with the first hero of the player file.</summary>
        private MsgTeamPlayerInfo TeamMember(int pos)
        {
            MsgTeamPlayerInfo player = new MsgTeamPlayerInfo();
            player.playerid = Data.Info.guid;
            player.playername = Data.Name;
            player.level = Data.Info.level;
            player.resid = Data.Info.vWuJiangs.Count > 0 ? Data.Info.vWuJiangs[0].index : Data.ResId;
            player.star = Data.Info.vWuJiangs.Count > 0 ? Data.Info.vWuJiangs[0].stars : 1;
            player.fightpow = Data.Info.vWuJiangs.Count > 0 ? Data.Info.vWuJiangs[0].fightpower : 0;
            player.pos = pos;
            return player;
        }
    }
}
