/*
 * Runs the union rune-help panel: one scrolling list of union members asking for help and one of
 * help-log lines. Open builds the panel, registers for three events and asks the server for the
 * helper list. The list reply is matched against the local union member info to build RequsetList,
 * and both lists are rebuilt. Clicking an entry's speed-up button sends a speed-up request with a
 * randomized time. The result event updates the remaining-help label, posts a prompt, prepends a
 * log line and drops that entry. The static CanHuZhuPeopleCount outlives the panel and feeds the
 * red-point check.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using NetProto;
using ProtoBuf;
using ResourceControl;


namespace PridaTec
{                     
   
    /// <summary>
    /// One row of the help list, copied from a matching union member entry when the helper-list
    /// reply arrives.
    /// </summary>
    public class huzhu
    {
        public int guid;
        public string name;
        public int level;
        /// <summary>
        /// Cast to uint and passed to Player.GetHeadImg to pick the row's head icon.
        /// </summary>
        public int resid;
        /// <summary>
        /// Shown after string 101094 on the row.
        /// </summary>
        public int zhanli;
    } 


    public class UnionHuZhu:BaseUI
    {
        /// <summary>
        /// State that exists only while the panel is open: created in Open and set to null in
        /// Close, so a later Open starts with empty lists.
        /// </summary>
        public class NonPersistenLogicMember
        {
            public List<string> mRiZhi;
            /// <summary>
            /// Player ids from the server reply, in reply order; RequsetList is built from these.
            /// </summary>
            public List<int> mHuZhu;
            public List<UnionShenHeItem> mItems = new List<UnionShenHeItem>(); 
            public List<huzhu> RequsetList = new List<huzhu>();
            /// <summary>
            /// Maps each recycled row GameObject to the entry it currently shows, so JiaSuOnClick
            /// can find the entry from the clicked button's parent.
            /// </summary>
            public Dictionary<UnityEngine.GameObject, huzhu> mItemHuZhuRealIndex = new Dictionary<UnityEngine.GameObject, huzhu>();
            /// <summary>
            /// Clears only the row-to-entry map; the lists go away when Close drops this object.
            /// </summary>
            public void Destory()
            {
                mItemHuZhuRealIndex.Clear();
            }


        }

        /// <summary>
        /// Number of ids in the last helper-list reply, lowered by one for each successful help;
        /// static, so IsShowRedPointFWHZ can read it while the panel is closed.
        /// </summary>
        public static int CanHuZhuPeopleCount = 0;
        private string mUIName = "GongHuiHuZhu";
        private string mHuZhuItem = "GongHuiHuZhuItemHuZhu";
        private string mRiZhiItem = "GongHuiHuZhuItemRiZhi";


     

        /// <summary>
        /// Child paths below the panel root, looked up through mUI2DBase.GetTransform.
        /// </summary>
        private string mCanHelp = "Back/Give/Count";
        private string mHadGet = "Back/Get/Count";
        private string mHuZhuContentRoot = "Back/ScrollViewHuZhu/Wrap";
        private string mRiZhiContentRoot = "Back/ScrollViewRiZhi/Wrap";
        private string mKillEvent = "KillEvent";
        private string mClose = "Back/Close";
        public NonPersistenLogicMember mNonPersistenLogicMember = null;

        private Dictionary<GameObject, int> RequstDic = new Dictionary<GameObject, int>();

        private EventReceiver mEventReceiver;

        private UIWrapContent Wrap;
        private UILabel CanHelp;
        private UILabel HadGet;
        #region EventReceiver
        /// <summary>
        /// Called from Open only; UnRegistNonPersistenEvent in Close removes the same three events.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.UNION_FWHUZHULIST);
            mEventReceiver.RegisterEvent(EEventName.EN_UPDATE_FUWEN);
            mEventReceiver.RegisterEvent(EEventName.UNION_FWHUZHBIEREN);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.UNION_FWHUZHULIST);
            mEventReceiver.UnregisterEvent(EEventName.EN_UPDATE_FUWEN);
            mEventReceiver.UnregisterEvent(EEventName.UNION_FWHUZHBIEREN);
        }
        #endregion


        /// <summary>
        /// Creates the receiver that routes events to OnEvent; it receives nothing until Open
        /// registers the events.
        /// </summary>
        public override void Init( )
        {
           
            mEventReceiver = new EventReceiver(OnEvent);
            
            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistUpdate();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }


        public void OnClose( GameObject go )
        {
            Close();
        }

        /// <summary>
        /// Runs only when open, so a second Close or a Close before Open does nothing.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                UnRegistUpdate();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Returns true for any event while not open; every handled or unknown event while open
        /// returns false.
        /// </summary>
        private bool OnEvent( Event evt )
        {
            
            if (mState != UIModulesState.open)
            {
                return true;
            }

            EEventName evtName = evt.GetName();
            switch (evtName)
            {
                case EEventName.UNION_FWHUZHULIST:
                    {
                        // HelpLog becomes the log list and playersid the list of players asking
                        // for help.
                        NetProto.MsgBeHelperList data = evt.GetParam("info") as NetProto.MsgBeHelperList;
                        mNonPersistenLogicMember.mRiZhi = data.HelpLog;
                        mNonPersistenLogicMember.mHuZhu = data.playersid;
                        UnionHuZhu.CanHuZhuPeopleCount = data.playersid.Count;
                        // Each requesting id is checked against every union member; a match adds
                        // one entry, and an id with no matching member adds nothing, so
                        // RequsetList follows the reply order minus unknown ids.
                        for (int i = 0; i < mNonPersistenLogicMember.mHuZhu.Count; i++)
                        {
                            for (int j = 0; j < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; j++)
                            {
                                if (mNonPersistenLogicMember.mHuZhu[i] == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].Guid)
                                {
                                    huzhu huzhu = new huzhu();
                                    huzhu.guid = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].Guid;
                                    huzhu.level = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].Level;
                                    huzhu.name = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].Name;
                                    huzhu.resid = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].ResId;
                                    huzhu.zhanli = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[j].Fight_power;
                                    mNonPersistenLogicMember.RequsetList.Add(huzhu); 
                                }
                            }
                           
                        }

                        ShowRiZhiItem();

                        ShowHuZhuItem();
                    } break;
                // Result of a speed-up request sent from JiaSuOnClick; optRet 1 is handled as
                // success.
                case EEventName.UNION_FWHUZHBIEREN:
                    {
                        MsgFuWenPowSpeedUp data = evt.GetParam("info") as MsgFuWenPowSpeedUp;
                        if (data.optRet == 1)    
                        {

                            
                            UnionHuZhu.CanHuZhuPeopleCount--;
                            // Remaining helps = GetParam()[2] minus FWHelpCount, read again at
                            // this point; for example a limit of "5" with 2 helps used shows 3.
                            CanHelp.text = (int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[2]) - PlayState.mainPlayer.Attribute.FWHelpCount).ToString();
                            // Default name used when the helped player id is not in the union
                            // member info.
                            string name = StrTable.getStr(101088);
                            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
                            {
                                if (data.playerid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid)
                                {
                                    name = PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Name;
                                }
                            }
                            Event evtshortp = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);

                            // Above 60 seconds the time is split into minutes and seconds, e.g.
                            // 125 gives 125 / 60 = 2 and 125 % 60 = 5; otherwise the raw seconds
                            // are shown.
                            if (data.ReduceTime > 60)
                            {
                                evtshortp.AddParam("MSG", string.Format(StrTable.getStr(101089), name, data.ReduceTime / 60, data.ReduceTime % 60));
                            }
                            else
                            {
                                evtshortp.AddParam("MSG", string.Format(StrTable.getStr(101090), name, data.ReduceTime));
                            }
                            

                            Singleton<EventManager>.GetSingleton().PostEvent(evtshortp);


                            string str = "";
                            if(data.ReduceTime > 60)
                            {
                                str = string.Format(StrTable.getStr(101091), PlayState.mainPlayer.Attribute.mName, name, data.ReduceTime / 60, data.ReduceTime % 60);
                            }
                            else
                            {
                                str = string.Format(StrTable.getStr(101092), PlayState.mainPlayer.Attribute.mName, name, data.ReduceTime);
                            }
                            // Inserted at index 0 so the new line maps to realIndex 0 in
                            // WrapCallBack, the top of the log list.
                            mNonPersistenLogicMember.mRiZhi.Insert(0, str);
                           
                            ShowRiZhiItem();
                            
                        }
                        else
                        {
                            Event evt1 = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                            evt1.AddParam("MSG", StrTable.getStr(101093));
                            Singleton<EventManager>.GetSingleton().PostEvent(evt1);
                        }
                        // Runs on both success and failure, so the entry for data.playerid leaves
                        // the list whatever the result.
                        for (int j = 0; j < mNonPersistenLogicMember.RequsetList.Count; j++)
                        {
                            if (data.playerid == mNonPersistenLogicMember.RequsetList[j].guid)
                            {
                                mNonPersistenLogicMember.RequsetList.Remove(mNonPersistenLogicMember.RequsetList[j]); 
                            }
                        }

                        ShowHuZhuItem();

                      


                    } break;

                // Registered in Open but handled with no action.
                case EEventName.EN_UPDATE_FUWEN:
                    break;

                default:
                    return false;

            }
            return false;

        }

        #region Update
        public override void Update(float deltaTime)
        {
        }
        #endregion

        #region 红点显示判断
        /// <summary>
        /// True only when opening condition 10 is reached, at least one player is waiting for help
        /// and FWHelpCount is below the limit in GetParam()[2].
        /// </summary>
        public static bool IsShowRedPointFWHZ()
        {
            // 是否达到条件
            if (false == CommonUtils.ReachCondition(Singleton<OpeningConditionProperty>.GetSingleton().GetOpeningConditionById(10)))
            {
                return false;
            }

            if(UnionHuZhu.CanHuZhuPeopleCount > 0 && PlayState.mainPlayer.Attribute.FWHelpCount < int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[2]))
            {
                return true;
            }
            

            return false;

        }
        #endregion

        /// <summary>
        /// Does nothing when already open; otherwise each Open creates fresh state and a new 2D UI.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);
            // Set before the events are registered and the list is requested, since OnEvent and
            // the wrap callbacks ignore everything while the state is not open.
            mState = UIModulesState.open;
            RegistNonPersistenEvent();
            mUI2DBase.Show("");

            // The reply arrives as UNION_FWHUZHULIST and fills both lists in OnEvent.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgrequestUnionBeHelperList,null,ENetSession.ENS_C2S);

            CanHelp = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mCanHelp).GetComponent<UILabel>();
            HadGet = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHadGet).GetComponent<UILabel>();

            CanHelp.text = (int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[2]) - PlayState.mainPlayer.Attribute.FWHelpCount).ToString();
            HadGet.text = PlayState.mainPlayer.Attribute.FWHlepedCount.ToString();

            // KillEvent and Close are both bound to back, so either one closes the panel.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mKillEvent).gameObject, 0, new UIEventListener.VoidDelegate[] { back });
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject, 4, new UIEventListener.VoidDelegate[] { back });

        }

        /// <summary>
        /// Row fill callback for the log list. ShowRiZhiItem sets the index range to -(Count-1)..0,
        /// so -realIndex is the list position: with 20 lines, realIndex -19 shows mRiZhi[19].
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)//日志
        {
            if (mState != UIModulesState.open)         // 没有open
                return;
            // Keeps rows past the end of the list from indexing out of range; those rows keep
            // their old text.
            if ((-realIndex) < mNonPersistenLogicMember.mRiZhi.Count)
            {
                go.transform.FindChild("Label").GetComponent<UILabel>().text = mNonPersistenLogicMember.mRiZhi[-realIndex];
            }

        }

        /// <summary>
        /// Row fill callback for the help list; uses the same negative index mapping as
        /// WrapCallBack and also records which entry this recycled row now shows.
        /// </summary>
        private void WrapCallBack1(GameObject go, int wrapIndex, int realIndex)//求助
        {
            if (mState != UIModulesState.open)
                return;
            if ((-realIndex) < mNonPersistenLogicMember.RequsetList.Count)
            {
                mNonPersistenLogicMember.mItemHuZhuRealIndex[go] = mNonPersistenLogicMember.RequsetList[-realIndex];
                go.transform.FindChild("TouXiang/Level").GetComponent<UILabel>().text = mNonPersistenLogicMember.RequsetList[-realIndex].level.ToString();
                go.transform.FindChild("TouXiang/Name").GetComponent<UILabel>().text = mNonPersistenLogicMember.RequsetList[-realIndex].name;
                go.transform.FindChild("TouXiang/ZhanLi").GetComponent<UILabel>().text = StrTable.getStr(101094) + mNonPersistenLogicMember.RequsetList[-realIndex].zhanli.ToString();
                PlayerHeadImg headimg = Player.GetHeadImg((uint)mNonPersistenLogicMember.RequsetList[-realIndex].resid);
                CommonUtils.SetIcon(go.transform.FindChild("TouXiang/Icon").GetComponent<UISprite>(), headimg.headImgAltas, headimg.headImg);
            }

        }
        private void back(GameObject obj)
        {
            Close();
        }

        /// <summary>
        /// Rebuilds the log list from mRiZhi: removes old rows, sets the index range and creates at
        /// most 15 rows, which the wrap content reuses as the view scrolls.
        /// </summary>
        private void ShowRiZhiItem()    // 日志
        {
            var UnionContent = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRiZhiContentRoot);
            // DestroyImmediate lowers childCount at once; with Destroy the count would not change
            // until the frame ends and this loop would never exit.
            for (; UnionContent.childCount > 0; )
            {
                GameObject.DestroyImmediate(UnionContent.GetChild(0).gameObject);
            }
            UIWrapContent UnionWrapContent = UnionContent.gameObject.GetComponent<UIWrapContent>();
            // With Count 20 this gives minIndex -19 and maxIndex 0, i.e. one index per log line.
            UnionWrapContent.minIndex = -mNonPersistenLogicMember.mRiZhi.Count + 1;
            UnionWrapContent.maxIndex = 0;
            UnionWrapContent.onInitializeItem = this.WrapCallBack;
            var itemTemple = ResourceManager.LoadPrefabCareLocal(mRiZhiItem);
            int i = mNonPersistenLogicMember.mRiZhi.Count > 15 ? 15 : mNonPersistenLogicMember.mRiZhi.Count;
            for (int j = 0; j < i; j++)
            {
                var newItem = GameObject.Instantiate<UnityEngine.GameObject>(itemTemple);
                // Rows are named "1".."N" so SortAlphabetically puts them in creation order.
                newItem.name = (j + 1).ToString();
                CommonUtils.AddChild(UnionContent.gameObject, newItem);
            }
            UnionWrapContent.SortAlphabetically();
            // Invoke with delay 0 schedules another sort on a later frame, after the immediate one
            // above.
            UnionWrapContent.Invoke("SortAlphabetically", 0);
            UnionContent.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();

            // A single row is moved back to the origin.
            if (i == 1)
            {
                UnionContent.FindChild("1").transform.localPosition = new Vector3(0, 0, 0);
            }

        }

        /// <summary>
        /// Same rebuild as ShowRiZhiItem for RequsetList, with at most 7 rows and a click handler
        /// on each row's JiaSu button.
        /// </summary>
        private void ShowHuZhuItem()    // 求助帮助
        {
            var UnionContent = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mHuZhuContentRoot);
            for (; UnionContent.childCount > 0; )
            {
                GameObject.DestroyImmediate(UnionContent.GetChild(0).gameObject);
            }
            UIWrapContent UnionWrapContent = UnionContent.gameObject.GetComponent<UIWrapContent>();
            UnionWrapContent.minIndex = -mNonPersistenLogicMember.RequsetList.Count + 1;
            UnionWrapContent.maxIndex = 0;
            UnionWrapContent.onInitializeItem = this.WrapCallBack1;
            var itemTemple = ResourceManager.LoadPrefabCareLocal(mHuZhuItem);
            int i = mNonPersistenLogicMember.RequsetList.Count > 7 ? 7 : mNonPersistenLogicMember.RequsetList.Count;
            for (int j = 0; j < i; j++)
            {
                var newItem = GameObject.Instantiate<UnityEngine.GameObject>(itemTemple);
                newItem.name = (j + 1).ToString();
                CommonUtils.AddChild(UnionContent.gameObject, newItem);

                // The handler is set on the JiaSu child, so in JiaSuOnClick the row is the clicked
                // object's parent.
                UIEventListener.Get(mUI2DBase.GetTransform(newItem.transform, "JiaSu").gameObject).onClick = this.JiaSuOnClick;
            }
            UnionWrapContent.SortAlphabetically();
            UnionWrapContent.Invoke("SortAlphabetically", 0);
            UnionContent.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();

            if (i == 1)
            {
                UnionContent.FindChild("1").transform.localPosition = new Vector3(0, 0, 0);
            }
        }



        /// <summary>
        /// Sends a speed-up for the clicked row's player if that player is still in the union
        /// member info and helps remain; otherwise shows a prompt.
        /// </summary>
        private void JiaSuOnClick(GameObject obj)
        {

            if (mState != UIModulesState.open)
                return;
            // Throws KeyNotFoundException if WrapCallBack1 has never filled this row.
            huzhu mitem = mNonPersistenLogicMember.mItemHuZhuRealIndex[ obj.transform.parent.gameObject];

            int n = int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[5]);
            // Integer Random.Range excludes the upper bound, so with n = 10 the offset is -10..9.
            int ra = UnityEngine.Random.Range(-n, n);

            bool tagbool = false;
            // Sets tagbool if the requester's guid is among the current union members.
            for (int i = 0; i < PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo.Count; i++)
            {
                if (mitem.guid == PlayState.mainPlayer.mCompleteMember.mUnionDetailInfo.MemberInfo[i].Guid)
                {
                    tagbool = true;
                }
            }


            if (tagbool)   // 帮助概率加速
            {
                if (int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[2]) - PlayState.mainPlayer.Attribute.FWHelpCount > 0)
                {
                    MsgFuWenPowSpeedUp msg = new MsgFuWenPowSpeedUp();
                    msg.playerid = mitem.guid;
                    // Base time from GetParam()[4] plus the random offset, e.g. 30 + (-4) = 26.
                    msg.ReduceTime =  int.Parse(Singleton<FuwenParamMgr>.GetSingleton().GetParam()[4]) + ra;
                    msg.fwhelpcount = 1;
                    Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CCMsgrequestFuWenPowSpeedUp, msg);
                }
                else
                {
                    Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                    evt.AddParam("MSG", StrTable.getStr(101095));
                    Singleton<EventManager>.GetSingleton().PostEvent(evt);
                }
            }
            else
            {
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(101096));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                for (int j = 0; j < mNonPersistenLogicMember.RequsetList.Count; j++)
                {
                    if (mitem.guid  == mNonPersistenLogicMember.RequsetList[j].guid )
                    {
                        mNonPersistenLogicMember.RequsetList.Remove(mNonPersistenLogicMember.RequsetList[j]); 
                    }
                }

                ShowHuZhuItem();
            }

        }



        /// <summary>
        /// Sends a union recruit request with no payload.
        /// </summary>
        private void Zhaomu(GameObject obj)
        {
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_CSMsgUnionRecruitMember, null);
        }


    }
}
