// Stand-in for the game's server: the activity channel. C2SMsgActProto (1501), the enter request
// C2RMsgReqEnterAct (1500) and the result MSG_RESULT (1502) carry an eActType; each is handed to
// the answer of its activity type, marked [AnswersAct(type)] in the activity's own file.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using NetProto;

namespace GameServer
{
    /// <summary>
    /// Marks a method of StandInServer as the answer to one activity type on one of the channel's
    /// requests; it takes that request's body type (MsgActProtos, MsgReqEnterAct or MsgActResult).
    /// </summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class AnswersActAttribute : Attribute
    {
        public NET_MSG_C2S Id;
        public eActType Type;

        public AnswersActAttribute(NET_MSG_C2S id, eActType type)
        {
            Id = id;
            Type = type;
        }
    }

    public partial class StandInServer
    {
        private static readonly Dictionary<KeyValuePair<NET_MSG_C2S, eActType>, MethodInfo> sActAnswers = FindActAnswers();

        [Answers(NET_MSG_C2S.NET_C2SMsgActProto)]
        private void OnActProto(MsgActProtos proto)
        {
            AnswerAct(NET_MSG_C2S.NET_C2SMsgActProto, proto.act_type, proto);
        }

        [Answers(NET_MSG_C2S.NET_C2RMsgReqEnterAct)]
        private void OnReqEnterAct(MsgReqEnterAct enter)
        {
            AnswerAct(NET_MSG_C2S.NET_C2RMsgReqEnterAct, enter.act_type, enter);
        }

        [Answers(NET_MSG_C2S.NET_MSG_RESULT)]
        private void OnActResult(MsgActResult result)
        {
            AnswerAct(NET_MSG_C2S.NET_MSG_RESULT, result.act_type, result);
        }

        private void AnswerAct(NET_MSG_C2S id, eActType type, object body)
        {
            MethodInfo answer;
            if (!sActAnswers.TryGetValue(new KeyValuePair<NET_MSG_C2S, eActType>(id, type), out answer))
            {
                Log("no answer for " + id + " of " + type);
                return;
            }
            answer.Invoke(this, new object[] { body });
        }

        /// <summary>Sends an activity message (S2CMsgActProto) of the given type.</summary>
        private void ReplyAct(MsgActProtos proto)
        {
            Reply(NET_MSG_S2C.NET_S2CMsgActProto, proto);
        }

        /// <summary>The rank list of a type the player file holds (the player's row as the player is now), an empty one if it holds none.</summary>
        private MsgRankList RankList(eRankType type)
        {
            MsgRankList list = Data.RankLists.Find(l => l.type == type);
            if (list == null)
            {
                list = new MsgRankList();
                list.type = type;
                Data.RankLists.Add(list);
            }
            list.need_update = true;
            MsgRankItem self = list.items.Find(i => i.guid == (uint)Data.Info.guid);
            if (self != null)
            {
                FillOwnRow(self);
            }
            list.self_rank = self == null ? -1 : self.rank;
            return list;
        }

        /// <summary>The value of a line "name&lt;tab&gt;value" (or "#"/"@" name value) of a client table read by position.</summary>
        private static string TableValue(string file, string name)
        {
            foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "GameData", file)))
            {
                string[] items = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                if (items.Length >= 2 && items[0] == name)
                {
                    return items[1];
                }
                if (items.Length >= 3 && (items[0] == "#" || items[0] == "@") && items[1] == name)
                {
                    return items[2];
                }
            }
            return null;
        }

        private static Dictionary<KeyValuePair<NET_MSG_C2S, eActType>, MethodInfo> FindActAnswers()
        {
            Dictionary<KeyValuePair<NET_MSG_C2S, eActType>, MethodInfo> answers = new Dictionary<KeyValuePair<NET_MSG_C2S, eActType>, MethodInfo>();
            foreach (MethodInfo method in typeof(StandInServer).GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                foreach (AnswersActAttribute attribute in method.GetCustomAttributes<AnswersActAttribute>())
                {
                    answers.Add(new KeyValuePair<NET_MSG_C2S, eActType>(attribute.Id, attribute.Type), method);
                }
            }
            return answers;
        }
    }
}
