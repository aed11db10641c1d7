/*
 * Handles server replies and notices for several features as methods on PlayState; each one takes
 * the message as an object and casts it to its message type. The method then updates mainPlayer
 * state, either on Attribute or on mCompleteMember, and tells the UI. It does that by posting
 * events through the EventManager singleton, by calling UI modules directly, or both. Several
 * union handlers send NET_CCMsgRequestUnionDetailInfo, and the reply arrives in
 * OnRequestUnionDetailInfo_Ret, which fills mUnionDetailInfo and the union attributes. Every
 * handler returns true whatever the outcome, so failures show up only as prompts or log lines.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using ProtoBuf;
using NetProto;
using PublicEnum;

namespace PridaTec
{
    public partial class PlayState : IGameState
    {
        ///////////////////////////////////////////////////////////////
        //签到
        /////////////////////////////////////////////////////////////////
        public bool OnNotifyClientTipsQianDao(object inputStream)
        {
            // The payload is not read. Both flags are set before either event is posted, so
            // whenever listeners of EN_SIGNIN_NOTIFY or EN_SIGNIN_PROMPT_UPDATE run, they see
            // mNeedSyncServer and mSignNeedPrompt already true.
            mainPlayer.mCompleteMember.mSignInInfo.mNeedSyncServer = true;
            mainPlayer.mCompleteMember.mSignNeedPrompt = true;
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SIGNIN_NOTIFY);
            Singleton<EventManager>.GetSingleton().PostEvent(_event);
            _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SIGNIN_PROMPT_UPDATE);
            Singleton<EventManager>.GetSingleton().PostEvent(_event);
            return true;
        }

        /// <summary>
        /// Advances one day's entry in mPrizeStatus like a small state machine. NOCAN and DOUBLE
        /// only log. NOPRIZED becomes DOUBLE or NORMAL. NORMAL becomes DOUBLE only on a double day.
        /// Only the cases that change the status post EN_SIGNIN_PRIZESUCCESS with DayNumber and
        /// YiCiDouble.
        /// </summary>
        public bool OnPrizeQianDaoSuccess(object inputStream)
        {
            CCMsgPrizeOneTimeQianDao prizeRet = inputStream as CCMsgPrizeOneTimeQianDao;
            // DayNumber is 1-based, so day 1 reads index 0 and day 7 reads index 6. A DayNumber of
            // 0 or past the array length throws here, before any status is changed or event is
            // posted.
            EQianDaoPrizeStatus status = mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[prizeRet.DayNumber - 1];
            // There is no default case, so a status value outside these four leaves everything
            // unchanged and posts nothing.
            switch (status)
            {
                case EQianDaoPrizeStatus.EQDPS_NOCAN:
                    {
                        Debug.LogError(prizeRet.DayNumber.ToString() + " day can not get prize");
                    }
                    break;
                case EQianDaoPrizeStatus.EQDPS_NOPRIZED:
                    {
                        bool bYiCiDouble = false;
                        // The first claim grants the double share at once when the day is
                        // configured as double and the VIP level reaches mDoubleGetVIPLimit. For
                        // example, with a limit of 3, VIP 3 goes straight to DOUBLE with
                        // YiCiDouble true. VIP 2 goes to NORMAL with YiCiDouble false, and the
                        // double share is left for a later message handled by the NORMAL case.
                        SignInPropertyCfg proCfg = Singleton<SignInPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)prizeRet.DayNumber);
                        if (proCfg.IsDouble() && mainPlayer.Attribute.mVIPLevel >= proCfg.mDoubleGetVIPLimit)
                        {
                            mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[prizeRet.DayNumber - 1] = EQianDaoPrizeStatus.EQDPS_DOUBLE;
                            bYiCiDouble = true;
                        }
                        else
                        {
                            mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[prizeRet.DayNumber - 1] = EQianDaoPrizeStatus.EQDPS_NORMAL;
                            bYiCiDouble = false;
                        }
                        Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SIGNIN_PRIZESUCCESS);
                        _event.AddParam("DayNumber", (object)prizeRet.DayNumber);
                        _event.AddParam("YiCiDouble", (object)bYiCiDouble);
                        Singleton<EventManager>.GetSingleton().PostEvent(_event);
                    }
                    break;
                case EQianDaoPrizeStatus.EQDPS_NORMAL:
                    {
                        // On a second claim only IsDouble is checked; the VIP limit is not.
                        // YiCiDouble is posted as false, so a listener can tell this step from the
                        // one-step DOUBLE of the NOPRIZED case.
                        if (Singleton<SignInPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)prizeRet.DayNumber).IsDouble())
                        {
                            mainPlayer.mCompleteMember.mSignInInfo.mPrizeStatus[prizeRet.DayNumber - 1] = EQianDaoPrizeStatus.EQDPS_DOUBLE;
                            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SIGNIN_PRIZESUCCESS);
                            _event.AddParam("DayNumber", (object)prizeRet.DayNumber);
                            _event.AddParam("YiCiDouble", (object)false);
                            Singleton<EventManager>.GetSingleton().PostEvent(_event);
                        }
                        else
                        {
                            Debug.LogError(prizeRet.DayNumber.ToString() + " day is not a vipdouble prize");
                        }
                    }
                    break;

                case EQianDaoPrizeStatus.EQDPS_DOUBLE:
                    {
                        Debug.LogError("the state already is EQDPS_DOUBLE");
                    }
                    break;
            }
            return true;
        }

        ///////////////////////////////////////////////////////////////
        //应援团、联盟
        /////////////////////////////////////////////////////////////////
        public bool OnRequestCreateUnion_Ret(object inputStream)
        {
            // On failure, each known status shows one short prompt taken from Code.txt, and no
            // player state changes. On success, the union attributes are set locally at once,
            // without waiting for a detail-info reply.
            CCMsgRequestCreateUnion_Ret retMsg = inputStream as CCMsgRequestCreateUnion_Ret;
            if (!retMsg.Success)
            {
                // The failure cases differ only in the StrTable id they pass. A status not listed
                // reaches default and shows nothing, so a new status needs its own case and id to
                // produce a prompt.
                switch (retMsg.status)
                {
                    case CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_NAME_EMPTY:
                        {
                            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            _event.AddParam("MSG", StrTable.getStr(100160,"Code.txt"));
                            Singleton<EventManager>.GetSingleton().PostEvent(_event);
                        }
                        break;
                    case CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_DIRTY_WORD:
                        {
                            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            _event.AddParam("MSG", StrTable.getStr(100161, "Code.txt"));
                            Singleton<EventManager>.GetSingleton().PostEvent(_event);
                        }
                        break;
                    case CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_IS_CREATING:
                        {
                            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            _event.AddParam("MSG", StrTable.getStr(100162, "Code.txt"));
                            Singleton<EventManager>.GetSingleton().PostEvent(_event);
                        }
                        break;
                    case CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_ALREADY_HAS_UNION:
                        {
                            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            _event.AddParam("MSG", StrTable.getStr(100163, "Code.txt"));
                            Singleton<EventManager>.GetSingleton().PostEvent(_event);
                        }
                        break;
                    case CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_UNION_NOT_OPEN:
                        {
                            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            _event.AddParam("MSG", StrTable.getStr(100164, "Code.txt"));
                            Singleton<EventManager>.GetSingleton().PostEvent(_event);
                        }
                        break;
                    case CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_LESS_MONRY:
                        {
                            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            _event.AddParam("MSG", StrTable.getStr(100165, "Code.txt"));
                            Singleton<EventManager>.GetSingleton().PostEvent(_event);
                        }
                        break;
                    case CCMsgRequestCreateUnion_Ret.E_CREATE_UNION_STATUS.E_CUS_UNION_NAME_EXIST:
                        {
                            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            _event.AddParam("MSG", StrTable.getStr(100166, "Code.txt"));
                            Singleton<EventManager>.GetSingleton().PostEvent(_event);
                        }
                        break;
                    default:
                        break;
                }
            }
            else
            {
                // The prompt is posted before the create/join UI is asked to close. Both go
                // through EventManager, so their handling follows the event system's ordering.
                Event _event_gongxi = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                _event_gongxi.AddParam("MSG", StrTable.getStr(100167, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(_event_gongxi);

                Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CLOSE_UNIONCREATEANDJOIN_UI);
                Singleton<EventManager>.GetSingleton().PostEvent(_event);
                // The creator becomes EUJ_Leader with the name from the reply. mUnionID and most
                // of mUnionDetailInfo are not filled here; OnRequestUnionDetailInfo_Ret sets them
                // from a detail reply.
                mainPlayer.Attribute.mHaveUnion = true;
                mainPlayer.Attribute.UnionName = retMsg.UnionName;
                mainPlayer.Attribute.mEUnionJob = EUnionJob.EUJ_Leader;
                // Notice is the only mUnionDetailInfo field reset here. Its other fields keep
                // their earlier values until a detail reply overwrites them.
                mainPlayer.mCompleteMember.mUnionDetailInfo.Notice = "";
            }
			return true;
        }

        public bool OnRequestUnionsList_Ret(object inputStream)
        {
            // The reply is passed on as "info" in EN_REQUESTUNIONS, unchanged and not stored on
            // the player; listeners read the list from the message itself.
            CCMsgRequestUnions_Ret BackAccountRoleList = inputStream as CCMsgRequestUnions_Ret;
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REQUESTUNIONS);
            _event.AddParam("info", BackAccountRoleList);
            Singleton<EventManager>.GetSingleton().PostEvent(_event);
			return true;
        }

        public bool OnRequestUnionDetailInfo_Ret(object inputStream)
        {
            // The member list is cleared first, so each detail reply replaces the list instead of
            // appending to it. Without the Clear, a second reply would list every member twice.
            mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Clear();
            CUnionDetailInfo info = inputStream as CUnionDetailInfo;
            // Scalar fields are copied one by one from the message type CUnionDetailInfo into the
            // client copy. Some are renamed on the way: rank goes to Rank, cur_mail_cnt to
            // Cur_mail_cnt, owner_name to Owner_name and last_req_support_overtime to CanGetTime.
            // A field added to the message must also be added here.
            mainPlayer.mCompleteMember.mUnionDetailInfo.GrowValue = info.GrowValue;
            mainPlayer.mCompleteMember.mUnionDetailInfo.Guid = info.Guid;
            mainPlayer.mCompleteMember.mUnionDetailInfo.Icon = info.Icon;
            mainPlayer.mCompleteMember.mUnionDetailInfo.JinShi = info.JinShi;
            mainPlayer.mCompleteMember.mUnionDetailInfo.JoinLevelLimit = info.JoinLevelLimit;
            mainPlayer.mCompleteMember.mUnionDetailInfo.JoinType = info.JoinType;
            mainPlayer.mCompleteMember.mUnionDetailInfo.Level = info.Level;
            mainPlayer.mCompleteMember.mUnionDetailInfo.MemberCount = info.MemberCount;
            mainPlayer.mCompleteMember.mUnionDetailInfo.Name = info.Name;
            mainPlayer.mCompleteMember.mUnionDetailInfo.Notice = info.Notice;
            mainPlayer.mCompleteMember.mUnionDetailInfo.Rank = info.rank;
            mainPlayer.mCompleteMember.mUnionDetailInfo.Cur_mail_cnt = info.cur_mail_cnt;
            mainPlayer.mCompleteMember.mUnionDetailInfo.Owner_name = info.owner_name;
            mainPlayer.mCompleteMember.mUnionDetailInfo.CanGetTime = info.last_req_support_overtime;
            // Each CUnionMemberInfo becomes a new UnionMemberInfo in the server's order.
            // invest_cnt_today lands in JuanXian_Today, support_cnt_today in Support_Today and
            // tou_xiang_kuang_id in touxiangkuangid. An empty member list leaves MemberInfo empty.
            for (int i = 0; i < info.MemberInfo.MemberInfo.Count; ++i)
            {
                CUnionMemberInfo member_info = info.MemberInfo.MemberInfo[i];
                UnionMemberInfo clientMember = new UnionMemberInfo();
                clientMember.Contri = member_info.Contri;
                clientMember.ContriToDay = member_info.ContriToDay;
                clientMember.Guid = member_info.Guid;
                clientMember.IsOnline = member_info.IsOnline;
                clientMember.Job = member_info.Job;
                clientMember.Level = member_info.Level;
                clientMember.Name = member_info.Name;
                clientMember.OfflineTime = member_info.OfflineTime;
                clientMember.ResId = member_info.ResId;
                clientMember.Fight_power = member_info.fight_power;
                clientMember.JuanXian_Today = member_info.invest_cnt_today;
                clientMember.Support_Today = member_info.support_cnt_today;
                clientMember.touxiangkuangid = member_info.tou_xiang_kuang_id;
                mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Add(clientMember);
            }
            // A detail reply is taken as proof of membership. UnionName, mHaveUnion and mUnionID
            // are set from it, with Guid cast to int for mUnionID. The join and approval handlers
            // rely on this after they request detail info.
            mainPlayer.Attribute.UnionName = info.Name;
            mainPlayer.Attribute.mHaveUnion = true;
            mainPlayer.Attribute.mUnionID = (int)info.Guid;
            // EN_UNION_DETAILINFO is posted only after the member list and attributes are filled,
            // so listeners see the complete data.
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNION_DETAILINFO);
            Singleton<EventManager>.GetSingleton().PostEvent(_event);

            return true;
        }

        public bool OnGetUnionRequestPlayers_Ret(object inputStream)
        {
            // The list of players asking to join is passed on unchanged as "info"; nothing is
            // cached on the player.
            CCMsgGetUnionRequestPlayers_Ret info = inputStream as CCMsgGetUnionRequestPlayers_Ret;
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNION_REQUESTPLAYERS);
            _event.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(_event);
            return true;
        }

        public bool OnNotifyPlayerJoinInUnion_Ret(object inputStream)
        {
            // There are two routes. When neither UnionDaTing nor CreatUnionUI is open, this method
            // shows prompts and updates the player itself. Otherwise the whole message goes out as
            // EN_UNION_PLAYERJOINRET and no player state changes here.
            CCMsgNotifyPlayerJoinInUnion_Ret retMsg = inputStream as CCMsgNotifyPlayerJoinInUnion_Ret;
            if (PlayState.mainPlayer != null && PlayState.mainPlayer.Attribute != null)
            {
                //主城上解析的
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionDaTing>().mState != UIModulesState.open
                    && Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CreatUnionUI>().mState != UIModulesState.open)
                {
                    if (retMsg.Success)
                    {
                        // A successful notice can concern another player. Only when player_guid
                        // equals the local mGuid does the client update anything, so a success for
                        // someone else does nothing on this route.
                        if (PlayState.mainPlayer.Attribute.mGuid == retMsg.player_guid)
                        {
                            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            // The Code.txt entry is used as a format string, with the union name
                            // as its only argument.
                            _event.AddParam("MSG", string.Format(StrTable.getStr(100168,"Code.txt"), retMsg.UnionName));
                            Singleton<EventManager>.GetSingleton().PostEvent(_event);

                            // The joiner becomes EUJ_Member and CreatUnionUI.mCreateUnionOK, a
                            // static flag, is set so that other code can read it.
                            PlayState.mainPlayer.Attribute.mHaveUnion = true;
                            PlayState.mainPlayer.Attribute.mEUnionJob = EUnionJob.EUJ_Member;
                            PlayState.mainPlayer.Attribute.UnionName = retMsg.UnionName;
                            CreatUnionUI.mCreateUnionOK = true;

                            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CreatUnionUI>().mState == UIModulesState.open)
                            {
                                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CreatUnionUI>().Close();
                            }

                            // UnionChangJingUI is opened before the detail request is sent, so it
                            // opens before mUnionDetailInfo is filled. The data arrives later
                            // through OnRequestUnionDetailInfo_Ret and its EN_UNION_DETAILINFO
                            // event.
                            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().Open();
                            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestUnionDetailInfo, null, ENetSession.ENS_C2S);
                        }
                    }
                    else
                    {
                        // Failure prompts are shown without checking player_guid. Only
                        // EFJIUR_LEVEL formats a value into its text, namely join_level. Reasons
                        // not listed show nothing.
                        switch (retMsg.FailReason)
                        {
                            case EFailJoinInUnionReason.EFJIUR_LEVEL:
                                {
                                    Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                    _event.AddParam("MSG", string.Format(StrTable.getStr(100169,"Code.txt"), retMsg.join_level));
                                    Singleton<EventManager>.GetSingleton().PostEvent(_event);
                                }
                                break;
                            case EFailJoinInUnionReason.EFJIUR_ALREADYHAVEUNION:
                                {
                                    Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                    _event.AddParam("MSG", StrTable.getStr(100170,"Code.txt"));
                                    Singleton<EventManager>.GetSingleton().PostEvent(_event);
                                }
                                break;
                            case EFailJoinInUnionReason.EFJIUR_MAXMEMBERCOUNT:
                                {
                                    Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                    _event.AddParam("MSG", StrTable.getStr(100171,"Code.txt"));
                                    Singleton<EventManager>.GetSingleton().PostEvent(_event);
                                }
                                break;
                            case EFailJoinInUnionReason.EFJIUR_NOTPERMITEJOIN:
                                {
                                    Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                    _event.AddParam("MSG", StrTable.getStr(100172,"Code.txt"));
                                    Singleton<EventManager>.GetSingleton().PostEvent(_event);
                                }
                                break;
                            case EFailJoinInUnionReason.EFJIUR_QUITUNIONCDTIME:
                                {
                                    Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                    _event.AddParam("MSG", StrTable.getStr(100173,"Code.txt"));
                                    Singleton<EventManager>.GetSingleton().PostEvent(_event);
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                else
                {
                    Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNION_PLAYERJOINRET);
                    _event.AddParam("info", retMsg);
                    Singleton<EventManager>.GetSingleton().PostEvent(_event);
                }
            }
            else
            {
                // When mainPlayer or its Attribute is missing, the message is only logged; no
                // prompt or event is posted on either route.
                Debug.LogError("PlayState.mainPlayer ==null|| PlayState.mainPlayer.Attribute ==null");
            }
            return true;
        }

        public bool OnUnionJobUpdate(object inputStream)
        {
            // Scans the whole job_list and applies newJob wherever player_guid, cast to long,
            // equals the local mGuid. If several entries match, the last one wins.
            MsgUnionJobList retMsg = inputStream as MsgUnionJobList;
            if (PlayState.mainPlayer != null && PlayState.mainPlayer.Attribute != null)
            {
                for (int i = 0; i < retMsg.job_list.Count; ++i)
                {
                    if (PlayState.mainPlayer.Attribute.mGuid == (long)retMsg.job_list[i].player_guid)
                    {
                        PlayState.mainPlayer.Attribute.mEUnionJob = retMsg.job_list[i].newJob;
                    }
                }
            }
            else
            {
                Debug.LogError("PlayState.mainPlayer ==null|| PlayState.mainPlayer.Attribute ==null");
            }

            // UNION_RENMING is posted even when mainPlayer was null, so listeners get the full job
            // list whether or not the local job was updated.
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_RENMING);
            _event.AddParam("info", retMsg);
            Singleton<EventManager>.GetSingleton().PostEvent(_event);
            return true;
        }

        public bool OnAppointElder_Ret(object inputStream)
        {
            // The appoint-elder reply is forwarded unchanged as "info" in EN_UNION_APPOINTELDER.
            CCMsgAppointElder_Ret retMsg = inputStream as CCMsgAppointElder_Ret;
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNION_APPOINTELDER);
            _event.AddParam("info", retMsg);
            Singleton<EventManager>.GetSingleton().PostEvent(_event);
            return true;
        }

        public bool OnNotifyUnionOwnerOrElderRequesterJoinInUnion_Ret(object inputStream)
        {
            CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret retMsg = inputStream as CCMsgNotifyUnionManagerRequesterJoinInUnion_Ret;
            // When an approved request names the local player, the player becomes EUJ_Member with
            // mHaveUnion true, and detail info is requested. UnionName and mUnionID are not set
            // here; the detail reply sets them.
            if (retMsg.Success)
            {
                if (PlayState.mainPlayer.Attribute.mGuid == retMsg.newMember.Guid)
                {
                    PlayState.mainPlayer.Attribute.mEUnionJob = EUnionJob.EUJ_Member;
                    PlayState.mainPlayer.Attribute.mHaveUnion = true;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgRequestUnionDetailInfo, null, ENetSession.ENS_C2S);
                }
            }
            // The event is posted for every outcome, including failures and approvals of other
            // players, with the raw message as "info".
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNION_REQUESTERJOININUNIONRET);
            _event.AddParam("info", retMsg);
            Singleton<EventManager>.GetSingleton().PostEvent(_event);
            return true;
        }

        public bool OnNotifyUnionOwner(object inputStream)
        {
            // The new-owner notice is forwarded under the key "CCMsgPlayerGuid"; no job or
            // attribute on the local player is changed here.
            CCMsgPlayerGuid retMsg = inputStream as CCMsgPlayerGuid;
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UNION_NEWOWNER);
            _event.AddParam("CCMsgPlayerGuid", retMsg);
            Singleton<EventManager>.GetSingleton().PostEvent(_event);
            return true;
        }

        ///////////////////////////////////////////////////////////////////
        //网络-战斗(无极天境)
        //////////////////////////////////////////////////////////////////
        public bool OnNET_MsgWJDetailInfo(object inputStream)
        {
            MsgRegionWujiang retMsg = inputStream as MsgRegionWujiang;
            // The same message is unpacked twice: once into mainPlayer and once into
            // MatchPlayerManager.
            mainPlayer.UnPackData(retMsg);
            Singleton<MatchPlayerManager>.GetSingleton().UnPackData(retMsg);

            //记录 怪物Index 对应的 Guid
            for (int index = 0; index < retMsg.monster_list.Count; ++index)
            {
                MsgMonsterInfo monsterInfo = retMsg.monster_list[index];
                // Each monster's fighter_guid is stored at the slot keyed by its monster_index. A
                // later message with the same index overwrites the earlier guid.
                Singleton<RegionServerManager>.GetSingleton().mMonsterFighterGuidList[(int)monsterInfo.monster_index] = monsterInfo.fighter_guid;
            }
            return true;
        }

        //World开宝箱
        public bool OnPrizeFBCapterBaoXiang_Ret(object inputStream)
        {
            CMsgPrizeCapterBaoXiang retMsg = inputStream as CMsgPrizeCapterBaoXiang;
            // Chest status per chapter is kept as bits. The received baoxiangid is OR'd into the
            // stored value: stored 1 with baoxiangid 4 gives 5, and receiving 4 again leaves it at
            // 5. The first chest of a chapter adds an entry whose value is that id.
            if (mainPlayer.Attribute.mFBCapterStarBaoXiangPrizeStatus.ContainsKey(retMsg.capterid))
            {
                mainPlayer.Attribute.mFBCapterStarBaoXiangPrizeStatus[retMsg.capterid] = mainPlayer.Attribute.mFBCapterStarBaoXiangPrizeStatus[retMsg.capterid] | (int)retMsg.baoxiangid;
            }
            else
            {
                mainPlayer.Attribute.mFBCapterStarBaoXiangPrizeStatus.Add(retMsg.capterid, (int)retMsg.baoxiangid);
            }
            // The event carries only the chapter id. The chest id goes straight to NewZhangJieUI
            // through OpenStarTreasureRet, after the status map is updated.
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OnPrizeFBCapterStarBaoXiang_Ret);
            _event.AddParam("ChapterID", (object)retMsg.capterid);
            Singleton<EventManager>.GetSingleton().PostEvent(_event);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewZhangJieUI>().OpenStarTreasureRet(retMsg.capterid, retMsg.baoxiangid);
            return true;
        }

        public bool OnRequestGiftPackRet(object inputStream)
        {
            CMsgGiftPackRet retMsg = inputStream as CMsgGiftPackRet;
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GIFT_PACK_RET);
            // Only the result code is forwarded, cast to int, under the key named by
            // MainPlayerSystem.mGiftRetFlag.
            _event.AddParam(MainPlayerSystem.mGiftRetFlag, (int)retMsg.ret);
            Singleton<EventManager>.GetSingleton().PostEvent(_event);
            return true;
        }

        //扫荡结果
        public bool OnSaoDangResult(object inputStream)
        {
            CCMsgSaoDangResult saodang = inputStream as CCMsgSaoDangResult;
            
            // The event is posted first. Then exactly one dialog is refreshed, chosen by the
            // static SaoDangDialog.gIsOnce: SaoDangOnceDialog when it is true, SaoDangDialog
            // otherwise.
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SAODANG_RET);
            _event.AddParam("info", saodang);
            Singleton<EventManager>.GetSingleton().PostEvent(_event);
            if (SaoDangDialog.gIsOnce)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<SaoDangOnceDialog>().Refresh(saodang);
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<SaoDangDialog>().Refresh(saodang);
            }
            return true;
        }

        /////////////////////////////////////////////////
        //活动
        ///////////////////////////////////////////////

        //活动状态更新
        public bool OnUpdateActivityStatus(object inputStream)
        {
            CCMsgUpdateActivityStatus msgUpdate = inputStream as CCMsgUpdateActivityStatus;
            // The status is unpacked before either UI reads it, so the activity screen and the
            // hint flag from IsCanGainActivity both reflect this message.
            mainPlayer.mCompleteMember.activityStatusInfo.UnPacket(msgUpdate);
            Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.Refresh();
            Singleton<UIModulesManager>.GetSingleton().DaTingMainUISystem.SetActivityTiShi(mainPlayer.mCompleteMember.activityStatusInfo.IsCanGainActivity());
            return true;
        }

        //七日签到领取返回
        public bool OnRequest7DayQianDaoRet(object inputStream)
        {
            CCMsgRequest7DayQianDaoRet msgRet = inputStream as CCMsgRequest7DayQianDaoRet;
            // One short prompt is shown per kind of reward: jinBi when above zero, RMB when above
            // zero, then one per item. A zero amount shows nothing.
            if (msgRet.jinBi > 0)
            {
                Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                _event.AddParam("MSG", CommonUtils.GetJinBiColorText(msgRet.jinBi));
				Singleton<EventManager>.GetSingleton().PostEvent(_event);
            }
            if (msgRet.RMB > 0)
            {
                Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                _event.AddParam("MSG", CommonUtils.GetRMBColorText(msgRet.RMB));
                Singleton<EventManager>.GetSingleton().PostEvent(_event);
            }
            for (int i = 0; i < msgRet.items.Count; i++)
            {
                CMsgGoods info = msgRet.items[i];

                GoodsPropertyCfg cfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.oriName);

                // An item whose oriName has no GoodsPropertyCfg is skipped without a prompt. Items
                // of type EPT_WUJIANG_SUIPIAN use a different Code.txt entry from the others, and
                // both are formatted with the coloured name and the count.
                if (cfg != null)
                {                  
                    Event _event=Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    if (cfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
                    {
                        _event.AddParam("MSG", string.Format(StrTable.getStr(100174,"Code.txt"), CommonUtils.GoodsOrEquipColorText(info.oriName), info.count.ToString()));
                    }
                    else
                    {
                        _event.AddParam("MSG", string.Format(StrTable.getStr(100032,"Code.txt"), CommonUtils.GoodsOrEquipColorText(info.oriName), info.count.ToString()));
                    }
                    Singleton<EventManager>.GetSingleton().PostEvent(_event);
                    
                }
            }
            // ActivityMainUI is refreshed once, after all prompts are posted, whatever rewards
            // were present.
            Singleton<UIModulesManager>.GetSingleton().ActivityMainUI.Refresh();
            return true; 
        }

        //金币充值
        public bool OnResetBuyJinBiToday(object inputStream)
        { 
            // The counter is reset to zero; the payload is not read.
            mainPlayer.Attribute.mBuyJinBiToday = 0;
            return true;
        }

        /////////////////////////////////////////////////
        //限时体力、限时兑换
        ///////////////////////////////////////////////
        public bool OnBuyTiLiRet(object inputStream)
        {
            CCMsgBuyTiLi_Ret retMsg = inputStream as CCMsgBuyTiLi_Ret;
            // mBuyTiLiToday goes up by one per reply, whatever AddTiLi is. BuyTiLiUI is refreshed
            // after the increment, so it shows the new count.
            mainPlayer.Attribute.mBuyTiLiToday++;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuyTiLiUI>().Refresh();
            // The one-button box gets two callbacks, and both only hide the box. AddTiLi appears
            // both in the box text and in the short prompt posted below, through different
            // Code.txt entries.
            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(StrTable.getStr(100026, "Code.txt"),
                string.Format(StrTable.getStr(100175,"Code.txt"), retMsg.AddTiLi), "", StrTable.getStr(100176,"Code.txt"),
               delegate(UI2DBase self)
               {
                   Singleton<MsgBox>.GetSingleton().Hide(self);
               }
               , delegate(UI2DBase self)
               {
                   Singleton<MsgBox>.GetSingleton().Hide(self);
               }, null, false);
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_012", UISoundManager.UISoundType._continue, 0);
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            _event.AddParam("MSG", string.Format(StrTable.getStr(100177,"Code.txt"), retMsg.AddTiLi.ToString()));
            Singleton<EventManager>.GetSingleton().PostEvent(_event);
            return true; 
        }

        public bool OnResetBuyTiLiToday(object inputStream)
        {
            // The counter is reset to zero; the payload is not read.
            mainPlayer.Attribute.mBuyTiLiToday = 0;
            return true;
        }

        //刷新兑换
        public bool OnUpdateLTExchangeInfo(object inputStream)
        { 
            CMsgUpdateLTExchangeInfo retmsg = inputStream as CMsgUpdateLTExchangeInfo;
            // The exchange data is unpacked with no UI refresh here; screens read
            // exchangeInATimeInfo when they next refresh.
            mainPlayer.mCompleteMember.exchangeInATimeInfo.UnPacket(retmsg);
            return true;
        }

        public bool OnLTExchangeLotteryRet(object inputStream)
        { 
            CMsgUpdateLTExchangePrizeRet retmsg = inputStream as CMsgUpdateLTExchangePrizeRet;
            
            // The result UI is opened before it is refreshed with the message. ExchangeInATime is
            // then refreshed without arguments, reading its own data.
            Singleton<UIModulesManager>.GetSingleton().ExchangeResultUI.Open();
            Singleton<UIModulesManager>.GetSingleton().ExchangeResultUI.Refresh(retmsg);
            Singleton<UIModulesManager>.GetSingleton().ExchangeInATime.Refresh();
            return true; 
        }

        public bool OnLTExchangeGoodsRet(object inputStream)
        { 
            CMsgLTExchangeGoodsRet retmsg = inputStream as CMsgLTExchangeGoodsRet;
            Singleton<UIModulesManager>.GetSingleton().ExchangeGoods.Refresh();
            Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_GETREWARD_UI);
            List<GetTaskRewardSystemInfo.PriceItem> item = new List<GetTaskRewardSystemInfo.PriceItem>();

            _event.AddParam("TitleName", StrTable.getStr(100178,"Code.txt"));
            // goodstype selects the reward entry. Types 1 and 3 use goodsname and goodsnum
            // directly. Type 2 treats goodsname as a numeric index with a count of 1. Any other
            // value leaves the Prices list empty.
            if (retmsg.goodstype == 1)//物品类型
            {
                item.Add(new GetTaskRewardSystemInfo.PriceItem() { mName = retmsg.goodsname, mCount = retmsg.goodsnum });
            }
            else if (retmsg.goodstype == 2)//武将
            {
                // goodsname is parsed with Convert.ToInt32 here and Convert.ToUInt32 for the
                // config lookup. A non-numeric name throws FormatException before any event is
                // sent.
                item.Add(new GetTaskRewardSystemInfo.PriceItem() { mName = StrTable.getStr(100179,"Code.txt"), mWuJiangIndex = Convert.ToInt32(retmsg.goodsname), mCount = 1 });
                WuJiangPropertyCfg cfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg(Convert.ToUInt32(retmsg.goodsname));
                // For type 2 a second event opens the hero view, built from WuJiangPropertyCfg
                // fields, with Type and StarCount fixed at 1.
                Event _event_showWaiJiang = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPEN_SG_VIEW_WUJIANG_UI);
                _event_showWaiJiang.AddParam("Type", (int)1);
                _event_showWaiJiang.AddParam("DisPlayName", cfg.strName);
                _event_showWaiJiang.AddParam("ModeName", cfg.strModel);
                _event_showWaiJiang.AddParam("StarCount", (int)1);
                _event_showWaiJiang.AddParam("WuJiangCfg", cfg);
                _event_showWaiJiang.AddParam("HeroDingWei", cfg.mDingWeiDesc);
                _event_showWaiJiang.AddParam("HeroDesc", cfg.mLifeDesc);
                Singleton<EventManager>.GetSingleton().PostEvent(_event_showWaiJiang);
            }
            else if (retmsg.goodstype == 3)//装备
            {
                item.Add(new GetTaskRewardSystemInfo.PriceItem() { mName = retmsg.goodsname,mCount =retmsg.goodsnum});
            }
            _event.AddParam("Prices", item);

            // The same delegate is passed as both ConfirmHandle and CloseHandle, so confirming or
            // closing the reward UI posts EN_REWARD_CONFIRM either way.
            GetTaskRewardSystemInfo.ConfirmDelegate handle = delegate()
            {
                Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REWARD_CONFIRM));
            };
            _event.AddParam("ConfirmHandle", handle);
            _event.AddParam("CloseHandle", handle);
            // This event goes out through SendEvent, while the rest of the file uses PostEvent.
            Singleton<EventManager>.GetSingleton().SendEvent(_event);
            return true;
        }

        public bool OnLTExchangeRankRet(object inputStream)
        { 
            CCMsgLTExchangeRankListInfo retMsg = inputStream as CCMsgLTExchangeRankListInfo;
            // The rank list reply is handed to ExchangeRankList unchanged.
            Singleton<UIModulesManager>.GetSingleton().ExchangeRankList.Refresh(retMsg);
            return true; 
        }

        public bool OnRemotePlayerWuJiangDetail(object inputStream)
        {
            // Accepts the message without reading it or changing anything.
            return true;
        }

        public bool OnModifyRoleNameRet(object inputStream)
        {
            CCMsgModifyRoleName_Ret retMsg = inputStream as CCMsgModifyRoleName_Ret;

            // Allow shows a prompt and stores newName in mName. NameExist only shows a prompt. Any
            // other code shows nothing and leaves the name unchanged.
            // YingXiongTuanUI.OnModifyNameOfPanle is called after every code.
            if (retMsg.retCode == (int)EModifyRoleNameRet.Allow)
            {
                Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                _event.AddParam("MSG", StrTable.getStr(100180,"Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(_event);
                mainPlayer.Attribute.mName = retMsg.newName;
            }
            else if (retMsg.retCode == (int)EModifyRoleNameRet.NameExist)
            {
                Event _event = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                _event.AddParam("MSG", StrTable.getStr(100181,"Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(_event);
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<YingXiongTuanUI>().OnModifyNameOfPanle();
            return true;
        }
        public bool OnUpdatePlayerRoleName(object inputStream)
        {
            CCMsgUpdatePlayerRoleName retMsg = inputStream as CCMsgUpdatePlayerRoleName;
            // The unit is looked up by dynID. When no unit is found, the new name is dropped
            // without a log.
            Unit currentUnit = Singleton<UnitManager>.GetSingleton().GetUnit(retMsg.dynID);
            if (currentUnit != null)
            {
                currentUnit.Attribute.mName = retMsg.newName;
            }
            return true;
        }
        public bool OnRestoreVPByNormal(object inputStream)
        {
            // Only the timer of BuyTiLiZhiDialog is reset; the payload is not read and no
            // attribute changes.
            Singleton<UIModulesManager>.GetSingleton().BuyTiLiZhiDialog.ResetTime();
            return true;
        }

       
    }
}
