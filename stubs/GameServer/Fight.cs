// Stand-in for the game's server: the fight server's side of the modes fought in real time (trial
// tower, daily challenges, arenas, ...) only as far as entering needs: the fighters of a region
// (the player's lineup with a fighter guid a place) and the answer to "ready to fight". The fight
// itself (hits, health, deaths, buffs) is the fight server's rules and is not played here.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using NetProto;

namespace GameServer
{
    public partial class StandInServer
    {
        // The fighters of the region last entered (statistics are given for them).
        private MsgRegionWujiang mFighters;

        /// <summary>
        /// Sends the fighters of a region (its type is the client's region type number): the
        /// player's lineup of that formation, places 1.. as the formation lists them, fighter guid
        /// 100 * player place + place; the other players given; and the monsters of the region's
        /// logic (GameData/RegionLogic), fighter guid 10000 on in the order they are listed.
        /// </summary>
        private void SendFighters(int region, int regionType, eFormationType formation, List<MsgWuJiangDetailInfo> others = null)
        {
            MsgRegionWujiang fighters = new MsgRegionWujiang();
            fighters.type = regionType;
            fighters.region_player.Add(Fighters((uint)Data.Info.guid, formation, 1));
            if (others != null)
            {
                fighters.region_player.AddRange(others);
            }
            string logic = Path.Combine(AppContext.BaseDirectory, "GameData", "RegionLogic", region + "_gk.xml");
            if (File.Exists(logic))
            {
                foreach (XElement area in XDocument.Load(logic).Descendants("Area"))
                {
                    foreach (XElement difficulty in area.Elements("Difficulty"))
                    {
                        foreach (XElement wave in difficulty.Elements("MonsterWave"))
                        {
                            int n = 0;
                            foreach (XElement monster in wave.Elements("monster"))
                            {
                                // The client's index of a region monster (Region.GenerateSycServerID).
                                MsgMonsterInfo info = new MsgMonsterInfo();
                                info.monster_index = (uint)((int)area.Attribute("Id") * 10000000 + (int)difficulty.Attribute("level") * 1000000 + (int)wave.Attribute("Id") * 10000 + ++n);
                                info.fighter_guid = 10000 + fighters.monster_list.Count;
                                fighters.monster_list.Add(info);
                            }
                        }
                    }
                }
            }
            mFighters = fighters;
            Push(NET_MSG_S2C.NET_MsgWJDetailInfo, fighters);
        }

        private MsgWuJiangDetailInfo Fighters(uint guid, eFormationType formation, int place)
        {
            MsgWuJiangDetailInfo player = new MsgWuJiangDetailInfo();
            player.guid = guid;
            player.level = (uint)Data.Info.level;
            CMsgFormation lineup = Data.Info.formation.formation.Find(f => f.type == formation);
            for (int i = 0; lineup != null && i < lineup.wj.Count; i++)
            {
                CCMsgWuJiangAllInfoAndJob wj = new CCMsgWuJiangAllInfoAndJob();
                wj.job = (eFormationJob)(i + 1);
                wj.index = lineup.wj[i];
                wj.fighter_guid = 100 * place + i + 1;
                player.wj.Add(wj);
            }
            return player;
        }

        /// <summary>
        /// A fight's statistics: every hero of the last region's players, with nothing dealt,
        /// taken or healed (hits are not played here).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CSMsgRequestCombatStatisticsInfo)]
        private void OnRequestCombatStatisticsInfo()
        {
            MsgCombatStatisticsList list = new MsgCombatStatisticsList();
            foreach (MsgWuJiangDetailInfo player in mFighters != null ? mFighters.region_player : new List<MsgWuJiangDetailInfo>())
            {
                foreach (CCMsgWuJiangAllInfoAndJob wj in player.wj)
                {
                    MsgCombatStatisticsInfo hero = new MsgCombatStatisticsInfo();
                    hero.player_guid = player.guid;
                    hero.player_name = player.guid == (uint)Data.Info.guid ? Data.Name : player.ownername;
                    hero.wj_index = wj.index;
                    hero.team = (int)player.team_id;
                    hero.is_wj = true;
                    hero.wj_star = 1;
                    list.list.Add(hero);
                }
            }
            Reply(NET_MSG_S2C.NET_SCMsgRequestCombatStatisticsInfo_Ret, list);
        }

        /// <summary>Every fighter is in place at once: the fight may begin (a wild map's room shows what is in it).</summary>
        [Answers(NET_MSG_C2S.NET_CSMsgIsReadyForFight)]
        private void OnIsReadyForFight()
        {
            CCMsgSyncDataRet ready = new CCMsgSyncDataRet();
            ready.guid = 0;
            Reply(NET_MSG_S2C.NET_SCMsgIsReadyForFightRet, ready);
            if (mFighters != null && mFighters.type == (int)PublicEnum.ERegionType.ETR_OUTDOOR)
            {
                PushOutDoorRoom();
            }
        }
    }
}
