// Stand-in for the game's server: the login flow up to the main city, the heartbeat and the
// reconnect.
using System;
using System.Globalization;
using NetProto;

namespace GameServer
{
    public partial class PlayerData
    {
        /// <summary>The account must give an activation code before it enters (the stand-in takes none).</summary>
        public bool NeedsActivationCode;
    }

    public partial class StandInServer
    {
        // Given at account entry, echoed by the client's reconnect; 0 would send a reconnecting
        // client back to login.
        private int mMagicNum;

        private static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        [Answers(NET_MSG_C2S.NET_CCMSG_INIT)]
        private void OnInit()
        {
            // Serial 0: every connection is a new session, so the client counts its serial from 0.
            CMSG_INIT_TOClient init = new CMSG_INIT_TOClient();
            init.SerialNumber = 0;
            Reply(NET_MSG_S2C.NET_CSMSG_INIT, init);
        }

        [Answers(NET_MSG_C2S.NET_CCMsgHeartBeat)]
        private void OnHeartBeat(MsgHeartBeat beat)
        {
            Reply(NET_MSG_S2C.NET_CCMsgHeartBeat_Ret, beat);
        }

        /// <summary>
        /// Any account and password enter the one player; an account marked for an activation
        /// code is asked for one first.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgAccountEnter)]
        private void OnAccountEnter(CCMsgAccountEnter enter)
        {
            if (Data.NeedsActivationCode)
            {
                CCMsg_NotifyClient_Check_JiHuoMa ask = new CCMsg_NotifyClient_Check_JiHuoMa();
                ask.account = enter.account;
                Reply(NET_MSG_S2C.NET_CCMsg_NotifyClient_Check_JiHuoMa, ask);
                return;
            }
            EnterAccount();
        }

        /// <summary>
        /// The activation code is the account service's check and stays in force: no code is
        /// valid here, every one is answered invalid (1).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsg_Account_Check_JiHuoMa)]
        private void OnCheckJiHuoMa()
        {
            CMsg_Account_Check_JiHuoMa_Ret fail = new CMsg_Account_Check_JiHuoMa_Ret();
            fail.ret = 1;
            Reply(NET_MSG_S2C.NET_CCMsg_Account_Check_JiHuoMa_RetFail, fail);
        }

        private void EnterAccount()
        {
            if (Data.Name == "")
            {
                Reply(NET_MSG_S2C.NET_CCMsgNotifyCreateRole, null);
                return;
            }
            ReplyAccountEnter();
        }

        /// <summary>
        /// The role as sent: its name and the role picked (RoleRight); a name another player on
        /// the server holds is refused (1).
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgRequestCreateRole)]
        private void OnCreateRole(CCMsgRequestCreateRole create)
        {
            CCMsgRequestCreateRole_Ret ret = new CCMsgRequestCreateRole_Ret();
            if (create.roleName == "" || Data.Players.Exists(p => p.name == create.roleName))
            {
                ret.retCode = 1;
                Reply(NET_MSG_S2C.NET_CCMsgRequestCreateRole_Ret, ret);
                return;
            }
            // The model stays the file's ResId: which model the left or right role is lies in the
            // client's tables.
            Data.Name = create.roleName;
            Data.RoleRight = create.selectID;
            Save();
            ret.retCode = 0;
            Reply(NET_MSG_S2C.NET_CCMsgRequestCreateRole_Ret, ret);
            ReplyAccountEnter();
        }

        private void ReplyAccountEnter()
        {
            mMagicNum = new Random().Next(1, int.MaxValue);
            CSMsgAccountEnterRet ret = new CSMsgAccountEnterRet();
            ret.dynID = Data.DynId;
            ret.svrCurTime = Now();
            // ext: the player has been in the game before, so the new-user dungeon is skipped.
            ret.ext = true;
            ret.magic_num = mMagicNum;
            Reply(NET_MSG_S2C.NET_CSMsgAccountEnterRet, ret);
        }

        [Answers(NET_MSG_C2S.NET_CCMsgSetPlayerLanguage)]
        private void OnSetPlayerLanguage(CCMsgPlayerLanguage language)
        {
            Data.LanguageId = language.LanguageID;
            Save();
        }

        /// <summary>The client re-sends it until answered; every answer is the same.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgQuestFirstEnterRegion)]
        private void OnQuestFirstEnterRegion()
        {
            PlayerData.FillEmpty(Data);
            CountLogin();
            CountGoals();
            Save();
            CCMsgMainPlayer player = new CCMsgMainPlayer();
            player.dynID = Data.DynId;
            player.res_id = Data.ResId;
            player.name = Data.Name;
            player.player = Data.Info;
            Reply(NET_MSG_S2C.NET_CSMsgQuestFirstEnterRegionRet, player);
            // The card pools' and the lottery's state, which the detail info does not carry
            // (Summon.cs, BlackMarket.cs), and the line-ups' fight power (Formation.cs).
            PushCardPool();
            PushLottery();
            PushFightPower();
        }

        [Answers(NET_MSG_C2S.NET_CCMsgLevelLoadFinish)]
        private void OnLevelLoadFinish(CCMsgChangeRegion region)
        {
            // guid 0: not a key message, so the client sends no acknowledgement.
            CCMsgSyncDataRet ret = new CCMsgSyncDataRet();
            ret.guid = 0;
            Reply(NET_MSG_S2C.NET_SCMsgLevelLoadFinishRet, ret);
        }

        /// <summary>
        /// Result 1 resumes the session and sends the player again; 2 (a magic number this
        /// server did not give, e.g. after a restart) sends the client back to login.
        /// </summary>
        [Answers(NET_MSG_C2S.NET_CCMsgReConnect)]
        private void OnReConnect(CCMsgReConnect reconnect)
        {
            CCMsgReConnect_Ret ret = new CCMsgReConnect_Ret();
            if (mMagicNum == 0 || reconnect.magic_num != mMagicNum)
            {
                ret.result = 2;
                Reply(NET_MSG_S2C.NET_CCMsgReConnect_Ret, ret);
                return;
            }
            PlayerData.FillEmpty(Data);
            CountGoals();
            ret.result = 1;
            ret.svrCurTime = Now();
            ret.player = Data.Info;
            Reply(NET_MSG_S2C.NET_CCMsgReConnect_Ret, ret);
        }

        /// <summary>Sets or deletes one player variable, as sent.</summary>
        [Answers(NET_MSG_C2S.NET_CCMsgUpdatePlayerVariToServer)]
        private void OnUpdatePlayerVari(CMsgPlayerVaris vari)
        {
            Data.Info.Varis.RemoveAll(v => v.VariName == vari.VariName);
            if (!vari.IsDeleteVari)
            {
                Data.Info.Varis.Add(vari);
            }
            Save();
        }

        [Answers(NET_MSG_C2S.NET_CCMsgRequestDailyTask)]
        private void OnRequestDailyTask()
        {
            CCMsgRequestDailyTask_Ret ret = new CCMsgRequestDailyTask_Ret();
            ret.dailyTaskInfo.AddRange(Data.Info.dailytaskinfo);
            Reply(NET_MSG_S2C.NET_CCMsgRequestDailyTask_Ret, ret);
        }

        [Answers(NET_MSG_C2S.NET_CCMsgRequestOnceTask)]
        private void OnRequestOnceTask()
        {
            CCMsgRequestOnceTask_Ret ret = new CCMsgRequestOnceTask_Ret();
            ret.onceTaskInfo.AddRange(Data.Info.oncetaskinfo);
            Reply(NET_MSG_S2C.NET_CCMsgRequestOnceTask_Ret, ret);
        }
    }
}
