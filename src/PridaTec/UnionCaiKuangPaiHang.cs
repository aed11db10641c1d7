/*
 * Shows the player ranking for the ore war activity in a scrollable 2D window. Open builds the UI,
 * sends a rank request over the network and registers for act-proto events. OnEvent keeps a
 * non-empty player rank list from the reply and passes it to RefreshPaiMing, which fills the
 * labels and creates or reuses up to ten row objects under a wrap content. WrapCallBack then
 * refills recycled rows as the list scrolls. Init must run before Open, because Open registers
 * events on the receiver that Init creates; Close undoes Open and drops the per-open state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    public class UnionCaiKuangPaiHang : BaseUI
    {
        /// <summary>
        /// UI名称
        /// </summary>
        private string mUIName = "GongHuiKuangChangGongXian";
        /// <summary>
        /// 关闭按钮
        /// </summary>
        private string mClose = "Back/Close";
        /// <summary>
        /// 我的排名
        /// </summary>
        private string mMyRank = "Back/MyRank";
        /// <summary>
        /// 我的贡献
        /// </summary>
        private string mJiangLi = "Back/JiangLi";
        /// <summary>
        /// 滚动视图
        /// </summary>
        private string mContentRoot = "Back/ScrollView/Wrap";
        /// <summary>
        /// 列表
        /// </summary>
        private string mListItem = "GongHuiKuangChangGongXian_Item";

        /// <summary>
        /// Per-open state: created in Open and set to null in Close, so it may only be used while
        /// mState is open.
        /// </summary>
        private NonPersistenLogicMember mNonPersistenLogicMember;

        /// <summary>
        /// Created in Init and never read; it holds no members.
        /// </summary>
        private PersistenLogicMember mPersistenLogicMember;

        /// <summary>
        /// 事件受理器（非持久事件）
        /// </summary>
        private EventReceiver mEventReceiver;
        /// <summary>
        /// 注册非持久事件
        /// </summary>
        private void RegistNonPersistenEvent()
        {
            mEventReceiver.RegisterEvent(EEventName.EN_Battle_ActProto);
        }
        /// <summary>
        /// 反注册非持久事件
        /// </summary>
        private void UnRegistNonPersistenEvent()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_Battle_ActProto);
        }

        /// <summary>
        /// 注册持久事件
        /// </summary>
        private void RegistPersistenEvent()
        {
        }
        /// <summary>
        /// 反注册持久事件
        /// </summary>
        private void UnRegistPersistenEvent()
        {
        }

        /// <summary>
        /// 初始化
        /// </summary>
        public override void Init()
        {
            mPersistenLogicMember = new PersistenLogicMember();
            // OnEvent handles every event registered on this receiver.
            mEventReceiver = new EventReceiver(new LogicEventHandler(OnEvent));
            RegistPersistenEvent();

            mState = UIModulesState.init;
        }

        /// <summary>
        /// 反初始化
        /// </summary>
        public override void UnInit()
        {
            UnRegistPersistenEvent();
            // After this, Open would fail when it registers events, so Init must run again before
            // the window is reopened.
            mEventReceiver = null;

            mState = UIModulesState.unInit;
        }

        public void Open()
        {
            // Stops a second Open from creating another UI and registering the same event twice.
            if (mState == UIModulesState.open)
            {
                return;
            }
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = Singleton<UIManager>.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_5000, UI2DBase.IntractiveWhitSceneType.Default);
            mUI2DBase.Show("");

            mState = UIModulesState.open;

            MsgActProtos actProto = new MsgActProtos();
            actProto.act_type = eActType.AT_WAR_OF_ORE;
            actProto.war_of_ore = new MsgWarOfOreProto();
            actProto.war_of_ore.sub_proto = MsgWarOfOreProto.eSubProtoID.PLAYER_RANK;
            MsgGetRanklist ranklist = new MsgGetRanklist();
            ranklist.version = 0d;
            ranklist.type = eRankType.RT_ORE_PLAYER;
            actProto.war_of_ore.get_rank = ranklist;
            // The reply comes back as an EN_Battle_ActProto event, which OnEvent handles.
            Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SMsgActProto, actProto, ENetSession.ENS_C2S);

            // Routes clicks on the close button to back, which calls Close.
            Singleton<UIButtonDelayMgr>.GetSingleton().Bind(this, mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mClose).gameObject, 0, new UIEventListener.VoidDelegate[] { back }, null, null, false);

            RegistNonPersistenEvent();
        }

        void back(GameObject obj)
        {
            Close();
        }

        public void RefreshPaiMing(MsgRankList info)
        {
            mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mMyRank).text = info.self_rank.ToString();
            // Scans every item for the player's own rank. If several items match, the last one
            // wins. If none match, the JiangLi label keeps its previous text.
            for (int i = 0; i < info.items.Count; i++)
            {
                if (info.items[i].rank == info.self_rank)
                {
                    mUI2DBase.GetComponent<UILabel>(mUI2DBase.GameObject.transform, mJiangLi).text = info.items[i].count.ToString();
                }
            }
            Transform RootTran = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, mContentRoot);
            UIWrapContent wrapContent = RootTran.gameObject.GetComponent<UIWrapContent>();
            //设置wrapContent参数
            wrapContent.minIndex = -info.items.Count + 1;
            wrapContent.maxIndex = 0;
            //设置回调
            wrapContent.onInitializeItem = WrapCallBack;

            GameObject listItem = ResourceManager.LoadPrefabCareLocal(mListItem);
            // At most ten row objects exist and are recycled while scrolling. For example, 25
            // items give 10 rows, and 4 items give 4 rows.
            int len = info.items.Count > 10 ? 10 : info.items.Count;
            // Destroys surplus rows from the end when the new list is shorter than the previous
            // one.
            while(mNonPersistenLogicMember.mItems.Count > len)
            {
                mNonPersistenLogicMember.mItems[mNonPersistenLogicMember.mItems.Count - 1].Destory();
                mNonPersistenLogicMember.mItems.RemoveAt(mNonPersistenLogicMember.mItems.Count - 1);
            }
            for (int i = 0; i < len; ++i)
            {
                UnionCaiKuangPaiHangItem item = null;
                if (mNonPersistenLogicMember.mItems.Count <= i)
                {
                    GameObject temp = GameObject.Instantiate(listItem);
                    // The 1-based row number becomes the object name. WrapCallBack parses it back
                    // to find the row, so row "3" maps to mItems[2].
                    temp.name = (i + 1).ToString();
                    item = new UnionCaiKuangPaiHangItem(this, temp);
                    CommonUtils.AddChild(RootTran.gameObject, temp);
                    mNonPersistenLogicMember.mItems.Add(item);
                }
                else
                {
                    item = mNonPersistenLogicMember.mItems[i];
                }
                item.Refresh(info.items[i]);
            }
            //重新设置排序
            wrapContent.SortAlphabetically();

            // Scrolls the view back to its start for the new data.
            RootTran.parent.gameObject.GetComponent<UIScrollView>().ResetPosition();
        }

        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // Skips refills once the window is no longer open, and for indices past the end of the
            // stored list. For example, a realIndex of -12 refreshes with item 12 only when there
            // are at least 13 items.
            if (mState == UIModulesState.open && -realIndex < mNonPersistenLogicMember.mRankList.items.Count)
            {
                mNonPersistenLogicMember.mItems[Convert.ToInt32(go.name) - 1].Refresh(mNonPersistenLogicMember.mRankList.items[-realIndex]);
            }
        }

        /// <summary>
        /// 关闭
        /// </summary>
        public override void Close()
        {
            // Does nothing unless the window is open, so repeated calls to Close have no effect.
            if (mState == UIModulesState.open)
            {
                UnRegistNonPersistenEvent();

                mNonPersistenLogicMember.Destory();
                mNonPersistenLogicMember = null;
                mUI2DBase.Hide();
                // The UI manager destroys the window, and the reference is cleared so nothing uses
                // it afterwards.
                Singleton<UIManager>.GetSingleton().Destory2DUI(mUI2DBase);
                mUI2DBase = null;

                mState = UIModulesState.close;
            }
        }

        /// <summary>
        /// Called by the event receiver for each registered event. It returns false in every case.
        /// </summary>
        private bool OnEvent(Event evt)
        {
            EEventName name = evt.GetName();
            switch (name)
            {
                case EEventName.EN_Battle_ActProto:
                    {
                        MsgActProtos actProto = evt.GetParam("info") as MsgActProtos;
                        if (actProto.act_type == eActType.AT_WAR_OF_ORE)
                        {
                            if (actProto.war_of_ore != null && actProto.war_of_ore.player_rank != null)
                            {
                                // A missing or empty rank list is ignored, so the previous display
                                // stays as it was.
                                if (null != actProto.war_of_ore.player_rank.items && actProto.war_of_ore.player_rank.items.Count > 0)
                                {
                                    // The list is stored before the refresh, so WrapCallBack
                                    // indexes the same list that built the rows.
                                    mNonPersistenLogicMember.mRankList = actProto.war_of_ore.player_rank;
                                    RefreshPaiMing(mNonPersistenLogicMember.mRankList);
                                }
                            }
                        }
                        break;
                    }
            }

            return false;
        }

        /// <summary>
        /// 更新
        /// </summary>
        public override void Update(float deltaTime)
        {

        }

        class NonPersistenLogicMember
        {
            public List<UnionCaiKuangPaiHangItem> mItems = new List<UnionCaiKuangPaiHangItem>();
            /// <summary>
            /// Starts as an empty list, so WrapCallBack's count check fails until a reply has
            /// arrived.
            /// </summary>
            public MsgRankList mRankList = new MsgRankList();

            public void Destory()
            {

            }
        }

        class PersistenLogicMember
        {

        }
    }
}
