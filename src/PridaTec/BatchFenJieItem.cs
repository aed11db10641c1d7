/*
 * Wraps one selectable row in a batch list: clicking the row's DiBan child flips the item's
 * selection, shows or hides its Select marker and reports the item to the owner's delegate.
 * Refresh binds an ItemInfo and redraws the name and marker, and Destory detaches and destroys the
 * row object.
 */
namespace PridaTec
{
    using System;
    using System.Text.RegularExpressions;
    using UnityEngine;

    public class BatchFenJieItem : SubBaseUI
    {
        public static string mSelect = "Select";
        public ItemInfo mItemInfo;
        private SelectCategoryDelegate mOnClick;

        public BatchFenJieItem(BaseUI baseUI, GameObject root, SelectCategoryDelegate onClickDelegate) : base(baseUI, root)
        {
            UIEventListener.Get(root.transform.FindChild("DiBan").gameObject).onClick = new UIEventListener.VoidDelegate(this.OnClick);
            this.mOnClick = onClickDelegate;
        }

        public override void Destory()
        {
            // Detaching first takes the row out of its parent's children at once, since Unity
            // destroys the object only at the end of the frame.
            base.mRoot.transform.parent = null;
            UnityEngine.Object.DestroyObject(base.mRoot);
            base.Destory();
        }

        private void OnClick(GameObject go)
        {
            // Needs an ItemInfo bound beforehand; the flag is flipped on the shared item, so the
            // owner sees the new value in the callback.
            this.mItemInfo.isSelect = !this.mItemInfo.isSelect;
            base.mRoot.transform.FindChild(mSelect).gameObject.SetActive(this.mItemInfo.isSelect);
            this.mOnClick(this.mItemInfo);
        }

        public void Refresh(ItemInfo itemInfo = null)
        {
            // Calling with no argument redraws the item already bound.
            if (itemInfo != null)
            {
                this.mItemInfo = itemInfo;
            }
            // Any text matching the pattern from the string table is removed from the display name
            // before it is shown.
            base.mRoot.transform.FindChild("Name").gameObject.GetComponent<UILabel>().text = Regex.Replace(this.mItemInfo.displayName, StrTable.getStr(0x187c2, "Code.txt"), "");
            base.mRoot.transform.FindChild(mSelect).gameObject.SetActive(this.mItemInfo.isSelect);
        }

        public class ItemInfo
        {
            public string name;
            public string displayName;
            public int count;
            public int category;
            public bool isSelect;

            public ItemInfo(string name, int count, int category, bool isSelect)
            {
                this.name = name;
                this.count = count;
                this.category = category;
                this.isSelect = isSelect;
                GoodsPropertyCfg propertyCfg = Singleton<GoodsPropertyCfgMgr>.GetSingleton().GetPropertyCfg(name);
                // Without a config entry for the name, displayName stays null.
                if (propertyCfg != null)
                {
                    this.displayName = propertyCfg.mDisplayName;
                }
            }
        }

        public delegate void SelectCategoryDelegate(ItemInfo itemInfo);
    }
}
