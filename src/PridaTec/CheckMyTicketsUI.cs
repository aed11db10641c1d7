/*
 * Lists the main player's lottery tickets in a two-column scroll view that reuses its rows. Open
 * reads the ticket numbers and the drawn numbers from the player's draw-reward info and shows a
 * placeholder when both are empty. It then sizes a UIWrapContent to the row count and instantiates
 * at most seven row prefabs; the wrap calls wrapCallBack whenever a row needs content. Each ticket
 * fills one cell through RefreshItem, and when drawn numbers exist they take one extra cell after
 * all tickets. Per-open data sits in NonPersistenLogicMember, created in Open and dropped in
 * Close.
 */
using System;
using System.Collections.Generic;
using NetProto;
using UnityEngine;
using ResourceControl;
namespace PridaTec
{
    public class CheckMyTicketsUI : BaseUI
    {
        string mUIName = "MyLottery";
        string mCloseButton = "Close";
        string mCaiPiaoSum = "CaiPiaoSum";

        string ScrollTable = "Scroll/Table";

        /// <summary>
        /// Child path of the label inside digit slot {0}; the slot node itself, named by its index,
        /// carries the digit sprite.
        /// </summary>
        string Nums = "{0}/Label";

        #region 界面逻辑数据成员
        string wrap = "Scroll/Wrap";
        string mItemName = "LotteryItem";
        string mNoneLottery = "NoneLottery";
        GameObject Lottery;
        class NonPersistenLogicMember
        {
            public UIWrapContent wrap;
            public List<int> Tickets = new List<int>();
            public List<int> TicketsNum = new List<int>();
            /// <summary>
            /// Number of cells to show: one per ticket, plus one for the drawn numbers when any
            /// exist.
            /// </summary>
            public int playerCount;
            /// <summary>
            /// Cells per row, set to 2 in Open and used both to size the rows and to map a row's
            /// real index to its cells.
            /// </summary>
            public int ItemcountEveryLine;
            public Dictionary<GameObject, uint> mItems = new Dictionary<GameObject, uint>();
            /// <summary>
            /// Last real index the wrap gave each row object, overwritten on every callback.
            /// </summary>
            public Dictionary<GameObject, int> mItemRealIndex = new Dictionary<GameObject, int>();
            public void Destory()
            {
              
            }
        };
        NonPersistenLogicMember mNonPersistenLogicMember;
        class PersistenLogicMember
        {

        };
        PersistenLogicMember mPersistenLogicMember;
        #endregion
        #region 界面消息注册与反注册
        void RegistNonPersistenEvent()
        {
           
        }

        void UnRegistNonPersistenEvent()
        {
           
        }

        void RegistPersistenEvent()
        {
           
        }

        void UnRegistPersistenEvent()
        {
          
        }
        #endregion
        // 构造函数
        public CheckMyTicketsUI()
        {
        }
        #region 事件接收器
        EventReceiver mEventReceiver;
        #endregion
        #region 界面打开或关闭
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
            mNonPersistenLogicMember = new NonPersistenLogicMember();
            mUI2DBase = UIManager.GetSingleton().Create2DUI(mUIName, UI2DBase.DepthLevel.Level_10000000);
            mUI2DBase.Show("");
            mState = UIModulesState.open;
            RegistNonPersistenEvent();

            mNonPersistenLogicMember.Tickets = PlayState.mainPlayer.mCompleteMember.drawRewardinfo.LotteryTickets;
            mNonPersistenLogicMember.TicketsNum = PlayState.mainPlayer.mCompleteMember.drawRewardinfo.LotteryTicketsNum;
            // The placeholder shows only when there are neither tickets nor drawn numbers.
            if (mNonPersistenLogicMember.Tickets.Count <= 0 && mNonPersistenLogicMember.TicketsNum.Count <= 0)
            {
                CommonUtils.GetGameObject(mUI2DBase, mNoneLottery).transform.gameObject.SetActive(true);
            }
            else
            {
                CommonUtils.GetGameObject(mUI2DBase, mNoneLottery).transform.gameObject.SetActive(false);
            }

            int PlayerCount = 0;

            // Drawn numbers take one cell after all tickets; for example, 3 tickets and a
            // non-empty drawn list give 4 cells.
            if (mNonPersistenLogicMember.TicketsNum.Count > 0)
            {
                PlayerCount = mNonPersistenLogicMember.Tickets.Count + 1;
            }
            else
            {
                PlayerCount = mNonPersistenLogicMember.Tickets.Count;
            }

            // The sum label counts tickets only, not the drawn-numbers cell.
            CommonUtils.GetComponent<UILabel>(mUI2DBase, mCaiPiaoSum).text = mNonPersistenLogicMember.Tickets.Count.ToString();

            UIButtonDelayMgr.GetSingleton().Bind(this, CommonUtils.GetComponent<UISprite>(mUI2DBase, mCloseButton).gameObject, 9, CloseOnclick);

            mNonPersistenLogicMember.playerCount = PlayerCount;

            mNonPersistenLogicMember.ItemcountEveryLine = 2;
            // Rows are cells divided by 2, rounded up: 4 cells give (4-1)/2+1 = 2 rows, and 3
            // cells also give 2. With no cells, -1/2 truncates to 0, so one row still exists and
            // wrapCallBack hides both of its cells.
            int rowCount = (mNonPersistenLogicMember.playerCount - 1) / mNonPersistenLogicMember.ItemcountEveryLine + 1;

            GameObject Table = mUI2DBase.GetTransform(mUI2DBase.GameObject.transform, wrap).gameObject;
            mNonPersistenLogicMember.wrap = mUI2DBase.GetComponent<UIWrapContent>(mUI2DBase.GameObject.transform, wrap);

            // The wrap's real indices run from 0 down to -(rowCount-1); with 2 rows that is 0 and
            // -1, which wrapCallBack negates to find the row.
            mNonPersistenLogicMember.wrap.minIndex = -rowCount + 1;
            mNonPersistenLogicMember.wrap.maxIndex = 0;
            // The callback is set before any rows are added, so the wrap can fill each row through
            // wrapCallBack.
            mNonPersistenLogicMember.wrap.onInitializeItem = wrapCallBack;
            GameObject PlayerItem = ResourceManager.LoadPrefabCareLocal(mItemName);


            // At most seven row objects are created; with more rows the wrap reuses them and
            // passes new real indices to wrapCallBack.
            int createCount = rowCount > 7 ? 7 : rowCount;
            for (int i = 0; i < createCount; i++)
            {
                GameObject go = GameObject.Instantiate(PlayerItem) as GameObject;
                CommonUtils.AddChild(Table, go);
            }
        }


	  /// <summary>
	  /// Fills one reused row. For each of its two cells it computes a cell index from the row's
	  /// real index and hides cells past the end. The last cell shows the drawn numbers when they
	  /// exist, and every other cell shows the ticket at its index. Calls that arrive while the
	  /// view is not open are ignored.
	  /// </summary>
	  private void wrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (mState == UIModulesState.open)
            {
                mNonPersistenLogicMember.mItemRealIndex[go] = realIndex;
                for (int i = 0; i < mNonPersistenLogicMember.ItemcountEveryLine; i++)
                {
                    //fixRealIndex修正列表的真实下标值，由下标值获取彩票数据
                    int fixRealIndex = -realIndex * mNonPersistenLogicMember.ItemcountEveryLine + i;
                    // With 4 cells, realIndex -1 maps to cells 2 and 3, and realIndex 0 maps to
                    // cells 0 and 1.
                    if (fixRealIndex < mNonPersistenLogicMember.playerCount)
                    {
                        mUI2DBase.GetTransform(go.transform, i.ToString()).gameObject.SetActive(true);
                        // The final cell is kept for drawn numbers whenever any exist, so with 3
                        // tickets cell 3 takes this branch and cells 0 to 2 read Tickets[0] to
                        // Tickets[2].
                        if (mNonPersistenLogicMember.TicketsNum.Count >= 1 && fixRealIndex == mNonPersistenLogicMember.playerCount - 1)
                        {
                            for (int j = 0; j < mNonPersistenLogicMember.TicketsNum.Count; j++)
                            {
                                CommonUtils.GetComponent<UILabel>(mUI2DBase.GetTransform(go.transform, i.ToString()).gameObject, string.Format(Nums, j)).text = mNonPersistenLogicMember.TicketsNum[j].ToString();
                                CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase.GetTransform(go.transform, i.ToString()).gameObject, j.ToString()));
                            }
                            // Slots without a drawn number show a grey "?"; with one drawn number,
                            // slots 1 and 2 are filled this way.
                            for (int j = mNonPersistenLogicMember.TicketsNum.Count; j < 3; j++)
                            {
                                CommonUtils.GetComponent<UILabel>(mUI2DBase.GetTransform(go.transform, i.ToString()).gameObject, string.Format(Nums, j)).text = "?";
                                CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(mUI2DBase.GetTransform(go.transform, i.ToString()).gameObject, j.ToString()));
                            }
                        }
                        else
                        {
                            RefreshItem(mUI2DBase.GetTransform(go.transform, i.ToString()).gameObject, mNonPersistenLogicMember.Tickets[fixRealIndex]);
                        }

                    }
                    else
                    {
                        mUI2DBase.GetTransform(go.transform, i.ToString()).gameObject.SetActive(false);
                    }
                }
            }
        }


	  /// <summary>
	  /// Pads the ticket to at least three digits, so 7 becomes 007 and 42 becomes 042. It writes
	  /// one character into each slot's label and brightens that slot's sprite.
	  /// </summary>
	  private void RefreshItem(GameObject go, int tickets)
        {
            char[] Chars = string.Format("{0:D3}", tickets).ToCharArray();
            for (int i = 0; i < Chars.Length; i++)
            {
                CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(go, i.ToString()));
                CommonUtils.GetComponent<UILabel>(go, string.Format(Nums, i)).text = Chars[i].ToString();
            }
        }
        /// <summary>
        /// Builds rows under Scroll/Table from the Lottery prefab field without reusing them: one
        /// row per ticket, then one more row for the drawn numbers, using the same three-digit and
        /// "?" rules as the wrap path.
        /// </summary>
        private void Refersh()
        {
            GameObject table = CommonUtils.GetGameObject(mUI2DBase, ScrollTable);

            for (int i = 0; i < mNonPersistenLogicMember.Tickets.Count; i++)
            {
                GameObject row = GameObject.Instantiate(Lottery) as GameObject;
                char[] Chars = string.Format("{0:D3}", mNonPersistenLogicMember.Tickets[i]).ToCharArray();
                for (int y = 0; y < Chars.Length; y++)
                {
                    CommonUtils.GetComponent<UILabel>(row, string.Format(Nums, y)).text = Chars[y].ToString();
                }
                CommonUtils.AddChild(table, row);
            }

            if (mNonPersistenLogicMember.TicketsNum.Count > 0)
            {
                GameObject row = GameObject.Instantiate(Lottery) as GameObject;
                for (int i = 0; i < mNonPersistenLogicMember.TicketsNum.Count; i++)
                {
                    CommonUtils.GetComponent<UILabel>(row, string.Format(Nums, i)).text = mNonPersistenLogicMember.TicketsNum[i].ToString();
                    CommonUtils.NewBrightIcon(CommonUtils.GetComponent<UISprite>(row, i.ToString()));
                }
                for (int i = mNonPersistenLogicMember.TicketsNum.Count; i < 3; i++)
                {
                    CommonUtils.GetComponent<UILabel>(row, string.Format(Nums, i)).text = "?";
                    CommonUtils.NewGreyIcon(CommonUtils.GetComponent<UISprite>(row, i.ToString()));
                }
                CommonUtils.AddChild(table, row);

            }
        }

		public override void Close()
        {
            // Only acts from the open state, so repeated calls do nothing.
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
        #endregion

        #region 消息回调
        bool OnEvent(Event evt)
        {
            switch (evt.mID)
            {
              
            }

            // No event ids are handled, so the receiver always returns false.
            return false;
        }
        #endregion

        #region 界面更新
        public override void Update(float deltaTime)
        {
            
        }
        #endregion


        #region 界面控件响应事件
        private void CloseOnclick(GameObject go)
        {
            Close();
        }
        #endregion
    };
}
