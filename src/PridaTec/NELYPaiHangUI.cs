/*
 * Runs a leaderboard screen for three daily activities: Open builds the 2D UI and wires two toggle
 * groups, one for the activity and one for the difficulty. Whenever either group changes and both
 * choices are set, it sends a rank-list request to the server. When the rank-list event arrives,
 * OnEvent redraws the list. Per-session state lives in a NonPersistenLogicMember that Open creates
 * and Close drops, so selections and click counters start fresh each time. Rows come from a pool
 * of at most six NELYRankListItem objects recycled by an NGUI UIWrapContent, which calls
 * WrapCallBack to bind each visible row to an entry of wanglu. Init must run before Open, because
 * Open registers events on the receiver that Init creates.
 */
#region using

using NetProto;
using ResourceControl;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

#endregion using

namespace PridaTec
{
    #region class

    public class NELYPaiHangUI : BaseUI
    {




        #region type define
        /// <summary>
        /// State for one open session; every Open replaces it with a fresh instance, so the chosen
        /// type and difficulty, the click counters and the row pool never carry over between
        /// openings.
        /// </summary>
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Activity picked in the first toggle group; a request goes out only once both this
            /// and nandu differ from their NULL values.
            /// </summary>
            public DailyActivityType type;
            /// <summary>
            /// Difficulty picked in the second toggle group; combined with type in every rank-list
            /// request.
            /// </summary>
            public DailyActivityLevel nandu;
            /// <summary>
            /// Label for the viewer's own rank, looked up once in Open after the UI is shown.
            /// </summary>
            public UILabel MyRank;
            /// <summary>
            /// Receives the rank_list of every rank-list event in OnEvent, whichever activity or
            /// difficulty the data belongs to.
            /// </summary>
            public MsgRankList WanFa1JianDan;
            public MsgRankList WanFa2JianDan;

            public MsgRankList WanFa2KunNan;

            public MsgRankList WanFa2EMeng;
            /// <summary>
            /// Activity of the list now on screen, kept so WrapCallBack formats recycled rows the
            /// same way Refresh did.
            /// </summary>
            public DailyActivityType chuanditype;
            /// <summary>
            /// Row pool of at most six entries; WrapCallBack indexes it by a row GameObject's
            /// numeric name minus one.
            /// </summary>
            public List<NELYRankListItem> mItems = new List<NELYRankListItem>();
            public Dictionary<DailyActivityType, MsgRankList> mRanklist = new Dictionary<DailyActivityType, MsgRankList>();
            public List<MsgDailyActPrzieState> WanFa1JianDanJiDuanPrize = new List<MsgDailyActPrzieState>();
            public MsgDailyActPrzieState WanFa1JianDanPoPrize = new MsgDailyActPrzieState();
            /// <summary>
            /// Counts activations in the activity group; the click sound plays from the second
            /// activation on, so the first selection in a session is silent.
            /// </summary>
            public int count;
            /// <summary>
            /// Same counter for the difficulty group.
            /// </summary>
            public int count1;
            public void Destory()
            {

            }
        }

        private class PersistenLogicMember
        {

        }

        #endregion

        #region variant

        private string mUIName = "NELYRankListMainUI";
        /// <summary>
        /// Paths are relative to the created UI root; a toggle handler compares the active toggle's
        /// GameObject name against these strings by substring, so each toggle's name must appear in
        /// its own path.
        /// </summary>
        private string mWanFa1 = "ScrollViewBack/ScrollView/Table/Wanfa1Rank";
        private string mWanFa2 = "ScrollViewBack/ScrollView/Table/Wanfa2Rank";
        private string mWanFa3 = "ScrollViewBack/ScrollView/Table/Wanfa3Rank";
        private string mWanFa1tishi = "ScrollViewBack/ScrollView/Table/Wanfa1Rank/TiShi";
        private string mWanFa2tishi = "ScrollViewBack/ScrollView/Table/Wanfa2Rank/TiShi";
        private string mWanFa3tishi = "ScrollViewBack/ScrollView/Table/Wanfa3Rank/TiShi";
        /// <summary>
        /// The five difficulty toggles, matched the same way by ToggleRankListChange1.
        /// </summary>
        private string mJianDanRank = "RankListRoot/JianDanSelect";
        private string mKunNanRank = "RankListRoot/KunNanSelect";
        private string mEMengRank = "RankListRoot/EMengSelect";
        private string mGaoZhong = "RankListRoot/GaoZhongSelect";
        private string mDaXue = "RankListRoot/DaXueSelect";
        private string mJianDanRanktishi = "RankListRoot/JianDanSelect/TiShi";
        private string mKunNanRanktishi = "RankListRoot/KunNanSelect/TiShi";
        private string mEMengRanktishi = "RankListRoot/EMengSelect/Tishi";
        private string mRankListRoot = "RankListRoot";
        /// <summary>
        /// Object carrying the UIWrapContent; its parent carries the UIScrollView that Refresh
        /// resets.
        /// </summary>
        private string mContentRoot = "RankListRoot/ScrollView/Wrap";

        private string mMyRank = "RankListRoot/MyRank";

        private string mRankListItem = "NELYRankListItem";
        private string mJiLuJiang = "RankListRoot/JiLuJiang";
        private string mJiLuJiangPing = "RankListRoot/JiLuJiang/JiangPing";
        private string mJiLJiangBtn = "RankListRoot/JiLuJiang/LingQu";

        public AnyItemUI[] JiLuJiangItem;

        /// <summary>
        /// Placeholder made visible when a received list has no entries.
        /// </summary>
        private string mNoPeople = "NoPeoPle";
        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        private EventReceiver mEventReceiver;
        /// <summary>
        /// Entries of the list on screen; WrapCallBack reads it by the negated wrap index.
        /// </summary>
        private List<MsgRankItem> wanglu = new List<MsgRankItem>();
        #endregion variant

        #region override

        #region event process

        /// <summary>
        /// Events needed only while the screen is open; Close unregisters them, so OnEvent never
        /// runs after the session state is dropped.
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_NIER_UPDATERANKLIST);
            mEventReceiver.RegisterEvent(EEventName.EN_NIER_UPDATEACTPRIZE);

        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_NIER_UPDATERANKLIST);
            mEventReceiver.UnregisterEvent(EEventName.EN_NIER_UPDATEACTPRIZE);
        }

        private void RegistPersistenEvent()
        {
        }

        private void UnRegistPersistenEvent()
        {
        }

        #endregion event process

        /// <summary>
        /// Creates the event receiver that routes events into OnEvent; Open depends on it, so Init
        /// has to come first.
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// After this the receiver is null, so Open would throw when registering events until Init
        /// runs again.
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        /// <summary>
        /// Builds the UI, wires the toggles, opens the top bar and registers events; a second call
        /// while already open does nothing.
        /// </summary>
        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }

            // Session state is created before any toggle is wired or the UI is shown, so handlers
            // that fire during Show already have state to write to.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1000, UI2DBase.IntractiveWhitSceneType.Default);
            // Hides every other 2D UI except this one; Close undoes it with RestoreHideAll.
            Singleton<UIManager>.GetSingleton().HideAll(new UI2DBase[] { mUI2DBase });
            // The three activity toggles share ToggleRankListChange, and the five difficulty
            // toggles below share ToggleRankListChange1.
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa1).onChange.Add(new EventDelegate(ToggleRankListChange));
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa2).onChange.Add(new EventDelegate(ToggleRankListChange));
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mWanFa3).onChange.Add(new EventDelegate(ToggleRankListChange));
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mJianDanRank).onChange.Add(new EventDelegate(ToggleRankListChange1));
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mKunNanRank).onChange.Add(new EventDelegate(ToggleRankListChange1));
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mEMengRank).onChange.Add(new EventDelegate(ToggleRankListChange1));
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mGaoZhong).onChange.Add(new EventDelegate(ToggleRankListChange1));
            mUI2DBase.GetComponent<UIToggle>(mUI2DBase.GameObject.transform, mDaXue).onChange.Add(new EventDelegate(ToggleRankListChange1));

            mUI2DBase.Show("");

            mState = UIModulesState.open;
            mNonPersistenLogicMember.MyRank = mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMyRank);


            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().Open();
            // The top bar's back button routes to OnClickClose and therefore to Close.
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().RegisterBackEvent(OnClickClose, StrTable.getStr(100766), new List<PublicEnum.MoneyType> { PublicEnum.MoneyType.MT_BlueDiamond, PublicEnum.MoneyType.MT_RedDiamond, PublicEnum.MoneyType.MT_NIERBi });
            RegistNonPersistenEvent();
            // Events are registered only after the session state, label and top bar exist, since
            // OnEvent uses them.
            OpenPost();
        }

        #endregion override

        #region function
        public void OpenRanListByType()
        {
            Open();
        }

        /// <summary>
        /// Handles a change in the activity group: it records the new activity and requests its
        /// rank list if a difficulty is already chosen.
        /// </summary>
        private void ToggleRankListChange()
        {

            // Toggle group 8 holds the activity toggles.
            UIToggle item = UIToggle.GetActiveToggle(8);
            // onChange also fires on the toggle being switched off; this keeps only the call
            // coming from the toggle that just became active.
            if (item == null || item.value == false || UIToggle.current != item)
            {
                return;
            }
            mNonPersistenLogicMember.count++;
            if (mNonPersistenLogicMember.count > 1)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001");
            }
            // Matching is by substring, tested in order; for example, a toggle named Wanfa1Rank
            // lies inside mWanFa1, so it takes this branch, and the first branch that matches
            // wins.
            if (mWanFa1.Contains(item.gameObject.name))//耐儿少考验
            {
                mNonPersistenLogicMember.type = DailyActivityType.E_DAT_PAOKU;
                // Without a difficulty, the type is only stored; the difficulty handler later
                // sends the request using it.
                if (mNonPersistenLogicMember.type != DailyActivityType.E_DAT_NULL && mNonPersistenLogicMember.nandu != DailyActivityLevel.E_DAL_NULL)
                {
                    MsgRequestDailyActRankLsit msg = new MsgRequestDailyActRankLsit();
                    msg.type = mNonPersistenLogicMember.type;
                    msg.Level = mNonPersistenLogicMember.nandu;
                    msg.Version = 0.0f;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestDailyActRankList, msg, ENetSession.ENS_C2S);
                }
            }
            else if (mWanFa2.Contains(item.gameObject.name))
            {//大状耐儿少考验
                mNonPersistenLogicMember.type = DailyActivityType.E_DAT_DAZHUANG;
                if (mNonPersistenLogicMember.type != DailyActivityType.E_DAT_NULL && mNonPersistenLogicMember.nandu != DailyActivityLevel.E_DAL_NULL)
                {
                    MsgRequestDailyActRankLsit msg = new MsgRequestDailyActRankLsit();
                    msg.type = mNonPersistenLogicMember.type;
                    msg.Level = mNonPersistenLogicMember.nandu;
                    msg.Version = 0.0f;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestDailyActRankList, msg, ENetSession.ENS_C2S);
                }
            }
            else if (mWanFa3.Contains(item.gameObject.name))
            {
                mNonPersistenLogicMember.type = DailyActivityType.E_DAT_ZHAOCHA;
                if (mNonPersistenLogicMember.type != DailyActivityType.E_DAT_NULL && mNonPersistenLogicMember.nandu != DailyActivityLevel.E_DAL_NULL)
                {
                    MsgRequestDailyActRankLsit msg = new MsgRequestDailyActRankLsit();
                    msg.type = mNonPersistenLogicMember.type;
                    msg.Level = mNonPersistenLogicMember.nandu;
                    msg.Version = 0.0f;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestDailyActRankList, msg, ENetSession.ENS_C2S);
                }
            }
        }

        /// <summary>
        /// Mirror of ToggleRankListChange for toggle group 9: it maps the five difficulty toggles
        /// to five levels and sends the same request with the current activity type.
        /// </summary>
        private void ToggleRankListChange1()
        {

            UIToggle item = UIToggle.GetActiveToggle(9);
            if (item == null || item.value == false || UIToggle.current != item)
            {
                return;
            }
            mNonPersistenLogicMember.count1++;
            if (mNonPersistenLogicMember.count1 > 1)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001");
            }
            if (mJianDanRank.Contains(item.gameObject.name))
            {
                mNonPersistenLogicMember.nandu = DailyActivityLevel.E_DAL_NOMRAL;
                if (mNonPersistenLogicMember.type != DailyActivityType.E_DAT_NULL && mNonPersistenLogicMember.nandu != DailyActivityLevel.E_DAL_NULL)
                {
                    MsgRequestDailyActRankLsit msg = new MsgRequestDailyActRankLsit();
                    msg.type = mNonPersistenLogicMember.type;
                    msg.Level = mNonPersistenLogicMember.nandu;
                    msg.Version = 0.0f;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestDailyActRankList, msg, ENetSession.ENS_C2S);
                }
            }
            else if (mKunNanRank.Contains(item.gameObject.name))
            {
                mNonPersistenLogicMember.nandu = DailyActivityLevel.E_DAL_DIFFICULTY;
                if (mNonPersistenLogicMember.type != DailyActivityType.E_DAT_NULL && mNonPersistenLogicMember.nandu != DailyActivityLevel.E_DAL_NULL)
                {
                    MsgRequestDailyActRankLsit msg = new MsgRequestDailyActRankLsit();
                    msg.type = mNonPersistenLogicMember.type;
                    msg.Level = mNonPersistenLogicMember.nandu;
                    msg.Version = 0.0f;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestDailyActRankList, msg, ENetSession.ENS_C2S);
                }
            }
            else if (mEMengRank.Contains(item.gameObject.name))
            {
                mNonPersistenLogicMember.nandu = DailyActivityLevel.E_DAL_NIGHTMARE;
                if (mNonPersistenLogicMember.type != DailyActivityType.E_DAT_NULL && mNonPersistenLogicMember.nandu != DailyActivityLevel.E_DAL_NULL)
                {
                    MsgRequestDailyActRankLsit msg = new MsgRequestDailyActRankLsit();
                    msg.type = mNonPersistenLogicMember.type;
                    msg.Level = mNonPersistenLogicMember.nandu;
                    msg.Version = 0.0f;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestDailyActRankList, msg, ENetSession.ENS_C2S);
                }
            }
            else if (mGaoZhong.Contains(item.gameObject.name))
            {
                mNonPersistenLogicMember.nandu = DailyActivityLevel.E_DAL_FOUR;
                if (mNonPersistenLogicMember.type != DailyActivityType.E_DAT_NULL && mNonPersistenLogicMember.nandu != DailyActivityLevel.E_DAL_NULL)
                {
                    MsgRequestDailyActRankLsit msg = new MsgRequestDailyActRankLsit();
                    msg.type = mNonPersistenLogicMember.type;
                    msg.Level = mNonPersistenLogicMember.nandu;
                    msg.Version = 0.0f;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestDailyActRankList, msg, ENetSession.ENS_C2S);
                }
            }
            else if (mDaXue.Contains(item.gameObject.name))
            {
                mNonPersistenLogicMember.nandu = DailyActivityLevel.E_DAL_FIVE;
                if (mNonPersistenLogicMember.type != DailyActivityType.E_DAT_NULL && mNonPersistenLogicMember.nandu != DailyActivityLevel.E_DAL_NULL)
                {
                    MsgRequestDailyActRankLsit msg = new MsgRequestDailyActRankLsit();
                    msg.type = mNonPersistenLogicMember.type;
                    msg.Level = mNonPersistenLogicMember.nandu;
                    msg.Version = 0.0f;
                    Singleton<NetworkManager>.GetSingleton().Send(NetProto.NET_MSG_C2S.NET_CCMsgRequestDailyActRankList, msg, ENetSession.ENS_C2S);
                }
            }
        }
        /// <summary>
        /// Called by UIWrapContent whenever a row scrolls into a new slot. Indexes run from
        /// minIndex up to 0, so negating realIndex gives 0 for the top entry. For example, with 10
        /// entries and realIndex -7, the row shows wanglu[7].
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // Stops rows from binding past the end of a list shorter than the pool.
            if (-realIndex >= wanglu.Count)
            {
                return;
            }
            // The row is found by parsing its GameObject name and subtracting one, so a row named
            // 3 maps to mItems[2]; a name that is not an integer makes ToInt32 throw.
            mNonPersistenLogicMember.mItems[System.Convert.ToInt32(go.name) - 1].Refresh(wanglu[-realIndex], mNonPersistenLogicMember.chuanditype);
        }

        /// <summary>
        /// Shows a received list: it sets the own-rank label and the empty placeholder, sets the
        /// wrap bounds, resizes the row pool to at most six, fills each row, then sorts and resets
        /// the scroll view. WrapCallBack later rebinds rows from wanglu as the user scrolls.
        /// </summary>
        public void Refresh(MsgRankList info, DailyActivityType type)
        {
            mNonPersistenLogicMember.chuanditype = type;
            wanglu = info.items;
            // A self_rank of -1 shows a fixed string from StrTable instead of a number.
            if (info.self_rank == -1)
            {
                mNonPersistenLogicMember.MyRank.text = StrTable.getStr(100524);
            }
            else
            {
                mNonPersistenLogicMember.MyRank.text = info.self_rank.ToString();
            }
            //设置无人提示
            if (info.items.Count <= 0)
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNoPeople).gameObject.SetActive(true);
            }
            else
            {
                mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mNoPeople).gameObject.SetActive(false);
            }
            Transform scrollView = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContentRoot);
            UIWrapContent wrap = scrollView.gameObject.GetComponent<UIWrapContent>();
            // Bounds run from -(n-1) to 0; with 10 entries minIndex is -9, and WrapCallBack turns
            // that into wanglu[9].
            wrap.minIndex = -info.items.Count + 1;
            wrap.maxIndex = 0;
            wrap.onInitializeItem = WrapCallBack;
            GameObject imItem = ResourceManager.LoadPrefabCareLocal(mRankListItem);
            // Only up to six row objects exist; longer lists are shown by recycling them through
            // WrapCallBack.
            int count = info.items.Count > 6 ? 6 : info.items.Count;
            //删多余的
            while (mNonPersistenLogicMember.mItems.Count > count)
            {
                mNonPersistenLogicMember.mItems[mNonPersistenLogicMember.mItems.Count - 1].Destory();
                mNonPersistenLogicMember.mItems.RemoveAt(mNonPersistenLogicMember.mItems.Count - 1);
            }
            for (int i = 0; i < count; ++i)
            {
                NELYRankListItem imi = null;
                // New rows are created only past the pool's current size; existing rows are reused
                // and just refreshed.
                if (mNonPersistenLogicMember.mItems.Count <= i)
                {
                    GameObject go = UnityEngine.Object.Instantiate(imItem) as GameObject;
                    // The name is the entry's rank, which WrapCallBack turns back into a pool
                    // index and the sort below uses for ordering; a reused row keeps the name it
                    // was given when created.
                    go.name = info.items[i].rank.ToString();
                    imi = new NELYRankListItem(this, go);
                    CommonUtils.AddChild(scrollView.gameObject, go);
                    mNonPersistenLogicMember.mItems.Add(imi);
                }
                else
                {
                    imi = mNonPersistenLogicMember.mItems[i];
                }
                imi.Refresh(info.items[i], type);
            }
            #region 排序
            // Orders rows by name, which matches rank order while names are single digits such as
            // 1 to 6.
            wrap.SortAlphabetically();

            // Scrolls back to the top so the new list starts at its first entry.
            scrollView.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();

            // With exactly one row, it is placed at the origin of its parent.
            if (mNonPersistenLogicMember.mItems.Count == 1)
            {
                mNonPersistenLogicMember.mItems[0].mRoot.transform.localPosition = new Vector3(0, 0, 0);
            }



            #endregion


        }

        public void SetRankList(NetProto.DailyActivityType rankType)
        {
            if (mState != UIModulesState.open)
            {
                return;
            }
            switch (rankType)
            {
                case DailyActivityType.E_DAT_PAOKU:
                    break;
                default:
                    break;
            }
        }


        private void ChouQu(GameObject go)
        {

        }

        private void OnClickClose(GameObject go)
        {
            Close();
        }

        /// <summary>
        /// Tears down in reverse of Open: it restores hidden UIs, unregisters events before
        /// dropping the session state, releases the top bar's back event, then hides and destroys
        /// the 2D UI. It does nothing unless the screen is open.
        /// </summary>
        public override void Close()
        {
            if (mState == UIModulesState.open)
            {
                Singleton<UIManager>.GetSingleton().RestoreHideAll();
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<TopUI>().UnRegisterBackEvent();
                mUI2DBase.Hide();
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
                ClosePost("");
            }
        }

        #endregion function

        #region message process

        /// <summary>
        /// Event callback for the receiver built in Init; it returns false for every event.
        /// </summary>
        bool OnEvent(Event evt)
        {
            EEventName eventName = evt.GetName();
            switch (eventName)
            {
                case EEventName.EN_NIER_UPDATERANKLIST:
                    // Expects the event to carry an info parameter holding MsgDailyActRankData;
                    // the list is drawn with the activity type taken from that data.
                    MsgDailyActRankData info = evt.GetParam("info") as MsgDailyActRankData;
                    mNonPersistenLogicMember.WanFa1JianDan = info.rank_list;
                    Refresh(mNonPersistenLogicMember.WanFa1JianDan, info.type);
                    break;
                case EEventName.EN_NIER_UPDATEACTPRIZE:
                    break;

                default:
                    break;
            }
            return false;
        }

        #endregion message process

        public override void Update(float deltaTime) { }
    }

    #endregion class
}
