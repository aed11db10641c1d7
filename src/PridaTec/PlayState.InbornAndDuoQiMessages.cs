/*
 * Handles server-to-client replies inside the play state for talent star pages, shops, union
 * tasks, flag-capture battles, buffs and the daily reset. Each handler casts the untyped input to
 * the message type it expects. It writes any new values onto mainPlayer's Attribute or
 * mCompleteMember records, then either calls a UI module fetched through NewUIModulesManager or
 * creates an event and hands it to EventManager with PostEvent or SendEvent. The star-page
 * handlers share mMsgStarList and use a page's idx directly as its list position, so adding,
 * renaming, resetting and upgrading all depend on those two staying equal. Several battle handlers
 * pass a guid from the message to CheckKeyMsg and return false when it does, before touching any
 * state.
 */
using System;

namespace PridaTec
{
    public partial class PlayState : IGameState
    {
        ////// <summary>
        /// 网络传入 【S->C】洗练回复
        ///////// </summary>
        public bool OnNET_SCMsgInbornXiLian_Ret(Object inputStream)
        {
            NetProto.MsgInbornXiLian xiLianMessag = (inputStream as NetProto.MsgInbornXiLian);
            // The star-currency record is fetched once up front because its name and quality
            // colour are formatted into the cost prompts below.
            HuoBiList xingChenInfo = Singleton<HuoBiListMgr>.GetSingleton().GetInfo(PublicEnum.MoneyType.MT_XINGCHEN);
            // Three outcomes are checked in order: already at maximum, a result of white quality
            // (E_PZ_BAI), and otherwise a completed reroll. Only the last branch computes a cost
            // or refreshes any UI.
            if (xiLianMessag.is_max == true)
            {
                // Short prompts follow one pattern used throughout: create an
                // EN_SHORTPROMPT_SHOW_MSG event, put the localized text from Code.txt under the
                // MSG key, and post it.
                Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                pEvent.AddParam("MSG", StrTable.getStr(100206, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            }
            else
                if (xiLianMessag.pin_zhi == NetProto.PinZhi.E_PZ_BAI)
                {
                    Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    pEvent.AddParam("MSG", StrTable.getStr(100207, "Code.txt"));
                    Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
                }
                else
                {
                    // The config key packs the page entry id and star slot as id * 10 + star_id,
                    // so id 3 with star_id 4 reads entry 34; keys stay distinct only while star_id
                    // is below 10. The entry's xingchenRewardCount is the base cost of one reroll.
                    int xingChenCost = Singleton<InBornStarsCfgMgr>.GetSingleton().mInBornStarsCfg[xiLianMessag.index.id * 10 + xiLianMessag.index.star_id].xingchenRewardCount;
                    if (xiLianMessag.is_lock == true)
                    {
                        // A locked reroll costs double, so a base of 5 becomes 10.
                        xingChenCost *= 2;
                    }
                    // only_one selects the single-reroll prompt; otherwise ten rerolls are
                    // reported, so the already-doubled cost is multiplied by 10 (a locked base of
                    // 5 shows 100).
                    if (xiLianMessag.only_one == true)
                    {
                        Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        // The format arguments are the currency name wrapped in its quality colour
                        // by CommonUtils.QualityTextColor, followed by the cost figure.
                        pEvent.AddParam("MSG", string.Format(StrTable.getStr(100208, "Code.txt"), CommonUtils.QualityTextColor(xingChenInfo.StrName, (NetProto.PinZhi)xingChenInfo.mPinZhi), xingChenCost));
                        Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
                    }
                    else
                    {
                        Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        pEvent.AddParam("MSG", string.Format(StrTable.getStr(100208, "Code.txt"), CommonUtils.QualityTextColor(xingChenInfo.StrName, (NetProto.PinZhi)xingChenInfo.mPinZhi), xingChenCost * 10));
                        Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
                    }
                    // After the prompt, the talent system view updates the star at index with the
                    // new quality and lock flag. The reroll window then plays its effect and walks
                    // its message list. The last argument to AddXiLianEffect is always false from
                    // this handler.
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuSystemUI>().UpdateStarList(xiLianMessag.index, xiLianMessag.pin_zhi, xiLianMessag.is_lock);

                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().AddXiLianEffect(xiLianMessag.pin_zhi, xiLianMessag.index.star_id, xiLianMessag.only_one, false);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuXiLianUI>().ForeachTheMsgList();
                }
            // Returns true on every branch, including the max and white-quality prompts.
            return true;
        }

        ////// <summary>
        ///网络传入 【S->C】升级回复
        ///////// </summary>
        public bool OnNET_SCMsgInbornUpgrade_Ret(Object inputStream)
        {
            NetProto.MsgInbornUpgrade upgradeMessag = (inputStream as NetProto.MsgInbornUpgrade);
            HuoBiList xingChenInfo = Singleton<HuoBiListMgr>.GetSingleton().GetInfo(PublicEnum.MoneyType.MT_XINGCHEN);
            // error_type is compared against two failure codes; any other value is treated as a
            // successful upgrade.
            if (NetProto.EInbornUpgradeErrorType.E_IUET_XIN_CHEN == upgradeMessag.error_type)
            {
                Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                // Only this failure formats the coloured currency name into its text, so that
                // string takes one placeholder.
                pEvent.AddParam("MSG", string.Format(StrTable.getStr(100209, "Code.txt"), CommonUtils.QualityTextColor(xingChenInfo.StrName, (NetProto.PinZhi)xingChenInfo.mPinZhi)));
                Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            }
            else if (NetProto.EInbornUpgradeErrorType.E_IUET_PIN_ZHI == upgradeMessag.error_type)
            {
                Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                pEvent.AddParam("MSG", StrTable.getStr(100210, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            }
            else
            {
                // On success, the page at list position index.idx is scanned for the star whose id
                // and star_id both match, and its pin_zhi is overwritten with the server's new
                // quality. The loop does not stop at the first match, so every matching entry is
                // updated.
                for (int i = 0; i < mainPlayer.Attribute.mMsgStarList[upgradeMessag.index.idx].star_list.Count; i++)
                {
                    if (mainPlayer.Attribute.mMsgStarList[upgradeMessag.index.idx].star_list[i].index.id == upgradeMessag.index.id && mainPlayer.Attribute.mMsgStarList[upgradeMessag.index.idx].star_list[i].index.star_id == upgradeMessag.index.star_id)
                    {
                        mainPlayer.Attribute.mMsgStarList[upgradeMessag.index.idx].star_list[i].pin_zhi = upgradeMessag.pin_zhi;
                    }
                }
                // The success prompt is posted before EN_TIANFU_UPGREDGE_SUCCESS. That event
                // carries the whole message under info, so listeners read the index and the new
                // quality themselves.
                Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                pEvent.AddParam("MSG", StrTable.getStr(100211, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
                // pEvent is reused for the second event; the first one has already been posted.
                pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_TIANFU_UPGREDGE_SUCCESS);
                pEvent.AddParam("info", upgradeMessag);
                Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            }
            return true;
        }

        ////// <summary>
        ///网络传入 【S->C】天赋增加的属性
        ///////// </summary>
        public bool OnNET_SCMsgSyncInbornAddHeroAttr(Object inputStream)
        {
            NetProto.MsgInbornSyncAddHeroAttr inbornAttrMessag = (inputStream as NetProto.MsgInbornSyncAddHeroAttr);
            // The attribute bonus message goes straight to the talent system UI and is not stored
            // on the player here.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuSystemUI>().OnGetNowAttibute(inbornAttrMessag);
            return true;
        }

        ////// <summary>
        ///网络传入 【S->C】天赋增加的心养属性
        ///////// </summary>
        public bool OnNET_SCMsgSyncInbornXinYangAttr(Object inputStream)
        {
            NetProto.MsgInbornSyncXinYangAttr inbornXinyangMessag = (inputStream as NetProto.MsgInbornSyncXinYangAttr);
            // As with the hero attributes above, the xin yang message is handed to the talent
            // system UI without being stored.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TianFuSystemUI>().OnGetNowXingYang(inbornXinyangMessag);
            return true;
        }

        ////// <summary>
        ///网络传入 【S->C】重命名回复
        ///////// </summary>
        public bool OnNET_SCMsgInbornRename_Ret(Object inputStream)
        {
            NetProto.MsgInbornRename reanameMessag = (inputStream as NetProto.MsgInbornRename);
            // idx is used directly as a position in mMsgStarList, so the page number and its slot
            // in the list must coincide.
            mainPlayer.Attribute.mMsgStarList[reanameMessag.idx].name = reanameMessag.new_name;
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
            pEvent.AddParam("MSG", StrTable.getStr(100212, "Code.txt"));
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            // The rename event carries both the new name (info) and the page index (index), so
            // listeners can update just that page.
            pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RENAME_TIANFU_PAGE);
            pEvent.AddParam("info", reanameMessag.new_name);
            pEvent.AddParam("index", reanameMessag.idx);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            return true;
        }

        ////// <summary>
        ///网络传入 【S->C】重置天赋星格的返回
        ///////// </summary>
        public bool OnNET_SCMsgInbornReset_Ret(Object inputStream)
        {
            NetProto.MsgCommonRet retMessag = (inputStream as NetProto.MsgCommonRet);
            // Here MsgCommonRet.ret is the page position. The page is cleared in place rather than
            // removed: its stars are emptied, both attribute records are replaced with new empty
            // messages, and the name is blanked. Every later page keeps its position.
            mainPlayer.Attribute.mMsgStarList[retMessag.ret].star_list.Clear();
            mainPlayer.Attribute.mMsgStarList[retMessag.ret].xin_yang = new NetProto.MsgInbornSyncXinYangAttr();
            mainPlayer.Attribute.mMsgStarList[retMessag.ret].inborn_add_hero_attr = new NetProto.MsgInbornSyncAddHeroAttr();
            mainPlayer.Attribute.mMsgStarList[retMessag.ret].name = "";
            // The reset event has no parameters, so listeners must read the cleared page from
            // mMsgStarList.
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RESET_TIANFU_PAGE);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            // After the reset, EN_MAINPLAYER_XINGLING_UPDATE is posted with info set to up; the
            // star-count reply posts the same event.
            Event XiLianEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_XINGLING_UPDATE);
            XiLianEvent.AddParam("info", "up");
            Singleton<EventManager>.GetSingleton().PostEvent(XiLianEvent);
            return true;
        }

        ////// <summary>
        ///网络传入 【S->C】开放新的天赋系统页
        ///////// </summary>
        public bool OnNET_SCMsgInbornAddNew_Ret(Object inputStream)
        {
            NetProto.MsgCommonRet retMessag = (inputStream as NetProto.MsgCommonRet);
            // ret serves as both result and page number: 0 means no page was opened and only a
            // prompt is shown, and any other value is the idx of the new page.
            if (retMessag.ret == 0)
            {
                Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                pEvent.AddParam("MSG", StrTable.getStr(100213, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            }
            else
            {
                // The new page is built with empty attribute records and a blank name, the same
                // state a reset leaves. It is appended to the end of mMsgStarList, so later
                // lookups by idx rely on ret equalling the new list position.
                NetProto.MsgInbornInfo inborninfo = new NetProto.MsgInbornInfo();
                inborninfo.idx = retMessag.ret;
                inborninfo.inborn_add_hero_attr = new NetProto.MsgInbornSyncAddHeroAttr();
                inborninfo.xin_yang = new NetProto.MsgInbornSyncXinYangAttr();
                inborninfo.name = "";
                mainPlayer.Attribute.mMsgStarList.Add(inborninfo);

                Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_ADD_TIANFU_PAGE);
                // This event goes out through SendEvent, while the other page events in this group
                // use PostEvent.
                Singleton<EventManager>.GetSingleton().SendEvent(pEvent);
            }
            return true;
        }

        ////// <summary>
        /// 网络传入 【S->C】获得星数
        ///////// </summary>
        public bool OnNET_SCMsgInbornGetStarCnt_Ret(Object inputStream)
        {
            NetProto.MsgInbornGetStarLeft starMessag = (inputStream as NetProto.MsgInbornGetStarLeft);
            // The server's star-quality list replaces the player's list as a whole rather than
            // being merged into it, and then the refresh event is sent.
            mainPlayer.Attribute.mStarPinZhiList = starMessag.star_left_list;
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_TIANFU_PINZHI_STAR);
            Singleton<EventManager>.GetSingleton().SendEvent(pEvent);
            
            Event XiLianEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MAINPLAYER_XINGLING_UPDATE);
            XiLianEvent.AddParam("info", "up");
            Singleton<EventManager>.GetSingleton().PostEvent(XiLianEvent);
            return true;
        }

        ////// <summary>
        /// 网络传入 【S->C】装配天赋页相应的回复
        ///////// </summary>
        public bool OnNET_SCMsgInbornSelect_Ret(Object inputStream)
        {
            NetProto.MsgInbornSelect inbornMessag = (inputStream as NetProto.MsgInbornSelect);
            // formation is cast to int and used as an index into EmBattles; that battle slot's
            // mTianFuIndex records which talent page it now uses.
            mainPlayer.mCompleteMember.EmBattles[(int)(inbornMessag.formation)].mTianFuIndex = inbornMessag.idx;
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_TIANFU_EXCANGE_OF_FORMAT);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            return true;
        }



        /// /////////////
        /// 网络传入 【S->C】商店信息
        /// /////////////
        public bool OnNET_S2CMsgShopInfo(Object inputStream)
        {
            NetProto.MsgShopInfo shopInfoMessag = inputStream as NetProto.MsgShopInfo;
            // The refresh-effect event is posted first, with the shop type and goods list, for
            // every shop type, including any type that none of the branches below match.
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.PLAY_SHOP_REFRESH_EFFECT);
            pEvent.AddParam("info", shopInfoMessag.shopType);
            pEvent.AddParam("Goods", shopInfoMessag.FieldInfo);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            // Each known shop type keeps its own copy on Attribute. While the shop window is not
            // open, CommonShopUI is flagged to auto-refresh that type. The arena branch checks
            // ArenaShopUI's state but still sets the flag on CommonShopUI.
            if (shopInfoMessag.shopType == NetProto.EShopType.EST_ARENA)
            {
                mainPlayer.Attribute.mArenaShopInfos = shopInfoMessag;
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaShopUI>().mState != UIModulesState.open)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().
                        SetAutoRefreshState(NetProto.EShopType.EST_ARENA, true);
                }
            }
            else if (shopInfoMessag.shopType == NetProto.EShopType.EST_PLAYER)
            {
                mainPlayer.Attribute.mShopInfos = shopInfoMessag;
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().mState != UIModulesState.open)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().
                        SetAutoRefreshState(NetProto.EShopType.EST_PLAYER, true);
                }
            }
            else if (shopInfoMessag.shopType == NetProto.EShopType.EST_UNION)
            {
                mainPlayer.Attribute.mUnionShopInfos = shopInfoMessag;
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().mState != UIModulesState.open)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().
                        SetAutoRefreshState(NetProto.EShopType.EST_UNION, true);
                }
            }
            else if (shopInfoMessag.shopType == NetProto.EShopType.EST_BATTLE)
            {
                mainPlayer.Attribute.mBattlefieldShopInfos = shopInfoMessag;
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().mState != UIModulesState.open)
                {
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().
                        SetAutoRefreshState(NetProto.EShopType.EST_BATTLE, true);
                }
            }
            // The red-point refresh is posted whatever the shop type.
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHOP_REFRESH_REDPOINT));

            // When the matching window is open, the refresh sound plays and the goods are pushed
            // into it. Arena messages go only to ArenaShopUI, and every other type goes only to
            // CommonShopUI.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaShopUI>().mState == UIModulesState.open && shopInfoMessag.shopType == NetProto.EShopType.EST_ARENA)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_039", UISoundManager.UISoundType._continue);
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaShopUI>().GetGoodsInfo(shopInfoMessag);
            }
            else
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().mState == UIModulesState.open && shopInfoMessag.shopType != NetProto.EShopType.EST_ARENA)
                {
                    Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_039", UISoundManager.UISoundType._continue);
                    Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().GetGoodsInfo(shopInfoMessag);
                }
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】商店购买信息
        /// /////////////
        public bool OnNET_S2CMsgBuyRet(Object inputStream)
        {
            NetProto.MsgShopBuy buyMessag = inputStream as NetProto.MsgShopBuy;
            // Purchase results are routed by shop type: arena goes to ArenaShopUI, and any other
            // type goes to CommonShopUI.
            if (buyMessag.shopType == NetProto.EShopType.EST_ARENA)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ArenaShopUI>().BuyGoodsRef(buyMessag);
            }
            else
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<CommonShopUI>().BuyGoodsRef(buyMessag);
            }
            return true;
        }

        #region IGameWork Members
        public bool OnNET_CCMsgBuyJinBi_Ret(Object inputStream)
        {
            NetProto.CCMsgBuyJinBi_Ret buyMessag = inputStream as NetProto.CCMsgBuyJinBi_Ret;
            // The daily purchase counter grows by times from the message; with 3 already bought
            // and times of 2, it becomes 5.
            int i = mainPlayer.Attribute.mBuyJinBiToday;
            mainPlayer.Attribute.mBuyJinBiToday = i + buyMessag.times;
            bool isMore = false;

            // isMore marks a batch purchase and is true only when more than one result arrived.
            // Each result is passed with its 1-based position, so three results are reported as 1,
            // 2 and 3.
            if (buyMessag.ret.Count > 1)
            {
                isMore = true;
            }

            for (int count = 0; count < buyMessag.ret.Count; count++)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<DianJinShouUI>().GetBuyJinBiRetMsg(buyMessag.ret[count], isMore, count + 1);
            }
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】更新联盟任务列表
        /// /////////////
        public bool OnNET_CCMsgUpdateUnionTaskList(Object inputStream)
        {
            NetProto.CMsgUnionTaskList retMessag = inputStream as NetProto.CMsgUnionTaskList;
            // The whole task list message replaces the stored one, and the same object is posted
            // under info. The prize reply below searches this stored list.
            mainPlayer.Attribute.mUnionTaskList = retMessag;
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_UNIONTASK);
            pEvent.AddParam("info", retMessag);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】领取联盟任务奖励
        /// /////////////
        public bool OnNET_CCMsgRequestUnionTaskPrize_Ret(Object inputStream)
        {
            NetProto.CMsgUnionTaskPrize retMessag = inputStream as NetProto.CMsgUnionTaskPrize;
            // The prompt appears only when getprize is true, but the stored task and the state
            // event are updated either way.
            if (retMessag.getprize == true)
            {
                Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                pEvent.AddParam("MSG", StrTable.getStr(100214, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            }

            // Finds the first stored task whose id equals taskid and copies getprize onto it; if
            // no task matches, nothing is changed.
            for (int i = 0; i < mainPlayer.Attribute.mUnionTaskList.tasklist.Count; i++)
            {
                if (mainPlayer.Attribute.mUnionTaskList.tasklist[i].id == retMessag.taskid)
                {
                    mainPlayer.Attribute.mUnionTaskList.tasklist[i].getprize = retMessag.getprize;
                    break;
                }
            }

            Event taskStateEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UNION_TASK_STATE);
            taskStateEvent.AddParam("info", retMessag.taskid);
            Singleton<EventManager>.GetSingleton().PostEvent(taskStateEvent);

            // The reward display runs on Prize after both events, regardless of getprize.
            CommonUtils.ShowRewardCommon(retMessag.Prize);
            return true;
        }


        //////// <summary>
        /// 网络传入 【S->C】更新一个联盟任务
        //////// </summary>
        public bool OnNET_CCMsgUpdateOneUnionTask(Object inputStream)
        {
            NetProto.CMsgUpdateOneUnionTask retMessag = inputStream as NetProto.CMsgUpdateOneUnionTask;
            // A fresh task object is built from taskid, roomtype and count only, so its other
            // fields keep their defaults. It is sent to listeners and not stored on the player.
            NetProto.CMsgUoionTask task = new NetProto.CMsgUoionTask();

            task.id = retMessag.taskid;
            task.roomtype = retMessag.roomtype;
            task.count = retMessag.count;
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UPDATE_ONE_UNIONTASK);
            pEvent.AddParam("info", task);
            Singleton<EventManager>.GetSingleton().SendEvent(pEvent);
            return true;
        }


        //////// <summary>
        /// 网络传入 【S->C】更换副本联盟任务
        //////// </summary>
        public bool OnNET_CCMsgRequestRandomTaskStar_Ret(Object inputStream)
        {
            NetProto.CMsgUnionTaskRandomStar retMessag = inputStream as NetProto.CMsgUnionTaskRandomStar;
            // The replacement task is applied only while the union task window is open; otherwise
            // the message is dropped with true.
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTaskUI>().RandomOneUnionTask(retMessag);
            }
            return true;
        }


        //////// <summary>
        /// 网络传入 【S->C】夺旗复活处变化
        //////// </summary>
        public bool OnNET_S2CMsgUpdateDuoQiState(Object inputStream)
        {
            NetProto.MsgDuoQiRegionState retMessag = inputStream as NetProto.MsgDuoQiRegionState;
            // The region state message is passed as is to the flag-battle UI, which updates its
            // flag count.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().UpdateFlagCount(retMessag);
            return true;
        }

        /// /////////////
        /// 网络传入 【S->C】修改一个队员(进入队伍时，以及改装备等)
        /// /////////////
        public bool OnNET_CCMsgChangeOneTeamPlayerInfoToClient(Object inputStream)
        {
            NetProto.MsgChangeTeamPlayerInfo retMessag = inputStream as NetProto.MsgChangeTeamPlayerInfo;
            // TeamType selects the receiving UI; a value other than 1, 2 or 3 is ignored and still
            // returns true.
            if (retMessag.TeamType == 2) //战场
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().UpdateTeamInfo(retMessag);
            }
            else if (retMessag.TeamType == 1) //房屋
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MultiPlayerHouseUI>().OnNET_CCMsgChangeOneTeamPlayerInfoToClient(retMessag);
            }
            else if (retMessag.TeamType == 3)//峡谷
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().UpdateTeamInfo(retMessag);
            }
            return true;
        }



        //////// <summary>
        /// 网络传入 【S->C】峡谷旗在别人手中
        //////// </summary>
        public bool OnNET_S2CMsgChangeBattleQiZi(Object inputStream)
        {
            NetProto.MsgChangeQiZi retMessag = inputStream as NetProto.MsgChangeQiZi;
            // A message whose Guid fails CheckKeyMsg is refused with false before any event is
            // raised.
            if (false == CheckKeyMsg((ulong)retMessag.Guid))
            {
                return false;
            }
            // A newGuid of 0 raises nothing; any other value is sent under info as the player now
            // holding the flag.
            if (retMessag.newGuid != 0)
            {
                Event getFlagEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GETFLAG_PLAYER_INFO);
                getFlagEvent.AddParam("info", retMessag.newGuid);
                Singleton<EventManager>.GetSingleton().SendEvent(getFlagEvent);
            }

            return true;
        }


        //////// <summary>
        /// 网络传入 【S->C】匹配完成
        //////// </summary>
        public bool OnNET_S2CMsgTeamEnterFightReginTime(Object inputStream)
        {
            NetProto.MsgTeamEnterFightReginTime retMessag = inputStream as NetProto.MsgTeamEnterFightReginTime;
            // The forecast time is given to both match windows, so whichever one is in use can
            // show it.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().GetForecastTime(retMessag);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<XiaGuXianFengMatchUI>().GetForecastTime(retMessag);
            return true;
        }


        //////// <summary>
        /// 网络传入 【S->C】夺旗进入成功
        //////// </summary>
        public bool OnNET_S2CMsgCreateDuoQiReginSeccess(Object inputStream)
        {
            NetProto.CCMsgDuoQiTeamID teamID = inputStream as NetProto.CCMsgDuoQiTeamID;
            // The team id is written to EmBattles slot 3. The match UI's lastTime is reset to
            // DateTime.MinValue before the waiting UI enters the battle with false.
            mainPlayer.mCompleteMember.EmBattles[3].mTeamID = teamID.teamid;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldMatchUI>().mPersistenLogicMember.lastTime = DateTime.MinValue;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWaitingUI>().EnterDuoqi(false);

            return true;
        }


        //////// <summary>
        /// 网络传入 【S->C】登录切屏
        //////// </summary>
        public bool OnNET_SCMsgClientReLogin(Object inputStream)
        {
            // Shows a one-button dialog with an empty third text argument. Confirming hides it and
            // sends the game back to the default state through GameStateManager; cancelling only
            // hides it.
            Singleton<MsgBox>.GetSingleton().ShowOneButtonCancle(
                                    StrTable.getStr(100034, "Code.txt"),
                                    StrTable.getStr(100215, "Code.txt"),
                                    "",
                                    StrTable.getStr(100176, "Code.txt"),
                                    (UI2DBase self) =>
                                    {
                                        Singleton<MsgBox>.GetSingleton().Hide(self);
                                        Singleton<GameStateManager>.GetSingleton().EnterDefaultState();
                                    },
                                    (UI2DBase self) =>
                                    {
                                        Singleton<MsgBox>.GetSingleton().Hide(self);
                                    },
                                    null,
                                    false);
            return true;
        }



        //////// <summary>
        /// 网络传入 【S->C】战场结果
        //////// </summary>
        public bool OnNET_CCMsgDuoQiResult(Object inputStream)
        {
            NetProto.CMsgDuoQiResult retMessag = inputStream as NetProto.CMsgDuoQiResult;
            // The result event is posted and the in-battle flag UI is closed, along with the map
            // if it is open. The win screen then opens with the result message, and the revive
            // countdown data is cleared last.
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_Battle_Result);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ZhanCalvaLinttleUI>().Close();
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<MapUI>().Close();
            }      
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldWinUI>().Open(retMessag);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BattlefieldFuHuo>().ClearFuHuoCountDate();
            return  true;
        }


        /// /////////////
        /// 网络传入 【S->C】旗子被砍1后广播
        /// /////////////
        public bool OnNET_CCMsgRequestGetBattleQiZi_Ret(Object inputStream)
        {
            NetProto.CMsgBattleQiZi qiZiMessag = inputStream as NetProto.CMsgBattleQiZi;
            // After the key check, the message's playerid is sent as the flag holder, and the
            // destroy-flag event is then sent in every case.
            if (false == CheckKeyMsg((ulong)qiZiMessag.guid))
            {
                return false;
            }
            if (qiZiMessag != null)
            {
                Event getFlagEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GETFLAG_PLAYER_INFO);
                getFlagEvent.AddParam("info", qiZiMessag.playerid);
                Singleton<EventManager>.GetSingleton().SendEvent(getFlagEvent);
            }
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_DESTORY_FLAG);
            Singleton<EventManager>.GetSingleton().SendEvent(pEvent);
            return true;
        }

        /// /////////////
        /// 网络传入 【S->C】旗子被砍100后广播
        /// /////////////
        public bool OnNET_CCMsgRequestMissBattleQiZi_Ret(Object inputStream)
        {
            NetProto.CMsgDuoQiMissRet qiZiMessag = inputStream as NetProto.CMsgDuoQiMissRet;
            if (false == CheckKeyMsg((ulong)qiZiMessag.guid))
            {
                return false;
            }
            // EN_REFRESH_FLAG is posted with the whole message, and then the miss-flag event is
            // sent with no parameters.
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_FLAG);
            pEvent.AddParam("info", qiZiMessag);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);

            Event missFlagEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_MISSFLAG_PLAYER_INFO);
            Singleton<EventManager>.GetSingleton().SendEvent(missFlagEvent);
            return true;
        }


        //////// <summary>
        /// 网络传入 【S->C】协助消息
        //////// </summary>
        public bool OnNET_S2CMsgAddHelpHit(Object inputStream)
        {
            // The message contents are not read; it only triggers a flag-battle info refresh.
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REFRESH_DUOQI_INFO);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】商店刷新的信息
        /// /////////////
        public bool OnNET_S2CMsgShopDateReset(Object inputStream)
        {
            NetProto.MsgShopInfo shopInfoMessag = inputStream as NetProto.MsgShopInfo;
            // Only refreash_count is copied, and always onto the arena shop record, whatever shop
            // type the message names. That record must already have been set by a shop info
            // message.
            mainPlayer.Attribute.mArenaShopInfos.refreash_count = shopInfoMessag.refreash_count;
            return true;
        }


        //////// <summary>
        /// 网络传入 【S->C】竞技积分
        //////// </summary>
        public bool OnNET_S2CMsgActMoneyChange(Object inputStream)
        {
            NetProto.MsgKeyValue jjcMessag = inputStream as NetProto.MsgKeyValue;
            // The key/value message is handed unchanged to the arena info, which sets the current
            // arena points from it.
            mainPlayer.mCompleteMember.mArenaInfo.SetNowJJCmoney(jjcMessag);
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】联盟简要信息广播
        /// /////////////
        public bool OnNET_CCMsgRequestUnionBrefInfo_Ret(Object inputStream)
        {
            NetProto.MsgRequestUnionBrefInfo unionRetMessag = inputStream as NetProto.MsgRequestUnionBrefInfo;
            // Stores the union guid, then posts a parameterless refresh event so listeners can
            // re-read it.
            mainPlayer.Attribute.mUnionID = unionRetMessag.union_guid;
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.UPDATE_YINGXIONGTUAN_INFO);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            return true;
        }

        /// /////////////
        /// 网络传入 【S->C】领取限时神将宝箱
        /// /////////////
        public bool OnNET_CCMsgRequestXSSJBaoXiangRet(Object inputStream)
        {
            NetProto.CCMsgOpenBaoXiangToClint baoXiangMessag = inputStream as NetProto.CCMsgOpenBaoXiangToClint;
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.GET_LIMIT_SHENJIANG_AWARD);
            pEvent.AddParam("info", baoXiangMessag);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】礼包推送信息广播
        /// /////////////
        public bool OnNET_CCMsgUpdateTuiSongInfo(Object inputStream)
        {
            NetProto.CCMsgTuiSongInfo retMessag = inputStream as NetProto.CCMsgTuiSongInfo;
            // The message is stored on the gift-push UI every time. The show event is sent only
            // when the current top UI text equals string 100216 from Code.txt or TuiSongType is 1.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<LiBaoTuiSong>().mPersistenLogicMember.mMsgFromSever = retMessag;
            if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().GetNowTopUI() == StrTable.getStr(100216, "Code.txt") || retMessag.TuiSongType == 1)
            {
                Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_TUI_SONG_INFO);
                Singleton<EventManager>.GetSingleton().SendEvent(pEvent);
            }
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】礼包推送购买返回
        /// /////////////
        public bool OnNET_CCMsgRequestTuisSongBuy_Ret(Object inputStream)
        {
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_TUI_SONG_BUY_RET);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】获得体力返回
        /// /////////////
        public bool OnNET_CCMsgRequestGetTiLi_Ret(Object inputStream)
        {
            NetProto.CCMsgeGetTiLiRet retMessag = inputStream as NetProto.CCMsgeGetTiLiRet;
            // gettiid replaces mGetTiLiID; the daily reset handler later clears this same
            // collection.
            mainPlayer.Attribute.mGetTiLiID = retMessag.gettiid;
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GET_TILI_MSG);
            pEvent.AddParam("info", retMessag);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】每日刷新
        /// /////////////
        public bool OnNET_CCMsgUpdateDayReset(Object inputStream)
        {
            // Clears the per-day collections and sets CurGetVipGift to -1. It then marks every
            // privilege card as not yet awarded today and posts the day-reset and stamina refresh
            // events, in that order.
            mainPlayer.Attribute.mGetTiLiID.Clear();
            mainPlayer.Attribute.mRDBeforeVipQiYuanID.Clear();
            mainPlayer.Attribute.mRDSupCard.Clear();
            mainPlayer.Attribute.mBDSupCard.Clear();
            mainPlayer.mCompleteMember.CurGetVipGift = -1;
            for(int i = 0; i < mainPlayer.Attribute.mTeQuanKa.Count; i++)
            {
                mainPlayer.Attribute.mTeQuanKa[i].todayHasAward = false;
            }
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_UpdateDayReset);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);

            Event tiLiRefreshEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_GET_TILI_REFRESH);
            Singleton<EventManager>.GetSingleton().PostEvent(tiLiRefreshEvent);
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】扫荡时减速
        /// /////////////
        public bool OnNET_CCMsgAddBuffByClient_Ret(Object inputStream)
        {
            NetProto.MsgCommonRet retMessag = inputStream as NetProto.MsgCommonRet;
            // retMessag.guid identifies the unit. The three speed handlers that follow differ only
            // in which event they post under GUID.
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGION_WUJIANG_ADD_SPEEDUP);
            pEvent.AddParam("GUID", retMessag.guid);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】扫荡结束加速
        /// /////////////
        public bool OnNET_CCMsgChangeBuffEndTimeByClient_Ret(Object inputStream)
        {
            NetProto.MsgCommonRet retMessag = inputStream as NetProto.MsgCommonRet;
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGION_WUJIANG_REMOVE_SPEEDUP);
            pEvent.AddParam("GUID", retMessag.guid);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            return true;
        }


        //////// <summary>
        /// 网络传入 【S->C】副本加减速
        //////// </summary>
        public bool OnNET_CCMsgAddBuffByClientFB_Ret(Object inputStream)
        {
            NetProto.MsgCommonRet retMessag = inputStream as NetProto.MsgCommonRet;
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_REGION_WUJIANG_ADD_SPEEDUP2);
            pEvent.AddParam("GUID", retMessag.guid);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】BUFF状态同步
        /// /////////////
        public bool OnNET_SCMsgSyncBuffBriefStatusToClient(Object inputStream)
        {
            NetProto.MsgSyncBuffStatus retMessag = inputStream as NetProto.MsgSyncBuffStatus;
            // A null cast returns true, a failed key check returns false, and an unknown unit
            // returns true; only a known unit is changed.
            if (retMessag == null)
            {
                return true;
            }
            if (false == CheckKeyMsg((ulong)retMessag.msg_guid))
            {
                return false;
            }
            Unit unit = GetUnit(retMessag.wj);
            if (unit == null)
            {
                return true;
            }
            // The unit's buff status is replaced wholesale by the server snapshot rather than
            // merged into it.
            unit.ReplaceServerBuffStatus(retMessag);
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】增加一个BUFF
        /// /////////////
        public bool OnNET_CCMsgSyncBuffStatusToClient(Object inputStream)
        {
            NetProto.MsgSyncBuffStatus retMessag = inputStream as NetProto.MsgSyncBuffStatus;

            // Unlike the brief sync above, this handler does no key check and returns false for an
            // unknown unit.
            Unit unit = GetUnit(retMessag.wj);
            if (unit == null)
            {
                return false;
            }
            //以下为buff状态更新
            Buff buff = Singleton<BuffManager>.GetSingleton().GetBuffTemplate((uint)retMessag.buff_id);
            // AI-used buffs are forwarded to the battle controller whenever one exists,
            // independent of the display branches below.
            if (retMessag.is_ai_use && BattleController != null)
            {
                BattleController.SyncAIBuffState(retMessag);
            }
            // An ending buff clears the head display only if it is the buff recorded as current,
            // and CurBuffId is left as it was.
            if (retMessag.is_end)
            {
                if (mainPlayer.mCompleteMember.CurBuffId == retMessag.buff_id)
                {
                    unit._headHp.AddBuffState(true, 0, 0, 0, buff.mDurationTime);
                }
            }
            else if (retMessag.is_show)
            {
                if (retMessag.type != 3)
                {
                    // For types other than 3, the display shows stack level against the larger of
                    // limit and level, so level 5 with limit 3 is shown as 5 of 5.
                    unit._headHp.AddBuffState(retMessag.is_end, retMessag.type,
                                                retMessag.buff_stack_level,
                                                (retMessag.buff_stack_limit < retMessag.buff_stack_level ? retMessag.buff_stack_level : retMessag.buff_stack_limit),
                                                buff.mDurationTime);
                }
                else
                {
                    // Type 3 passes the current and total buff times in place of stack values.
                    unit._headHp.AddBuffState(retMessag.is_end, retMessag.type,
                                               retMessag.buff_cur_time,
                                                retMessag.buff_time,
                                                buff.mDurationTime);
                }
                // Any shown buff becomes the current one, so a later end message for the same id
                // can clear the display.
                mainPlayer.mCompleteMember.CurBuffId = retMessag.buff_id;
            }
            return true;
        }


        /// /////////////
        /// 网络传入 【S->C】副本中宝箱刷新
        /// /////////////
        public bool OnNET_CCMsgUpdateOneChapterBaoXiangState(Object inputStream)
        {
            NetProto.MsgUpdateChapterBaoXiangState retMessag = inputStream as NetProto.MsgUpdateChapterBaoXiangState;
            // The chapter's chest state is stored under ChapterID, overwriting any earlier value,
            // and then posted with id and state.
            mainPlayer.Attribute.mFBChapterPassBaoXiangState[retMessag.ChapterID] = retMessag.BaoXiangState;
            Event pEvent = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_OnPrizeFBCapterPassBaoXiang_Ret);
            pEvent.AddParam("id", retMessag.ChapterID);
            pEvent.AddParam("state", retMessag.BaoXiangState);
            Singleton<EventManager>.GetSingleton().PostEvent(pEvent);
            return true;

        }
        #endregion
    }
}
