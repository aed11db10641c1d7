// Stand-in for the game's server: the mailbox (MailSystem). The player file's gmMail, sysMail and
// personal_mail are the mail; handling one marks it handled and gives its attachments.
using NetProto;
using PublicEnum;

namespace GameServer
{
    public partial class StandInServer
    {
        [Answers(NET_MSG_C2S.NET_CCMsgRequestMail)]
        private void OnRequestMail()
        {
            CPlayerMailsInfo mails = new CPlayerMailsInfo();
            mails.gmMail.AddRange(Data.Info.gmMail);
            mails.sysMail.AddRange(Data.Info.sysMail);
            mails.personal_mail = Data.Info.personal_mail;
            Reply(NET_MSG_S2C.NET_CCMsgRequestMail_Ret, mails);
        }

        /// <summary>
        /// Marks a GM or system mail handled and gives what it carries (a GM mail's RMB as ten red
        /// diamonds each, as the client shows it). A mail already handled gives nothing again.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgHandleOneMail)]
        private void OnHandleOneMail(CMailDynID id)
        {
            CGMMail gm = Data.Info.gmMail.Find(m => m.mailDynID == id.mailDynID);
            CSysMail sys = Data.Info.sysMail.Find(m => m.mailDynID == id.mailDynID);
            if (gm != null && !gm.IsHandle)
            {
                gm.IsHandle = true;
                if (gm.RMB > 0)
                {
                    ChangeMoney(MoneyType.MT_RedDiamond, gm.RMB * 10);
                }
                gm.GoodsList.ForEach(GiveReward);
            }
            else if (sys != null && !sys.IsHandle)
            {
                sys.IsHandle = true;
                sys.GoodsList.ForEach(GiveReward);
            }
            else
            {
                return;
            }
            Save();
            Reply(NET_MSG_S2C.NET_CCMsgUpdateOneMailHandleState, id);
        }

        /// <summary>Marks a personal mail read (its guid as the client sends it back).</summary>
        [Answers(NET_MSG_C2S.NET_CSMsgHandlePersonalMail)]
        private void OnHandlePersonalMail(MsgPersonalMailIndex index)
        {
            MsgPersonalMailInfo mail = Data.Info.personal_mail.personal_mail_list.Find(m => m.mail_guid == index.mail_guid);
            if (mail == null || mail.is_handle)
            {
                return;
            }
            mail.is_handle = true;
            Save();
        }
    }
}
