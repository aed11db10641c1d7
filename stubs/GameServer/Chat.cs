// Stand-in for the game's server: chat (ChatSystem, FriendSystem's whispers) and the scrolling
// system notices (SystemAnnouncement). A channel message comes back to the player as the channel
// carries it to everyone in it; a whisper goes to its target, who is not here. A voice message is
// the GCloud file id the client sends.
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        // The session the notices were last sent to.
        private object mAnnouncedTo;

        [Answers(NET_MSG_C2S.NET_CCMsgChatToSvr)]
        private void OnChatToSvr(CCMsgChatToSvr chat)
        {
            if (chat.type == EChatType.ECT_SINGLE)
            {
                return;
            }
            if (chat.type == EChatType.ECT_KUAFU && !PayKuaFuChat())
            {
                return;
            }
            CChatRecordToCli record = new CChatRecordToCli();
            record.Type = chat.type;
            record.Name = Data.Name;
            record.ResId = Data.ResId;
            record.Level = Data.Info.level;
            record.Text = chat.Text;
            record.SoundData = chat.SoundData;
            record.SoundLen = chat.SoundLen;
            record.Time = Now();
            record.UnionName = Data.Info.UnionName;
            record.SenderGUID = Data.Info.guid;
            CCMsgChatToCli ret = new CCMsgChatToCli();
            ret.record.Add(record);
            Reply(NET_MSG_S2C.NET_CCMsgChatToCli, ret);
        }

        /// <summary>
        /// Carries another player's message to the client as the server does. Tests call it for
        /// the sender, whose client is not here.
        /// </summary>
        public void Relay(CChatRecordToCli record)
        {
            CCMsgChatToCli chat = new CCMsgChatToCli();
            chat.record.Add(record);
            Push(NET_MSG_S2C.NET_CCMsgChatToCli, chat);
        }

        /// <summary>A cross-server message takes a horn (goods LTLB01), or else the ChatConfig.txt price in diamonds.</summary>
        private bool PayKuaFuChat()
        {
            CMsgGoods horn = Data.Info.mGoods.Find(g => g.oriName == "LTLB01");
            if (horn != null && horn.count > 0)
            {
                ChangeGoods("LTLB01", -1);
            }
            else if (!SpendDiamonds(int.Parse(ChatSetting("kuaFuChatCost"))))
            {
                return false;
            }
            Save();
            return true;
        }

        private static string ChatSetting(string key)
        {
            foreach (string line in System.IO.File.ReadAllLines(System.IO.Path.Combine(System.AppContext.BaseDirectory, "GameData", "ChatConfig.txt")))
            {
                string[] items = line.Split('\t');
                if (items.Length > 1 && items[0] == key)
                {
                    return items[1];
                }
            }
            throw new System.Collections.Generic.KeyNotFoundException(key);
        }

        /// <summary>
        /// Sends the player file's notices once a session. The client asks for its mail when it
        /// arrives in the main city, so that request (OnRequestMail) calls this.
        /// </summary>
        private void AnnounceOnce()
        {
            if (mAnnouncedTo == mReplyTo)
            {
                return;
            }
            mAnnouncedTo = mReplyTo;
            foreach (CCMsg_SysAnnouncement notice in Data.Announcements)
            {
                Reply(NET_MSG_S2C.NET_CCMsg_SysAnnouncement, notice);
            }
        }
    }
}
