// Stand-in for the game's server: friends, strangers, the blacklist and duels (FriendSystem,
// QieCuoWaittingUI), and other players' details (FindPlayerDetileInfo). The lists are the player
// file's friend_data; the other players are its Players.
using System.Collections.Generic;
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        private MsgGetPlayerInfo Player(uint guid)
        {
            return Data.Players.Find(p => p.guid == guid);
        }

        private MsgFriendData Friends
        {
            get { return Data.Info.friend_data; }
        }

        /// <summary>A known player as the friend lists show one (online, as the stand-in's players are).</summary>
        private MsgFriendInfo FriendInfo(uint guid)
        {
            MsgGetPlayerInfo player = Player(guid);
            if (player == null)
            {
                return null;
            }
            MsgFriendInfo info = new MsgFriendInfo();
            info.guid = player.guid;
            info.name = player.name;
            info.res_id = player.res_id;
            info.level = player.level;
            info.fight_value = player.fight_value;
            info.union_name = player.union_name;
            info.online = true;
            return info;
        }

        private void MakeFriend(uint guid)
        {
            MsgFriendInfo info = FriendInfo(guid);
            if (info == null || Friends.friends.Exists(f => f.guid == guid))
            {
                return;
            }
            Friends.friends.Add(info);
            Friends.strangers.RemoveAll(f => f.guid == guid);
            Reply(NET_MSG_S2C.NET_S2CMsgFriendAdd, info);
        }

        /// <summary>The lists as held, and the known players who are not friends yet as the recommended ones.</summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgFriendUpdate)]
        private void OnFriendUpdate(MsgInt req)
        {
            MsgFriendInfoUpdate update = new MsgFriendInfoUpdate();
            update.friends.AddRange(Friends.friends);
            update.teamates.AddRange(Friends.teamates);
            update.strangers.AddRange(Friends.strangers);
            foreach (MsgGetPlayerInfo player in Data.Players)
            {
                if (!Friends.friends.Exists(f => f.guid == player.guid) && !Friends.black_list.Exists(b => b.guid == player.guid))
                {
                    update.rand.Add(FriendInfo(player.guid));
                }
            }
            Reply(NET_MSG_S2C.NET_S2CMsgFriendUpdate, update);
        }

        /// <summary>A friend request is taken at once: the player becomes a friend.</summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgReqAddFriend)]
        private void OnReqAddFriend(MsgInt req)
        {
            MakeFriend((uint)req.value);
            Save();
        }

        /// <summary>Answers a request from the list: agreed, the player becomes a friend; either way it leaves the list.</summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgFriendCheckReqList)]
        private void OnFriendCheckReqList(MsgCheckReqList check)
        {
            List<MsgFriendInfo> answered = Friends.reqs.FindAll(r => check.is_all || r.guid == check.guid);
            foreach (MsgFriendInfo req in answered)
            {
                Friends.reqs.Remove(req);
                if (check.is_agree)
                {
                    MakeFriend(req.guid);
                }
            }
            Save();
        }

        [Answers(NET_MSG_C2S.NET_C2SMsgDelFriend)]
        private void OnDelFriend(MsgInt req)
        {
            if (Friends.friends.RemoveAll(f => f.guid == (uint)req.value) == 0)
            {
                return;
            }
            Save();
            Reply(NET_MSG_S2C.NET_S2CMsgFriendDel, req);
        }

        /// <summary>Blacklists a player: off the friend and stranger lists (the client told of each), onto the blacklist.</summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgAddBlackList)]
        private void OnAddBlackList(MsgInt req)
        {
            uint guid = (uint)req.value;
            MsgGetPlayerInfo player = Player(guid);
            if (player == null || Friends.black_list.Exists(b => b.guid == guid))
            {
                return;
            }
            if (Friends.friends.RemoveAll(f => f.guid == guid) > 0)
            {
                Reply(NET_MSG_S2C.NET_S2CMsgFriendDel, req);
            }
            if (Friends.strangers.RemoveAll(f => f.guid == guid) > 0)
            {
                Reply(NET_MSG_S2C.NET_S2CMsgStrangerFriendDel, req);
            }
            MsgBlackFriendInfo black = new MsgBlackFriendInfo();
            black.guid = guid;
            black.name = player.name;
            Friends.black_list.Add(black);
            Save();
            Reply(NET_MSG_S2C.NET_S2CMsgBlackFriendAdd, black);
        }

        [Answers(NET_MSG_C2S.NET_C2SMsgDelBlackList)]
        private void OnDelBlackList(MsgDelBlackList del)
        {
            foreach (MsgBlackFriendInfo black in Friends.black_list.FindAll(b => del.is_all || b.guid == del.guid))
            {
                Friends.black_list.Remove(black);
                MsgInt removed = new MsgInt();
                removed.value = (int)black.guid;
                Reply(NET_MSG_S2C.NET_S2CMsgBlackFriendDel, removed);
            }
            Save();
        }

        /// <summary>The known players whose name holds the text, or whose id it is.</summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgFindFriend)]
        private void OnFindFriend(MsgStr find)
        {
            MsgFriendFindPlayer found = new MsgFriendFindPlayer();
            foreach (MsgGetPlayerInfo player in Data.Players)
            {
                if (player.name.Contains(find.value) || player.guid.ToString() == find.value)
                {
                    found.ret.Add(FriendInfo(player.guid));
                }
            }
            Reply(NET_MSG_S2C.NET_S2CMsgFriendFindPlayer, found);
        }

        /// <summary>Someone the player talked with: onto the stranger list, unless a friend already.</summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgAddStranger)]
        private void OnAddStranger(MsgInt req)
        {
            uint guid = (uint)req.value;
            MsgFriendInfo info = FriendInfo(guid);
            if (info == null || Friends.friends.Exists(f => f.guid == guid) || Friends.strangers.Exists(f => f.guid == guid))
            {
                return;
            }
            Friends.strangers.Add(info);
            Save();
            Reply(NET_MSG_S2C.NET_S2CMsgStrangerFriendAdd, info);
        }

        /// <summary>
        /// A duel challenge is accepted at once: the client is told the friend is ready and counts
        /// down. The duel itself is a live fight between two clients, which the stand-in does not
        /// play.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgReqQieCuo)]
        private void OnReqQieCuo(MsgInt req)
        {
            MsgFriendInfo info = Friends.friends.Find(f => f.guid == (uint)req.value);
            if (info == null)
            {
                return;
            }
            Reply(NET_MSG_S2C.NET_S2CMsgQieCuoReady, info);
        }

        /// <summary>
        /// A player's details. The client sends a MsgInt (the guid) or a MsgKeyValue (the guid and
        /// a type the reply carries back, as the client picks its screen by it); both read as this.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_C2SMsgGetFriendInfo)]
        private void OnGetFriendInfo(MsgKeyValue req)
        {
            MsgGetPlayerInfo info = req.key == Data.Info.guid ? OwnPlayerInfo() : Player((uint)req.key);
            if (info == null)
            {
                return;
            }
            info.type = req.value;
            Reply(NET_MSG_S2C.NET_S2CMsgFriendGetPlayerInfo, info);
        }

        /// <summary>The player's own details as others see them: the player's data, the normal line-up's heroes.</summary>
        private MsgGetPlayerInfo OwnPlayerInfo()
        {
            MsgGetPlayerInfo info = new MsgGetPlayerInfo();
            info.guid = (uint)Data.Info.guid;
            info.name = Data.Name;
            info.res_id = Data.ResId;
            info.level = Data.Info.level;
            info.vip = int.Parse(VipRow()[0]);
            info.fight_value = FightPower();
            info.union_name = Data.Info.UnionName;
            info.arena_team = Data.Info.act_data.arena.score_and_team.team;
            info.tou_xiang_kuang_id = Data.Info.curtouxiangkuangid;
            CMsgFormation formation = Data.Info.formation.formation.Find(f => f.type == eFormationType.FORMATION_TYPE_NORMAL);
            foreach (int index in formation != null ? formation.wj : new List<int>())
            {
                CMsgWuJiang hero = Data.Info.vWuJiangs.Find(w => w.index == index);
                if (hero != null)
                {
                    CCMsgWuJiangAllInfoAndJob shown = new CCMsgWuJiangAllInfoAndJob();
                    shown.index = hero.index;
                    shown.stars = hero.stars;
                    info.wj.Add(shown);
                }
            }
            return info;
        }
    }
}
