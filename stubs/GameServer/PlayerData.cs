// Stand-in for the game's server: the one player it holds, kept in an XML file
// (XmlSerializer over the client's own NetProto classes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using NetProto;
using ProtoBuf;

namespace GameServer
{
    /// <summary>
    /// The root of the player file. Jobs that need more than the detail info add their fields
    /// here (a message type, or a list of them).
    /// </summary>
    [XmlRoot("Player")]
    public partial class PlayerData
    {
        /// <summary>The main player's unit id (CCMsgMainPlayer.dynID).</summary>
        public int DynId;

        /// <summary>The main player's model (CCMsgMainPlayer.res_id).</summary>
        public int ResId;

        /// <summary>Empty until a role is made: login then asks for role creation.</summary>
        public string Name = "";

        /// <summary>As the client last set it (CCMsgPlayerLanguage).</summary>
        public int LanguageId;

        /// <summary>What QuestFirstEnterRegion and a reconnect send.</summary>
        public CMsgDetailPlayerInfo Info;

        /// <summary>The heroes' comment boards: every comment's count, and the player's own picks.</summary>
        public MsgHeroCommentList HeroComments;

        /// <summary>
        /// The guilds on the server (Union.cs); the player's is the one Info.UnionGuid names while
        /// Info.UnionName is set.
        /// </summary>
        public List<UnionData> Unions = new List<UnionData>();

        /// <summary>Guild members whose rune power the player may help speed up.</summary>
        public MsgBeHelperList UnionHelpers;

        /// <summary>The player's raids of the ore war: today's count and the raid under way (Ore.cs).</summary>
        public MsgWOOPlayerData WarOfOre;

        /// <summary>
        /// Every listing of the auction house (PaiMaiHangUIcs), other players' and the player's
        /// own (owner_guid the player's guid).
        /// </summary>
        public List<MsgAHItem> AuctionHouse = new List<MsgAHItem>();

        /// <summary>The leaderboards as the server last ranked them (RankListMainUI), by type.</summary>
        public List<MsgRankList> RankLists = new List<MsgRankList>();

        /// <summary>
        /// Other players as the server knows them: what their details show (FindPlayerDetileInfo),
        /// lineup included. Friends, strangers, ranked players and duel partners are found here by
        /// guid.
        /// </summary>
        public List<MsgGetPlayerInfo> Players = new List<MsgGetPlayerInfo>();

        /// <summary>The system notices the server scrolls to the player (SystemAnnouncement) once a session.</summary>
        public List<CCMsg_SysAnnouncement> Announcements = new List<CCMsg_SysAnnouncement>();
        /// <summary>What each chest in the bag gives (Bag.cs).</summary>
        public List<ChestContent> Chests = new List<ChestContent>();

        /// <summary>The black market's lottery: the player's tickets, the prize pool, yesterday's winners (BlackMarket.cs).</summary>
        public List<int> LotteryTickets = new List<int>();
        public int LotteryPool;
        public List<MsgDrawRewardRankPlayer> LotteryWinners = new List<MsgDrawRewardRankPlayer>();

        /// <summary>Other players' open rooms (team dungeons: targetid the dungeon's relic id).</summary>
        public List<MsgOneTeamBaseInfo> Teams = new List<MsgOneTeamBaseInfo>();

        /// <summary>The wild maps' rooms (roomtype: the scene of OutDoorRoom.txt).</summary>
        public List<MsgOneRoomInfo> OutDoorRooms = new List<MsgOneRoomInfo>();

        /// <summary>The other players in a wild map's room (their lead hero), beside the birth point.</summary>
        public List<MsgWuJiangDetailInfo> OutDoorPlayers = new List<MsgWuJiangDetailInfo>();

        /// <summary>An offer waiting for the player (pushed when the hall opens), until bought.</summary>
        public CCMsgTuiSongInfo TuiSong;

        private static XmlSerializer sSerializer;

        private static XmlSerializer Serializer
        {
            get
            {
                if (sSerializer == null)
                {
                    sSerializer = new XmlSerializer(typeof(PlayerData));
                }
                return sSerializer;
            }
        }

        public static PlayerData Load(string path)
        {
            PlayerData data;
            using (FileStream stream = File.OpenRead(path))
            {
                data = (PlayerData)Serializer.Deserialize(stream);
            }
            FillEmpty(data);
            return data;
        }

        /// <summary>Writes through a temporary file, so a stop halfway leaves the old file whole.</summary>
        public void Save(string path)
        {
            string temp = path + ".tmp";
            using (FileStream stream = File.Create(temp))
            {
                Serializer.Serialize(stream, this);
            }
            File.Move(temp, path, true);
        }

        /// <summary>
        /// Gives every message-typed member that is null an empty message, all the way down:
        /// protobuf-net leaves an absent sub-message null, and the client dereferences them.
        /// </summary>
        public static void FillEmpty(object message)
        {
            Fill(message, new HashSet<Type>());
        }

        // Messages whose absent parts say what they are: an activity's config and the player's data
        // of it carry only the part of their kind, and the client picks the kind by the part that
        // is there.
        private static readonly HashSet<Type> sKeepAbsent = new HashSet<Type>
        {
            typeof(MsgYYActCfg), typeof(MsgPlayerOneYYActData),
        };

        // creating: the types being created further up, so a message that holds its own type
        // does not make empties forever.
        private static void Fill(object message, HashSet<Type> creating)
        {
            Type type = message.GetType();
            foreach (MemberInfo member in type.GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                PropertyInfo property = member as PropertyInfo;
                FieldInfo field = member as FieldInfo;
                Type memberType;
                object value;
                if (property != null && property.GetIndexParameters().Length == 0)
                {
                    memberType = property.PropertyType;
                    value = property.GetValue(message);
                }
                else if (field != null)
                {
                    memberType = field.FieldType;
                    value = field.GetValue(message);
                }
                else
                {
                    continue;
                }

                if (typeof(IExtensible).IsAssignableFrom(memberType))
                {
                    if (value == null)
                    {
                        if (creating.Contains(memberType) || (property != null && !property.CanWrite) || sKeepAbsent.Contains(type))
                        {
                            continue;
                        }
                        value = Activator.CreateInstance(memberType);
                        if (property != null)
                        {
                            property.SetValue(message, value);
                        }
                        else
                        {
                            field.SetValue(message, value);
                        }
                        creating.Add(memberType);
                        Fill(value, creating);
                        creating.Remove(memberType);
                    }
                    else
                    {
                        Fill(value, creating);
                    }
                }
                else if (value is IList && memberType.IsGenericType && typeof(IExtensible).IsAssignableFrom(memberType.GetGenericArguments()[0]))
                {
                    foreach (object item in (IList)value)
                    {
                        if (item != null)
                        {
                            Fill(item, creating);
                        }
                    }
                }
            }
        }
    }
}
