// Stand-in for the game's server: the wild maps. The rooms of a scene are the player file's
// OutDoorRooms of that scene type.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        [Answers(NET_MSG_C2S.NET_CCMsgRequestOutDoorRoom)]
        private void OnRequestOutDoorRoom(MsgRequsetRoom request)
        {
            MsgOutDoorInfo info = new MsgOutDoorInfo();
            info.type = request.type;
            info.page = request.page;
            info.room.AddRange(Data.OutDoorRooms.FindAll(r => r.roomtype == request.type));
            Reply(NET_MSG_S2C.NET_CCMsgUpdateOutDoorRoom, info);
        }

        /// <summary>A room searched by its number: the scene's room of that number, if any.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestSearchOutDoorRoom)]
        private void OnRequestSearchOutDoorRoom(MsgRequsetEnterRoom request)
        {
            MsgOutDoorInfo info = new MsgOutDoorInfo();
            info.type = request.type;
            info.room.AddRange(Data.OutDoorRooms.FindAll(r => r.roomtype == request.type && r.roomid == request.roomid));
            Reply(NET_MSG_S2C.NET_CCMsgRequestSearchOutDoorRoom_Ret, info);
        }

        /// <summary>
        /// Entering a room (room 0, the enter button's, is the scene's first room): the room, the
        /// player's wild-map lineup as the fighters and the region of the room's scene
        /// (OutDoorRoom.txt's RegionID).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestEnterOutDoorRoom)]
        private void OnRequestEnterOutDoorRoom(MsgRequsetEnterRoom request)
        {
            MsgOneRoomInfo room = Data.OutDoorRooms.Find(r => r.roomtype == request.type && (request.roomid == 0 || r.roomid == request.roomid));
            string[] scene = TableRows("OutDoorRoom.txt").Find(r => r.Length > 3 && r[0] == request.type.ToString());
            if (room == null || scene == null)
            {
                return;
            }
            Reply(NET_MSG_S2C.NET_CCMsgEnterOutDoorRoomRet, room);
            int region = int.Parse(scene[3]);
            mOutDoorRegion = region;
            SendFighters(region, (int)ERegionType.ETR_OUTDOOR, eFormationType.FORMATION_TYPE_OUTDOOR);
            CCMsgChangeRegion change = new CCMsgChangeRegion();
            change.region_res_id = region;
            Reply(NET_MSG_S2C.NET_CSMsgChangeRegionRet, change);
        }

        // The wild map region the player is in, and the objects taken there while the server runs
        // (a herb's id, a chest's ID).
        private int mOutDoorRegion;
        private readonly List<int> mOutDoorTaken = new List<int>();

        /// <summary>
        /// The room as the fighters are ready: the region's monsters (its gk file's waves), the
        /// other players (the player file's OutDoorPlayers), its herbs (ObjectWave) and its chests
        /// (BaoXiangExWave, at their first place; the opened ones as such).
        /// </summary>
        private void PushOutDoorRoom()
        {
            XElement difficulty = OutDoorLogic().Descendants("Difficulty").First();
            MsgRegionMonsterState monsters = new MsgRegionMonsterState();
            monsters.opt = 2;
            foreach (XElement monster in difficulty.Elements("MonsterWave").Elements("monster"))
            {
                CCMsgFighterStateInfo state = OutDoorState((string)monster.Attribute("Pos"), (float)monster.Attribute("Yaw"));
                state.fighter_guid = 20001 + monsters.region_monster_state.Count;
                state.origname = (string)monster.Attribute("name");
                state.initpos = state.pos;
                state.curHp = int.Parse(TableRows("MonsterProperty.txt").Find(r => r[1] == state.origname)[19]);
                monsters.region_monster_state.Add(state);
            }
            Push(NET_MSG_S2C.NET_CCMsgUpdateEnemyMonsterState, monsters);

            MsgRegionWujiangAndState players = new MsgRegionWujiangAndState();
            players.type = (int)ERegionType.ETR_OUTDOOR;
            foreach (MsgWuJiangDetailInfo player in Data.OutDoorPlayers)
            {
                players.region_player.Add(player);
                CCMsgFighterStateInfo state = OutDoorState((1 + players.region_player.Count) + ",0,3", 180);
                state.fighter_guid = player.wj[0].fighter_guid;
                state.player_guid = (int)player.guid;
                state.wj_index = player.wj[0].index;
                players.region_player_state.Add(state);
            }
            Push(NET_MSG_S2C.NET_MsgWJDetailInfoAndState, players);

            CMsgAllRegionObjcet objects = new CMsgAllRegionObjcet();
            foreach (XElement herb in difficulty.Elements("ObjectWave").Elements("Object"))
            {
                int id = objects.objects.Count + 1;
                if (!mOutDoorTaken.Contains(id))
                {
                    CCMsgFighterStateInfo place = OutDoorState((string)herb.Element("ObjectPos").Attribute("Pos"), (float)herb.Element("ObjectPos").Attribute("Yaw"));
                    CMsgRegionObject one = new CMsgRegionObject();
                    one.id = id;
                    one.oriname = (string)herb.Attribute("name");
                    one.pos = place.pos;
                    one.yaw = place.yaw;
                    one.state = RegionObjectState.ROS_NOMRAL;
                    objects.objects.Add(one);
                }
            }
            Push(NET_MSG_S2C.NET_CCMsgUpdateAllRegionObject, objects);

            MsgUpdateOutDoorBaoXiangStateAndPosGroup chests = new MsgUpdateOutDoorBaoXiangStateAndPosGroup();
            foreach (XElement chest in difficulty.Elements("BaoXiangExWave").Elements("Object"))
            {
                MsgOutDoorBaoXiangGroup group = new MsgOutDoorBaoXiangGroup();
                group.id = (int)chest.Attribute("ID");
                chests.Group.Add(group);
                if (mOutDoorTaken.Contains(-group.id))
                {
                    chests.BaoXiangID.Add(group.id);
                }
            }
            Push(NET_MSG_S2C.NET_CCMsgUpdateOutDoorBaoXiangState, chests);
        }

        /// <summary>
        /// Taking a herb or opening a chest (a chest's id as its ID): its RewardLibrary.txt drop
        /// (RegionObjectProperty.txt's ChanChu), a chest's unlock goods (JieSuo "Goods_name_count")
        /// taken first; the object then leaves the map (a chest stays, opened).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestGetRegionObject)]
        private void OnRequestGetRegionObject(CMsgRequestGetRegionObject request)
        {
            bool chest = request.type == eRegionObjectType.eRot_PermanentBaoXiang;
            string wave = chest ? "BaoXiangExWave" : "ObjectWave";
            List<XElement> objects = OutDoorLogic().Descendants(wave).Elements("Object").ToList();
            XElement found = chest ? objects.Find(o => (int)o.Attribute("ID") == request.id) : objects.ElementAtOrDefault(request.id - 1);
            int taken = chest ? -request.id : request.id;
            string[] row = found == null ? null : TableRows("RegionObjectProperty.txt").Find(r => r[1] == (string)found.Attribute("name"));
            if (row == null || mOutDoorTaken.Contains(taken))
            {
                return;
            }
            string[] unlock = row[7].Split('_');
            if (unlock.Length == 3 && !TakeGoods(unlock[1], int.Parse(unlock[2])))
            {
                return;
            }
            mOutDoorTaken.Add(taken);
            CMsgRequestGetRegionObjectRet ret = new CMsgRequestGetRegionObjectRet();
            ret.type = request.type;
            ret.id = request.id;
            ret.Prize = new CCMsgOpenBaoXiang_Ret();
            ret.Prize.award_list.AddRange(GiveRewardLibrary(int.Parse(row[8])));
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgRequestGetRegionObject_Ret, ret);
            CMsgRegionObject state = new CMsgRegionObject();
            state.id = request.id;
            state.oriname = row[1];
            state.state = chest ? RegionObjectState.ROS_AFTERGET : RegionObjectState.ROS_Remove;
            Push(NET_MSG_S2C.NET_CMsgUpdateRegionObject, state);
        }

        private XDocument OutDoorLogic()
        {
            return XDocument.Load(Path.Combine(AppContext.BaseDirectory, "GameData", "RegionLogic", mOutDoorRegion + "_gk.xml"));
        }

        /// <summary>A place ("x,y,z") and facing as the fighter states carry them.</summary>
        private static CCMsgFighterStateInfo OutDoorState(string pos, float yaw)
        {
            string[] xyz = pos.Split(',');
            CCMsgFighterStateInfo state = new CCMsgFighterStateInfo();
            state.pos = new CCMsgVector3();
            state.pos.x = float.Parse(xyz[0]);
            state.pos.y = float.Parse(xyz[1]);
            state.pos.z = float.Parse(xyz[2]);
            state.yaw = yaw;
            return state;
        }
    }
}
