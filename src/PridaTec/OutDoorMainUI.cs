/*
 * Drives a screen that lists YWChangJing entries, requests the server's rooms for the selected
 * entry, and lets the player search for, join or auto-enter a room with the outdoor formation.
 * Open builds a fresh NonPersistenLogicMember, wires buttons, shows the lead warrior's model,
 * fills and selects the entry list, and asks the server for the union task list. Server replies
 * arrive as events in OnEvent, which refill the room list through RefresFJList and WrapCallBack1,
 * or rebuild the entry list when tasks change. Close tears the per-open state down again, while
 * PersistenLogicMember keeps the filtered task list across opens. GoodsZhuiZong and LoadCfg are a
 * separate lookup that maps an item to the regions whose reward tables contain it.
 */
using ResourceControl;
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml;
namespace PridaTec
{
    /// <summary>
    /// State is split in two: PersistenLogicMember lives from Init to UnInit, and
    /// NonPersistenLogicMember lives from Open to Close. Init must run before Open, because Open
    /// registers events on mEventReceiver and RefreshGuaiWu reads mPersistenLogicMember.
    /// </summary>
    public class OutDoorMainUI : BaseUI
    {
        /// <summary>
        /// Per-open state, created at the start of Open and released by Destory from Close. Most
        /// handlers dereference it without a null check, so they rely on the screen being open.
        /// </summary>
        class NonPersistenLogicMember
        {
            public BuZhenWuJiangContainerUI.TabType mTableType = BuZhenWuJiangContainerUI.TabType.All;
            /// <summary>
            /// Entries shown in the left list. Open and the task handler append entries from
            /// mXianShiChangJing, skipping any whose typeID is already present. Index 0 is the
            /// default selection.
            /// </summary>
            public List<YWChangJing> ChangJing = new List<YWChangJing>();
            /// <summary>
            /// Wrappers for the pooled entry rows. RefreshCJList creates at most seven of them, and
            /// WrapCallBack reuses them when the list scrolls.
            /// </summary>
            public List<YWCJListItem> mItems = new List<YWCJListItem>();
            /// <summary>
            /// Rooms from the latest server reply. FJbianhao holds their roomid values at the same
            /// indexes, so both lists must be cleared and filled together.
            /// </summary>
            public List<NetProto.MsgOneRoomInfo> FangJian = new List<NetProto.MsgOneRoomInfo>();
            public List<YWFJListItem> FJmItems = new List<YWFJListItem>();
            /// <summary>
            /// Maps each room line object to the realIndex that WrapCallBack1 last gave it, which
            /// is zero or negative. OnEnterClick uses it to turn a clicked button back into a room
            /// index.
            /// </summary>
            public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
            /// <summary>
            /// Maps each filled room cell to its room number. It is written by WrapCallBack1 and
            /// cleared with the other room state.
            /// </summary>
            public Dictionary<GameObject, int> myGameObject = new Dictionary<GameObject, int>();
            public List<int> FJbianhao = new List<int>();
            /// <summary>
            /// Type sent in search and auto-enter requests. It stays -1 until Open or a list
            /// selection sets it from an entry's typeID.
            /// </summary>
            public int ChangJingType = -1;
            public bool mLastSelectEmBattleWj = false;
            /// <summary>
            /// Equals FangJian.Count after a reply and is 0 while a request is pending. The wrap
            /// callbacks use it as the upper bound for room indexes.
            /// </summary>
            public int FJCount = 0;
            public int FJpage = 0;
            /// <summary>
            /// Model holder found under the hero panel in Open. Destory calls HandleDelete on it
            /// directly, so it must have been found before Close runs.
            /// </summary>
            public NGUIParticle m3DModel = null;
            public List<AnyItemUI> mGuaiWuItemUI = new List<AnyItemUI>();
            /// <summary>
            /// Monster infos for the selected region. Each one is returned through
            /// AnyItemInfoManager.DeleteAnyItemInfo before the list is replaced or dropped.
            /// </summary>
            public List<AnyItemInfo> mGuaiWuItemInfo = null;
            /// <summary>
            /// Read from YWChangJingMgr when this object is constructed, so each Open takes a fresh
            /// snapshot.
            /// </summary>
            public Dictionary<int, YWChangJing> mXianShiChangJing = Singleton<YWChangJingMgr>.GetSingleton().GetXianShi();
            /// <summary>
            /// Rooms per line in the room list. RefresFJList sets it to 2, and the wrap index
            /// arithmetic and OnEnterClick depend on it.
            /// </summary>
            public int itemCountEveryLine = 0;
            /// <summary>
            /// Highlight marker. It is reparented under the selected entry row and offset 9 units
            /// in x.
            /// </summary>
            public Transform XuanZhong;
            public EmBattleInfo mCurEmBattle;
            /// <summary>
            /// Current room list container. RefresFJList destroys it and instantiates a new one on
            /// every refresh.
            /// </summary>
            public GameObject Wrap;
            public Dictionary<int, UnionTaskContentCfg> mTaskProperty = new Dictionary<int, UnionTaskContentCfg>();
            /// <summary>
            /// Region passed to Open. While it is not -1, it overrides the regionID argument of
            /// every RefreshCJList call, including the one that follows a task update.
            /// </summary>
            public int mRegionID = -1;
            /// <summary>
            /// Releases the model, the monster infos and the monster item UIs, then nulls those
            /// references. After this runs the object cannot be reused, so Close drops it and Open
            /// builds a new one.
            /// </summary>
            public void Destory()
            {
                m3DModel.HandleDelete();
                m3DModel = null;
                if (mGuaiWuItemInfo != null)
                {
                    for (int i = 0; i < mGuaiWuItemInfo.Count; ++i)
                    {
                        Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mGuaiWuItemInfo[i]);
                    }
                    mGuaiWuItemInfo.Clear();
                    mGuaiWuItemInfo = null;
                }
                for (int i = 0; i < mGuaiWuItemUI.Count; ++i)
                {
                    mGuaiWuItemUI[i].Destory();
                }
                mGuaiWuItemUI.Clear();
                mGuaiWuItemUI = null;
            }

        }
        /// <summary>
        /// Survives Close and reopen. It holds only unfinished union tasks, which RefreshGuaiWu
        /// checks to mark monsters that are task targets.
        /// </summary>
        public class PersistenLogicMember
        {
            public NetProto.CMsgUnionTaskList mTask = new NetProto.CMsgUnionTaskList();
        }
        private NonPersistenLogicMember mNonPersistenLogicMember = null;
        public PersistenLogicMember mPersistenLogicMember = null;
        /// <summary>
        /// Created in Init with OnEvent as its callback. The four screen events are registered on
        /// it only between Open and Close.
        /// </summary>
        EventReceiver mEventReceiver;

        /// <summary>
        /// Called at the end of Open. Each event here must also be removed in
        /// UnRegistNonPersistenEvent, or a closed screen would keep receiving it.
        /// </summary>
        void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_YWFANGJIAN);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_YWSEARCH);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_UNIONTASK);
            mEventReceiver.RegisterEvent(EEventName.EN_UI_BuZhen_Close);
            
        }

        void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_YWFANGJIAN);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_YWSEARCH);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_UNIONTASK);
            mEventReceiver.UnregisterEvent(EEventName.EN_UI_BuZhen_Close);
        }

        void RegistPersistenEvent()
        {
        }

        void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// Prepares the persistent members and the event receiver and sets the state to init. No UI
        /// exists until Open is called.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();
            mState = UIModulesState.init;
        }
        /// <summary>
        /// Drops the event receiver. Open then cannot register events again until Init runs.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Resets the search field label to string 100880, leaving the room list as it is.
        /// </summary>
        private void QuXiao(GameObject go)
        {
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mChaZhaoValue).text = StrTable.getStr(100880U, "Code.txt");
        }

        /// <summary>
        /// Reads the search field as a room number and sends a search request using the current
        /// ChangJingType. The server's answer arrives as EN_UPDATE_YWSEARCH.
        /// </summary>
        private void ChaZhao(GameObject go)
        {
            string str = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mChaZhaoValue).text;

            // Int32.Parse throws on empty text, non-digits or values beyond the int range, for
            // example "12a" or "99999999999". The catch turns any of these, or a failure in Send,
            // into short prompt 100881.
            try
            {
                int _id = Int32.Parse(str);

                NetProto.MsgRequsetEnterRoom enterMsg = new NetProto.MsgRequsetEnterRoom();
                enterMsg.type = mNonPersistenLogicMember.ChangJingType;
                enterMsg.roomid = _id;
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestSearchOutDoorRoom, enterMsg);
            }
            catch (Exception)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100881U, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
        }

        /// <summary>
        /// Asks to enter a room of the selected type with roomid 0 rather than a room picked from
        /// the list. PlayState.CurRoomID is set to 0 even when the request is then blocked.
        /// </summary>
        private void Enter(GameObject go)
        {
            NetProto.MsgRequsetEnterRoom enterMsg = new NetProto.MsgRequsetEnterRoom();
            enterMsg.type = mNonPersistenLogicMember.ChangJingType;
            enterMsg.roomid = 0;
            PlayState.CurRoomID = enterMsg.roomid;

            // A result of 0 from GetFirstWuJingIndex for the outdoor formation blocks the request
            // with prompt 100882. The button still enters its wait state below in both branches.
            if (PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_OUTDOOR) == 0)
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(100882U, "Code.txt"));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
            }
            else
            {
                Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestEnterOutDoorRoom, enterMsg);
            }

            go.GetComponent<UIWaitSeverButton>().WaitSever();
        }

        /// <summary>
        /// Fills a recycled entry row. realIndex runs from 0 down to minIndex, so -realIndex is the
        /// data index; with 10 entries, realIndex -8 shows ChangJing[8]. The wrapper is found by
        /// matching the row's name, a typeID set in RefreshCJList, against the entries, with name
        /// minus one as the fallback.
        /// </summary>
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // Stops for realIndex values that point past the end of ChangJing.
            if (-realIndex >= mNonPersistenLogicMember.ChangJing.Count)
            {
                return;
            }
            // Convert.ToInt32 throws if a row's name is not numeric. Rows are only named from
            // typeID values.
            int i = Convert.ToInt32(go.name) - 1;
            for (int j = 0; j < mNonPersistenLogicMember.ChangJing.Count; ++j)
            {
                if (Convert.ToInt32(go.name) == mNonPersistenLogicMember.ChangJing[j].typeID)
                {
                    i = j;
                }
            }
            mNonPersistenLogicMember.mItems[i].Refresh(mNonPersistenLogicMember.ChangJing[-realIndex]);

        }

        /// <summary>
        /// Picks the entry whose RegionID equals regionID, taking the last match, or info[0] when
        /// none match; an empty list throws at info[0]. It then updates the description and
        /// monsters, configures the entry list, moves the marker, clears room state and requests
        /// page 1 of rooms for that entry.
        /// </summary>
        public void RefreshCJList(List<YWChangJing> info, int regionID = -1)
        {
            if (mNonPersistenLogicMember.mRegionID != -1)
            {
                regionID = mNonPersistenLogicMember.mRegionID;
            }
            // RegionID is a string, so int.Parse here and below throws on a non-numeric value.
            YWChangJing yc = info[0];
            for (int i = 0; i < info.Count; i++)
            {
                if (regionID == int.Parse(info[i].RegionID))
                {
                    yc = info[i];
                }
            }
            mNonPersistenLogicMember.ChangJingType = yc.typeID;
            RefreshChangJing(int.Parse(yc.RegionID));
            RefreshGuaiWu(int.Parse(yc.RegionID));
            Transform t = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContentRoot);
            UIWrapContent uiWrapContent = t.gameObject.GetComponent<UIWrapContent>();
            // The wrap content counts from 0 down to -(Count-1); for example, 12 entries give
            // indexes -11 to 0, matching the negation in WrapCallBack.
            uiWrapContent.minIndex = -info.Count + 1;
            uiWrapContent.maxIndex = 0;
            uiWrapContent.onInitializeItem = WrapCallBack;
            GameObject itPrefab = ResourceManager.LoadPrefabCareLocal(mYWCJItem);
            int shuLiang;
            // At most seven rows are instantiated. Longer lists are shown by recycling those rows
            // through WrapCallBack. Rows that already exist are kept and only refreshed.
            shuLiang = (info.Count <= 7) ? info.Count : 7;
            for (int i = 0; i < shuLiang; ++i)
            {
                YWCJListItem tmp = null;
                if (mNonPersistenLogicMember.mItems.Count <= i)
                {
                    GameObject go = GameObject.Instantiate(itPrefab) as GameObject;
                    go.name = info[i].typeID.ToString();
                    tmp = new YWCJListItem(this, go);
                    CommonUtils.AddChild(t.gameObject, go);
                    mNonPersistenLogicMember.mItems.Add(tmp);
                    UIEventListener.Get(go).onClick = OnClickCJ;
                }
                else
                {
                    tmp = mNonPersistenLogicMember.mItems[i];
                }
                tmp.Refresh(info[i]);
            }
            // Invoke calls SortAlphabetically by name after a zero delay, so it runs after this
            // method returns rather than inside it.
            uiWrapContent.Invoke("SortAlphabetically", 0.0f);
            t.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();

            // Moves the marker under the child row whose name equals the selected typeID, then
            // offsets it 9 units in x.
            mNonPersistenLogicMember.XuanZhong.gameObject.transform.parent = t.FindChild(yc.typeID.ToString());
            mNonPersistenLogicMember.XuanZhong.localPosition = Vector3.zero + new Vector3(9f, 0, 0);
            // Clears stale room data before the new request, so rooms of the previous entry are
            // never mixed with the reply.
            mNonPersistenLogicMember.FangJian.Clear();
            mNonPersistenLogicMember.FJbianhao.Clear();
            mNonPersistenLogicMember.FJCount = 0;
            mNonPersistenLogicMember.FJmItems.Clear();
            mNonPersistenLogicMember.mItemRealIndex.Clear();
            mNonPersistenLogicMember.myGameObject.Clear();
            mNonPersistenLogicMember.FJpage = 0;
            NetProto.MsgRequsetRoom mrr = new NetProto.MsgRequsetRoom();
            mrr.type = yc.typeID;
            mrr.page = 1;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestOutDoorRoom, mrr);
        }
        /// <summary>
        /// Rebuilds the room list with two rooms per line. The line count is (FJCount-1)/2+1: 5
        /// rooms give 3 lines, 4 give 2, and 0 gives 1, because -1/2 truncates to 0 in C#.
        /// </summary>
        private void RefresFJList()
        {
            mNonPersistenLogicMember.itemCountEveryLine = 2;
            int shuLiang = (mNonPersistenLogicMember.FJCount - 1) / mNonPersistenLogicMember.itemCountEveryLine + 1;
            // The old container is destroyed and a fresh one is instantiated from the "Wrap"
            // prefab under the scroll view on every reply. Row objects from an earlier reply
            // therefore never carry over.
            GameObject.Destroy(mNonPersistenLogicMember.Wrap);
            GameObject wrap = ResourceManager.LoadPrefabCareLocal("Wrap");
            mNonPersistenLogicMember.Wrap = GameObject.Instantiate(wrap) as GameObject;
            mNonPersistenLogicMember.Wrap.transform.parent = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mScrollview);
            // A single line is placed higher, at y 210, than a multi-line list, at y 124.
            if (shuLiang <= 1)
            {
                mNonPersistenLogicMember.Wrap.transform.localPosition = new Vector3(-104f, 210f, 0f);
            } else
            {
                mNonPersistenLogicMember.Wrap.transform.localPosition = new Vector3(-104f, 124f, 0f);
            }
            mNonPersistenLogicMember.Wrap.transform.localScale = new Vector3(1f, 1f, 1f);
            UIWrapContent uiWrapContent = mNonPersistenLogicMember.Wrap.GetComponent<UIWrapContent>();
            // Line indexes run from 0 down to -(lines-1), in the same negated form that
            // WrapCallBack1 expects.
            uiWrapContent.minIndex = -shuLiang + 1;
            uiWrapContent.maxIndex = 0;
            uiWrapContent.onInitializeItem = WrapCallBack1;
            GameObject firstLine = ResourceManager.LoadPrefabCareLocal(mYWFJItem);
            int Count;
            // At most ten line objects are instantiated, and longer lists are recycled. Each line
            // has cells named "1" and "2" whose JiaRu button is wired to OnEnterClick.
            Count = shuLiang > 10 ? 10 : shuLiang;
            for (int i = 0; i < Count; i++)
            {
                GameObject temp = GameObject.Instantiate(firstLine) as GameObject;
                CommonUtils.AddChild(mNonPersistenLogicMember.Wrap, temp);
                for (int j = 1; j <= mNonPersistenLogicMember.itemCountEveryLine; j++)  
                {
                    UIEventListener.Get(mUI2DBase.GetTransform(temp.transform, j.ToString() + "/JiaRu").gameObject).onClick = OnEnterClick;
                }                          
            }
        }
        /// <summary>
        /// Fills a recycled room line, but only while the screen is open. Cell i of the line shows
        /// room index -realIndex*2+i; for example, realIndex -2 shows rooms 4 and 5. With FJCount
        /// 5, the second cell is beyond the data and is faded instead.
        /// </summary>
        void WrapCallBack1(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                // Skips lines whose first room index is already beyond the room count.
                if (-realIndex * mNonPersistenLogicMember.itemCountEveryLine >= mNonPersistenLogicMember.FJCount)
                    return;
                mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;
                for (int i = 0; i < mNonPersistenLogicMember.itemCountEveryLine; i++)
                {
                    int index = -realIndex * mNonPersistenLogicMember.itemCountEveryLine + i;
                    if (index < mNonPersistenLogicMember.FJCount)
                    {
                        int roomNumber = mNonPersistenLogicMember.FJbianhao[index];
                        mNonPersistenLogicMember.myGameObject[go.transform.FindChild((i + 1).ToString()).gameObject] = roomNumber;
                        // With exactly one room, index 0 is passed explicitly. This is the same
                        // value index must have in that case.
                        if (mNonPersistenLogicMember.FJbianhao.Count == 1)
                        {

                            RefreshFJ(mUI2DBase.GetTransform(go.transform, (i + 1).ToString()).gameObject, 0);
                        }
                        else
                        {
                            RefreshFJ(mUI2DBase.GetTransform(go.transform, (i + 1).ToString()).gameObject, index);
                        }
                        mUI2DBase.GetComponent<UISprite>(go.transform, (i + 1).ToString()).alpha = 1;
                    }
                    else
                    {
                        // Empty cells are faded to near-zero alpha rather than deactivated.
                        // OnEnterClick's count check keeps a click on one from sending a request.
                        mUI2DBase.GetComponent<UISprite>(go.transform, (i + 1).ToString()).alpha = 0.002f;
                    }
                }

            }
        }

        /// <summary>
        /// Writes one room cell. The name is the roomid padded to three digits plus the entry name,
        /// so room 7 gives "007." plus the name, while 1234 stays "1234.". The member count turns
        /// red once it reaches xinxi[1], which is parsed as a float and otherwise shown in white.
        /// </summary>
        void RefreshFJ(GameObject obj, int number)
        {
            YWChangJing ycj = Singleton<YWChangJingMgr>.GetSingleton().GetByID(mNonPersistenLogicMember.FangJian[number].roomtype);
            mUI2DBase.GetComponent<UILabel>(obj.transform, "Name").text = mNonPersistenLogicMember.FangJian[number].roomid.ToString().PadLeft(3, '0') + "." + ycj.name;
            if (mNonPersistenLogicMember.FangJian[number].membernum >= float.Parse(Singleton<YWChangJingMgr>.GetSingleton().xinxi[1]))
            {
                mUI2DBase.GetComponent<UILabel>(obj.transform, "Number/Label").text = string.Format("[FF0000FF]{0}[-]", mNonPersistenLogicMember.FangJian[number].membernum.ToString() + "/" + Singleton<YWChangJingMgr>.GetSingleton().xinxi[1]);
            }
            else
            {
                mUI2DBase.GetComponent<UILabel>(obj.transform, "Number/Label").text = string.Format("[FFFFFFFF]{0}[-]", mNonPersistenLogicMember.FangJian[number].membernum.ToString() + "/" + Singleton<YWChangJingMgr>.GetSingleton().xinxi[1]);
            }
        }
        /// <summary>
        /// Maps a JiaRu button back to a room. Its parent is the cell ("1" or "2") and its
        /// grandparent is the line whose realIndex was recorded. Line -1 with cell "2" gives
        /// 1*2+2-1 = 3. It looks up that room's type and player id, then sends an enter request
        /// unless the outdoor formation is empty.
        /// </summary>
        private void OnEnterClick(GameObject obj)
        {
            if (mNonPersistenLogicMember.mItemRealIndex.ContainsKey(obj.transform.parent.parent.gameObject))
            {
                int realIndex = -mNonPersistenLogicMember.mItemRealIndex[obj.transform.parent.parent.gameObject] * mNonPersistenLogicMember.itemCountEveryLine + Convert.ToInt32(obj.transform.parent.name) - 1;
                if (realIndex < mNonPersistenLogicMember.FJCount)
                {
                    int shuZi = mNonPersistenLogicMember.FJbianhao[realIndex];
                    int XTid = 0;
                    int ZTid = 0;
                    // The room is found by roomid, and the last match wins. If no room matches,
                    // type and playerid stay 0.
                    for (int i = 0; i < mNonPersistenLogicMember.FangJian.Count; i++)
                    {
                        if (shuZi == mNonPersistenLogicMember.FangJian[i].roomid)
                        {
                            XTid = mNonPersistenLogicMember.FangJian[i].roomtype;
                            ZTid = mNonPersistenLogicMember.FangJian[i].playerid;
                        }
                    }
                    NetProto.MsgRequsetEnterRoom enterMsg = new NetProto.MsgRequsetEnterRoom();
                    enterMsg.type = XTid;
                    enterMsg.roomid = shuZi;
                    enterMsg.playerid = ZTid;
                    PlayState.CurRoomID = shuZi;
                    if (PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_OUTDOOR) == 0)
                    {
                        Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                        evt.AddParam("MSG", StrTable.getStr(100882U, "Code.txt"));
                        Singleton<EventManager>.GetSingleton().PostEvent(evt);
                    }
                    else
                    {
                        Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestEnterOutDoorRoom, enterMsg);
                    }
                }

            }
            // Runs even when the line has no recorded index or the cell is empty, so the button
            // always enters its wait state.
            obj.GetComponent<UIWaitSeverButton>().WaitSever();
        }
        /// <summary>
        /// Selects the clicked entry row. The row's name is matched against each typeID to update
        /// the type, the description and the monsters. If nothing matches, ChangJingId stays 0 and
        /// the room request is sent with type 0. The marker, room state and page-1 request then
        /// follow the same path as RefreshCJList.
        /// </summary>
        private void OnClickCJ(GameObject obj)
        {
            Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force);
            int ChangJingId = 0;
            for (int i = 0; i < mNonPersistenLogicMember.ChangJing.Count; i++)
            {
                if (Convert.ToInt32(obj.name) == mNonPersistenLogicMember.ChangJing[i].typeID)
                {
                    ChangJingId = mNonPersistenLogicMember.ChangJing[i].typeID;
                    mNonPersistenLogicMember.ChangJingType = mNonPersistenLogicMember.ChangJing[i].typeID;
                    RefreshChangJing(int.Parse(mNonPersistenLogicMember.ChangJing[i].RegionID));
                    RefreshGuaiWu(int.Parse(mNonPersistenLogicMember.ChangJing[i].RegionID));
                }
            }
            mNonPersistenLogicMember.XuanZhong.gameObject.transform.parent = obj.transform;
            mNonPersistenLogicMember.XuanZhong.localPosition = Vector3.zero + new Vector3(9f, 0, 0);
            mNonPersistenLogicMember.FangJian.Clear();
            mNonPersistenLogicMember.FJbianhao.Clear();
            mNonPersistenLogicMember.FJCount = 0;
            mNonPersistenLogicMember.FJmItems.Clear();
            mNonPersistenLogicMember.mItemRealIndex.Clear();
            mNonPersistenLogicMember.myGameObject.Clear();
            mNonPersistenLogicMember.FJpage = 0;
            NetProto.MsgRequsetRoom mrr = new NetProto.MsgRequsetRoom();
            mrr.type = ChangJingId;
            mrr.page = 1;
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestOutDoorRoom, mrr);
            Debug.Log(obj.name);
        }

        /// <summary>
        /// Ignores repeated calls while already open. It builds fresh state and UI, hides the other
        /// UIs, binds buttons through the delay manager, shows the outdoor lead warrior, fills the
        /// entry list and selects regionID's entry. Events are registered only after all of this,
        /// and the task list request at the end triggers a second list rebuild through
        /// EN_UPDATE_UNIONTASK.
        /// </summary>
        public void Open(int regionID = -1)
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            Singleton<MatchPlayerManager>.GetSingleton().mPlayers.Clear();
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });
            // Paired with huifu on the same module in Close.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().gaibian();

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mQuXiaoBtn).gameObject, (int)UIButtonDelayMgr.GroupType.YWLogic, new UIEventListener.VoidDelegate[] { QuXiao });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mChaZhaoBtn).gameObject, (int)UIButtonDelayMgr.GroupType.YWLogic, new UIEventListener.VoidDelegate[] { ChaZhao });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mQieHuanWJBtn).gameObject, (int)UIButtonDelayMgr.GroupType.YWLogic, new UIEventListener.VoidDelegate[] { ChangeWJ });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetTransform(mUI2DBase.GameObject, mHeroDi).gameObject, (int)UIButtonDelayMgr.GroupType.OpenUI, new UIEventListener.VoidDelegate[] { OpenChangeWJUI });
            // Enter is attached directly with += rather than through the delay manager. The UI
            // object is recreated on every Open, so handlers do not pile up.
            UIEventListener.Get(mUI2DBase.GameObject.transform.FindChild(mEnterBtn).gameObject).onClick += Enter;

            mNonPersistenLogicMember.XuanZhong = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mXuanZhong);
            mNonPersistenLogicMember.XuanZhong.localPosition = new Vector3(2.600006f, 199.23f, 0f);

            GameObject heroDi = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHeroDi).gameObject;
            mNonPersistenLogicMember.m3DModel = CommonUtils.GetComponent<NGUIParticle>(heroDi, mModel);

            // Copies the outdoor formation as it stands now. RefreshWuJiang replaces this copy if
            // it has to fill an empty formation.
            mNonPersistenLogicMember.mCurEmBattle = new EmBattleInfo(PlayState.mainPlayer.mCompleteMember.EmBattles[(int)NetProto.eFormationType.FORMATION_TYPE_OUTDOOR]);
            mNonPersistenLogicMember.mTaskProperty = Singleton<UnionTaskContentCfgMgr>.GetSingleton().mUnionTaskContentCfgMgr;
            RefreshWuJiang();

            mUI2DBase.Show("");
            // The state must be open before RefreshCJList runs below, because WrapCallBack1 and
            // the room events do nothing otherwise.
            mState = UIModulesState.open;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(ClickClose, StrTable.getStr(100883U, "Code.txt"));

            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mBaoDian).gameObject, (int)UIButtonDelayMgr.GroupType.OpenUI, new UIEventListener.VoidDelegate[] { mBaoDianOnClick });

            // ChangJing is empty at this point, so every value is added unless two share a typeID.
            // The list order follows the dictionary's enumeration order.
            foreach (YWChangJing y in  mNonPersistenLogicMember.mXianShiChangJing.Values)
            {
                bool b = true;
                for (int i = 0; i < mNonPersistenLogicMember.ChangJing.Count; i++)
                {
                    if (y.typeID == mNonPersistenLogicMember.ChangJing[i].typeID)
                    {
                        b = false;
                    }
                }
                if (b)
                {
                    mNonPersistenLogicMember.ChangJing.Add(y);
                }

            }

           
            mNonPersistenLogicMember.mRegionID = regionID;
            // Throws if mXianShiChangJing had no entries. RefreshCJList then replaces this default
            // with the regionID match, if there is one.
            mNonPersistenLogicMember.ChangJingType = mNonPersistenLogicMember.ChangJing[0].typeID;            
            RefreshCJList(mNonPersistenLogicMember.ChangJing, regionID);

            RegistUpdate();
            RegistNonPersistenEvent();
            // The reply arrives as EN_UPDATE_UNIONTASK, which marks task entries and rebuilds the
            // entry list.
            Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestUnionTaskList);
        }

        void mBaoDianOnClick(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("Field","PlayingInstrution");
        }
        /// <summary>
        /// Closes the warrior switch module and opens the formation screen for the outdoor
        /// formation with a copy of every owned warrior. When that screen's close event arrives,
        /// OnEvent refreshes the model.
        /// </summary>
        private void ChangeWJ(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeWuJiangUI>().Close();
            List<WuJiangInfo> data = new List<WuJiangInfo>();
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; ++i)
            {
                WuJiangInfo info = PlayState.mainPlayer.mCompleteMember.WuJiangData[i];
                data.Add(info);
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(NetProto.eFormationType.FORMATION_TYPE_OUTDOOR, 1, data);
        }

        /// <summary>
        /// Same steps as ChangeWJ, bound to the hero panel itself instead of the switch button.
        /// </summary>
        private void OpenChangeWJUI(GameObject go)
        {
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChangeWuJiangUI>().Close();
            List<WuJiangInfo> data = new List<WuJiangInfo>();
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.WuJiangData.Count; ++i)
            {
                WuJiangInfo info = PlayState.mainPlayer.mCompleteMember.WuJiangData[i];
                data.Add(info);
            }
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BuZhenUI>().Open(NetProto.eFormationType.FORMATION_TYPE_OUTDOOR, 1, data);
        }

        /// <summary>
        /// Ensures the outdoor formation has a warrior, then shows that warrior's quality, role,
        /// name, stars and model. An empty formation first takes the first nonzero warrior valid
        /// under cfg from the base formation, keeping its slot. If it is still empty, slot 1 gets
        /// cfg.mDefaultEm[0]. The result is then sent to the server and copied.
        /// </summary>
        private void RefreshWuJiang()
        {
            if (PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_OUTDOOR) == 0)
            {
                BuZhenProperty cfg = Singleton<BuZhenPropertyMgr>.GetSingleton().GetBuZhenProperty(NetProto.eFormationType.FORMATION_TYPE_OUTDOOR);
                if (cfg.mBaseID > 0)
                {
                    for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType((NetProto.eFormationType)cfg.mBaseID)].mEmWuJiang.Length; ++i)
                    {
                        if (PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType((NetProto.eFormationType)cfg.mBaseID)].mEmWuJiang[i] != 0 && !cfg.WJInValid(PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType((NetProto.eFormationType)cfg.mBaseID)].mEmWuJiang[i]))
                        {
                            PlayState.mainPlayer.mCompleteMember.EmBattles[(int)NetProto.eFormationType.FORMATION_TYPE_OUTDOOR].mEmWuJiang[i] = PlayState.mainPlayer.mCompleteMember.EmBattles[(int)PlayState.mainPlayer.mCompleteMember.GetFormationType((NetProto.eFormationType)cfg.mBaseID)].mEmWuJiang[i];
                            break;
                        }
                    }

                }

                if (PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_OUTDOOR) == 0)
                {
                    PlayState.mainPlayer.mCompleteMember.EmBattles[(int)NetProto.eFormationType.FORMATION_TYPE_OUTDOOR].mEmWuJiang[1] = cfg.mDefaultEm[0];
                }

                PlayState.mainPlayer.mCompleteMember.EmBattles[(int)NetProto.eFormationType.FORMATION_TYPE_OUTDOOR].UpdateToServer();
                mNonPersistenLogicMember.mCurEmBattle = new EmBattleInfo(PlayState.mainPlayer.mCompleteMember.EmBattles[(int)NetProto.eFormationType.FORMATION_TYPE_OUTDOOR]);
            }
            WuJiangInfo data = PlayState.mainPlayer.GetWuJiangDataByID(PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_OUTDOOR));
            WuJiangPropertyCfg info = Singleton<WuJiangPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_OUTDOOR));
            // Quality labels are indexed by mPinZhi, from 1 to 5, and index 0 is left null.
            string[] strPZ = new string[] { null, StrTable.getStr(100083U, "Code.txt"), StrTable.getStr(100084U, "Code.txt"), StrTable.getStr(100085U, "Code.txt"), StrTable.getStr(100086U, "Code.txt"), StrTable.getStr(100087U, "Code.txt") };

            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mPinZhi).text = CommonUtils.QualityTextColor(strPZ[(int)info.mPinZhi], info.mPinZhi);
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mDingWei).text = info.mDingWeiDesc;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mName).text = info.strName;
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mModelStar).text = data.Stars.ToString();
            // The model is rebuilt when the prefab differs, has no name, or has no live instance.
            // Otherwise the current one is kept.
            if (!mNonPersistenLogicMember.m3DModel.PrefabName.Equals(info.strModel) ||
                string.IsNullOrEmpty(mNonPersistenLogicMember.m3DModel.PrefabName) || (null == mNonPersistenLogicMember.m3DModel.mInstance))
            {
                mNonPersistenLogicMember.m3DModel.HandleDelete();
                // Scale is 162.4982 times mModelScale, and the y offset is measured in scaled
                // units. With scale 1 and offset 0.5, y = -193.3 + 81.2491 = -112.0509.
                Vector3 s = new Vector3(162.4982f, 162.4982f, 162.4982f) * info.mModelScale;
                Vector3 p = new Vector3(-13.5f, -193.3f, 1000f);
                p.y += info.mModelYOffset * s.y;
                // Delayed creation is used unless the warrior detail module is open. In that case
                // the model is created at once and its transform is set by hand.
                if (Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<ChaKanWuJiangUI>().mState != UIModulesState.open)
                {
                    mNonPersistenLogicMember.m3DModel.HandleDelayCreate(NGUIParticle.InstanceTypeInFirstLoad.IT_OBJECT, info.strModel, p, new Vector3(0, -180, 0), s);
                }
                else
                {
                    mNonPersistenLogicMember.m3DModel.HandleCreate(info.strModel);
                    mNonPersistenLogicMember.m3DModel.mInstance.transform.localPosition = p;
                    mNonPersistenLogicMember.m3DModel.mInstance.transform.localRotation = Quaternion.Euler(0, -180, 0);
                    mNonPersistenLogicMember.m3DModel.mInstance.transform.localScale = s;
                }
            }

        }

        /// <summary>
        /// Shows the region's description from RegionPropertyCfgMgr. Despite the parameter name,
        /// the value passed in is a RegionID.
        /// </summary>
        private void RefreshChangJing(int type)
        {
            RegionPropertyCfg info = Singleton<RegionPropertyCfgMgr>.GetSingleton().GetPropertyCfg((uint)type);
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mCJMiaoShu).text = info.mDescribe;
        }

        /// <summary>
        /// Rebuilds up to five monster items for a region. Item 0 is the scene's template object,
        /// and clones are destroyed and recreated on each call. Non-boss items sit at x = -155 +
        /// 71.2*i. Bosses (mIsBoss at any index but 0) start at itemWidthOr, step 89.27 apart, and
        /// are scaled 1.315.
        /// </summary>
        private void RefreshGuaiWu(int type)
        {
            for (int i = 1; i < mNonPersistenLogicMember.mGuaiWuItemUI.Count; ++i)
            {
                UnityEngine.Object.DestroyImmediate(mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot);
            }
            mNonPersistenLogicMember.mGuaiWuItemUI.Clear();
            mNonPersistenLogicMember.mGuaiWuItemUI.Add(new AnyItemUI(this, CommonUtils.GetGameObject(mUI2DBase.GameObject, mGuaiWuItem), null));
            if (mNonPersistenLogicMember.mGuaiWuItemInfo != null)
            {
                for (int i = 0; i < mNonPersistenLogicMember.mGuaiWuItemInfo.Count; ++i)
                {
                    Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mNonPersistenLogicMember.mGuaiWuItemInfo[i]);
                }
                mNonPersistenLogicMember.mGuaiWuItemInfo.Clear();
                mNonPersistenLogicMember.mGuaiWuItemInfo = null;
            }
            mNonPersistenLogicMember.mGuaiWuItemInfo = RegionPropertyCfgMgr.GetRegionMonster(type);
            int count = mNonPersistenLogicMember.mGuaiWuItemInfo.Count > 5 ? 5 : mNonPersistenLogicMember.mGuaiWuItemInfo.Count; 
            int firstIndex = 0;
            float itemWidthOr = -144.3f;
            // itemWidthOr adds 71.2 for each item before the first boss. For [normal, normal,
            // boss, boss], that gives -144.3 + 142.4 = -1.9, so the bosses sit at -1.9 and 87.37
            // while the normal items sit at -155 and -83.8.
            for (int i = 0; i < count; i++)
            {
                if (mNonPersistenLogicMember.mGuaiWuItemInfo[i].mIsBoss && i != 0)
                    break;
                itemWidthOr += 71.2f;
            }
            for (int i = 0; i < count; ++i)
            {
                if (mNonPersistenLogicMember.mGuaiWuItemUI.Count <= i)
                {
                    GameObject newItem = GameObject.Instantiate(mNonPersistenLogicMember.mGuaiWuItemUI[0].mRoot) as GameObject;
                    newItem.transform.parent = mNonPersistenLogicMember.mGuaiWuItemUI[0].mRoot.transform.parent;
                    mNonPersistenLogicMember.mGuaiWuItemUI.Add(new AnyItemUI(this, newItem, null));
                }
                bool isBoss = mNonPersistenLogicMember.mGuaiWuItemInfo[i].mIsBoss && i != 0;
                // firstIndex stays 0 until the first boss is seen. A boss can never be at index 0,
                // so 0 safely means none yet.
                if (isBoss && 0 == firstIndex)
                {
                    firstIndex = i;
                }
                mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot.transform.localPosition = new Vector3((isBoss ? itemWidthOr : -155f) + (isBoss ? ((89.27f) * (i - firstIndex)) : (71.2f * i)),
                    isBoss ? -6f : -14.93f, 0);
                float scaleTimes = isBoss ? 1.315f : 1f;
                mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot.transform.localScale = new Vector3(scaleTimes, scaleTimes, 1f);
                mNonPersistenLogicMember.mGuaiWuItemUI[i].Refresh(mNonPersistenLogicMember.mGuaiWuItemInfo[i]);
                PridaTec.CommonUtils.VisableByRot(mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot, true);
            }
            for (int i = mNonPersistenLogicMember.mGuaiWuItemInfo.Count; i < mNonPersistenLogicMember.mGuaiWuItemUI.Count; ++i)
            {
                PridaTec.CommonUtils.VisableByRot(mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot, false);
            }

            // Hides every task marker first, then shows it only for a monster whose mID equals
            // mTargetDesc of an unfinished task while the player has a union. The config key is
            // id*10+roomtype, so id 3 with roomtype 2 looks up 32.
            for (int i = 0; i < mNonPersistenLogicMember.mGuaiWuItemUI.Count; i++)
            {
                mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot.transform.FindChild("Label").gameObject.SetActive(false);
            }
            for (int i = 0; i < mNonPersistenLogicMember.mGuaiWuItemUI.Count; i++)
            {
                for (int j = 0; j < mPersistenLogicMember.mTask.tasklist.Count; j++)
                {
                    if (Singleton<UnionTaskContentCfgMgr>.GetSingleton().mUnionTaskContentCfgMgr[mPersistenLogicMember.mTask.tasklist[j].id * 10 + mPersistenLogicMember.mTask.tasklist[j].roomtype].mTargetDesc == mNonPersistenLogicMember.mGuaiWuItemInfo[i].mID&&PlayState.mainPlayer.Attribute.mHaveUnion)
                    {
                        mNonPersistenLogicMember.mGuaiWuItemUI[i].mRoot.transform.FindChild("Label").gameObject.SetActive(true);
                    }
                }
            }

        }

        /// <summary>
        /// Back handler registered with TopUI, and it ignores clicks once the screen is closed.
        /// </summary>
        private void ClickClose(GameObject obj)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            Close();
        }
        /// <summary>
        /// Does nothing unless open. Hidden UIs are restored and events are unregistered before the
        /// state is destroyed, so no handler runs on a nulled NonPersistenLogicMember. The back
        /// event and the UnionChangJingUI change are undone after the state is set to close.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;

                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionChangJingUI>().huifu();
                ClosePost();
            }
        }
        /// <summary>
        /// Handles room, search, formation and task events. It returns false for every event.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                // Replaces the room data with the reply's rooms and page, then rebuilds the list.
                // It does nothing unless the screen is open.
                case EEventName.EN_UPDATE_YWFANGJIAN:
                    {
                        if (mState == UIModulesState.open)
                        {
                            NetProto.MsgOutDoorInfo outdoor = (evt.GetParam("info") as NetProto.MsgOutDoorInfo);
                            mNonPersistenLogicMember.FangJian.Clear();
                            mNonPersistenLogicMember.FJbianhao.Clear();
                            mNonPersistenLogicMember.FJpage = outdoor.page;
                            for (int i = 0; i < outdoor.room.Count; i++)
                            {
                                mNonPersistenLogicMember.FangJian.Add(outdoor.room[i]);
                                mNonPersistenLogicMember.FJbianhao.Add(outdoor.room[i].roomid);
                            }
                            mNonPersistenLogicMember.FJCount = mNonPersistenLogicMember.FangJian.Count;
                            RefresFJList();
                        }
                    }
                    break;
                // Search reply. A non-empty result clears all room state and shows only the
                // returned rooms. An empty result leaves the current list unchanged and shows
                // prompt 100884.
                case EEventName.EN_UPDATE_YWSEARCH:
                    {
                        if (mState == UIModulesState.open)
                        {
                            NetProto.MsgOutDoorInfo outdoor = (evt.GetParam("info") as NetProto.MsgOutDoorInfo);
                            if (outdoor.room.Count != 0)
                            {
                                mNonPersistenLogicMember.FangJian.Clear();
                                mNonPersistenLogicMember.FJbianhao.Clear();
                                mNonPersistenLogicMember.FJCount = 0;
                                mNonPersistenLogicMember.FJmItems.Clear();
                                mNonPersistenLogicMember.mItemRealIndex.Clear();
                                mNonPersistenLogicMember.myGameObject.Clear();
                                mNonPersistenLogicMember.FJpage = 0;
                                for (int i = 0; i < outdoor.room.Count; i++)
                                {
                                    mNonPersistenLogicMember.FangJian.Add(outdoor.room[i]);
                                    mNonPersistenLogicMember.FJbianhao.Add(outdoor.room[i].roomid);
                                }
                                mNonPersistenLogicMember.FJCount = mNonPersistenLogicMember.FangJian.Count;
                                RefresFJList();
                            }
                            else
                            {
                                Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                                evt1.AddParam("MSG", StrTable.getStr(100884U, "Code.txt"));
                                Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                            }
                        }
                    }
                    break;
                // Refreshes the formation copy and the model only when the outdoor formation now
                // has a warrior.
                case EEventName.EN_UI_BuZhen_Close:
                    {
                        if (PlayState.mainPlayer.GetFirstWuJingIndex(NetProto.eFormationType.FORMATION_TYPE_OUTDOOR) != 0)
                        {
                            mNonPersistenLogicMember.mCurEmBattle = new EmBattleInfo(PlayState.mainPlayer.mCompleteMember.EmBattles[(int)NetProto.eFormationType.FORMATION_TYPE_OUTDOOR]);
                            RefreshWuJiang();
                        }
                        break;
                    }
                // Rebuilds the persistent task list from the reply. Each task gets its maximum
                // count, source and target from config key id*10+roomtype, and only tasks with
                // count below that maximum are kept. The dictionary indexer throws if a key is
                // missing.
                case EEventName.EN_UPDATE_UNIONTASK:
                    {
                        mPersistenLogicMember.mTask.tasklist.Clear();
                        NetProto.CMsgUnionTaskList data = evt.GetParam("info") as NetProto.CMsgUnionTaskList;
                        mNonPersistenLogicMember.mTaskProperty = Singleton<UnionTaskContentCfgMgr>.GetSingleton().mUnionTaskContentCfgMgr;
                        for (int i = 0; i < data.tasklist.Count; i++)
                        {
                            data.tasklist[i].maxcount = mNonPersistenLogicMember.mTaskProperty[data.tasklist[i].id * 10 + data.tasklist[i].roomtype].mNecessaryCount;
                            data.tasklist[i].sourceName.Add(mNonPersistenLogicMember.mTaskProperty[data.tasklist[i].id * 10 + data.tasklist[i].roomtype].mSourceID);
                            data.tasklist[i].targetName = mNonPersistenLogicMember.mTaskProperty[data.tasklist[i].id * 10 + data.tasklist[i].roomtype].mTargetID ;
                            if (data.tasklist[i].count < data.tasklist[i].maxcount)
                            { 
                                mPersistenLogicMember.mTask.tasklist.Add(data.tasklist[i]);
                            }
                        }
                        // Adds any missing entries again, using the same typeID check as Open.
                        foreach (YWChangJing y in mNonPersistenLogicMember.mXianShiChangJing.Values)
                        {
                            bool b = true;
                            for (int i = 0; i < mNonPersistenLogicMember.ChangJing.Count; i++)
                            {
                                if (y.typeID == mNonPersistenLogicMember.ChangJing[i].typeID)
                                {
                                    b = false;
                                }
                            }
                            if (b)
                            {
                                mNonPersistenLogicMember.ChangJing.Add(y);
                            }

                        }
                        // Entries whose typeID equals an unfinished task's roomtype get type
                        // RENWU.
                        for (int i = 0; i < mPersistenLogicMember.mTask.tasklist.Count; i++)
                        {
                            for (int j = 0; j < mNonPersistenLogicMember.ChangJing.Count; j++)
                            {
                                if (mNonPersistenLogicMember.ChangJing[j].typeID == mPersistenLogicMember.mTask.tasklist[i].roomtype)
                                {
                                    mNonPersistenLogicMember.ChangJing[j].type  = YWCJType.RENWU;
                                }
                                
                            }
                        }
                        // Resets the default to the first entry and rebuilds the list without a
                        // regionID, so only mRegionID can steer the selection here.
                        mNonPersistenLogicMember.ChangJingType = mNonPersistenLogicMember.ChangJing[0].typeID;
                        RefreshCJList(mNonPersistenLogicMember.ChangJing);
                    }
                    break;
            } 
            return false;
        }
        /// <summary>
        /// Ticks every entry row wrapper each frame. It is registered in Open and removed in Close.
        /// </summary>
        public override void Update(float deltaTime)
        {
            for (int i = 0; i < mNonPersistenLogicMember.mItems.Count; ++i)
            {
                mNonPersistenLogicMember.mItems[i].update();
            }
        }

        /// <summary>
        /// Paths are looked up relative to the UI root created in Open, apart from the prefab
        /// names.
        /// </summary>
        private string mUIName = "YWMainUI";
        private string mHeroDi = "Panel/HeroDi";
        private string mModel = "Model";
        private string mStar = "View/Star/{0}";
        private string mModelStar = "Panel/HeroDi/View/Star/Label";
        private string mPinZhi = "Panel/HeroDi/View/PinZhiValue";
        private string mDingWei = "Panel/HeroDi/View/DingWeiValue";
        private string mName = "Panel/HeroDi/View/Name";
        private string mCJMiaoShu = "CJMS/Miaoshu";
        private string mGuaiWuItem = "LeiRong/ZhenRong";
        private string mQuXiaoBtn = "ChaZhaoLabel/QuXiao";
        private string mChaZhaoBtn = "ChaZhao";
        private string mChaZhaoValue = "ChaZhaoLabel/Name";
        private string mQieHuanWJBtn = "Panel/HeroDi/View/QieHuan";
        private string mEnterBtn = "Enter";

        private string mContentRoot = "ScrollViewList/Wrap";
        private string mXuanZhong = "ScrollViewList/XuanZhong";
        private string mYWCJItem = "YWCJListItem";
        private string mScrollview = "ScrollViewList1";
        private string mWrapName = "ScrollViewList1/Wrap";
        private string mYWFJItem = "YWFJListItem";
        private string mBaoDian = "Panel/BaoDian";
        
        /// <summary>
        /// Record built by GoodsZhuiZong for each entry. LimitDengji holds the inclusive min and
        /// max level, GoodsName holds reward item IDs, and gkID holds the region.
        /// </summary>
        public class YWChangJingZhuiZong
        {
            public int ID;
            public string Name;
            public List<int> LimitDengji = new List<int>();
            public List<string> GoodsName = new List<string>();
            public int gkID;
        }

        /// <summary>
        /// Appends to inValidDes and gkID in step, one pair per entry whose rewards contain
        /// oriName. The first pass adds "" for matches within the player's level range. The second
        /// pass adds every match with a level message, so a match within range contributes a pair
        /// in each pass.
        /// </summary>
        public void GoodsZhuiZong(string oriName, List<string> inValidDes, List<int> gkID)
        {
            
            Dictionary<int, YWChangJing> lPath = Singleton<YWChangJingMgr>.GetSingleton().YWChangJingDic;
            List<YWChangJingZhuiZong> lPath1 = new List<YWChangJingZhuiZong>();
            foreach (KeyValuePair<int, YWChangJing> y in lPath)
            {
                YWChangJingZhuiZong y1 = new YWChangJingZhuiZong();
                y1.ID = y.Value.typeID;
                y1.Name = y.Value.name;
                // LimitDengji has the form "min_max", so "10_30" gives [10, 30]. A value without
                // an underscore throws when index 1 is read.
                y1.LimitDengji.Add(int.Parse(y.Value.LimitDengji.Split('_')[0]));
                y1.LimitDengji.Add(int.Parse(y.Value.LimitDengji.Split('_')[1]));
                y1.gkID = int.Parse(y.Value.RegionID);
                // Object names from the region's _gk.xml are mapped to chanchuID values, and every
                // reward item ID from those tables is collected, duplicates included.
                List<string> listPath = LoadCfg(y.Value.RegionID);
                List<string> listPath1 = new List<string>();
                for (int i = 0; i < listPath.Count; i++)
                {
                    int ID = Singleton<YWRegionObjectMgr>.GetSingleton().GetByName(listPath[i]).chanchuID;
                    List<RewardLibrary.RewardInfo>[] info = Singleton<RewardLibrary>.GetSingleton().GetRewardInfo(ID);
                    for (int j = 0; j < info.Length; j++)
                    {
                        for (int j1 = 0; j1 < info[j].Count; j1++)
                        {
                            listPath1.Add(info[j][j1].mID);
                        }
                    }
                }
                
                y1.GoodsName = listPath1;
                lPath1.Add(y1);
            }

            for (int i = 0; i < lPath1.Count; i++)
            {
                for (int j = 0; j < lPath1[i].GoodsName.Count; j++)
                {
                    if (oriName == lPath1[i].GoodsName[j] && PlayState.mainPlayer.Attribute.mLevel >= lPath1[i].LimitDengji[0] && PlayState.mainPlayer.Attribute.mLevel <= lPath1[i].LimitDengji[1])
                    {
                        inValidDes.Add("");
                        gkID.Add(lPath1[i].gkID);
                    }
                }
            }
            for (int i = 0; i < lPath1.Count; i++)
            {
                for (int j = 0; j < lPath1[i].GoodsName.Count; j++)
                {
                    if (oriName == lPath1[i].GoodsName[j])
                    {
                        // Below the range, string 100885 is formatted with the minimum level.
                        // Above it, string 100886 is used, and within it the text is empty.
                        if (PlayState.mainPlayer.Attribute.mLevel < lPath1[i].LimitDengji[0])
                        {
                            inValidDes.Add(string.Format(StrTable.getStr(100885U, "Code.txt"), lPath1[i].LimitDengji[0]));
                        }
                        else if (PlayState.mainPlayer.Attribute.mLevel > lPath1[i].LimitDengji[1])
                        {
                            inValidDes.Add(StrTable.getStr(100886U, "Code.txt"));
                        }
                        else
                        {
                            inValidDes.Add("");
                        }
                        gkID.Add(lPath1[i].gkID);
                    }
                }
            }
            Debug.LogError(string.Format("物品：{0} 掉落配置为野外战场，但野外战场索引所有掉落物却找不到此物品。", oriName));
        }

        #region 关卡相关
        /// <summary>
        /// Collects the distinct Object name attributes under AreaList, area, Difficulty and
        /// BaoXiangExWave, in document order, from GameData/RegionLogic/{filename}_gk.xml. For
        /// region "12" that is 12_gk.xml. A missing file returns an empty list.
        /// </summary>
        public List<string> LoadCfg(string filename = "")
        {
            List<string> listPath = new List<string>();
            if (!ResourceManager.Exist(string.Format("GameData/RegionLogic/{0}_gk.xml", filename)))
            {
                return listPath;
            }
            using (System.IO.Stream stream = ResourceManager.Open(string.Format("GameData/RegionLogic/{0}_gk.xml", filename)))
            {
                using (System.IO.StreamReader sr = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8))
                {
                    XmlDocument doc = new XmlDocument();
                    XmlReaderSettings settings = new XmlReaderSettings();
                    // Comment nodes would fail the XmlElement casts in the foreach loops below, so
                    // they are skipped while reading.
                    settings.IgnoreComments = true;
                    XmlReader reader = XmlReader.Create(sr, settings);
                    doc.Load(reader);
                    foreach (XmlElement root in doc.DocumentElement)
                    {
                        if ("AreaList" == root.Name)
                        {
                            foreach (XmlElement area in root)//AreaList
                            {
                                foreach (XmlElement difficulty in area)
                                {
                                    if ("Difficulty" == difficulty.Name)
                                    {
                                        foreach (XmlElement diffitem in difficulty)
                                        {
                                            if (diffitem.LocalName == "BaoXiangExWave")
                                            {
                                                foreach (XmlElement end in diffitem)
                                                {
                                                    if (end.LocalName == "Object")
                                                    {
                                                        string path = "";
                                                        Region.GetGetAttribute(end, "name", ref path);
                                                        bool B = true;
                                                        // A linear scan keeps each name once, so every
                                                        // BaoXiangExWave repeat of an object is dropped.
                                                        for (int i = 0; i < listPath.Count; i++)
                                                        {
                                                            if (path == listPath[i])
                                                            {
                                                                B = false;
                                                            }
                                                        }
                                                        if (B)
                                                            listPath.Add(path);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    reader.Close();
                    sr.Close();
                }
            }
            return listPath;
        }
        #endregion
    }
}
