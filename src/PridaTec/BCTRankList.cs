/*
 * Shows a ranking list and a label for the player's own rank, using at most six row widgets that
 * NGUI's UIWrapContent recycles while scrolling. SetRankListData stores the message and calls
 * Refresh. Refresh sizes the wrap range to the full entry count, creates or trims row widgets,
 * fills them with the first entries and hooks WrapCallBack. As rows scroll, WrapCallBack refills a
 * recycled row from the stored message. The stored message and the row list live in one holder,
 * which Destory tears down.
 */
using UnityEngine;
using System.Collections.Generic;
using ResourceControl;
using NetProto;

namespace PridaTec
{
    public class BCTRankList : SubBaseUI
    {
        #region class NonPersistenLogicMember
        /// <summary>
        /// Holds the message and the row widgets built for the current data set; its Destory
        /// destroys every row, empties the list and drops the message, and the owner then discards
        /// the holder.
        /// </summary>
        class NonPersistenLogicMember
        {
            public MsgRankList mMsgRankList;

            public void Destory()
            {
                for (int i = 0; i < mItems.Count; i++)
                {
                    mItems[i].Destory();
                }
                mItems.Clear();
                mMsgRankList = null;
            }

            public List<BCTRankListItem> mItems = new List<BCTRankListItem>();
        }
        NonPersistenLogicMember mNonPersistenLogicMember;
        #endregion
        private string mContentRoot = "ScrollView/Wrap";
        private string mMyRank = "MyRank";  // 自己
        private string mRankListItem = "RankListItemFight";
        public BCTRankList(BaseUI baseUI, GameObject root)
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

        /// <summary>
        /// Maps the wrap's non-positive realIndex back to a list position by negating it, so
        /// realIndex -7 shows items[7]. The row to fill is found from its GameObject name, which
        /// Refresh sets to the rank string when it creates the row, so the name "3" selects
        /// mItems[2]. A row is highlighted when its rank equals self_rank.
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            if (-realIndex >= mNonPersistenLogicMember.mMsgRankList.items.Count)
            {
                return; // 显示越界
            }
            mNonPersistenLogicMember.mItems[System.Convert.ToInt32(go.name) - 1].Refresh(mNonPersistenLogicMember.mMsgRankList.items[-realIndex], 
                mNonPersistenLogicMember.mMsgRankList.self_rank == mNonPersistenLogicMember.mMsgRankList.items[-realIndex].rank);
        }

        public void Refresh(MsgRankList info)
        {
            // A self_rank of -1 shows a localized text in place of a number.
            if (info.self_rank == -1)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mMyRank).text = StrTable.getStr(100524, "Code.txt");
            }
            else
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mMyRank).text = info.self_rank.ToString();
            }
            Transform contentRoot = mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mContentRoot);
            UIWrapContent wrap = contentRoot.gameObject.GetComponent<UIWrapContent>();
            // The range runs from -(Count - 1) up to 0, so realIndex is never positive; with 10
            // entries it spans -9 to 0.
            wrap.minIndex = -info.items.Count + 1;
            wrap.maxIndex = 0;
            wrap.onInitializeItem = WrapCallBack;

            GameObject prefabRankListItem = ResourceManager.LoadPrefabCareLocal(mRankListItem);
            // 展示最多前6名
            int ItemsCount = info.items.Count >= 6 ? 6 : info.items.Count;
            // 删除多余对象
            while (mNonPersistenLogicMember.mItems.Count > ItemsCount)
            {
                // Surplus rows are destroyed from the end, so the list keeps exactly ItemsCount
                // rows; for example, it shrinks from 6 to 2 when a shorter list arrives.
                mNonPersistenLogicMember.mItems[mNonPersistenLogicMember.mItems.Count - 1].Destory();
                mNonPersistenLogicMember.mItems.RemoveAt(mNonPersistenLogicMember.mItems.Count - 1);
            }

            for (int i = 0; i < ItemsCount; i++)
            {
                BCTRankListItem item = null;
                // Existing rows are reused in place. Only missing positions instantiate the
                // prefab, parent it under the wrap root and append it, which keeps mItems[i]
                // paired with items[i].
                if (mNonPersistenLogicMember.mItems.Count <= i)
                {
                    // 没有物体则新建
                    GameObject goItem = GameObject.Instantiate(prefabRankListItem);
                    goItem.name = info.items[i].rank.ToString();
                    item = new BCTRankListItem(mBaseUI, goItem);
                    CommonUtils.AddChild(contentRoot.gameObject, goItem);
                    mNonPersistenLogicMember.mItems.Add(item);
                }
                else
                {
                    item = mNonPersistenLogicMember.mItems[i];
                }
                item.Refresh(info.items[i],  info.self_rank == info.items[i].rank);
            }

            /// 使控件整体化
            wrap.Invoke("SortAlphabetically", 0.0f);
        }
    }
}
