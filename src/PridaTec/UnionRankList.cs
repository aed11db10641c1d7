/*
 * Shows union rankings in a scroll list with a local tab and a world tab. SetRankListData stores
 * both lists and calls ToggleRankListChange, which reads the active toggle of group 9. That method
 * either refreshes from the matching stored list or, for the world tab with no data, requests the
 * list from the server. Refresh sets the player's rank label, gives the UIWrapContent a negative
 * index range and reuses up to six row objects. WrapCallBack fills recycled rows while scrolling,
 * finding each row's slot from its object name.
 */
using System;
using System.Collections.Generic;
using NetProto;
using ProtoBuf;
using UnityEngine;

namespace PridaTec
{
    public class UnionRankList : SubBaseUI
    {
        /// <summary>
        /// Per-instance state that Destory releases: the row objects, both lists and a counter of
        /// passes through the toggle guard.
        /// </summary>
        private class NonPersistenLogicMember
        {
            public List<UnionRankListItem> mItems = new List<UnionRankListItem>();
            public MsgRankList mMsgRankListLocal;
            public MsgRankList mMsgRankListWorld;
            public int count;

            public void Destory()
            {
                for (int i = 0 ; i < mItems.Count ; i++)
                {
                    mItems[i].Destory();
                }
                mItems.Clear();
            }
        }
        private UnionRankList.NonPersistenLogicMember mNonPersistenLogicMember;

        private string mScrollView = "ScrollView";
        private string mContentRoot = "ScrollView/Wrap";
        private string mLocalRank = "LocalSelect";
        private string mWorldRank = "WorldSelect";
        private string mMyRank = "MyRank";

        private string mRankListItem = "RankListItemUnion";

        public UnionRankList(BaseUI baseUI, UnityEngine.GameObject root):
            base(baseUI,root)
        {
            mNonPersistenLogicMember = new UnionRankList.NonPersistenLogicMember();
        }

        public override void Destory()
        {
            mNonPersistenLogicMember.Destory();
            mNonPersistenLogicMember = null;
            base.Destory();
        }

        public void SetRankListData(MsgRankList local , MsgRankList world)
        {
            mNonPersistenLogicMember.mMsgRankListLocal = local;
            mNonPersistenLogicMember.mMsgRankListWorld = world;
   
            ToggleRankListChange();
        }

        private void ToggleRankListChange()
        {
            // Returns unless group 9 has an active toggle that is on and is either the toggle now
            // firing or no toggle is firing.
            UIToggle toggle = UIToggle.GetActiveToggle(9);
            if (toggle == null || !toggle.value || ( UIToggle.current != toggle && UIToggle.current != null ))
            {                 
                return;
            }
            mNonPersistenLogicMember.count += 1;
            // The click sound is skipped the first time the guard passes and played on every later
            // pass.
            if (mNonPersistenLogicMember.count != 1)
            {
                Singleton<UISoundManager>.GetSingleton().PlayUISound("UISounds/UIS_001", UISoundManager.UISoundType._force);
            }
            if (mLocalRank.Equals(toggle.gameObject.name) && mNonPersistenLogicMember.mMsgRankListLocal != null)
            {
                // The scroll view is reset before the content changes so the new list starts at
                // its top.
                mRoot.transform.FindChild(mScrollView).gameObject.GetComponent<UIScrollView>().ResetPosition();
                Refresh(mNonPersistenLogicMember.mMsgRankListLocal);
            }
            else if (mWorldRank.Equals(toggle.gameObject.name) && mNonPersistenLogicMember.mMsgRankListWorld != null)
            {
                mRoot.transform.FindChild(mScrollView).gameObject.GetComponent<UIScrollView>().ResetPosition();
                Refresh(mNonPersistenLogicMember.mMsgRankListWorld);
            }else if(mWorldRank.Equals(toggle.gameObject.name))
            {
                MsgRankList worldList = PlayState.mainPlayer.mCompleteMember.rankListInfo.GetRankListInfo(eRankType.RT_UNION_WORLD);
                MsgReqRankList req = new MsgReqRankList();
                req.type = eRankType.RT_UNION_WORLD;
                req.version = worldList == null ? 0 : worldList.version;
                Singleton<NetworkManager>.GetSingleton().Send(NET_MSG_C2S.NET_C2SReqRankList, req, ENetSession.ENS_C2S);
            }
        }

        /// <summary>
        /// realIndex runs from 0 down to minIndex, so -realIndex is the list index: with 10 items,
        /// realIndex -4 maps to items[4].
        /// </summary>
        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            UIToggle toggle = UIToggle.GetActiveToggle(9);
            if (toggle == null || !toggle.value ||( UIToggle.current != toggle && UIToggle.current != null ))
            {
                return;
            }
            if (mLocalRank.Equals(toggle.gameObject.name) && mNonPersistenLogicMember.mMsgRankListLocal != null)
            {
                // Indices past the end of the list are skipped.
                if( -realIndex >= mNonPersistenLogicMember.mMsgRankListLocal.items.Count)
                {
                    return;
                }
                // The row object's name, parsed as a number, minus 1 gives its slot in mItems.
                // Rows are named after the rank they were created for, so rank 3 maps to
                // mItems[2].
                mNonPersistenLogicMember.mItems[Convert.ToInt32(go.name)-1].Refresh( 
                    mNonPersistenLogicMember.mMsgRankListLocal.items[-realIndex] ,
                    mNonPersistenLogicMember.mMsgRankListLocal.self_rank == mNonPersistenLogicMember.mMsgRankListLocal.items[-realIndex].rank );
            }
            else if (mWorldRank.Equals(toggle.gameObject.name) && mNonPersistenLogicMember.mMsgRankListWorld != null)
            {
                if (-realIndex >= mNonPersistenLogicMember.mMsgRankListWorld.items.Count)
                {
                    return;
                }
                mNonPersistenLogicMember.mItems[Convert.ToInt32(go.name)-1].Refresh( 
                    mNonPersistenLogicMember.mMsgRankListWorld.items[-realIndex] ,
                    mNonPersistenLogicMember.mMsgRankListWorld.self_rank == mNonPersistenLogicMember.mMsgRankListWorld.items[-realIndex].rank );
            }
        }


        public void Refresh(MsgRankList info)
        {
            // A self_rank of -1 means the player has no rank, and string 100524 from Code.txt is
            // shown instead.
            if (info.self_rank == -1)
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mMyRank).text = StrTable.getStr((uint)(100524),"Code.txt");
            }
            else
            {
                mBaseUI.mUI2DBase.GetComponent<UILabel>(mRoot.transform, mMyRank).text = info.self_rank.ToString();
            }
            UnityEngine.Transform mContent = mBaseUI.mUI2DBase.GetTransform(mRoot.transform, mContentRoot);
            UIWrapContent mWrap = mContent.gameObject.GetComponent<UIWrapContent>();
            // With 8 items the range becomes -7 to 0, matching the negated indices used in
            // WrapCallBack.
            mWrap.minIndex = -info.items.Count +1;
            mWrap.maxIndex = 0;
            mWrap.onInitializeItem = WrapCallBack;
            UnityEngine.GameObject itemPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mRankListItem);
            // At most six row objects exist; surplus rows are destroyed from the end.
            int index = info.items.Count > 6 ? 6 : info.items.Count;
            while (mNonPersistenLogicMember.mItems.Count > index)
            {
                mNonPersistenLogicMember.mItems[mNonPersistenLogicMember.mItems.Count - 1].Destory();
                mNonPersistenLogicMember.mItems.RemoveAt(mNonPersistenLogicMember.mItems.Count - 1);
            }
            for (int i = 0; i < index; i++)
            {
                UnionRankListItem item = null;
                // Existing rows are reused; missing ones are instantiated from the prefab, named
                // after the item's rank and parented under the content root.
                if (mNonPersistenLogicMember.mItems.Count <= i)
                {
                    UnityEngine.GameObject go = UnityEngine.Object.Instantiate(itemPrefab) as UnityEngine.GameObject;
                    go.name = info.items[i].rank.ToString();
                    item = new UnionRankListItem(mBaseUI, go);
                    CommonUtils.AddChild(mContent.gameObject, go);
                    mNonPersistenLogicMember.mItems.Add(item);
                }
                else
                {
                    item = mNonPersistenLogicMember.mItems[i];
                }
                item.Refresh(info.items[i] , info.self_rank == info.items[i].rank);
            }
            // Sorting is started through Invoke rather than called directly; it orders the rows by
            // their object names.
            mWrap.Invoke("SortAlphabetically", 0.0f);
        }
    };
}
