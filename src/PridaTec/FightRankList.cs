/*
 * Fills a combat ranking panel from a server rank list, using an NGUI UIWrapContent that recycles
 * at most six row widgets. Refresh sets the player's own rank label, sets the wrap range from 0
 * down to 1 - count, trims or creates FightRankListItem rows and fills the first entries. While
 * scrolling, WrapCallBack turns a negative real index into a list position and refreshes the row
 * whose GameObject name is that rank.
 */
using UnityEngine;
using System.Collections.Generic;

namespace PridaTec
{
    public class FightRankList : SubBaseUI
    {
        /// <summary>
        /// Holds the current list and row widgets; Destory tears down the rows and drops the list.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public NetProto.MsgRankList mMsgRankList;

            public void Destory()
            {
                for (int i = 0; i < mItems.Count; ++i)
                {
                    mItems[i].Destory();
                }
                mItems.Clear();
                mMsgRankList = null;
            }
            public List<FightRankListItem> mItems = new List<FightRankListItem>();
        };

        private string mContentRoot = "ScrollView/Wrap";
        private string mMyRank = "MyRank";
        private string mRankListItem = "RankListItemFight";

        private NonPersistenLogicMember mNonPersistenLogicMember;

        public FightRankList(BaseUI baseUI, GameObject root)
            : base(baseUI, root)
        {
            mNonPersistenLogicMember = new NonPersistenLogicMember();
        }
        public override void Destory()
        {
            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;
            base.Destory();
        }

        /// <summary>
        /// The list is stored before Refresh because WrapCallBack reads it on later scrolls.
        /// </summary>
        public void SetRankListData(NetProto.MsgRankList rankList)
        {
            mNonPersistenLogicMember.mMsgRankList = rankList;
            Refresh(rankList);
        }
        
        //WarpCallBack中的index是realIndex的倒数
        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // realIndex runs 0, -1, -2 and so on, and its negation is the list position, so -3
            // maps to items[3]. Positions past the end are ignored.
            if (-realIndex >= mNonPersistenLogicMember.mMsgRankList.items.Count)
            {
                return;
            }

            // The row index is the GameObject's name minus one, so a row named "4" is mItems[3].
            mNonPersistenLogicMember.mItems[(System.Convert.ToInt32(go.name)) - 1].Refresh(mNonPersistenLogicMember.mMsgRankList.items[-realIndex], mNonPersistenLogicMember.mMsgRankList.self_rank == mNonPersistenLogicMember.mMsgRankList.items[-realIndex].rank);
        }
        public void Refresh(NetProto.MsgRankList info)
        {
            if (info.self_rank == -1)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mMyRank).text = StrTable.getStr(100524U);
            }
            else
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mMyRank).text = info.self_rank.ToString();
            }

            Transform contentRoot = mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mContentRoot);
            UIWrapContent wrapContent = contentRoot.gameObject.GetComponent<UIWrapContent>();


            // For 10 entries the range becomes minIndex -9 and maxIndex 0.
            wrapContent.minIndex = -info.items.Count + 1;
            wrapContent.maxIndex = 0;
            wrapContent.onInitializeItem = WrapCallBack;

            GameObject prefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mRankListItem);
            // At most six rows exist; 20 entries still create only 6.
            int createCount = info.items.Count > 6 ? 6 : info.items.Count;

            //非常重要，先把数量调整为剧正确的
            while (mNonPersistenLogicMember.mItems.Count > createCount)
            {
                mNonPersistenLogicMember.mItems[mNonPersistenLogicMember.mItems.Count - 1].Destory();
                mNonPersistenLogicMember.mItems.RemoveAt(mNonPersistenLogicMember.mItems.Count - 1);
            }
            

            //万分注意
            //这里的rank是服务器同步的真实的排名index。
            //需要用这个数据来给wrap的go命名。
            for (int i = 0; i < createCount; i++)
            {
                FightRankListItem item = null;
                // New rows are named after their entry's rank, while reused rows keep the name
                // they were given when created.
                if (mNonPersistenLogicMember.mItems.Count <= i)
                {
                    GameObject newObj = GameObject.Instantiate(prefab) as GameObject;
                    newObj.name = info.items[i].rank.ToString();

                    item = new FightRankListItem(mBaseUI, newObj);
                    CommonUtils.AddChild(contentRoot.gameObject, newObj);
                    mNonPersistenLogicMember.mItems.Add(item);
                }
                else
                {
                    item = mNonPersistenLogicMember.mItems[i];
                }

                item.Refresh(info.items[i], info.self_rank == info.items[i].rank);
            }

            // Sorting is scheduled through Unity's Invoke with zero delay rather than called
            // directly.
            wrapContent.Invoke("SortAlphabetically", 0.0f);

        }
    }
}
