/*
 * Runs the leaderboard window, which has one tab for each ranking kind: level, fight value, union,
 * arena and a ranking gated by opening condition 29. Open builds the window, wires the tab toggles
 * and registers for two events, and Close tears all of that down. ToggleRankListChange turns a tab
 * click into a rank type for SetRankList. SetRankList creates each sub-list on first use, caches
 * it per open and asks the server for data, sending the cached version. Server replies come back
 * through OnEvent into RefreshFromServer, which redraws the matching sub-list only if it exists
 * and is currently shown.
 */
using System.Collections.Generic;
using System;
using ProtoBuf;
using UnityEngine;
using NetProto;

namespace PridaTec
{
    public class RankListMainUI : BaseUI
    {
        /// <summary>
        /// Name of the 2D UI prefab passed to UIManager.Create2DUI when the window opens.
        /// </summary>
        string mUIName = "RankListMainUI";

        /// <summary>
        /// Paths are relative to the window's root transform; the Table object holds every tab
        /// toggle and is re-laid out in Open.
        /// </summary>
        string mToggleTable = "ScrollViewBack/ScrollView/Table";
        /// <summary>
        /// Each tab path ends in the toggle object's name, and ToggleRankListChange relies on that:
        /// it matches a clicked toggle by checking whether the path contains the toggle's name.
        /// </summary>
        string mSelectTableLevel = "ScrollViewBack/ScrollView/Table/LevelRank";
        /// <summary>
        /// Name of the child object that hosts a sub-list's widgets; it is looked up with
        /// GetTransform when that sub-list is first built.
        /// </summary>
        string mLevelRankListRoot = "LevelRankListRoot";

        string mSelectTableFightValue = "ScrollViewBack/ScrollView/Table/FightValueRank";
        string mFightRankListRoot = "FightRankListRoot";

        string mSelectTableUnion = "ScrollViewBack/ScrollView/Table/UnionRank";
        /// <summary>
        /// Union local and union world both build their UnionRankList on this one root object.
        /// </summary>
        string mUnionRankListRoot = "UnionRankListRoot";

        string mSelectTableArena = "ScrollViewBack/ScrollView/Table/ArenaRank";
        string mArenaRankListRoot = "ArenaRankListRoot";

        string mSelectTableBCT = "ScrollViewBack/ScrollView/Table/BCTRank";
        string mBCTRankListRoot = "BCTRankListRoot";

        /// <summary>
        /// Created once in Init; its event registrations are added in Open and removed in Close, so
        /// events reach OnEvent only while the window is open.
        /// </summary>
        private EventReceiver mEventReceiver;

        /// <summary>
        /// Holds the state for one open of the window; Open builds a new instance and Close
        /// destroys it and clears the reference, so the cached sub-lists and the click counter
        /// start fresh on each open.
        /// </summary>
        class NonPersistenLogicMember
        {
            /// <summary>
            /// Counts tab selections in this open; ToggleRankListChange uses it to stay silent for
            /// the first selection only.
            /// </summary>
            public int count = 0;

            /// <summary>
            /// Destroys every cached sub-list, then empties the dictionary; Close calls this before
            /// the 2D UI itself is destroyed.
            /// </summary>
            public void Destory()
            {
                foreach (var value in mRankList)
                {
                    value.Value.Destory();
                }
                mRankList.Clear();
            }
            /// <summary>
            /// One sub-list per rank type, filled lazily by SetRankList; a key exists only for
            /// types the user has shown during this open.
            /// </summary>
            public Dictionary<NetProto.eRankType, SubBaseUI> mRankList = new Dictionary<NetProto.eRankType, SubBaseUI>(); 
        }
        private NonPersistenLogicMember mNonPersistenLogicMember;
        /// <summary>
        /// Init must run before Open, because Open and Close use mEventReceiver without creating
        /// it.
        /// </summary>
        public override void Init()
        {
            mEventReceiver = new EventReceiver(OnEvent);
            this.mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            this.mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Returns at once if the window is already open, so the UI is not created twice and events
        /// are not registered twice.
        /// </summary>
        public void Open()
        {
            if (this.mState == UIModulesState.open)
                return;

            mNonPersistenLogicMember = new NonPersistenLogicMember();
            this.mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);

            // NGUI fires onChange both when a toggle turns on and when it turns off;
            // ToggleRankListChange filters out the calls it should ignore.
            mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableLevel).onChange.Add(new EventDelegate(ToggleRankListChange));
            mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableFightValue).onChange.Add(new EventDelegate(ToggleRankListChange));
            mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableArena).onChange.Add(new EventDelegate(ToggleRankListChange));
            mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableUnion).onChange.Add(new EventDelegate(ToggleRankListChange));

            // When condition 29 is not met, the fifth tab gets no listener and is hidden instead.
            if (CommonUtils.ReachCondition(29, true))
                mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableBCT).onChange.Add(new EventDelegate(ToggleRankListChange));
            else
                mUI2DBase.FindChild(mSelectTableBCT).gameObject.SetActive(false);

            // Asks NGUI's UITable to lay out its children again, so the row closes up when the
            // fifth tab is hidden.
            this.mUI2DBase.FindChild(mToggleTable).gameObject.GetComponent<UITable>().repositionNow = true;
            this.mUI2DBase.Show();
            this.mState = UIModulesState.open;
            
            // Hides the other 2D UIs except this one; Close reverses it with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(this.mUI2DBase);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(this.OnClickClose, StrTable.getStr(100961), null);
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
            mEventReceiver.RegisterEvent(EEventName.EN_RANKLIST_UPDATE);
            // Runs only after mState is open, so any follow-up code sees a fully built window.
            this.OpenPost();
        }
        /// <summary>
        /// Does nothing unless the window is open. The steps run in this order: the back button and
        /// sub-lists are released first, then the events, and only then is the 2D UI destroyed and
        /// mUI2DBase cleared. That keeps late events and sub-list teardown from reaching a UI that
        /// is already gone.
        /// </summary>
        public override void Close()
        {
            if (this.mState == UIModulesState.open)
            {
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
                mEventReceiver.UnregisterEvent(EEventName.EN_RANKLIST_UPDATE);
                this.mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(this.mUI2DBase);
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                this.mUI2DBase = null;
                this.mState = UIModulesState.close;
                this.ClosePost();
            }
        }

        /// <summary>
        /// Registered with TopUI in Open as the back-button handler.
        /// </summary>
        void OnClickClose( GameObject obj )
        {
            Close();
        }

        /// <summary>
        /// Shows the sub-list for rankType and hides every other cached one, building it first if
        /// this open has none yet. Only the first display of a type in an open sends a request, so
        /// switching back to a tab reuses the cached list and its data. A type with no branch
        /// below, such as RT_ARENA, hides every cached sub-list and builds nothing.
        /// </summary>
        public void SetRankList(eRankType rankType)
        {
            if (this.mState != UIModulesState.open)
                return;

            bool exist = false;
            foreach (var v in mNonPersistenLogicMember.mRankList)
            {
                if (rankType == v.Key)
                {
                    v.Value.mRoot.SetActive(true);
                    exist = true;
                }
                else
                {
                    v.Value.mRoot.SetActive(false);
                }
            }

            // The exist check guards the Dictionary.Add calls below, which would throw on a
            // duplicate key.
            if (!exist)
            {
                if (rankType == eRankType.RT_LEVEL)
                {
                    LevelRankList ranklist = new LevelRankList(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mLevelRankListRoot).gameObject);
                    mNonPersistenLogicMember.mRankList.Add(rankType, ranklist);
                    ranklist.mRoot.SetActive(true);

                    MsgRankList rankListData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_LEVEL);
                    MsgReqRankList req = new MsgReqRankList();
                    req.type = eRankType.RT_LEVEL;
                    // Sends the version of the copy cached on the player, or 0 when nothing is
                    // cached. For example, if a level list at version 5 is cached, the request
                    // carries 5. The reply arrives later as EN_RANKLIST_UPDATE.
                    req.version = rankListData == null ? 0 : rankListData.version;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SReqRankList, req);
                }
                else if (rankType == eRankType.RT_FIGHT_V)
                {
                    FightRankList rankList = new FightRankList(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mFightRankListRoot).gameObject);
                    mNonPersistenLogicMember.mRankList.Add(rankType, rankList);
                    rankList.mRoot.SetActive(true);

                    MsgRankList rankListData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_FIGHT_V);
                    MsgReqRankList req = new MsgReqRankList();
                    req.type = eRankType.RT_FIGHT_V;
                    req.version = rankListData == null ? 0 : rankListData.version;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SReqRankList, req);
                }
                else if (rankType == eRankType.RT_UNION_LOCAL)
                {
                    UnionRankList rankList = new UnionRankList(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mUnionRankListRoot).gameObject);
                    mNonPersistenLogicMember.mRankList.Add(rankType, rankList);
                    rankList.mRoot.SetActive(true);

                    MsgRankList rankListData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_UNION_LOCAL);
                    MsgReqRankList req = new MsgReqRankList();
                    req.type = eRankType.RT_UNION_LOCAL;
                    req.version = rankListData == null ? 0 : rankListData.version;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SReqRankList, req);
                }
                else if (rankType == eRankType.RT_UNION_WORLD)
                {
                    // This is a separate UnionRankList on the same root as the local one, cached
                    // under its own key.
                    UnionRankList rankList = new UnionRankList(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mUnionRankListRoot).gameObject);
                    mNonPersistenLogicMember.mRankList.Add(rankType, rankList);
                    rankList.mRoot.SetActive(true);

                    MsgRankList rankListData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_UNION_WORLD);
                    MsgReqRankList req = new MsgReqRankList();
                    req.type = eRankType.RT_UNION_WORLD;
                    req.version = rankListData == null ? 0 : rankListData.version;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SReqRankList, req);
                }
                else if (rankType == eRankType.RT_ARENA_LOCAL)
                {
                    ArenaRankList rankList = new ArenaRankList(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mArenaRankListRoot).gameObject);
                    mNonPersistenLogicMember.mRankList.Add(rankType, rankList);
                    rankList.mRoot.SetActive(true);

                    MsgRankList rankListData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_ARENA_LOCAL);
                    // The arena ranking is asked for through the activity protocol, not
                    // NET_C2SReqRankList. Its reply comes back as EN_Battle_ActProto, and OnEvent
                    // unpacks it.
                    MsgActProtos req = new MsgActProtos();
                    req.act_type = eActType.AT_ARENA;
                    req.arena = new MsgArenaProto();
                    req.arena.sub_proto = MsgArenaProto.eSubProtoID.RANK_LIST;
                    req.arena.rank_list_req = new MsgArenaProto.MsgGetRanklist();
                    req.arena.rank_list_req.version = rankListData == null ? 0 : rankListData.version;
                    req.arena.rank_list_req.type = 2u; //local
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, req);
                } 
                else if (rankType == eRankType.RT_SHI_LIAN)
                {
                    BCTRankList rankList = new BCTRankList(this, this.mUI2DBase.GetTransform(this.mUI2DBase.GameObject.transform, mBCTRankListRoot).gameObject);
                    mNonPersistenLogicMember.mRankList.Add(rankType, rankList);
                    rankList.mRoot.SetActive(true);

                    MsgRankList rankListData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_SHI_LIAN);
                    // This ranking also goes through the activity protocol, with a fixed level_id
                    // of 1 and sub-type 13.
                    MsgActProtos req = new MsgActProtos();
                    req.act_type = eActType.AT_SHI_LIAN;
                    req.shi_lian = new MsgShiLianClientProto();
                    req.shi_lian.level_id = 1;
                    req.shi_lian.shi_lian_rank_req = new MsgShiLianGetRanklist();
                    req.shi_lian.shi_lian_rank_req.version = rankListData == null ? 0 : rankListData.version;
                    req.shi_lian.shi_lian_rank_req.type = 13u;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, req);
                }
            }
        }

        /// <summary>
        /// Handler for every tab toggle. It acts only when toggle group 8 has an active toggle,
        /// that toggle is on, and it is the toggle firing this event. Switching tabs fires once for
        /// the toggle turning off and once for the one turning on, so this makes only the turn-on
        /// count.
        /// </summary>
        void ToggleRankListChange()
        {
            UIToggle selectToggle = UIToggle.GetActiveToggle(8);
            if (selectToggle != null && selectToggle.value && UIToggle.current == selectToggle)
            {
                // The first selection after Open leaves count at 1 and plays no sound; every later
                // one plays the click sound. For example, an open followed by two tab clicks gives
                // counts 1, 2 and 3, with sound on the second and third.
                mNonPersistenLogicMember.count++;
                if (mNonPersistenLogicMember.count != 1)
                {
                    Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force, 0f);
                }
                // The toggle's object name is matched as a substring of each tab path in this
                // order, and the first match wins. For example, a toggle named "ArenaRank" is
                // contained only in mSelectTableArena, so it selects RT_ARENA_LOCAL.
                if (mSelectTableLevel.Contains(selectToggle.gameObject.name))
                {
                    SetRankList(eRankType.RT_LEVEL);
                }
                else if (mSelectTableFightValue.Contains(selectToggle.gameObject.name))
                {
                    SetRankList(eRankType.RT_FIGHT_V);
                }
                else if (mSelectTableUnion.Contains(selectToggle.gameObject.name))
                {
                    // The union tab always opens the local union ranking; the world one is reached
                    // only through OpenRanListByType.
                    SetRankList(eRankType.RT_UNION_LOCAL);
                }
                else if (mSelectTableArena.Contains(selectToggle.gameObject.name))
                {
                    SetRankList(eRankType.RT_ARENA_LOCAL);
                }
                else if (mSelectTableBCT.Contains(selectToggle.gameObject.name))
                {
                    SetRankList(eRankType.RT_SHI_LIAN);
                }
                
            }
        }

        /// <summary>
        /// Receives the two events registered in Open, forwards rank-list data to
        /// RefreshFromServer, and always returns true.
        /// </summary>
        bool OnEvent(Event evt)
        {
            if (evt.GetName() == EEventName.EN_Battle_ActProto)
            {
                // Arena ranking replies arrive wrapped in the activity protocol message under the
                // "info" parameter. Any other activity, sub-protocol, or a reply without
                // rank_list_ret is ignored.
                MsgActProtos realmsg = evt.GetParam("info") as MsgActProtos;
                if (realmsg != null && realmsg.act_type == eActType.AT_ARENA)
                { //竞技场活动
                    if (realmsg.arena != null && realmsg.arena.sub_proto == MsgArenaProto.eSubProtoID.RANK_LIST &&
                        realmsg.arena.rank_list_ret != null)
                    {
                        RefreshFromServer(realmsg.arena.rank_list_ret);
                    }
                }
            }
            else if (evt.GetName() == EEventName.EN_RANKLIST_UPDATE)
            {
                eRankType type = (eRankType)evt.GetParam("type");
                // The event carries only the rank type, so the list is read from the player's
                // cached rank data for that type.
                RefreshFromServer(PlayState.mainPlayer.mCompleteMember.rankListInfo.rankListInfo[type]);
            }
            return true;
        }

        /// <summary>
        /// Entry point for opening the window on a given tab. It does nothing unless opening
        /// condition 28 is met. Open is a no-op if the window is already open, so this also
        /// switches tabs on an open window.
        /// </summary>
        public void OpenRanListByType(eRankType rankType)
        {
            if (!CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(28), false))
            {
                return;
            }
            Open();
            SetRankList(rankType);

            // All five toggles are cleared first so that only the tab matching rankType ends up
            // selected.
            mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableLevel).Set(false);
            mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableArena).Set(false);
            mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableFightValue).Set(false);
            mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableUnion).Set(false);
            mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableBCT).Set(false);
            if (rankType == eRankType.RT_LEVEL)
            {
                mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableLevel).Set(true);
            }
            else if (rankType == eRankType.RT_ARENA || rankType == eRankType.RT_ARENA_LOCAL)
            {
                mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableArena).Set(true);
            }
            else if (rankType == eRankType.RT_FIGHT_V)
            {
                mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableFightValue).Set(true);
            }
            else if (rankType == eRankType.RT_UNION_LOCAL || rankType == eRankType.RT_UNION_WORLD)
            {
                mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableUnion).Set(true);
            }
            else if (rankType == eRankType.RT_SHI_LIAN)
            {
                mUI2DBase.GetComponent<UIToggle>(this.mUI2DBase.GameObject.transform, mSelectTableBCT).Set(true);
            }
        }
        /// <summary>
        /// Redraws the sub-list for info.type. Only info.type is used; the data itself is re-read
        /// from the player's cached rank info, so that cache must already hold the new data. A
        /// sub-list that was never built this open, or is hidden, is left alone. So is any type
        /// without a case, and the call is ignored when the window is closed.
        /// </summary>
        public void RefreshFromServer(MsgRankList info)
        {
            if (this.mState != UIModulesState.open)
                return;

            eRankType type = info.type;
            switch (type)
            {
                case eRankType.RT_LEVEL:
                    {
                        SubBaseUI subUI = null;
                        if (mNonPersistenLogicMember.mRankList.TryGetValue(eRankType.RT_LEVEL, out subUI))
                        {
                            if (subUI.mRoot.activeSelf)
                            {
                                LevelRankList lvList = (LevelRankList)subUI;
                                MsgRankList rankListData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_LEVEL);
                                lvList.SetRankListData(rankListData);
                            }
                        }
                    }
                    break;
                case eRankType.RT_FIGHT_V:
                    {
                        SubBaseUI subUI = null;
                        // The cast below is safe only because SetRankList stores a FightRankList
                        // under this key.
                        if (mNonPersistenLogicMember.mRankList.TryGetValue(eRankType.RT_FIGHT_V, out subUI))
                        {
                            if (subUI.mRoot.activeSelf)
                            {
                                FightRankList fightList = (FightRankList)subUI;
                                MsgRankList rankListData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_FIGHT_V);
                                fightList.SetRankListData(rankListData);
                            }
                        }
                    }
                    break;
                case eRankType.RT_UNION_LOCAL:
                    {
                        SubBaseUI subUI = null;
                        if (mNonPersistenLogicMember.mRankList.TryGetValue(eRankType.RT_UNION_LOCAL, out subUI))
                        {
                            if (subUI.mRoot.activeSelf)
                            {
                                UnionRankList uList = (UnionRankList)subUI;
                                MsgRankList rankListLocalData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_UNION_LOCAL);
                                // The union list always gets both the local and the world data
                                // together, whichever of the two changed.
                                MsgRankList rankListWorldData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_UNION_WORLD);
                                uList.SetRankListData(rankListLocalData, rankListWorldData);
                            }
                        }
                    }
                    break;
                case eRankType.RT_UNION_WORLD:
                    {
                        SubBaseUI subUI = null;
                        // The local union list is tried first. If it is not cached, TryGetValue
                        // runs again for the world key and overwrites subUI with that list.
                        if (mNonPersistenLogicMember.mRankList.TryGetValue(eRankType.RT_UNION_LOCAL, out subUI) ||
                            mNonPersistenLogicMember.mRankList.TryGetValue(eRankType.RT_UNION_WORLD, out subUI))
                        {
                            if (subUI.mRoot.activeSelf)
                            {
                                UnionRankList uList = (UnionRankList)subUI;
                                MsgRankList rankListLocalData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_UNION_LOCAL);
                                MsgRankList rankListWorldData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_UNION_WORLD);
                                uList.SetRankListData(rankListLocalData, rankListWorldData);
                            }
                        }
                    }
                    break;
                case eRankType.RT_ARENA_LOCAL:
                    {
                        SubBaseUI subUI = null;
                        if (mNonPersistenLogicMember.mRankList.TryGetValue(eRankType.RT_ARENA_LOCAL, out subUI))
                        {
                            if (subUI.mRoot.activeSelf)
                            {
                                ArenaRankList aList = (ArenaRankList)subUI;
                                // The arena view is cached under RT_ARENA_LOCAL and is given both
                                // the local and the RT_ARENA data. Because of that, an update of
                                // either type ends up redrawing this same sub-list.
                                MsgRankList rankListServerData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_ARENA);
                                MsgRankList rankListLocalData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_ARENA_LOCAL);
                                aList.SetRankListData(rankListLocalData, rankListServerData);
                            }
                        }
                    }
                    break;
                case eRankType.RT_ARENA:
                    {
                        SubBaseUI subUI = null;
                        // RT_ARENA updates are routed to the list stored under RT_ARENA_LOCAL,
                        // since SetRankList never stores a list under RT_ARENA.
                        if (mNonPersistenLogicMember.mRankList.TryGetValue( eRankType.RT_ARENA_LOCAL, out subUI))
                        {
                            if (subUI.mRoot.activeSelf)
                            {
                                ArenaRankList aList = (ArenaRankList)subUI;
                                MsgRankList rankListLocalData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_ARENA_LOCAL);
                                MsgRankList rankListServerData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_ARENA);
                                aList.SetRankListData(rankListLocalData, rankListServerData);
                            }
                        }
                    }
                    break;
                case eRankType.RT_SHI_LIAN:
                    {
                        SubBaseUI subUI = null;
                        // The list stored under RT_SHI_LIAN is the BCTRankList built for the fifth
                        // tab.
                        if (mNonPersistenLogicMember.mRankList.TryGetValue(eRankType.RT_SHI_LIAN, out subUI))
                        {
                            if (subUI.mRoot.activeSelf)
                            {
                                BCTRankList aList = (BCTRankList)subUI;
                                MsgRankList rankListData = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_SHI_LIAN);
                                aList.SetRankListData(rankListData);
                            }
                        }
                    }
                    break;
            }  
        }
    }
}
