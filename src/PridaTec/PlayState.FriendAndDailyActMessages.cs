/*
 * Handles decoded server messages for the main player on the partial PlayState: friend lists,
 * QieCuo and union invites, card boxes, the daily activity (NieEr) flow, monster create and kill
 * replies, HuoYue boxes and inborn opening. Each handler receives the message as an object, casts
 * it with `as`, may update mainPlayer.Attribute, and then calls a UI module or posts an event
 * through the EventManager singleton for listeners. Handlers share state through
 * mainPlayer.Attribute, for example the friend lists and the two daily shop lists.
 * OnMsgUpdateShopGoods must fill those shop lists before a purchase reply can find its item. Two
 * static helpers turn the drop lists of a team FB result into AnyItemInfo entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using NetProto;
using PublicEnum;
using ProtoBuf;
using static PridaTec.RewardLibrary;

namespace PridaTec
{
    // 注释:请求一场战斗的信息，解析统一存放在这
    public partial class PlayState : IGameState
    {
        /// <summary>
        /// Builds the item list from the normal drop lists, adding goods first and then roles. Each
        /// entry is looked up in its property config, and entries with no config are skipped
        /// silently. Example: 3 goods, one with an unknown oriName, plus 2 roles give 4 entries. A
        /// null list adds nothing, so a message with no drops returns an empty list, never null.
        /// </summary>
        static public List<AnyItemInfo> GetItemInfoByFBInfo(CCSMsgTeamFBInfo fbInfo)
        {
            List<AnyItemInfo> ItemInfos = new List<AnyItemInfo>();

            if (fbInfo.dropGoods != null)
            {
                for (int i = 0; i < fbInfo.dropGoods.Count; ++i)
                {
                    CMsgDropGoods dropGoodsInfo = fbInfo.dropGoods[i];
                    // Goods are keyed by their original name string. Roles, below, are keyed by a
                    // numeric id.
                    GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(dropGoodsInfo.oriName);
                    if (propertyCfg != null)
                    {
                        // The instance comes from the AnyItemInfoManager singleton rather than
                        // `new`. The config fills its base fields, and then mNum is overwritten
                        // with the dropped count, so the config's own count is never kept.
                        AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        propertyCfg.ConvertBaseInfoToAnyItemInfo(anyItemInfo);
                        anyItemInfo.mNum = dropGoodsInfo.count;
                        ItemInfos.Add(anyItemInfo);
                    }
                }
            }
            if (fbInfo.dropRoles != null)
            {
                for (int i = 0; i < fbInfo.dropRoles.Count; ++i)
                {
                    CMsgDropRoles dropRoleInfo = fbInfo.dropRoles[i];
                    // The cast to uint is needed because the role config lookup takes a uint id.
                    WuJiangPropertyCfg propertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)dropRoleInfo.roleid);
                    if (propertyCfg != null)
                    {
                        AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        propertyCfg.ConvertBaseInfoToAnyItemInfo(anyItemInfo);
                        anyItemInfo.mNum = dropRoleInfo.count;
                        ItemInfos.Add(anyItemInfo);
                    }
                }
            }

            return ItemInfos;
        }

        /// <summary>
        /// Does the same conversion as GetItemInfoByFBInfo but reads the extra drop lists
        /// dropExGoods and dropExRoles. If the conversion changes, change both methods together.
        /// </summary>
        static public List<AnyItemInfo> GetExItemInfoByFBInfo(CCSMsgTeamFBInfo fbInfo)
        {
            // Adds an extra keyed entry to the crash report data when no info object was passed
            // in.
            if (fbInfo == null)
                Crasheye.AddExtraData("fbinfo", "null");

            List<AnyItemInfo> ItemInfos = new List<AnyItemInfo>();
            if (fbInfo.dropExGoods != null)
            {
                for (int i = 0; i < fbInfo.dropExGoods.Count; ++i)
                {
                    CMsgDropGoods dropGoodsInfo = fbInfo.dropExGoods[i];
                    GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(dropGoodsInfo.oriName);
                    if (propertyCfg != null)
                    {
                        AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        propertyCfg.ConvertBaseInfoToAnyItemInfo(anyItemInfo);
                        anyItemInfo.mNum = dropGoodsInfo.count;
                        ItemInfos.Add(anyItemInfo);
                    }
                }
            }
            if (fbInfo.dropExRoles != null)
            {
                for (int i = 0; i < fbInfo.dropExRoles.Count; ++i)
                {
                    CMsgDropRoles dropRoleInfo = fbInfo.dropExRoles[i];
                    WuJiangPropertyCfg propertyCfg = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)dropRoleInfo.roleid);
                    if (propertyCfg != null)
                    {
                        AnyItemInfo anyItemInfo = Singleton<AnyItemInfoManager>.GetSingleton().CreateAnyItemInfo();
                        propertyCfg.ConvertBaseInfoToAnyItemInfo(anyItemInfo);
                        anyItemInfo.mNum = dropRoleInfo.count;
                        ItemInfos.Add(anyItemInfo);
                    }
                }
            }

            return ItemInfos;
        }

        /// <summary>
        /// Routes a team operation reply by teamtype. A player team reaches the dating and house
        /// UIs only in the main city. A battle team goes to all three battlefield UIs in turn.
        /// XiaGuXianFeng goes to its waiting UI. Any other teamtype, or a message that is not
        /// MsgOneTeamInfo, is ignored. The method returns true in every case.
        /// </summary>
        public bool OnNET_CCMsgRequestTeamOpt_Ret(object inputStream)
        {
            MsgOneTeamInfo info = inputStream as MsgOneTeamInfo;
            if (info != null)
            {
                Debug.LogWarning("战场信息+ " + info.teamtype + " + " + (TeamOpt)info.Opt + " +111111111111111111111111111111");
                if (info.teamtype == (int)ETeamType.TEAM_TYPE_ONPLAYER)
                {
                    // regionResId is the region this state is in. Outside a main city region, a
                    // player-team reply reaches no UI.
                    if (Region.getRegionType(regionResId) == ERegionType.ERT_MainCity)
                    {
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerFBDatingUI>().RequestTeamOpt_Ret(info);
                        Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().RequestTeamOpt_Ret(info);
                    }
                }
                else if (info.teamtype == (int)ETeamType.TEAM_TYPE_BATTLE)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldEnterUI>().RequestTeamOpt_Ret(info);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().RequestTeamOpt_Ret(info);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().RequestTeamOpt_Ret(info);
                }
                else if (info.teamtype == (int)ETeamType.TEAM_TYPE_XIAGUXIANFENG)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengWaitingUI>().RequestTeamOpt_Ret(info);
                }
            }
            return true;
        }

        /// <summary>
        /// Does no work here. It wraps the message in EN_NET_CCMsgCommonRet under the key "info"
        /// for listeners. If the cast failed, the parameter is null.
        /// </summary>
        public bool OnNET_CCMsgCommonRet(object inputStream)
        {
            MsgCommonRet info = inputStream as MsgCommonRet;

            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NET_CCMsgCommonRet);
            tEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }

        #region  friend

        /// <summary>
        /// Stores an incoming friend request unless Contains already finds it, using
        /// MsgFriendInfo's own equality. It then signals listeners, refreshes the red points and
        /// finally posts EN_FRIEND_MSG_UPDATE. The events are posted even when the request was a
        /// duplicate.
        /// </summary>
        public bool OnNET_S2CMsgFriendAddReqList(object inputStream)
        {
            MsgFriendInfo info = inputStream as MsgFriendInfo;
            if (!mainPlayer.Attribute.mFriendData.reqs.Contains(info))
            {
                mainPlayer.Attribute.mFriendData.reqs.Add(info);
            }
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NET_S2CMsgFriendAddReqList);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            // Updates the request red point before the general friend red point. EN_NONE is passed
            // as the event name.
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRequsetRedPoint>().ChangeState(EEventName.EN_NONE);
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<FriendRedPoint>().ChangeState(EEventName.EN_NONE);
            Event nEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_FRIEND_MSG_UPDATE);
            Singleton<EventManager>.GetSingleton().PostEvent(nEvent);
            return true;
        }
        /// <summary>
        /// Appends the new friend unless it is already present. It posts the friend list event, not
        /// an add event, so listeners redraw the whole list.
        /// </summary>
        public bool OnNET_S2CMsgFriendAdd(object inputStream)
        {
            MsgFriendInfo info = inputStream as MsgFriendInfo;
            if (!mainPlayer.Attribute.mFriendData.friends.Contains(info))
            {
                mainPlayer.Attribute.mFriendData.friends.Add(info);
            }
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NET_S2CMsgFriendList);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }
        /// <summary>
        /// The change is not applied to mFriendData here. FriendSystem's UpdateFriend does that
        /// work.
        /// </summary>
        public bool OnNET_S2CMsgFriendUpdate(object inputStream)
        {
            MsgFriendInfoUpdate info = inputStream as MsgFriendInfoUpdate;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().UpdateFriend(info);
            return true;
        }
        /// <summary>
        /// Adds the player to black_list unless present, then shows a short prompt with info.name
        /// formatted into string 100195. Finally it posts EN_NET_S2CMsgBlackFriendAdd. The prompt
        /// and event happen even for a duplicate.
        /// </summary>
        public bool OnNET_S2CMsgBlackFriendAdd(object inputStream)
        {
            MsgBlackFriendInfo info = inputStream as MsgBlackFriendInfo;
            if (!mainPlayer.Attribute.mFriendData.black_list.Contains(info))
            {
                mainPlayer.Attribute.mFriendData.black_list.Add(info);
            }

            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            pEvent.AddParam("MSG", string.Format(StrTable.getStr(100195, "Code.txt"), info.name));
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);

            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NET_S2CMsgBlackFriendAdd);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }

        /// <summary>
        /// The search result is passed on only as the "info" parameter of an event. Nothing is
        /// stored on the player.
        /// </summary>
        public bool OnNET_S2CMsgFriendFindPlayer(object inputStream)
        {
            MsgFriendFindPlayer info = inputStream as MsgFriendFindPlayer;
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NET_S2CMsgFriendFindPlayer);
            tEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }
        /// <summary>
        /// Chooses the window by info.type. The value 15 opens JJCPaiMingZhenRongUI, and every
        /// other value opens FindPlayerDetileInfo with the same message.
        /// </summary>
        public bool OnNET_S2CMsgFriendGetPlayerInfo(object inputStream)
        {
            MsgGetPlayerInfo info = inputStream as MsgGetPlayerInfo;
            if (info.type == 15)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCPaiMingZhenRongUI>().Open(info);
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FindPlayerDetileInfo>().Open(info);
            }
            return true;
        }

        /// <summary>
        /// Shows a cancelable two-button box for a QieCuo request from info.name. All three
        /// callbacks send MsgQieCuoRet with the requester's guid and then hide the box. Only the
        /// second callback sets is_agree to true, so the first and the cancel path both answer as a
        /// refusal. The box is then handed to listeners through an event.
        /// </summary>
        public bool OnNET_S2CMsgReqQieCuo(object inputStream)
        {
            MsgFriendInfo info = inputStream as MsgFriendInfo;
            UI2DBase tWindow = Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"), string.Format(StrTable.getStr(100196, "Code.txt"), info.name), "", StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100176, "Code.txt"),
                delegate(UI2DBase self)
                {
                    MsgQieCuoRet QieCuoRet = new MsgQieCuoRet();
                    QieCuoRet.is_agree = false;
                    // info is captured by each delegate, so its guid is read when the button is
                    // pressed, not when the box opens.
                    QieCuoRet.guid = info.guid;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgQieCuoRet, QieCuoRet, ENetSession.ENS_C2S);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate(UI2DBase self)
                {
                    MsgQieCuoRet QieCuoRet = new MsgQieCuoRet();
                    QieCuoRet.is_agree = true;
                    QieCuoRet.guid = info.guid;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgQieCuoRet, QieCuoRet, ENetSession.ENS_C2S);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate(UI2DBase self)
                {
                    MsgQieCuoRet QieCuoRet = new MsgQieCuoRet();
                    QieCuoRet.is_agree = false;
                    QieCuoRet.guid = info.guid;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgQieCuoRet, QieCuoRet, ENetSession.ENS_C2S);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, null, true, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
            // Posted after the box exists, so listeners get the live window under the key "self"
            // and can act on it later.
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.SAVE_THIS_TWOBUTTONWIND_HANDLE);
            tEvent.AddParam("self", tWindow);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);

            return true;
        }

        public bool OnNET_S2CMsgQieCuoReady(object inputStream)
        {
            MsgFriendInfo info = inputStream as MsgFriendInfo;
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.QIECUO_IS_READY);
            tEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }

        /// <summary>
        /// Shows a cancelable box for a union invite, formatting pl_name and then u_name into
        /// string 100197. The first and second callbacks send MsgAgreeJionUnion with inviter_guid
        /// set from pl_guid, with is_agree false and true. The third callback only hides the box
        /// and sends nothing, unlike the QieCuo box.
        /// </summary>
        public bool OnNET_S2CMsgInviteJionUnion(object inputStream)
        {
            //你们战队的队长XXX邀请你加入战队
            MsgInviteJionUnion info = inputStream as MsgInviteJionUnion;
            Singleton<MsgBox>.GetSingleton().ShowTwoButtonCancle(StrTable.getStr(100026, "Code.txt"),
                string.Format(StrTable.getStr(100197, "Code.txt"), info.pl_name, info.u_name), "", StrTable.getStr(100096, "Code.txt"), StrTable.getStr(100176, "Code.txt"),
                delegate(UI2DBase self)
                {
                    MsgAgreeJionUnion net_info = new MsgAgreeJionUnion();
                    net_info.is_agree = false;
                    net_info.inviter_guid = info.pl_guid;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAgreeInviteJionUnion, net_info, ENetSession.ENS_C2S);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate(UI2DBase self)
                {
                    MsgAgreeJionUnion net_info = new MsgAgreeJionUnion();
                    net_info.is_agree = true;
                    net_info.inviter_guid = info.pl_guid;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgAgreeInviteJionUnion, net_info, ENetSession.ENS_C2S);
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, delegate(UI2DBase self)
                {
                    Singleton<MsgBox>.GetSingleton().Hide(self);
                }, null, false, UI2DBase.DepthLevel.Level_5000, NGUIText.Alignment.Left, "");
            return true;
        }

        /// <summary>
        /// Shows a cancel prompt formatted with info.value. It closes QieCuoWaittingUI only when
        /// that module's state is open, so an unopened module is left alone.
        /// </summary>
        public bool OnNET_S2CMsgCancelQieCuo(object inputStream)
        {
            MsgStr info = inputStream as MsgStr;
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            tEvent.AddParam("MSG", string.Format(StrTable.getStr(100198, "Code.txt"), info.value));
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<QieCuoWaittingUI>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<QieCuoWaittingUI>().Close();
            }
            return true;
        }

        /// <summary>
        /// Adds the player to teamates unless present and posts the last-player list event. That
        /// event name ties this list to the "last players" view.
        /// </summary>
        public bool OnNET_S2CMsgTeamateFriendAdd(object inputStream)
        {
            MsgFriendInfo info = inputStream as MsgFriendInfo;
            if (!mainPlayer.Attribute.mFriendData.teamates.Contains(info))
            {
                mainPlayer.Attribute.mFriendData.teamates.Add(info);
            }

            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NET_S2CMsgLastPlayerList);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);

            return true;
        }

        /// <summary>
        /// Adds the player to strangers unless present and posts the strangers list event for
        /// listeners to redraw.
        /// </summary>
        public bool OnNET_S2CMsgStrangerFriendAdd(object inputStream)
        {
            MsgFriendInfo info = inputStream as MsgFriendInfo;
            if (!mainPlayer.Attribute.mFriendData.strangers.Contains(info))
            {
                mainPlayer.Attribute.mFriendData.strangers.Add(info);
            }

            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NET_S2CMsgStrangersList);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);

            return true;
        }
        /// <summary>
        /// A delete message carries only a MsgInt. The removal is done by a FriendSystem UI module
        /// method, not on mFriendData here. The four delete handlers differ only in which method
        /// they call.
        /// </summary>
        public bool OnNET_S2CMsgBlackFriendDel(object inputStream)
        {
            MsgInt info = inputStream as MsgInt;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().DeleteBlackFriend(info);
            return true;
        }
        public bool OnNET_S2CMsgFriendDel(object inputStream)
        {
            MsgInt info = inputStream as MsgInt;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().DeleteFriendInList(info);
            return true;
        }
        public bool OnNET_S2CMsgTeamateFriendDel(object inputStream)
        {
            MsgInt info = inputStream as MsgInt;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().DeleteLastPlayer(info);
            return true;
        }
        public bool OnNET_S2CMsgStrangerFriendDel(object inputStream)
        {
            MsgInt info = inputStream as MsgInt;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<FriendSystem>().DeleteStranger(info);
            return true;
        }
        #endregion

        #region card
        /// <summary>
        /// Handles a card box opening reply. If CheckKeyMsg rejects the guid, it returns false
        /// without acknowledging or posting. Otherwise it acknowledges with NET_C2SMsgRecvKeyMsg
        /// and posts EN_KAPIAN with the whole message, opttype and equipprize. When opttype is 3,
        /// it also opens JJCBaoXiangRetUI.
        /// </summary>
        public bool OnMsgOpenCardBaoXiang_Ret(object inputStream)
        {
            CCMsgOpenCardBaoXiang_Ret cardNew = inputStream as CCMsgOpenCardBaoXiang_Ret;

            if (!CheckKeyMsg((ulong)cardNew.guid))
            {
                return false;
            }
            MsgInt recvKey = new MsgInt();
            // MsgInt holds an int, so the guid is narrowed. In an unchecked context, only its low
            // 32 bits are sent.
            recvKey.value = (int)cardNew.guid;
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgRecvKeyMsg, recvKey, ENetSession.ENS_C2S);

            //刷新卡片
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_KAPIAN);
            tEvent.AddParam("info", cardNew);
            tEvent.AddParam("opentype", cardNew.opttype);
            tEvent.AddParam("goods", cardNew.equipprize);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);

            if (cardNew.opttype == 3)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<JJCBaoXiangRetUI>().Open(cardNew.info, cardNew.equipprize);
            }

            return true;
        }

        /// <summary>
        /// Copies the card box counters into the player's attributes, then replaces both supply
        /// card lists. The event is created first but posted last, so listeners see the new values.
        /// Some names differ between message and attribute: mTodayGetCardTimes fills
        /// mTotalGetCardTimes, and mRDTodayDaZheTimes fills mRDChouKaZheKouTimes.
        /// </summary>
        public bool OnMsgPlayerCardBaoXiangUpdate(object inputStream)
        {
            CCPlayerCardBaoXiangUpdate cardNew = inputStream as CCPlayerCardBaoXiangUpdate;
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_PLAYERCARDBAOXIANGUPDATE);
            mainPlayer.Attribute.mBDGetCardTimes = cardNew.mBDGetCardTimes;
            mainPlayer.Attribute.mBDPoolExp = cardNew.mBDPoolExp;
            mainPlayer.Attribute.mBDPoolLevel = cardNew.mBDPoolLevel;
            mainPlayer.Attribute.mLastRDGetCardTime = cardNew.mLastRDGetCardTime;
            mainPlayer.Attribute.mRDTodayGetCardTimes = cardNew.mRDTodayGetCardTimes;
            mainPlayer.Attribute.mTotalGetCardTimes = cardNew.mTodayGetCardTimes;
            mainPlayer.Attribute.mRDChouKaZheKouTimes = cardNew.mRDTodayDaZheTimes;
            // Clearing before refilling makes mBDSupCard mirror BDQiyuan exactly. An empty
            // BDQiyuan leaves it empty.
            mainPlayer.Attribute.mBDSupCard.Clear();
            for (int i = 0; i < cardNew.BDQiyuan.Count; i++)
            {
                mainPlayer.Attribute.mBDSupCard.Add(cardNew.BDQiyuan[i]);
            }
            // RDQiyuan replaces mRDSupCard in the same way, with its own loop index.
            mainPlayer.Attribute.mRDSupCard.Clear();
            for (int j = 0; j < cardNew.RDQiyuan.Count; j++)
            {
                mainPlayer.Attribute.mRDSupCard.Add(cardNew.RDQiyuan[j]);
            }
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }

        #endregion

        #region NieErRuKouAct

        /// <summary>
        /// Records the current daily activity type and MostScore, then posts EN_NIER_UPDATERUKOU
        /// with the message. EnterDailyActCount is set to 2 only for E_DAT_ZHAOCHA. Other types
        /// leave its previous value untouched.
        /// </summary>
        public bool OnMsgDAilyActType_Ret(object inputStream)
        {
            CMsgDailyuActType info = inputStream as CMsgDailyuActType;
            mainPlayer.Attribute.CurDailyActType = info.type;
            if (info.type == NetProto.DailyActivityType.E_DAT_ZHAOCHA)
            {
                mainPlayer.Attribute.EnterDailyActCount = 2;
            }
            mainPlayer.Attribute.MostScore = info.MostScore;
            // 注释:尼尔入口八门阵出来，就要看是否有扫荡背包以及尼尔积分的问题;
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NIER_UPDATERUKOU);
            tEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }

        /// <summary>
        /// Applies a purchase from one of the two daily shops. shop_type 0 searches oldShopGoods
        /// and 1 searches newShopGoods. Any other value leaves BuyCount at 0. The matching entry's
        /// StockNum is replaced with goods_num, and BuyCount is the drop. Example: stock 5,
        /// goods_num 2 gives BuyCount 3.
        /// </summary>
        public bool OnMsgUpdateDailyActShopGoods(object inputStream)
        {
            MsgBuyDailyActShopGoods info = inputStream as MsgBuyDailyActShopGoods;
            int BuyCount = 0;
            if (info.shop_type == 0)
            {
                // Every entry with the same goodsName is updated, not only the first. If several
                // match, BuyCount comes from the last one. If none match, BuyCount stays 0.
                for (int i = 0; i < mainPlayer.Attribute.oldShopGoods.Count; ++i)
                {
                    if (info.goods_ori_name == mainPlayer.Attribute.oldShopGoods[i].goodsName)
                    {
                        int oldStockNum = mainPlayer.Attribute.oldShopGoods[i].StockNum;
                        mainPlayer.Attribute.oldShopGoods[i].StockNum = info.goods_num;
                        BuyCount = oldStockNum - mainPlayer.Attribute.oldShopGoods[i].StockNum;
                    }
                }
            }
            else if (info.shop_type == 1)
            {
                for (int i = 0; i < mainPlayer.Attribute.newShopGoods.Count; ++i)
                {
                    if (info.goods_ori_name == mainPlayer.Attribute.newShopGoods[i].goodsName)
                    {
                        int newStockNum = mainPlayer.Attribute.newShopGoods[i].StockNum;
                        mainPlayer.Attribute.newShopGoods[i].StockNum = info.goods_num;
                        BuyCount = newStockNum - mainPlayer.Attribute.newShopGoods[i].StockNum;
                    }
                }
            }
            // Chooses how the bought item is delivered. Consumables are opened by sending
            // CCMsgOpenBaoXiang with count BuyCount. Other goods show a PrizeDialog with one entry
            // of BuyCount.
            GoodsPropertyCfg config = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(info.goods_ori_name);
            if (config.mType == EGoodsType.EGT_CONSUM)
            {
                CCMsgOpenBaoXiang msg = new CCMsgOpenBaoXiang();
                msg.oriName = config.mOriginalName;
                msg.count = BuyCount;
                // isSingle is false only from 2 upward. A BuyCount of 0 or 1 sends true.
                if (BuyCount > 1)
                {
                    msg.isSingle = false;
                }
                else
                {
                    msg.isSingle = true;
                }
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgOpenBaoXiang, msg, ENetSession.ENS_C2S);
            }
            else
            {
                // The prize list has exactly one Goods entry, keyed by the config's original name.
                // The second argument to Open is null.
                List<PrizeDialog.PrizeItemInfo> prizeList = new List<PrizeDialog.PrizeItemInfo>();
                PrizeDialog.PrizeItemInfo prizeItem = new PrizeDialog.PrizeItemInfo();
                prizeItem.mType = AnyItemType.Goods;
                prizeItem.mNum = BuyCount;
                prizeItem.mID = config.mOriginalName;
                prizeList.Add(prizeItem);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(prizeList, null);
            }
            // 注释:刷新显示界面;
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NIER_UPDATESHOP);
            tEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }

        // 注释:更新排行榜上的数据;
        public bool OnMsgUpdateDailyRankList(object inputStream)
        {
            // Does no processing here. Listeners read the rank data from the "info" parameter.
            MsgDailyActRankData info = inputStream as MsgDailyActRankData;
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NIER_UPDATERANKLIST);
            tEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }

        // 注释:更新战斗胜利领取的物品;
        public bool OnMsgUpdateDailyActPrize(object inputStream)
        {
            // For each prize of type 1, appends a new state record with ActType, Level and stage
            // copied and state set to 2. Other types are not recorded. The records are appended
            // without checking for an existing one. NELYWinUI still receives the whole message,
            // all types included.
            MsgDailyActPrzie info = inputStream as MsgDailyActPrzie;
            for (int i = 0; i < info.onePrize.Count; ++i)
            {
                if (info.onePrize[i].type == 1)
                {
                    MsgDailyActPrzieState prizeState = new MsgDailyActPrzieState();
                    prizeState.ActType = info.onePrize[i].ActType;
                    prizeState.Level = info.onePrize[i].Level;
                    prizeState.stage = info.onePrize[i].stage;
                    prizeState.state = 2;
                    mainPlayer.Attribute.DailyActPrzieState.Add(prizeState);
                }
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NELYWinUI>().AddPrize(info);
            return true;
        }

        /// <summary>
        /// Every result first resets CurDailyActType to E_DAT_NONE. OT_DAILY_GRANTLIMIT_OPEN posts
        /// EN_Battle_Result and stores lastplaytime. OT_DAILY_GRANTLIMIT_WIPEUP posts the sweep
        /// result event. Any other type only resets the activity type.
        /// </summary>
        public bool OnMsgUpdateResultDailyActRegion(object inputStream)
        {
            CCMsgResultDailyActToclinet info = inputStream as CCMsgResultDailyActToclinet;
            mainPlayer.Attribute.CurDailyActType = NetProto.DailyActivityType.E_DAT_NONE;
            if (info.type == (int)OpenType.OT_DAILY_GRANTLIMIT_OPEN)
            {
                Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Result);
                tEvent.AddParam("info", info);
                Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
                // Set after PostEvent, so a listener that runs during posting still reads the
                // previous LastDailyPlayTime.
                mainPlayer.Attribute.LastDailyPlayTime = info.lastplaytime;
            }
            else if (info.type == (int)OpenType.OT_DAILY_GRANTLIMIT_WIPEUP)
            {

                Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NIER_SAODANGJIEGUO);
                tEvent.AddParam("info", info);
                Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            }
            return true;
        }

        // 注释:记录结果的;
        public bool OnMsgUpdateDailyRankOverRecord(object inputStream)
        {
            // Does no processing here. Listeners read the record from the "info" parameter of
            // EN_NIER_POJILU.
            MsgDailyActOverRecord info = inputStream as MsgDailyActOverRecord;
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NIER_POJILU);
            tEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }

        // 注释:更新商店刷新列表;
        public bool OnMsgUpdateShopGoods(object inputStream)
        {
            // Replaces both shop lists with the message's lists by reference and posts no event.
            // OnMsgUpdateDailyActShopGoods searches these lists, so a purchase reply before this
            // message finds nothing and BuyCount stays 0.
            MsgUpdateAllDailyActShopGoods info = inputStream as MsgUpdateAllDailyActShopGoods;

            mainPlayer.Attribute.oldShopGoods = info.oldShopGoods;
            mainPlayer.Attribute.newShopGoods = info.newShopGoods;
            return true;
        }

        #endregion

        #region OnDrawRewardPlayerInfo_Ret

        public bool OnDrawRewardPlayerInfo_Ret(object inputStream)
        {
            // Replaces the stored draw reward player list with the message's list. The event is
            // posted after the assignment so listeners read the new list.
            NetProto.MsgDrawRewardPlayerInfo info = inputStream as NetProto.MsgDrawRewardPlayerInfo;
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MSGDRAWREWARDPLAYERINFO);
            mainPlayer.mCompleteMember.drawRewardinfo.mMsgDrawRewardPlayer = info.player_list;
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }

        #endregion

        // 注释:处理怪物生成的消息;
        public bool OnNET_CCMsgCreateMonsterFromClient_Ret(object inputStream)
        {
            // If CheckKeyMsg rejects the guid, this returns true and posts nothing. The card box
            // handler returns false in the same case.
            MsgCreateMonsterFromClient info = inputStream as MsgCreateMonsterFromClient;

            if (!CheckKeyMsg(info.guid))
            {
                return true;
            }
            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CreateMonsterFromClient);
            tEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }

        // 注释:处理怪物死亡的消息;
        public bool OnNET_CCMsgKillMonsterFromClient_Ret(object inputStream)
        {
            // This handler does no key check. Every kill reply is forwarded to listeners.
            MsgKillMonsterFromClient info = inputStream as MsgKillMonsterFromClient;

            Event tEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_NET_CCMsgKillMonsterFromClient_Ret);
            tEvent.AddParam("info", info);
            Singleton<EventManager>.GetSingleton().PostEvent(tEvent);
            return true;
        }

        #region OnNET_CCMsgRequestHuoYuePrize_Ret

        public bool OnNET_CCMsgRequestHuoYuePrize_Ret(object inputStream)
        {
            // NewTaskSystem greys the box for info.huoyue before the refresh event is posted, so
            // listeners redraw with that box already greyed.
            NetProto.MsgHuoYuePrize info = inputStream as NetProto.MsgHuoYuePrize;

            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<NewTaskSystem>().GreyHuoYueBaoXiang(info.huoyue);
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_HUOYUE_BAOXIANG));
            return true;
        }

        #endregion

        #region OnNET_SCMsgInbornOpen_Ret

        /// <summary>
        /// Handles the reply to opening an inborn star. EN_TIANFU_OPEN_SUCCESS is posted first,
        /// whatever the error_code. On an error, it builds a reason, shows string 100204 plus that
        /// reason and returns early, skipping all UI updates below. On success, it shows string
        /// 100205 and then updates the TianFu UIs, the XINGLING event and the red point.
        /// </summary>
        public bool OnNET_SCMsgInbornOpen_Ret(object inputStream)
        {
            MsgInbornOpen info = inputStream as MsgInbornOpen;
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_TIANFU_OPEN_SUCCESS));
            string succeseName = "";
            // Fetched before the check, but only the E_IOET_XIN_LING case uses it, to colour the
            // currency name by its quality.
            HuoBiList huoBiInfo = Singleton<HuoBiListMgr>.GetSingleton().GetInfo(MoneyType.MT_TIANFUDIAN);
            if (info.error_code != EInbornOpenErrorType.E_IOET_SUCCESS)
            {
                switch (info.error_code)
                {
                    case EInbornOpenErrorType.E_IOET_ORDER:
                        succeseName = StrTable.getStr(100199, "Code.txt");
                        break;
                    case EInbornOpenErrorType.E_IOET_SON_NOT_OPEN:
                        succeseName = StrTable.getStr(100200, "Code.txt");
                        break;
                    case EInbornOpenErrorType.E_IOET_XIN_LING:
                        succeseName = string.Format(StrTable.getStr(100201, "Code.txt"), CommonUtils.QualityTextColor(huoBiInfo.StrName, (PinZhi)huoBiInfo.mPinZhi));
                        break;
                    case EInbornOpenErrorType.E_IOET_STAR_INFO:
                        succeseName = StrTable.getStr(100202, "Code.txt");
                        break;
                    case EInbornOpenErrorType.E_IOET_OPENED:
                        succeseName = string.Format(StrTable.getStr(100203, "Code.txt"), Singleton<TianFuExchangeCfg>.GetSingleton().mTianfuDianName);
                        break;
                    default:
                        // Concatenating the enum with "" calls ToString. This gives the member
                        // name, or the number for a value with no defined name.
                        succeseName = info.error_code + "";
                        break;
                }
                Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                pEvent.AddParam("MSG", string.Format(StrTable.getStr(100204, "Code.txt"), Singleton<TianFuExchangeCfg>.GetSingleton().mTianfuDianName) + succeseName);
                Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
                return true;
            }
            else
            {
                Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                pEvent.AddParam("MSG", string.Format(StrTable.getStr(100205, "Code.txt"), Singleton<TianFuExchangeCfg>.GetSingleton().mTianfuDianName));
                Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            }
            // Reached only on success, because the error branch returns. The star at info.index
            // gets quality pin_zhi, and the lighting effect plays for its star_id.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuSystemUI>().SetStarList(info.index, info.pin_zhi);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().AddDianLiangEffect(info.pin_zhi,info.index.star_id);

            // Refreshes the XiLian module's message list and then its three buttons. true is
            // passed to UpdateThreeButtonState.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().ForeachTheMsgList();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().UpdateThreeButtonState(true);
            // The "info" parameter is the string "down" rather than the message. Listeners of
            // EN_MAINPLAYER_XINGLING_UPDATE read it as text.
            Event nEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_XINGLING_UPDATE);
            nEvent.AddParam("info", "down");
            Singleton<EventManager>.GetSingleton().PostEvent(nEvent);
            Singleton<RedPointSystem>.GetSingleton().GetRedPoint<TipsGetTiFuDian>().ChangeState(EEventName.EN_NONE);
            return true;
        }

        #endregion
    }
}
