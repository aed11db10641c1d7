/*
 * Handles server messages for outdoor rooms and regions, treasure boxes, monsters, equipment
 * upgrades, unions, mail and fragment composing. Each handler casts the incoming object with `as`
 * to its message type. It then posts or sends an event through `EventManager`, updates shared
 * state, or opens and closes UI modules through `NewUIModulesManager`. The shared state includes
 * `mainPlayer`, `CurRoomID`, `CurRoomType` and `mCurAllMonsters`. Handlers that carry a guid
 * return false without further work when `CheckKeyMsg` rejects it. The others return a fixed true
 * or false.
 */
using System;
using System.Collections.Generic;
using NetProto;
using ProtoBuf;
using UnityEngine;

namespace PridaTec
{
    public partial class PlayState : IGameState
    {
        #region 仓库

        /// <summary>
        /// Passes the whole message on as the "info" parameter with `SendEvent`, where most
        /// handlers below use `PostEvent`. The `as` cast yields null for any other object type, and
        /// that null is passed on unchanged.
        /// </summary>
        public bool OnNET_CCMsgOpenBaoXiang_Ret(object inputStream)
        {
            CCMsgOpenBaoXiang_Ret msg = (inputStream as CCMsgOpenBaoXiang_Ret);
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OPENNEWBAGBAOXIANG_RET);
            evt.AddParam("info", msg);
            EventManager.GetSingleton().SendEvent(evt);
            return true;
        }
        #endregion

        /// <summary>
        /// 出售商品返回。
        /// </summary>
        /// <param name="inputStream"></param>
        /// <returns></returns>
        public bool CCMsgSellGoods_Ret(object inputStream)
        {
            // Shows a short prompt for a sale: a text with the sold gold amount plus one gold
            // icon. The icon is shifted horizontally according to the amount.
            CCMsgSellGoodsRet msg = inputStream as CCMsgSellGoodsRet;

            ShortPromptInDaTingSystem.IconInfo iconinfo = new ShortPromptInDaTingSystem.IconInfo();
            iconinfo.mAtlasName = new string[] { "JiChuTuBiao" };
            iconinfo.mSpriteName = new string[] { "TY_jinbi" };
            iconinfo.SizeWidth = new int[] { 34};
            iconinfo.SizeHight = new int[] { 36 };
            // The offset steps down as the amount gains digits. For example, 85 gives 40, 250
            // gives 37, 4000 gives 33, 56000 gives 30, and 100000 or more gives 24. Any value
            // below 100, including zero or a negative one, takes the first branch and gives 40.
            float offsetX = 0;//根据金币的多少而进行微调
            if (msg.jinbi < 100)
            {
                offsetX = 40;
            }
            else if (msg.jinbi >= 100 && msg.jinbi < 1000)
            {
                offsetX = 37;
            }
            else if (msg.jinbi >= 1000 && msg.jinbi < 10000)
            {
                offsetX = 33;
            }
            else if (msg.jinbi >= 10000 && msg.jinbi < 100000)
            {
                offsetX = 30;
            }
            else
            {
                offsetX = 24;
            }
            // All five `IconInfo` arrays hold exactly one element, so they describe a single icon.
            // The offset chosen above is its only X position.
            iconinfo.mPosX = new float[] { offsetX };

            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            // Text 100217 comes from `StrTable` and is formatted with the gold amount from the
            // message. The prompt is queued with `PostEvent` together with the icon description.
            evt.AddParam("MSG", string.Format(StrTable.getStr(100217),msg.jinbi));
            evt.AddParam("IconInfo", iconinfo);
            EventManager.GetSingleton().PostEvent(evt);
            
            return true;
        }


        public bool OnNET_CCMsgInitWJDetailInfoAndState(object inputStream)
        {
            MsgRegionWujiangAndState MsgInitWjInf = (inputStream as MsgRegionWujiangAndState);
            // A message of another type, or a null one, is ignored and the handler returns true. A
            // guid rejected by `CheckKeyMsg` makes it return false before any player data is
            // touched.
            if (MsgInitWjInf == null)
            {
                return true;
            }
            if (!CheckKeyMsg(MsgInitWjInf.guid))
            {
                return false;
            }
            // Only the type and the player list are copied. The generic `UnPackData` of
            // `mainPlayer` therefore sees a `MsgRegionWujiang` even though a
            // `MsgRegionWujiangAndState` arrived.
            MsgRegionWujiang MsgRegWuJiang = new MsgRegionWujiang();
            MsgRegWuJiang.type = MsgInitWjInf.type;
            MsgRegWuJiang.region_player.AddRange(MsgInitWjInf.region_player);

            // Battlefield transform data is unpacked before the generic unpack. The type and the
            // players are copied into the MsgRegionWujiang passed to UnPackData.
            if (MsgRegWuJiang.type == (int)eRegionPlayerInfoType.eRPIT_Battlefield)// 战场变身
            {
                mainPlayer.UnPackData_Battlefield(MsgInitWjInf);
            }
            mainPlayer.UnPackData(MsgRegWuJiang);

            // `MatchPlayerManager` receives the full original message, including any state fields,
            // after `mainPlayer` has finished unpacking.
            MatchPlayerManager.GetSingleton().UnPackData(MsgInitWjInf);
            return true;
        }

        public bool OnNET_CCMsgUPMonsterState(object inputStream)
        {
            // Uses the same null and guid guards as the handler above. The whole monster-state
            // message is then queued as "info" for `EN_UPDATE_MonsterState`.
            MsgRegionMonsterState msgMonsterStateInfo = (inputStream as MsgRegionMonsterState);
            if (msgMonsterStateInfo == null)
            {
                return true;
            }
            if (!CheckKeyMsg(msgMonsterStateInfo.guid))
            {
                return false;
            }
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_MonsterState);
            eve.AddParam("info", msgMonsterStateInfo);
            EventManager.GetSingleton().PostEvent(eve);
            return true;
        }

        public bool OnNET_CCMsgSearchRoom(object inputStream)
        {
            // Search results for outdoor rooms are stamped with the list type and handed to
            // listeners of `EN_UPDATE_YWSEARCH`.
            MsgOutDoorInfo outDoorInfo = (inputStream as MsgOutDoorInfo);

            if (outDoorInfo.room.Count != 0)
            {
                int roomType = outDoorInfo.type;//0好友 1附近 2竞技 普通类型不传值
                int page = outDoorInfo.page;//搜索0也可能有信息

                for (int i = 0; i < outDoorInfo.room.Count; i++)
                {
                    // Copies the message-level type into each room. A room taken from this list
                    // later still carries the type of the list it came from; with type 1, for
                    // example, every room gets roomtype 1.
                    outDoorInfo.room[i].roomtype = outDoorInfo.type;
                }
            }

            // The event is posted whether or not any room was found, so listeners also receive
            // empty search results.
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_YWSEARCH);
            eve.AddParam("info", outDoorInfo);
            EventManager.GetSingleton().PostEvent(eve);

            return true;
        }

        public bool OnNET_CCMsgUPRoom(object inputStream)
        {
            // Same stamping as the search handler but without the count check; an empty room list
            // simply skips the loop. The result goes to `EN_UPDATE_YWFANGJIAN`.
            MsgOutDoorInfo outDoorInfo = (inputStream as MsgOutDoorInfo);
            int roomType = outDoorInfo.type;//0好友 1附近 2竞技 普通类型不传值
            int page = outDoorInfo.page;//搜索0也可能有信息

            for (int i = 0; i < outDoorInfo.room.Count; i++)
            {
                outDoorInfo.room[i].roomtype = outDoorInfo.type;
            }

            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_YWFANGJIAN);
            eve.AddParam("info", outDoorInfo);
            EventManager.GetSingleton().PostEvent(eve);
            return true;
        }

        public bool OnNET_CCMsgUpdateAllRegion(object inputStream)
        {
            // The full message is posted, not only its objects list, so listeners read the objects
            // themselves.
            CMsgAllRegionObjcet msgAllRegionObj = (inputStream as CMsgAllRegionObjcet);
            List<CMsgRegionObject> allRegionObj = msgAllRegionObj.objects;

            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_ALLREGION);
            eve.AddParam("info", msgAllRegionObj);
            EventManager.GetSingleton().PostEvent(eve);
            return true;
        }

        public bool OnNET_CCMsgGETBaoXiang(object inputStream)
        {
            // Handles the reply to picking up a region object. It removes the matching scene
            // goods, converts the box prize into `PrizeDialog` items, and shows one prompt per
            // reward.
            CMsgRequestGetRegionObjectRet msgRegionObj = (inputStream as CMsgRequestGetRegionObjectRet);
            // Permanent treasure boxes are matched through the negated id. An id of 12 becomes -12
            // and can then only equal a scene good whose guid is -12.
            if (msgRegionObj.type == eRegionObjectType.eRot_PermanentBaoXiang)// 永久宝箱
            {
                msgRegionObj.id = -msgRegionObj.id;
            }

            // Every scene good with a matching guid is picked up, so duplicate guids are all
            // handled, and no match leaves the scene unchanged.
            for (int i = 0; i < Singleton<SceneGoodsManager>.GetSingleton().allGoods.Count; i++)
            {

                if (msgRegionObj.id == Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].guid)
                {
                    Singleton<SceneGoodsManager>.GetSingleton().allGoods[i].PickUp();
                }
            }


			// Each award entry becomes one `PrizeItemInfo`. The numeric type is cast to
			// `AnyItemType`, the count becomes `mNum`, and the name string becomes `mID`, so `mID`
			// is a config name or, for tokens, a number in text form.
			CCMsgOpenBaoXiang_Ret theTreasureBoxReward = msgRegionObj.Prize;
			List<PrizeDialog.PrizeItemInfo> mTheTreasureBoxRewardList = new List<PrizeDialog.PrizeItemInfo>();
			for(int i=0;i<theTreasureBoxReward.award_list.Count;++i)
			{
				PrizeDialog.PrizeItemInfo info = new PrizeDialog.PrizeItemInfo();
				info.mType = (RewardLibrary.AnyItemType)theTreasureBoxReward.award_list[i].type;
				info.mNum = theTreasureBoxReward.award_list[i].count;
				info.mID = theTreasureBoxReward.award_list[i].name;
				mTheTreasureBoxRewardList.Add(info);
			}

            // The union task list is read from the `OutDoorMainUI` module's persistent member.
            // That module's data must be present when a box reward arrives.
            CMsgUnionTaskList tasklist = Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<OutDoorMainUI>().mPersistenLogicMember.mTask;
            // A reward whose id matches a union task target shows task progress instead of the
            // generic reward prompt. rewardHandled records that a matching task consumed the
            // reward.
            for (int i = 0; i < mTheTreasureBoxRewardList.Count; i++)
            {
                // Each reward is first checked against every union task target. Only when no task
                // matched does it fall through to the token or goods prompt below.
                bool rewardHandled = false;
                for (int j = 0; j < tasklist.tasklist.Count; ++j)
                {
                    // Rewards and tasks are matched by exact name. One reward that matches several
                    // tasks posts a prompt for each and adds its amount to each of them.
                    if (mTheTreasureBoxRewardList[i].mID == tasklist.tasklist[j].targetName)
                    {
                        Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mTheTreasureBoxRewardList[i].mID);

                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        // The total is the task's current count plus this reward. With count 3 and
                        // reward 2, a maxcount of 5 gives 5 and uses text 100218, while a maxcount
                        // of 10 gives 5 of 10 and uses text 100219.
                        int total = tasklist.tasklist[j].count + mTheTreasureBoxRewardList[i].mNum;
                        if (total == tasklist.tasklist[j].maxcount)
                        {
                            evt.AddParam("MSG", string.Format(StrTable.getStr(100218),
                                CommonUtils.GoodsOrEquipColorText(mTheTreasureBoxRewardList[i].mID),
                                total, tasklist.tasklist[j].maxcount));
                        }
                        else if (total < tasklist.tasklist[j].maxcount)
                        {
                            evt.AddParam("MSG", string.Format(StrTable.getStr(100219),
                                CommonUtils.GoodsOrEquipColorText(mTheTreasureBoxRewardList[i].mID),
                                total, tasklist.tasklist[j].maxcount));
                        }
                        EventManager.GetSingleton().PostEvent(evt);
                        // The local task count is raised after the prompt is built. A later reward
                        // for the same task in this message therefore starts from the new count.
                        tasklist.tasklist[j].count += mTheTreasureBoxRewardList[i].mNum;
                        rewardHandled = true;
                    }
                }
                if (!rewardHandled)
                {
                    // A token reward shows its amount beside the currency's own icon instead of a
                    // goods name.
                    if (mTheTreasureBoxRewardList[i].mType == RewardLibrary.AnyItemType.DaiBi)//代币
                    {
                        // For tokens `mID` holds the money type as a decimal number. `int.Parse`
                        // throws on text that is not a number, and the result is cast to
                        // `MoneyType` to look up the currency entry.
                        HuoBiList hbInfo = Singleton<HuoBiListMgr>.GetSingleton().GetInfo((PublicEnum.MoneyType)int.Parse(mTheTreasureBoxRewardList[i].mID));
                        // `mID` is overwritten with the currency's display name, so after this
                        // point the entry no longer holds the numeric type.
                        mTheTreasureBoxRewardList[i].mID = hbInfo.StrName;
#region//小脚印（代币要显示图标）
                        ShortPromptInDaTingSystem.IconInfo tokenIconInfo = new ShortPromptInDaTingSystem.IconInfo();
                        tokenIconInfo.mAtlasName = new string[] { hbInfo.mIconAtlasName };
                        tokenIconInfo.mSpriteName = new string[] { hbInfo.mIconSpriteName };
                        tokenIconInfo.SizeWidth = new int[] { 34 };
                        tokenIconInfo.SizeHight = new int[] { 36 };
                        // A fixed offset of 3 is used here instead of the amount-based steps that
                        // the sale prompt uses.
                        float iconOffsetX = 3;
                        tokenIconInfo.mPosX = new float[] { iconOffsetX };

                        Event tokenPromptEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        tokenPromptEvt.AddParam("MSG", string.Format(StrTable.getStr(100004), mTheTreasureBoxRewardList[i].mNum));
                        tokenPromptEvt.AddParam("IconInfo", tokenIconInfo);
                        EventManager.GetSingleton().PostEvent(tokenPromptEvt);
                        #endregion
                        rewardHandled = true;
                    }
                    else
                    {
                        // Any other reward is looked up as goods by name. When no config exists,
                        // no prompt is shown for it.
                        GoodsPropertyCfg gpcfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(mTheTreasureBoxRewardList[i].mID);
                        if(gpcfg != null)
                        {
                            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
	                        evt.AddParam("MSG", string.Format(StrTable.getStr(100220),
	                            CommonUtils.QualityTextColor(gpcfg.mDisplayName, (PinZhi)(int)gpcfg.mQuality), mTheTreasureBoxRewardList[i].mNum));
	                        EventManager.GetSingleton().PostEvent(evt);
	                        rewardHandled = true;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// This handler and the four that follow only wrap the cast message as "info" and post it
        /// under their own event name, returning true.
        /// </summary>
        public bool OnNET_CCMsgCREATRegionPos(object inputStream)
        {
            CMsgCreateRegionObjectPos info = (inputStream as CMsgCreateRegionObjectPos);

            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CREAT_ONEREGIONPOS);
            eve.AddParam("info", info);
            EventManager.GetSingleton().PostEvent(eve);
            return true;
        }

        public bool OnNET_CCMsgKillerInfo(object inputStream)
        {
            CCMsgKIllerInfo info = (inputStream as CCMsgKIllerInfo);

            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_BEKILL_INFO);
            eve.AddParam("info", info);
            EventManager.GetSingleton().PostEvent(eve);
            return true;
        }

        public bool OnNET_CCMsgCREATRegion(object inputStream)
        {
            CMsgCreateRegionObject info = (inputStream as CMsgCreateRegionObject);

            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_CREAT_ONEREGION);
            eve.AddParam("info", info);
            EventManager.GetSingleton().PostEvent(eve);
            return true;
        }

        public bool OnNET_CCMsgUPRegionState(object inputStream)
        {
            CMsgRegionObject info = (inputStream as CMsgRegionObject);

            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_ONEREGIONSTATE);
            eve.AddParam("info", info);
            EventManager.GetSingleton().PostEvent(eve);
            return true;
        }

        public bool OnNET_CCMsgUPCZBaoXiang(object inputStream)
        {
            MsgUpdateOutDoorBaoXiangStateAndPosGroup info = (inputStream as MsgUpdateOutDoorBaoXiangStateAndPosGroup);
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_INIT_CHANGZHUBAOXIANG);
            eve.AddParam("info", info);
            EventManager.GetSingleton().PostEvent(eve);
            return true;
        }

        public bool OnNET_CCMsgEnterOutDoorRoomRet(object inputStream)
        {
            MsgOneRoomInfo roomInfo = inputStream as MsgOneRoomInfo;
            // Records the room just entered in the state's `CurRoomID` and `CurRoomType` for later
            // use by other code of this class.
            CurRoomID = roomInfo.roomid;
            CurRoomType = roomInfo.roomtype;

            return true;
        }

        public bool OnNET_CCMsgDeleteFighter(object inputStream)
        {
            MsgDeleteFighter msgDeleteFighter = (inputStream as MsgDeleteFighter);
            if (msgDeleteFighter == null)
            {
                return true;
            }
            if (!CheckKeyMsg(msgDeleteFighter.guid))
            {
                return false;
            }
            Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DELET_FIGHTER);
            evt.AddParam("info", msgDeleteFighter);
            EventManager.GetSingleton().PostEvent(evt);
            return true;
        }

        public bool OnNET_CCMsgRandomMonsterToClient(object inputStream)
        {
            MsgRandomMonsterArea msgMonsterArea = (inputStream as MsgRandomMonsterArea);
            // After the guid check passes, the stored monster area is replaced by the new message
            // as a whole rather than merged with the old one.
            if (!CheckKeyMsg(msgMonsterArea.guid))
            {
                return false;
            }
            mCurAllMonsters = msgMonsterArea;
            return true;
        }

        public bool OnNET_CCMsgUpdateKenWeiFuWenAttri(object inputStream)
        {
            return true;
        }

        public bool OnNET_CCMsgEquipmentUpgradeAll_Ret(object inputStream)
        {
            MsgEquipmentUpgradeAll msg = inputStream as MsgEquipmentUpgradeAll;
            // The slot index is taken from the first equipment entry only, so the list must hold
            // at least one entry. `RefershAllQiangHua` receives the whole message for that slot.
            mainPlayer.mCompleteMember.KengWeiData[msg.equipment_list[0].index.kw_index].mKengWeiInfo.RefershAllQiangHua(msg);
            //刷新主界面的坑位
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.ALLQIANGHUA);
            eve.AddParam("info", (int)msg.equipment_list[0].index.kw_index);
            // Uses `SendEvent` with the slot index as an int. The upgrade-all window is then
            // opened with the full equipment list.
            EventManager.GetSingleton().SendEvent(eve);
            //出现全部强化界面
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<AllQiangHuaUI>().Open(msg.equipment_list);
            return false;
        }

        #region 公会

        public bool OnNET_CCMsgUnionKickOut_Ret(object inputStream)//公会开除会长
        {
            CMsgUnionGuid msgInfo = inputStream as CMsgUnionGuid;
            // Player state is reset only when the message's `UnionGuid`, cast to long, equals the
            // main player's own guid. Other kick-out messages skip straight to the event.
            if ((long)msgInfo.UnionGuid == mainPlayer.Attribute.mGuid)
            {
                // The union flag, name and id are cleared before the union windows are closed.
                mainPlayer.Attribute.mHaveUnion = false;
                mainPlayer.Attribute.UnionName = "";
                mainPlayer.Attribute.mUnionID = 0;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionCaiKuangPaiHang>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKuangChang>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKDChangJingUI>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKDZYSW>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTuXiList>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().Close();
                // The shared shop window is closed only when it is open and showing the union
                // shop, so other shop types stay open.
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().mState == UIModulesState.open &&
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().GetShopType() == NetProto.EShopType.EST_UNION)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().Close();
                }
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionDaTing>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionShenHeUI>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeUnionIcon>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeUnionName>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionYouJian>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionRenMing>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionJuanXian>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionJianZhuJiaSuDiaLog>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChengYuanInfo>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionGongGao>().Close();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().Close();
            }
            // `UNION_KICKOUT` is posted for every kick-out message, whether or not the player's
            // own state was reset above.
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_KICKOUT);
            eve.AddParam("info", msgInfo);
            EventManager.GetSingleton().PostEvent(eve);
            return false;
        }

        /// <summary>
        /// Like the next three handlers, this one forwards the cast message as "info" under its own
        /// union event and returns false.
        /// </summary>
        public bool OnNET_CCMsgUnionSupport(object inputStream)//响应支持/不支持
        {
            MsgSupport msgInfo = inputStream as MsgSupport;
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_SUPPORT);
            eve.AddParam("info", msgInfo);
            EventManager.GetSingleton().PostEvent(eve);
            return false;
        }

        public bool OnNET_CCMsgUnionRequestSupport(object inputStream)//发起支持/不支持
        {
            MsgSupport msgInfo = inputStream as MsgSupport;
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_QINGQIUSUPPORT);
            eve.AddParam("info", msgInfo);
            EventManager.GetSingleton().PostEvent(eve);
            return false;
        }

        public bool OnNET_CCMsgUnionRequestSupportList(object inputStream)//请求
        {
            MsgSupportList msgInfo = inputStream as MsgSupportList;
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_SUPPORTLIST);
            eve.AddParam("info", msgInfo);
            EventManager.GetSingleton().PostEvent(eve);
            return false;
        }

        /// <summary>
        /// Forwards the rename result as "info" under `UNION_CHANGENAME`; the message's fields are
        /// not inspected here.
        /// </summary>
        public bool OnNET_CCMsgUnionModifyUnionName_Ret(object inputStream)//修改公会名返回协议
        {
            MsgCommonRet msgInfo = inputStream as MsgCommonRet;
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_CHANGENAME);
            eve.AddParam("info", msgInfo);
            EventManager.GetSingleton().PostEvent(eve);
            return false;
        }

        public bool OnNET_CCMsgDestroyUnion(object inputStream)//解散公会
        {
            // Only the union flag is cleared here. `UNION_JIESAN` is then posted before the union
            // windows and, if it is showing, the union shop are closed.
            mainPlayer.Attribute.mHaveUnion = false;
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_JIESAN);
            EventManager.GetSingleton().PostEvent(eve);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionCaiKuangPaiHang>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKuangChang>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKDChangJingUI>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKDZYSW>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTuXiList>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().Close();
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().mState == UIModulesState.open &&
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().GetShopType() == NetProto.EShopType.EST_UNION)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().Close();
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionDaTing>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionShenHeUI>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeUnionIcon>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeUnionName>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionYouJian>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionRenMing>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionJuanXian>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionJianZhuJiaSuDiaLog>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChengYuanInfo>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionGongGao>().Close();
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().Close();
            return false;
        }

        public bool OnNET_CCMsgQuitUnion_Ret(object inputStream)//退出公会返回协议
        {
            // Passes the quit result on as "info" without changing `mainPlayer` state.
            MsgPlayerGuid msgInfo = inputStream as MsgPlayerGuid;
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_TUICHU);
            eve.AddParam("info", msgInfo);
            EventManager.GetSingleton().PostEvent(eve);
            return false;
        }

        public bool OnNET_CCMsgUnionBuildingList_Ret(object inputStream)//刷新建筑信息返回协议
        {
            // Passes the building list on under `UNION_BuildingList` for its listeners to refresh.
            MsgUnionBuildingList msgInfo = inputStream as MsgUnionBuildingList;
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_BuildingList);
            eve.AddParam("info", msgInfo);
            EventManager.GetSingleton().PostEvent(eve);
            return false;
        }

        public bool OnNET_CCMsgUnionLog(object inputStream)//公会捐献，建筑加速广播协议
        {
            MsgUnionLog msgInfo = inputStream as MsgUnionLog;
            // A log message can carry a donation, a building speed-up, or both. Each part is
            // checked and handled independently.
            if (msgInfo.build_invest != null)
            {
                #region 公会建筑捐献发送
                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_JUANXIANEXP);
                eve.AddParam("info", msgInfo.build_invest);
                EventManager.GetSingleton().PostEvent(eve);
                // Only the main player's own donation shows a floating prompt. Every member's
                // donation still updates the member list below.
                if (msgInfo.build_invest.player_guid == PlayState.mainPlayer.Attribute.mGuid)//自己捐献的飘字提示
                {
                    // The shown points come from the client-side `Union` values, not from the
                    // message: `JBTZAddGongHuiBi` when `is_jinbi` is set, `ZSTZAddGongHuiBi`
                    // otherwise.
                    if(msgInfo.build_invest.is_jinbi)
                    {
                        ShortPromptInDaTingSystem.IconInfo pointsIconInfo = new ShortPromptInDaTingSystem.IconInfo();
                        pointsIconInfo.mAtlasName = new string[] { "JiChuTuBiao5" };
                        pointsIconInfo.mSpriteName = new string[] { "GH_jifen" };
                        // Both branches use the same union points icon at offset 40.25. They
                        // differ only in which amount they format into text 100221.
                        float iconOffsetX = 40.25f;
                        pointsIconInfo.mPosX = new float[] { iconOffsetX };

                        Event donatePromptEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        donatePromptEvt.AddParam("MSG", string.Format(StrTable.getStr(100221), Singleton<Union>.GetSingleton().JBTZAddGongHuiBi));
                        donatePromptEvt.AddParam("IconInfo", pointsIconInfo);
                        EventManager.GetSingleton().PostEvent(donatePromptEvt);
                    }
                    else
                    {
                        ShortPromptInDaTingSystem.IconInfo pointsIconInfo = new ShortPromptInDaTingSystem.IconInfo();
                        pointsIconInfo.mAtlasName = new string[] { "JiChuTuBiao5" };
                        pointsIconInfo.mSpriteName = new string[] { "GH_jifen" };
                        float iconOffsetX = 40.25f;
                        pointsIconInfo.mPosX = new float[] { iconOffsetX };

                        Event donatePromptEvt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        donatePromptEvt.AddParam("MSG", string.Format(StrTable.getStr(100221), Singleton<Union>.GetSingleton().ZSTZAddGongHuiBi));
                        donatePromptEvt.AddParam("IconInfo", pointsIconInfo);
                        EventManager.GetSingleton().PostEvent(donatePromptEvt);
                    }                        
                }

				// Every link of the member chain is checked before iterating. If any link is
				// missing, an error is logged and contributions are not updated, although the
				// event above was already posted.
				if(PlayState.mainPlayer != null && PlayState.mainPlayer.mCompleteMember != null 
					&& PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo != null 
					&& PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo != null)
				{
	                for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
	                {
	                    // Every member whose guid equals the donor gets the same increase.
	                    if (msgInfo.build_invest.player_guid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid)
	                    {
	                        if(msgInfo.build_invest.is_jinbi)
	                        {
	                            // Total and today's contribution both grow by the same amount,
	                            // chosen by `is_jinbi` like the prompt above.
	                            PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Contri += Singleton<Union>.GetSingleton().JBTZGetGongXian;
	                            PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].ContriToDay += Singleton<Union>.GetSingleton().JBTZGetGongXian;
	                        }
	                        else
	                        {
	                            PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Contri += Singleton<Union>.GetSingleton().ZSTZGetGongXian;
	                            PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].ContriToDay += Singleton<Union>.GetSingleton().ZSTZGetGongXian;
	                        }
	                    }
	                }
				}
				else
				{
					Debug.LogError("PlayState.mainPlayer == null || PlayState.mainPlayer.mCompleteMember ==null || PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo == null || PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo == null");
				}
                #endregion
            }
            if (msgInfo.build_speed_up != null)
            {
                // A speed-up entry is posted on its own under `UNION_JIANZHUJIASU`.
                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_JIANZHUJIASU);
                eve.AddParam("info", msgInfo.build_speed_up);
                EventManager.GetSingleton().PostEvent(eve);
            }
            return false;
        }

        public bool OnNET_CCMsgUnionBuildingLevelUp(object inputStream)//建筑升级
        {
            MsgUnionBuildingLevelUp msgInfo = inputStream as MsgUnionBuildingLevelUp;
            // Only a hall upgrade writes `cur_level` into the cached union level. Any other
            // building type only posts the level-up event.
            if (msgInfo.building_index == EUnionBuildingType.E_UBT_HALL)//如果是会馆建筑升级则同步公会等级
            {
                PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Level = msgInfo.cur_level;
            }
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_JIANZHULEVEUP);
            eve.AddParam("info", msgInfo);
            EventManager.GetSingleton().PostEvent(eve);
            return false;
        }

        public bool OnNET_S2CMsgUnionLogList(object inputStream)//获取日志列表
        {
            MsgUnionLogList msgInfo = inputStream as MsgUnionLogList;
            Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_LOGLIST);
            eve.AddParam("info", msgInfo);
            EventManager.GetSingleton().PostEvent(eve);
            return true;
        }

        public bool OnNET_S2CMsgModifyUnionNotice_Ret(object inputStream)//修改公告
        {
            CCMsgModifyUnionNotice msginfo = inputStream as CCMsgModifyUnionNotice;
            // A dirty-word result shows prompt 100222, and a success stores the new notice and
            // refreshes the union scene display.
            if (msginfo.error_type == CCMsgModifyUnionNotice.E_ModifyUnionNotic_ErrorType.E_MUNET_DIRTY_WORD)
            {
                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                eve.AddParam("MSG", StrTable.getStr(100222));
                EventManager.GetSingleton().PostEvent(eve);
            }
            if (msginfo.error_type == CCMsgModifyUnionNotice.E_ModifyUnionNotic_ErrorType.E_MUNET_SUCCESS)
            {
                PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.Notice = msginfo.NewNotice;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().RefreshGongGao();
            }
            // The notice window receives the result in every case, including results that match
            // neither branch above.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionGongGao>().XiuGaiJieGuo(msginfo);
            return true;
        }

        public bool OnNET_S2CMsgUnionRecruitMember_Ret(object inputStream)//一键召集
        {
            #region 飘字
            MsgUnionRecruitMemberInfo info = (inputStream as MsgUnionRecruitMemberInfo);
            // Only success (text 100223) and cooldown (text 100224) produce a prompt. Any other
            // result type shows nothing.
            if (info.error_type == MsgUnionRecruitMemberInfo.E_UnionRecruitMember_ErrorType.E_URMET_SUCCESS)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100223));
                EventManager.GetSingleton().PostEvent(evt);
            }
            if (info.error_type == MsgUnionRecruitMemberInfo.E_UnionRecruitMember_ErrorType.E_URMET_IN_CD)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100224));
                EventManager.GetSingleton().PostEvent(evt);
            }
            #endregion

            return true;
        }

        public bool OnNET_S2CMsgTransmit(object inputStream)//传输进度条
        {
            MsgTransmit inputtransmit = (inputStream as MsgTransmit);
            // The progress arrives as a percentage and is scaled to 0..1 for the loading bar; a
            // value of 45, for example, becomes 0.45.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LoadingUI>().SetOtherProgressValue(inputtransmit.load_per.value * 0.01f);

            return true;
        }

        public bool OnNET_S2CMsgPersonalMail(object inputStream)//个人邮件
        {
            MsgPersonalMailInfo info = (inputStream as MsgPersonalMailInfo);

            // The mail count update is handed straight to the mail module.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MailSystem>().UpdateMailPerCount(info);
            return true;
        }

        public bool OnNET_S2CMsgPersonalMailRet(object inputStream)//个人邮件
        {
            MsgPersonalMailRet info = (inputStream as MsgPersonalMailRet);
            // Success posts `UNION_YOUJIAN` and closes the union mail window. Dirty words show
            // text 100225, and every other error shows text 100226 while the window stays open.
            if (info.error_type == E_PersonalMail_ErrorType.E_PM_ET_SUCCESS)
            {
                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_YOUJIAN);
                EventManager.GetSingleton().PostEvent(eve);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionYouJian>().Close();
            }
            else if (info.error_type == E_PersonalMail_ErrorType.E_PM_ET_DIRTY_WORDS)
            {
                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                eve.AddParam("MSG", StrTable.getStr(100225));
                EventManager.GetSingleton().PostEvent(eve);
            }
            else
            {
                Event eve = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                eve.AddParam("MSG", StrTable.getStr(100226));
                EventManager.GetSingleton().PostEvent(eve);
            }
            return true;
        }
        #endregion


        /// <summary>
        /// Shows the item obtained by composing fragments in the prize dialog.
        /// </summary>
        public bool ComposeSuiPianRet(object inputStream)
        {
            CMsgComposeSuiPian msg = inputStream as CMsgComposeSuiPian;

            // The config is looked up by the fragment's name from the message, and a config must
            // exist for that name.
            GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(msg.OrgiName);
            List<PrizeDialog.PrizeItemInfo> iteminfo = new List<PrizeDialog.PrizeItemInfo>();
            PrizeDialog.PrizeItemInfo reward = new PrizeDialog.PrizeItemInfo();
            // A general's fragment yields a `WuJiang` reward and every other kind yields `Goods`.
            // Both take the result id from the config's `SuiPianID`.
            if (propertyCfg.mAttribute == PublicEnum.EGoodsPropertyType.EPT_WUJIANG_SUIPIAN)
            {
                reward.mType = RewardLibrary.AnyItemType.WuJiang;
                reward.mID = propertyCfg.SuiPianID;
            }
            else
            {
                reward.mType = RewardLibrary.AnyItemType.Goods;
                reward.mID = propertyCfg.SuiPianID;
            }
            // The dialog receives a one-element list holding the composed item with the count from
            // the message.
            reward.mNum = msg.Count;
            iteminfo.Add(reward);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<PrizeDialog>().Open(iteminfo);

            return true;
        }
    }
}
