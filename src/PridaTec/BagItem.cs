/*
 * Represents one goods cell in the bag grid, built from a pooled prefab instance. The constructor
 * takes the instance from UIPoolManager, parents it and names it after the goods' original name.
 * It then wires clicks to BagUISystem.OnItemClicked, caches the child widgets and fills them
 * through UpdateItem. Destroy unhooks the click and hands the instance back to the pool.
 */
using UnityEngine;

namespace PridaTec
{
    class BagItem
    {
        internal static string mItemPrefabName = "BagSystemGoodItem";

        private static string mItemIconName = "Icon";
        private static string mItemCountName = "Count";
        private static string mItemSuiPianIconName = "SuiPianIcon";
        private static string mItemTiShiName = "TiShi";

        public GameObject mBagItem = null;
        public UISprite mItemIcon = null;
        public UISprite mPinZhiTexture = null;
        public GameObject mTiShiGameObject = null;
        public GameObject mItemSuiPianIcon = null;
        private UILabel mItemCountLabel = null;
        private UITable mParentTable = null;

        public GoodsPropertyCfg mGoodsProperty = null;
        public int mCount = 0;

        /// <summary>
        /// When firstOpti is true, the table is not repositioned. A caller adding many cells can
        /// then reposition once at the end.
        /// </summary>
        public BagItem(GameObject parent, GoodsPropertyCfg property, int count, bool firstOpti = false)
        {
            mGoodsProperty = property;
            mCount = count;

            mBagItem = UIPoolManager.GetSingleton().RequestOneItem(mItemPrefabName, parent.transform);
            CommonUtils.AddChild(parent, mBagItem);
            mBagItem.name = mGoodsProperty.mOriginalName;
            mParentTable = parent.GetComponent<UITable>();
            if (!firstOpti)
            {
                mParentTable.Reposition();
            }

            UIEventListener.Get(mBagItem).onClick += UIModulesManager.GetSingleton().BagUISystem.OnItemClicked;

            mItemIcon = mBagItem.transform.FindChild(mItemIconName).gameObject.GetComponent<UISprite>();
            mPinZhiTexture = mBagItem.GetComponent<UISprite>();
            mItemCountLabel = mBagItem.transform.FindChild(mItemCountName).gameObject.GetComponent<UILabel>();
            mItemSuiPianIcon = mBagItem.transform.Find(mItemSuiPianIconName).gameObject;
            mTiShiGameObject = mBagItem.transform.FindChild(mItemTiShiName).gameObject;
            // The TiShi marker is only switched on, and only for double charge cards.
            if (property.mAttribute == PublicEnum.EGoodsPropertyType.EPT_DOUBLE_CHARGECARD)
            {
                mTiShiGameObject.SetActive(true);
            }
            CommonUtils.UpdateSuiPianIcon(mGoodsProperty, mItemSuiPianIcon);
            UpdateItem();
        }

        /// <summary>
        /// Re-reads mGoodsProperty and mCount, so changing mCount and calling this updates the
        /// label. It also passes this cell to BagUISystem.UpdateMiaoShuUI.
        /// </summary>
        public void UpdateItem()
        {
            CommonUtils.SetIcon(mItemIcon, mGoodsProperty.mIconAtlasName, mGoodsProperty.mIconSpriteName);
            CommonUtils.SetGoodsQualityIcon(mPinZhiTexture, mGoodsProperty);
            mItemCountLabel.text = mCount.ToString();

            UIModulesManager.GetSingleton().BagUISystem.UpdateMiaoShuUI(this);
        }

        public void Destroy()
        {
            // Must run before the instance goes back to the pool, so a reused instance does not
            // keep this cell's click handler.
            UIEventListener.Get(mBagItem).onClick -= UIModulesManager.GetSingleton().BagUISystem.OnItemClicked;
            UIPoolManager.GetSingleton().RetrieveOneItem(mBagItem);
        }
    }
}
