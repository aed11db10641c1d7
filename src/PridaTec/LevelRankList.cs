/*
 * Shows a ranking list inside a scrolling wrap container. SetRankListData stores the received rank
 * message and calls Refresh. Refresh fills the player's own rank label, sets the wrap index range,
 * and builds or reuses at most six item views for the first entries. As the list scrolls, the wrap
 * container calls WrapCallBack, which uses the stored message to refill the view that moved into
 * place. The nested holder owns the message and the item views, and its Destory tears down every
 * view.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using NetProto;
using ResourceControl;

namespace PridaTec
{
    public class LevelRankList : SubBaseUI
    {
        private class NonPersistenLogicMember
        {
            public MsgRankList mMsgRankList = null;
            public List<LevelRankListItem> mItems = new List<LevelRankListItem>();
            public void Destory()
            {
                for (var i = 0; i < mItems.Count; ++i)
                {
                    mItems[i].Destory();
                }
                mItems.Clear();
                mMsgRankList = null;
            }
        }

        private NonPersistenLogicMember mNonPersistenLogicMember;
        //List
        private string mContentRoot = "ScrollView/Wrap";
        private string mMyRank = "MyRank";
        private string mRankListItem = "RankListItemFight";

        public LevelRankList(BaseUI baseUI, GameObject root)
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

        public void SetRankListData(MsgRankList rankList)
        {
            mNonPersistenLogicMember.mMsgRankList = rankList;
            Refresh(rankList);
        }

        void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // Wrap indices run from 0 down to -(count-1), so negating realIndex gives the entry
            // index, and indices past the last entry are ignored. For example, with 10 entries a
            // realIndex of -7 selects entry 7.
            if (-realIndex >= mNonPersistenLogicMember.mMsgRankList.items.Count)
            {
                return;
            }

            // The view is picked by parsing the object's name as an integer and subtracting one;
            // the names were set from entry ranks when the views were created. The view is
            // highlighted when the entry's rank equals self_rank.
            mNonPersistenLogicMember.mItems[Convert.ToInt32(go.name) - 1].Refresh(mNonPersistenLogicMember.mMsgRankList.items[-realIndex],
                mNonPersistenLogicMember.mMsgRankList.self_rank == mNonPersistenLogicMember.mMsgRankList.items[-realIndex].rank
                );
        }

        public void Refresh(MsgRankList info)
        {
            // A self_rank of -1 shows a text from the string table instead of a number.
            if (-1 == info.self_rank)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mMyRank).text = StrTable.getStr(100524, "Code.txt"); 
            }
            else
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mMyRank).text = info.self_rank.ToString();
            }
            
            Transform contentRoot = mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mContentRoot);
            UIWrapContent wrapContent = contentRoot.gameObject.GetComponent<UIWrapContent>();
            // With 10 entries this gives minIndex -9 and maxIndex 0, the range that WrapCallBack
            // negates back into entry indices.
            wrapContent.minIndex = -info.items.Count + 1;
            wrapContent.maxIndex = 0;
            wrapContent.onInitializeItem = WrapCallBack;

            GameObject FighterPrefab = ResourceManager.LoadPrefabCareLocal(mRankListItem);
            int displayCount = (info.items.Count > 6 ? 6 : info.items.Count);//最多只显示6个子物体的Widget
            // Views left over from an earlier, longer list are destroyed from the end so the view
            // count matches displayCount. The remaining views are reused and keep the names they
            // were given when created.
            while (mNonPersistenLogicMember.mItems.Count > displayCount)
            {
                mNonPersistenLogicMember.mItems[mNonPersistenLogicMember.mItems.Count - 1].Destory();
                mNonPersistenLogicMember.mItems.RemoveAt(mNonPersistenLogicMember.mItems.Count - 1);
            }
            for (int i = 0; i < displayCount; ++ i)
            {
                LevelRankListItem item = null;
                if (mNonPersistenLogicMember.mItems.Count <= i)
                {
                    GameObject newObj = GameObject.Instantiate(FighterPrefab) as GameObject;
                    newObj.name = info.items[i].rank.ToString();
                    item = new LevelRankListItem(mBaseUI, newObj);
                    CommonUtils.AddChild(contentRoot.gameObject, newObj);
                    mNonPersistenLogicMember.mItems.Add(item);
                }
                else
                {
                    item = mNonPersistenLogicMember.mItems[i];
                }
                
                item.Refresh(info.items[i], info.self_rank == info.items[i].rank);
            }

            // Asks the wrap container to order its children by name, using the names given to the
            // views in the loop above.
            wrapContent.Invoke("SortAlphabetically", 0);
        }
    }
}
