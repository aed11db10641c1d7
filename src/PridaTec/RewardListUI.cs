/*
 * Shows a scrolling list of rewards in a wrap content under the given root. A few item views are
 * created from a prefab and reused, and each is refreshed with the reward at the row's real index.
 * The container panel starts transparent. The constructor posts a sort event, and OnEvent handles
 * it by sorting the views and making the panel visible. Destory unregisters that event and
 * releases the reward infos, the item views and their objects.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace PridaTec
{
    public class RewardListUI : SubBaseUI
    {
        private EventReceiver mEventReceiver;

        private GameObject mRoot;
        private String mContainer = "Container";
        private String mWrapName = "Container/Wrap";
        private String mRewardItem = "RewardGoodsItem";

        /// <summary>
        /// The constructor replaces this list with the caller's list object itself, so the Clear in
        /// Destory also empties the caller's list.
        /// </summary>
        private List<AnyItemInfo> mRewardGoodsInfos = new List<AnyItemInfo>();
        private Dictionary<GameObject, AnyItemUI> mItems = new Dictionary<GameObject, AnyItemUI>();

        public RewardListUI(BaseUI baseUI, GameObject root, List<AnyItemInfo> rewardGoodsInfos)
            : base(baseUI, root)
        {
            mRewardGoodsInfos = rewardGoodsInfos;
            mRoot = root;
            mEventReceiver = new EventReceiver(OnEvent);
            mEventReceiver.RegisterEvent(EEventName.EN_RewardListUI_After_Sort);

            GameObject Wrap = CommonUtils.GetTransform(root, mWrapName).gameObject;
            var wrapCom = CommonUtils.GetComponent<UIWrapContent>(Wrap);
            wrapCom.minIndex = 0;
            // Gives the wrap content the range 0 to Count - 1. For example, 10 rewards give 0 to
            // 9, and 0 rewards give a maxIndex of -1.
            wrapCom.maxIndex = mRewardGoodsInfos.Count - 1;
            wrapCom.onInitializeItem = new UIWrapContent.OnInitializeItem(WrapCallBack);

            var rewardPrefab = ResourceControl.ResourceManager.LoadPrefabCareLocal(mRewardItem);
            //仅实例化前6个，最下方的显示需要隐藏，不然内容物会进行整体偏移
            int itemCount = mRewardGoodsInfos.Count > 6 ? 6 : mRewardGoodsInfos.Count;
            for (int i = 0; i < itemCount; ++i)
            {
                GameObject item = UnityEngine.Object.Instantiate(rewardPrefab);
                CommonUtils.AddChild(Wrap, item);
                mItems.Add(item, new AnyItemUI(mBaseUI, item, null));
            }

            // Alpha 0 hides the unsorted views until OnEvent sorts them and sets the alpha to 1.
            CommonUtils.GetComponent<UIPanel>(mRoot.transform, mContainer).alpha = 0;
            Singleton<EventManager>.GetSingleton().PostEvent(Singleton<EventManager>.GetSingleton().CreateEvent(EEventName.EN_RewardListUI_After_Sort));
        }

        public override void Destory()
        {
            mEventReceiver.UnregisterEvent(EEventName.EN_RewardListUI_After_Sort);
            mEventReceiver = null;

            // Each info is passed to AnyItemInfoManager for deletion before the list is cleared.
            for (int i = 0; i < mRewardGoodsInfos.Count; i++)
            {
                Singleton<AnyItemInfoManager>.GetSingleton().DeleteAnyItemInfo(mRewardGoodsInfos[i]);
            }
            mRewardGoodsInfos.Clear();

            foreach (var item in mItems)
            {
                GameObject.DestroyImmediate(item.Key);
                item.Value.Destory();
            }
            mItems.Clear();
            base.Destory();
        }

        private void WrapCallBack(GameObject go, int wrapIndex, int realIndex)
        {
            // Refreshes only while the owning UI is open and realIndex is inside the list. The
            // lookup mItems[go] needs go to be one of the views created in the constructor.
            if (mBaseUI.mState == UIModulesState.open && mRewardGoodsInfos.Count > realIndex)
            {
                var anyItemInfo = mRewardGoodsInfos[realIndex];
                mItems[go].Refresh(anyItemInfo);
            }
        }

        private Boolean OnEvent(Event evt)
        {
            UInt32 id = (UInt32)evt.GetName();
            switch (id)
            {
                case (UInt32)EEventName.EN_RewardListUI_After_Sort:
                    {
                        var Wrap = CommonUtils.GetComponent<UIWrapContent>(mRoot.transform, mWrapName);
                        Wrap.SortAlphabetically();
                        CommonUtils.GetComponent<UIPanel>(mRoot.transform, mContainer).alpha = 1;
                    }
                    break;
            }
            // Returns true for every event, including events other than the sort event.
            return true;
        }
    }
}
