/*
 * Shows a paged list of guild ranking entries for the ore war and lets the player pick one. Open
 * sends a UNION_RANK request for the first page and binds the page, close and help buttons.
 * LeftClick and RightClick send the same request with a different begin offset. When an
 * EN_Battle_ActProto reply carries urank, OnEvent stores it, removes the entry matching the
 * player's mUnionID, and calls RefreshList. RefreshList reuses or creates up to ten
 * UnionTuXiListItem rows inside an NGUI UIWrapContent and sets the page label. A row's TuXi button
 * opens UnionKDChangJingUI for that guild's guid and closes the list.
 */
using NetProto;
using ProtoBuf;
using System.Collections.Generic;
using UnityEngine;

namespace PridaTec
{

    //列表Item
    class UnionTuXiListItem : SubBaseUI
    {
        /// <summary>
        /// Child paths looked up under each row's root object.
        /// </summary>
        string mIcon = "Icon";
        string mName = "Name";
        string mZhanLi = "ZhanLi";
        string mCiShu = "CiShu";
        string mTuXi = "TuXi";
        /// <summary>
        /// Set by Refresh and replaced by matching UNION_SUPPORT events. OnClick reads count and
        /// guid from it at click time.
        /// </summary>
        private MsgRankItem mInfo = null;
        EventReceiver mEventReceiver;

        /// <summary>
        /// The row subscribes in its constructor and unsubscribes only in Destory. A row dropped
        /// without Destory would keep receiving UNION_SUPPORT events.
        /// </summary>
        public UnionTuXiListItem(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
            mEventReceiver = new EventReceiver(OnEvent);
            // A UNION_SUPPORT event replaces mInfo of the row with the same guild without redrawing
            // the row, so the next click checks the event's data.
            mEventReceiver.RegisterEvent(EEventName.UNION_SUPPORT);
        }

        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.UNION_SUPPORT);
            // DestroyImmediate removes the row's GameObject at once, before the base cleanup runs.
            GameObject.DestroyImmediate(this.mRoot);
            base.Destory();
        }

        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.UNION_SUPPORT:
                    {
                        // Both infos must be non-null with equal guids. Any other event data
                        // leaves mInfo unchanged.
                        MsgRankItem info = evt.GetParam("info") as MsgRankItem;
                        if (info != null && mInfo != null && info.guid == mInfo.guid)
                            mInfo = info;
                        break;
                    }
            }
            return false;
        }

        /// <summary>
        /// Compares count with NotZKbeiTXcount. With count 3 and max 3, the label reads "3/3" under
        /// the first color tag, TuXi turns grey and its collider is disabled. With count 1 it reads
        /// "1/3", the icon is bright and the collider is enabled.
        /// </summary>
        public void Refresh(MsgRankItem info)
        {
            mInfo = info;
            int useCiShu = info.count;//使用的次数
            int maxCiShu = Singleton<WarOfOreCfg>.GetSingleton().NotZKbeiTXcount;//最大次数
            mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mIcon).spriteName = info.icon;
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mName).text = info.name;
            mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mZhanLi).text = info.score.ToString();
            // The press handler reads mInfo when it fires, so a row reused for another entry acts
            // on the entry it last showed.
            UIButtonDelayMgr.GetSingleton().Bind(this.mBaseUI, this.mRoot.transform.FindChild(mTuXi).gameObject, UIEventType.Press, OnClick);

            if (useCiShu >= maxCiShu)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mCiShu).text = "[" + "FF0200" + "FF]" + useCiShu + "/" + maxCiShu;
                CommonUtils.NewGreyIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mTuXi));
                mBaseUI.mUI2DBase.GetComponent<BoxCollider>(mRoot.transform, mTuXi).enabled = false;
            }
            else
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mCiShu).text = "[" + "3DFE03" + "FF]" + useCiShu + "/" + maxCiShu;
                CommonUtils.NewBrightIcon(mBaseUI.mUI2DBase.GetComponent<UISprite>(mRoot.transform, mTuXi));
                mBaseUI.mUI2DBase.GetComponent<BoxCollider>(mRoot.transform, mTuXi).enabled = true;
            }
        }
        public void OnClick(GameObject obj)
        {
            //使用秘宝出来
            if (mInfo.count >= Singleton<WarOfOreCfg>.GetSingleton().NotZKbeiTXcount)
            {
                // The limit is checked again at click time because mInfo may have been swapped by
                // an event. When the limit is reached, string 101146 is shown and nothing opens.
                Event evt = Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_SHORTPROMPT_SHOW_MSG);
                evt.AddParam("MSG", StrTable.getStr(101146));
                Singleton<EventManager>.GetSingleton().PostEvent(evt);
                return;
            }
            // The guid is cast to int for UnionKDChangJingUI.Open. The list closes after the next
            // module opens.
            int r = (int)mInfo.guid;
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionKDChangJingUI>().Open(r);
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<UnionTuXiList>().Close();
        }
    }


    public class UnionTuXiList : BaseUI
    {
        // 两个成员结构体：非持久化成员(每次打开界面都需要创建)和持久化成员(永远存在)。

        //   每次打开界面需要做的工作都在一个需要创建的结构体内做，这样做有两个好处：
        //   1）检视可能变量定义和初始化工作都是写在一个地方；
        //   2）可以直接通过创建结构体和销毁结构体方式简易实现打开界面的工作。
        private class NonPersistenLogicMember
        {
            /// <summary>
            /// Zero-based page index. Each request sends begin = yeshu × TuXiOtherMeiYeCount, for
            /// example page 2 with 10 per page gives begin 20.
            /// </summary>
            public int yeshu = 0;
            public void Destory()
            {
            }
            /// <summary>
            /// Row objects kept across pages and trimmed or extended by RefreshList, with at most
            /// ten.
            /// </summary>
            public List<UnionTuXiListItem> mItems = new List<UnionTuXiListItem>();
            /// <summary>
            /// Replaced by each urank reply in OnEvent. WrapCallBack reads entries from it by
            /// negated wrap index.
            /// </summary>
            public MsgURank RankList = new MsgURank();
            /// <summary>
            /// Upper clamp for RightClick. It starts at 100 until RefreshList sets it from
            /// max_page.
            /// </summary>
            public int maxYeshu = 100;
        }
        private class PersistenLogicMember
        {

        }

        private NonPersistenLogicMember mNonPersistenLogicMember;
        private PersistenLogicMember mPersistenLogicMember;

        EventReceiver mEventReceiver;


        private string mUIName = "GongHuiTuXi";
        private string mClose = "Back/Close";
        private string mShuoMing = "Back/ShuoMing";
        private string mYeShu = "Back/YeShu";
        private string mLeft = "Back/Left";
        private string mRight = "Back/Right";
        /// <summary>
        /// Same path as mShuoMing. The help button is bound through this field.
        /// </summary>
        private string mBaoDian = "Back/ShuoMing";
        /// <summary>
        /// Holds the UIWrapContent. Its parent carries the UIScrollView that RefreshList resets.
        /// </summary>
        private string mContentRoot = "Back/ScrollView/Wrap";
        private string mListItem = "GongHuiTuXi_Item";
        #region Regist-驱动-UnRegist

        private void RegistNonPersistenEvent()
        {
            // Registered on each Open and unregistered on Close, so ranking replies are handled
            // only while the list is open.
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
        }

        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);

        }

        private void RegistPersistenEvent()
        {

        }

        private void UnRegistPersistenEvent()
        {
        }

        #endregion

        #region IWindow 实现

        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            mEventReceiver = new EventReceiver(OnEvent);
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        public override void UnInit()
        {
            UnRegistPersistenEvent();
            mEventReceiver = null;
            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            if (mState == UIModulesState.open)
            {
                return;
            }
            // Fresh members put yeshu at 0, so the first request below asks for begin 0.
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_1910, UI2DBase.IntractiveWhitSceneType.Default);

            mUI2DBase.Show();
            mState = UIModulesState.open;
            MsgActProtos req = new MsgActProtos();
            req.act_type = eActType.AT_WAR_OF_ORE;
            req.war_of_ore = new MsgWarOfOreProto();
            req.war_of_ore.sub_proto = MsgWarOfOreProto.eSubProtoID.UNION_RANK;
            MsgReqURank rank = new MsgReqURank();
            rank.version = 0;
            // version is fixed at 0 and ore_level at 1 in every request this class sends. Only
            // begin changes between pages.
            rank.begin = mNonPersistenLogicMember.yeshu * Singleton<WarOfOreCfg>.GetSingleton().TuXiOtherMeiYeCount;
            rank.ore_level = 1;
            req.war_of_ore.req_urank = rank;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, req, ENetSession.ENS_C2S);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mLeft).gameObject, UIEventType.Press, LeftClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mRight).gameObject, UIEventType.Press, RightClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject, UIEventType.Press, CloseOnClick);
            UIButtonDelayMgr.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mBaoDian).gameObject, UIEventType.Press, BaoDianClick);


            mNonPersistenLogicMember.yeshu = 0;
            RegistNonPersistenEvent();


        }
        private void LeftClick(GameObject go)
        {
            // Decrement, then clamp. Pressing left on page 0 keeps 0 but still sends a request for
            // page 0 again.
            mNonPersistenLogicMember.yeshu--;
            if (mNonPersistenLogicMember.yeshu <= 0)
            {
                mNonPersistenLogicMember.yeshu = 0;
            }
            //请求数据
            MsgActProtos req = new MsgActProtos();
            req.act_type = eActType.AT_WAR_OF_ORE;
            req.war_of_ore = new MsgWarOfOreProto();
            req.war_of_ore.sub_proto = MsgWarOfOreProto.eSubProtoID.UNION_RANK;
            MsgReqURank rank = new MsgReqURank();
            rank.version = 0;
            rank.begin = mNonPersistenLogicMember.yeshu * Singleton<WarOfOreCfg>.GetSingleton().TuXiOtherMeiYeCount;
            rank.ore_level = 1;
            req.war_of_ore.req_urank = rank;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, req, ENetSession.ENS_C2S);
            
        }
        private void RightClick(GameObject go)
        {
            // Increment, then clamp to maxYeshu. With maxYeshu 5, pressing right at 5 stays at 5
            // and sends begin = 5 × TuXiOtherMeiYeCount.
            mNonPersistenLogicMember.yeshu++;
            if (mNonPersistenLogicMember.yeshu >= mNonPersistenLogicMember.maxYeshu)
            {
                mNonPersistenLogicMember.yeshu = mNonPersistenLogicMember.maxYeshu;
            }

            //请求数据
            MsgActProtos req = new MsgActProtos();
            req.act_type = eActType.AT_WAR_OF_ORE;
            req.war_of_ore = new MsgWarOfOreProto();
            req.war_of_ore.sub_proto = MsgWarOfOreProto.eSubProtoID.UNION_RANK;
            MsgReqURank rank = new MsgReqURank();
            rank.version = 0;
            rank.begin = mNonPersistenLogicMember.yeshu * Singleton<WarOfOreCfg>.GetSingleton().TuXiOtherMeiYeCount;
            rank.ore_level = 1;
            req.war_of_ore.req_urank = rank;
            NetworkManager.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, req, ENetSession.ENS_C2S);
            
        }

        public void RefreshList(MsgURank info)
        {
            Transform t = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContentRoot);
            UIWrapContent wrap = t.gameObject.GetComponent<UIWrapContent>();
            // Wrap indices run from −(Count−1) to 0, for example 8 entries give minIndex −7 and
            // maxIndex 0. WrapCallBack negates realIndex to get the entry index.
            wrap.minIndex = -info.rank.items.Count + 1;
            wrap.maxIndex = 0;

            // Set on each refresh so the wrap reports row reuse back to WrapCallBack.
            wrap.onInitializeItem = WrapCallBack;

            // Loaded on every call but only instantiated when more rows are needed than already
            // exist.
            GameObject perfab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mListItem);

            // Caps the row count at ten. For example, 25 entries give 10 rows, while 4 entries
            // give 4 rows and trim any extras.
            int      listItemPrefabCount = info.rank.items.Count > 10 ? 10 : info.rank.items.Count;
            //删除多余的
            while (mNonPersistenLogicMember.mItems.Count > listItemPrefabCount)
            {
                // Trims from the end. Destory also unsubscribes the row's event receiver and
                // destroys its GameObject.
                mNonPersistenLogicMember.mItems[mNonPersistenLogicMember.mItems.Count - 1].Destory();
                mNonPersistenLogicMember.mItems.RemoveAt(mNonPersistenLogicMember.mItems.Count - 1);
            }
            for (int i = 0; i < listItemPrefabCount; ++i)
            {
                UnionTuXiListItem item = null;
                if (mNonPersistenLogicMember.mItems.Count <= i)
                {
                    GameObject child = GameObject.Instantiate(perfab) as GameObject;
                    // The 1-based name lets WrapCallBack find the row again, so name "3" maps to
                    // mItems[2]. SortAlphabetically also orders the rows by this name.
                    child.name = (i + 1).ToString();
                    item = new UnionTuXiListItem(this, child);

                    CommonUtils.AddChild(t.gameObject, child);
                    mNonPersistenLogicMember.mItems.Add(item);
                }
                else
                {
                    item = mNonPersistenLogicMember.mItems[i];
                }
                //刷新这项
                item.Refresh(info.rank.items[i]);
            }


            // Sorts the children by name, then scrolls the view back to its start for the new
            // page.
            wrap.SortAlphabetically();
            t.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
            // Page label = (begin − 1) / 10 + 1 with integer division. For example, begin 21 gives
            // 3 and begin 1 gives 1. Begin 0 gives (−1)/10 = 0 in C#, so the label also reads 1.
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mYeShu).text =  ((info.begin - 1) / 10 + 1) + " /" + info.max_page;
            // The server's max_page becomes the bound that RightClick clamps to.
            mNonPersistenLogicMember.maxYeshu = info.max_page;
        }

        void WrapCallBack(GameObject go, int  wrapIndex,  int  realIndex)
        {
            // Callbacks that arrive after Close are ignored, because the per-open members are null
            // then.
            if(mState!= UIModulesState.open)
            {
                return;
            }
            // realIndex is 0 or negative, so −realIndex is the entry index, for example −3 gives
            // items[3]. Indexes past the end of the list are skipped.
            if(-realIndex >= mNonPersistenLogicMember.RankList.rank.items.Count)
            {
                return;
            }
            // The row is found by parsing the GameObject name set in RefreshList.
            mNonPersistenLogicMember.mItems[System.Convert.ToInt32(go.name) - 1].Refresh(mNonPersistenLogicMember.RankList.rank.items[-realIndex]);
        }
        private void CloseOnClick(GameObject go)
        {
            Close();
        }
        private void BaoDianClick(GameObject go)
        {
            //设置现实的内容
            Singleton<NewUIModulesManager>.GetSingleton().GetUIModules<BaoDianCommonUI>().Open("TuXi", "PlayingInstrution");
            return;
        }

        public override void Close()
        {
            // Only an open list tears down. A second Close does nothing because the state is
            // already close.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();
                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                UIManager.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;
                mState = UIModulesState.close;
            }
        }

        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_Battle_ActProto:
                    {

                        // Replies for other act types, or without urank, leave the list unchanged.
                        MsgActProtos info = evt.GetParam("info") as MsgActProtos;
                        if (info.act_type == eActType.AT_WAR_OF_ORE)
                        {
                            if (info.war_of_ore != null && info.war_of_ore.urank != null)
                            {
                                mNonPersistenLogicMember.RankList = info.war_of_ore.urank;
                                if (mNonPersistenLogicMember.RankList.rank != null && mNonPersistenLogicMember.RankList.rank.items != null && mNonPersistenLogicMember.RankList.rank.items.Count > 0)
                                {

                                    for (int i = 0; i < mNonPersistenLogicMember.RankList.rank.items.Count; i++)
                                    {
                                        // Removes the entry whose guid equals the player's
                                        // mUnionID, so the player's own guild is not offered as a
                                        // target.
                                        if (PlayState.mainPlayer.Attribute.mUnionID == 	mNonPersistenLogicMember.RankList.rank.items[i].guid)
                                        {
                                            mNonPersistenLogicMember.RankList.rank.items.RemoveAt(i);
                                        }
                                    }
                                    // RankList and info.war_of_ore.urank are the same object, so
                                    // the removal above also applies to what RefreshList draws.
                                    RefreshList(info.war_of_ore.urank);
                                }
                            }
                        }
                        break;
                    }
            }


            // Returns false on every path, including the handled case.
            return false;
        }

        public override void Update(float deltaTime)
        {
        }
        #endregion
    }
}
